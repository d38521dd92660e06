namespace VALLAREX.SIO.Client.Libraries.Const
{
	/// <summary>
	/// Codici scambiati con il programma COBOL: esiti delle operazioni (scritti nello stato della
	/// chiamata) e comandi di scorrimento dei formati ripetuti.
	/// </summary>
	public class SIOConst
	{
		public enum SIOStatusMessage
		{
			OK = 0,
			NPAR = 1,		// parametri errati
			CNO = 2,		// campo non trovato
			IFUN = 3,		// funzione non prevista
			DIMERR = 4,		// dimensione errata
			ERRGRAFICO = 9	// errore del client grafico
		}

		public enum ComandiScroll
		{
			START = 0,
			GET = 1,
			EXECUTE = 2,
			SETAVANTI = 3,
			SETINDIETRO = 4,
			CHIUSURA = 5,
			UNSCROLL = 6
		}
	}
}
