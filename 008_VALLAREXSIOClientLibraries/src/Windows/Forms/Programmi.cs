/*
 * Implements IAddFavorites with fixed answers: the label "Path", an enabled navigation button and
 * null instead of tree nodes.
 */
using System.Windows.Forms;

namespace VALLAREX.SIO.Client.Libraries.Windows.Forms
{
	public class Programmi : IAddFavorites
	{
		public Programmi()
		{
		}

		#region IAddFavorites Members

		public string GetLabel()
		{
			return "Path";
		}

		public bool EnableNavButton() 
		{
			return true;
		}
		
		public System.Windows.Forms.TreeNode[] GetNodes()
		{
			return null;
		}

		#endregion
	}
}
