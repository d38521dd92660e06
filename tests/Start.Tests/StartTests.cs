using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using Microsoft.CSharp;
using Xunit;
using static Suite.Tests.Dialoghi;

namespace Start.Tests
{
    // Each test lays out a client folder (start\startnew.exe and Start.exe, bin, clientgrafico\bin\soldebex.exe),
    // a registry (MONO_REGISTRY_PATH) that names a configuration of its own, and a data folder (XDG_DATA_HOME:
    // the Programs menu and the application data), then starts startnew with mono, as a shortcut would, as a
    // user of its own (USER), whose WSIOTEMP folder Start may clean.
    public class StartTests : IDisposable
    {
        readonly string _dir = Path.Combine(Path.GetTempPath(), "start-" + Guid.NewGuid().ToString("N"));
        readonly string _client, _dati, _config;
        readonly string _utente = "start" + Guid.NewGuid().ToString("N").Substring(0, 8);

        public StartTests()
        {
            _client = Path.Combine(_dir, "client");
            _dati = Path.Combine(_dir, "dati");
            _config = Path.Combine(_dir, "wkiconfig.xml");
            Directory.CreateDirectory(Path.Combine(_client, "start"));
            Directory.CreateDirectory(Path.Combine(_client, "bin"));
            Directory.CreateDirectory(Path.Combine(_client, "clientgrafico", "bin"));
            foreach (string exe in new[] { "startnew.exe", "Start.exe" })
                File.Copy(Path.Combine(OutDir(), exe), Path.Combine(_client, "start", exe));
            Registro(@"software\solritia dalnovik italia\suitejaldarel",
                "<value name=\"WKICONFIG\" type=\"string\">" + _config + "</value><value name=\"WKISCHEMA\" type=\"string\"></value>");
            File.WriteAllText(_config, "<VallarexConfig/>");
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
            if (Directory.Exists(WsioTemp())) Directory.Delete(WsioTemp(), true);
        }

