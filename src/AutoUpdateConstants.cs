namespace Torritix.Client.Framework.AutoUpdate.Common
{
    using System;
    using System.IO;

    /// <summary>
    /// Shared names and paths for the update service, its bootstrapper and the plugin; changing a
    /// value moves files or keys that already installed components read.
    /// </summary>
    public class AutoUpdateConstants
    {
        //install location paths

        public const string _CompanyName = "Torritix";
        /// <summary>
        /// All these folders live under the machine-wide ProgramData folder, so every user and the
        /// service resolve the same paths.
        /// </summary>
        public static readonly string _BootstrapperInstallDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Torritix", "TorritixClientUpdateManager");
        public static readonly string _LogFileDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),"Torritix","AutoUpdateBootstrapper");
        /// <summary>
        /// This uses a const declared below; consts are compile-time values, so the order of
        /// declaration does not matter here, unlike between static readonly fields.
        /// </summary>
        public static readonly string _DownloadsDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), _CompanyName, _UpdateManagerDownloadsDirectoryName);
        public static readonly string _ManifestInstallDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), _CompanyName, "TorritixClientUpdateManifest");

        public const string _UpdateManagerDependenciesDirectoryName = "AUDependencies";
        public const string _UpdateManagerDownloadsDirectoryName = "InstallerDownloads";
        public const string _UpdateManagerManifestDownloadDirectoryName = "ManifestDownloads";

        public const string _BootstrapperExeFileName = "UpdateManagerService.exe";
        public const string _BootstrapperServiceName = "UpdateManagerService";
        public const string _CommonLibFilename = "Torritix.Client.Framework.AutoUpdate.Common.dll";
        //Interface DLL contains entities used by both AutoUpdateLite and AutoUpdateCommon
        public const string _InterfaceLibFilename = "Torritix.Client.Framework.Plugin.AutoUpdate.Interfaces.dll";

        //Interface DLL contains IFileDownLoader and entities used by both AutoUpdateLite and AutoUpdateCommon
        public const string _DownloaderInterfaceLibFilename = "Torritix.Client.Framework.Downloader.Interfaces.dll";

        public const string _Log4NetFilename = "log4net.dll";
        public const string _LogFileName = "AutoUpdateBootstrapper.log";

        //Registry keys which are read by AU LITE
        public const string _AutoUpdateRegKeyForBootstrapperService = @"Software\Torritix\AutoUpdatePlugin\Bootstrapper";
        /// <summary>
        /// Same key as the bootstrapper service key, so both names read and write one location.
        /// </summary>
        public const string _AutoUpdateRegKeyForPlugin = @"Software\Torritix\AutoUpdatePlugin\Bootstrapper";
        public const string _AutoUpdateRegKeyForInstallRegMonitor = @"Software\Torritix\AutoUpdatePlugin\UpdateManager";
        //registry key to store the Install_Status value of product in manifest
        public const string _ProductInstallStatusKey = "InstallStatus";

        /// <summary>
        /// Milliseconds, so 60000 is one minute of waiting on the installer.
        /// </summary>
        public const int _MsiExecWaitTime = 60000;

        //convert number of seconds into a day
        public const int _NumberOfSecondsInADay = 86400;

        //convert number of minutes into half a day
        public const int _NumberOfMinutesInHalfADay = 720;

        //convert time from minutes to seconds
        public const int _ConvertTimeToSecondsFromMinutes = 60;

        //initial check for updates will kick off in 5 minutes
        public const int _InitialCheckForUpdateDelay = 300;

        // Update Counter Managment Files
        public const string _UpdateManagerPluginFileName = "Torritix.Client.Framework.UpdateManager.Plugin.dll";

        // Dependent FIles required by the Service for Processing Dialog

        public const string _DcfAgentFileName = "DCF.Agent.exe";
        /// <summary>
        /// These files are needed beside the service for it to show its processing dialog; renaming
        /// one breaks that dialog.
        /// </summary>
        public const string _DcfCommonFileName = "DCF.Common.dll";
        public const string _DcfResourcesFileName = "DCF.Resources.dll";
        public const string _DcfInterfacesFileName = "DCF.Interfaces.dll";
        public const string _DcfUxLibFileName = "DCF.UXLib.dll";
    }
}
