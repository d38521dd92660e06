using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Soldebex;
using VALLAREX.ExceptionHandlers;
using VALLAREX.SIO.Client.Layout;
using VALLAREX.SIO.Client.Layout.Tests;
using VALLAREX.SIO.Client.Libraries.Utilities;
using VALLAREX.Windows.Forms;
using Xunit;

namespace VALLAREX.SIO.SAP.SoldeBex.Tests
{
    // Job e as the graphic client runs it: the soldebex stand-in hands each script to SIONET in this process; the
    // test reads the elements that came back and the window's controls. The format holds a grid, a grid view,
    // a chart and a menu; the session's temporary folder is the company's local folder, where the chart reads
    // the grid's data.
    public class GridMenuHelpTests : IClassFixture<Installazione>, IDisposable
    {
        readonly Recorder _errors = new Recorder();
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
        }

        public void Dispose()
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                f.Close();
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
            return calls;
        }

        static string Testo(Chiamata c, int i)
        {
            return Copione.Cp1252.GetString((byte[])c.Elementi.GetValue(i));
        }

        // The user: for each "call:<text>" waits until the host's call in progress holds that text, then brings the
        // window with this title to the front; each other step is an xdotool command.
        static Thread Utente(string title, params string[] steps)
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
                        Suite.Tests.Dialoghi.Esegui("xdotool", "search --name \"^" + title + " *$\" windowfocus --sync");
                    }
                    else
                        Suite.Tests.Dialoghi.Esegui("xdotool", step);
                    Thread.Sleep(300);
                }
            });
            t.Start();
            return t;
        }

        static T Control<T>(string name) where T : Control
        {
            return (T)((SispacXmlLayout)SispacLayoutManager.GetLayout("vendite.xml")).ControlsHashtable[name];
        }

        const string Formato = @"
call 75 """":4 ""vendite.xml"" ""@DIR@/vendite.xml"" end
call 83 """":4 ""S"" ""vendite.xml"" ""vendite.xml"" end
";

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
            List<Chiamata> calls = Esegui("Vendite", Formato.Replace("@DIR@", _dir) + Mesi + @"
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
            Assert.Equal(System.Drawing.Color.Red, orders.Rows[1].Cells[1].Style.ForeColor);
        }

        [Fact]
        public void Chart_DrawsTheGridsDataAsOftenAsTheHostAsks()
        {
            List<Chiamata> calls = Esegui("Vendite", Formato.Replace("@DIR@", _dir) + Mesi + @"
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
    }
}
