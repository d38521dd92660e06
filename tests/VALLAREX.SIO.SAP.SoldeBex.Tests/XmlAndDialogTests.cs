using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Soldebex;
using VALLAREX.ExceptionHandlers;
using VALLAREX.SIO.Client.Layout;
using VALLAREX.SIO.Client.Layout.Tests;
using VALLAREX.SIO.Client.Libraries.Utilities;
using VALLAREX.SIO.Client.Render;
using VALLAREX.Windows.Forms;
using Xunit;
using static VALLAREX.SIO.SAP.SoldeBex.Tests.Installazione;

namespace VALLAREX.SIO.SAP.SoldeBex.Tests
{
    // An XML form and the dialogs of generic function 60, each as the graphic client runs them: the soldebex
    // stand-in hands a script to SIONET in this process while "the user", on a thread of its own, waits for each
    // window, reads its controls and answers it; the test reads what came back in the calls' elements.
    public class XmlAndDialogTests : IClassFixture<Installazione>, IDisposable
    {
        // session start, the main window shown, the application's name as its title
        const string Avvio = @"
call 81 ""8880"" ""T01"" ""LAV01"" ""DITTA"" ""MSG"" """" """" """" """" ""F1"" end
call 73 ""60"" ""21"" """":4 ""S"" end
call 73 ""40"" ""7"" """":4 ""Anagrafica clienti"" end
";
        readonly Recorder _errors = new Recorder();
        readonly string _dir;
        Exception _userError;

        public XmlAndDialogTests(Installazione i)
        {
            _dir = i.Dir;
            ExceptionDispatcher.SetDefaultHandler(_errors);
        }

        public void Dispose()
        {
            ChiudiFinestre();
        }

        // Runs the script while the user does its part; the calls come back with their elements.
        List<Chiamata> Esegui(string script, Action user)
        {
            // a user that fails closes the dialogs it left open and ends the input, till the script is done
            ManualResetEvent done = new ManualResetEvent(false);
            Thread t = new Thread(() =>
            {
                try { user(); }
                catch (Exception ex)
                {
                    _userError = ex;
                    do
                    {
                        foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                            f.BeginInvoke((MethodInvoker)f.Close);
                        Suite.Tests.Dialoghi.Esegui("xdotool", "key Return");
                    }
                    while (!done.WaitOne(1000));
                }
            });
            t.Start();
            List<Chiamata> calls = Copione.Leggi(new StringReader(Avvio + script), _dir);
            Soldebex.Program.Esegui(calls, TextWriter.Null);
            done.Set();
            t.Join();
            Assert.Null(_userError);
            Assert.Empty(_errors.Seen);
            Assert.All(calls, c => Assert.Equal(0, c.Esito));
            return calls.Skip(3).ToList();
        }

        static IEnumerable<Control> Tutti(Control c)
        {
            return c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(Tutti(x)));
        }

        // Waits for the state the predicate looks for (a window shown, a value reached), up to a minute.
        static T Attendi<T>(Func<T> what) where T : class
        {
            for (int i = 0; i < 600; i++)
            {
                try
                {
                    T found = what();
                    if (found != null) return found;
                }
                catch (Exception) { }   // the windows changed while they were read
                Thread.Sleep(100);
            }
            throw new TimeoutException();
        }

