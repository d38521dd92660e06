using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;
using static Suite.Tests.Dialoghi;

namespace VelveDex.Tests
{
    // Each test starts the update-service stand-in and the built VelveDex.exe with mono (the test command runs
    // under Xvfb), answers the dialog that the service asks for by clicking its button, and reads the exit code.
    public class VelveDexTests : IDisposable
    {
        readonly string _dir = Path.Combine(Path.GetTempPath(), "velvedex-" + Guid.NewGuid().ToString("N"));
        readonly string _prodotto, _pacco;
        readonly Process _servizio;
        readonly StringBuilder _trascrizione = new StringBuilder();

        public VelveDexTests()
        {
            _prodotto = Path.Combine(_dir, "prodotto");
            _pacco = Path.Combine(_dir, "pacco");
            Directory.CreateDirectory(Path.Combine(_prodotto, "prg", "etc"));
            Directory.CreateDirectory(Path.Combine(_prodotto, "bin"));
            Directory.CreateDirectory(_pacco);
            File.WriteAllText(Path.Combine(_prodotto, "bin", "a.dll"), "vecchio");
            using (ZipArchive zip = ZipFile.Open(Path.Combine(_pacco, "setup.zip"), ZipArchiveMode.Create))
            {
                foreach (string nome in new[] { "bin/a.dll", "bin/b.dll", "prg/etc/versione.txt" })
                    using (StreamWriter w = new StreamWriter(zip.CreateEntry(nome).Open())) w.Write("nuovo " + nome);
            }

            _servizio = Process.Start(Info("updwkiservice.exe", "0"));
            _servizio.OutputDataReceived += (s, e) => { lock (_trascrizione) _trascrizione.AppendLine(e.Data); };
            _servizio.BeginOutputReadLine();
            Match porta = Match.Empty;
            for (int i = 0; i < 300 && !porta.Success; i++, System.Threading.Thread.Sleep(100))
                porta = Regex.Match(Trascrizione(), @"porta (\d+)");
            // the client takes the port from <product>\prg\etc\srvagg.cfg
            File.WriteAllText(Path.Combine(_prodotto, "prg", "etc", "srvagg.cfg"), "# porta del servizio\nSOCKET=" + porta.Groups[1].Value + "\n");
        }

        public void Dispose()
        {
            if (!_servizio.HasExited) _servizio.Kill();
            Directory.Delete(_dir, true);
        }

        static string OutDir()
        {
            DirectoryInfo d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(d.FullName, "out", "VelveDex.exe"))) d = d.Parent;
            return Path.Combine(d.FullName, "out");
        }

        static ProcessStartInfo Info(string exe, string args)
        {
            ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + Path.Combine(OutDir(), exe) + "\" " + args);
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            return psi;
        }

        int VelveDex(Action dialoghi)
        {
            using (Process p = Process.Start(Info("VelveDex.exe", "127.0.0.1 prodotto \"" + _prodotto + "\" \"" + _pacco + "\" AGGIO N \"VelveDex test\"")))
            {
                dialoghi();
                if (!p.WaitForExit(60000)) { p.Kill(); throw new TimeoutException("VelveDex did not end"); }
                return unchecked((sbyte)p.ExitCode);
            }
        }

        string Trascrizione() { lock (_trascrizione) return _trascrizione.ToString(); }

        string Leggi(string relativo) { return File.ReadAllText(Path.Combine(_prodotto, relativo)); }

        void Eula() { File.WriteAllText(Path.Combine(_pacco, "eula.rtf"), @"{\rtf1\ansi Contratto di licenza di prova.\par}"); }

        [Fact]
        public void EulaAccepted_UpdateRunsThroughBothProgressBarsAndReturnsZero()
        {
            Eula();
            Assert.Equal(0, VelveDex(() => Premi("Contratto di licenza", "&Accetto")));
            Assert.Equal("nuovo bin/a.dll", Leggi("bin/a.dll"));
            Assert.Equal("nuovo prg/etc/versione.txt", Leggi("prg/etc/versione.txt"));
            string t = Trascrizione();
            Assert.Contains("CMD_INIT_PROGRESSBAR$<3> -> INIT_PROGRESSBAR_RESPONSE", t);
            Assert.Contains("CMD_INIT_PROGRESSBAR_FINE$<3> -> INIT_PROGRESSBAR_FINE_RESPONSE", t);
            Assert.Contains("UPDATE_COMPLETE -> FINISH_OK", t);
        }

        [Fact]
        public void EulaRefused_StopsTheUpdateWith111()
        {
            Eula();
            Assert.Equal(-111, VelveDex(() => Premi("Contratto di licenza", "&Non accetto")));
            Assert.Equal("vecchio", Leggi("bin/a.dll"));
        }

        [Fact]
        public void ServiceGoneDuringTheUpdate_EndsWith101()
        {
            Eula();
            Assert.Equal(-101, VelveDex(() =>
            {
                // the service stops while the licence agreement is shown; the answer finds the connection closed
                Esegui("xdotool", "search --sync --onlyvisible --name \"^Contratto di licenza$\"");
                _servizio.Kill();
                _servizio.WaitForExit();
                Premi("Contratto di licenza", "&Accetto");
            }));
            Assert.Equal("vecchio", Leggi("bin/a.dll"));
        }

        [Fact]
        public void FilesInUse_AreListedAndTheUserGoesOn()
        {
            string aDll = Path.Combine(_prodotto, "bin", "a.dll");
            using (new FileStream(aDll, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                Assert.Equal(0, VelveDex(() => Premi("File in uso", "&Prosegui")));
            }
            Assert.Equal("nuovo bin/a.dll", Leggi("bin/a.dll"));
            string t = Trascrizione();
            Assert.Contains("CMD_VISUALIZZA_FORM_FILE_IN_USO$<LOCALE>$<1>$<" + aDll + "> -> CMD_VISUALIZZA_FORM_FILE_IN_USO_RESPONSE$CONTINUA", t);
        }

        [Fact]
        public void LicenceChecked_IsRefusedWith116()
        {
            File.WriteAllText(Path.Combine(_pacco, "licenza.cfg"), "");
            Assert.Equal(-116, VelveDex(() => Premi("Licenza", "OK")));
            Assert.Equal("vecchio", Leggi("bin/a.dll"));
        }

        [Fact]
        public void NoService_Returns101()
        {
            _servizio.Kill();
            _servizio.WaitForExit();
            Assert.Equal(-101, VelveDex(() => { }));
        }
    }
}
