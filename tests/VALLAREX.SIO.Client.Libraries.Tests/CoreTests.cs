using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;
using VALLAREX.SIO.Client.Libraries.Utilities;
using VALLAREX.SIO.Client.Libraries.Windows.Forms;
using Xunit;

namespace VALLAREX.SIO.Client.Libraries.Tests
{
    public class EndCallTests
    {
        static byte[] Block()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append((char)0xFB);
            sb.Append("VARIAZIONE".PadRight(13)).Append(' ');
            sb.Append("DITTA ROSSI".PadRight(78)).Append(' ');
            sb.Append("Confermi?".PadRight(78)).Append(' ');
            for (int i = 1; i <= 4; i++)
                sb.Append(("Funzione " + i).PadRight(30)).Append(' ').Append(("COD" + i).PadRight(8)).Append(' ');
            sb.Append("EL").Append("001936270000").Append(new string('0', 12)).Append(new string('0', 12));
            sb.Append(new string('0', 54));
            Assert.Equal(425, sb.Length);
            return Encoding.GetEncoding(1252).GetBytes(sb.ToString());
        }

        [Fact]
        public void ParseReadsTheFieldsAndWriteChangesOnlyTheMessage()
        {
            byte[] block = Block();
            SIOEndCall.Parse(block);
            Assert.Equal("VARIAZIONE", Utils.BAToString(SIOEndCall.Lavoro));
            Assert.Equal("DITTA ROSSI", Utils.BAToString(SIOEndCall.Intestazione));
            Assert.Equal("Funzione 3", Utils.BAToString(SIOEndCall.FunzFree3));
            Assert.Equal("COD4", Utils.BAToString(SIOEndCall.CodFunzFree4));
            Assert.True(SIOEndCall.UnitaDiContoEuro());
            Assert.False(SIOEndCall.UnitaInputEuro());

            SIOEndCall.Messaggio = Utils.StringToBA("<<#$#00030000#$#>>" + new string('x', 100));
            byte[] written = SIOEndCall.WriteSioEndCall(block);
            Assert.Equal(425, written.Length);
            string text = Encoding.GetEncoding(1252).GetString(written);
            Assert.Equal("<<#$#00030000#$#>>" + new string('x', 60), text.Substring(94, 78));
            Assert.Equal(Encoding.GetEncoding(1252).GetString(block).Remove(94, 78), text.Remove(94, 78));
        }

