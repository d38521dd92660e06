namespace VALLAREX.Cosmo.Interop
{
    using System;


	/// <summary>
	/// Specifica i campi caratteristici di una subjectQuery
    /// </summary>
    public interface ISubjectQuery
    {
		/// <summary>
        /// MasterDataType da cercare
        /// </summary>
		Interop.MasterDataQry.MasterDataTypeEnum SubjectTypeQry {get; set;}
		
		/// <summary>
        /// codice
        /// </summary>
		Interop.SingleFieldQry Code {get;}
		
		/// <summary>
        /// codice fiscale
        /// </summary>
		Interop.SingleFieldQry FiscalCode {get;}
		
		/// <summary>
        /// partita iva
        /// </summary>
		Interop.SingleFieldQry VatNumber {get;}
		
		/// <summary>
        /// nome
        /// </summary>
		Interop.SingleFieldQry Name {get;}
		
		/// <summary>
        /// cognome
        /// </summary>
		Interop.SingleFieldQry Surname {get;}
		
		/// <summary>
        /// sinonimo di Name
        /// </summary>
		Interop.SingleFieldQry CompanyName {get;}
		
		/// <summary>
        /// denominazione
        /// </summary>
		Interop.SingleFieldQry Denomination {get;}
		
		/// <summary>
        /// natura giuridica per uno o più soggetti
        /// </summary>
		System.Nullable<int> IdNaturaGiuridica {get; set;}
		
		/// <summary>
        /// Inizializza la query con i dati contenuti in un'altra subjectQuery
        /// </summary>
        /// <param name="pQuery">query da cui copiare i dati</param>
		void InitFromSubjectQuery(ISubjectQuery pQuery);
		
		/// <summary>
        /// indica se sommare le condizioni semplici contenute del soggetto con le condizioni contenute in cell.HelpCondition; è applicata quando l'utente immette più condizioni nel filtro; se è true applica in AND
        /// </summary>
		bool FieldConditionSum {get; set;}
		
		/// <summary>
        /// raccoglie informazioni utili al periodo di ricerca di Help
        /// </summary>
		HelpQueryClass HelpQuery {get;}
	}
}
