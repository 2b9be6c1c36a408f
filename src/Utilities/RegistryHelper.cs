/*
 * Opens the local-machine registry hive in the view matching a given architecture, so X86 and X64
 * select the 32-bit or 64-bit view whatever the process's own bitness.
 */
namespace Torritix.Client.Framework.AutoUpdate.Common.Utilities
{
    using System.Diagnostics.CodeAnalysis;

    using Torritix.Client.Framework.AutoUpdate.Interfaces;

    using Microsoft.Win32;


    public static class RegistryHelper
    {
        #region Public Methods

        [ExcludeFromCodeCoverage] //Unit testing enabled by making this a wrapper method..the call to the registry should be covered by integration tests
        public static RegistryKey GetRegBaseKey(Architecture osArchitecture)
        {
            RegistryKey ourKey;
            if (osArchitecture == Architecture.X86)
            {
                ourKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);
            }
            else if (osArchitecture == Architecture.X64)
            {
                ourKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
            }
            else
            {
                // Any other value uses the process's own view. The key is not disposed here; the
                // caller owns it.
                ourKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Default);
            }

            return ourKey;
        }
        #endregion
    }
}
