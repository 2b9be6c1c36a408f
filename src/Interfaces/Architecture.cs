namespace Torritix.Client.Framework.AutoUpdate.Interfaces
{
    /// <summary>
    /// Bitness of the operating system, or of the installer an install job runs.
    /// </summary>
    public enum Architecture
    {
        X86,
        X64
    }
}
