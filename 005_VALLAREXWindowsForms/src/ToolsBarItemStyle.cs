namespace VALLAREX.Windows.Forms
{
	/// <summary>
	/// Kind of a ToolsBarItem. ToolsBar lays out Separator, PushButton, DropDownButton and ComboBox;
	/// Button, Text and TextAndImage are the names the SIO client uses for its push buttons.
	/// </summary>
	public enum ToolsBarItemStyle
	{
		PushButton,
		Separator,
		DropDownButton,
		ComboBox,
		Button = PushButton,
		Text = PushButton,
		TextAndImage = PushButton
	}
}
