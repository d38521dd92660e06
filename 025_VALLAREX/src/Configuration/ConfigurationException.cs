using System;

namespace VALLAREX.Configuration
{
	/// <summary>
	/// Lancia l'eccezione sul file di configurazione.
	/// </summary>
	public class ConfigurationException : Exception
	{
		/// <summary>
		/// Eccezione di configurazione generica.
		/// </summary>
		public const string GENERIC_ERROR = "Generic configuration error";

		/// <summary>
		/// Errore generico interno (Wrapping di errori catchati nel processo).
		/// </summary>
		public const string INNER_ERROR = "Inner error";

		/// <summary>
		/// Costruttore di default, utilizza il messaggio GENERIC_ERROR.
		/// </summary>
		public ConfigurationException() : base(GENERIC_ERROR) {}

		/// <summary>
		/// Costruttore prende un messaggio di eccezione (custom) da usare al 
		/// posto del GENERIC_ERROR.
		/// </summary>
		/// <param name="pMsg">Il messaggio di eccezione da usare.</param>
		public ConfigurationException(string pMsg) : base(pMsg) {}

		/// <summary>
		/// Costruttore che prende un'eccezione innestata.
		/// </summary>
		/// <param name="pMsg">Il messaggio di eccezione da utilizzare al
		/// posto del GENERIC_ERROR.</param>
		/// <param name="pInnerException">L'eccezione che dovrà rimanere
		/// innestata in questa.</param>
		public ConfigurationException(string pMsg, Exception pInnerException)
			: base(pMsg, pInnerException) {}
	}
}
