using Torritix.Client.Framework.AutoUpdate.Common;
using Torritix.Client.Framework.AutoUpdate.Common.Utilities;
using Xunit;

namespace Torritix.Client.Framework.AutoUpdate.Common.Tests
{
    public class RegistryHelperTests
    {
        [Fact]
        public void ValueUnderBootstrapperKeyReadsBack()
        {
            var subKeyName = AutoUpdateConstants._AutoUpdateRegKeyForBootstrapperService + @"\RegistryHelperTests";
            using (var baseKey = RegistryHelper.GetRegBaseKey(HelperMethods.GetOsArchitecture()))
            {
                using (var subKey = baseKey.CreateSubKey(subKeyName))
                {
                    subKey.SetValue(AutoUpdateConstants._ProductInstallStatusKey, (int)InstallStatus.InstallPending);
                }
                try
                {
                    using (var subKey = baseKey.OpenSubKey(subKeyName))
                    {
                        Assert.Equal((int)InstallStatus.InstallPending, subKey.GetValue(AutoUpdateConstants._ProductInstallStatusKey));
                    }
                }
                finally
                {
                    baseKey.DeleteSubKeyTree(subKeyName);
                }
            }
        }
    }
}
