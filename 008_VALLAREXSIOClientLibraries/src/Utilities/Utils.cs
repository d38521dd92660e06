/*
 * Static helpers for the client. They convert between strings, integers and fixed-length byte
 * buffers, format parameter dumps for logs, classify layout and image file names, find a parent
 * process, patch one line of an XML file, dump a WinImage screen to text, and build and start
 * external command lines. Text conversions outside the comp3 and Raw variants go through
 * GetEncoding, so changing it changes StringToBA, BAToString and the parameter dump together. Two
 * static collections are shared by every caller for the life of the process: _convertedLayouts,
 * filled by IsXmlLayout, and _ht, filled on first use by ReplaceSpecialChars.
 */
using System;
using System.Text;
using System.Collections;
using System.Reflection;
using System.Runtime.InteropServices;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using W4I = VALLAREX.Windows;
using VALLAREX.SIO.Client.Libraries.Log;

namespace VALLAREX.SIO.Client.Libraries.Utilities
{
	public class Utils
	{
        /// <summary>
        /// Holds file names that IsXmlLayout has seen ending in ".fo.xml", stored without directory
        /// and without the last four characters. For example, "c:\a\m1.fo.xml" stores "m1.fo", so a
        /// later call with "m1.fo" returns true at the first check.
        /// </summary>
        static protected ArrayList _convertedLayouts = new ArrayList();
        /// <summary>
        /// Maps a single character to its XML entity text. ReplaceSpecialChars fills it once, and
        /// later calls reuse it.
        /// </summary>
        static protected Hashtable _ht = new Hashtable();

        /// <summary>
        /// Sequential ANSI layout so that Process32Next can fill the fields in place. szExeFile is
        /// marshalled as a fixed 260-character buffer.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct ProcessEntry32
        {
            public uint dwSize;
            public uint cntUsage;
            public uint th32ProcessID;
            public IntPtr th32DefaultHeapID;
            public uint th32ModuleID;
            public uint cntThreads;
            public uint th32ParentProcessID;
            public int pcPriClassBase;
            public uint dwFlags;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szExeFile;
        }

        /// <summary>
        /// The snapshot handle comes back as an int, and the caller must release it with
        /// CloseHandle, as FindParentProcess does in its finally block.
        /// </summary>
        [DllImport("KERNEL32.dll")]
        public static extern int CreateToolhelp32Snapshot(uint flags, uint processid);

        [DllImport("KERNEL32.DLL")]
        public static extern int CloseHandle(int handle);
        
        [DllImport("KERNEL32.DLL")]
        public static extern int Process32Next(int handle, ref ProcessEntry32 pe);

        /// <summary>
        /// The regex must match the whole text, not just part of it, otherwise the default is
        /// returned. The pattern should only admit text that bool.Parse accepts, because any other
        /// matching text makes bool.Parse throw. A null string throws from Regex.Match.
        /// </summary>
        public static bool boolParse(string pStringValue, string pRegExp, bool pDefaultValue)
        {
            bool result;
            Regex rx = new Regex(pRegExp, RegexOptions.IgnoreCase);
            Match m = rx.Match(pStringValue);
            if (m.Success && pStringValue.Length == m.Length)
                result = bool.Parse(pStringValue);
            else
                result = pDefaultValue;
            return result;
        }

        /// <summary>
        /// Returns the parsed value only when the regex covers the whole text and the value lies in
        /// the inclusive range. For example, "15" with pattern \d+ and range 1..10 gives the
        /// default. A pattern that admits more digits than fit in an int lets int.Parse throw.
        /// </summary>
        public static int intParse(string pStringValue, string pRegExp, int pMinValue, int pMaxValue, int pDefaultValue)
        {
            int result;
            Regex rx = new Regex(pRegExp, RegexOptions.IgnoreCase);
            Match m = rx.Match(pStringValue);
            if (m.Success && pStringValue.Length == m.Length)
            {
                result = int.Parse(pStringValue);
                if (result < pMinValue || result > pMaxValue)
                    result = pDefaultValue;
            }
            else
                result = pDefaultValue;
            return result;
        }

        public static byte[] StringToBA(string pString, int pLength)
        {
            return StringToBA(pString, pLength, false);
        }

