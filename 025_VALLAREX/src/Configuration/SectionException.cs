using System;

namespace VALLAREX.Configuration
{
	/// <summary>
	/// Lancia l'eccezione su una sezione in un file di configurazione.
	/// </summary>
	public class SectionException : ConfigurationException
	{
		/// <summary>
		/// Errore se la sezione non è vuota.
		/// </summary>
		public const string SECTION_NOT_EMPTY = "Section non vuota";

		/// <summary>
		/// Errore se la sezione non è specificata.
		/// </summary>
		public const string SECTION_NOT_DEFINED = "Section non specificata";

		/// <summary>
		/// Errore se la sezione non è stata trovata.
		/// </summary>
		public const string SECTION_NOT_FOUND = "Configuration storage section not found";

		/// <summary>
		/// Costruttore di default, utilizza i valori di default di
		/// ConfigurationException.
		/// </summary>
		public SectionException() {}

		/// <summary>
		/// Costruttore prende un messaggio di eccezione (custom) da usare al 
		/// posto del GENERIC_ERROR.
		/// </summary>
		/// <param name="pMsg">Il messaggio di eccezione da usare.</param>
		public SectionException(string pMsg) : base(pMsg) {}

		/// <summary>
		/// Costruttore che prende un'eccezione innestata.
		/// </summary>
		/// <param name="pMsg">Il messaggio di eccezione da utilizzare al
		/// posto del GENERIC_ERROR.</param>
		/// <param name="pInnerException">L'eccezione che dovrà rimanere
		/// innestata in questa.</param>
		public SectionException(string pMsg, Exception pInnerException)
			: base(pMsg, pInnerException) {}
	}
}
