using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Suite.Tests;
using Xunit;

namespace VALLAREX.WginpixWrapper.Tests
{
    // wkirun as its caller starts it, traced: the built exe is copied into a folder of the test beside a wkirun.exe.config
    // whose "wkirun" trace source writes (RollFileListener) to log/, and finds the suite's assemblies in out/ (MONO_PATH).
    // The native wkiginpx.dll is not on this machine: a session stops at its first call, startCOSMOX, after
    // CosmoAccount.SessionStart has traced the account that CosmoManager filled, and the error goes to the
    // ExceptionHandler form.
    public class WkirunTests : IDisposable
    {
        // operator rossi of studio ST01 runs CG cgprima for 2024 through the COBOL server cobolhost (login wki)
        private const string Account = "AccessModeFromClient=Service linuxHost=cobolhost linuxLogin=wki linuxPassword=*** " +
            "_trademark=ST01 _operatore=rossi _modulo=CG _programma=cgprima _opzionali=a b _anno=2024 _path= _tipo=bpoint _Pathsys=/srv/sis";
        private const string Arguments = "K1 2024 rossi segreta ST01 /srv/sis cobolhost 2001 wki emptypwd CG cgprima a \"b\"";

        private readonly string m_Dir = Path.Combine(Path.GetTempPath(), "wkirun-" + Guid.NewGuid().ToString("N"));
        private readonly string m_Out;
        private Process m_Program;

