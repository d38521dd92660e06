/*
 * Serializable customer search request: user, studio, culture and a list of WKCustomer filter
 * entries, empty but never null by default.
 */
using System;
using System.Collections.Generic;

namespace VALLAREX.Cosmo.Interop.Plugins.DataManagers
{
	[System.Serializable]
	public class WKCustomerQuery
	{
		public int UserID = 0;
		public string IdStudio = string.Empty;
		public IList<WKCustomer> CustomerFilter = new List<WKCustomer>();
		public string UICulture = string.Empty;
	}
}
