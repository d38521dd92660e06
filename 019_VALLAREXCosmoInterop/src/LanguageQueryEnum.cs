namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// Lingue da considerare nella query
	/// </summary>
	public enum LanguageQueryEnum
	{
		/// <summary>
		/// all is zero, so an uninitialized field means every language.
		/// </summary>
		all = 0,
		current = 1
	}
}
