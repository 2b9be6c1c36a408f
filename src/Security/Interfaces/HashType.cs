namespace Torritix.Client.Framework.Security.Interfaces
{
    /// <summary>
    /// Hash algorithms that CryptoHelper creates.
    /// </summary>
    public enum HashType
    {
        Sha256
    }
}
