using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Steema.TeeChart.Styles;
using VALLAREX.Windows.Forms;
using Xunit;

namespace VALLAREX.Windows.Forms.Tests
{
    // The windows and bars that the SIO client opens from this library, with the calls it makes.
    public class WindowsTests
    {
        [Fact]
        public void WaitFormShowsUntilRemoved()
        {
            // As BWaitForm and the help renders show it while data is loading.
            CWaitForm.displayWaitFormBouncing("Caricamento dati in corso", string.Empty, waitFormStyle.waitFormProgressBarScrolling, Color.White);
            Assert.True(CWaitForm.IsWaitFormActive);
            // The form opens on the wait form's own thread.
            for (int i = 0; i < 50 && !Application.OpenForms.Cast<Form>().Any(f => f is FWaitForm && f.Visible); i++)
                System.Threading.Thread.Sleep(100);
            Assert.Contains(Application.OpenForms.Cast<Form>(), f => f is FWaitForm && f.Visible);
            CWaitForm.removeWaitForm();
            Assert.False(CWaitForm.IsWaitFormActive);
        }

        [Fact]
        public void CalendarAssistantOpensOnTheFieldDate()
        {
            // As the input managers open it on the date of the field being typed.
            using (Form form = new Form())
            {
                CalendarAssistant assistant = new CalendarAssistant();
                assistant.Bounds = new Rectangle(10, 10, 20, 20);
                form.Controls.Add(assistant);
                form.Show();
                assistant.Value = new DateTime(2024, 3, 15);
                assistant.GridCalendarClick();
                Form drop = Application.OpenForms.Cast<Form>().Single(f => f.Controls.OfType<MonthCalendar>().Any());
                Assert.True(drop.Visible);
                Assert.Equal(new DateTime(2024, 3, 15), drop.Controls.OfType<MonthCalendar>().Single().SelectionStart);
                drop.Close();
            }
        }

