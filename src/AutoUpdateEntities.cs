namespace Torritix.Client.Framework.AutoUpdate.Common
{
    using System;

    /// <summary>
    /// BIOS: IGNORE - MARKED FOR DELETION
    /// </summary>
    [Obsolete]
    public enum CpuArchitecture
    {
        /// <summary>
        /// Kept only for compatibility; the numbers may be persisted, so do not renumber them.
        /// </summary>
        Any = 0,
        X86 = 1,
        X64 = 2,
        Arm = 3
    }

    /// <summary>
    /// BIOS: IGNORE - MARKED FOR DELETION
    /// </summary>
    [Obsolete]
    public enum MutexType
    {
        /// <summary>
        /// Kept only for compatibility; do not renumber.
        /// </summary>
        BootstrapperMutex = 0,
        ExecQueueMutex = 1
    }

    /// <summary>
    /// Return codes for InstallProduct
    /// </summary>
    public enum InstallStatus
    {
        //When no installations have been attempted
        NoStatus = 0,
        //When an installation has been attempted but not completed
        InstallPending = 1,
        //When an installation has been attempted but failed
        InstallFailed,
        //An installation ran to completion, but requires a reboot to complete
        InstallSuccessRebootRequired,
        //An installation ran to completion and does not require a reboot to complete
        InstallSuccessNoRebootRequired
    }

    /// <summary>
    /// Result kind returned with the text from the resource proxy, since that call reports failures
    /// as values instead of throwing.
    /// </summary>
    public enum ProxyResourceReturnCodes
    {
        ResourceNotFound = 0,
        ResourceFound = 1,
        Exception = 2
    }

    /// <summary>
    /// Mixes Windows Installer exit codes with other MSI API values; only 0 and 3010 count as
    /// success when exit codes are interpreted.
    /// </summary>
    public enum MsiReturnCodes
    {
        NoError = 0,
        MaxGuidChars = 38,
        ErrorMoreData = 234,
        ErrorNoMoreItems = 259,
        ErrorInstallFailure = 1603,
        ErrorUnknownProduct = 1605,
        ErrorUnknownProperty = 1608,
        RebootRequired = 3010
    }

    /// <summary>
    /// This represents a single job item for the install queue.
    /// </summary>
    [Serializable]
    public class ExecutionInfo
    {

        /// <summary>
        /// Gets or sets the file path.
        /// </summary>
        /// <value>
        /// The file path.
        /// </value>
        public String FilePath { get; set; }

        /// <summary>
        /// Gets or sets the type of the hash.
        /// </summary>
        /// <value>
        /// The type of the hash.
        /// </value>
        public Torritix.Client.Framework.AutoUpdate.Interfaces.HashType HashType { get; set; }


        /// <summary>
        /// Gets or sets the hash.
        /// </summary>
        /// <value>
        /// The hash.
        /// </value>
        public String Hash { get; set; }

        /// <summary>
        /// Gets or sets the architecture.
        /// </summary>
        public Torritix.Client.Framework.AutoUpdate.Interfaces.Architecture Architecture { get; set; }
        /// <summary>
        /// Gets the command line.
        /// </summary>
        /// <value>
        /// The command line.
        /// </value>
        public String Arguments { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [reboot required].
        /// </summary>
        /// <value>
        /// <c>true</c> if [reboot required]; otherwise, <c>false</c>.
        /// </value>
        public int RebootRequired { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [unsupported platform].
        /// </summary>
        /// <value>
        /// <c>true</c> if [unsupported platform]; otherwise, <c>false</c>.
        /// </value>
        public int UnsupportedPlatform { get; set; }
       
        /// <summary>
        /// Together with the reboot settings below, these carry the reboot prompt policy for this
        /// job; the units are not set here.
        /// </summary>
        public int SnoozeNagFrequency { get; set; }

        public int MaxSnoozes { get; set; }

        public int ForceRebootTime { get; set; }

        public bool RebootEnabled { get; set; }

        /// <summary>
        /// Gets or sets the success.
        /// </summary>
        /// <value>
        /// The success.
        /// </value>
        public int Success { get; set; }
    }
}