        /// <summary>
        /// The result is always exactly pLength bytes: spaces first, then the text written from the
        /// left and cut at pLength. For example, "AB" with length 4 gives 'A','B',' ',' '.
        /// </summary>
        public static byte[] StringToBA(string pString, int pLength, bool pComp3)
        {
            int i;
            byte[] baReturn = new byte[pLength];
            for (i = 0; i < pLength; i++)
            {
                baReturn[i] = (byte)' ';
            }
            if (pComp3)
            {
                if (pString != "")
                {
                    // The comp3 path stores only the low 8 bits of each char and stops once index
                    // pLength-1 has been written.
                    for (i = 0; i < pString.Length; i++)
                    {
                        baReturn[i] = (byte)pString[i];
                        if (i >= (pLength - 1)) break;
                    }
                }
            }
            else
            {
                Encoding enc = Utils.GetEncoding();
                byte[] baWebControlsString = enc.GetBytes(pString);
                int iLen = Math.Min(baWebControlsString.Length, pLength);
                for (int j = 0; j < iLen; j++)
                {
                    baReturn[j] = baWebControlsString[j];
                }
            }
            return baReturn;
        }

        public static byte[] StringToBA(string pString)
        {
            return StringToBA(pString, false);
        }

        /// <summary>
        /// Unlike the fixed-length overload, this one does no padding: the array is exactly as long
        /// as the text, and a null string gives an empty array.
        /// </summary>
        public static byte[] StringToBA(string pString, bool pComp3)
        {
            if (pString == null)
                pString = string.Empty;
            if (pComp3)
            {
                byte[] baReturn = new byte[pString.Length];
                for (int i = 0; i < pString.Length; i++)
                {
                    baReturn[i] = (byte)pString[i];
                }
                return baReturn;
            }
            else
            {
                Encoding enc = Utils.GetEncoding();
                return enc.GetBytes(pString);
            }
        }
        
		/// <summary>
		/// Skips zero bytes anywhere in the array instead of stopping at them, and maps each byte
		/// to the char with the same code. For example, {65,0,66} gives "AB".
		/// </summary>
		public static string BAToComp3(byte[] pByteArray)
		{
			string converted = "";
			for (int i=0; i<pByteArray.Length; i++)
			{
                if (pByteArray[i] != 0)
				    converted += ((char)pByteArray[i]).ToString();
			}
			return converted;
		}
		
        /// <summary>Converte array di byte in stringa: taglio alla prima occorrenza di byte 0
        ///          in cui poi elimina trailing blank.
        ///          Sembra che oltre ai trailing blank elimini anche altri caratteri come mostrano diversi crediti su
        ///          metodi equivalenti. 
        ///          Questo metodo, invocato con solo array di byte, è usato anche ad es. per comporre campi strutturati
        ///          per cui forse non e' adatto, ma almeno sul substring di 1k ha provocato casi errati: quindi si è
        ///          introdotto (nel 2008) parametro opzionale </summary>
        /// <param name="pEndTrimming">pEndTrimming[0] false evita eliminazione </param>
        public static string BAToString(byte[] pByteArray, params Boolean[] pEndTrimming)
		{
            // personale: taglia alla prima occorrenza di zero
            int tw,
                impl = pByteArray.Length;
            // impl ends up as the index of the first zero byte, or the full length if there is
            // none. For example, {65,66,0,67} decodes only "AB".
            for (tw = 0; tw < pByteArray.Length; tw++)
            {
                if (pByteArray[tw] == 0)
                {
                    impl = tw;
                    break;
                }
            }

			Encoding enc = Utils.GetEncoding();
			
			string returnString = enc.GetString(pByteArray, 0, impl);

            // Trailing spaces are trimmed by default. Passing false as the first extra argument
            // keeps them. Only the space character is trimmed, not tabs or other whitespace.
            if (pEndTrimming.Length > 0)
            {
                if (pEndTrimming[0] == true)
                    returnString = returnString.TrimEnd(new Char[1] { ' ' });
            }
            else
                returnString = returnString.TrimEnd(new Char[1] { ' ' });
				
			return returnString;
		}

		/// <summary>
		/// Keeps zero bytes and maps each byte straight to the char with the same code, without
		/// GetEncoding. Bytes 0x80–0x9F therefore come out differently than they do from
		/// BAToString.
		/// </summary>
		public static string BAToStringRaw(byte[] pByteArray)
		{
			string converted = "";
			for (int i=0; i<pByteArray.Length; i++)
			{
				converted += ((char)pByteArray[i]).ToString();
			}
			return converted;
		}
		public static string BAToStringRaw(byte[] pByteArray, int dim)
		{
			string converted = "";
			int mydim = dim;
			// dim is clamped to the array length. A negative dim gives an empty string.
			if (dim > pByteArray.Length)
			{
				mydim = pByteArray.Length;
			}
			for (int i=0; i<mydim; i++)
			{
				converted += ((char)pByteArray[i]).ToString();
			}
			return converted;
		}

