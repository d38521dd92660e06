using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml;
using Microsoft.CSharp;
using Suite.Tests;
using Xunit;

namespace VALLAREX.StartDSNet.Tests
{
    // Each test is a workstation of its own: a registry (MONO_REGISTRY_PATH), a user (USER: its WSIOTEMP folder), a
    // working folder where the launcher makes VALLAREXCosimi (Mono has no Program Files folder), the all-users profile
    // of the shell32 stand-in (ALLUSERSPROFILE) and regsvr32's stand-in in the PATH. It starts the launcher with mono,
    // as a shortcut or the installer would, and answers its windows on the display.
    public class StartDSNetTests : IClassFixture<Servers>, IDisposable
    {
        private static readonly string[] ms_RootImages = { "dssrvimage_saas", "cobolsrvimage_saas", "pluginsrvimage_saas", "wsio" };
        private readonly Servers m_Servers;
        private readonly string m_Dir = Path.Combine(Path.GetTempPath(), "startdsnet-" + Guid.NewGuid().ToString("N"));
        private readonly string m_User = "sds" + Guid.NewGuid().ToString("N").Substring(0, 8);
        private readonly string m_Work, m_Suite, m_Config, m_Recorder;

        public StartDSNetTests(Servers servers)
        {
            m_Servers = servers;
            RemoveRootImages();
            m_Work = Path.Combine(m_Dir, "work");
            m_Suite = Path.Combine(m_Work, "VALLAREXCosimi");
            m_Config = Path.Combine(m_Suite, "wkisuite.config.xml");
            // the client program lies in a folder with a space, as under Program Files
            m_Recorder = Path.Combine(m_Dir, "client app", "client.exe");
            Directory.CreateDirectory(m_Suite);
            Directory.CreateDirectory(Path.GetDirectoryName(m_Recorder));
            Directory.CreateDirectory(Path.Combine(m_Dir, "allusers", "Start Menu", "Programs"));
            Directory.CreateDirectory(Path.Combine(m_Dir, "allusers", "Desktop"));
            Directory.CreateDirectory(Path.Combine(m_Dir, "bin"));
            File.Copy(Path.Combine(Path.GetDirectoryName(Servers.Out("")), "stubs", "windows-installers", "regsvr32"), Path.Combine(m_Dir, "bin", "regsvr32"));
            Process.Start("chmod", "+x \"" + Path.Combine(m_Dir, "bin", "regsvr32") + "\"").WaitForExit();
            foreach (string entry in Directory.GetFileSystemEntries(m_Servers.ServerDir))
                if (Directory.Exists(entry)) Directory.Delete(entry, true); else File.Delete(entry);
            File.WriteAllText(Path.Combine(m_Servers.BrokerDir, "calls.log"), "");
            // the server's copy of the launcher, the same as this one
            ServerFile(@"prg\com\bpoint\start\cpy\client\vallarex.startdsnet.exe", File.ReadAllBytes(Servers.Out("vallarex.startdsnet.exe")));
            ServerFile(@"prg\com\bpoint\start\cpy\client\vallarex.startdsnet.exe.config", File.ReadAllBytes(Servers.Out("vallarex.startdsnet.exe.config")));
            CompilerResults compiled = new CSharpCodeProvider().CompileAssemblyFromSource(
                new CompilerParameters { GenerateExecutable = true, OutputAssembly = m_Recorder },
                "class P { static void Main(string[] a) { System.IO.File.WriteAllText(@\"" + m_Recorder + ".txt\", string.Join(\"|\", a)); } }");
            Assert.False(compiled.Errors.HasErrors);
        }

        public void Dispose()
        {
            Directory.Delete(m_Dir, true);
            if (Directory.Exists(WsioTemp(m_User))) Directory.Delete(WsioTemp(m_User), true);
            RemoveRootImages();
        }

        // the server images and lock files that the launcher keeps in the WSIOTEMP root, shared by all users
        private static void RemoveRootImages()
        {
            foreach (string image in ms_RootImages)
                if (Directory.Exists(WsioTemp(image))) Directory.Delete(WsioTemp(image), true);
        }

        private static string WsioTemp(string name)
        {
            return Path.Combine(Path.GetPathRoot(Path.GetTempPath()), "WSIOTEMP", name);
        }

        private void ServerFile(string name, byte[] content)
        {
            string file = Path.Combine(m_Servers.ServerDir, name.Replace('\\', '/'));
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllBytes(file, content);
        }

