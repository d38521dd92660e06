using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using VALLAREX.ExceptionHandlers;
using VALLAREX.SIO.Client.Layout;
using VALLAREX.SIO.Client.Libraries.Utilities;
using VALLAREX.Windows.Forms;
using Xunit;

namespace VALLAREX.SIO.Client.Layout.Tests
{
    public class LayoutManagerTests
    {
        readonly Recorder _errors = new Recorder();

        public LayoutManagerTests()
        {
            ExceptionDispatcher.SetDefaultHandler(_errors);
            LayoutManagerFactory.Initialize();
        }

        // As the Open operation: the manager of the id's project opens the stream, Accept and Display get it back.
        static ILayout OpenAndGet(string project, string id, Stream stream)
        {
            ILayoutIdentifier li = new LayoutId(project, id, "");
            ILayoutManager manager = LayoutManagerFactory.GetLayoutManager(li);
            Assert.True(manager.Open(li, stream));
            return manager.GetLayout(li);
        }

        [Fact]
        public void BinaryFormatGivesItsWindowFieldsAndScreen()
        {
            SispacLayout layout = (SispacLayout)OpenAndGet("SISPAC.Formati", "anagr01.fo", Formats.Binary(3));
            Assert.Empty(_errors.Seen);
            Assert.Equal("anagr01.fo", layout.GetId());
            Assert.Equal(new[] { 3, 20, 5, 10, 2 }, new[] { layout.Numlin, layout.Numcol, layout.Startlin, layout.Startcol, layout.Numcampi });

            SispacField codice = (SispacField)layout.GetField("CODICE");
            Assert.Equal(new[] { 1, 8, 6, 2 }, new[] { codice.Riga, codice.Colonna, codice.Len, codice.Tipo });
            Assert.Equal(1, codice.Attributo);                       // SPAC code 2 (zero-based) is reverse
            Assert.Equal("Codice cliente", codice.NuoveFunz);
            SispacField importo = (SispacField)layout.GetField(1);
            Assert.Equal("IMPORTO", importo.Nome);
            Assert.Equal("", importo.NuoveFunz);                     // a tooltip starting with '*' is none
            Assert.Equal(1, layout.GetFieldIndex("IMPORTO"));

            Assert.Equal(3 * 20 * 2, layout.VideoImage.Length);
            Assert.Equal((byte)'C', layout.VideoImage[0]);
            Assert.Equal(0, layout.VideoImage[1]);                   // byte 255 is folded to 0
            Assert.Throws<Exception>(() => layout.GetField("NESSUNO"));

            // line counts from 32 up carry an offset
            SispacLayout shifted = (SispacLayout)OpenAndGet("SISPAC.Formati", "anagr02.fo", Formats.Binary(35));
            Assert.Equal(3, shifted.Numlin);
            Assert.Equal((byte)'C', shifted.VideoImage[0]);
        }

        [Fact]
        public void XmlFormatBuildsItsControlsAndInputFields()
        {
            string dir = Path.Combine(Path.GetTempPath(), "siolayout" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                string path = Formats.XmlFile(dir, "anagr01.xml");
                SispacXmlLayout layout = (SispacXmlLayout)OpenAndGet("SISPAC.Formati", "anagr01.xml", Formats.PathStream(path));
                Assert.Empty(_errors.Seen);
                Assert.Equal(new[] { 2, 1, 60, 12 }, new[] { layout.Startlin, layout.Startcol, layout.Numcol, layout.Numlin });

                Panel main = Assert.IsAssignableFrom<Panel>(layout.MainContainer);
                Assert.Equal(480, main.Width);
                VALLAREXTextBox codice = Assert.IsType<VALLAREXTextBox>(layout.ControlsHashtable["txtCodice"]);
                Assert.Same(main, codice.Parent);
                Assert.Equal(80, codice.Left);
                Assert.Equal("anagr01.xml", codice.GetLayoutContainer());
                Assert.Equal("Codice", main.Controls["lblCodice"].Text);

                // text and check boxes are the input fields, in the order of the file
                Assert.Equal(2, layout.Numcampi);
                SispacField field = (SispacField)layout.GetField("txtCodice");
                Assert.Equal(6, field.Len);
                Assert.Equal(2, field.Tipo);
                Assert.Equal("chkAttivo", ((SispacField)layout.GetField(1)).Nome);

                // the same id opened again stays the first one (the error goes to the dispatcher)
                ILayoutIdentifier li = new LayoutId("SISPAC.Formati", "anagr01.xml", "");
                LayoutManagerFactory.GetLayoutManager(li).Open(li, Formats.PathStream(path));
                Assert.Same(layout, LayoutManagerFactory.GetLayoutManager(li).GetLayout(li));
                Assert.IsType<ArgumentException>(Assert.Single(_errors.Seen));

                LayoutManagerFactory.GetLayoutManager(li).Close(li);
                Assert.Null(LayoutManagerFactory.GetLayoutManager(li).GetLayout(li));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void EachProjectHasItsManager()
        {
            ILayoutIdentifier help = new LayoutId("SISPAC.BarcHelp", "SispacBarcHelpRender", "");
            BarcHelpLayoutManager manager = Assert.IsType<BarcHelpLayoutManager>(LayoutManagerFactory.GetLayoutManager(help));
            manager.Open(help);
            Assert.IsType<BarcHelpLayout>(manager.GetLayout(help));
            ILayoutIdentifier ecp = new LayoutId("SISPAC.BarcHelp", "SispacBarcHelpEcpRender", "");
            manager.Open(ecp);
            Assert.IsType<BarcHelpEcpLayout>(manager.GetLayout(ecp));

            Assert.IsType<SispacLayoutManager>(LayoutManagerFactory.GetLayoutManager(new LayoutId("SISPAC.Formati", "x.fo", "")));
            Exception e = Assert.Throws<Exception>(() => LayoutManagerFactory.GetLayoutManager(new LayoutId("ALTRO", "x.fo", "")));
            Assert.Contains("ALTRO", e.Message);
        }

        [Fact]
        public void EcpHelpColumnsAreBuiltFromItsHeadings()
        {
            // As BarchelpEcp 50/1 opens the extended help's layout and initializes it with the headings.
            ILayoutIdentifier ecp = new LayoutId("SISPAC.BarcHelp", "SispacBarcHelpEcpRender", "");
            BarcHelpLayoutManager manager = (BarcHelpLayoutManager)LayoutManagerFactory.GetLayoutManager(ecp);
            manager.Open(ecp);
            BarcHelpEcpLayout layout = (BarcHelpEcpLayout)manager.GetLayout(ecp);
            layout.Initialize(Formats.EcpHelp());
            layout.AggiungiColonne(Utils.BAToStringRaw(Formats.EcpHelp()));
            Assert.Equal(new[] { "Codice", "Nominativo", "Data", "Ora", "Operatore" }, new[] { 0, 1, 2, 3, 4 }.Select(i => ((SispacField)layout.GetField(i)).Nome.Trim()));
            Assert.Equal(new[] { 10, 37, 12, 10, 9 }, new[] { 0, 1, 2, 3, 4 }.Select(i => ((SispacField)layout.GetField(i)).Len));
        }
    }
}
