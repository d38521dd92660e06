using System;
using System.IO;
using System.Windows.Forms;

using VALLAREX.SIO.Client.Libraries.Utilities;
using VALLAREX.Windows.Forms;

namespace VALLAREX.SIO.Client.Libraries.Log
{
	/// <summary>Contiene i metodi di scrittura del logfile</summary>
	public class SIOLog
	{
		private const string DEFAULT_LOGFILE_NAME = "wkisio.log";
		private static LogViewer _formLog;
		private static StreamWriter _sioLogWriter;
		private static StreamReader _sioLogReader;
		private static string[] _logPreviousFileNames;
		private static string _logFileName = String.Empty;

		public static double bandwithOpen = 0;
		public static double bandwithClose = 0;
		public static double bandwithDisplay = 0;
		public static double bandwithAccept = 0;
		public static double bandwithFieldDisplay = 0;
		public static double bandwithModifyFormat = 0;
		public static double bandwithReadScreen = 0;
		public static double bandwithWriteScreen = 0;
		public static double bandwithOthers = 0;
		public static double callsModifyFormat = 0;

		public static long callBefore;
		public static long callAfter;
		public static long paintBefore;
		public static long paintAfter;
		public static long paintSumTime;
		public static long callSumTime;

		public static long memoryActualAllocated;
		public static long memoryLastAllocated;
		public static long memoryInitialAllocated;

		/// <summary>Inizializza la classe e apre il logfile in scrittura</summary>
		public static void Initialize()
		{
			_formLog = new LogViewer();
			paintSumTime = 0;
			callSumTime = 0;
			memoryActualAllocated = 0;
			memoryLastAllocated = 0;
			// Forcing a full collection first makes the baseline reflect live memory only; it is
			// the denominator of the initial growth percentage.
			memoryInitialAllocated = GC.GetTotalMemory(true);

			string logPath = Path.Combine(SIOParameter.GetWsiotempPath(), "log");
			//cancello i precedenti log
			if (Directory.Exists(logPath)) _logPreviousFileNames = Directory.GetFiles(logPath, Path.GetFileNameWithoutExtension(DEFAULT_LOGFILE_NAME) + "*" + Path.GetExtension(DEFAULT_LOGFILE_NAME));
			else _logPreviousFileNames = Directory.GetFiles(Path.GetDirectoryName(Application.ExecutablePath), Path.GetFileNameWithoutExtension(DEFAULT_LOGFILE_NAME) + "*" + Path.GetExtension(DEFAULT_LOGFILE_NAME));
			// Files that cannot be deleted, for example ones still open in another instance, are
			// skipped silently so startup continues.
			foreach (string previousLog in _logPreviousFileNames)
			{
				try
				{
					File.Delete(previousLog);
				}
				catch
				{ }
			}

			if (SIOParameter.ScriviLog)
			{
				// A random number plus the current millisecond are appended to the name so that
				// concurrent instances are unlikely to open the same file.
				if (Directory.Exists(logPath)) _logFileName = Path.Combine(logPath, Path.GetFileNameWithoutExtension(DEFAULT_LOGFILE_NAME) + "_" + new Random().Next().ToString() + DateTime.Now.Millisecond + Path.GetExtension(DEFAULT_LOGFILE_NAME));
				else _logFileName = Path.GetDirectoryName(Application.ExecutablePath) + "\\" + Path.GetFileNameWithoutExtension(DEFAULT_LOGFILE_NAME) + "_" + new Random().Next().ToString() + DateTime.Now.Millisecond + Path.GetExtension(DEFAULT_LOGFILE_NAME);
				// Created only when logging is enabled; methods that check only ScriviLog assume
				// this writer exists.
				_sioLogWriter = File.CreateText(_logFileName);
			}
		}

		/// <summary>Effettua alcune operazioni di terminazione per la classe</summary>
		public static void Terminate()
		{
			if (SIOParameter.ScriviLog)
			{
				// At shutdown the log file is deleted after closing, so it exists only while the
				// client runs.
				_sioLogWriter.Flush();
				_sioLogWriter.Close();
				File.Delete(_logFileName);
			}
		}

		/// <summary>Mostra i dati presenti nel logfile su una finestra di dialogo</summary>
		public static void ShowLog()
		{
			_formLog.editFind.Font = SIOParameter.ActualRenderingFont;
			_formLog.editLog.Font = SIOParameter.ActualRenderingFont;
			_formLog.Text = "Analisi log: \"" + _logFileName + "\"";
			// Reading the content closes and reopens the writer, so ShowLog also requires logging
			// to be enabled.
			_formLog.editLog.Text = GetLogContent();
			_formLog.ShowDialog();
		}

