namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// Interfaccia per gli oggetti che devono scrivere i log della parcellazione fase di EXPORT
	/// </summary>
	public interface ITravasoParcellazioneExpLogger
	{
		/// <summary>
		/// scrive nel file di log di sistema (quello in cui scrive sendErrorService)
		/// </summary>
		/// <param name="message">messaggio da inserire</param>
		void ProcessLogWrite(string message);

		/// <summary>
		/// imposta il prefisso dei messaggi del file di log di sistema (quello in cui scrive sendErrorService)
		/// </summary>
		/// <param name="message">messaggio da aggiungere</param>
		void ProcessLogSetMessagePrexif(string message);

		/// <summary>
		/// scrive sul log dell'istanza
		/// </summary>
		/// <param name="pFileName">nome del file da sostituire</param>
		/// <param name="message">messaggio da scrivere</param>
		void InstanceLogWrite(string pFileName, string message);
	}
}
