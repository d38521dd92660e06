namespace VALLAREX.Windows.Forms
{
	/// <summary>
	/// Size step of a resizable form. AspectRatioForm gives Minimal, Normal and Maximal; the SIO
	/// main window reads the same steps as Original, Medium and Maximized.
	/// </summary>
	public enum FormWindowSize
	{
		Minimal,
		Normal,
		Maximal,
		Original = Minimal,
		Medium = Normal,
		Maximized = Maximal
	}
}