        public static int BAToInt(byte[] pByteArray)
		{
			return BAToInt(pByteArray,false);
		}
		
		/// <summary>
		/// Without conversion, each byte is appended as its decimal number: {1,2} becomes "12",
		/// giving 12. With conversion, each byte becomes the char of that code: {49,50} becomes
		/// "12", also 12. Any parse failure, including an empty array, returns -1, so a real -1
		/// can't be told apart from an error.
		/// </summary>
		public static int BAToInt(byte[] pByteArray, bool pConversion)
		{
			try
			{
				string strTmp="";
				for (int i=0; i<pByteArray.Length; i++)
				{
					if(pConversion)
						strTmp+=(char)int.Parse(pByteArray[i].ToString());
					else
						strTmp+=pByteArray[i];
				}
				return int.Parse(strTmp);
			}
			catch(Exception)
			{
				return -1;
			}
		}

		/// <summary>
		/// Produces right-aligned ASCII digits padded with '0'. For example, 42 with length 5 gives
		/// "00042", and -7 with length 3 gives "0-7". pLength must be at least the length of the
		/// number's text, otherwise j goes below zero and the write throws
		/// IndexOutOfRangeException.
		/// </summary>
		public static byte[] IntToBA(int pNumber, int pLength)
		{
			char[] strChar = pNumber.ToString().ToCharArray();
			byte[] outValue = new byte[pLength];
			for (int i=0; i<pLength; i++)  
			{
				outValue[i]=Convert.ToByte('0');
			}
			int j=pLength-1;
			for (int i=strChar.Length-1; i>=0; i--)
			{				
				outValue[j--] = Convert.ToByte(strChar[i]);
			}
			return outValue;
		}

		/// <summary>
		/// Rewinds to the start whatever the current position is, so the stream must be seekable
		/// and report Length. The data is read with a single Read call. Any failure reaches callers
		/// as a plain Exception that carries only the message.
		/// </summary>
		public static byte[] StreamToByteArr(Stream pStream)
		{
			byte[] readBuffer = new byte[pStream.Length];
			try
			{
				pStream.Seek(0, SeekOrigin.Begin);
				pStream.Read(readBuffer, 0, Convert.ToInt32(pStream.Length));
				return readBuffer;
			}
			catch(Exception e)
			{
				throw new Exception(e.Message);
			}
		}
		/// <summary>
		/// Copies pNumPos bytes starting at pIndexFrom. A range past the end of the source throws
		/// IndexOutOfRangeException.
		/// </summary>
		public static byte[] BASub(byte[] pByteArray, int pIndexFrom, int pNumPos)
		{
			byte[] bArray=new byte[pNumPos];
			for( int i=0; i<pNumPos; i++)
			{
				bArray[i]=pByteArray[pIndexFrom+i];
			}
			return bArray;
		}

		/// <summary>
		/// Crea un array di byte concatenando il secondo array in coda al primo
		/// </summary>
		public static byte[] BAConcat(byte[] pBADest, byte[] pBASource)
		{
			// A null destination counts as empty, but a null source throws.
			if (pBADest == null)
				pBADest = new byte[0]; 

			byte[] bArray= new byte[pBADest.Length+pBASource.Length];
			pBADest.CopyTo(bArray,0);
			pBASource.CopyTo(bArray,pBADest.Length);
			return bArray;
		}

