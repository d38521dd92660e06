namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// Interfaccia che mappa i controlli della schermata di PrevTempi (presente in SelectTaskAndAddDeadlineForm e in prInsertUpdateMovementForm)
	/// </summary>
	public interface ITimeSpanMapper
	{
		/// <summary>
		/// controlla se il durataTimeSpan è abilitato o meno
		/// </summary>
		bool Enabled {get; set;}

		/// <summary>
		/// ritorna il valore del campo value della classe KeyAndValue selezionata dall'utente nel controllo cboUnit
		/// </summary>
		long ValueInMin {get; set;}

		/// <summary>
		/// ritorna il valore del campo durataTimeSpan appositamente formattato
		/// </summary>
		/// <returns>il valore del campo in decimale o 0 in caso di eccezioni</returns>
		decimal GetDurataDec();
	}
}
