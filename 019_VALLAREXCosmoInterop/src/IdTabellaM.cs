namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// Enum per gli ID di tabella delle note
	/// </summary>
	public enum IdTabellaM
	{
		/// <summary>
		/// Explicit values tie each member to a fixed number; renumbering changes what stored
		/// numbers mean.
		/// </summary>
		tema = 0,
		argomento = 1,
		modello = 2,
	}
}