		/// <summary>
		/// Overwrites rather than inserts: the replacement covers as many characters as it has. For
		/// example, "ABCDEF", "xy", 2 gives "ABxyEF". When the replacement would run past the end,
		/// Substring throws and the source comes back unchanged, as with "ABC", "xyz", 1.
		/// </summary>
		public static string StringReplaceFromXthChar(string pSourceString, string pReplacingString, int pStartPosition)
		{
			string Astr = "";
			string Bstr = "";
			string Cstr = "";
			try
			{
				Astr = pSourceString.Substring(0, pStartPosition);
				Cstr = pSourceString.Substring(pStartPosition + pReplacingString.Length);
				Bstr = Astr + pReplacingString + Cstr;
			}
			catch
			{
				Bstr = pSourceString; //lo restituisce invariato
			}
			return Bstr;
		}

	
		/// <summary>
		///Per stabilire se un file layout è stato convertito ad xml
		/// </summary>
		public static bool IsXmlLayout(string pFormatName)
		{
            // The checks run in order and all compare case-sensitively, so a name such as
            // "LAY.XML" matches none of the suffix tests.
            if (_convertedLayouts.Contains(pFormatName))
                return true;
			if(pFormatName.EndsWith(".fo.xml"))
			{
                FileInfo fI = new FileInfo(pFormatName);
                string sTmp = fI.Name;
				_convertedLayouts.Add(sTmp.Substring(0, sTmp.Length - 4));
				return true;
			}
			if(pFormatName.EndsWith(".xml"))
				return true;
			if(pFormatName.StartsWith("xml"))
				return true;
			if(pFormatName.Equals("prova1.fo"))
				return true;
			if(pFormatName.Equals("prova2.fo"))
				return true;
			// Names starting with "tssges", other than the two listed, count as XML only when a
			// file with the same stem exists under x:\formxml. Such a name must contain a dot,
			// otherwise Substring(0, -1) throws.
			if (pFormatName.StartsWith("tssges"))		//== TSSGEST.fo in origine, rivisto per compatibilità
			{
				if (!pFormatName.Equals("tssgest.fo") && !pFormatName.Equals("tssgestw.fo"))
				{
					int k = pFormatName.IndexOf(".");
					string myFormatXML = pFormatName.Substring(0, k);
					string xmlName = @"x:\formxml\" + myFormatXML + ".xml";
                    if (File.Exists(xmlName))
                    {
                        return true;
                    }
				}
				return false;
			}
			return false;
		}

		/// <summary>
		///Determina se si tratta di un file immagine
		/// </summary>
		public static bool IsImage(string pName)
		{
			// The extension checks are case-sensitive, so ".JPG" returns false.
			if(pName.EndsWith(".ico"))
				return true;
			if(pName.EndsWith(".bmp"))
				return true;
			if(pName.EndsWith(".jpg"))
				return true;
			if(pName.EndsWith(".gif"))
				return true;
			return false;
		}

