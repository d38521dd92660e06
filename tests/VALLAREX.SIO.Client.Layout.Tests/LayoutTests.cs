using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using VALLAREX.ExceptionHandlers;
using VALLAREX.SIO.Client.Layout;
using VALLAREX.SIO.Client.Libraries.Utilities;
using VALLAREX.Windows.Forms;
using Xunit;

namespace VALLAREX.SIO.Client.Layout.Tests
{
    // Formats as SIONET hands them to the Open operation: the .fo bytes, or the path of an XML layout.
    public static class Formats
    {
        static readonly Encoding Cp1252 = Encoding.GetEncoding(1252);

        // One 80-byte field record of a SPAC .fo file.
        static byte[] Field(string name, int row, int col, int len, int tipo, int attr, string tooltip)
        {
            List<byte> f = new List<byte>(Cp1252.GetBytes(name.PadRight(16, '\0')));
            f.AddRange(new byte[] { (byte)row, (byte)col, (byte)len, 0, (byte)tipo, 0, 0, 0 });
            f.AddRange(new byte[35]);                    // TabF
            f.Add(0);                                    // nuove funzionalita
            f.Add((byte)attr);                           // attribute, zero-based SPAC code
            f.AddRange(Cp1252.GetBytes(tooltip.PadRight(19, '\0')));
            return f.ToArray();
        }

        // A 3x20 window at row 5, column 10 with two fields and its screen image.
        public static MemoryStream Binary(int lines)
        {
            List<byte> fo = new List<byte> { (byte)lines, 20, 5, 10, 2, 1 };
            fo.AddRange(Field("CODICE", 1, 8, 6, 2, 2, "Codice cliente"));
            fo.AddRange(Field("IMPORTO", 2, 8, 9, 4, 0, "*"));
            string screen = "Codice:             Importo:            " + new string(' ', 20);
            foreach (char c in screen) { fo.Add((byte)c); fo.Add(255); }
            MemoryStream ms = new MemoryStream();
            ms.Write(fo.ToArray(), 0, fo.Count);
            return ms;
        }

        public static string XmlFile(string dir, string name)
        {
            string path = Path.Combine(dir, name);
            File.WriteAllText(path,
@"<Layout>
  <id>" + name + @"</id>
  <version>2.00</version>
  <project>SISPAC.Formati</project>
  <SispacLayoutExtension><RCTop>3</RCTop><RCLeft>2</RCLeft><RCWidth>60</RCWidth><RCHeight>12</RCHeight></SispacLayoutExtension>
  <GenericElement>
    <id>pnlMain</id>
    <Panel><x>0</x><y>0</y><width>480</width><height>200</height></Panel>
    <id>lblCodice</id>
    <containerName>pnlMain</containerName>
    <Label><x>8</x><y>10</y><text>Codice</text></Label>
    <id>txtCodice</id>
    <containerName>pnlMain</containerName>
    <TextBox><x>80</x><y>10</y><width>100</width><maxLength>6</maxLength><tipo>2</tipo></TextBox>
    <id>chkAttivo</id>
    <containerName>pnlMain</containerName>
    <CheckBox><x>80</x><y>40</y><text>Attivo</text></CheckBox>
  </GenericElement>
</Layout>");
            return path;
        }

        public static MemoryStream PathStream(string path)
        {
            MemoryStream ms = new MemoryStream();
            byte[] b = Utils.StringToBA(path);
            ms.Write(b, 0, b.Length);
            return ms;
        }
    }

    // Collects what the dispatcher is handed instead of the mail dialog of the default handler.
    public class Recorder : Handler
    {
        public readonly List<Exception> Seen = new List<Exception>();
        public void Handle(ExceptionEvent anEvent) { Seen.Add(anEvent.GetException()); }
    }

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
    }
}
