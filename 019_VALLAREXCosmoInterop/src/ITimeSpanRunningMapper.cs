namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// interfaccia con le informazioni sui campi per durata e dal timer running dell'interfaccia adempimeno
	/// </summary>
	public interface ITimeSpanRunningMapper
	{
		/// <summary>
		/// true se il timer può essere avviato dall'utente
		/// </summary>
		bool TimerRunningEnabled {get;}

		/// <summary>
		/// true se il timer è in esecuzione
		/// </summary>
		bool TimerRunning {get;}
	}
}
