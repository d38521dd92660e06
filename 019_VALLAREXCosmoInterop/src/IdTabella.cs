namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// Enum per gli ID di tabella delle note
	/// </summary>
	public enum IdTabella
	{
		/// <summary>
		/// Values are explicit, so each member keeps its number even if members are reordered;
		/// changing one changes what stored numbers mean.
		/// </summary>
		pratica = 0,
		attivita = 1,
		lavoro = 2,
		documento = 3,
        rigocontratto = 4
	}
}
