/*
 * Typed list of Contact objects, with a bulk converter from WKContact lists and a summary ToString
 * that appends each contact's text with no separator.
 */
using System;
using System.Collections.Generic;
using System.Text;

using VALLAREX.Cosmo.Interop.Plugins.DataManagers;

namespace VALLAREX.Cosmo.Interop 
{
	[Serializable()]  
	public class Contacts : System.Collections.Generic.List<Contact>
	{
		#region ToString
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder(this.Count.ToString() + " Contacts present");
			foreach(Contact o in this)
			{
				sb.Append( o.ToString() );
			}
			return sb.ToString();
		}

		public static Contacts FromWKContacts(IList<WKContact> pWKContacts)
		{
			// Null input throws instead of giving an empty list. Any element that
			// Contact.FromWKContact cannot map aborts the whole conversion.
			if(pWKContacts==null)throw new Exception("pWKContacts == null");
			Contacts ret = new Contacts();

			foreach(WKContact i in pWKContacts)
			{
				ret.Add( Contact.FromWKContact(i) );
			}

			return ret;
		}
		#endregion


	}
}