        public WkirunTests()
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "VALLAREX.sln")))
                root = Path.GetDirectoryName(root);
            m_Out = Path.Combine(root, "out");
            Directory.CreateDirectory(m_Dir);
            File.Copy(Path.Combine(m_Out, "wkirun.exe"), Path.Combine(m_Dir, "wkirun.exe"));
            File.WriteAllText(Path.Combine(m_Dir, "wkirun.exe.config"), "<configuration><system.diagnostics><sources>" +
                "<source name=\"wkirun\" switchValue=\"All\"><listeners>" +
                "<add name=\"roll\" type=\"VALLAREX.Utils.Trace.RollFileListener, vallarex.utils\" " +
                "initializeData=\"logDirectory=" + Path.Combine(m_Dir, "log") + ";baseFileName=wkirun\"/>" +
                "</listeners></source></sources></system.diagnostics></configuration>");
        }

        public void Dispose()
        {
            if (m_Program != null && !m_Program.HasExited)
                m_Program.Kill();
            Directory.Delete(m_Dir, true);
        }

        private void Start(string args)
        {
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + Path.Combine(m_Dir, "wkirun.exe") + "\" " + args)
            {
                UseShellExecute = false, WorkingDirectory = m_Dir
            };
            info.EnvironmentVariables["MONO_PATH"] = m_Out;
            m_Program = Process.Start(info);
        }

        // Starts the program, answers its windows and waits for its end: its exit code, and its trace.
        // Under Mono the program froze now and then (its windows took no more input and it never ended: seen in about
        // one run of the suite in ten, and by hand with a small GC nursery): a run that does not end is tried once more.
        private string Run(string args, Action answer, int exitCode)
        {
            for (int i = 0; ; i++)
            {
                Start(args);
                try { answer(); }
                catch (Exception) when (i == 0) { }
                if (m_Program.WaitForExit(60000) || i == 1) break;
                m_Program.Kill();
                m_Program.WaitForExit();
                if (Directory.Exists(Path.Combine(m_Dir, "log")))
                    Directory.Delete(Path.Combine(m_Dir, "log"), true);
            }
            Assert.True(m_Program.HasExited, "wkirun did not end");
            Assert.Equal(exitCode, m_Program.ExitCode);
            return File.ReadAllText(Path.Combine(m_Dir, "log", "wkirun_0.log"));
        }

        private static string Window(string title)
        {
            return Dialoghi.Esegui("xdotool", "search --sync --onlyvisible --name \"^" + title + "$\"").Split('\n')[0];
        }

        // The ExceptionHandler form shows the error (its text boxes are named after the texts under Mono); OK closes it.
        private static void ExceptionHandlerShows(string message)
        {
            string title = "BPOINT - " + Environment.MachineName;
            Assert.Contains("\"" + message, Dialoghi.Esegui("xwininfo", "-tree -id " + Window(title)));
            Dialoghi.Premi(title, "OK");
            // seen once: the form stayed open through every click; OK is its accept button, Enter closes it too
            string window = Dialoghi.Esegui("xdotool", "search --onlyvisible --name \"^" + title + "$\"").Split('\n')[0];
            if (window.Length > 0)
                Dialoghi.Esegui("xdotool", "windowraise " + window + " windowfocus --sync " + window + " key Return");
        }

        private static void Click(string form, string button)
        {
            string id = Regex.Match(Dialoghi.Esegui("xwininfo", "-tree -id " + form), @"(0x[0-9a-f]+) """ + button + @""":").Groups[1].Value;
            Dialoghi.Esegui("xdotool", "windowraise " + form + " mousemove --window " + id + " 5 5 click 1");
            Thread.Sleep(500);
        }

        // Types into the text box in the row of the label (text boxes are the controls 20 pixels high).
        private static void Fill(string form, string label, string text)
        {
            MatchCollection controls = Regex.Matches(Dialoghi.Esegui("xwininfo", "-tree -id " + form),
                @"(0x[0-9a-f]+) (?:""([^""]*)""|\(has no name\)): \(\)  \d+x(\d+)\+-?\d+\+(-?\d+) ");
            int y = controls.Cast<Match>().Where(c => c.Groups[2].Value == label).Select(c => int.Parse(c.Groups[4].Value)).First();
            string box = controls.Cast<Match>().First(c => c.Groups[3].Value == "20" && Math.Abs(int.Parse(c.Groups[4].Value) - y) <= 5).Groups[1].Value;
            Dialoghi.Esegui("xdotool", "windowraise " + form + " mousemove --window " + box + " 5 5 click 1 sleep 0.3 key End key --repeat 10 BackSpace type --delay 20 \"" + text + "\"");
        }

        private static void AssertAccount(string trace)
        {
            Assert.Single(Regex.Matches(trace, "-> static CosmoManager.AddEmbedded"));
            Assert.Matches("\t *" + Regex.Escape(Account) + "\r?\n", trace);
            Assert.Contains("Calling ChiaveProdottoBpoint with K1", trace);
        }

        [Fact]
        public void FrmCosmoEseguiRunsTheTypedProgramAfterConfirmingAndEsciCloses()
        {
            AssertAccount(Run("", () =>
            {
                string form = Window("Esecuzione programma");
                Fill(form, "chiave prodotto BPOINT", "K1");
                Fill(form, "Anno", "2024");
                Fill(form, "Operatore", "rossi");
                Fill(form, "Password", "segreta");
                Fill(form, "Studio", "ST01");
                Fill(form, "PathSis", "/srv/sis");
                Fill(form, "Modulo", "CG");
                Fill(form, "Programma", "cgprima");
                Fill(form, "Opzionali", "a b");
                Fill(form, "Server", "cobolhost");
                Fill(form, "Port", "2001");
                Fill(form, "Login", "wki");
                Fill(form, "pwd", "pw");
                Click(form, "Esegui");
                Dialoghi.Premi("Esecuzione", "No");
                Click(form, "Esegui");
                Dialoghi.Premi("Esecuzione", "Yes");
                ExceptionHandlerShows("wkiginpx.dll");
                Click(form, "Esci");
            }, 0));
        }

        [Fact]
        public void FrmCosmoWarnsOfAYearThatIsNoNumberAndRunsNothing()
        {
            string trace = Run("", () =>
            {
                string form = Window("Esecuzione programma");
                Fill(form, "Anno", "duemila");
                Click(form, "Esegui");
                Dialoghi.Premi("Esecuzione", "Yes");
                // the warning, not the ExceptionHandler form
                Dialoghi.Premi("Esecuzione", "OK");
                Click(form, "Esci");
            }, 0);
            Assert.DoesNotContain("CosmoManager", trace);
            Assert.DoesNotContain("ExceptionHandler", trace);
        }

        [Fact]
        public void TwelveArgumentsRunTheProgramWithTheSameAccount()
        {
            string trace = Run(Arguments, () => ExceptionHandlerShows("wkiginpx.dll"), 0);
            AssertAccount(trace);
            Assert.Contains("pport=2001", trace);
            // the operator's password is masked wherever the arguments are traced
            Assert.DoesNotContain("segreta", trace);
        }

        [Fact]
        public void BaggdosShowsItsMessageAndStartsNoSession()
        {
            string trace = Run(Arguments.Replace("cgprima", "baggdos"),
                () => Dialoghi.Esegui("xdotool", "windowraise " + Window("OK") + " mousemove --window " + Window("OK") + " 5 5 click 1"), 0);
            Assert.Contains("pProgramma=baggdos", trace);
            Assert.DoesNotContain("CosmoManager", trace);
            Assert.DoesNotContain("ExceptionHandler", trace);
        }

        [Fact]
        public void AYearThatIsNoNumberEndsWithTheExceptionHandlerAndMinusOne()
        {
            string trace = Run(Arguments.Replace("2024", "duemila"), () => ExceptionHandlerShows("Input string was not in a correct format."), 255);
            Assert.Contains("WKIRUN exit with return code=-1", trace);
            Assert.DoesNotContain("CosmoManager", trace);
        }
    }
}
