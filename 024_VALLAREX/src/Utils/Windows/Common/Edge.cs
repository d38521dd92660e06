namespace VALLAREX.Utils.Windows.Common
{
	/// <summary>
	/// None is 4, not 0, so an unset Edge defaults to Top.
	/// </summary>
	public enum Edge
	{
		//
		// Summary:
		//     The top edge of the caption bar.
		Top = 0,
		//
		// Summary:
		//     The left edge of the caption bar.
		Left = 1,
		//
		// Summary:
		//     The bottom edge of the caption bar.
		Bottom = 2,
		//
		// Summary:
		//     The right edge of the caption bar.
		Right = 3,
		//
		// Summary:
		//     No edge.
		None = 4

	}
}