		/// <summary>Scrive nel logfile i parametri passati alla funzione SoldeBex</summary>
		/// <param name="pCommandCode">Il codice della funzione associato a SoldeBex</param>
		/// <param name="pCommandName">Il nome della funzione associato a SoldeBex</param>
		/// <param name="pParametri">La matrice dei parametri nella sequenza in cui sono passati a SoldeBex</param>
		/// <param name="pLogHeader">Un'intestazione da inserire all'inizio del log</param>
		public static void WriteSoldeBexParameter(int pCommandCode, string pCommandName, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.SafeArray)] Array pParametri, string pLogHeader)
		{
			if (SIOParameter.ScriviLog)
			{
				int i, j;
				string stringa;
				
				_sioLogWriter.WriteLine("");
				_sioLogWriter.WriteLine(pLogHeader + " *********************************************************");
				_sioLogWriter.WriteLine("Chiamata SoldeBex: " + pCommandCode + ": (" + pCommandName + ") *********************************************");
				for (i = 0; i < pParametri.Length; i++)
				{
					_sioLogWriter.Write("({0,2:00})", i);
					// Every parameter is assumed to be a byte array; any other element type makes
					// the cast throw.
					_sioLogWriter.Write("(l:{0,3:00000})", ((byte[])pParametri.GetValue(i)).Length);
					// Parameters longer than 15 bytes are shown as only their first 10 bytes, so
					// the text column stays within the 15-character field.
					if (((byte[])pParametri.GetValue(i)).Length > 15) stringa = Utils.BAToString(Utils.BASub((byte[])pParametri.GetValue(i), 0, 10));
					else stringa = Utils.BAToString((byte[])pParametri.GetValue(i));
					_sioLogWriter.Write(" >{0,15}<  ", stringa);
					// Prints at most the first 15 byte values as three-digit decimals, stopping
					// early for shorter parameters.
					for (j = 0; j < 15; j++)
					{
						if (j >= ((byte[])pParametri.GetValue(i)).Length) break;
						_sioLogWriter.Write("{0,3:000} ", ((byte[])pParametri.GetValue(i))[j]);
					}
					_sioLogWriter.WriteLine();
				}
				_sioLogWriter.Flush();
			}
		}

		/// <summary>Scrive nel logfile le date passate a una funzione</summary>
		/// <param name="pMessage">Il messaggio che precede l'elenco delle date</param>
		/// <param name="pDateBefore">La data iniziale dell'intervallo di tempo trascorso</param>
		/// <param name="pDateAfter">La data finale dell'intervallo di tempo trascorso</param>
		public static void WriteElapsedTime(string pMessage, DateTime pDateBefore, DateTime pDateAfter)
		{
			if (SIOParameter.ScriviLog)
			{
				TimeSpan _elapsedTime;
				_elapsedTime = pDateAfter - pDateBefore;
				_sioLogWriter.WriteLine(pMessage + _elapsedTime.ToString() + " **********************************");
				_sioLogWriter.Flush();
			}
		}

		/// <summary>Scrive nel logfile i tempi passati a una funzione</summary>
		/// <param name="pMessage">Il messaggio che precede l'elenco dei tempi</param>
		/// <param name="pDateBefore">Il tempo iniziale dell'intervallo di tempo trascorso</param>
		/// <param name="pDateAfter">Il tempo finale dell'intervallo di tempo trascorso</param>
		public static void WriteElapsedTime(string pMessage, long pDateBefore, long pDateAfter)
		{
			if (SIOParameter.ScriviLog)
			{
				long _elapsedTimeLong;
				// The difference is in whatever unit the caller's counters use; no conversion is
				// applied.
				_elapsedTimeLong = pDateAfter - pDateBefore;
				_sioLogWriter.WriteLine(pMessage + _elapsedTimeLong.ToString() + " **********************************");
				_sioLogWriter.Flush();
			}
		}

		/// <summary>Scrive un messaggio di log nel logfile</summary>
		/// <param name="pMessage">Il messaggio da scrivere</param>
		public static void WriteMessage(string pMessage)
		{
			// Unlike the other writers, this one also tolerates a missing file and can be called
			// before Initialize.
			if (SIOParameter.ScriviLog && _sioLogWriter != null)
			{
				_sioLogWriter.WriteLine(pMessage);
				_sioLogWriter.Flush();
			}
		}

		/// <summary>Scrive un messaggio di log della categoria data (la categoria precede il testo)</summary>
		public static void WriteMessage(string pMessage, SIOLogType pType)
		{
			WriteMessage("[" + pType + "] " + pMessage);
		}

		/// <summary>Aggiorna i valori della memoria allocata</summary>
		/// <param name="pMemoryActualAllocated">Il valore attuale della memoria allocata</param>
		public static void UpdateMemoryAllocated(long pMemoryActualAllocated)
		{
			if (SIOParameter.ScriviLog)
			{
				// Keeps the previous value so WriteMemoryAllocated can report growth since the
				// last update.
				memoryLastAllocated = memoryActualAllocated;
				memoryActualAllocated = pMemoryActualAllocated;
			}
		}

		/// <summary>Scrive nel logfile i valori della memoria allocata</summary>
		public static void WriteMemoryAllocated()
		{
			if (SIOParameter.ScriviLog)
			{
				_sioLogWriter.WriteLine("Memoria allocata: " + memoryActualAllocated);
				// Percent growth relative to the memory measured at Initialize; e.g. initial
				// 1,000,000 and actual 1,250,000 give 25%. Float division by zero yields Infinity
				// or NaN rather than throwing.
				_sioLogWriter.WriteLine("Incremento iniziale: " + (float)((float)(memoryActualAllocated - memoryInitialAllocated) / (float)memoryInitialAllocated) * 100 + "%");
				// memoryLastAllocated is zero until UpdateMemoryAllocated has run twice, so early
				// on this prints Infinity or NaN.
				_sioLogWriter.WriteLine("Incremento ultimo  : " + (float)((float)(memoryActualAllocated - memoryLastAllocated) / (float)memoryLastAllocated) * 100 + "%");
				
				_sioLogWriter.WriteLine("");
				_sioLogWriter.WriteLine("OPEN: " + bandwithOpen);
				_sioLogWriter.WriteLine("CLOSE: " + bandwithClose);
				_sioLogWriter.WriteLine("DISPLAY: " + bandwithDisplay);
				_sioLogWriter.WriteLine("FIELD: " + bandwithFieldDisplay);
				_sioLogWriter.WriteLine("MODIFY: " + bandwithModifyFormat + " (" + callsModifyFormat + ")");
				_sioLogWriter.WriteLine("ACCEPT: " + bandwithAccept);
				_sioLogWriter.WriteLine("READ: " + bandwithReadScreen);
				_sioLogWriter.WriteLine("WRITE: " + bandwithWriteScreen);
				// The OTHERS line subtracts every per-command total except DISPLAY from
				// bandwithOthers, so it is only meaningful if bandwithOthers holds a grand total;
				// CalculateBandwith adds to it only for SIO_WK_ALL, and DISPLAY is never
				// subtracted.
				_sioLogWriter.WriteLine("OTHERS: " + (bandwithOthers - bandwithOpen - bandwithClose - bandwithFieldDisplay - bandwithModifyFormat - bandwithAccept - bandwithReadScreen - bandwithWriteScreen));
			}
		}

		/// <summary>Ritorna il contenuto del logfile come stringa</summary>
		public static string GetLogContent()
		{
			// The writer must be closed before reading so the reader sees all written text; it is
			// then reopened in append mode, so _logFileName must be valid and logging must have
			// been enabled, otherwise _sioLogWriter is null here.
			_sioLogWriter.Close();
			_sioLogReader = File.OpenText(_logFileName);
			string _log = _sioLogReader.ReadToEnd();
			_sioLogReader.Close();
			_sioLogWriter = File.AppendText(_logFileName);
			return _log;
		}

		/// <summary>Calcola la banda trasmissiva calcolando i parametri passati a SoldeBex</summary>
		/// <param name="pParametri">La matrice dei parametri nella sequenza in cui sono passati a SoldeBex</param>
		/// <param name="pCommandCode">Il codice della funzione associato a SoldeBex</param>
		public static void CalculateBandwith([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.SafeArray)] Array pParametri, int pCommandCode)
		{
			// Accumulates only when a log file is open, i.e. logging was enabled at Initialize.
			if (_sioLogWriter != null)
			{
				long commandLenght = 0;
				for (int i = 0; i < pParametri.Length; i++)
				{
					// Counts elements of each parameter array, which for byte arrays is the number
					// of bytes sent; every element must itself be an Array or the cast throws.
					commandLenght += ((Array)pParametri.GetValue(i)).Length;
				}

				switch (pCommandCode)
				{
					case (int)SIOClientHelper.CommandCode.SIO_WK_OPEN:
						bandwithOpen += commandLenght;
						break;
					case (int)SIOClientHelper.CommandCode.SIO_WK_DISPLAY:
						bandwithDisplay += commandLenght;
						break;
					case (int)SIOClientHelper.CommandCode.SIO_WK_FLD_DISPLAY:
						bandwithFieldDisplay += commandLenght;
						break;
					case (int)SIOClientHelper.CommandCode.SIO_WK_MOD_FORMAT:
						bandwithModifyFormat += commandLenght;
						callsModifyFormat++;
						break;
					case (int)SIOClientHelper.CommandCode.SIO_WK_ACCEPT:
						bandwithAccept += commandLenght;
						break;
					case (int)SIOClientHelper.CommandCode.SIO_WK_CLOSE:
						bandwithClose += commandLenght;
						break;
					case (int)SIOClientHelper.CommandCode.SIO_WK_RDBLK:
						bandwithReadScreen += commandLenght;
						break;
					case (int)SIOClientHelper.CommandCode.SIO_WK_WRTBLK:
						bandwithWriteScreen += commandLenght;
						break;
					case (int)SIOClientHelper.CommandCode.SIO_WK_ALL:
						bandwithOthers += commandLenght;
						break;
				}
			}
		} //CalculateBandwith
	}
}
