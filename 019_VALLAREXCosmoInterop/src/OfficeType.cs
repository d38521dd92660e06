namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// Office type
	/// </summary>
	public enum OfficeType
	{
		/// <summary>
		/// MS is zero, so an unset OfficeType defaults to MS.
		/// </summary>
		MS, OO
	}
}
