using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using VALLAREX.ExceptionHandlers;
using VALLAREX.SIO.Client.Libraries.Utilities;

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
            f.AddRange(Cp1252.GetBytes(new string('S', 35)));  // TabF: every key active in the field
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
    <TextBox><x>80</x><y>10</y><width>100</width><maxLength>6</maxLength><tipo>2</tipo><tabF>" + new string('S', 35) + @"</tabF></TextBox>
    <id>chkAttivo</id>
    <containerName>pnlMain</containerName>
    <CheckBox><x>80</x><y>40</y><text>Attivo</text></CheckBox>
  </GenericElement>
</Layout>");
            return path;
        }

        // The format block of a list help (BarcHelp operation, OPEN): title, column headings, code and
        // description columns (1-based offset, length, alignment flag).
        public static byte[] ListHelp(string title, bool reservation)
        {
            StringBuilder sb = new StringBuilder("0600").Append(' ', 8);
            sb.Append(title.PadRight(80)).Append(" Codice Descrizione".PadRight(80));
            sb.Append(reservation ? '1' : '0').Append("06").Append("90").Append("  ").Append("02");
            sb.Append("02060      ").Append("09301      ");
            sb.Append(' ', 346 - sb.Length).Append(' ', 90);
            for (int i = 1; i <= 5; i++)
                sb.Append(("Funzione " + i).PadRight(30));
            sb.Append('1');
            return Cp1252.GetBytes(sb.ToString().PadRight(600));
        }

        // One record of that list: selector, code, description.
        public static string ListRecord(string code, string description)
        {
            return " " + code.PadRight(6) + " " + description.PadRight(30);
        }

        // The headings of an extended (ECP) help: code, name, date, time, operator.
        public static byte[] EcpHelp()
        {
            return Cp1252.GetBytes("Codice".PadRight(10) + "Nominativo".PadRight(37) + "Data".PadRight(12) + "Ora".PadRight(10) + "Operatore");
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
}
