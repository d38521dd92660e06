namespace VALLAREX.Cosmo.Interop
{
	using System;

	/// <summary>
	/// Espone un'interfaccia che consente la gestione della validità dei master data
	/// </summary>
	public interface IValidityQueryCondition
	{
		/// <summary>
		/// True indica che la data d inizio del dato da estrarre può essere null. Se bIndicatePresenceNullDates è false esamina il dato indipendentemente dalla data inizio nulla o no.
		/// </summary>
		bool AllowStartDateNull {get;}

		/// <summary>
		/// se false verifica che la validità del dato sia dipendente dalla data di fine (start &lt;= filtro &lt;= end); se true verifica che l'intervallo di validità del dato (start-end) sia interamente contenuto nell'intervallo del filtro (in questo caso dovrebbe essere sempre false pAllowUndefinedStartDate)
		/// </summary>
		bool CompletelyContained {get;}
		
		/// <summary>
		/// se non null recupera i dati presenti ivi incluso il limite della data
		/// </summary>
		DateTime? ValidAt {get;}

		/// <summary>
		/// filtro di limiti per ricercare anagrafici attivi tra le due date indicate (inclusa)
		/// </summary>
		DateTime? ValidTo {get; }

		/// <summary>
		/// filtro di limiti per ricercare anagrafici attivi tra le due date indicate (inclusa)
		/// </summary>
		DateTime? ValidFrom {get;}
	}
}