        private void Registry(string key, string values)
        {
            string dir = Path.Combine(m_Dir, "registry", "LocalMachine", key);
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "values.xml"), "<values>" + values + "</values>");
        }

        // The broker of the configuration file that setup lays down, with its other settings.
        private void ConfigFile(string settings)
        {
            File.WriteAllText(m_Config, "<VallarexConfig><Product name='BPOINT'><Section name='Client'><Key name='Settings'>" +
                "<Attribute name='dsbrokerurlConnectionInfoBroker' value='" + m_Servers.BrokerUrl + "ConnectionInfoBroker.asmx'/>" +
                "<Attribute name='dsbrokerurlbrowser' value='" + m_Servers.BrokerUrl + "DSConfigBrowser.asmx'/></Key>" + settings + "</Section></Product>" +
                "</VallarexConfig>");
        }

        // A workstation configured before (registry, customer code, client folder), with Windows Installer present.
        private void Configured(string customerCode)
        {
            Registry("software/solritia dalnovik italia/suitejaldarel", "<value name='WKICONFIG' type='string'>" + m_Config +
                "</value><value name='WKISCHEMA' type='string'>" + Path.Combine(m_Suite, "wkisuite.schema.xsd") + "</value>");
            Registry("software/microsoft/windows/currentversion/installer", "");
            ConfigFile("<Key name='remoting'><Attribute name='customercode' value='" + customerCode + "'/></Key>" +
                "<Key name='Path'><Attribute name='default' value='" + Path.Combine(m_Suite, "BPoint") + "'/></Key>");
        }

        private Process Launcher(string args)
        {
            ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + Servers.Out("vallarex.startdsnet.exe") + "\" " + args) { UseShellExecute = false, WorkingDirectory = m_Work };
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            psi.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(m_Dir, "registry");
            psi.EnvironmentVariables["USER"] = m_User;
            psi.EnvironmentVariables["ALLUSERSPROFILE"] = Path.Combine(m_Dir, "allusers");
            psi.EnvironmentVariables["PATH"] = Path.Combine(m_Dir, "bin") + ":" + Environment.GetEnvironmentVariable("PATH");
            return Process.Start(psi);
        }

        private static int ExitCode(Process p)
        {
            using (p)
            {
                if (!p.WaitForExit(120000)) { p.Kill(); throw new TimeoutException("vallarex.startdsnet did not end"); }
                return unchecked((sbyte)p.ExitCode);
            }
        }

        // Types into the customer code box of the "Configurazione Client" form (over the code it shows).
        private static void TypeCustomerCode(string code)
        {
            string form = Dialoghi.Esegui("xdotool", "search --sync --onlyvisible --name \"^Configurazione Client$\"").Split('\n')[0];
            Dialoghi.Esegui("xdotool", "windowraise " + form + " mousemove --window " + form + " 330 22 click 1 key --repeat 20 BackSpace type " + code);
        }

        private static string Value(string config, string product, string section, string key, string attribute)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(config);
            XmlNode node = doc.SelectSingleNode("/VallarexConfig/Product[@name='" + product + "']/Section[@name='" + section + "']/Key[@name='" + key +
                "']/Attribute[@name='" + attribute + "']/@value");
            return node == null ? null : node.Value;
        }

        private string Remoting(string attribute)
        {
            return Value(m_Config, "BPOINT", "Client", "remoting", attribute);
        }

        private string Recorded()
        {
            for (int i = 0; i < 300 && !File.Exists(m_Recorder + ".txt"); i++) Thread.Sleep(100);
            Thread.Sleep(200);
            return File.ReadAllText(m_Recorder + ".txt");
        }

        [Fact]
        public void FirstSetupAsksTheCustomerCodeTestsItWithTheBrokerAndSavesItWithTheServerOfTheCustomer()
        {
            ConfigFile("");
            Process launcher = Launcher("DOCONFIGONLY=TRUE");

            TypeCustomerCode("STUDIO1");
            Dialoghi.Premi("Configurazione Client", "Test");
            Dialoghi.Premi("Direzione Studio", "OK");
            Dialoghi.Premi("Configurazione Client", "Ok");

            Assert.Equal(0, ExitCode(launcher));
            string registry = File.ReadAllText(Path.Combine(m_Dir, "registry", "LocalMachine", "software", "solritia dalnovik italia", "suitejaldarel", "values.xml"));
            Assert.Contains(">" + m_Config + "<", registry);
            Assert.Contains(">" + Path.Combine(m_Suite, "wkisuite.schema.xsd") + "<", registry);
            Assert.Contains("<xs:element name=\"VallarexConfig\">", File.ReadAllText(Path.Combine(m_Suite, "wkisuite.schema.xsd")));
            Assert.Equal("STUDIO1", Remoting("customercode"));
            Assert.Equal(Path.Combine(m_Suite, "BPoint"), Value(m_Config, "BPOINT", "Client", "Path", "default"));
            Assert.Equal("remoting", Value(m_Config, "BPOINT", "Client", "Setup", "servertype"));
            Assert.Equal(m_Servers.ServerPort, Remoting("wcfport"));
            Assert.Equal(new[] { "GetConnectionInfo <request customercode='STUDIO1'/>" }, m_Servers.Calls(m_Servers.BrokerDir).Distinct().ToArray());
            Assert.True(m_Servers.Calls(m_Servers.BrokerDir).Length >= 3);
            // configuration only: the server's components are not asked for
            Assert.DoesNotContain(m_Servers.Calls(m_Servers.ServerDir), c => c.StartsWith("IJaldarelIntegrationRelatedServices."));
        }

        [Fact]
        public void BrowsingWhereTheBrokerListsNoCustomerLetsTheCodeBeTypedAndSavesIt()
        {
            ConfigFile("");
            Process launcher = Launcher("DOCONFIGONLY=TRUE ALLOWCONFIGBROWSING=TRUE BROWSERFILTER=NESSUNO");

            TypeCustomerCode("STUDIO1");
            Dialoghi.Premi("Configurazione Client", "Ok");

            Assert.Equal(0, ExitCode(launcher));
            Assert.Equal("STUDIO1", Remoting("customercode"));
            Assert.Equal("GetConfigsList <filters><filter>NESSUNO</filter></filters>", m_Servers.Calls(m_Servers.BrokerDir)[0]);
        }

        [Fact]
        public void CancellingTheClientConfigurationEndsWithMinus100ForTheInstaller()
        {
            ConfigFile("");
            Process launcher = Launcher("LAUNCHAPPAFTERUPDATE=FALSE CREATEMENUSHORTCUT=TRUE CREATEDESKTOPSHORTCUT=TRUE");

            Dialoghi.Premi("Configurazione Client", "Cancel");

            Assert.Equal(-100, ExitCode(launcher));
            Assert.Null(Remoting("customercode"));
            Assert.Empty(m_Servers.Calls(m_Servers.ServerDir));
        }

        [Fact]
        public void AnUnknownCustomerCodeAsksForANewOneAndTheBrokersConnectionIsWritten()
        {
            Configured("STUDIO9");
            Process launcher = Launcher("DOCONFIGONLY=TRUE");

            Dialoghi.Premi("Direzione Studio", "Yes");
            TypeCustomerCode("STUDIO1");
            Dialoghi.Premi("Configurazione Client", "Ok");

            Assert.Equal(0, ExitCode(launcher));
            Assert.Equal("STUDIO1", Remoting("customercode"));
            Assert.Equal(new[] { "localhost", m_Servers.ServerPort, "bpointds", "false", "false" },
                new[] { "wcfhost", "wcfport", "wcfbaseaddress", "wcfsecured", "wcfrequiresclientcert" }.Select(Remoting).ToArray());
            Assert.Equal("ST01", Value(Path.Combine(WsioTemp(m_User), "wkisuite.config.xml"), "BPOINT", "Client", "Login", "wcfLastTrademark"));
            Assert.Equal("GetConnectionInfo <request customercode='STUDIO9'/>", m_Servers.Calls(m_Servers.BrokerDir)[0]);
        }

        [Fact]
        public void ABlockingNoticeOfTheBrokerStopsTheStartAfterWritingTheConnection()
        {
            Configured("BLOCCATO");
            Process launcher = Launcher("\"APPTORUN=" + m_Recorder + "\"");

            Dialoghi.Premi("Direzione Studio", "OK");

            Assert.Equal(-1, ExitCode(launcher));
            Assert.Equal(m_Servers.ServerPort, Remoting("wcfport"));
            Assert.Empty(m_Servers.Calls(m_Servers.ServerDir));
            Assert.False(File.Exists(m_Recorder + ".txt"));
        }

        [Fact]
        public void WithTheChannelCacheOffTheLauncherAsksTheServerForItsCopyCallAfterCall()
        {
            Configured("STUDIO1");
            // each call has a channel of its own; the one before is closed, not aborted (under Mono an abort also ended the
            // channel factory, and every later call failed)
            File.WriteAllText(m_Config, File.ReadAllText(m_Config).Replace("<Key name='remoting'>", "<Key name='remoting'><Attribute name='enablechannelcache' value='FALSE'/>"));

            Assert.Equal(0, ExitCode(Launcher("DOCONFIGONLY=TRUE")));
            Assert.Equal(2, m_Servers.Calls(m_Servers.ServerDir).Count(c => c == "IWKIStream1.GetStream"));
        }

        [Fact]
        public void ANewerLauncherOnTheServerIsStartedFromTheTempFolderWithTheSameOptionsAndTheNextStartUpdatesAtOnce()
        {
            Configured("STUDIO1");
            // the setups were run at an earlier start
            string config = File.ReadAllText(m_Config).Replace("</VallarexConfig>", "<Product name='System'><Section name='General'>" +
                "<Key name='VcRedistSp1'><Attribute name='default' value='NO'/></Key><Key name='ReportViewrSp1'><Attribute name='default' value='NO'/></Key>" +
                "<Key name='ReportViewrSp1_10'><Attribute name='default' value='NO'/></Key></Section></Product></VallarexConfig>");
            File.WriteAllText(m_Config, config);
            byte[] newer = File.ReadAllBytes(Servers.Out("vallarex.startdsnet.exe")).Concat(Encoding.ASCII.GetBytes("newer")).ToArray();
            ServerFile(@"prg\com\bpoint\start\cpy\client\vallarex.startdsnet.exe", newer);

            Assert.Equal(0, ExitCode(Launcher("\"APPTORUN=" + m_Recorder + "\" \"APPPARAM=VALLAREXRun\" CREATEDESKTOPSHORTCUT=TRUE")));

            Assert.Equal("VALLAREXRun", Recorded());
            Assert.Equal(newer, File.ReadAllBytes(Path.Combine(WsioTemp(m_User), "VALLAREXStartDSNet", "vallarex.startdsnet.exe")));
            // the copy in the temp folder checks no update: the server was asked for the launcher once
            Assert.Equal(2, m_Servers.Calls(m_Servers.ServerDir).Count(c => c == "IWKIStream1.GetStream"));
            Assert.Contains("ISystemServices.IsServerUpdating", m_Servers.Calls(m_Servers.ServerDir));
            // the copy finds the shell32 stand-in too
            string menu = Path.Combine(m_Dir, "allusers", "Start Menu", "Programs", "Jaldarel");
            Assert.True(File.Exists(Path.Combine(menu, "B.Point Direzione Studio Saas.lnk")));
            Assert.True(File.Exists(Path.Combine(menu, "Strumenti di Direzione Studio", "Utilità Saas.lnk")));
            Assert.True(File.Exists(Path.Combine(m_Dir, "allusers", "Desktop", "B.Point Direzione Studio Saas.lnk")));

            // the next start, with components to update, doesn't wait for the lock that the copy held (5 minutes)
            ServerFile(@"prg\com\bpoint\start\cpy\client\vallarex.startdsnet.exe", File.ReadAllBytes(Servers.Out("vallarex.startdsnet.exe")));
            ServerFile(@"dssrvimage\prg\com\bpoint\bin\cpy\client\ds.dll", Encoding.ASCII.GetBytes("ds"));
            Assert.Equal(0, ExitCode(Launcher("\"APPTORUN=" + m_Recorder + "\" LAUNCHAPPAFTERUPDATE=FALSE")));
            Assert.Equal("ds", File.ReadAllText(Path.Combine(m_Suite, "BPoint", "clientsaas", "bin", "ds.dll")));
        }

        [Fact]
        public void TheProductUpdateCopiesTheServersComponentsWritesTheShortcutsAndStartsTheClient()
        {
            Configured("STUDIO1");
            byte[] installer = File.ReadAllBytes(Servers.Out("WindowsInstaller.exe"));
            ServerFile(@"forclients\manifest.xml", Encoding.UTF8.GetBytes("<PluginManifest integrationname='BPOINT'>" +
                "<legacyinfo productname='B.Point Direzione Studio' productbehaviour='BPOINT'/></PluginManifest>"));
            ServerFile(@"dssrvimage\prg\com\bpoint\bin\cpy\client\ds.dll", Encoding.ASCII.GetBytes("ds"));
            ServerFile(@"dssrvimage\prg\com\bpoint\bin\cpy\client\ReportViewer2005_SP1.exe", installer);
            ServerFile(@"dssrvimage\prg\com\bpoint\bin\cpy\client\ReportViewer2010_SP1.exe", installer);
            ServerFile(@"dssrvimage\prg\com\bpoint\start\cpy\client\vallarex.startdsnet.exe", File.ReadAllBytes(Servers.Out("vallarex.startdsnet.exe")));
            ServerFile(@"cobolsrvimage\prg\com\bin\cpy\client\sp.dll", Encoding.ASCII.GetBytes("sp"));
            ServerFile(@"cobolsrvimage\prg\com\bin\reg\client\grafico.ocx", Encoding.ASCII.GetBytes("ocx"));
            ServerFile(@"prg\com\bpoint\setup\vcred2005\vcredist_x86.exe", installer);
            ServerFile(@"prg\com\bin\wgdecpio.exe", Encoding.ASCII.GetBytes("wgdecpio"));

            Assert.Equal(0, ExitCode(Launcher("\"APPTORUN=" + m_Recorder + "\" \"APPPARAM=VALLAREXRun\"")));

            Assert.Equal("VALLAREXRun", Recorded());
            string bpoint = Path.Combine(m_Suite, "BPoint");
            Assert.Equal("ds", File.ReadAllText(Path.Combine(bpoint, "clientsaas", "bin", "ds.dll")));
            Assert.True(File.Exists(Path.Combine(bpoint, "startsaas", "vallarex.startdsnet.exe")));
            Assert.Equal("sp", File.ReadAllText(Path.Combine(m_Suite, "bin", "sp.dll")));
            Assert.Equal("ocx", File.ReadAllText(Path.Combine(m_Suite, "bin", "reg", "client", "grafico.ocx")));
            Assert.Equal("wgdecpio", File.ReadAllText(Path.Combine(m_Suite, "bin", "wgdecpio.exe")));
            Assert.True(File.Exists(Path.Combine(bpoint, "clientsaas", "plugin", "bpoint", "actual_manifest.xml")));
            // the images keep only the manifest of what was copied; the lock files are gone
            Assert.Equal(new[] { "manifest.xml" }, Directory.GetFileSystemEntries(WsioTemp("dssrvimage_saas")).Select(Path.GetFileName).ToArray());
            Assert.Equal(new[] { "manifest.xml" }, Directory.GetFileSystemEntries(WsioTemp("cobolsrvimage_saas")).Select(Path.GetFileName).ToArray());
            Assert.Empty(Directory.GetFiles(WsioTemp("wsio"), "*.lck"));
            Assert.Equal(new[] { "NO", "NO", "NO" }, new[] { "VcRedistSp1", "ReportViewrSp1", "ReportViewrSp1_10" }.Select(k => Value(m_Config, "System", "General", k, "default")).ToArray());
            string link = Path.Combine(m_Dir, "allusers", "Start Menu", "Programs", "Jaldarel", "B.Point Direzione Studio Saas.lnk");
            Assert.Contains(Path.Combine(bpoint, "startsaas", "vallarex.startdsnet.exe"), Encoding.Default.GetString(File.ReadAllBytes(link)));
            string utilities = Path.Combine(Path.GetDirectoryName(link), "Strumenti di Direzione Studio", "Utilità Saas.lnk");
            Assert.Contains("APPPARAM=VALLAREXRun", Encoding.Unicode.GetString(File.ReadAllBytes(utilities)));
            Assert.Equal(2, m_Servers.Calls(m_Servers.ServerDir).Count(c => c == "IJaldarelIntegrationRelatedServices.DownloadDSComponentsToClient2"));

            // at the next start all is up to date: nothing is downloaded again, and LAUNCHAPPAFTERUPDATE=FALSE starts no client
            File.Delete(m_Recorder + ".txt");
            Assert.Equal(0, ExitCode(Launcher("\"APPTORUN=" + m_Recorder + "\" LAUNCHAPPAFTERUPDATE=FALSE")));
            Assert.Equal(3, m_Servers.Calls(m_Servers.ServerDir).Count(c => c == "IJaldarelIntegrationRelatedServices.DownloadDSComponentsToClient2"));
            Assert.False(File.Exists(m_Recorder + ".txt"));
        }
    }
}
