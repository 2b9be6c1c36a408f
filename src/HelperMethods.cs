namespace Torritix.Client.Framework.AutoUpdate.Common
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Management;
    using System.Security.AccessControl;
    using System.Threading;

    using Torritix.Client.Framework.AutoUpdate.Interfaces;
    using Torritix.Client.Framework.Security;

    public static class HelperMethods
    {
        #region Public Methods

        public static string GetServiceTagInfo()
        {
            var serviceTag = string.Empty;
            // Reads the BIOS serial number through WMI; with several Win32_Bios objects the last
            // one wins, and with none the result is empty.
            using (var win32Bios = new ManagementObjectSearcher("SELECT * FROM Win32_Bios"))
            {
                using (var results = win32Bios.Get())
                foreach (var obj in results)
                using (obj)
                {
                    // A BIOS that reports no serial number gives an empty tag.
                    serviceTag = obj.GetPropertyValue("SerialNumber")?.ToString() ?? string.Empty;
                }
            }

            return serviceTag;
        }

        /// <summary>
        /// Check if directory exists, and then Create with proper ACLs if not exist, otherwise use AccessControl class to modify ACLs.
        /// </summary>
        /// <param name="directory"></param>
        public static void SetAclsForDirectoryAfterCreation(string directory)
        {
            DirectoryInfo directoryInfo = new DirectoryInfo(directory);

            // Create also makes missing parent folders; the restricted ACL is applied in both
            // branches, replacing whatever was on an existing folder.
            if (!Directory.Exists(directory))
            {
                directoryInfo.Create();
            }

            directoryInfo.SetAccessControl(FileSystemAcls.GetDefaultRestrictedAclsForDirectories());
        }

        /// <summary>
        /// Returns whether Msi Exec Context Mutex is Free.
        /// </summary>        
        /// <param name="timeOutInMilliseconds"></param>
        /// <remarks>
        /// We see a false negative as we wish to minimize the number of times this can return a erroneous 
        /// positive in the case of race condition where there this and something else starts a msi exec
        /// installation
        /// False Negative: Mutex could still be owned by some other process.
        /// False Positive: We own the Mutex right now, but it will be released before we start the 
        /// installer and all hell will break loose.          
        /// False negative is preferred since msi exec will not hold the mutex when nothing is going on.        
        /// </remarks>
        [ExcludeFromCodeCoverage]
        public static bool IsMsiExecFree(int timeOutInMilliseconds)
        {
            // Windows Installer holds this global mutex while an installation runs, so briefly
            // taking it shows whether the installer is busy.
            bool mutexAcquired = false;
            
            try
            {
                // Open the existing Mutex and Try to acquire 
                // We are just interested in whether our process holds the mutex
                // Dont want to modify the state of system in any way
                // Could still fail as we have already checked if its free and might end up acquiring. 

                using (var mutex = Mutex.OpenExisting(@"Global\_MSIExecute", MutexRights.Synchronize | MutexRights.Modify))
                {
                    // Try to acquire the mutex within the given timeout
                    // Possible return values 
                    // 1. We acquire the Mutex
                    // 2. We get a TimeOutException
                    // 3. We get a Exception since we the mutex was already open and we cannot acquire it.
                    try
                    {
                        mutexAcquired = mutex.WaitOne(timeOutInMilliseconds, false);
                    }
                    catch (AbandonedMutexException)
                    {
                        // The previous owner ended without releasing it; the wait still took it.
                        mutexAcquired = true;
                    }

                    // We only release
                    // We check if we actually acquired the mutex for this thread
                    if (mutexAcquired)
                    {
                        // Released at once so this check never blocks an installer that starts
                        // next.
                        mutex.ReleaseMutex();
                    }
                }
            }
            catch (WaitHandleCannotBeOpenedException)
            {
                // No such mutex means no installation is running, so the installer counts as free.
                mutexAcquired = true;
            }
            catch (ObjectDisposedException)
            {
                mutexAcquired = true;
            }
                       
            return mutexAcquired;
        }

        public static InstallStatus InterpretInstallerExitCode(int returnCode)
        {
            InstallStatus installStatus;

            // Codes not named in MsiReturnCodes, and non-exit values such as 234, all map to
            // failure.
            switch ((MsiReturnCodes)returnCode)
            {
                case MsiReturnCodes.NoError:
                    installStatus = InstallStatus.InstallSuccessNoRebootRequired;
                    break;
                case MsiReturnCodes.RebootRequired:
                    installStatus = InstallStatus.InstallSuccessRebootRequired;
                    break;
                default:
                    installStatus = InstallStatus.InstallFailed;
                    break;
            }

            return installStatus;
        }

        public static Architecture GetOsArchitecture()
        {
            // Reports the OS bitness, not the bitness of the current process.
            return (Environment.Is64BitOperatingSystem) ? Architecture.X64 : Architecture.X86;
        }
        #endregion
    }
}
