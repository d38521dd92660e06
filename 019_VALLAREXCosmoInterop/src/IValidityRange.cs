namespace VALLAREX.Cosmo.Interop
{
	using System;

	/// <summary>
	/// interfaccia utilizzata per il controllo delle date di validità
	/// </summary>
	public interface IValidityRange
	{
		/// <summary>
		/// data di inizio validità
		/// </summary>
		DateTime? StartDate {get; set;}
		
		/// <summary>
		/// data di fine validità
		/// </summary>
		DateTime? EndDate {get; set;}
		
		/// <summary>
		/// verifica che il range contenga la data specificata
		/// </summary>
		/// <param name="date">data da verificare</param>
		/// <returns>true in range, false in caso contrario</returns>
		bool IsValidAt(DateTime date);
		
		/// <summary>
		/// determina in che modo sono rappresentate le date limiti degli intervalli (end-points)
		/// </summary>
		ValidityRange.IntervalLimitEnum IntervalLimit  {get;}
	}
}
