using System;

namespace VALLAREX.Configuration
{
	/// <summary>
	/// Lancia l'eccezione su una chiave in un file di configurazione.
	/// </summary>
	public class KeyException : ConfigurationException
	{
		/// <summary>
		/// Errore se la chiave non è stata trovata.
		/// </summary>
		public const string KEY_NOT_FOUND = "Configuration storage key not found";

		/// <summary>
		/// Costruttore di default, utilizza i valori di default di
		/// ConfigurationException.
		/// </summary>
		public KeyException() {}

		/// <summary>
		/// Costruttore prende un messaggio di eccezione (custom) da usare al 
		/// posto del GENERIC_ERROR.
		/// </summary>
		/// <param name="pMsg">Il messaggio di eccezione da usare.</param>
		public KeyException(string pMsg) : base(pMsg) {}

		/// <summary>
		/// Costruttore che prende un'eccezione innestata.
		/// </summary>
		/// <param name="pMsg">Il messaggio di eccezione da utilizzare al
		/// posto del GENERIC_ERROR.</param>
		/// <param name="pInnerException">L'eccezione che dovrà rimanere
		/// innestata in questa.</param>
		public KeyException(string pMsg, Exception pInnerException)
			: base(pMsg, pInnerException) {}
	}
}