        [Fact]
        public void CurrencyFieldsAreConvertedBetweenAccountAndInputUnit()
        {
            SIOEndCall.Parse(Block());
            SIOEndCall.InitValuta();
            Assert.True(SIOEndCall.GestioneCampiValuta());
            string amount = "000000193627";    // 193627 euro cents = 1936,27 euro
            SIOEndCall.SioValuta('1', ref amount);
            Assert.Equal("000003749142", amount);    // lire: 1936,27 euro * 1936,27 rounded
            SIOEndCall.SioValuta('2', ref amount);
            Assert.Equal("000000193627", amount);
        }
    }

    public class WinImageTests
    {
        [Fact]
        public void LayoutImageIsRepeatedAndClippedAndCellsReadBack()
        {
            WinImage image = new WinImage(80, 24);
            byte[] layout = new byte[2 * 3 * 2];    // 2 rows of 3 cells
            for (int i = 0; i < layout.Length; i += 2) { layout[i] = (byte)('a' + i / 2); layout[i + 1] = 0x11; }
            image.WinUpdate(layout, 21, 78, 2, 3, 2);    // 4 rows from row 21, columns 78..80: row 24+ and column 80 are cut
            Assert.Equal((byte)'a', image.GetCharAt(21, 78));
            Assert.Equal((byte)'e', image.GetCharAt(22, 79));
            Assert.Equal((byte)'a', image.GetCharAt(23, 78));
            Assert.Equal(0x11, image.GetAttributeAt(23, 79));
            Assert.Equal(-1, image.GetAttributeAt(24, 0));
            Assert.Equal(0, image.GetCharAt(0, -1));

            image.SetCharsAt(23, 1, "Messaggio", 8);
            Assert.Equal("Messaggio", Utils.BAToString(image.GetCharsAt(23, 1, 9)));
            Assert.Equal(8, image.GetAttributeAt(23, 9));
            byte[] video = image.GetVideoImage();
            Assert.Equal(3840, video.Length);
            Assert.Equal((byte)'M', video[image.ArrayPos(1, 23)]);

            Assert.True(WinImage.AttributeCharSimilar(0x11, 0x91));
            Assert.True(WinImage.AttributeIsField(0x11));
            Assert.False(WinImage.AttributeIsField(-1));
            Assert.True(WinImage.AttributeIsGraphics(0x40, 'F'));
        }
    }

    public class LimboConverterTests
    {
        static string Record(string menu, string sub, string key, string result, char status, string text, string title, char kind, int button)
        {
            char[] r = new string(' ', 180).ToCharArray();
            Action<int, string> put = (pos, s) => s.CopyTo(0, r, pos, s.Length);
            put(0, menu); put(2, sub); put(4, key); put(6, result); r[8] = status; if (title.Length > 0) put(15, title.PadRight(30)); else put(9, text.PadRight(30));
            put(45, "05"); put(47, "03"); put(49, "40"); put(51, "12"); put(53, "CONTAB  ");
            r[40] = kind;
            if (button > 0) put(177, button.ToString("00"));
            return new string(r);
        }

        [Fact]
        public void LimboFileBecomesMenuXmlOnceForAChecksum()
        {
            string dir = Path.Combine(Path.GetTempPath(), "limbo-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string limbo = Path.Combine(dir, "limbo.dat"), xml = Path.Combine(dir, "xml", "limbo.xml");
            string content = Record("01", "00", "00", "  ", 'S', "", "Archivi", ' ', 0)
                + Record("01", "00", "01", "AN", 'S', "Anagrafiche", "", 'N', 0)
                + Record("01", "00", "02", "PC", 'N', "Piano conti", "", 'N', 5)
                + Record("01", "00", "03", "XX", 'D', "Cancellato", "", 'N', 0)
                + Record("02", "00", "00", "  ", 'S', "", "Stampe", ' ', 0)
                + Record("02", "00", "01", "ST", 'S', "Stampa", "", 'N', 0);
            File.WriteAllText(limbo, content, Encoding.ASCII);

            SIOConverter.ConvertLimboFile(limbo, xml, Encoding.UTF8.GetBytes("K1"));
            XmlDocument doc = new XmlDocument();
            doc.Load(xml);
            XmlElement root = doc.DocumentElement;
            Assert.Equal("K1", root.GetAttribute("checksum"));
            Assert.Equal("5", root.GetAttribute("left"));
            Assert.Equal("5", root.GetAttribute("top"));
            XmlNodeList menus = root.SelectNodes("menu");
            Assert.Equal(2, menus.Count);
            Assert.Equal("A&rchivi", ((XmlElement)menus[0]).GetAttribute("text"));
            Assert.Equal("&Stampe", ((XmlElement)menus[1]).GetAttribute("text"));
            XmlNodeList items = menus[0].SelectNodes("item");
            Assert.Equal(2, items.Count);
            Assert.Equal("AN", ((XmlElement)items[0]).GetAttribute("result"));
            Assert.Equal("False", ((XmlElement)items[1]).GetAttribute("enabled"));
            Assert.Equal("5", ((XmlElement)items[1]).GetAttribute("index"));

            File.WriteAllText(xml, "<limbo checksum=\"K1\"/>");
            SIOConverter.ConvertLimboFile(limbo, xml, Encoding.UTF8.GetBytes("K1"));
            Assert.Equal("<limbo checksum=\"K1\"/>", File.ReadAllText(xml));
            Assert.Throws<Exception>(() => SIOConverter.ConvertLimboFile(Path.Combine(dir, "none.dat"), xml, Encoding.UTF8.GetBytes("K2")));
        }
    }

    public class ParameterTests
    {
        [Fact]
        public void StoredPreferencesComeBackOnInitialize()
        {
            string dir = Path.Combine(Path.GetTempPath(), "sio008-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string config = Path.Combine(dir, "wkiconfig.xml");
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(dir, "registry"));
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"Software\Solritia Dalnovik Italia\SuiteJaldarel"))
                key.SetValue("WKICONFIG", config);
            File.WriteAllText(config, "<VallarexConfig/>");

            SIOParameter.ProductName = "SOLDEBEX";
            SIOParameter.MainFormPosition = new Point(12, 34);
            SIOParameter.MainFormSize = new Size(900, 700);
            SIOParameter.ActualRenderingFont = new Font(FontFamily.GenericMonospace, 13f);
            SIOParameter.ShowToolBar = false;
            SIOParameter.LockedWindow = true;
            SIOParameter.SIOLabelReverseBackColor = Color.FromArgb(10, 20, 30);
            SIOParameter.Store();

            SIOParameter.MainFormPosition = Point.Empty;
            SIOParameter.MainFormSize = Size.Empty;
            SIOParameter.ActualRenderingFont = new Font(FontFamily.GenericSansSerif, 8f);
            SIOParameter.ShowToolBar = true;
            SIOParameter.LockedWindow = false;
            SIOParameter.SIOLabelReverseBackColor = Color.Red;
            SIOParameter.Initialize();

            Assert.Equal(new Point(12, 34), SIOParameter.MainFormPosition);
            Assert.Equal(new Size(900, 700), SIOParameter.MainFormSize);
            Assert.Equal(13f, SIOParameter.ActualRenderingFont.Size);
            Assert.Equal(FontFamily.GenericMonospace.Name, SIOParameter.ActualRenderingFont.FontFamily.Name);
            Assert.False(SIOParameter.ShowToolBar);
            Assert.True(SIOParameter.LockedWindow);
            Assert.Equal(Color.FromArgb(10, 20, 30).ToArgb(), SIOParameter.SIOLabelReverseBackColor.ToArgb());
        }
    }

    public class QuadriPanelTests
    {
        [Fact]
        public void NotePanelsStayStackedBehindATitle()
        {
            // As SispacXmlLayout fills a fixed quadri panel of a dynamic format: its title, then two
            // note panels, each at the panel's ChildTop; then GestPanel hides and shows the first.
            using (SIOQuadriFixedPanel quadro = new SIOQuadriFixedPanel())
            {
                quadro.Controls.Add(new Label { Name = "lblTitolo" });
                Panel[] note = { new Panel { Name = "pn_letfac1", Height = 30 }, new Panel { Name = "pn_letfac2", Height = 40 } };
                foreach (Panel nota in note)
                {
                    nota.Top = quadro.ChildTop;
                    quadro.ChildTop += nota.Height;
                    quadro.Controls.Add(nota);
                }
                Assert.Equal(new[] { 0, 30 }, new[] { note[0].Top, note[1].Top });
                note[0].Visible = false;
                quadro.RicalcolaPosizioni();
                Assert.Equal(0, note[1].Top);
                note[0].Visible = true;
                quadro.RicalcolaPosizioni();
                Assert.Equal(new[] { 0, 30 }, new[] { note[0].Top, note[1].Top });
            }
        }
    }
}
