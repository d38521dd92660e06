namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// interfaccia comune delle classi che implementano la lettura del file
	/// </summary>
	public interface ITravasoParcellazioneReadFile : ITravasoParcellazioneData
	{
		/// <summary>
		/// Restituisce un riga di parcellazione legato al formato usato andando a scovare nei Plugins il formato associato al record
		/// </summary>
		/// <param name="key">codice che identifica il formato del record</param>
		/// <param name="lineCount">indice di visualizzazione che identifica il numero record letto</param>
		/// <param name="line">linea da analizzare</param>
		/// <returns>una riga del file di travaso</returns>
		RigoParcellazioneFields BuildNewRigoParcellazione(string key, int lineCount, string line);

		/// <summary>
		/// controlla se la lunghezza del record pRecordLen è corretta per la vista caricata
		/// </summary>
		/// <param name="pRecordLen">lunhezza del record attuale</param>
		/// <returns>true se il file è conforme, errore di file in caso contrario</returns>
		bool CheckRecordLen(int pRecordLen);
	}
}
