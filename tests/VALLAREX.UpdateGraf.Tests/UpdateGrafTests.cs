using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Microsoft.Win32;
using Xunit;

namespace VALLAREX.UpdateGraf.Tests
{
    // The machine as UpdateGraf finds it: the suite's config file named in the registry (Mono's, in a folder of the
    // tests), and for a Direzione Studio installation the stand-in Cosmo server (out/CosmoServer.exe) on a free
    // loopback port, which knows the operator rossi of studio ST01 and names the B.Point SP folders of the DS test.
    public sealed class Machine : IDisposable
    {
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "updategraf-" + Guid.NewGuid().ToString("N"));
        public readonly string Out;
        public readonly string ServerDir;
        public readonly string Port;
        private readonly Process server;

        public Machine()
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "VALLAREX.sln")))
                root = Path.GetDirectoryName(root);
            Out = Path.Combine(root, "out");
            ServerDir = F("server");
            Directory.CreateDirectory(ServerDir);
            File.WriteAllText(Path.Combine(ServerDir, "cosmoserver.xml"), "<cosmoserver><operator studio='ST01' username='rossi' password='segreta'/>" +
                "<path code='COBOL_SETUP_REMOTO' value='" + F("ds/dst") + "'/><path code='COBOL_SIS_REMOTO' value='" + F("ds/dst/sis") + "'/></cosmoserver>");
            server = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(Out, "CosmoServer.exe") + "\" \"" + ServerDir + "\" 0")
            {
                UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true
            });
            string listening = server.StandardOutput.ReadLine();
            Assert.StartsWith("listening net.tcp://localhost:", listening);
            Port = listening.Split(':')[2].Split('/')[0];

            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", F("registry"));
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"Software\Solritia Dalnovik Italia\SuiteJaldarel"))
            {
                key.SetValue("WKICONFIG", F("wkisuite.config.xml"));
                key.SetValue("WKISCHEMA", F("wkisuite.schema.xsd"));
            }
        }

        public string F(string name)
        {
            return Path.Combine(Dir, name);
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

    public class UpdateGrafTests : IClassFixture<Machine>
    {
        private readonly Machine m_Machine;
        private string m_Src, m_Dst, m_Log, m_Status;
        private Process m_Program;

        public UpdateGrafTests(Machine machine)
        {
            m_Machine = machine;
        }

        // Source and destination of one test; the config names the destination (Complementary_Products/Integration/Path)
        // and a B.Point Direzione Studio client of the stand-in server.
        private void LayOut(string test)
        {
            m_Src = m_Machine.F(test + "/src");
            m_Dst = m_Machine.F(test + "/dst");
            m_Log = m_Machine.F(test + "/migrgraf.log");
            m_Status = m_Machine.F(test + "/stato.ini");
            Directory.CreateDirectory(m_Src);
            Directory.CreateDirectory(m_Dst);
            File.WriteAllText(m_Machine.F("wkisuite.config.xml"), "<VallarexConfig>" +
                "<Product name=\"SYSTEM\"><Section name=\"Complementary_Products\"><Key name=\"Integration\">" +
                "<Attribute name=\"Path\" value=\"" + m_Dst + "\"/></Key></Section></Product>" +
                "<Product name=\"BPOINT\"><Section name=\"Client\"><Key name=\"remoting\"><Attribute name=\"wcfhost\" value=\"localhost\"/>" +
                "<Attribute name=\"wcfport\" value=\"" + m_Machine.Port + "\"/></Key></Section></Product></VallarexConfig>");
        }

        private void Write(string folder, string relative, string text)
        {
            string file = Path.Combine(folder, relative);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, text);
        }

        private string Read(string folder, string relative)
        {
            return File.ReadAllText(Path.Combine(folder, relative));
        }

        // UpdateGraf as its caller starts it: user, password, (unused), source, log file, status file.
        private void Start()
        {
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + Path.Combine(m_Machine.Out, "VALLAREX.UpdateGraf.exe") + "\" rossi segreta x \"" +
                                                         m_Src + "\" \"" + m_Log + "\" \"" + m_Status + "\"")
            {
                UseShellExecute = false, WorkingDirectory = Path.GetDirectoryName(m_Src)
            };
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            info.EnvironmentVariables["MONO_REGISTRY_PATH"] = m_Machine.F("registry");
            m_Program = Process.Start(info);
        }

        // Esci, clicked again while the program runs: a click that comes before the form takes input is lost under load.
        private void Stop()
        {
            for (int i = 0; i < 6 && !m_Program.WaitForExit(i == 0 ? 0 : 5000); i++)
            {
                try { Click(Window("Trasferimento archivi prodotti complementari", "Esci"), "Esci"); }
                catch (Exception) when (m_Program.HasExited) { }
            }
            if (!m_Program.WaitForExit(5000))
            {
                m_Program.Kill();
                throw new TimeoutException("UpdateGraf did not end");
            }
        }

        private static string Run(string exe, string args)
        {
            using (Process p = Process.Start(new ProcessStartInfo(exe, args) { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                string output = p.StandardOutput.ReadToEndAsync().Result;
                if (!p.WaitForExit(30000))
                {
                    p.Kill();
                    throw new TimeoutException(exe + " " + args);
                }
                return output;
            }
        }

        private readonly HashSet<string> m_Answered = new HashSet<string>();

        // The program's visible window with this title that holds a control of this text (Mono names the X windows
        // after the texts), found among the windows of its process only: other tests' windows share the display.
        private string Window(string title, string control)
        {
            for (int i = 0; i < 600; i++)
            {
                Assert.False(m_Program.HasExited, "UpdateGraf ended while " + title + " was awaited");
                foreach (string window in Run("xdotool", "search --onlyvisible --pid " + m_Program.Id + " --name \"^" + title + "$\"")
                                              .Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    if (!m_Answered.Contains(window) && Child(window, control) != null)
                        return window;
                }
                Thread.Sleep(100);
            }
            throw new TimeoutException(title + " with " + control + " did not appear");
        }

        private static string Child(string window, string text)
        {
            Match m = Regex.Match(Run("xwininfo", "-tree -id " + window), @"(0x[0-9a-f]+) """ + Regex.Escape(text) + @""":");
            return m.Success ? m.Groups[1].Value : null;
        }

        private static void Click(string window, string text)
        {
            Run("xdotool", "windowraise " + window + " mousemove --window " + Child(window, text) + " 5 5 click 1");
            Thread.Sleep(500);
        }

        // Answers a message box of the program with its button, once; the click is repeated till the box goes.
        private void Answer(string title, string button)
        {
            string window = Window(title, button);
            m_Answered.Add(window);
            for (int i = 0; i < 10 && Run("xwininfo", "-id " + window).Contains("IsViewable"); i++)
            {
                Click(window, button);
                for (int j = 0; j < 30 && Run("xwininfo", "-id " + window).Contains("IsViewable"); j++)
                    Thread.Sleep(100);
            }
        }

        // Types into the text box beside the label (the nearest box on its right in its row, else the one below it).
        private void Fill(string window, string label, string text)
        {
            string id = Child(window, label);
            for (int i = 0; i < 100 && id == null; i++, Thread.Sleep(100))
                id = Child(window, label);
            string parent = Regex.Match(Run("xwininfo", "-children -id " + id), @"Parent window id: (0x[0-9a-f]+)").Groups[1].Value;
            MatchCollection siblings = Regex.Matches(Run("xwininfo", "-children -id " + parent), @"(0x[0-9a-f]+) .*\+(-?\d+)\+(-?\d+)  \+");
            Match self = siblings.Cast<Match>().First(s => s.Groups[1].Value == id);
            int x = int.Parse(self.Groups[2].Value), y = int.Parse(self.Groups[3].Value);
            string box = siblings.Cast<Match>()
                .Where(s => Run("xwininfo", "-children -id " + s.Groups[1].Value).Contains("+2+2 "))
                .Select(s => new { Id = s.Groups[1].Value, Dx = int.Parse(s.Groups[2].Value) - x, Dy = int.Parse(s.Groups[3].Value) - y })
                .Select(s => new { s.Id, Score = Math.Abs(s.Dy) <= 5 && s.Dx > 0 ? s.Dx : s.Dy > 0 && Math.Abs(s.Dx) <= 10 ? 1000 + s.Dy : int.MaxValue })
                .OrderBy(s => s.Score).First(s => s.Score < int.MaxValue).Id;
            // typed where the pointer is, at once after the click (keys sent to a window would lose the shift)
            Run("xdotool", "windowraise " + window + " mousemove --window " + box + " 5 5 click 1 sleep 0.3 type --delay 20 " + text);
            Thread.Sleep(300);
        }

        // Opens the import options (where the operator's studio is typed), types the studio, leaves the import
        // checked or not, and confirms Esegui.
        private void Execute(bool import)
        {
            string form = Window("Trasferimento archivi prodotti complementari", "Esegui");
            Click(form, "Esegui Import Anagrafiche in Bpoint SP");
            Fill(form, "Studio", "ST01");
            if (!import)
                Click(form, "Esegui Import Anagrafiche in Bpoint SP");
            Click(form, "Esegui");
            Answer("VALLAREX.UpdateGraf", "Yes");
        }

        private string Log()
        {
            return File.ReadAllText(m_Log);
        }

        [Fact]
        public void JobA_CopiesTheProductsArchivesAndProtectionFilesAfterTheVersionCheck()
        {
            LayOut("a");
            Write(m_Src, "migrainf.ini", "[Versioning]\r\nTESEO=4.1.7\r\nBILANCIO=2.3.1\r\n");
            Write(m_Dst, "WK/Teseo/TESEO.INI", "[TESEO]\r\nVersione = 4.1.7\r\n");
            Write(m_Dst, "WK/Bilancio/WkAnbil.INI", "[Ambiente]\r\nVRINST=2.3.1\r\n");
            Write(m_Src, "Teseo/DTB/AnaTelBil.mdb", "teseo");
            Write(m_Src, "TM/P/ute_25.ini", "[T]\r\n");
            Write(m_Src, "B2/basilea.dat", "b2");
            Write(m_Src, "Bilancio/2025/bilancio.dat", "bilancio");
            Write(m_Src, "SIAR2003/DATABASE/DBSiar.mdb", "siar");
            Write(m_Src, "PROT/chiavesiar.txt", "CHIAVE-SIAR");
            // a Bilancio/Basilea protection file replaces one without a key and leaves one with a key
            Write(m_Src, "PROT/Protbil_tutbil/bil1.ini", "[Protezione]\r\nChiave=NUOVA1\r\n");
            Write(m_Src, "PROT/Protbil_tutbil/bil2.ini", "[Protezione]\r\nChiave=NUOVA2\r\n");
            Write(m_Dst, "Protbil_tutbil/bil1.ini", "[Protezione]\r\nChiave=\r\n");
            Write(m_Dst, "Protbil_tutbil/bil2.ini", "[protezione]\r\nchiave = VECCHIA2\r\n");

            Start();
            Execute(false);
            Answer("VALLAREX.UpdateGraf", "OK");
            Stop();

            Assert.Equal("1", File.ReadAllText(m_Status).Trim());
            Assert.Equal("teseo", Read(m_Dst, "WK/Teseo/DTB/AnaTelBil.mdb"));
            Assert.Equal("[T]\r\n", Read(m_Dst, "WK/TM/P/ute_25.ini"));
            Assert.Equal("b2", Read(m_Dst, "WK/B2/basilea.dat"));
            Assert.Equal("bilancio", Read(m_Dst, "WK/Bilancio/2025/bilancio.dat"));
            Assert.Equal("siar", Read(m_Dst, "WK/SIAR2003/DATABASE/DBSiar.mdb"));
            Assert.Equal("CHIAVE-SIAR", Read(m_Dst, "WK/SIAR2003/chiavesiar.txt"));
            Assert.Equal("[Protezione]\r\nChiave=NUOVA1\r\n", Read(m_Dst, "Protbil_tutbil/bil1.ini"));
            Assert.Equal("[protezione]\r\nchiave = VECCHIA2\r\n", Read(m_Dst, "Protbil_tutbil/bil2.ini"));
            string log = Log();
            Assert.Contains("Copiati dati Siar", log);
            Assert.DoesNotContain("Avvio elaborazioni anagrafiche", log);
        }

        [Fact]
        public void JobA_StopsWhenAnInstalledProductsVersionDiffersFromTheMigrationFile()
        {
            LayOut("versioni");
            Write(m_Src, "migrainf.ini", "[Versioning]\r\nBILANCIO=2.3.1\r\n");
            Write(m_Dst, "WK/Bilancio/WkAnbil.INI", "[AMBIENTE]\r\nVRINST=2.4.1\r\n");
            Write(m_Src, "B2/basilea.dat", "b2");

            Start();
            Execute(false);
            Answer("VALLAREX.UpdateGraf - Controllo Versioni fallito", "OK");
            Stop();

            Assert.Equal("0", File.ReadAllText(m_Status).Trim());
            Assert.Contains("Versioni di Bilancio  non compatibili [B.Point = 020410 complementari = 020310]", Log());
            Assert.False(Directory.Exists(Path.Combine(m_Dst, "WK", "B2")));
        }

        [Fact]
        public void JobB_RunsTMBPAndReadsTheProductsUpToTheJetRead_ThenStopsBeforeCopyingTheArchives()
        {
            LayOut("b");
            Write(m_Src, "migrainf.ini", "[Versioning]\r\n");
            // the Teseo database: the first file the import reads through Jet (any content: Mono stops before it)
            Write(m_Src, "TESEO/DTB/FEDRALKP.mdb", "jet");
            Write(m_Src, "TM/T/ditte.dat", "tm");
            File.Copy(Path.Combine(m_Machine.Out, "TMBP.exe"), Path.Combine(Directory.CreateDirectory(Path.Combine(m_Dst, "WK", "TM")).FullName, "TMBP.EXE"));

            Start();
            Execute(true);
            // Mono has no OleDb: the Jet read fails, the import and export report it, and the run stops with the failure
            Answer("Attenzione", "OK");
            Answer("Migrazione Grafici", "OK");
            Answer("Migrazione Grafici", "OK");
            Answer("VALLAREX.UpdateGraf", "OK");
            Stop();

            Assert.Equal("<?xml version=\"1.0\" standalone=\"yes\"?>\r\n<NewDataSet />\r\n", Read(m_Src, "OUTPUT/TM_DITTE.XML"));
            string log = Log();
            Assert.Contains("Arguments=MIGRA_TM \"" + m_Src + "\\TM\\T\" \"" + m_Src + "\\OUTPUT\"", log);
            Assert.Contains("Errore nel rilevamento anagrafiche (Avvia Import)OleDb is not implemented.", log);
            Assert.Contains("Elaborazioni anagrafiche (ExecGetAnag) completata con errore", log);
            Assert.DoesNotContain("Avvio importazione anagrafiche", log);
            Assert.False(File.Exists(Path.Combine(m_Dst, "WK", "TM", "T", "ditte.dat")));
            Assert.Equal("0", File.ReadAllText(m_Status).Trim());
        }

        [Fact]
        public void JobB_InADirezioneStudioInstallation_HandsTheRecordsToSPAfterTheCosmoServerSignsTheOperatorIn()
        {
            LayOut("ds");
            Write(m_Src, "migrainf.ini", "[Versioning]\r\n");
            // Basilea2 has no client records: the import writes an empty anagra.txt without reading any database
            Write(m_Src, "B2/basilea.dat", "b2");

            Start();
            Execute(true);
            Answer("VALLAREX.UpdateGraf", "OK");
            Stop();

            string log = Log();
            Assert.Contains("Autenticazione=Authenticated", log);
            Assert.Contains("par=B  pSrcDir=" + m_Src + " pDstDir=" + m_Dst + " pUser=rossi pPwd=*** pServer=" + Environment.MachineName +
                            " pLogin= pLoginPwd=*** pPort= pPathConf=" + m_Dst + "/sis pTrademark=ST01 prodotto=SP lPathToAnagraFile=" +
                            m_Dst + "/arc/temp/MIGROUT/anagra.txt", log);
            Assert.Contains("Operazione Copia completata", log);
            Assert.Equal("", Read(m_Dst, "arc/temp/MIGROUT/anagra.txt"));
            string[] calls = File.ReadAllLines(Path.Combine(m_Machine.ServerDir, "calls.log"));
            Assert.Contains("IUserServices.CreateUserSession", calls);
            Assert.Contains("IServerPathInfo.GetCobolServerName", calls);
            Assert.Equal("1", File.ReadAllText(m_Status).Trim());
        }
    }
}
