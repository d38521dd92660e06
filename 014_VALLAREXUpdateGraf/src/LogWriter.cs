/*
 * Appends lines to a log file, opening the file for each message and closing it right after, so no
 * handle stays open between calls. Open chooses a generated file name in the current directory
 * when none is set or the named file cannot be created. Reset empties the log by deleting and
 * recreating the file.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Text;
using VALLAREX.UpdateGraf;
namespace VALLAREX.UpdateGraf
{
	/// <summary>
	/// Summary description for LogWriter.
	/// </summary>
	public class LogWriter
	{
		public LogWriter()
		{
			
		}


		public string FileName
		{
			get
			{
				return _logPathname;
			}
			set
			{
				_logPathname = value;
			}
		}

		public void WriteMessage(string pMessage, string type)
		{
			if (Open())
			{
				if (_logWriter != null)
				{
					try
					{
						// An empty type writes the message bare. Otherwise it gets a prefix such
						// as "[date - time:ERR]  " built from the local short date and time
						// formats.
						if (type != string.Empty)
							pMessage = "[" + DateTime.Now.ToShortDateString() + " - " + DateTime.Now.ToShortTimeString() + ":" + type + "]  " + pMessage;

						pMessage = Encoding.UTF8.GetString(Encoding.UTF8.GetBytes(pMessage));
						pMessage = ReplaceChar(pMessage);

						_logWriter.WriteLine(pMessage);
						_logWriter.Flush();
					}
					catch (Exception)
					{
					}
				}
			}
			Close();
		}

		private string ReplaceChar(string pmess)
		{
			// Accented vowels become the plain vowel plus an apostrophe, so "città" is written as
			// "citta'".
			return pmess.Replace("à", "a'").Replace("ò", "o'").Replace("ì", "i'").Replace("è", "e'").Replace("é", "e'").Replace("ù", "u'");
		}

		private bool Open()
		{
			bool bret = true;
			try
			{
				if (FileName != string.Empty)
				{
					if (!File.Exists(FileName))
					{
						File.CreateText(FileName).Close();
						_ = FileName;
					}
				}
				else
				{
					// The generated name is stored in FileName, so later messages from this
					// instance go to the same file.
					FileName = System.Environment.CurrentDirectory + "\\MigrGraf_" + DateTime.Now.ToString("yyyy_MM_dd_hh_mm_ss") + ".log";
				}
			}
			catch
			{
				// Reached when creating the named file throws, including for a null FileName,
				// which then falls back to a generated name.
				FileName = System.Environment.CurrentDirectory + "\\MigrGraf_" + DateTime.Now.ToString("yyyy_MM_dd_hh_mm_ss") + ".log";
			}
			if (FileName != null && FileName != string.Empty)
			{
				_logPathname = FileName;
				_logWriter = File.AppendText(FileName);
			}
			else
			{
				throw (new Exception("Log file not specified."));
			}
			return bret;
		}

		private void Close()
		{

			try
			{
				if (_logWriter != null)
				{
					_logWriter.Flush();
					_logWriter.Close();
					_logWriter = null;
				}
			}
			catch
			{
			}
		}

		public void Reset()
		{
			try
			{
				if (File.Exists(FileName))
				{
					File.Delete(FileName);
				}
				if (!File.Exists(FileName))
				{
					File.CreateText(FileName).Close();
				}
			}
			catch
			{
			}
		}
		private string _logPathname;
		private StreamWriter _logWriter;
	}
}
