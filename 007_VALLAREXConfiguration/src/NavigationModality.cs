namespace VALLAREX.Configuration
{
	/// <summary>
	/// Summary description for NavigateModality.
	/// </summary>
	public enum NavigationModality
	{
		nmRead = 1,
		nmWrite = 2
	}
}