		/// <summary>
		///Determina se la share di SAMBA è valida
		/// </summary>
		/// <param name="pPathShareSamba">Stringa contenente il path immesso dall'utente</param>
		public static bool TestShareSamba(string pPathShareSamba, int pTipo)
		{
			string msg = string.Empty;
			// A path that is empty or only whitespace counts as missing. The error dialog appears
			// only when pTipo is 1; any other value returns false silently. A null path throws
			// from Trim.
			if (pPathShareSamba.Trim().Equals(string.Empty))
			{
				if (pTipo == 1)
				{
					msg = "Non e' possibile attivare la funzione richiesta perche' non e' definita ";
					msg+= "la condivisione Samba con il server Unix.\n\n";
					msg+= "Per definire la condivisione Samba dal pannello di connessione al sistema ";
					msg+= "del Client Grafico premere il pulsante Opzioni e successivamente il ";
					msg+= "pulsante Seleziona.";
					MessageBox.Show(msg, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				return false;
			}
			return true;
		}

        /// <summary>
        ///Determina il parent process rispetto al processo corrente
        /// </summary>
        public static Process FindParentProcess()
        {
            return FindParentProcess(Process.GetCurrentProcess().Id);
        }

		/// <summary>
		///Determina il parent process rispetto al Processo ID passato come parametro
		/// </summary>
		public static Process FindParentProcess(int pId)
		{
			int     Hand;
			Utils.ProcessEntry32 pe;

			// Flag 2 requests a snapshot of the process list from Toolhelp, and process id 0
			// selects the current process.
			Hand = CreateToolhelp32Snapshot(0x00000002, 0);
			try
			{
				pe = new Utils.ProcessEntry32();
				// The structure size must be set before enumeration, because the API checks it.
				pe.dwSize = 296;

				int pid = pId;
				// The loop ends when Process32Next returns 0, meaning there are no more entries.
				// If pId is never seen, the method falls through and returns null.
				while(Process32Next(Hand, ref pe) != 0)
				{
					 string strFromBytes2 = pe.szExeFile.ToString();
					if(pid == pe.th32ProcessID)
						return Process.GetProcessById((Convert.ToInt32(pe.th32ParentProcessID)));
				}
			}
			catch (Exception exp)
			{
                // Any failure, including GetProcessById throwing because the parent has already
                // exited, is rethrown with the method, the exception type and the message. The
                // finally block closes the handle even when the loop returns early.
                throw new Exception(MethodInfo.GetCurrentMethod().ToString() + " failed! [Type:" + exp.GetType().ToString() + ", Msg:" + exp.Message + "]");
			}
			finally
			{
				// release the handle returned from TlHelp32.CreateToolhelp32Snapshot
				CloseHandle(Hand);
			}

			return null;
		}

		/// <summary>
		/// Determina se la stringa passata come parametro è la flag di fine chiamata innestata
		/// </summary>
		public static bool TestSioEndCall(byte pFirstByte)
		{
			// Only the single byte value 0xFB counts as the end marker.
			if( pFirstByte == 0xFB )
				return true;
			return false;
		}

		/// <summary>
		/// Determina se la stringa passata come parametro è la flag di fine chiamata innestata
		/// </summary>
		public static int TestSioEndCall(Array pParametri)
		{
			// Inspects only the first byte of the last element. Every element must be a byte[] and
			// the last one must be non-empty, so an empty array throws. The result is 1 or 0
			// rather than a bool.
			byte[]	byArray=(byte[])pParametri.GetValue(pParametri.Length -1);
			if(TestSioEndCall(byArray[0]))
				return 1;
			return 0;
		}

        /// <summary>
        ///Fai una stima per rilevare se un controllo è un campo di annotazione
        /// </summary>
        public static bool IsCampoAnnotazione(Control pCampo)
        {
            // Subclasses of TextBox also pass, and the "ca_" prefix test is case-sensitive.
            if (pCampo != null && pCampo is TextBox && pCampo.Name.StartsWith("ca_"))
                return true;
            return false;
        }

		/// <summary>
		///Sostituisce nel file xml i caratteri speciali &, < e > al suo interno in &amp; &lt; &gt;
		/// </summary>
		public static void ReplaceSpecialChars(string pFilePath, int pLineNumber, int pLinePos)
		{
            if (_ht.Count == 0)
            {
                _ht.Add("&", "&amp;");
                _ht.Add("<", "&lt;");
                _ht.Add(">", "&gt;");
                _ht.Add("°", "&deg;");
            }
			StreamReader pStreamReader;
			string str;
			string pDirFName = Path.GetDirectoryName(pFilePath);
			// Temp.xml sits in the same folder and is overwritten on every call. The original file
			// is then rebuilt from this copy.
			string pCopyQ = System.IO.Path.Combine(pDirFName, "Temp.xml");
			//creo una copia del file in Temp.xml, tale copia viene effettuata per evitare il lock del file da parte dello stream 
			try
			{
				System.IO.File.Copy(pFilePath, pCopyQ, true);
			}
			catch(Exception e)
			{
				throw new Exception("",e);
			}
			// Opening the writer truncates the original file. pLineNumber is 1-based, so the lines
			// before it are copied through unchanged.
			StreamWriter sWriter = new StreamWriter(pFilePath);
			sWriter.AutoFlush = true;
			pStreamReader = new StreamReader(pCopyQ);
			//inizio la sostituzione
			long lineaAttuale = 0;
            while (lineaAttuale < (pLineNumber - 1))
            {
                str = pStreamReader.ReadLine();
                sWriter.WriteLine(str);
                lineaAttuale++;
            }
			//sono arrivato alla linea  dove ho errore: leggo la linea
			try
			{
			str = pStreamReader.ReadLine();
			//individuo gli indici di  '<' e '>'
			int indiceApertura_delimtag = str.IndexOf('<');
			int indiceChiusura_delimtag = str.IndexOf('>');
			int lung_delimtag = indiceChiusura_delimtag-indiceApertura_delimtag+1;
			str.Substring(indiceApertura_delimtag, lung_delimtag);
			string tagApertura = str.Substring(0,indiceChiusura_delimtag+1);
			string tagChiusura = str.Substring(str.Length-lung_delimtag-1);
			string contenuto = str.Substring(indiceChiusura_delimtag+1);
			contenuto = contenuto.Substring(0, contenuto.Length-lung_delimtag-1);
			string carattere;
			string contenutoFinale = string.Empty;
			for (int i = 0; i < contenuto.Length; i++)
			{
                carattere = contenuto.Substring(i, 1);
                // Each character is looked up on its own, so only the single characters in _ht are
                // replaced.
                if (_ht[carattere] != null)
                {
                    contenutoFinale += _ht[carattere].ToString();
                }
                else
                {
                    contenutoFinale += carattere;
                }
			}
			str = tagApertura + contenutoFinale + tagChiusura;
			sWriter.WriteLine(str);
			}
			catch
			{
				// On any failure, both streams are closed and the original file is restored from
				// Temp.xml before the exception is rethrown.
				pStreamReader.Close();
				sWriter.Close();
				System.IO.File.Copy(pCopyQ, pFilePath, true);
				throw;
			}
			// The rest of the copy is written in one piece, and WriteLine adds a line terminator
			// at the end.
			str = pStreamReader.ReadToEnd();
			sWriter.WriteLine(str);
			pStreamReader.Close();
			pStreamReader = null;
			sWriter.Flush();
			sWriter.Close();
			sWriter = null;
		}

        public static Encoding GetEncoding()
        {
			// Code page 1252 is the single-byte Windows Latin code page, so each character maps to
			// one byte in the conversions above.
			return Encoding.GetEncoding(1252);
        }

        public static void AttivaLineaComando(string pApplicativo, string pProgramma, string pParametri, string pDescrProgramma)
        {
			string  toolLaunch;
			string	toolParam="";
			string	str = "";
			string	dimStr="";
            string iloginPrologo = Environment.GetEnvironmentVariable("WK_LINEA_COMANDO");
            string paramCommandLine = Environment.GetEnvironmentVariable("DOCUM_BPOINTDS");
			string toolLaunch2;
			string param;
			int index;
			string sTmp=string.Empty;
			int K=0;
			string[] sPulisci;

			// For these two framework codes, DOCUM_BPOINTDS holds '&'-separated fields. Fields 0
			// to 5 go into the arguments in the order shown, and field 6 is the program to start,
			// so at least seven fields are needed. The growing argument string is logged after
			// each step. A missing variable makes Split throw.
			if(SIOParameter.Framework.Equals("8884") || SIOParameter.Framework.Equals("8893"))
			{
				sPulisci=paramCommandLine.Split('&');
				if (SIOParameter.Framework.Equals("8884"))
				{
					toolParam+="BPOINT";
				}
				else
				{
					toolParam+="BPSTUDIO";
				}
				toolParam += " ";
				SIOLog.WriteMessage(toolParam);
				toolParam += sPulisci[K];
				toolParam += " ";
				SIOLog.WriteMessage(toolParam);
				toolParam += SIOParameter.ClientOperatore;
				toolParam += " ";
				SIOLog.WriteMessage(toolParam);
				toolParam += "\"\"";
				toolParam += " ";
				SIOLog.WriteMessage(toolParam);
				toolParam += "\"";
				toolParam += SIOParameter.ClientTrademark;
				toolParam += "\"";
				toolParam += " ";
				SIOLog.WriteMessage(toolParam);
				toolParam += sPulisci[++K];
				toolParam += " ";
				SIOLog.WriteMessage(toolParam);
				toolParam += sPulisci[++K];
				toolParam += " ";
				SIOLog.WriteMessage(toolParam);
				toolParam += sPulisci[++K];
				toolParam += " ";
				SIOLog.WriteMessage(toolParam);
				toolParam += "\"";
				toolParam += sPulisci[++K];
				toolParam += "\"";
				toolParam += " ";
				SIOLog.WriteMessage(toolParam);
				toolParam += "\"";
				toolParam += sPulisci[++K];
				toolParam += "\"";
				toolParam += " ";
				SIOLog.WriteMessage(toolParam);
				toolParam += pApplicativo;
				toolParam += " ";
				SIOLog.WriteMessage(toolParam);
				toolParam += pProgramma;
				toolParam += " ";
				SIOLog.WriteMessage(toolParam);
				toolParam += pParametri;
				SIOLog.WriteMessage(toolParam);
				Process.Start(sPulisci[++K], toolParam);
				SIOLog.WriteMessage("Lancio "+sPulisci[K]);
				return ;
			}
			else
			{
				#region Controllo lunghezza
				// On the other path, the fixed-width record requires the application to be at most
				// 6 characters, the program at most 8 and the parameters at most 48; longer values
				// throw, and shorter ones are padded with spaces. For example, "AB" becomes "AB
				// ". The description is cut or padded to 50 characters.
				int len = 6;
				int lenPR = 8;
				int lenEN =48;
				int lenDESC = 50;
				int lenCONF = 60;
				
				if (pApplicativo.Length > len)
				{
					throw new Exception("Attenzione lunghezza parametro pApplicativo superiore a " + len + " caratteri: " + pApplicativo);
				}
				else if (pApplicativo.Length < len)
				{
					dimStr = new string(' ', len - pApplicativo.Length);
					pApplicativo = pApplicativo + dimStr;
				}

				if (pProgramma.Length > lenPR)
				{
					throw new Exception("Attenzione lunghezza parametro pProgramma superiore a " + lenPR + " caratteri: " + pProgramma);
				}
				else if (pProgramma.Length < lenPR)
				{
					dimStr = new string(' ', lenPR - pProgramma.Length);
					pProgramma = pProgramma + dimStr;
				}

				if (pParametri.Length > lenEN)
				{
					throw new Exception("Attenzione lunghezza parametro pParametri superiore a " + lenEN + " caratteri: " + pParametri);
				}
				else if (pParametri.Length < lenEN)
				{
					dimStr = new string(' ', lenEN - pParametri.Length);
					pParametri = pParametri + dimStr;
				}

				if (pDescrProgramma.Length > lenDESC)
				{
					pDescrProgramma = pDescrProgramma.Substring(0, lenDESC);
				}
				else if (pDescrProgramma.Length < lenDESC)
				{
					dimStr = new string(' ', lenDESC - pDescrProgramma.Length);
					pDescrProgramma = pDescrProgramma + dimStr;
				}
				#endregion Controllo lunghezza

				if(SIOParameter.Framework.Equals("8880"))
					str = "sispac         ";
				else
					str = "sispac         ";

				// An empty trademark still takes one position, as a single space.
				if (SIOParameter.ClientTrademark.Equals(string.Empty))
				{
					str += " ";
				}
				else
				{
					str += SIOParameter.ClientTrademark;
				}

				int lenroter=6;
				string infoPR;
				infoPR=SIOParameter.ClientOperatore;
				// The operator and the configuration path are padded to 6 and 60 characters, but
				// longer values are appended in full and not cut.
				if (infoPR.Length < lenroter)
				{
					dimStr = new string(' ', lenroter - infoPR.Length);
					infoPR=infoPR+dimStr;
				}

				str+= infoPR;

				string infoConf;
					infoConf= SIOParameter.ClientPathConfigurazione;
				if (infoConf.Length < lenCONF)
				{
					dimStr = new string(' ', lenCONF - infoConf.Length);
					infoConf = infoConf+dimStr;
				}

	//		1)STITOOL 		?? 		    	Mnemonico Tool
	//		2)STIUFF    		8 Byte	Mnemonico Ufficio
	//		3)STIOPE    		7 Byte        	Operatore
	//		4)STIENT    		48 Byte		Parametri
	//		5)STIENE    		50 Byte		Descrizione del Programma
	//		6)STIMPATH2 	60 Byte 	Path	
	//		SE USO POS BATCH 
	//		7)Sitopt(1):10 ; se uso interpreter variabili tmp della batch
	//		8)Sitopt(2):3  

				str += pApplicativo;
				str += pProgramma;
				str += pParametri;
				str += pDescrProgramma;
				str += infoConf;		//Manca in alcuni applicativi (documento di protocollo?)
				// The whole record becomes one quoted -wklc: argument appended to the
				// WK_LINEA_COMANDO value, and the launch below parses this combined string.
				iloginPrologo = iloginPrologo + " \"-wklc:" + str + "\"";

				toolLaunch = "soldebex.exe";
				toolLaunch2 = iloginPrologo;
				// Launches only when soldebex.exe appears after position 0. The path is taken from
				// the second character through the end of the name, and the arguments are taken
				// from two characters after it.
				if (toolLaunch2.IndexOf(toolLaunch) > 0)
				{
					index = toolLaunch2.IndexOf(toolLaunch);
					param = toolLaunch2.Substring(1,index+ (toolLaunch.Length -1));
					sTmp=toolLaunch2.Substring(index+toolLaunch.Length+2);
					Process.Start(param,sTmp); // se esiste già un istanza viene chiusa dopo avviso all'operatore => no timer
				}
			}
        }

		/// <summary>Metodo di trasferimento da finestra WinImage a formato testo </summary>
		/// <param name="pWinImage"> finestra da trattare </param>
		/// <param name="pOutputFile"> path output</param>
        public static void DumpVideoImage(WinImage pWinImage, string pOutputFile)
        {
            string content = string.Empty;
            int ascode = 0, iLin = 0;
            char myChar;
            // Walks the screen row by row over WinImage's size, ending each row with CRLF.
            while (iLin < pWinImage.WinImageSize.Height)
            {
                for (int iCol = 0; iCol < pWinImage.WinImageSize.Width; iCol++)
                {
                    myChar = (char)pWinImage.GetCharAt(iLin, iCol);
                    ascode = pWinImage.GetAttributeAt(iLin, iCol); 
                    // Cells whose attribute is 64 are drawn as line characters: the listed letters
                    // become '+', '-' or '|'. Any other character with that attribute is dropped,
                    // which shifts the rest of the row left.
                    if (ascode == 64)
                    {
                        switch (myChar)
                        {
                            case 'A':
                            case 'B':
                            case 'C':
                            case 'D':
                            case 'G':
                            case 'K':
                                {
                                    content += "+";        
                                    break;
                                }
                            case 'F':
                            case 'I':
                            case 'J':
                                {
                                    content += "-";
                                    break;
                                }
                            case 'E':
                            case 'H':
                                {
                                    content += "|";
                                    break;
                                }
                        }
                    }
                    else
                        content += myChar;
                }
                content += "\r\n";
                iLin++;
            }
            // NUL characters become spaces so the text file stays readable.
            content = content.Replace('\x00', ' ');
            string sLinea = new string('_', 80);
            // AppendText creates the file if needed and adds to it, so successive dumps are
            // separated by 80 underscores and a blank line.
            StreamWriter sf = File.AppendText(pOutputFile);
            sf.Write(content);
            sf.WriteLine(sLinea);
            sf.WriteLine("");
            sf.Close();
            sf.Dispose();
        }

        public static string WriteSoldeBexParameter(Int32 pCommandCode,
                                                   string pCommandName,
                                                   [MarshalAs(UnmanagedType.SafeArray)] Array pParametri,
                                                   string pLogHeader)
        {
			int    i, j;
			string  strParam = "";
			string  dimStr="";
			int MaxLenParam = 40;
			int LenStampaParam;
			StringWriter SoldeBexParameterBuf = new StringWriter();

			SoldeBexParameterBuf.WriteLine();
			SoldeBexParameterBuf.WriteLine(pLogHeader + " *********************************************************");
			SoldeBexParameterBuf.WriteLine("Chiamata SoldeBex: " + pCommandCode + ": (" + pCommandName + ") *********************************************");

			// Each parameter produces one line: the index as two digits, the byte length as at
			// least five digits, the text of up to 40 bytes between > and < padded to the byte
			// length, padding up to 40, then up to 15 byte values as three-digit decimals. For
			// example, element 0 = {65,66,0} gives "(00)(l:00003) >AB <", then 37 spaces, then
			// "065 066 000".
			for(i=0; i<pParametri.Length; i++)
			{
                SoldeBexParameterBuf.Write("({0,2:00})", i);
                SoldeBexParameterBuf.Write("(l:{0,3:00000})", ((byte[])pParametri.GetValue(i)).Length);

                // BAToString stops at the first zero byte and trims spaces, so strParam can be
                // shorter than the byte length. dimStr restores the width so the columns line up.
                if (((byte[])pParametri.GetValue(i)).Length > MaxLenParam)
                    strParam = Utils.BAToString(Utils.BASub((byte[])pParametri.GetValue(i), 0, MaxLenParam));
                else
                    strParam = Utils.BAToString((byte[])pParametri.GetValue(i));

                LenStampaParam = ((byte[])pParametri.GetValue(i)).Length;
                LenStampaParam = Math.Min(LenStampaParam, MaxLenParam);
                if (strParam.Length < LenStampaParam)
                    dimStr = new string(' ', LenStampaParam - strParam.Length);
                else
                    dimStr = string.Empty;
                SoldeBexParameterBuf.Write(" >" + strParam + dimStr + "<  ");

                dimStr = new string(' ', MaxLenParam - LenStampaParam);
				SoldeBexParameterBuf.Write(dimStr);

				for (j=0; j < 15; j++)
				{
                    if (j >= ((byte[])pParametri.GetValue(i)).Length)
						break;
                    SoldeBexParameterBuf.Write("{0,3:000} ", ((byte[])pParametri.GetValue(i))[j]);
				}
				SoldeBexParameterBuf.WriteLine(" ");
			}
			SoldeBexParameterBuf.Flush();

			return SoldeBexParameterBuf.ToString();
		}

	}
}
