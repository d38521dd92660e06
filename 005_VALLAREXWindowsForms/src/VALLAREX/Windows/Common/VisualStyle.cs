namespace VALLAREX.Windows.Common
{
	/// <summary>
	/// Plain is 0, so any unset VisualStyle field falls back to the Plain style.
	/// </summary>
	public enum VisualStyle
	{
		//
		// Summary:
		//     The nonstandard, but more recently popular user interface style characterized
		//     by recessed and square corner elements.
		Plain = 0,
		//
		// Summary:
		//     A user interface style used by Microsoft integrated development environments
		//     (IDEs).
		IDE = 1,
		//
		// Summary:
		//     The newest standard Windows user interface style, used by Microsoft Windows
		//     XP. The title bars for this style are drawn using the IDE style.
		XP = 2,
	}
}
