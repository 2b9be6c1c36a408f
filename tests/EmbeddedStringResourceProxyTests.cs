using System;
using System.IO;
using System.Reflection;
using Torritix.Client.Framework.AutoUpdate.Common;
using Xunit;

namespace Torritix.Client.Framework.AutoUpdate.Common.Tests
{
    public class EmbeddedStringResourceProxyTests
    {
        private const string ResourceName = "Torritix.Client.Framework.AutoUpdate.Common.Tests.EmbeddedText.txt";
        private static readonly string TestAssemblyPath = typeof(EmbeddedStringResourceProxyTests).Assembly.Location;

        private static Tuple<ProxyResourceReturnCodes, string> ReadInSeparateDomain(string assemblyPath, string resourceName)
        {
            var proxyType = typeof(EmbeddedStringResourceProxy);
            var setup = new AppDomainSetup { ApplicationBase = Path.GetDirectoryName(proxyType.Assembly.Location) };
            var domain = AppDomain.CreateDomain("ResourceReader", null, setup);
            try
            {
                var proxy = (EmbeddedStringResourceProxy)domain.CreateInstanceAndUnwrap(proxyType.Assembly.FullName, proxyType.FullName);
                return proxy.GetEmbeddedStringResourceFromAssembly(assemblyPath, resourceName);
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        [Fact]
        public void ReadsEmbeddedTextInSeparateDomain()
        {
            var result = ReadInSeparateDomain(TestAssemblyPath, ResourceName);

            Assert.Equal(ProxyResourceReturnCodes.ResourceFound, result.Item1);
            Assert.Equal("Installer downloads are ready.\n", result.Item2);
        }

        [Fact]
        public void FailuresAreReturnedAsCodes()
        {
            Assert.Equal(ProxyResourceReturnCodes.ResourceNotFound, ReadInSeparateDomain(TestAssemblyPath, "Missing.txt").Item1);

            var blankName = ReadInSeparateDomain(TestAssemblyPath, " ");
            Assert.Equal(ProxyResourceReturnCodes.Exception, blankName.Item1);
            Assert.Equal("Manifest resource is either null or empty.", blankName.Item2);

            var missingPath = Path.Combine(Path.GetTempPath(), "NoSuchAssembly.dll");
            var missingFile = ReadInSeparateDomain(missingPath, ResourceName);
            Assert.Equal(ProxyResourceReturnCodes.Exception, missingFile.Item1);
            Assert.Equal(Record.Exception(() => Assembly.ReflectionOnlyLoadFrom(missingPath)).Message, missingFile.Item2);
        }
    }
}
