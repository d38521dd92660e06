namespace VALLAREX.Windows.Common
{
	/// <summary>
	/// Explicit values fix Horizontal at 0, the default for unset fields.
	/// </summary>
	public enum Direction
	{
		Horizontal = 0,
		Vertical = 1,
		VerticalLeft = 2
	}
}
