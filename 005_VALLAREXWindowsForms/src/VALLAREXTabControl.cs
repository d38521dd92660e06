using System;
using System.Windows.Forms;

namespace VALLAREX.Windows.Forms
{
	/// <summary>
	/// Field of an XML layout shown as a set of tab pages holding other fields.
	/// </summary>
	public class VALLAREXTabControl : TabControl, IWKIControl
	{
		/// <summary>
		/// The container this control exists in, if single field.
		/// </summary>
		protected string _layoutContainer = "";

		/// <summary>
		/// Closing code of the field (SispacField.Chiusura): 1 ends the input when the value is chosen.
		/// </summary>
		public int _chiusura;

		public string GetLayoutContainer()
		{
			return _layoutContainer;
		}

		public void SetLayoutContainer(string pValue)
		{
			_layoutContainer = pValue;
		}
	}
}
