/*
 * Serializable settings for creating a studio: whether an invoice issuer is set automatically
 * (true by default) and the SoggettoFatturante issuer, null until assigned.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// Summary description for InitializeStudioParams.
	/// </summary>
	[Serializable]
	public class InitializeStudioParams
	{
		public bool AutomaticInvoiceIssuerAtStudioCreation
		{
			get{return _automaticInvoiceIssuerAtStudioCreation;}
			set{_automaticInvoiceIssuerAtStudioCreation = value;}
		}

		public SoggettoFatturante  InvoiceIssuer
		{
			get{return _invoiceIssuer;}
			set{_invoiceIssuer = value;}
		}

		private bool _automaticInvoiceIssuerAtStudioCreation = true;
		private SoggettoFatturante _invoiceIssuer;
        
	}
}
