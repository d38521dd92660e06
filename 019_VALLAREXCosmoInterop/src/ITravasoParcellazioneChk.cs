namespace VALLAREX.Cosmo.Interop
{
    using System;
	using System.Collections;
    /// <summary>
    /// Interfaccia per la classe di controllo dati in travaso parcellazioni
    /// </summary>
	public interface ITravasoParcellazioneChk : ITravasoParcellazioneChkLogger, ITravasoParcellazioneReadFile
	{
		/// <summary>
		/// contiene il testo del file di lavoro parcellazioni
        /// </summary>
        string TextSourceData {get; set;}

		/// <summary>
		/// Nome della vista usata per il controllo dei dati
		/// </summary>
		String File2Check {get; set;}

		/// <summary>
		/// pathprovider dei file utilizzati per il controllo
		/// </summary>
		/// <returns>provider dei path</returns>
		IParcCheckPathProvider GetPathProvider();

		/// <summary>
		/// lista delle PostElabActions richieste
        /// </summary>
        PostElabActionList PostElabActions {get;}

		/// <summary>
		/// se true indica al controllo dei dati che bisona testare tutte le parcelalzioni a prescindere dallòa bozza di appartenenza
		/// </summary>
		bool ForceScanAll {get;}

		/// <summary>
		/// data di esportazione
		/// </summary>
		DateTime Date {get; set;}

		/// <summary>
		/// errori di lettura del file
		/// </summary>
		ArrayList FileErrors {get;}

		/// <summary>
		/// true se nel file è presente l'id del rigo di bozza
		/// </summary>
		bool DraftRowIdPresentInFile {get;}
    }
}
