/*
 * A Button that stores a layout container name for IWKIControl and can show a tool tip.
 */
using System.Windows.Forms;

namespace VALLAREX.Windows.Forms
{
	/// <summary>
	/// Summary description for VALLAREXButton.
	/// </summary>
	public class VALLAREXButton : System.Windows.Forms.Button, IWKIControl
	{
		protected string _layoutContainer = "";

		public VALLAREXButton()
		{
		}

		#region IWKIControl Custom Methods  implementation

		public string GetLayoutContainer() 
		{
			return _layoutContainer;
		}

		public void SetLayoutContainer(string pValue) 
		{
			_layoutContainer = pValue;
		}

		#endregion

		private ToolTip _toolTip;

		/// <summary>Shows pText as the button's tool tip.</summary>
		public void SetToolTip(string pText)
		{
			// The tool tip is created on the first call and reused, so later calls replace this
			// button's text on the same instance.
			if (_toolTip == null)
				_toolTip = new ToolTip();
			_toolTip.SetToolTip(this, pText);
		}
	}
}
