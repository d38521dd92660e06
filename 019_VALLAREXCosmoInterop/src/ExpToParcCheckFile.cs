using System;
using System.Xml.Serialization;
using System.IO.Compression;

namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// Classe che mappa i risultati di una parcellazione verso studio
	/// </summary>
	[Serializable]
	public class ExpToParcCheckFile
	{
		/// <summary>
		/// With this constructor, LogFileName stays null.
		/// </summary>
		public ExpToParcCheckFile(string pDataFileName)
		{
			DataFileName = pDataFileName;
		}

		public ExpToParcCheckFile(string pDataFileName, string pLogFileName)
		{
			DataFileName = pDataFileName;
			LogFileName = pLogFileName;
		}

		/// <summary>
		/// Nome del file dati in formato xml. È parte del risultato finale della richiesta di parcellazione.
		/// </summary>
		public string DataFileName;

		/// <summary>
		/// Nome del file di log in formato testo. È parte del risultato finale della richiesta di parcellazione.
		/// </summary>
		public string LogFileName;
	}
}
