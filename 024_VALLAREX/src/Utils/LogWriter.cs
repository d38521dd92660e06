using System;
using System.IO;

namespace VALLAREX.Utils
{
	/// <summary>
	/// Un élément de sortie d'avertissements, erreurs, messages du programme
	/// </summary>
	public class LogWriter
	{
		#region Type(s)

		/// <summary>
		/// Type d'élément de log
		/// </summary>
		public enum LogTypeEnum
		{
			/// <summary>
			/// Message
			/// </summary>
			message = 0,
			/// <summary>
			/// Information
			/// </summary>
			information = 1,
			/// <summary>
			/// Avertissement
			/// </summary>
			warning = 2,
			/// <summary>
			/// Erreur
			/// </summary>
			error = 3
		};

		#endregion

		#region Variables privees

		/// <summary>
		/// Chemin du fichier de logs
		/// </summary>
		private string _logPathname = null;

		/// <summary>
		/// Writer du fichier de logs
		/// </summary>
		private StreamWriter _logWriter = null;

		/// <summary>
		/// Ecriture activée ou non ?
		/// </summary>
		private bool _enabled;

		#endregion

		#region Propriétés

		/// <summary>
		/// Activation de l'écriture
		/// </summary>
		public bool Enabled { get { return _enabled; } set { _enabled = value; } }

		/// <summary>
		/// TRUE si l'ecriture des Logs est activée
		/// </summary>
		public bool IsWriting { get { return (_enabled) && (_logWriter != null); } }

		#endregion

		#region constructeurs 

		/// <summary>
		/// Opens or creates the file and starts writing at its end, so earlier lines are kept. A
		/// null or empty path throws instead of giving a writer that writes nothing. Writing starts
		/// enabled.
		/// </summary>
		public LogWriter(string pPathName)
		{
			this._enabled = true;
			if ((pPathName != null) && (pPathName != string.Empty))
			{
				this._logPathname = pPathName;
				// FileShare.ReadWrite lets other processes open the file for reading or writing
				// while this one holds it. OpenOrCreate does not truncate, so existing content
				// survives.
				FileStream _stream = new FileStream(pPathName, FileMode.OpenOrCreate, FileAccess.Write, FileShare.ReadWrite, 1024);
				// Without this seek the writer would start at offset 0 and overwrite the head of
				// an existing log.
				_stream.Seek(0, SeekOrigin.End);
				this._logWriter = new StreamWriter(_stream);
			}else{
				throw( new Exception(Locale.LOGWRITER_MSG_LOGFILEKO) );
			}
		}
		#endregion


		#region Destructeur
		/// <summary>
		/// Releases the file if Close was never called. A failure is only printed to the console,
		/// because an exception escaping a finalizer ends the process.
		/// </summary>
		~LogWriter()
		{
			try
			{
				if (_logWriter != null)
					this.Close();
			}catch (Exception ex)
			{
				Console.WriteLine(ex.ToString());
			}
		}
		#endregion


		#region Methodes Publiques
		/// <summary>
		/// Flushes and releases the file, then clears the writer. A second call does nothing.
		/// Afterwards IsWriting is false and every Write call is a no-op.
		/// </summary>
		public void Close()
		{
			if (_logWriter != null)
			{
				this._logWriter.Flush();
				this._logWriter.Close();
				this._logWriter = null;
			}
		}
		
		/// <summary>
		/// Moves to the end of the file before writing, so lines appended through the shared file
		/// are not overwritten. Write failures go to the console and are never thrown.
		/// </summary>
		public void WriteMessage(string pMessage)
		{
			if ((_enabled) && (this._logWriter != null))
			{
				string m_Time = GetTime();
				try
				{
					this._logWriter.BaseStream.Seek(0, SeekOrigin.End);
					this._logWriter.WriteLine("[" + m_Time + ":MSG] " + pMessage);
					this._logWriter.Flush();
				}catch (Exception ex)
				{
					Console.WriteLine(ex.ToString());
				}
			}
		}


