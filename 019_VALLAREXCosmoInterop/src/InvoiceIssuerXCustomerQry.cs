using System;

namespace VALLAREX.Cosmo.Interop
{
	[Serializable()]
	public class InvoiceIssuerXCustomerQry
	{
		public enum SortEnum
		{
			/// <summary>
			/// none leaves the order unspecified; invoiceissuerdescription orders by issuer
			/// description.
			/// </summary>
			none = 0,
			invoiceissuerdescription = 1
		}

		private string _invoiceIssuerSubjectTypeAndCode;
		private string _customerSubjectTypeAndCode;
		/// <summary>
		/// Optional filters start empty, so an unset SerialId or ValidAt returns null and adds no
		/// condition.
		/// </summary>
		private NullableInt _serialId = new NullableInt();
		private NullableDatetime _validAt = new NullableDatetime();
		private SortEnum _sort;
		/// <summary>
		/// Defaults to true, so personal data is read again unless a caller turns it off.
		/// </summary>
		private bool _reagAnagData = true;

		public String InvoiceIssuerSubjectTypeAndCode
		{
			get { return _invoiceIssuerSubjectTypeAndCode; }
			set { _invoiceIssuerSubjectTypeAndCode = value; }
		}

		/// <summary>
		/// Serve per filtrare gli emittenti collegati ad un determinato cliente
		/// </summary>
		public String CustomerSubjectTypeAndCode
		{
			get { return _customerSubjectTypeAndCode; }
			set { _customerSubjectTypeAndCode = value; }
		}

		public Int32? SerialId
		{
			get { return _serialId.Get(); }
			set { _serialId.Set(value); }
		}

		/// <summary>
		/// Filtra le date non comprese fa le date di validità
		/// </summary>
		public DateTime? ValidAt
		{
			get { return _validAt.Get(); }
			set { _validAt.Set(value); }
		}

		public SortEnum Sort
		{
			get { return _sort; }
			set { _sort = value; }
		}

		/// <summary>
		/// In studi persone giuridiche effettua la query a LoadDenormAnagraficaCli o 
		/// LoadDenormAnagraficaFor per l'emittente e a LoadDenormAnagraficaStudio 
		/// per il cliente
		/// </summary>
		public Boolean ReagAnagData
		{
			get { return _reagAnagData; }
			set { _reagAnagData = value; }
		}

	}
}
