using System.Security.Principal;
using Torritix.Client.Framework.AutoUpdate.Common;
using Xunit;

namespace Torritix.Client.Framework.AutoUpdate.Common.Tests
{
    public class WindowsAccountsTests
    {
        [Fact]
        public void GroupNamesTranslateToWellKnownSids()
        {
            Assert.Equal("S-1-5-32-544", WindowsAccounts.GetLocalAccountSid(WindowsAccounts.Groups._Administrators).Value);
            Assert.Equal("S-1-5-32-545", WindowsAccounts.GetLocalAccountSid(WindowsAccounts.Groups._Users).Value);
            Assert.Throws<IdentityNotMappedException>(() => WindowsAccounts.GetLocalAccountSid(@"NoSuchDomain\NoSuchAccount"));
        }
    }
}
