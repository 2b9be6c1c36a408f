using System;
using System.IO;
using Torritix.Client.Framework.AutoUpdate.Common;

namespace Example
{
    /// <summary>
    /// Shows how an update component uses the common library: TLS protocols, reading a text
    /// resource from an assembly in a separate AppDomain, and an installer's exit code.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            int exitCode;
            if (args.Length != 3 || !int.TryParse(args[2], out exitCode))
            {
                Console.WriteLine("Usage: Example.exe <assembly path> <resource name> <installer exit code>");
                return 1;
            }

            ServicePointManagerSecurityProtocol.UseDefault();
            Console.WriteLine("Protocols: " + ServicePointManagerSecurityProtocol.Current);

            var proxyType = typeof(EmbeddedStringResourceProxy);
            var setup = new AppDomainSetup { ApplicationBase = Path.GetDirectoryName(proxyType.Assembly.Location) };
            var domain = AppDomain.CreateDomain("ResourceReader", null, setup);
            try
            {
                var proxy = (EmbeddedStringResourceProxy)domain.CreateInstanceAndUnwrap(proxyType.Assembly.FullName, proxyType.FullName);
                var resource = proxy.GetEmbeddedStringResourceFromAssembly(args[0], args[1]);
                Console.WriteLine(resource.Item1 + ": " + resource.Item2);
            }
            finally
            {
                AppDomain.Unload(domain);
            }

            Console.WriteLine("Install status: " + HelperMethods.InterpretInstallerExitCode(exitCode));
            return 0;
        }
    }
}
