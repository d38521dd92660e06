using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Microsoft.Win32;
using VALLAREX.Cosmo.Interop;
using VALLAREX.Cosmo.Interop.Plugins.Manifest;
using VALLAREX.Utils.Computer;
using Xunit;

namespace VALLAREX.Cosmo.Runtime.Tests
{
    // The client's installation as setup and StartDSNet leave it: the config file named in the registry (Mono's, in a
    // folder of the tests) with the server's address, the client's plugin manifest registered; and the stand-in Cosmo
    // server (out/CosmoServer.exe) started with mono on a free loopback port, with its own folder.
    public sealed class Installation : IDisposable
    {
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "cosmoruntime-" + Guid.NewGuid().ToString("N"));
        public readonly string ServerDir;
        public readonly string Port;
        private readonly Process server;

        public Installation()
        {
            ServerDir = F("server");
            Directory.CreateDirectory(ServerDir);
            File.WriteAllText(Path.Combine(ServerDir, "cosmoserver.xml"),
                "<cosmoserver ping='true' pinginterval='1'><parameter key='Setup' attribute='language' value='it-IT'/></cosmoserver>");
            File.WriteAllText(Path.Combine(ServerDir, "menu.xml"),
                "<menuds><pane><id>1</id><nome>server</nome></pane><operation><id>1</id><nome>opserver</nome></operation></menuds>");
            server = StartServer(ServerDir, out Port);
            string port = Port;

            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", F("registry"));
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"Software\Solritia Dalnovik Italia\SuiteJaldarel"))
            {
                key.SetValue("WKICONFIG", F("wkisuite.config.xml"));
                key.SetValue("WKISCHEMA", F("wkisuite.schema.xsd"));
            }
            File.WriteAllText(F("wkisuite.config.xml"), "<VallarexConfig><Product name=\"BPOINT\"><Section name=\"Client\">" +
                "<Key name=\"remoting\"><Attribute name=\"wcfhost\" value=\"localhost\"/><Attribute name=\"wcfport\" value=\"" + port + "\"/>" +
                "<Attribute name=\"wcfbaseaddress\" value=\"bpointds\"/></Key>" +
                "<Key name=\"Path\"><Attribute name=\"default\" value=\"" + F("clientsaas") + "\"/></Key>" +
                "</Section></Product></VallarexConfig>");

            Directory.CreateDirectory(F("plugin"));
            File.WriteAllText(F("plugin/menu.xml"),
                "<menuds><pane><id>1</id><nome>plugin</nome></pane><operation><id>1</id><nome>opplugin</nome></operation></menuds>");
            File.WriteAllText(F("plugin/actual_manifest.xml"),
                "<PluginManifest integrationname='BPOINT'><legacyinfo productname='B.Point Direzione Studio' productbehaviour='BPOINT'/>" +
                "<MenuExtenders><Client><MenuExtender name='menu' assemblyqualifiedclassname='VALLAREX.Cosmo.Interop.Plugins.BuiltIn.BasicMenuExtenderFromDatasetFile, VALLAREX.Cosmo.Interop.Plugins'>" +
                "<configuration><filepath value='" + F("plugin/menu.xml") + "'/></configuration></MenuExtender></Client></MenuExtenders></PluginManifest>");
            new ManifestInstallAndUpdate(ClientPluginInstancesProvider.ClientConfigurationName).RegisterPluginsOnRegistry(F("plugin/actual_manifest.xml"));
        }

        // The stand-in server of the folder dir, started with mono on a free loopback port.
        public static Process StartServer(string dir, out string port)
        {
            string root = Directory.GetParent(AppDomain.CurrentDomain.BaseDirectory).FullName;
            while (!File.Exists(Path.Combine(root, "VALLAREX.sln")))
                root = Path.GetDirectoryName(root);
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + Path.Combine(root, "out", "CosmoServer.exe") + "\" \"" + dir + "\" 0")
            {
                UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true
            };
            Process server = Process.Start(info);
            string listening = server.StandardOutput.ReadLine();
            Assert.StartsWith("listening net.tcp://localhost:", listening);
            port = listening.Split(':')[2].Split('/')[0];
            return server;
        }

        public string F(string name)
        {
            return Path.Combine(Dir, name);
        }

        public string[] Calls()
        {
            string log = Path.Combine(ServerDir, "calls.log");
            return File.Exists(log) ? File.ReadAllLines(log) : new string[0];
        }

        public void Dispose()
        {
            server.StandardInput.Close();
            if (!server.WaitForExit(10000))
                server.Kill();
            try
            {
                Directory.Delete(Dir, true);
            }
            catch (IOException)
            {
            }
        }
    }

    public class RuntimeJobsTests : IClassFixture<Installation>
    {
        private readonly Installation m_Installation;

        public RuntimeJobsTests(Installation installation)
        {
            m_Installation = installation;
        }

        [Fact]
        public void DynaCallerReachesTheServerOfTheConfigAndReturnsItsAnswer()
        {
            ISystemServices system = (ISystemServices)DynaCaller.Invoke(typeof(ISystemServices));

            Assert.Equal("it-IT", system.GetServerParameter("setup", "Language"));
            Assert.Equal("", system.GetServerParameter("Setup", "country"));
            Assert.Same(system, DynaCaller.Invoke(typeof(ISystemServices)));
        }

        [Fact]
        public void TheCallsThatFollowGoToTheServerAndPortSetOnDynaCaller()
        {
            // A second server like the first; the pinger, which calls through DynaCaller every second, pings it next.
            string dir = m_Installation.F("other server");
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "cosmoserver.xml"), "<cosmoserver ping='true' pinginterval='1'/>");
            string log = Path.Combine(dir, "calls.log");
            Func<string[]> calls = () => File.Exists(log) ? File.ReadAllLines(log) : new string[0];
            string port;
            using (Process other = Installation.StartServer(dir, out port))
            {
                try
                {
                    DynaCaller.Server = "127.0.0.1";
                    DynaCaller.Port = port;
                    for (int i = 0; i < 300 && !calls().Contains("ISystemServices.Ping"); i++)
                        Thread.Sleep(100);

                    Assert.Contains("ISystemServices.Ping", calls());
                    Assert.Equal("127.0.0.1", DynaCaller.Server);
                }
                finally
                {
                    DynaCaller.Server = "localhost";
                    DynaCaller.Port = m_Installation.Port;
                    other.StandardInput.Close();
                    other.WaitForExit(10000);
                }
            }
        }

        [Fact]
        public void AProxyWhoseSecuredIsUnsetCallsTheServerUnsecured()
        {
            // A host spelling of its own, so ChannelCache builds a new factory for these parameters.
            SecurityParameters security = new SecurityParameters();
            security.Secured = null;
            ISystemServices system = new ISystemServices_wcfproxy("127.0.0.1", m_Installation.Port, "bpointds", security, null);

            Assert.Equal("it-IT", system.GetServerParameter("setup", "Language"));
        }

        [Fact]
        public void EndpointsPingerPingsEveryServiceAtTheIntervalTheServerGives()
        {
            DynaCaller.Invoke(typeof(IClientServices));
            string[] services = { "IClientServices", "IUserServices", "IStudioServices", "ISystemServices", "ILicenseServices",
                "IWebServices", "IWKIStream1", "IPostgreSQLServices" };

            string[] missing = services;
            for (int i = 0; i < 300 && missing.Length > 0; i++)
            {
                Thread.Sleep(100);
                string[] calls = m_Installation.Calls();
                missing = services.Where(s => !calls.Contains(s + ".Ping")).ToArray();
            }

            Assert.Empty(missing);
            Assert.Contains("IDebugInterface.PingInfo", m_Installation.Calls());
        }

        [Fact]
        public void ConfigManagerReadsProductPathsAndTheServersOperatingSystem()
        {
            Assert.Equal("BPOINT", ConfigManager.ProductConfig);
            Assert.Equal("B.Point Direzione Studio", ConfigManager.ProductName);
            Assert.Equal("BPOINT", ConfigManager.ProductBehaviour);
            Assert.Equal(m_Installation.F("clientsaas"), ConfigManager.PathRootBPoint);
            Assert.False(ConfigManager.GetAnyServerPresence());
            Assert.Equal(OperatingSystemFamily.LINUX, ConfigManager.GetBPointServerOperatingSystem());
            Assert.Equal(Environment.MachineName, ConfigManager.GetBpointServerName());
        }

        [Fact]
        public void KeyManagerCheckModuleIsRefusedByTheLicenceService()
        {
            string message = "";

            KeyManager.CheckModuleResult result = KeyManager.CheckModule(KeyManager.MODULE_DS_AGENDA, ref message);

            Assert.Equal(KeyManager.CheckModuleResult.Blocked, result);
            Assert.Equal("Impossibile verificare l'abilitazione del modulo DS-AGENDA in quanto non aggiornato o non regolarmente acquisito. " +
                "Contattare l'assistenza tecnica.", message);
            Assert.Contains("ILicenseServices.ReadModuleInformationByNameEx", m_Installation.Calls());
            Assert.False(KeyManager.DSKeyIsReal);
        }

        [Fact]
        public void MenuLoaderHelperMergesTheServerMenuWithThePluginExtender()
        {
            DataSet menu = MenuLoaderHelper.LoadMenuFromserverAndAddClientPluginsContibutionsIfAny();

            DataTable pane = menu.Tables[MenuInfo.TAB_PANE];
            Assert.Equal(new[] { "server", "plugin" }, pane.Rows.Cast<DataRow>().Select(r => (string)r[MenuInfo.COL_NAME]).ToArray());
            Assert.Equal(2, pane.Select("nome = 'plugin'")[0][MenuInfo.COL_ID]);
            Assert.Equal(new[] { "opserver", "opplugin" },
                menu.Tables[MenuInfo.TAB_OPERATION].Rows.Cast<DataRow>().Select(r => (string)r[MenuInfo.COL_NAME]).ToArray());
        }

        [Fact]
        public void TimeRecordingWrapperSendsTheRowsOfATimeRecordingFileAndRemovesIt()
        {
            string folder = m_Installation.F("recording/bpsp_recording_1");
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "bpsp20260201automatictimerecording.txt"),
                "3F2504E0|01/02/2026 10:20:30|TM01|ST01|rossi|A|CLI7|SRV3|G1|T1|pc01|mario\n");
            // A file with a row that does not parse stays, marked as not sent.
            string failed = m_Installation.F("recording/bpsp_recording_2");
            Directory.CreateDirectory(failed);
            File.WriteAllText(Path.Combine(failed, "bpsp20260202automatictimerecording.txt"), "3F2504E1|2 febbraio\n");

            TimeRecordingWrapper.GetTimeRecordedAllFile(m_Installation.F("recording"), true);

            Assert.Equal(new[] { "3F2504E0|2026-02-01 10:20:30|TM01|ST01|rossi|A|CLI7|SRV3|G1|T1|pc01|mario|True" },
                File.ReadAllLines(Path.Combine(m_Installation.ServerDir, "tempiadempimenti.txt")));
            Assert.False(Directory.Exists(folder));
            Assert.Equal(new[] { "_bpsp20260202automatictimerecording.txt" }, Directory.GetFiles(failed).Select(Path.GetFileName).ToArray());
        }
    }
}
