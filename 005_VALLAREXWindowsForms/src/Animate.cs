namespace VALLAREX.Windows.Forms
{
	/// <summary>Whether the sliding popups of the bars are animated; System follows Windows.</summary>
	public enum Animate
	{
		System
	}

	/// <summary>How a popup slides in; System follows Windows.</summary>
	public enum Animation
	{
		System
	}
}
