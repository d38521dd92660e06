using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Soldebex;
using VALLAREX.Configuration;
using VALLAREX.ExceptionHandlers;
using VALLAREX.SIO.Client.Layout;
using VALLAREX.SIO.Client.Layout.Tests;
using VALLAREX.SIO.Client.Libraries.Utilities;
using VALLAREX.SIO.Client.Render;
using VALLAREX.Windows.Forms;
using Xunit;
using static VALLAREX.SIO.SAP.SoldeBex.Tests.Installazione;

// the tests of this project meet on one display: windows, focus and typed keys
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VALLAREX.SIO.SAP.SoldeBex.Tests
{
    // The configuration the session start reads: a system file of its own, whose name the per-user copy
    // (WSIOTEMP) takes, where framework 8880 finds its local root.
    public class Installazione : IDisposable
    {
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "sionet-" + Guid.NewGuid().ToString("N"));
        // Mono reads MONO_REGISTRY_PATH once a process: the fixtures of every test class share one registry folder
        static readonly string Registro = Path.Combine(Path.GetTempPath(), "sionet-registry-" + Guid.NewGuid().ToString("N"));

        public Installazione()
        {
            Directory.CreateDirectory(Dir);
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Registro);
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"Software\Solritia Dalnovik Italia\SuiteJaldarel"))
            {
                key.SetValue("WKICONFIG", Path.Combine(Dir, "sionet" + Guid.NewGuid().ToString("N") + ".xml"));
                key.SetValue("WKISCHEMA", "");
            }
            VALLAREXConfigStorage.SetParameter("SOLDEBEX", "Generali", "rootDirLocale", "default", VALLAREXConfigStorage.PARAMETER_TYPE.CLIENT, Dir);
        }

        public void Dispose()
        {
            Directory.Delete(Dir, true);
            File.Delete(Path.Combine(VALLAREXConfigStorage.GetTempPath().Replace('\\', Path.DirectorySeparatorChar),
                Path.GetFileName((string)Registry.LocalMachine.OpenSubKey(@"Software\Solritia Dalnovik Italia\SuiteJaldarel").GetValue("WKICONFIG"))));
        }

        // the text of element i of a call that came back
        public static string Testo(Chiamata c, int i)
        {
            return Copione.Cp1252.GetString((byte[])c.Elementi.GetValue(i));
        }

        // the windows that a test left open
        public static void ChiudiFinestre()
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                f.Close();
        }
    }

    // Each job as the graphic client runs it: the soldebex stand-in hands a script of COBOL calls to SIONET in
    // this process; the test reads what came back in the calls' elements, and the windows.
    public class SessionTests : IClassFixture<Installazione>, IDisposable
    {
        // SIO_CONN (framework, terminal, job, heading, message, 4 unused, help key) and "show the main form"
        const string Avvio = @"
call 81 ""8880"" ""T01"" ""LAV01"" ""DITTA"" ""MSG"" """" """" """" """" ""F1"" end
call 73 ""60"" ""21"" """":4 ""S"" end
";
        readonly Recorder _errors = new Recorder();
        readonly string _dir;

        public SessionTests(Installazione i)
        {
            _dir = i.Dir;
            ExceptionDispatcher.SetDefaultHandler(_errors);
        }

        public void Dispose()
        {
            ChiudiFinestre();
        }

        List<Chiamata> Esegui(string script)
        {
            List<Chiamata> calls = Copione.Leggi(new StringReader(script), _dir);
            Soldebex.Program.Esegui(calls, TextWriter.Null);
            return calls;
        }

        // the characters of the 24 rows of a screen image (character and attribute per position)
        static string[] Righe(byte[] image)
        {
            return Enumerable.Range(0, 24).Select(r => new string(Enumerable.Range(0, 80).Select(c => (char)image[(r * 80 + c) * 2]).ToArray())).ToArray();
        }

        static Form MainWindow()
        {
            return (Form)RenderFactory.GetMainRender().MainForm;
        }

        // The user at the keyboard: once the accept on the format has begun, types into the main window (found by
        // its title, the application's name); again, should the keys have gone astray, until the script is done.
        static Thread Digita(string format, string title, string keys, ManualResetEvent done)
        {
            SIOParameter.SIOAcceptFormat = "";
            Thread t = new Thread(() =>
            {
                for (int i = 0; i < 600 && SIOParameter.SIOAcceptFormat != format; i++)
                    Thread.Sleep(100);
                int n = 0;
                do
                {
                    Thread.Sleep(1000);
                    Suite.Tests.Dialoghi.Esegui("xdotool", "search --name \"^" + title + "$\" windowfocus --sync");
                    Suite.Tests.Dialoghi.Esegui("xdotool", "type --delay 50 " + keys);
                    Suite.Tests.Dialoghi.Esegui("xdotool", "key Return");
                }
                while (!done.WaitOne(5000) && ++n < 5);
            });
            t.Start();
            return t;
        }

        [Fact]
        public void SessionStart_MainWindowWithMenusToolbarAndStatusBarShowsTheClientFacts()
        {
            List<Chiamata> calls = Esegui(Avvio + @"
call 73 ""40"" ""1"" """":4 ""B.Point SP"" end       # product
call 73 ""40"" ""2"" """":4 ""2025.1"" end           # version
call 73 ""40"" ""7"" """":4 ""Contabilita"" end      # application
call 73 ""40"" ""8"" """":4 ""Rossi srl"" end        # company
call 73 ""40"" ""9"" """":4 ""T01"" end              # terminal
call 73 ""40"" ""11"" """":4 ""STUDIO"" end          # trademark
call 73 ""40"" ""12"" """":4 ""MARIO"" end           # operator
wait 500
");
            Assert.Empty(_errors.Seen);
            Assert.All(calls, c => Assert.Equal(0, c.Esito));
            Assert.Equal("0000", Testo(calls[0], 1));
            Assert.Equal(new[] { "8880", "SOLDEBEX", "Rossi srl", "T01" },
                new[] { SIOParameter.Framework, SIOParameter.ProductName, SIOParameter.ClientAzienda, SIOParameter.ClientTerminale });

            Form main = MainWindow();
            Assert.True(main.Visible);
            Assert.Equal("Contabilita - Rel. 2025.1 - B.Point SP - SOLDEBEX", main.Text);
            Assert.Equal(new[] { "Visualizza", "Configurazione", "Finestra", "Utilità", "Aiuto" },
                main.Controls.OfType<MenuBar>().Single().MenuItems.Cast<MenuBarItem>().Where(m => m.Visible).Select(m => m.Text));
            ToolsBar tools = main.Controls.OfType<ToolsBar>().Single();
            Assert.True(tools.Visible);
            Assert.Contains(tools.ToolItems.Cast<ToolsBarItem>(), t => t.ToolTip == "Conferma impostazione");
            StateBar state = main.Controls.OfType<StateBar>().Single();
            Assert.Equal("Studio: STUDIO - Operatore: MARIO", state.Panels[0].Text);
            // and on the screen: the text's dark points inside the first panel's border
            using (System.Drawing.Bitmap panel = new System.Drawing.Bitmap(state.Panels[0].Width - 4, state.Height - 8))
            {
                using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(panel))
                    g.CopyFromScreen(state.PointToScreen(new System.Drawing.Point(4, 4)), System.Drawing.Point.Empty, panel.Size);
                Assert.Contains(Enumerable.Range(0, panel.Width * panel.Height), i => panel.GetPixel(i % panel.Width, i / panel.Width).GetBrightness() < 0.3);
            }
        }

        [Theory]
        [InlineData("8881", "8884", "BPOINT")]      // the graphic BPOINT runs as BPOINT
        [InlineData("8885", "8881", "COSMO")]
        public void SessionStart_FrameworkCodeGivesTheProduct(string code, string framework, string product)
        {
            Esegui(Avvio.Replace("8880", code));
            Assert.Empty(_errors.Seen);
            Assert.Equal(new[] { framework, product }, new[] { SIOParameter.Framework, SIOParameter.ProductName });
            Assert.True(SIOParameter.IsGraphic);
            Assert.True(MainWindow().Visible);
        }

        [Fact]
        public void SessionStart_UnknownFrameworkGoesToTheDispatcherWithoutAWindow()
        {
            Esegui(Avvio.Replace("8880", "8899").Split('\n')[1]);
            Assert.Contains("Riconoscimento Framework non identificato", Assert.Single(_errors.Seen).Message);
            Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f is VALLAREX.SIO.Client.Libraries.Windows.Forms.SIOForm && f.Visible);
        }

        [Fact]
        public void TextFormat_ShownAcceptedFromTheKeyboardAndClosed_ScreenImageReadAndWritten()
        {
            File.WriteAllBytes(Path.Combine(_dir, "anagr01.fo"), Formats.Binary(3).ToArray());
            byte[] image = new byte[3840];
            for (int i = 0; i < image.Length; i += 2)
                image[i] = (byte)' ';
            Copione.Cp1252.GetBytes("SCHERMO DI PROVA").Select((b, i) => image[i * 2] = b).ToList();
            File.WriteAllBytes(Path.Combine(_dir, "schermo.img"), image);

            ManualResetEvent done = new ManualResetEvent(false);
            Thread user = Digita("anagr01.fo", "Anagrafica clienti", "rossi1", done);
            List<Chiamata> calls = Esegui(Avvio + @"
call 73 ""40"" ""7"" """":4 ""Anagrafica clienti"" end                    # application: the window's title
call 75 """":4 ""anagr01.fo"" @anagr01.fo end                              # open the format
call 83 """":4 ""S"" ""anagr01.fo"" ""anagr01.fo"" end                      # display it
call 83 """":4 ""N"" ""anagr01.fo"" ""IMPORTO"" ""000012345"" end           # display a field
call 84 ""0000"" ""anagr01.fo"" ""CODICE"" """":6 end                       # accept a field
call 86 """":4 """":1 end                                                   # read the screen
call 85 """":4 ""anagr01.fo"" end                                           # close the format
call 87 """":4 """" @schermo.img end                                        # write the screen
call 86 """":4 """":1 end
");
            done.Set();
            user.Join();
            Assert.Empty(_errors.Seen);
            Assert.All(calls, c => Assert.Equal(0, c.Esito));
            // the accept gives back the typed value and, as its status, the SIO code of Enter
            Assert.Equal("0271", Testo(calls[6], 1));
            Assert.Equal("rossi1", Testo(calls[6], 4));
            // the screen: the format's text from row 5, column 10, the displayed and the accepted field
            string[] screen = Righe((byte[])calls[7].Elementi.GetValue(2));
            Assert.Equal("Codice:", screen[5].Substring(10, 7));
            Assert.Equal("rossi1", screen[6].Substring(18, 6));
            Assert.Equal("000012345", screen[7].Substring(18, 9));
            Assert.Null(SispacLayoutManager.GetLayout("anagr01.fo"));
            Assert.Equal("SCHERMO DI PROVA", Righe((byte[])calls[10].Elementi.GetValue(2))[0].TrimEnd());
        }

        [Fact]
        public void ScrollFormat_BackwardScrollPushesTheRowsDownInsideItsBlock()
        {
            // a one-line format repeated three times, rows 5 to 7; the screen has a text on each row from 5 to 8
            byte[] fo = Formats.Binary(1).ToArray();
            fo[5] = 3;
            File.WriteAllBytes(Path.Combine(_dir, "righe.fo"), fo);
            byte[] image = new byte[3840];
            for (int i = 0; i < image.Length; i += 2)
                image[i] = (byte)' ';
            foreach (int row in new[] { 5, 6, 7, 8 })
                Copione.Cp1252.GetBytes("RIGA " + row).Select((b, i) => image[(row * 80 + 10 + i) * 2] = b).ToList();
            File.WriteAllBytes(Path.Combine(_dir, "righe.img"), image);

            List<Chiamata> calls = Esegui(Avvio + @"
call 75 """":4 ""righe.fo"" @righe.fo end
call 87 """":4 """" @righe.img end
call 83 """":4 ""I"" ""righe.fo"" ""righe.fo"" end              # scroll backward
call 83 """":4 ""N"" ""righe.fo"" ""CODICE"" ""ROSSI1"" end     # a field: the rows go one down
call 86 """":4 """":1 end
");
            Assert.Empty(_errors.Seen);
            Assert.All(calls, c => Assert.Equal(0, c.Esito));
            string[] screen = Righe((byte[])calls.Last().Elementi.GetValue(2));
            Assert.Equal(new[] { "", "RIGA 5", "RIGA 6", "RIGA 8" }, new[] { 5, 6, 7, 8 }.Select(r => screen[r].Substring(10, 6).Trim()));
        }

        [Fact]
        public void End_ClosesTheSessionAndTidiesItsTemporaryFiles()
        {
            string temp = Path.Combine(_dir, "sessione");
            Directory.CreateDirectory(Path.Combine(temp, "datagrid"));
            File.WriteAllText(Path.Combine(temp, "datagrid", "clienti.xml"), "<righe/>");
            string favourites = Path.Combine(_dir, "DITTA", "preferiti_STUDIO_MARIO.xml");
            Directory.CreateDirectory(Path.GetDirectoryName(favourites));
            File.WriteAllText(favourites, "<preferiti/>");
            string other = "ALTRO|LUCA|" + Path.Combine(_dir, "altra") + "|preferiti_ALTRO_LUCA|";
            File.WriteAllText(Path.Combine(_dir, "ope.txt"), "STUDIO|MARIO|" + temp + "|preferiti_STUDIO_MARIO|\n" + other + "\n");

            List<Chiamata> calls = Esegui(Avvio + @"
call 73 ""40"" ""11"" """":4 ""STUDIO"" end
call 73 ""40"" ""12"" """":4 ""MARIO"" end
call 73 ""40"" ""30"" """":4 """ + temp + @""" end                # the session's temporary folder
call 73 ""40"" ""28"" """":4 ""N"" ""N"" ""N"" ""S"" ""N"" end   # favourites on
call 88 """":4 end
");
            Assert.Empty(_errors.Seen);
            Assert.Equal(0, calls.Last().Esito);
            Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f is VALLAREX.SIO.Client.Libraries.Windows.Forms.SIOForm);
            Assert.False(Directory.Exists(temp));
            Assert.Equal(new[] { other }, File.ReadAllLines(Path.Combine(_dir, "ope.txt")));
            Assert.False(File.Exists(Path.Combine(_dir, "ope2.txt")));
            Assert.False(File.Exists(favourites));
        }
    }
}
