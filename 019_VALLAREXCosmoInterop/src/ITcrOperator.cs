namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// Specifica i campi caratteristici di un Tcr_operator
    /// </summary>
    public interface ITcrOperator
    {
		/// <summary>
        /// username da associare a tcr_operator
        /// </summary>
		string Username {get; set;}
		
		/// <summary>
        /// id studio committente
        /// </summary>
		string IdSoggettofatturante {get; set;}
		
		/// <summary>
        /// denominazione
        /// </summary>
		string Denominazione {get; set;}
		
		/// <summary>
        /// data inizio
        /// </summary>
		System.Nullable<System.DateTime> TcrDataInizioValidita {get; set;}
		
		/// <summary>
        /// data fine
        /// </summary>
		System.Nullable<System.DateTime> TcrDataFineValidita {get; set;}
		
		/// <summary>
        /// data scarico
        /// </summary>
		System.Nullable<System.DateTime> TcrDataDisabilitazione {get; set;}
		
		/// <summary>
        /// true se operatore disabilitato
        /// </summary>
		bool TcrDisabilitato {get; set;}
		
		/// <summary>
        /// status della riga
        /// </summary>
		StatusEnum TcrStatus {get; set;}
	}
}
