using System;
using System.Net;
using Torritix.Client.Framework.AutoUpdate.Common;
using Xunit;

namespace Torritix.Client.Framework.AutoUpdate.Common.Tests
{
    /// <summary>
    /// ServicePointManagerSecurityProtocol keeps one static state, so its tests stay in this class
    /// and run one after another; each starts from TLS 1.2 alone.
    /// </summary>
    public class ServicePointManagerSecurityProtocolTests
    {
        private const SecurityProtocolType Tls12And13 = SecurityProtocolType.Tls12 | SecurityProtocolType.Tls13;

        public ServicePointManagerSecurityProtocolTests()
        {
            ServicePointManagerSecurityProtocol.Reset(SecurityProtocolType.Tls12);
        }

        [Fact]
        public void SetDropsRestrictedProtocolsAndWritesServicePointManager()
        {
            ServicePointManagerSecurityProtocol.Set(SecurityProtocolType.Tls11 | Tls12And13);

            Assert.Equal(Tls12And13, ServicePointManagerSecurityProtocol.Current);
            Assert.Equal(Tls12And13, ServicePointManager.SecurityProtocol);

            ServicePointManagerSecurityProtocol.Reset(SecurityProtocolType.Tls | SecurityProtocolType.Tls12);
            Assert.Equal(SecurityProtocolType.Tls12, ServicePointManager.SecurityProtocol);
        }

        [Fact]
        public void AddOfRestrictedProtocolAloneChangesNothing()
        {
            ServicePointManagerSecurityProtocol.Add(SecurityProtocolType.Tls11);
            Assert.Throws<Exception>(() => ServicePointManagerSecurityProtocol.Add(SecurityProtocolType.Tls11, true));
            Assert.Equal(SecurityProtocolType.Tls12, ServicePointManagerSecurityProtocol.Current);
        }

        [Fact]
        public void RemoveOfEveryProtocolThrowsWhenAsked()
        {
            ServicePointManagerSecurityProtocol.Remove(SecurityProtocolType.Tls12);
            Assert.Throws<Exception>(() => ServicePointManagerSecurityProtocol.Remove(SecurityProtocolType.Tls12, true));
            Assert.Equal(SecurityProtocolType.Tls12, ServicePointManagerSecurityProtocol.Current);
        }

        [Fact]
        public void HasNewerComparesTheNewestProtocols()
        {
            Assert.True(ServicePointManagerSecurityProtocol.HasNewer(SecurityProtocolType.Tls13));
            Assert.False(ServicePointManagerSecurityProtocol.HasNewer(SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12));
            Assert.False(ServicePointManagerSecurityProtocol.HasNewer(0));
        }

        [Fact]
        public void UseDefaultKeepsOrReplacesExistingProtocols()
        {
            ServicePointManagerSecurityProtocol.Reset(SecurityProtocolType.Tls13);
            ServicePointManagerSecurityProtocol.UseDefault();
            Assert.Equal(Tls12And13, ServicePointManagerSecurityProtocol.Current);

            ServicePointManagerSecurityProtocol.UseDefault(false);
            Assert.Equal(SecurityProtocolType.Tls12, ServicePointManager.SecurityProtocol);
        }
    }
}
