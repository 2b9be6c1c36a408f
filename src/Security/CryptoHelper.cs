namespace Torritix.Client.Framework.Security
{
    using System;
    using System.Security.Cryptography;

    using Torritix.Client.Framework.Security.Interfaces;

    public static class CryptoHelper
    {
        /// <summary>
        /// Creates a new hasher of the given type; the caller disposes it.
        /// </summary>
        public static HashAlgorithm CreateHasher(HashType hashType)
        {
            switch (hashType)
            {
                case HashType.Sha256:
                    return SHA256.Create();
                default:
                    throw new ArgumentOutOfRangeException("hashType");
            }
        }
    }
}
