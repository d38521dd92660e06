// The script of the soldebex stand-in: the COBOL calls it passes to SIONET, in place of the COBOL server.
//
//   call <code> <element 1> <element 2> ...   one COBOL call; its elements may go on over the following lines.
//                                              <code> is the SIO function (81 SIO_CONN, 75 open, 83 display,
//                                              84 accept, 85 close, 86/87 screen image, 88 end, 73 generic
//                                              functions...), sent as element 0: one byte of that value.
//   Each element is one byte array, of any length:
//     "text"      the text in code page 1252; inside, \" \\ and \xNN (a byte in hexadecimal)
//     "text":N    the same, cut or filled with spaces to N bytes (a slot for what comes back: "":4)
//     x:0A1BFF    bytes in hexadecimal
//     b:N         one byte of value N
//     @file       the bytes of a file, relative to the script's folder (a .fo layout, a screen image)
//     end         the end-of-call block, the last element of a call: 425 bytes, the end flag 0xFB then
//                 blanks. What follows it sets its fields, each to a text element:
//                 lavoro= intestazione= messaggio= funzfree1= .. funzfree4= codfunzfree1= .. codfunzfree4=
//                 unitaconto= unitainput= cambiolireeuro= cambioextraeuro= scartocambio= importolire=
//                 importoeuro= importoextra=      e.g.  end messaggio="CONFERMA DATI (S/N):"
//   wait <ms>     lets the windows work for that long (the user reads, types, clicks) before the next call
//   # ...         a comment, to the end of the line
//
// The elements SIONET reads, by call (element 1 is the status slot that comes back, where not said otherwise;
// the end-of-call block closes every call):
//   81 session start    1 framework "8880".."8894", 2 terminal, 3 job, 4 heading, 5 message, 6-9 unused, 10 help key
//   75 open format      2 format name, 3 the .fo bytes (@file) or, for an XML format, its file's path
//   83 display          2 refresh ("S", "N", " "...), 3 format, 4 the format again (the whole format) or the first
//                       field, 5.. the fields' values
//   84 accept           1 key (comes back: the key pressed), 2 format, 3 field, 4 value slot (comes back: the value)
//   85 close            2 format
//   86 read screen      2 comes back: the 80x24 screen, a character and an attribute per position
//   87 write screen     3 the screen image (3840 bytes)
//   88 end              -
//   73 generic function 1 function, 2 service, 3 reply slot, 4.. data; e.g. 40/7 the application's name,
//                       60/21 "S" shows the main window
// e.g.   call 81 "8880" "T01" "LAV01" "DITTA" "MSG" "" "" "" "" "F1" end
//        call 73 "60" "21" "":4 "S" end
//        call 75 "":4 "anagr01.fo" @anagr01.fo end
//        call 84 "0000" "anagr01.fo" "CODICE" "":6 end
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace Soldebex
{
    /// <summary>One step of the script: a COBOL call (its elements) or a wait.</summary>
    public class Chiamata
    {
        public int Codice;
        public Array Elementi;
        public int Attesa;
        public int Esito;
    }

    public static class Copione
    {
        public static readonly Encoding Cp1252 = Encoding.GetEncoding(1252);

        // The end-of-call record of the COBOL program: field name and width, fillers unnamed.
        static readonly string[] FineChiamata = { "finedisplay:1", "lavoro:13", ":1", "intestazione:78", ":1", "messaggio:78", ":1",
            "funzfree1:30", ":1", "codfunzfree1:8", ":1", "funzfree2:30", ":1", "codfunzfree2:8", ":1",
            "funzfree3:30", ":1", "codfunzfree3:8", ":1", "funzfree4:30", ":1", "codfunzfree4:8", ":1",
            "unitaconto:1", "unitainput:1", "cambiolireeuro:12", "cambioextraeuro:12", "scartocambio:12",
            "importolire:18", "importoeuro:18", "importoextra:18" };

        public static List<Chiamata> Leggi(TextReader pTesto, string pCartella)
        {
            List<Chiamata> passi = new List<Chiamata>();
            List<byte[]> elementi = null;
            byte[] fine = null;
            string riga;
            int n = 0;
            while ((riga = pTesto.ReadLine()) != null)
            {
                n++;
                try
                {
                    List<string> parole = Parole(riga);
                    if (parole.Count == 0)
                        continue;
                    if (parole[0] == "call" || parole[0] == "wait")
                    {
                        Chiudi(passi, elementi, fine);
                        elementi = null;
                        fine = null;
                        if (parole[0] == "wait")
                        {
                            passi.Add(new Chiamata { Attesa = int.Parse(parole[1]) });
                            continue;
                        }
                        elementi = new List<byte[]> { new byte[] { byte.Parse(parole[1]) } };
                        parole.RemoveRange(0, 2);
                    }
                    else if (elementi == null)
                        throw new FormatException("elements before the first call");
                    foreach (string p in parole)
                    {
                        if (fine != null)
                            Campo(fine, p);
                        else if (p == "end")
                            fine = Fine();
                        else
                            elementi.Add(Elemento(p, pCartella));
                    }
                }
                catch (Exception ex)
                {
                    throw new FormatException("script line " + n + ": " + ex.Message, ex);
                }
            }
            Chiudi(passi, elementi, fine);
            return passi;
        }

        static void Chiudi(List<Chiamata> pPassi, List<byte[]> pElementi, byte[] pFine)
        {
            if (pElementi == null)
                return;
            if (pFine != null)
                pElementi.Add(pFine);
            pPassi.Add(new Chiamata { Codice = pElementi[0][0], Elementi = pElementi.ToArray() });
        }

        // Splits a line into words; a quoted text with its :N stays one word, # starts a comment.
        static List<string> Parole(string pRiga)
        {
            List<string> parole = new List<string>();
            int i = 0;
            while (i < pRiga.Length)
            {
                if (char.IsWhiteSpace(pRiga[i])) { i++; continue; }
                if (pRiga[i] == '#') break;
                int inizio = i;
                bool virgolette = false;
                while (i < pRiga.Length && (virgolette || !char.IsWhiteSpace(pRiga[i])))
                {
                    if (pRiga[i] == '\\' && virgolette) i++;
                    else if (pRiga[i] == '"') virgolette = !virgolette;
                    i++;
                }
                if (virgolette) throw new FormatException("unclosed text");
                parole.Add(pRiga.Substring(inizio, Math.Min(i, pRiga.Length) - inizio));
            }
            return parole;
        }

        static byte[] Elemento(string pParola, string pCartella)
        {
            if (pParola.StartsWith("x:"))
            {
                byte[] b = new byte[(pParola.Length - 2) / 2];
                for (int i = 0; i < b.Length; i++)
                    b[i] = byte.Parse(pParola.Substring(2 + 2 * i, 2), NumberStyles.HexNumber);
                return b;
            }
            if (pParola.StartsWith("b:"))
                return new byte[] { byte.Parse(pParola.Substring(2)) };
            if (pParola.StartsWith("@"))
                return File.ReadAllBytes(Path.Combine(pCartella, pParola.Substring(1)));
            if (!pParola.StartsWith("\""))
                throw new FormatException("unknown element " + pParola);
            int chiusa = pParola.LastIndexOf('"');
            byte[] testo = Testo(pParola.Substring(1, chiusa - 1));
            if (chiusa == pParola.Length - 1)
                return testo;
            byte[] misura = Cp1252.GetBytes(new string(' ', int.Parse(pParola.Substring(chiusa + 2))));
            Array.Copy(testo, misura, Math.Min(testo.Length, misura.Length));
            return misura;
        }

        static byte[] Testo(string pTesto)
        {
            List<byte> b = new List<byte>();
            for (int i = 0; i < pTesto.Length; i++)
            {
                if (pTesto[i] == '\\' && pTesto[i + 1] == 'x')
                {
                    b.Add(byte.Parse(pTesto.Substring(i + 2, 2), NumberStyles.HexNumber));
                    i += 3;
                }
                else
                {
                    if (pTesto[i] == '\\') i++;
                    b.AddRange(Cp1252.GetBytes(pTesto[i].ToString()));
                }
            }
            return b.ToArray();
        }

        static byte[] Fine()
        {
            byte[] fine = Cp1252.GetBytes(new string(' ', 425));
            fine[0] = 0xFB;
            return fine;
        }

        // name="text": the text goes into its field of the end-of-call block, cut or filled with spaces.
        static void Campo(byte[] pFine, string pParola)
        {
            int uguale = pParola.IndexOf('=');
            string nome = uguale < 0 ? pParola : pParola.Substring(0, uguale);
            int posizione = 0;
            foreach (string c in FineChiamata)
            {
                int larghezza = int.Parse(c.Substring(c.IndexOf(':') + 1));
                if (c.Substring(0, c.IndexOf(':')) == nome && nome != "")
                {
                    byte[] valore = Elemento(pParola.Substring(uguale + 1), "");
                    for (int i = 0; i < larghezza; i++)
                        pFine[posizione + i] = i < valore.Length ? valore[i] : (byte)' ';
                    return;
                }
                posizione += larghezza;
            }
            throw new FormatException("no end-of-call field " + nome);
        }

        /// <summary>An element as the script writes it: a text, with \xNN for bytes outside printable ASCII.</summary>
        public static string Scrivi(byte[] pElemento)
        {
            StringBuilder sb = new StringBuilder("\"");
            foreach (byte b in pElemento)
            {
                if (b == '"' || b == '\\') sb.Append('\\').Append((char)b);
                else if (b >= 0x20 && b < 0x7F) sb.Append((char)b);
                else sb.Append("\\x").Append(b.ToString("X2"));
            }
            return sb.Append('"').ToString();
        }
    }
}
