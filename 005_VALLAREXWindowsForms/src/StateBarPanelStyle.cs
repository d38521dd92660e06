namespace VALLAREX.Windows.Forms
{
	/// <summary>What a StateBarPanel shows.</summary>
	public enum StateBarPanelStyle
	{
		Text
	}

	/// <summary>The frame StateBar.DrawPanel draws around a panel.</summary>
	public enum StateBarPanelBorderStyle
	{
		None,
		Raised,
		Sunken
	}

	/// <summary>Spring panels share the width the fixed panels leave.</summary>
	public enum StateBarPanelAutoSize
	{
		None,
		Spring
	}
}
