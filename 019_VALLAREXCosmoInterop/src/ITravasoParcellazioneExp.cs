namespace VALLAREX.Cosmo.Interop
{
    using System;
    using System.Collections;

	/// <summary>
	/// Interfaccia per la classe di esportazione dati per l'esportazione delle parcellazioni in travaso.
	/// </summary>
	public interface ITravasoParcellazioneExp : ITravasoParcellazioneExpLogger, ITravasoParcellazioneReadFile, ITravasoParcellazioneWriteFile
	{
		/// <summary>
        /// operatore che sta eseguendo l'esportazione
        /// </summary>
        String Operator { get; set; }

        /// <summary>
        /// data di esportazione
        /// </summary>
		DateTime Date { get; set; }
        
		/// <summary>
        /// decide se aggiungere un entry nella tabella delle postElaborazioni
        /// </summary>
        bool AddPostElabAction { get; set; }

		/// <summary>
		/// file da controllare
		/// </summary>
		ArrayList Files2Check {get;}

        /// <summary>
        /// lista delle PostElabActions richieste
        /// </summary>
        PostElabActionList PostElabActions { get; }

		/// <summary>
		/// nome del file con i dati parcellazioni per l'esportazione
		/// </summary>
		String FileNameData {get;}

		/// <summary>
		/// nome del file con la descrizione delle parcellazioni per l'esportazione
		/// </summary>
		String FileNameDesc {get;}

		/// <summary>
		/// nome del file con i codici servizio utilizzati
		/// </summary>
		String FileNameServiceCode {get;}

		/// <summary>
		/// nome del file di log per l'esportazione
		/// </summary>
		String FileNameBillingAppLog {get;}

		/// <summary>
		/// genera un nuovo nome per il file con i dati parcellazioni ogni volta che chiamata
		/// </summary>
		/// <param name="pDraftId">new id di draft</param>
		String GetNewFileNameData(string pDraftId);

		/// <summary>
		/// azzera il progressivo di file generati
		/// </summary>
		void ResetCounter();

		/// <summary>
		/// ricerca righi del totale
		/// </summary>
		/// <param name="pNrBozza">numero della bozza</param>
		/// <param name="pDataBozza">data della bozza </param>
		/// <param name="pIdRigo">id del rigo</param>
		RigoParcellazione Find2(int pNrBozza, DateTime pDataBozza, int pIdRigo);

		/// <summary>
		/// indica se aggiungere i mater data e i draftinfo per l'esportazione
		/// </summary>
		bool AddMasterDataAndDraftInfo { get; }

		/// <summary>
		/// indica se il file è over3000
		/// </summary>
		bool Over3000 { get; }

		/// <summary>
		/// pathprovider dei file utilizzati per ell'esportazione
		/// </summary>
		/// <returns>provider dei path</returns>
		IExportToParcPathProvider GetPathProvider();

		/// <summary>
		/// ritorna gli oggetti tornati dai Plugin
		/// </summary>
		ArrayList PluginReturns {get;}
	}
}
