/*
 * Holds a customer's billing terms for a validity period. These are withholding, rate, discount,
 * payment type, frequency, moment, billing address, bank account codes, customer id and status.
 * All members are plain accessors except the two dates, which are converted from stored long
 * values.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
	[Serializable]
	public class EstremiTariffarioCliente
	{
		private int _id;
		private int _idanagrafica;
		private string _ritenuta;
		/// <summary>
		/// Withholding and rate are stored as text, not as numbers, so any parsing happens outside
		/// this class.
		/// </summary>
		private string _aliquota;
		private int _tipopagamento;
		private string _periodicita;
		private string _momento;
		private int _indirizzofatt;
		/// <summary>
		/// The bank codes are strings, so leading zeros and letters are kept exactly as entered.
		/// </summary>
		private string _abi;
		private string _cab;
		private string _cin;
		private string _cc;
		private string _iban;
		private StatusEnum _status;
		/// <summary>
		/// Read and written as DateTime? through _Date.Get and _Date.Set in the validity
		/// properties.
		/// </summary>
		private long _datainizio;
		private long _datafine;
		/// <summary>
		/// A string, while Id and IdAnagrafica are ints.
		/// </summary>
		private string _idcliente;
		private decimal _sconto;

		public DateTime? DataInizioValidita {
			get {return _Date.Get(_datainizio);}
			set {_datainizio = _Date.Set(value);}
		}
		public DateTime? DataFineValidita {
			get {return _Date.Get(_datafine);}
			set {_datafine = _Date.Set(value);}
		}
		public int Id
		{
			get { return _id; }
			set {_id = value;}
		}

		public int IdAnagrafica 
		{
			get { return _idanagrafica; }
			set {_idanagrafica = value;}
		}

		public string Ritenuta
		{
			get { return _ritenuta; }
			set {_ritenuta = value;}
		}

		public string Aliquota
		{
			get { return _aliquota; }
			set {_aliquota = value;}
		}

		public decimal Sconto
		{
			get { return _sconto; }
			set {_sconto = value;}
		}
		public int TipoPagamento
		{
			get { return _tipopagamento; }
			set {_tipopagamento = value;}
		}

		public string Periodicita
		{
			get { return _periodicita; }
			set {_periodicita = value;}
		}

		public string Momento
		{
			get { return _momento; }
			set {_momento = value;}
		}

		/// <summary>
		/// Holds an int that refers to the billing address. It is not the address itself.
		/// </summary>
		public int IndirizzoFatturazione
		{
			get { return _indirizzofatt; }
			set {_indirizzofatt = value;}
		}

		public string CodicaABI
		{
			get { return _abi; }
			set {_abi = value;}
		}

		public string CodiceCAB
		{
			get { return _cab; }
			set {_cab = value;}
		}

		public string CodiceCIN
		{
			get { return _cin; }
			set {_cin = value;}
		}

		public string ContoCorrente
		{
			get { return _cc; }
			set {_cc = value;}
		}

		public string CodiceIBAN
		{
			get { return _iban; }
			set {_iban = value;}
		}

		public string IdCliente
		{
			get { return _idcliente; }
			set {_idcliente = value;}
		}

		public StatusEnum Status 
		{
			get	{return _status;}
			set	{_status = value;}
		}
	}
}
