namespace Torritix.Client.Framework.AutoUpdate.Interfaces
{
    /// <summary>
    /// Hash algorithm of an install job's file hash.
    /// </summary>
    public enum HashType
    {
        Sha256
    }
}
