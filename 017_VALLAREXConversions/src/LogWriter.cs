/*
 * Appends timestamped lines to one log file. The constructor opens the file, and each write checks
 * both that the writer is enabled and that the file is still open. Every line is flushed at once.
 * A failure while writing goes to the console instead of being thrown, while Close and the
 * finalizer release the file.
 */
namespace VALLAREX.Conversions
{
	using System;
	using System.IO;
	using VALLAREX.Cosmo.Business;
	//
	/// <summary>
	/// classe LogWriter.
	/// </summary>
	public class LogWriter
	{
		private const bool _intesta = true;
		private string  _logPathname;
		private StreamWriter    _logWriter;
		private bool            _enabled;

		//
		public string LogFile { get { return _logPathname; } }
		//
		public bool Enabled {
			get { return _enabled; }
			set { _enabled = value; }
		}

		//
		public LogWriter(string pPathName) {

			// we always enable logging
			_enabled = true;

			// A null or empty path throws, so a constructed instance always has an open writer
			// until Close.
			if((pPathName != null) && (pPathName != string.Empty)) {

				_logPathname = pPathName;
				//
				if(File.Exists(pPathName)) {
					// An existing file is appended to, not truncated, so earlier runs stay in the
					// log.
					_logWriter = File.AppendText(pPathName);
				}
				else {
					_logWriter = File.CreateText(pPathName);
				}
			}
			else {
				throw new Exception(Locale.LOGWRITER_MSG_LOGFILEKO);
			}
		}
		//
		~LogWriter() {
			// Close may fail here if the stream was already finalized, and that failure is
			// ignored.
			if(_logWriter != null) {
				try {
					Close();
				}
				catch (Exception) {
					// the underlying stream may already have been finalized
				}
			}
		}
		//
		public void Close() {
			// Setting the writer to null makes a repeat Close, and every later write, do nothing.
			if (_logWriter != null) {
				_logWriter.Flush();
				_logWriter.Close();
				_logWriter = null;
			}
		}
		//
		public void WriteMessage(string pMessage) {
			// Each line looks like "[timestamp:MSG] text" and is flushed right away, so it
			// survives a crash.
			if (_enabled && _logWriter != null) {
				try {
					_logWriter.WriteLine("["+GetTime()+":MSG] " + pMessage);
					_logWriter.Flush();
				}
				catch (Exception ex) {
					System.Console.WriteLine(ex.ToString());
				}
			}
		}
		//
		public void WriteWarning(string pMessage) {
			if (_enabled && _logWriter != null) {
				try {
					_logWriter.WriteLine("["+GetTime()+":WRN] " + pMessage);
					_logWriter.Flush();
				}
				catch (Exception ex) {
					System.Console.WriteLine(ex.ToString());
				}
			}
		}
		//
		public void WriteException(Exception pException) {
			WriteException(pException, true);
		}
		//
		public void WriteException(Exception pException, bool pWriteToConsleandMsgbox) {
			// The message box is shown only when logging is enabled and the file is open. It is
			// shown before the line is written, so the write waits until the box returns.
			if (_enabled && _logWriter != null) {
				if(pWriteToConsleandMsgbox) {
					string sMessage = pException.ToString();
					Message.Show(sMessage, ServerSystemParameters.PRODUCT_NAME + " - " + GetTime(), System.Windows.Forms.MessageBoxIcon.Hand);	// prova a scrivere sulla MSGBOX
				}
				try {
					// Writes the short message first and then the full ToString with the stack
					// trace on the same line.
					_logWriter.WriteLine("["+GetTime()+":ERR] " + pException.Message + " - " + pException.ToString());
					_logWriter.Flush();
				}
				catch (Exception ex) {
					System.Console.WriteLine(ex.ToString());
				}
			}
			
		}
		//
		public void WriteException(string pException) {
			WriteException(pException, true);
		}
		//
		public void WriteException(string pException, bool pWriteToConsleandMsgbox) {
			if (_enabled && _logWriter != null) {
				if(pWriteToConsleandMsgbox) {
					Message.Show(pException, ServerSystemParameters.PRODUCT_NAME, System.Windows.Forms.MessageBoxIcon.Hand);	// prova a scrivere sulla MSGBOX
				}
				try {
					_logWriter.WriteLine("["+GetTime()+":ERR] " + pException);
					_logWriter.Flush();
				}
				catch (Exception ex) {
					System.Console.WriteLine(ex.ToString());
				}
			}
		}
		//
		private string GetTime() {
			// Local time in yyyy/MM/dd HH:mm:ss form. Separators in the pattern may follow the
			// current culture.
			string strMyDate = string.Format("{0:yyyy/MM/dd HH:mm:ss}", System.DateTime.Now);
			return strMyDate;
		}

	}
}
