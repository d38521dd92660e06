using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using VALLAREX.ExceptionHandlers;
using VALLAREX.SIO.Client.Layout;
using VALLAREX.SIO.Client.Layout.Tests;
using VALLAREX.SIO.Client.Libraries.Utilities;
using VALLAREX.SIO.Client.Libraries.Windows.Forms;
using Xunit;

namespace VALLAREX.SIO.Client.Render.Tests
{
    // Each render over a layout made by the test, created and shown as the operations (004) do.
    public class RenderTests : IDisposable
    {
        readonly Recorder _errors = new Recorder();
        readonly string _dir = Path.Combine(Path.GetTempPath(), "siorender" + Guid.NewGuid().ToString("N"));

        public RenderTests()
        {
            ExceptionDispatcher.SetDefaultHandler(_errors);
            LayoutManagerFactory.Initialize();
            RenderFactory.Initialize();
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                f.Close();
            Directory.Delete(_dir, true);
        }

        static ILayout Open(string project, string id, Stream stream)
        {
            ILayoutIdentifier li = new LayoutId(project, id, "");
            ILayoutManager manager = LayoutManagerFactory.GetLayoutManager(li);
            if (stream == null)
                ((BarcHelpLayoutManager)manager).Open(li);
            else
                manager.Open(li, stream);
            return manager.GetLayout(li);
        }

        // Start (SIO_CONN) and the host's "show main form" (generic function 60/21).
        static SispacMainRender StartMain()
        {
            IRender main = RenderFactory.GetRender(new SispacLayout("SISPAC.Formati", "SispacRender", "", null), null);
            main.Start();
            SIOParameter.ShowMainForm = true;
            RenderFactory.GetMainRender().Start();
            return Assert.IsType<SispacMainRender>(main);
        }

        [Fact]
        public void MainWindowShowsATextFormat()
        {
            SispacMainRender render = StartMain();
            // Open (SIO_OPEN_TERM_JALDAREL) and Display (SIO_DISP): the format's screen goes into the
            // window's image at its place, and the window is repainted
            SispacLayout fo = (SispacLayout)Open("SISPAC.Formati", "anagr01.fo", Formats.Binary(3));
            IRender shown = RenderFactory.GetRender(fo);
            Assert.Same(render, shown);
            render.GetWinImage().WinUpdate(fo.VideoImage, fo.Startlin - render.StartRow, fo.Startcol - render.StartCol, fo.Numlin, fo.Numcol, 1);
            shown.Show(fo);
            Application.DoEvents();
            Assert.Empty(_errors.Seen);
            Assert.True(((Form)render.MainForm).Visible);
            // the text of the format stands at its row and column (1-based) as the window's labels
            SIOLabel codice = render.GetWinImage().SIOLabelArray.Cast<SIOLabel>().Single(l => l.Text.StartsWith("Codice"));
            Assert.Equal(new[] { 6, 11 }, new[] { codice.Top, codice.Left });
            Assert.Contains(render.GetWinImage().SIOLabelArray.Cast<SIOLabel>(), l => l.Top == 7 && l.Text.StartsWith("Importo"));
        }

        [Fact]
        public void MainWindowStartsWideWithAFontTooLargeForItsCells()
        {
            // the window's stored size, 2200 pixels wide (cells of 27 pixels), and a font too large for them: the
            // start corrects the font to the largest size of its table
            System.Drawing.Size size = SIOParameter.MainFormSize;
            System.Drawing.Font font = SIOParameter.ActualRenderingFont;
            SIOParameter.MainFormSize = new System.Drawing.Size(2200, 800);
            SIOParameter.ActualRenderingFont = new System.Drawing.Font(font.FontFamily, 40);
            try
            {
                SispacMainRender render = StartMain();
                Assert.Empty(_errors.Seen);
                Assert.True(((Form)render.MainForm).Visible);
                Assert.Equal(24f, SIOParameter.ActualRenderingFont.Size);
            }
            finally
            {
                SIOParameter.MainFormSize = size;
                SIOParameter.ActualRenderingFont = font;
            }
        }

        [Fact]
        public void XmlFormShowsInTheMainWindow()
        {
            SispacMainRender main = StartMain();
            SispacXmlLayout xml = (SispacXmlLayout)Open("SISPAC.Formati", "anagr01.xml", Formats.PathStream(Formats.XmlFile(_dir, "anagr01.xml")));
            IRender render = RenderFactory.GetRender(xml);
            Assert.IsType<SispacXmlRender>(render);
            render.Show(xml);
            Application.DoEvents();
            Assert.Empty(_errors.Seen);
            Assert.Same(main.MainForm, xml.MainContainer.Parent);
            Assert.True(xml.MainContainer.Visible);
            Assert.True(xml.ControlsHashtable["txtCodice"] is Control codice && codice.Visible);
        }
        static Form Window(string title)
        {
            return Application.OpenForms.Cast<Form>().Single(f => f.Visible && f.Text.Trim() == title);
        }

