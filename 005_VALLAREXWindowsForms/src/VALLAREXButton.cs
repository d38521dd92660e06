using System.Windows.Forms;

namespace VALLAREX.Windows.Forms
{
	/// <summary>
	/// Summary description for VALLAREXButton.
	/// </summary>
	public class VALLAREXButton : System.Windows.Forms.Button, IWKIControl
	{
		/// <summary>
		/// Empty until SetLayoutContainer stores a value, which is kept unchanged.
		/// </summary>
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

	}
}
