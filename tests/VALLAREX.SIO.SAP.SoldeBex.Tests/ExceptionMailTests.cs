using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;
using static Suite.Tests.Dialoghi;

namespace VALLAREX.SIO.SAP.SoldeBex.Tests
{
    // An operation that fails, as the graphic client meets it: the soldebex stand-in runs in a process of its own
    // (the mail handler ends its caller), with a configuration whose SMTP server (SOLDEBEX/System/smtpserver) is this
    // machine, where the SMTP stand-in (out/smtpd.exe) keeps what it receives; the user asks for the report.
    public class ExceptionMailTests : IDisposable
    {
        readonly string _dir = Path.Combine(Path.GetTempPath(), "sionetmail-" + Guid.NewGuid().ToString("N"));
        readonly string _utente = "sio" + Guid.NewGuid().ToString("N").Substring(0, 8);
        readonly Process _smtp;

        public ExceptionMailTests()
        {
            string chiave = Path.Combine(_dir, "registry", "LocalMachine", "software", "solritia dalnovik italia", "suitejaldarel");
            Directory.CreateDirectory(chiave);
            File.WriteAllText(Path.Combine(chiave, "values.xml"), "<values><value name=\"WKICONFIG\" type=\"string\">" + Path.Combine(_dir, "sionet.xml") +
                "</value><value name=\"WKISCHEMA\" type=\"string\"></value></values>");
            File.WriteAllText(Path.Combine(_dir, "sionet.xml"), "<VallarexConfig><Product name=\"SOLDEBEX\"><Section name=\"System\">" +
                "<Key name=\"smtpserver\"><Attribute name=\"default\" value=\"localhost\"/></Key>" +
                "<Key name=\"smtpfromfield\"><Attribute name=\"default\" value=\"operatore@studio.example\"/></Key></Section></Product></VallarexConfig>");
            _smtp = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(OutDir(), "smtpd.exe") + "\" \"" + Path.Combine(_dir, "posta") + "\"")
                { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true });
            Assert.StartsWith("listening", _smtp.StandardOutput.ReadLine());
        }

        public void Dispose()
        {
            _smtp.StandardInput.Close();
            _smtp.WaitForExit(10000);
            Directory.Delete(_dir, true);
            string wsiotemp = Path.Combine(Path.GetPathRoot(Path.GetTempPath()), "WSIOTEMP", _utente);
            if (Directory.Exists(wsiotemp)) Directory.Delete(wsiotemp, true);
        }

        static string OutDir()
        {
            DirectoryInfo d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(d.FullName, "out", "soldebex.exe"))) d = d.Parent;
            return Path.Combine(d.FullName, "out");
        }

        // the dialog with this title, once it shows
        static string Finestra(string titolo)
        {
            for (int i = 0; i < 120; i++)
            {
                string finestra = Esegui("xdotool", "search --onlyvisible --name \"^" + titolo + "$\"").Split('\n')[0];
                if (finestra.Length > 0)
                {
                    Thread.Sleep(1000);
                    return finestra;
                }
                Thread.Sleep(500);
            }
            throw new TimeoutException(titolo + " did not show");
        }

        [Fact]
        public void FailedOperation_ErrorFormSendsTheReportToTheConfiguredServer_AndTheHostEnds()
        {
            File.WriteAllText(Path.Combine(_dir, "errore.sio"), @"
call 81 ""8880"" ""T01"" ""LAV01"" ""DITTA"" ""MSG"" """" """" """" """" ""F1"" end
call 73 ""60"" ""21"" """":4 ""S"" end
call 83 """":4 ""S"" ""mai.fo"" ""mai.fo"" end     # display of a format never opened
");
            ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + Path.Combine(OutDir(), "soldebex.exe") + "\" \"-script:" + Path.Combine(_dir, "errore.sio") + "\"");
            psi.UseShellExecute = false;
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            psi.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(_dir, "registry");
            psi.EnvironmentVariables["DIR_TEMP_CLI_GRAF"] = _dir;
            psi.EnvironmentVariables["USER"] = _utente;
            using (Process soldebex = Process.Start(psi))
            {
                try
                {
                    // the error form: "Invia report" (its accept button) asks for a comment, "Invio Report" sends it
                    Esegui("xdotool", "windowfocus --sync " + Finestra("Errore") + " key Return");
                    Esegui("xdotool", "windowfocus --sync " + Finestra("Report errore") + " type --delay 30 \"Errore aprendo anagrafica\"");
                    Esegui("xdotool", "key Tab key space");
                    Esegui("xdotool", "windowfocus --sync " + Finestra("Informazione") + " key Return");
                    Assert.True(soldebex.WaitForExit(60000));
                }
                finally
                {
                    if (!soldebex.HasExited) soldebex.Kill();
                }
            }

            // the call that failed never came back: the handler ended its caller
            Assert.DoesNotContain("call 83", File.ReadAllText(Path.Combine(_dir, "errore.out")));
            string mail = File.ReadAllText(Assert.Single(Directory.GetFiles(Path.Combine(_dir, "posta"))));
            Assert.Contains("From: <operatore@studio.example>", mail);
            Assert.Contains("To: <helpdesk@vendor.example>", mail);
            Assert.Contains("Subject: Exception WKISIO: System.Exception: Operazione di display su formato mai.fo non aperto", mail);
            Assert.Contains("Chiamata SoldeBex: 83: (SIO_DISP)", mail);
            Assert.Contains("Commento utente: Errore aprendo anagrafica", mail);
            // the screen as it was when the operation failed
            Assert.Contains("Content-Disposition: attachment; filename=\"Error.jpg\"", mail);
        }
    }
}
