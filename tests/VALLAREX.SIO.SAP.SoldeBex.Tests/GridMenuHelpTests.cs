using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Soldebex;
using VALLAREX.ExceptionHandlers;
using VALLAREX.SIO.Client.Layout;
using VALLAREX.SIO.Client.Layout.Tests;
using VALLAREX.SIO.Client.Libraries.Utilities;
using VALLAREX.Windows.Forms;
using Xunit;
using static VALLAREX.SIO.SAP.SoldeBex.Tests.Installazione;

namespace VALLAREX.SIO.SAP.SoldeBex.Tests
{
    // Grids, chart, XML menu, help, limbo and list help as the graphic client runs them: the soldebex stand-in hands
    // each script to SIONET in this process; the test reads the elements that came back and the windows. Two XML
    // formats: sales (a grid, a grid view, a chart) and a menu. The session's temporary folder is the company's
    // local folder, where the chart reads the grid's data.
    public class GridMenuHelpTests : IClassFixture<Installazione>, IDisposable
    {
        readonly Recorder _errors = new Recorder();
        readonly List<string> _seen = new List<string>();
        readonly ManualResetEvent _done = new ManualResetEvent(false);
        readonly string _dir;
        readonly string _locale;

        public GridMenuHelpTests(Installazione i)
        {
            _dir = i.Dir;
            _locale = Path.Combine(_dir, "DITTA");
            ExceptionDispatcher.SetDefaultHandler(_errors);
            File.WriteAllText(Path.Combine(_dir, "vendite.xml"),
@"<Layout>
  <id>vendite.xml</id>
  <version>2.00</version>
  <project>SISPAC.Formati</project>
  <SispacLayoutExtension><RCTop>2</RCTop><RCLeft>2</RCLeft><RCWidth>76</RCWidth><RCHeight>20</RCHeight></SispacLayoutExtension>
  <GenericElement>
    <id>pnlMain</id>
    <Panel><x>0</x><y>0</y><width>700</width><height>420</height></Panel>
    <id>dgMesi</id>
    <containerName>pnlMain</containerName>
    <DataGrid><x>5</x><y>5</y><width>340</width><height>150</height></DataGrid>
    <id>dgvOrdini</id>
    <containerName>pnlMain</containerName>
    <DataGridView><x>355</x><y>5</y><width>340</width><height>150</height></DataGridView>
    <id>chVendite</id>
    <containerName>pnlMain</containerName>
    <Chart><x>5</x><y>165</y><width>500</width><height>250</height></Chart>
  </GenericElement>
</Layout>");
            // the menu: the sections' bar, the panel of the submenu with the two labels it takes, the choice field
            File.WriteAllText(Path.Combine(_dir, "menu001.xml"),
@"<Layout>
  <id>menu001.xml</id>
  <version>2.00</version>
  <project>SISPAC.Formati</project>
  <SispacLayoutExtension><RCTop>1</RCTop><RCLeft>1</RCLeft><RCWidth>78</RCWidth><RCHeight>22</RCHeight></SispacLayoutExtension>
  <GenericElement>
    <id>pnlMain</id>
    <Panel><x>0</x><y>0</y><width>760</width><height>440</height></Panel>
    <id>mn_leftmenu</id>
    <containerName>pnlMain</containerName>
    <Menu><x>5</x><y>5</y><width>220</width><height>400</height></Menu>
    <id>pn_voci</id>
    <containerName>pnlMain</containerName>
    <Panel><x>235</x><y>5</y><width>500</width><height>380</height></Panel>
    <id>lb_jaldarel</id>
    <containerName>pn_voci</containerName>
    <Label><x>5</x><y>350</y><text>Jaldarel</text></Label>
    <id>lb_cliente</id>
    <containerName>pn_voci</containerName>
    <Label><x>250</x><y>350</y><text>Cliente</text></Label>
    <id>tb_sel</id>
    <containerName>pnlMain</containerName>
    <TextBox><x>235</x><y>400</y><width>40</width><maxLength>2</maxLength><tipo>2</tipo><tabF>" + new string('S', 35) + @"</tabF></TextBox>
  </GenericElement>
</Layout>");
        }

        public void Dispose()
        {
            ChiudiFinestre();
        }

        // Session start, the main form shown, the application's name as its title, the company's folder as the
        // session's temporary folder, then the script.
        List<Chiamata> Esegui(string title, string script)
        {
            List<Chiamata> calls = Copione.Leggi(new StringReader(@"
call 81 ""8880"" ""T01"" ""LAV01"" ""DITTA"" ""MSG"" """" """" """" """" ""F1"" end
call 73 ""60"" ""21"" """":4 ""S"" end
call 73 ""40"" ""7"" """":4 """ + title + @""" end
call 73 ""40"" ""30"" """":4 """ + _locale + @""" end
" + script), _dir);
            Soldebex.Program.Esegui(calls, TextWriter.Null);
            _done.Set();
            return calls;
        }

        // The user: for each "call:<text>" waits until the host's call in progress holds that text, then brings the
        // window with this title (the main window's may go on with the client's facts) to the front; "click:<text>" clicks the control with that text, "see:<regex>" notes
        // the names of the windows shown whose name matches; each other step is an xdotool command.
        Thread Utente(string title, params string[] steps)
        {
            Thread t = new Thread(() =>
            {
                foreach (string step in steps)
                {
                    if (step.StartsWith("call:"))
                    {
                        for (int i = 0; i < 600 && !(SIOParameter.LastCobolCall ?? "").Contains(step.Substring(5)); i++)
                            Thread.Sleep(100);
                        Thread.Sleep(1000);
                        Suite.Tests.Dialoghi.Esegui("xdotool", "search --name \"^" + title + "( |$)\" windowfocus --sync");
                    }
                    else if (step.StartsWith("click:"))
                    {
                        // the control's own window, named by its text under Mono
                        string window = Suite.Tests.Dialoghi.Esegui("xdotool", "search --onlyvisible --name \"^" + title + "( |$)\"").Split('\n')[0];
                        Match child = Regex.Match(Suite.Tests.Dialoghi.Esegui("xwininfo", "-tree -id " + window), @"(0x[0-9a-f]+) """ + Regex.Escape(step.Substring(6)) + @""":");
                        Suite.Tests.Dialoghi.Esegui("xdotool", "mousemove --window " + child.Groups[1].Value + " 5 5 click 1");
                    }
                    else if (step.StartsWith("list:"))
                    {
                        // the rows of the list in the window with that title, read on the window's thread
                        Form form = Application.OpenForms.Cast<Form>().ToList().Single(f => f.Text.Trim() == step.Substring(5));
                        _seen.Add((string)form.Invoke(new Func<string>(() => string.Join(",",
                            form.Controls.OfType<ListView>().Single().Items.Cast<ListViewItem>().Select(i => i.Text)))));
                    }
                    else if (step.StartsWith("see:"))
                        _seen.Add(Suite.Tests.Dialoghi.Esegui("xdotool", "search --onlyvisible --name \"" + step.Substring(4) + "\" getwindowname %@"));
                    else
                        Suite.Tests.Dialoghi.Esegui("xdotool", step);
                    Thread.Sleep(300);
                }
                // should the steps have gone astray, Escape ends the waiting call, so the test fails instead of hanging
                for (int i = 0; i < 5 && !_done.WaitOne(30000); i++)
                    Suite.Tests.Dialoghi.Esegui("xdotool", "key Escape");
            });
            t.Start();
            return t;
        }

        // on the screen: visible, with all its height inside the client area of each of its containers
        static bool AVista(Control c)
        {
            System.Drawing.Rectangle r = c.RectangleToScreen(c.ClientRectangle);
            for (Control p = c.Parent; p != null; p = p.Parent)
                r.Intersect(p.RectangleToScreen(p.ClientRectangle));
            return c.Visible && r.Width > 0 && r.Height == c.Height;
        }

        static T Control<T>(string name) where T : Control
        {
            return (T)((SispacXmlLayout)SispacLayoutManager.GetLayout("vendite.xml")).ControlsHashtable[name];
        }

        // The sales format opened and shown
        string Vendite
        {
            get
            {
                return @"
call 75 """":4 ""vendite.xml"" """ + Path.Combine(_dir, "vendite.xml") + @""" end
call 83 """":4 ""S"" ""vendite.xml"" ""vendite.xml"" end
";
            }
        }

        // The host's grid of months: its size, its two columns (text, number), its rows
        const string Mesi = @"
call 73 ""60"" ""300"" """":4 ""vendite.xml"" ""dgMesi"" ""2"" ""3"" end                       # 2 columns, 3 rows
call 73 ""60"" ""301"" """":4 ""vendite.xml"" ""dgMesi"" ""01"" ""Mese"" ""10"" """" end
call 73 ""60"" ""301"" """":4 ""vendite.xml"" ""dgMesi"" ""05"" ""Importo"" ""8"" """" end
call 73 ""60"" ""302"" """":4 ""vendite.xml"" ""dgMesi"" "";"" ""Gennaio;00000120;"" end
call 73 ""60"" ""302"" """":4 ""vendite.xml"" ""dgMesi"" "";"" ""Febbraio;00000340;"" end
call 73 ""60"" ""302"" """":4 ""vendite.xml"" ""dgMesi"" "";"" ""Marzo;00000200;"" end
";

        [Fact]
        public void Grids_FilledFromTheHostRowsAndFileEditedByRowAndCell()
        {
            Directory.CreateDirectory(_locale);
            // the grid view's file, which the host leaves in the temporary folder
            File.WriteAllText(Path.Combine(_locale, "dgvOrdini.xml"),
@"<DataSet1>
  <ColumnsInfo><name>Art</name><tipo>01</tipo><titolo>Articolo</titolo><dimensione>120</dimensione><frozen>false</frozen><readonly>true</readonly></ColumnsInfo>
  <ColumnsInfo><name>Qta</name><tipo>01</tipo><titolo>Quantita</titolo><dimensione>80</dimensione><frozen>false</frozen><readonly>false</readonly>
    <sispacProperty><maxLenght>5</maxLenght><tipo>4</tipo><specie>1</specie><tabF>" + new string('N', 35) + @"</tabF></sispacProperty></ColumnsInfo>
  <Rows><Art>Viti</Art><Qta>00012</Qta></Rows>
  <Rows><Art>Bulloni</Art><Qta>00003</Qta></Rows>
</DataSet1>");
            List<Chiamata> calls = Esegui("Vendite", Vendite + Mesi + @"
call 73 ""60"" ""306"" """":4 ""vendite.xml"" ""dgMesi"" "";"" ""I"" """" ""Aprile;00000050;"" end   # add a row
call 73 ""60"" ""306"" """":4 ""vendite.xml"" ""dgMesi"" "";"" ""M"" ""2"" ""Febbraio;00000999;"" end
call 73 ""60"" ""306"" """":4 ""vendite.xml"" ""dgMesi"" "";"" ""C"" ""1"" end                   # remove the first
call 73 ""60"" ""305"" """":4 ""vendite.xml"" ""dgvOrdini"" end                              # the grid view from its file
call 73 ""60"" ""304"" """":4 ""vendite.xml"" ""dgvOrdini"" ""2"" ""2"" ""2"" ""2"" ""|"" ""00007"" ""<<NULL>>"" ""Red"" ""<<NULL>>"" end
");
            Assert.Empty(_errors.Seen);
            Assert.All(calls, c => Assert.Equal(0, c.Esito));
            // the host's rows, the numbers in display form, then edited row by row
            DataTable months = (DataTable)Control<VALLAREXDataGrid>("dgMesi").DataSource;
            Assert.Equal(new[] { "Febbraio|999", "Marzo|200", "Aprile|50" },
                months.Rows.Cast<DataRow>().Select(r => r[0] + "|" + r[1]));
            Assert.Equal(new[] { false, true }, new[] { 0, 1 }.Select(Control<VALLAREXDataGrid>("dgMesi").IsNumCol));
            VALLAREXDataGridView orders = Control<VALLAREXDataGridView>("dgvOrdini");
            Assert.Equal(new[] { "Articolo", "Quantita" }, orders.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText));
            Assert.Equal(new[] { "Viti|12", "Bulloni|7" },
                orders.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value + "|" + r.Cells[1].Value));
            // the colour of the one cell the host named, not of its column
            Assert.Equal(new[] { false, true }, orders.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[1].InheritedStyle.ForeColor == System.Drawing.Color.Red));
        }

        [Fact]
        public void GridView_FileWithColumnsAndNoRowsShowsAnEmptyGrid()
        {
            Directory.CreateDirectory(_locale);
            File.WriteAllText(Path.Combine(_locale, "dgvOrdini.xml"),
@"<DataSet1>
  <ColumnsInfo><name>Art</name><tipo>01</tipo><titolo>Articolo</titolo><dimensione>120</dimensione><frozen>false</frozen><readonly>true</readonly></ColumnsInfo>
</DataSet1>");
            List<Chiamata> calls = Esegui("Vendite", Vendite + @"
call 73 ""60"" ""305"" """":4 ""vendite.xml"" ""dgvOrdini"" end
");
            Assert.Empty(_errors.Seen);
            Assert.All(calls, c => Assert.Equal(0, c.Esito));
            VALLAREXDataGridView orders = Control<VALLAREXDataGridView>("dgvOrdini");
            Assert.Equal(new[] { "Articolo" }, orders.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText));
            Assert.DoesNotContain(orders.Rows.Cast<DataGridViewRow>(), r => !r.IsNewRow);
        }

        [Fact]
        public void Chart_DrawsTheGridsDataAsOftenAsTheHostAsks()
        {
            List<Chiamata> calls = Esegui("Vendite", Vendite + Mesi + @"
call 73 ""60"" ""400"" """":4 ""vendite.xml"" ""chVendite"" ""05"" ""1"" ""dgMesi"" end     # bars from the grid's file
call 73 ""60"" ""400"" """":4 ""vendite.xml"" ""chVendite"" ""07"" ""2"" ""dgMesi"" end     # again, a 3D pie
");
            Assert.Empty(_errors.Seen);
            Steema.TeeChart.TChart chart = Control<VALLAREXChart>("chVendite").ChartControl;
            Assert.Equal("Mese", chart.Text);
            Steema.TeeChart.Styles.Series series = Assert.IsType<Steema.TeeChart.Styles.Pie>(Assert.Single(chart.Series.Cast<Steema.TeeChart.Styles.Series>()));
            Assert.Equal("Importo", series.Title);
            Assert.True(chart.Aspect.View3D);
            // drawn: a slice a month
            chart.Refresh();
            Assert.Equal(new[] { "Gennaio=120", "Febbraio=340", "Marzo=200" },
                chart.GraphPane.CurveList.OfType<ZedGraph.PieItem>().Select(p => p.Label.Text + "=" + p.Value));
        }

        [Fact]
        public void XmlMenu_SectionsEntriesAndSubmenuLoaded_TheUsersClickAccepted_SubmenuEmptied()
        {
            Thread user = Utente("Menu", "call:>tb_sel<", "click:Fornitori");
            List<Chiamata> calls = Esegui("Menu", @"
call 75 """":4 ""menu001.xml"" """ + Path.Combine(_dir, "menu001.xml") + @""" end
call 83 """":4 ""S"" ""menu001.xml"" ""menu001.xml"" end
call 73 ""60"" ""501"" """":4 ""menu001.xml"" ""mn_leftmenu"" ""T#Archivi#V#01#Clienti#S#V#02#Fornitori#S#T#Stampe#V#11#Bilancio#S#V#12#Registri#N#"" end
call 73 ""60"" ""502"" """":4 ""menu001.xml"" ""mn_leftmenu"" ""Stampe"" ""13"" ""Libro giornale"" ""S"" end
call 73 ""60"" ""503"" """":4 ""menu001.xml"" ""pn_voci"" ""0#Archivi#Clienti@P@Fornitori@P@Agenti@P#"" end
call 84 ""0000"" ""menu001.xml"" ""tb_sel"" """":2 end      # the user clicks a row of the submenu
call 73 ""60"" ""500"" """":4 ""menu001.xml"" ""mn_leftmenu"" end
");
            user.Join();
            Assert.Empty(_errors.Seen);
            // the bar's sections with their entries, one of them disabled
            SispacXmlLayout menu = (SispacXmlLayout)SispacLayoutManager.GetLayout("menu001.xml");
            VALLAREX.SIO.Client.Libraries.Windows.Forms.SIOutlookbar bar = (VALLAREX.SIO.Client.Libraries.Windows.Forms.SIOutlookbar)menu.ControlsHashtable["mn_leftmenu"];
            Assert.Equal(new[] { "01 - Clienti", "02 - Fornitori" }, bar.GetButton("Archivi").Panel.Controls.Cast<Control>().Select(c => c.Text));
            Assert.Equal(new[] { "11 - Bilancio|True", "12 - Registri|False", "13 - Libro giornale|True" },
                bar.GetButton("Stampe").Panel.Controls.Cast<Control>().Select(c => c.Text + "|" + c.Enabled));
            // on the screen: the sections' buttons and the entries of the section that holds the selected one
            Assert.All(bar.Items.Cast<Control>().Concat(bar.GetButton("Archivi").Panel.Controls.Cast<Control>()), c => Assert.True(AVista(c), c.Text));
            // the submenu's row the user clicked, accepted with Enter
            Chiamata accept = calls[calls.Count - 2];
            Assert.Equal(new[] { "0271", "2 " }, new[] { Testo(accept, 1), Testo(accept, 4) });
            // emptied: the submenu's panel is gone
            Assert.Empty(((Control)menu.ControlsHashtable["pn_voci"]).Controls.OfType<VALLAREX.SIO.Client.Libraries.Windows.Forms.SIOMenuPanel>());
        }

        [Fact]
        public void Help_BalloonShownWithTheHostsTextAndClosed()
        {
            Thread user = Utente("Aiuto", "call:>Codice<", "see:^Codice");
            Esegui("Aiuto", @"
call 73 ""70"" ""1"" """":4 ""1"" end                     # help in the new mode
call 73 ""70"" ""2"" """":4 ""Codice"" ""5"" ""10"" ""4"" ""20"" ""Codice del cliente  di sei cifre        "" end
wait 4000
call 73 ""70"" ""1"" """":4 ""2"" end                     # closed
");
            user.Join();
            Assert.Empty(_errors.Seen);
            // the balloon on the screen: the title, then the text in lines of the width the host gives (the window's
            // name joins the lines)
            Assert.Equal("Codice" + "Codice del cliente  " + "di sei cifre", _seen.Single().TrimEnd());
            Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f is Baloon && f.Visible);
            Assert.False(VALLAREX.SIO.Client.Render.RenderFactory.GetOpenHelpNewModality());
        }

        // A 180-byte record of the limbo file: a group (item null) or one of its programs, with its code, status
        // (S enabled, N disabled) and button
        static string Record(string group, string item, string code, string status, string text, string button)
        {
            char[] r = new string(' ', 180).ToCharArray();
            Action<int, string> put = (at, value) => value.CopyTo(0, r, at, value.Length);
            put(0, group);
            if (item == null)
                put(15, text);
            else
            {
                put(2, "00"); put(4, item); put(6, code); put(8, status); put(9, text); put(40, "N"); put(177, button);
            }
            return new string(r);
        }

        [Fact]
        public void Limbo_MenuOfTheHostsFileWithTheBoxesStates_TheTypedChoiceReturned()
        {
            Directory.CreateDirectory(_locale);
            // groups and programs; the first record also holds the menu's place (column 1, row 3, 60x16)
            File.WriteAllText(Path.Combine(_locale, "limbo01"), Record("01", null, null, null, "Archivi", "").Remove(45, 16).Insert(45, "01036016CONTAB  ")
                + Record("01", "01", "01", "S", "Clienti", "01") + Record("01", "02", "02", "S", "Fornitori", "  ")
                + Record("02", null, null, null, "Stampe", "") + Record("02", "01", "11", "S", "Bilancio", "02") + Record("02", "02", "12", "N", "Registri", "  "));
            // the disabled program's code first: its warning, looked for once, closed with its button (after a Return
            // there Mono now and then dropped the next Return's character); then, the main window given the focus back
            // (no window manager here), a program of the menu
            Thread user = Utente("Limbo", "call:>limbo01<", "see:\\[", "type 12", "key Return", "sleep 3", "see:^Attenzione$",
                "search --onlyvisible --name \"^OK$\" mousemove --window %1 5 5 click 1",
                "search --name \"^Limbo( |$)\" windowfocus --sync", "type 02", "key Return",
                "search --sync --onlyvisible --name \"^Scegli la ditta$\" windowfocus --sync key Down Return");
            List<Chiamata> calls = Esegui("Limbo", @"
call 73 ""20"" ""0"" """":4 """":8 ""limbo01"" ""A00 B01*"" ""CK000001"" ""12N     "" end   # boxes' states, checksum, changes
call 73 ""60"" ""2"" ""02"":4 ""Scegli la ditta"" ""ROSSI#VERDI"" end                       # the program's first dialog
");
            user.Join();
            Assert.Empty(_errors.Seen);
            // the disabled program refused with the warning, the program chosen, with Enter
            Assert.Equal("Attenzione", _seen[1].Trim());
            Assert.Equal(new[] { "0271", "02" }, new[] { Testo(calls[calls.Count - 2], 3), Testo(calls[calls.Count - 2], 4) });
            // the limbo's menu has let the keyboard go: the dialog that follows takes the keys
            Assert.Equal("02  ", Testo(calls.Last(), 3));
            // the menu made from the file, kept with its checksum; its buttons showed the boxes' states
            System.Xml.XmlDocument menu = new System.Xml.XmlDocument();
            menu.Load(Path.Combine(_locale, "limbo01.xml"));
            Assert.Equal("CK000001", menu.DocumentElement.GetAttribute("checksum"));
            Assert.Equal(new[] { "A&rchivi:01,02", "&Stampe:11,12" }, menu.DocumentElement.ChildNodes.Cast<System.Xml.XmlElement>()
                .Select(m => m.GetAttribute("text") + ":" + string.Join(",", m.ChildNodes.Cast<System.Xml.XmlElement>().Select(i => i.GetAttribute("result")))));
            Assert.Equal(new[] { "Bilancio [B01]", "Clienti [A00]" }, _seen[0].Split('\n').Where(n => n != "").OrderBy(n => n));
        }

        // The list help's records (PREN): the codes from..to, the record keys K<n>
        static string Records(int from, int to)
        {
            return string.Concat(Enumerable.Range(from, to - from + 1).Select(i =>
                "call 73 \"10\" \"2\" \"\":4 \"" + Formats.ListRecord("C" + i.ToString("00000"), "Cliente " + i) + "\" \"K" + i + "\":10 end\n"));
        }

        [Fact]
        public void ListHelp_PagedForwardByTheUser_TheFocusedRecordChosen()
        {
            string title = "Clienti";
            // first page: page down; the rest of the list, to its end: Enter on the row that has the focus, the last
            Thread user = Utente(title, "call:>K15", "key Next", "call:(04)(l:00001)", "list:" + title, "key Return");
            List<Chiamata> calls = Esegui("Elenco", @"
call 73 ""10"" ""1"" """":4 """ + Copione.Cp1252.GetString(Formats.ListHelp(title, false)) + @""" end
" + Records(1, 15) + Records(16, 29) + @"
call 73 ""10"" ""2"" """":4 ""\x00"" """":10 end          # the end of the list
");
            user.Join();
            Assert.Empty(_errors.Seen);
            Assert.Equal("J00 ", Testo(calls[4], 3));                       // the help opened
            Assert.All(calls.Skip(5).Take(14), c => Assert.Equal("    ", Testo(c, 3)));
            // the page full, the user's page down: forward, fifteen records, the list scrolling
            Assert.Equal("A01\x0F", Testo(calls[19], 3));
            Assert.Equal(string.Join(",", Enumerable.Range(15, 15).Select(i => "C" + i.ToString("00000"))), _seen.Single());
            // the record chosen with Enter, its key; the help closed
            Assert.Equal(new[] { "0271", "K29       " }, new[] { Testo(calls.Last(), 3), Testo(calls.Last(), 5) });
            Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f.Visible && f.Text.Trim() == title);
        }

        [Fact]
        public void ExtendedListHelp_TheHostsRecordsListed_TheFirstChosen()
        {
            Thread user = Utente("Elenco", "call:>FineLista<", "key Return");
            List<Chiamata> calls = Esegui("Elenco", @"
call 73 ""50"" ""1"" """":4 """ + Copione.Cp1252.GetString(Formats.EcpHelp()) + @""" """" end
call 73 ""50"" ""2"" """":4 ""00000042  Rossi Mario                          01/02/2024  10:30     OPER1    "" ""42"" end
call 73 ""50"" ""2"" """":4 ""00000043  Bianchi Anna                         02/02/2024  11:00     OPER2    "" ""43"" end
call 73 ""50"" ""2"" """":4 ""FineLista"" """":2 end
");
            user.Join();
            Assert.Empty(_errors.Seen);
            Assert.Equal("000 ", Testo(calls[4], 3));
            Assert.Equal(new[] { "0271", "42" }, new[] { Testo(calls.Last(), 3), Testo(calls.Last(), 5) });
        }
    }
}
