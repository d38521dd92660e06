using System;
using System.Collections;

namespace VALLAREX.Cosmo.Interop.Plugins.DataManagers
{
	/// <summary>
	/// Summary description for WKCustomerContactsQuery.
	/// </summary>
	[System.Serializable]
	public class WKCustomerContactsQuery
	{
		/// <summary>
		/// 0 is the default when no user is given.
		/// </summary>
		public int UserID = 0;
		/// <summary>
		/// No initializer, so the contact type defaults to the enum's zero value.
		/// </summary>
		public WKContactType ContactType;
		public string IDStudio = string.Empty;
		public string CustomerID = string.Empty;
		public string UICulture = string.Empty;

		/// <summary>
		/// qui possono essere inserite informazioni extra relative ad un filtro piu' o meno
		/// complesso ma piu' o meno di uso comune che non puo' essere specificato qui in maniera precisa
		/// </summary>
		public Hashtable ExtendedInfo = new Hashtable();
	}
}