        [Fact]
        public void ListHelpListsTheHostRecordsAPageAtATimeOrAllWhenScrolling()
        {
            StartMain();
            // BarcHelp OPEN: the help's layout from the format block, its window shown
            BarcHelpLayout layout = (BarcHelpLayout)Open("SISPAC.BarcHelp", "SispacBarcHelpRender", null);
            layout.Initialize(Formats.ListHelp("Clienti", false));
            SispacBarcHelpRender fix = Assert.IsType<SispacBarcHelpFixRender>(RenderFactory.GetRender(layout));
            fix.Show(layout);
            ListView list = Window("Clienti").Controls.OfType<ListView>().Single();
            Assert.Equal(new[] { "Codice", "Descrizione" }, list.Columns.Cast<ColumnHeader>().Select(c => c.Text));

            // BarcHelp PREN: the host sends records one by one while the help asks for more
            for (int i = 1; i <= SispacBarcHelpFixRender.MAX_DISPLAYED_RECORD; i++)
            {
                Assert.Equal(SispacBarcHelpRender.statusEnum.giveMeMore, fix.Status);
                fix.AggiungiCampi(Formats.ListRecord("C" + i.ToString("00000"), "Cliente " + i), Utils.StringToBA("K" + i));
            }
            Assert.Equal(SispacBarcHelpRender.statusEnum.stopped, fix.Status);     // the page is full: input follows
            Assert.Equal(15, list.Items.Count);
            Assert.Equal(new[] { "C00002", "Cliente 2" }, list.Items[1].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(t => t.Text));
            Assert.Equal("K2", Utils.BAToString((byte[])list.Items[1].Tag));

            // the help's "change render" action: the next request opens the scrolling help, which keeps every record
            fix.Action = SispacBarcHelpRender.ACTION_CHANGE_RENDER;
            SispacBarcHelpRender scroll = Assert.IsType<SispacBarcHelpScrollRender>(RenderFactory.GetRender(layout));
            scroll.Show(layout);
            list = Window("Clienti").Controls.OfType<ListView>().Single();
            for (int i = 1; i <= 40; i++)
                scroll.AggiungiCampi(Formats.ListRecord("C" + i.ToString("00000"), "Cliente " + i), Utils.StringToBA("K" + i));
            Assert.Equal(SispacBarcHelpRender.statusEnum.giveMeMore, scroll.Status);
            Assert.Equal(40, list.Items.Count);
            Assert.Equal("Cliente 40", list.Items[39].SubItems[1].Text);
            Assert.Empty(_errors.Seen);
        }

        [Fact]
        public void ExtendedHelpAndBalloonHelpOpen()
        {
            SispacMainRender main = StartMain();
            // BarchelpEcp 1 and 2: headings, then a record
            BarcHelpEcpLayout layout = (BarcHelpEcpLayout)Open("SISPAC.BarcHelp", "SispacBarcHelpEcpRender", null);
            layout.Initialize(Formats.EcpHelp());
            SispacBarcHelpEcpRender ecp = Assert.IsType<SispacBarcHelpEcpRender>(RenderFactory.GetRender(layout));
            ecp.Show(layout);
            ecp.AggiungiCampi("00000042  " + "Rossi Mario".PadRight(37) + "01/02/2024".PadRight(12) + "10:30".PadRight(10) + "OPER1    ", Utils.StringToBA("42"));
            ListView list = Application.OpenForms.Cast<Form>().SelectMany(f => f.Controls.OfType<ListView>()).Single(l => l.Columns.Count == 5);
            Assert.Equal(new[] { "00000042", "Rossi Mario" }, new[] { list.Items[0].Text, list.Items[0].SubItems[1].Text.Trim() });

            // NotifyHelpParameters: the balloon help over the main window
            SispacNewHelpRender help = Assert.IsType<SispacNewHelpRender>(RenderFactory.GetRender(new SispacLayout("SISPAC.Formati", "HelpRender", "")));
            help.SetHelpParameters("Aiuto", 5, 10, 6, 30, "Codice del cliente");
            help.Show(null);
            Assert.Contains(Application.OpenForms.Cast<Form>(), f => f is VALLAREX.Windows.Forms.Baloon && f.Visible);
            Assert.Empty(_errors.Seen);
        }
    }
}