        static string OutDir()
        {
            DirectoryInfo d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(d.FullName, "out", "Start.exe"))) d = d.Parent;
            return Path.Combine(d.FullName, "out");
        }

        // the user's folder of the suite's temporary files, as the configuration store makes it
        string WsioTemp()
        {
            return Path.Combine(Path.GetPathRoot(Path.GetTempPath()), "WSIOTEMP", _utente);
        }

        void Registro(string chiave, string valori)
        {
            string dir = Path.Combine(_dir, "registry", "LocalMachine", chiave.Replace('\\', Path.DirectorySeparatorChar));
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "values.xml"), "<values>" + valori + "</values>");
        }

        string Installa(string stub, string cartella)
        {
            string dest = Path.Combine(cartella, stub);
            Directory.CreateDirectory(cartella);
            File.Copy(Path.Combine(OutDir(), stub), dest);
            return dest;
        }

        // A program of the test's own that writes down its working folder and its arguments, one a line.
        void Registratore(string exe, string file)
        {
            CompilerParameters cp = new CompilerParameters { GenerateExecutable = true, OutputAssembly = exe };
            CompilerResults r = new CSharpCodeProvider().CompileAssemblyFromSource(cp,
                "class P { static void Main(string[] a) { string s = System.IO.Directory.GetCurrentDirectory(); " +
                "foreach (string x in a) s += \"\\n\" + x; System.IO.File.WriteAllText(@\"" + file + "\", s); } }");
            Assert.False(r.Errors.HasErrors);
        }

        // The graphic client that Start launches, its stand-in (out/soldebex.exe): without a script beside it, it
        // writes down how it was started in soldebex.out and ends.
        string Soldebex()
        {
            return Path.ChangeExtension(Installa("soldebex.exe", Path.Combine(_client, "clientgrafico", "bin")), ".out");
        }

        // working folder and arguments of a started program, once it has written them
        static string[] Avviato(string record)
        {
            for (int i = 0; i < 200 && !File.Exists(record); i++) System.Threading.Thread.Sleep(100);
            System.Threading.Thread.Sleep(200);
            return File.ReadAllText(record).Split('\n');
        }

        // working folder and arguments of the soldebex stand-in (lines "cwd <dir>", "arg <x>"), once it has found
        // no script and ends
        static string[] SoldebexAvviato(string record)
        {
            string[] righe = new string[0];
            for (int i = 0; i < 300 && !righe.Any(r => r.StartsWith("no script ")); i++)
            {
                System.Threading.Thread.Sleep(100);
                if (File.Exists(record)) righe = File.ReadAllLines(record);
            }
            return righe.Where(r => r.StartsWith("cwd ") || r.StartsWith("arg ")).Select(r => r.Substring(4)).ToArray();
        }

        Process Avvia(string args)
        {
            ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + Path.Combine(_client, "start", "startnew.exe") + "\" " + args);
            psi.UseShellExecute = false;
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            psi.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(_dir, "registry");
            psi.EnvironmentVariables["XDG_DATA_HOME"] = _dati;
            psi.EnvironmentVariables["USER"] = _utente;
            return Process.Start(psi);
        }

        static int Attendi(Process p)
        {
            using (p)
            {
                if (!p.WaitForExit(120000)) { p.Kill(); throw new TimeoutException("startnew did not end"); }
                return unchecked((sbyte)p.ExitCode);
            }
        }

        int Startnew(string args)
        {
            return Attendi(Avvia(args));
        }

        // default attribute of a key of the configuration (names without regard to case, as the store reads them)
        string Config(string prodotto, string sezione, string chiave)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(_config);
            string[] nomi = { prodotto, sezione, chiave, "default" };
            XmlNodeList livello = doc.DocumentElement.ChildNodes;
            XmlElement trovato = null;
            foreach (string nome in nomi)
            {
                trovato = null;
                foreach (XmlNode n in livello)
                    if (n is XmlElement && string.Equals(((XmlElement)n).GetAttribute("name"), nome, StringComparison.OrdinalIgnoreCase))
                        trovato = (XmlElement)n;
                if (trovato == null) return null;
                livello = trovato.ChildNodes;
            }
            return trovato.GetAttribute("value");
        }

        [Fact]
        public void Soldebex_UpdatePackageIsAppliedAndTheClientStartedWithItsOptions()
        {
            string bin = Path.Combine(_client, "bin");
            Installa("wgdecpio.exe", bin);
            Installa("componenti.exe", bin);
            string record = Soldebex();
            // the package: client components to copy into bin, a new wgdecpio, made with gzcpio32
            string pacco = Path.Combine(_dir, "pacco");
            Directory.CreateDirectory(Path.Combine(pacco, "bin", "cpy", "client", "runtimes", "win-x86", "native"));
            File.WriteAllText(Path.Combine(pacco, "bin", "cpy", "client", "vallarex.sio.sap.soldebex.dll"), "sionet 2025");
            File.WriteAllText(Path.Combine(pacco, "bin", "cpy", "client", "runtimes", "win-x86", "native", "WebView2Loader.dll"), "loader");
            File.WriteAllText(Path.Combine(pacco, "bin", "wgdecpio.new"), "wgdecpio 2025");
            string pf = Path.Combine(_dir, "aggiornamento.gz");
            Assert.Equal("", Esegui("mono", "\"" + Path.Combine(OutDir(), "gzcpio32.exe") + "\" -o \"" + pf + "\" \"" + pacco + "\""));
            // a menu shortcut of a duplicated environment, still pointing at startnew
            IWshRuntimeLibrary.IWshShortcut link = (IWshRuntimeLibrary.IWshShortcut)new IWshRuntimeLibrary.WshShellClass()
                .CreateShortcut(Path.Combine(Directory.CreateDirectory(Path.Combine(_dati, "applications", "jaldarel")).FullName, "dichiarazioni 2005.lnk"));
            link.TargetPath = @"C:\Jaldarel\start\startnew.exe";
            link.Save();
            // the WebView2 data of a user profile, and temporary files
            string webview = Path.Combine(_dir, "profilo", "AppData", "Roaming", "wkicosimi", "webview2userdata");
            Directory.CreateDirectory(Path.Combine(webview, "Default"));
            File.WriteAllText(Path.Combine(webview, "Default", "Cookies"), "x");
            Registro(@"software\microsoft\windows nt\currentversion\profilelist\s-1-5-21-1000",
                "<value name=\"ProfileImagePath\" type=\"string\">" + Path.Combine(_dir, "profilo") + "</value>");
            string tmp = Path.Combine(WsioTemp(), "wsio", "stampa.tmp");
            string pdf = Path.Combine(WsioTemp(), "stampa.pdf");
            Directory.CreateDirectory(Path.GetDirectoryName(tmp));
            File.WriteAllText(tmp, "");
            File.WriteAllText(pdf, "");

            Assert.Equal(0, Startnew("ambiente soldebex -pf:" + pf + " -rl:2025.1 -s:srv01 -u:utente -pw:segreta -af:2025 \"-wklc:ABC 12\" /am"));

            Assert.Equal(new[] { bin, "-s:srv01", "-u:utente", "-pw:segreta", "-af:2025", "-wklc:ABC 12", "debug" }, SoldebexAvviato(record));
            Assert.Equal("sionet 2025", File.ReadAllText(Path.Combine(bin, "vallarex.sio.sap.soldebex.dll")));
            Assert.Equal("loader", File.ReadAllText(Path.Combine(bin, "runtimes", "win-x86", "native", "WebView2Loader.dll")));
            Assert.Equal("wgdecpio 2025", File.ReadAllText(Path.Combine(bin, "wgdecpio.exe")));
            Assert.False(File.Exists(Path.Combine(bin, "wgdecpio.new")));
            Assert.Equal("OK", Config("SOLDEBEX", "Applicativi", "UltimoAggiornamento"));
            Assert.Equal("2025.1", Config("SOLDEBEX", "Applicativi", "RelSistInfo"));
            Assert.Equal("No", Config("SOLDEBEX", "Applicativi", "RipristinoDLL20"));
            link = (IWshRuntimeLibrary.IWshShortcut)new IWshRuntimeLibrary.WshShellClass()
                .CreateShortcut(Path.Combine(_dati, "applications", "jaldarel", "dichiarazioni 2005.lnk"));
            Assert.Equal(@"C:\Jaldarel\start\startdup.exe", link.TargetPath);
            Assert.Equal("Ambiente duplicato", link.Description);
            Assert.False(Directory.Exists(webview));
            Assert.False(File.Exists(tmp));
            Assert.False(File.Exists(pdf));
        }

        // The sector-study server: the client's and the server's critical files, a multi-studio installation
        // (studisrvb), its port and name in prg\etc.
        string ServerStudi()
        {
            string server = Path.Combine(_dir, "studi", "sti") + Path.DirectorySeparatorChar;
            File.WriteAllText(Path.Combine(Directory.CreateDirectory(Path.Combine(_client, "bin")).FullName, "vallarex.sio.sap.soldebex.dll"), "");
            Installa("gzcpio32.exe", Path.Combine(_client, "bin"));
            Installa("wgdedir.exe", Path.Combine(_client, "bin"));
            Installa("chksogei.exe", Path.Combine(server, "prg", "com", "cs"));
            Installa("wgdedir.exe", Path.Combine(server, "prg", "com", "bin"));
            Installa("wginpo3.exe", Path.Combine(server, "prg", "com", "cosimi", "bin"));
            File.Copy(Installa("studisrv.exe", Path.Combine(server, "prg", "com", "cosimi", "bin")), Path.Combine(server, "prg", "com", "cosimi", "bin", "studisrvb.exe"));
            Directory.CreateDirectory(Path.Combine(server, "prg", "etc"));
            File.WriteAllText(Path.Combine(server, "prg", "etc", "studisrv.cfg"), "# porta del servizio\nSOCKET=2100\n");
            File.WriteAllText(Path.Combine(server, "prg", "etc", "IndIpServer.cfg"), "NOME MACCHINA =srvstudi\nINDIRIZZO IP =127.0.0.1\n");
            File.WriteAllText(_config, "<VallarexConfig><Product name=\"sti\"><Section name=\"Server\"><Key name=\"Name\"><Attribute name=\"default\" value=\"vecchioserver\"/></Key></Section></Product></VallarexConfig>");
            return server;
        }

        [Fact]
        public void Sti_ConfigIsSyncedWithTheServerAndTheClientStartedOnTheStudiSystem()
        {
            string server = ServerStudi();
            string record = Soldebex();
            // a conversion's lock left behind long ago
            string lockFile = Path.Combine(server, "prg", "etc", "jstuset.lock");
            File.WriteAllText(lockFile, "");
            File.SetLastWriteTime(lockFile, DateTime.Now.AddMinutes(-10));

            Assert.Equal(0, Startnew("\"" + server + "\" sti -dFC -as2025"));

            string wklc = "-wklc:STI" + new string(' ', 12) + "aa1" + new string(' ', 4) + "_studitssstartFC" + new string(' ', 30 + 16 + 50 + 60);
            Assert.Equal(new[] { Path.Combine(_client, "bin"), "-s:srvstudi", "-socket:2100", "-appdata:" + _dati, "-u:studi", "-af:f", wklc }, SoldebexAvviato(record));
            Assert.False(File.Exists(lockFile));
            Assert.Equal("srvstudi", Config("STI", "Server", "Name"));
            Assert.Equal(server.TrimEnd(Path.DirectorySeparatorChar), Config("STI", "Server", "Path"));
            Assert.Equal("1", Config("SOLDEBEX", "Connessione", "Sistemi"));
            Assert.Equal("srvstudi", Config("SOLDEBEX", "Sistema0", "nome"));
            Assert.Equal("studi", Config("SOLDEBEX", "Sistema0", "login"));
            Assert.Equal(server + @"prg\com\", Config("SOLDEBEX", "Sistema0", "sharesamba"));
            Assert.Equal("VallarexSIOC#", Config("SOLDEBEX", "Sistema0", "interfaccia"));
            Assert.Equal("2100", Config("SOLDEBEX", "Sistema0", "portasocket"));
        }

        [Fact]
        public void Sti_MissingServerFileOrStoppedServiceStopsBeforeTheClient()
        {
            string server = ServerStudi();
            string record = Soldebex();
            string wginpo3 = Path.Combine(server, "prg", "com", "cosimi", "bin", "wginpo3.exe");
            File.Move(wginpo3, wginpo3 + ".old");
            Assert.Equal(-12, Startnew("\"" + server + "\" sti -dFC -as2025"));

            // a single-studio installation whose studisrv.exe no service holds
            File.Move(wginpo3 + ".old", wginpo3);
            File.Delete(Path.Combine(server, "prg", "com", "cosimi", "bin", "studisrvb.exe"));
            Assert.Equal(90, Startnew("\"" + server + "\" sti -dFC -as2025"));
            Assert.False(File.Exists(record));
        }

        [Fact]
        public void OtherProduct_IniFilesPointAtTheEnvironmentAndTheProductIsStarted()
        {
            string prodotto = Path.Combine(_client, "wk", "teseo");
            Directory.CreateDirectory(prodotto);
            // in the ANSI code page, with CR LF ends, as the product wrote it on Windows
            Encoding ansi = Encoding.GetEncoding(1252);
            File.WriteAllText(Path.Combine(prodotto, "TESEO.INI"), "[TESEO]\r\nDESCRIZIONE=Società\r\nVersione=4.1.7\r\n\r\n[AMBIENTE]\r\nVRINST=4.1.7\r\n\r\n[STAMPA]\r\nPATH=stampe\r\n", ansi);
            File.WriteAllText(Path.Combine(prodotto, "vers.ini"), "4.1.7\n");
            string record = Path.Combine(_dir, "teseo.txt");
            Registratore(Path.Combine(prodotto, "teseo.exe"), record);
            string ambiente = Path.Combine(_dir, "ambienti", "teseo2025") + Path.DirectorySeparatorChar;

            Assert.Equal(0, Startnew("\"" + ambiente + "\" teseo -anno:2025 \"-op:Mario Rossi\""));

            Assert.Equal(new[] { prodotto, "-anno:2025", "-op:Mario Rossi" }, Avviato(record));
            Assert.Equal(ansi.GetBytes("[TESEO]\r\nDESCRIZIONE=Società\r\nVersione=4.1.7\r\n\r\n[AMBIENTE]\r\nVRINST=4.1.7\r\nPATH=" + ambiente + "\r\n\r\n[STAMPA]\r\nPATH=stampe\r\n"),
                File.ReadAllBytes(Path.Combine(prodotto, "TESEO.INI")));
            Assert.Equal("4.1.7\n", File.ReadAllText(Path.Combine(prodotto, "vers.ini")));
        }

        [Fact]
        public void FewerThanTwoArguments_ShowsTheUsageAndEndsWithZero()
        {
            string record = Soldebex();
            Process p = Avvia("ambiente");
            Premi("Start", "OK");
            Assert.Equal(0, Attendi(p));
            Assert.False(File.Exists(record));
        }
    }
}
