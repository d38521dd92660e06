/*
 * A list of SoggettoFatturanteCliente entries, with helpers that list the distinct issuer Ids and
 * customer codes and find an entry by customer; any other element type throws
 * InvalidCastException.
 */
using System;
using System.Collections;

namespace VALLAREX.Cosmo.Interop
{
	[Serializable()]
	public class InvoiceissuerCustomerList : ArrayList
	{
		/// <summary>
		/// Keeps first-appearance order, and a null Id is added once; Contains is linear, so the
		/// cost grows with the square of the count.
		/// </summary>
		public System.Collections.Generic.List<string> DistinctInvoiceIssuers()
		{
			System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
			foreach (SoggettoFatturanteCliente obj in this)
			{
				if (!list.Contains(obj.IdSoggetto))
				{ 
					list.Add(obj.IdSoggetto); 
				}
			}
			return list;
		}

		public System.Collections.Generic.List<string> DistinctCustomers()
		{
			System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
			foreach (SoggettoFatturanteCliente obj in this)
			{
				if (!list.Contains(obj.CustomerSubjectTypeAndCode)) 
				{
					list.Add(obj.CustomerSubjectTypeAndCode);
				}
			}
			return list;
		}

		/// <summary>
		/// Returns the first entry whose customer code equals the argument by string value, or
		/// null.
		/// </summary>
		public SoggettoFatturanteCliente FindByCustomer(string customerSubjectTypeAndCode)
		{
			SoggettoFatturanteCliente ret = null;
			foreach (SoggettoFatturanteCliente obj in this)
			{
				if (obj.CustomerSubjectTypeAndCode == customerSubjectTypeAndCode)
				{
					ret = obj;
					break;
				}
			}
			return ret;
		}
	}
}
