/*
 * Query criteria for the operators of an invoice issuer. Dates are held as long values converted
 * through _Date, and the disabled flag as a string converted through _Bool. The cost-revenue owner
 * flag sits in a NullableBool. The public properties expose nullable DateTime and bool.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// Query (qry) x oggetto OperatoriSoggettoFatturante 
	/// </summary>
	[Serializable()]
	public class OperatoriSoggettoFatturanteQry
	{
		/// <summary>
		/// The current date defaults to the moment the query object is built, in ticks; the
		/// validity end and disabling dates start at 0.
		/// </summary>
		private long _dataCorrente = DateTime.Now.Ticks;
		private long _dataInizioValidita;
		private long _dataFineValidita = 0;
		private string _disabilitato;
		private long _dataDisabilitazione = 0;
		private NullableBool _titolareCostiRicavi = new NullableBool();
		private string _username;
		private string _invoiceIssuerId;

		/// <summary>
		/// Reads and writes the _invoiceIssuerId field.
		/// </summary>
		public string IISubjectTypeAndCode
		{
			get{ return _invoiceIssuerId; }
			set { _invoiceIssuerId = value; }
		}
		public string Username
		{
			get{ return _username; }
			set { _username = value; }
		}
		public DateTime? DataCorrente
		{
			get{ return _Date.Get(_dataCorrente); }
			set{ _dataCorrente = _Date.Set(value); }
		}
		public DateTime? DataInizioValidita
		{
			get{ return _Date.Get(_dataInizioValidita); }
			set{ _dataInizioValidita = _Date.Set(value); }
		}
		public DateTime? DataFineValidita
		{
			get{ return _Date.Get(_dataFineValidita); }
			set{ _dataFineValidita = _Date.Set(value); }
		}
		public DateTime? DataDisabilitazione
		{
			get{ return _Date.Get(_dataDisabilitazione); }
			set{ _dataDisabilitazione = _Date.Set(value); }
		}
		public bool? Disabilitato
		{
			get {return _Bool.Get(_disabilitato);}
			set { _disabilitato = _Bool.Set(value); }
		}
		public bool? TitolareCostiRicavi
		{
			get{ return _titolareCostiRicavi.Get();}
			set { _titolareCostiRicavi.Set(value);  }
		}
		

	}
}