        static Form Finestra(Func<Form, bool> which)
        {
            return Attendi(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && which(f)));
        }

        static T Leggi<T>(Control c, Func<T> what)
        {
            return (T)c.Invoke(what);
        }

        static void Premi(Form f, string button)
        {
            f.Invoke((MethodInvoker)(() => Tutti(f).OfType<Button>().First(b => b.Text == button).PerformClick()));
        }

        // keys typed into the window with this title (the main window's may go on with the client's facts), once it
        // shows and has the focus
        static void Tasti(string title, params string[] keys)
        {
            Suite.Tests.Dialoghi.Esegui("xdotool", "search --sync --onlyvisible --name \"^" + title + "( |$)\" windowfocus --sync");
            foreach (string k in keys)
                Suite.Tests.Dialoghi.Esegui("xdotool", k);
        }

        // Once the accept on this field of the form has begun: the main window focused, the field with the focus.
        static Control Campo(SispacXmlLayout form, string id)
        {
            Control field = (Control)form.ControlsHashtable[id];
            Attendi(() => SIOParameter.SIOAcceptFormat == "anagr01.xml" ? field : null);
            Tasti("Anagrafica clienti");
            return Attendi(() => field.Focused ? field : null);
        }

        [Fact]
        public void XmlForm_DisplayedWithItsControlsAndAccepted()
        {
            string path = Formats.XmlFile(_dir, "anagr01.xml");
            File.WriteAllText(path, File.ReadAllText(path).Replace("  </GenericElement>",
                "    <id>btnConferma</id><containerName>pnlMain</containerName>" +
                "<Button><x>80</x><y>80</y><width>90</width><text>Conferma</text></Button>\n  </GenericElement>"));
            string[] shown = null;
            SIOParameter.SIOAcceptFormat = "";
            List<Chiamata> calls = Esegui(@"
call 75 """":4 ""anagr01.xml"" """ + path + @""" end                        # open the form (its file)
call 83 """":4 ""S"" ""anagr01.xml"" ""anagr01.xml"" end                     # display it
call 83 """":4 ""N"" ""anagr01.xml"" ""txtCodice"" ""ROSSI1"" ""S"" end       # display its fields' values
call 84 ""0000"" ""anagr01.xml"" ""txtCodice"" """":6 end                    # accept the text box
call 84 ""0000"" ""anagr01.xml"" ""chkAttivo"" """":1 end                    # the check box
call 84 ""0000"" ""anagr01.xml"" ""btnConferma"" """":1 end                  # the button
call 85 """":4 ""anagr01.xml"" end                                          # close it
", () =>
            {
                SispacXmlLayout form = Attendi(() => SispacLayoutManager.GetLayout("anagr01.xml") as SispacXmlLayout);
                Control text = Campo(form, "txtCodice");
                shown = Leggi(text, () => new[] { form.MainContainer.Parent == RenderFactory.GetMainRender().MainForm && form.MainContainer.Visible ? "shown" : "",
                    string.Join(" ", Tutti(form.MainContainer).Where(c => c.Visible && c.Name != "").OrderBy(c => c.Top).ThenBy(c => c.Left).Select(c => c.Name + "=" + c.Text)),
                    ((CheckBox)form.ControlsHashtable["chkAttivo"]).Checked.ToString() });
                Tasti("Anagrafica clienti", "type --delay 50 verdi2");
                SIOParameter.SIOAcceptFormat = "";
                Tasti("Anagrafica clienti", "key Return");
                Campo(form, "chkAttivo");
                Tasti("Anagrafica clienti", "key space");
                SIOParameter.SIOAcceptFormat = "";
                Tasti("Anagrafica clienti", "key Return");
                Control button = Campo(form, "btnConferma");
                button.Invoke((MethodInvoker)(() => ((Button)button).PerformClick()));
            });
            Assert.Equal(new[] { "shown", "lblCodice=Codice txtCodice=ROSSI1 chkAttivo=Attivo btnConferma=Conferma", "True" }, shown);
            // each accept gives back the value and, as its status, the SIO code of Enter
            Assert.Equal(new[] { "0271", "verdi2" }, new[] { Testo(calls[3], 1), Testo(calls[3], 4) });
            Assert.Equal(new[] { "0271", "N" }, new[] { Testo(calls[4], 1), Testo(calls[4], 4) });
            // the button: its form and name go back in the message of the end-of-call block, marked as a button
            Assert.StartsWith("<<#$#00010000#$#>>anagr01.xmlbtnConferma", Testo(calls[5], calls[5].Elementi.Length - 1).Substring(94));
            Assert.Null(SispacLayoutManager.GetLayout("anagr01.xml"));
        }

        [Fact]
        public void XmlListBox_SelectedRowsReadOneACall_AlsoAfterTheListIsFilledAgain()
        {
            string path = Path.Combine(_dir, "elenco.xml");
            File.WriteAllText(path,
@"<Layout>
  <id>elenco.xml</id>
  <version>2.00</version>
  <project>SISPAC.Formati</project>
  <SispacLayoutExtension><RCTop>3</RCTop><RCLeft>2</RCLeft><RCWidth>60</RCWidth><RCHeight>12</RCHeight></SispacLayoutExtension>
  <GenericElement>
    <id>pnlMain</id>
    <Panel><x>0</x><y>0</y><width>480</width><height>200</height></Panel>
    <id>lstClienti</id>
    <containerName>pnlMain</containerName>
    <ListBox><x>8</x><y>10</y><width>200</width><height>150</height><selectionMode>MultiSimple</selectionMode></ListBox>
  </GenericElement>
</Layout>");
            List<Chiamata> calls = Esegui(@"
call 75 """":4 ""elenco.xml"" """ + path + @""" end
call 83 """":4 ""S"" ""elenco.xml"" ""elenco.xml"" end
call 73 ""60"" ""101"" ""1"" ""elenco.xml"" ""lstClienti"" ""ROSSI"" end      # added and selected
call 73 ""60"" ""101"" ""1"" ""elenco.xml"" ""lstClienti"" ""VERDI"" end
call 73 ""60"" ""101"" ""1"" ""elenco.xml"" ""lstClienti"" ""BIANCHI"" end
call 73 ""60"" ""103"" """":4 ""elenco.xml"" ""lstClienti"" end                # the next selected row
call 73 ""60"" ""103"" """":4 ""elenco.xml"" ""lstClienti"" end
call 73 ""60"" ""100"" """":4 ""elenco.xml"" ""lstClienti"" end                # emptied and filled again
call 73 ""60"" ""101"" ""1"" ""elenco.xml"" ""lstClienti"" ""NERI"" end
call 73 ""60"" ""103"" """":4 ""elenco.xml"" ""lstClienti"" end
call 73 ""60"" ""103"" """":4 ""elenco.xml"" ""lstClienti"" end
call 85 """":4 ""elenco.xml"" end
", () => { });
            // rows 1 and 2; then, NERI the only row: none more, then it
            Assert.Equal(new[] { "0001", "0002", "0000", "0001" }, new[] { 5, 6, 9, 10 }.Select(i => Testo(calls[i], 3)));
        }

        [Fact]
        public void ComboList_ItsLastItemEndingEarly_Taken()
        {
            // two items of 10 columns, 2 of them the code; the second ends at a zero byte, one column short
            Esegui(@"
call 73 ""60"" ""4"" """":4 ""4"" ""10"" ""2"" ""**"" ""01Rossi   02Verdini\x00"" end
", () => { });
        }

        [Fact]
        public void Dialogs_MessageBoxListBoxFourButtonBoxAndButtonsPanelGiveTheChoice()
        {
            List<string[]> seen = new List<string[]>();
            List<Chiamata> calls = Esegui(@"
call 73 ""60"" ""1"" """":1 ""Confermi la stampa?"" ""Stampa"" ""d"" ""c"" ""2"" end      # text, caption, yes/no, question, default
call 73 ""60"" ""2"" ""03"":4 ""Scegli il cliente"" ""ROSSI#VERDI#BIANCHI"" end          # rows shown, title, the rows
call 73 ""60"" ""6"" """":4 ""Documento"" ""Salvare le modifiche?"" ""2"" ""Si"" ""No"" ""Annulla"" """" ""1"" ""3"" end
call 73 ""60"" ""10"" """":4 ""2"" ""Scegli il partner"" end                            # buttons panel: how many, title
call 73 ""60"" ""11"" """":4 ""PARTNER UNO"" end
call 73 ""60"" ""11"" """":4 ""PARTNER DUE"" end
call 73 ""60"" ""12"" """":4 """":2 end                                               # show it: the button pressed
", () =>
            {
                Form box = Finestra(f => f.Text == "Stampa");
                seen.Add(Leggi(box, () => Tutti(box).OfType<Button>().Select(b => b.Text).ToArray()));
                Premi(box, "Yes");
                Form list = Finestra(f => f.Text == "Scegli il cliente");
                seen.Add(Leggi(list, () => Tutti(list).OfType<ListBox>().Single().Items.Cast<string>().ToArray()));
                Tasti("Scegli il cliente", "key Down", "key Return");
                Form four = Finestra(f => f.Text == "Documento");
                seen.Add(Leggi(four, () => Tutti(four).Where(c => c.Visible && !(c is PictureBox)).Select(c => c.Text).ToArray()));
                Tasti("Documento", "key Escape");
                Form panel = Finestra(f => f.Text == "Scegli il partner");
                seen.Add(Leggi(panel, () => Tutti(panel).OfType<Button>().Select(b => b.Text).ToArray()));
                Premi(panel, "PARTNER DUE");
            });
            Assert.Equal(new[] { "Yes", "No" }, seen[0]);
            Assert.Equal(new[] { "ROSSI", "VERDI", "BIANCHI" }, seen[1]);
            Assert.Equal(new[] { "Salvare le modifiche?", "Si", "No", "Annulla" }, seen[2]);
            Assert.Equal(new[] { "PARTNER UNO", "PARTNER DUE" }, seen[3]);
            Assert.Equal("d", Testo(calls[0], 3));           // Yes
            Assert.Equal("02  ", Testo(calls[1], 3));        // the second row
            Assert.Equal("0003", Testo(calls[2], 3));        // Esc: the cancel button, the third
            Assert.Equal("02", Testo(calls[6], 4));          // the second partner
        }

        [Fact]
        public void TextViewer_EditsAndSavesTheFileOfTheApplicationFolder()
        {
            string file = Path.Combine(_dir, "DITTA", "nota.txt");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, "riga uno\n");
            string shown = null;
            List<Chiamata> calls = Esegui(@"
call 73 ""60"" ""3"" ""A"" ""Nota cliente"" ""nota.txt"" end     # A: to edit; the title; the file, in the application's folder
", () =>
            {
                Form viewer = Finestra(f => f.Text == "Nota cliente");
                TextBox text = Leggi(viewer, () => Tutti(viewer).OfType<TextBox>().Single());
                shown = Leggi(viewer, () => text.Text);
                viewer.Invoke((MethodInvoker)(() => text.AppendText("riga due")));
                Premi(viewer, "Salva");
            });
            Assert.Equal("riga uno\n", shown);
            Assert.Equal("S", Testo(calls[0], 3));
            Assert.Equal("riga uno\nriga due", File.ReadAllText(file));
        }

        [Fact]
        public void ProgressBarAndWaitForm_StayOverTheCallsUntilClosed()
        {
            List<string> seen = new List<string>();
            Esegui(@"
call 73 ""60"" ""5"" ""0"" ""Stampa clienti"" ""Interrompi"" ""Elaborazione"" ""10"" ""1"" ""0"" ""0"" end  # 0 open: title, button, message, maximum, step
wait 1000
call 73 ""60"" ""5"" ""1"" """" """" ""Cliente 1"" ""10"" ""1"" ""0"" ""0"" end                           # 1 a step and its message
call 73 ""60"" ""5"" ""1"" """" """" ""Cliente 2"" ""10"" ""1"" ""0"" ""0"" end
wait 1000
call 73 ""60"" ""5"" ""2"" """" """" """" ""0"" ""0"" ""0"" ""0"" end                                      # 2 close
wait 1000
call 73 ""60"" ""30"" """":4 ""1"" ""Attendere prego"" end
wait 1000
call 73 ""60"" ""30"" """":4 ""0"" """" end
wait 1000
", () =>
            {
                Form progress = Finestra(f => f.Text == "Stampa clienti");
                ProgressBar bar = Leggi(progress, () => Tutti(progress).OfType<ProgressBar>().First());
                Label message = Leggi(progress, () => Tutti(progress).OfType<Label>().Single(l => l.Name == "labelMsg"));
                seen.Add(Leggi(progress, () => message.Text.Trim() + " " + bar.Value + " " +
                    (progress.Owner == RenderFactory.GetMainRender().MainForm.Owner)));
                Attendi(() => Leggi(progress, () => bar.Value == 2) ? progress : null);
                seen.Add(Leggi(progress, () => message.Text.Trim() + " " + bar.Value));
                Attendi(() => progress.IsDisposed ? progress : null);
                Form wait = Finestra(f => f is FWaitForm);
                seen.Add(CWaitForm.IsWaitFormActive + " " + Tutti(wait).Any(c => c.Text == "Attendere prego"));
                Attendi(() => CWaitForm.IsWaitFormActive ? null : wait);
            });
            Assert.Equal(new[] { "Elaborazione 0 True", "Cliente 2 2", "True True" }, seen);
            Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f.Visible && (f.Text == "Stampa clienti" || f is FWaitForm));
        }

        [Fact]
        public void FileDialogs_OpenFileFolderBrowserAndFolderViewerGiveTheirChoice()
        {
            string docs = Path.Combine(_dir, "documenti");
            Directory.CreateDirectory(docs);
            File.WriteAllText(Path.Combine(docs, "nota.txt"), "");
            File.WriteAllText(Path.Combine(docs, "altro.txt"), "");
            string[] listed = null;
            List<Chiamata> calls = Esegui(@"
call 73 ""60"" ""40"" """":4 ""Apri documento"" """ + docs + @""":80 """":20 ""Testi|*.txt"" end   # title, folder, file, filter
call 73 ""60"" ""41"" """":4 ""Scegli la cartella"" """ + _dir + @""":80 end                     # description, start folder
call 73 ""60"" ""50"" """":4 """ + docs + @""" end                                              # the folder whose documents show
", () =>
            {
                Form open = Finestra(f => f.Text == "Apri documento");
                Thread.Sleep(1000);
                Tasti("Apri documento", "type --delay 100 altro.txt");
                Attendi(() => Leggi(open, () => Tutti(open).OfType<ComboBox>().Any(c => c.Text == "altro.txt")) ? open : null);
                Premi(open, "Open");
                Form browser = Finestra(f => Tutti(f).Any(c => c.Text == "Scegli la cartella"));
                Premi(browser, "OK");
                Form viewer = Finestra(f => f is WinExplorer);
                // the list is filled, its column first, once the tree, taking the focus, has its root selected
                ListView list = Leggi(viewer, () => Tutti(viewer).OfType<ListView>().Single());
                TreeView tree = Leggi(viewer, () => Tutti(viewer).OfType<TreeView>().Single());
                listed = Attendi(() => Leggi(viewer, () => tree.SelectedNode == null || list.Columns.Count == 0 ? null
                    : list.Items.Cast<ListViewItem>().Select(i => i.Text).OrderBy(s => s).ToArray()));
                viewer.Invoke((MethodInvoker)viewer.Close);
            });
            Assert.Equal(new[] { "0000", docs.PadRight(80), "altro.txt".PadRight(20) }, new[] { Testo(calls[0], 3), Testo(calls[0], 5), Testo(calls[0], 6) });
            Assert.Equal(new[] { "0000", _dir.PadRight(80) }, new[] { Testo(calls[1], 3), Testo(calls[1], 5) });
            Assert.Equal(new[] { "altro.txt", "nota.txt" }, listed);
        }
    }
}