		/// <summary>
		/// Ecrit un message de type Warning
		/// </summary>
		/// <param name="pMessage">Le message à écrire</param>
		public void WriteWarning(string pMessage)
		{
			if ((_enabled) && (this._logWriter != null))
			{
				string m_Time = GetTime();
				try
				{
					this._logWriter.WriteLine("[" + m_Time + ":WRG] " + pMessage);
					this._logWriter.Flush();
				}catch (Exception ex)
				{
					Console.WriteLine(ex.ToString());
				}
			}
		}


		/// <summary>
		/// Ecrit un message de type Info
		/// </summary>
		/// <param name="pMessage">Le message à écrire</param>
		public void WriteInfo(string pMessage)
		{
			if ((_enabled) && (this._logWriter != null))
			{
				string m_Time = GetTime();
				try
				{
					this._logWriter.WriteLine("[" + m_Time + ":INF] " + pMessage);
					this._logWriter.Flush();
				}catch (Exception ex)
				{
					Console.WriteLine(ex.ToString());
				}
			}
		}


		/// <summary>
		/// Ecrit un message de type Exception
		/// </summary>
		/// <param name="pException">L'exception à écrire</param>
		public void WriteException(Exception pException)
		{
			if ((_enabled) && (this._logWriter != null))
			{
				string m_Time = GetTime();
				try
				{
					this._logWriter.WriteLine("[" + m_Time + ":ERR] " + VALLAREX.Utils.Exceptions.ExceptionManager.FormatException(pException));
					this._logWriter.Flush();
				}catch (Exception ex)
				{
					Console.WriteLine(ex.ToString());
				}
			}
		}


		/// <summary>
		/// Ecrit un message de type Exception
		/// </summary>
		/// <param name="pException">Le message à écrire</param>
		public void WriteException(string pException)
		{
			if ((_enabled) && (this._logWriter != null))
			{
				string m_Time = GetTime();
				try
				{
					this._logWriter.WriteLine("[" + m_Time + ":ERR] " + pException);
					this._logWriter.Flush();
				}catch (Exception ex)
				{
					Console.WriteLine(ex.ToString());
				}
			}
		}


		/// <summary>
		/// Ecrit un message sans timestamps
		/// </summary>
		/// <param name="pMessage">Le message à écrire</param>
		public void WriteRaw(string pMessage)
		{
			if ((_enabled) && (this._logWriter != null))
			{
				try
				{
					this._logWriter.WriteLine(pMessage);
					this._logWriter.Flush();
				}catch (Exception ex)
				{
					Console.WriteLine(ex.ToString());
				}
			}
		}


		/// <summary>
		/// Ecrire un message dans le log en spécifiant le type du log
		/// </summary>
		/// <param name="logType">Type du log</param>
		/// <param name="pMessage">Le message texte a mettre dans le log</param>
		public void Write(LogTypeEnum logType, string pMessage)
		{
			// error maps to ERR, information to INF, message to MSG and warning to WRG. A value
			// outside the enum is written raw, without timestamp or tag.
			switch(logType)
			{
				case LogTypeEnum.error:
					this.WriteException(pMessage); break;
				case LogTypeEnum.information:
					this.WriteInfo(pMessage); break;
				case LogTypeEnum.message:
					this.WriteMessage(pMessage); break;
				case LogTypeEnum.warning:
					this.WriteWarning(pMessage); break;
				default:
					this.WriteRaw(pMessage); break;
			}
		}
		#endregion

		#region Methodes Privées
		/// <summary>
		/// récupère le format de l'heure
		/// </summary>
		/// <returns>le format de la date et heure courante</returns>
		private string GetTime()
		{
			// Local time, with the milliseconds after a colon rather than a dot: 42 ms past
			// 14:05:09 prints as 14:05:09:042.
			string _sTime = string.Format("{0:yyyy/MM/dd HH:mm:ss:fff}", System.DateTime.Now);
			return _sTime;
		}
		#endregion
	}
}
