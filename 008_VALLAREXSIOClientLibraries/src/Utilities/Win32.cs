namespace VALLAREX.SIO.Client.Libraries.Utilities
{
	/// <summary>
	/// Funzioni di sistema chiamate dalle operazioni: il segnale acustico che il COBOL chiede con la
	/// display di suono.
	/// </summary>
	public class Win32
	{
		/// <summary>
		/// Emette un suono della frequenza (Hz) e della durata (ms) date; sotto Mono, che non ha il Beep
		/// di kernel32, il terminale riceve il carattere BEL.
		/// </summary>
		public static void Beep(int pFrequency, int pDuration)
		{
			System.Console.Beep(pFrequency, pDuration);
		}
	}
}
