using System;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;
using System.Threading.Tasks;
using Torritix.Client.Framework.AutoUpdate.Common;
using Torritix.Client.Framework.Security;
using Xunit;

namespace Torritix.Client.Framework.AutoUpdate.Common.Tests
{
    public class HelperMethodsTests
    {
        [Fact]
        public void InstallerExitCodesMapToInstallStatus()
        {
            Assert.Equal(InstallStatus.InstallSuccessNoRebootRequired, HelperMethods.InterpretInstallerExitCode(0));
            Assert.Equal(InstallStatus.InstallSuccessRebootRequired, HelperMethods.InterpretInstallerExitCode(3010));
            Assert.Equal(InstallStatus.InstallFailed, HelperMethods.InterpretInstallerExitCode(1603));
        }

        [Fact]
        public void MsiExecIsBusyWhileAnotherThreadHoldsItsMutex()
        {
            Assert.True(HelperMethods.IsMsiExecFree(0));

            using (var held = new ManualResetEventSlim())
            using (var release = new ManualResetEventSlim())
            {
                var installer = new Thread(() =>
                {
                    using (var mutex = new Mutex(true, @"Global\_MSIExecute"))
                    {
                        held.Set();
                        release.Wait();
                        mutex.ReleaseMutex();
                    }
                });
                installer.Start();
                held.Wait();
                try
                {
                    Assert.False(HelperMethods.IsMsiExecFree(0));
                }
                finally
                {
                    release.Set();
                    installer.Join();
                }
            }

            // An installer that ended while holding the mutex leaves it free for the next one.
            Mutex abandoned = null;
            var crashed = new Thread(() => abandoned = new Mutex(true, @"Global\_MSIExecute"));
            crashed.Start();
            crashed.Join();
            using (abandoned)
            {
                Assert.True(HelperMethods.IsMsiExecFree(0));
                Assert.True(Task.Run(() => HelperMethods.IsMsiExecFree(0)).Result);
            }
        }

        /// <summary>
        /// Windows adds Synchronize to every allow rule and Mono does not, so it is added here too.
        /// </summary>
        private static string[] DescribeRules(DirectorySecurity security)
        {
            return security.GetAccessRules(true, false, typeof(SecurityIdentifier)).Cast<FileSystemAccessRule>()
                .Select(rule => string.Join(" ", rule.IdentityReference, rule.FileSystemRights | FileSystemRights.Synchronize, rule.InheritanceFlags, rule.PropagationFlags, rule.AccessControlType))
                .OrderBy(rule => rule).ToArray();
        }

        [Fact]
        public void DirectoriesGetRestrictedAcls()
        {
            var acls = FileSystemAcls.GetDefaultRestrictedAclsForDirectories();
            var expected = new[]
            {
                "S-1-5-18 FullControl ContainerInherit, ObjectInherit None Allow",
                "S-1-5-32-544 FullControl ContainerInherit, ObjectInherit None Allow",
                "S-1-5-32-545 ReadAndExecute, Synchronize ContainerInherit, ObjectInherit None Allow"
            };
            Assert.True(acls.AreAccessRulesProtected);
            Assert.Equal(expected, DescribeRules(acls));

            var root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            var directory = Path.Combine(root, "Torritix", "InstallerDownloads");
            try
            {
                if (Type.GetType("Mono.Runtime") != null)
                {
                    Assert.Throws<PlatformNotSupportedException>(() => HelperMethods.SetAclsForDirectoryAfterCreation(directory));
                    Assert.True(Directory.Exists(directory));
                }
                else
                {
                    HelperMethods.SetAclsForDirectoryAfterCreation(directory);
                    Assert.Equal(expected, DescribeRules(Directory.GetAccessControl(directory)));
                }
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }
    }
}