        [Fact]
        public void FolderViewerListsFoldersAndDocuments()
        {
            string root = Path.Combine(Path.GetTempPath(), "docs005-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(root, "2023"));
            Directory.CreateDirectory(Path.Combine(root, "2024"));
            File.WriteAllText(Path.Combine(root, "lettera.txt"), "x");
            using (WinExplorer viewer = new WinExplorer(root))
            {
                TreeView tree = viewer.Controls.OfType<TreeView>().Single();
                ListView list = viewer.Controls.OfType<ListView>().Single();
                TreeNode top = tree.Nodes.Cast<TreeNode>().Single();
                Assert.Equal("Documenti office", top.Text);
                Assert.Equal(new[] { "2023", "2024" }, top.Nodes.Cast<TreeNode>().Select(n => n.Text).OrderBy(n => n));
                Assert.Equal("lettera.txt", list.Items.Cast<ListViewItem>().Single().Text);
            }
            Directory.Delete(root, true);
        }

        [Fact]
        public void ToolsBarLaysOutTheButtonsAndPutsTheRestBehindTheChevron()
        {
            // The main window builds its bar from Text-style buttons, as SispacMainRender does.
            using (Form form = new Form())
            {
                form.ClientSize = new Size(300, 200);
                ToolsBar bar = new ToolsBar();
                form.Controls.Add(bar);
                for (int i = 0; i < 10; i++)
                {
                    ToolsBarItem item = new ToolsBarItem();
                    item.Style = ToolsBarItemStyle.Text;
                    item.Image = new Bitmap(16, 16);
                    item.Text = "F" + i;
                    bar.ToolItems.Add(item);
                }
                form.Show();
                Rectangle first = bar.ToolItems[0].ItemRectangle;
                Assert.Equal(6, first.X);
                Assert.True(first.Width > 16);
                Rectangle chevron = bar.ToolItems.Cast<ToolsBarItem>().Select(i => i.ItemRectangle).Single(r => r.Right == bar.Width);
                Assert.Equal(18, chevron.Width);
            }
        }

        [Fact]
        public void GridCellEditStartsFromTheCellValueAndKeepsIt()
        {
            // As SispacXmlRender fills a grid of an XML layout and InputMainManager accepts one of
            // its cells: current cell, BeginEdit(true), the editing box's text back to the host.
            using (Form form = new Form())
            {
                VALLAREXDataGridView grid = new VALLAREXDataGridView();
                form.Controls.Add(grid);
                grid.AddColumn(VALLAREXDataGridView.WKITEXTBOX, "100", "Articolo", "Articolo", "false", "false", false);
                grid.AddColumn(VALLAREXDataGridView.WKITEXTBOX, "60", "Quantita", "Quantita", "false", "false", true);
                grid.Rows.Add(1);
                grid.Rows[0].Cells["Articolo"].Value = "VITI";
                grid.Rows[0].Cells["Quantita"].Value = "12";
                form.Show();
                grid.CurrentCell = grid.Rows[0].Cells[0];
                grid.BeginEdit(true);
                Assert.Equal("VITI", grid.EditingControl.Text);
                // the next accept moves on: the cell left keeps its value
                grid.CurrentCell = grid.Rows[0].Cells[1];
                grid.BeginEdit(true);
                Assert.Equal("12", grid.EditingControl.Text);
                Assert.Equal("VITI", grid.Rows[0].Cells[0].Value);
            }
        }

        [Fact]
        public void ChartDrawsTheSeriesItIsGiven()
        {
            // As SispacXmlRender.InitializeChart fills a chart field of an XML layout.
            using (Form form = new Form())
            {
                VALLAREXChart chart = new VALLAREXChart();
                chart.Bounds = new Rectangle(0, 0, 300, 200);
                form.Controls.Add(chart);
                chart.Series.Add(new Bar());
                chart.Series[0].Color = Color.Red;
                chart.Series[0].Add(10, "gen");
                chart.Series[0].Add(20, "feb");
                chart.Text = "Fatturato";
                form.Show();
                Assert.Same(chart, chart.ChartControl.Parent);
                using (Bitmap image = new Bitmap(300, 200))
                {
                    chart.ChartControl.DrawToBitmap(image, new Rectangle(0, 0, 300, 200));
                    int red = 0;
                    for (int x = 0; x < 300; x++)
                        for (int y = 0; y < 200; y++)
                            if (image.GetPixel(x, y).ToArgb() == Color.Red.ToArgb()) red++;
                    Assert.True(red > 100, "red pixels: " + red);
                }
            }
        }

        [Fact]
        public void GridExportWritesEveryRowOfTheHostFile()
        {
            // As InfoDataGridView (60/305) fills a grid from the file the host leaves in the
            // temporary folder, and the grid's "Esporta" menu writes it to a CSV for the office
            // program; the host's second row has no amount, and its second column is of the check box type.
            string dir = Path.Combine(Path.GetTempPath(), "grid005-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string file = Path.Combine(dir, "dgMesi.xml");
            File.WriteAllText(file,
@"<DataSet1>
  <ColumnsInfo><tipo>01</tipo><titolo>Mese</titolo><dimensione>100</dimensione><info></info></ColumnsInfo>
  <ColumnsInfo><tipo>07</tipo><titolo>Pagato</titolo><dimensione>40</dimensione><info></info></ColumnsInfo>
  <ColumnsInfo><tipo>05</tipo><titolo>Importo</titolo><dimensione>80</dimensione><info></info></ColumnsInfo>
  <Rows><Col0>Gennaio</Col0><Col1>S</Col1><Col2>120</Col2></Rows>
  <Rows><Col0>Febbraio</Col0><Col1>N</Col1></Rows>
  <Rows><Col0>Marzo</Col0><Col1>S</Col1><Col2>200</Col2></Rows>
</DataSet1>");
            using (Form form = new Form())
            {
                VALLAREXDataGrid grid = new VALLAREXDataGrid();
                grid.Bounds = new Rectangle(5, 5, 340, 150);
                form.Controls.Add(grid);
                form.Show();
                grid.Reset();
                System.Data.DataSet data = grid.XmlFileConnect(file);
                grid.AutoResizeColumns = false;
                grid.SetColumns(data, "Rows", "ColumnsInfo", 1);
                grid.DataSource = data.Tables["Rows"];
                Assert.Equal(new[] { false, false, true }, new[] { 0, 1, 2 }.Select(grid.IsNumCol));
                string csv = Path.Combine(dir, "excel1.csv");
                grid.ExportToCsv(csv);
                Assert.Equal(new[] { "Mese;Pagato;Importo;", "Gennaio;S;120;", "Febbraio;N;;", "Marzo;S;200;" }, File.ReadAllLines(csv));
            }
            Directory.Delete(dir, true);
        }

        [Fact]
        public void GridBisExportKeepsEachFieldUnderItsHeader()
        {
            // The newer grid filled from the host's file in the temporary folder, which it reads
            // again on binding; the host's second column is a combo box, which the grid leaves out.
            string dir = Path.Combine(Path.GetTempPath(), "grid005-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Environment.SetEnvironmentVariable("DIR_TEMP_CLI_GRAF", dir);
            File.WriteAllText(Path.Combine(dir, "dgMesi.xml"),
@"<DataSet1>
  <ColumnsInfo><tipo>01</tipo><titolo>Mese</titolo><dimensione>100</dimensione><info></info></ColumnsInfo>
  <ColumnsInfo><tipo>02</tipo><titolo>Stato</titolo><dimensione>60</dimensione><info></info></ColumnsInfo>
  <ColumnsInfo><tipo>05</tipo><titolo>Importo</titolo><dimensione>80</dimensione><info></info></ColumnsInfo>
  <Rows><Col0>Gennaio</Col0><Col1>A</Col1><Col2>120-</Col2></Rows>
  <Rows><Col0>Febbraio</Col0><Col1>B</Col1><Col2>5+</Col2></Rows>
</DataSet1>");
            using (Form form = new Form())
            {
                VALLAREXDataGridBis grid = new VALLAREXDataGridBis();
                grid.Name = "dgMesi";
                form.Controls.Add(grid);
                form.Show();
                System.Data.DataSet data = grid.XmlFileConnect(Path.Combine(dir, "dgMesi.xml"));
                grid.SetColumnsBis(data, "Rows", "ColumnsInfo", 1, 340);
                grid.DataSource = data.Tables["Rows"];
                grid.ExportToCsv(Path.Combine(dir, "excel1.csv"));
                Assert.Equal(new[] { "Mese;Importo;", "Gennaio;-120;", "Febbraio;5;" }, File.ReadAllLines(Path.Combine(dir, "excel1.csv")));
                Assert.Equal("TESTO;NUMERO;", File.ReadAllText(Path.Combine(dir, "format_excel.txt")));
            }
            Directory.Delete(dir, true);
        }

        [Fact]
        public void ImageListItemsKnowTheirPositionAfterInsertsAndRemovals()
        {
            // A list filled month by month, then given an item before the others and cleared of some.
            using (ImageListBox list = new ImageListBox())
            {
                ImageListBoxItem gennaio = new ImageListBoxItem("Gennaio"), febbraio = new ImageListBoxItem("Febbraio");
                list.Items.Add(gennaio);
                list.Items.Add(febbraio);
                list.Items.Insert(0, new ImageListBoxItem("Dicembre"));
                Assert.Equal(new[] { 1, 2 }, new[] { gennaio.Index, febbraio.Index });
                list.Items.RemoveAt(0);
                list.Items.Remove(gennaio);
                Assert.Equal(0, febbraio.Index);
            }
        }

        [Fact]
        public void ListFilterComesBackAsTypedWhenReopened()
        {
            // As the list help's filter button opens the dialog on the column's last filter, and
            // takes the filter that OK gives back; values with a semicolon or a percent sign.
            Func<string, string, string, string, string> ok = (cond1, value1, cond2, value2) =>
            {
                Hashtable result = new Hashtable();
                BarchelpFilterDialog dialog = new BarchelpFilterDialog(ref result);
                dialog.Show();
                dialog.Controls.Find("cb_cond1", true)[0].Text = cond1;
                dialog.Controls.Find("tb_cond1", true)[0].Text = value1;
                ((RadioButton)dialog.Controls.Find("rb_or", true)[0]).Checked = true;
                dialog.Controls.Find("cb_cond2", true)[0].Text = cond2;
                dialog.Controls.Find("tb_cond2", true)[0].Text = value2;
                ((Button)dialog.Controls.Find("bt_ok", true)[0]).PerformClick();
                return (string)result["Filter"];
            };
            foreach (string[] typed in new[] { new[] { "Contiene", "Ver;di", "", "" }, new[] { "Contiene", "Ver;di", "Uguale", "50%3B" } })
            {
                Hashtable result = new Hashtable();
                using (BarchelpFilterDialog dialog = new BarchelpFilterDialog(ref result))
                {
                    dialog.setFilterInfo(ok(typed[0], typed[1], typed[2], typed[3]));
                    Assert.Equal(typed, new[] { "cb_cond1", "tb_cond1", "cb_cond2", "tb_cond2" }.Select(n => dialog.Controls.Find(n, true)[0].Text));
                }
            }
        }
    }
}
