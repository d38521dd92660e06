using System;

namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// Query listino
	/// </summary>
	[Serializable()]
	public class InvoiceIssuerPriceListQry : ValidityQryAt
	{
		/// <summary>
		/// Issuer key for the price-list lookup; validity dates come from the base query.
		/// </summary>
		public string SubjectTypeAndCode;
	}
}
