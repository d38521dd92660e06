/*
 * Pairs an ActionOnUser with a studio id and user name, both defaulting to ""; ToString prints all
 * three.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{

	[Serializable]
	public class UserModificationInfo
	{
		public ActionOnUser Action;
		public string IDStudio ="";
		public string UserName ="";
		public override string ToString()
		{
			return "id studio="+IDStudio + " username="+UserName +" Action="+Action;
		}
	}
}
