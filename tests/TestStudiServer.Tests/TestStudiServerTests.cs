using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Xunit;

namespace TestStudiServer.Tests
{
    // Starts the built TestStudiServer.exe under Mono with a registry (MONO_REGISTRY_PATH) and a config of the test's own.
    public class TestStudiServerTests
    {
        static int Run(string serverName)
        {
            string dir = Path.Combine(Path.GetTempPath(), "studi-" + Guid.NewGuid().ToString("N"));
            string registry = Path.Combine(dir, "registry", "LocalMachine", "software", "solritia dalnovik italia", "suitejaldarel");
            Directory.CreateDirectory(registry);
            string config = Path.Combine(dir, "wkiconfig.xml");
            File.WriteAllText(Path.Combine(registry, "values.xml"),
                "<values><value name=\"WKICONFIG\" type=\"string\">" + config + "</value><value name=\"WKISCHEMA\" type=\"string\"></value></values>");
            File.WriteAllText(config, serverName == null ? "<VallarexConfig/>" :
                "<VallarexConfig><Product name=\"sti\"><Section name=\"Server\"><Key name=\"Name\"><Attribute name=\"default\" value=\"" + serverName + "\"/></Key></Section></Product></VallarexConfig>");

            DirectoryInfo d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(d.FullName, "out", "TestStudiServer.exe"))) d = d.Parent;
            ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + Path.Combine(d.FullName, "out", "TestStudiServer.exe") + "\"");
            psi.UseShellExecute = false;
            psi.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(dir, "registry");
            using (Process p = Process.Start(psi))
            {
                Assert.True(p.WaitForExit(60000));
                return p.ExitCode;
            }
        }

        [Fact]
        public void AcceptingServerGives10()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 2000);
            listener.Start();
            try
            {
                Assert.Equal(10, Run("localhost"));
            }
            finally { listener.Stop(); }
        }

        [Fact]
        public void RefusedConnectionGivesMinus1AndNoServerMinus2()
        {
            Assert.Equal(-1, (int)(sbyte)Run("localhost"));
            Assert.Equal(-2, (int)(sbyte)Run(null));
        }

        [Fact]
        public void UnknownServerNameGivesMinus1()
        {
            Assert.Equal(-1, (int)(sbyte)Run("nessunserver.invalid"));
        }
    }
}
