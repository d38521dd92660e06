namespace VALLAREX.Windows.Forms
{
	/// <summary>
	/// A field control of an XML layout: it remembers the name of the container (panel or tab
	/// page) that the layout placed it in.
	/// </summary>
	public interface IWKIControl
	{
		string GetLayoutContainer();
		void SetLayoutContainer(string pContainer);
	}
}
