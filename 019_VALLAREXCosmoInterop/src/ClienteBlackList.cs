/*
 * Holds one customer blacklist record: ids, customer code, status, and a nullable start date and
 * cancellation date.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
	[Serializable]
	public class ClienteBlackList
	{
		private int _id;
		private int _idanagrafica;
		private StatusEnum _status;
		/// <summary>
		/// Both dates are stored as long values and converted to and from DateTime? through
		/// _Date.Get and _Date.Set whenever the properties are read or written.
		/// </summary>
		private long _datainizio;
		private long _datacancellazione;
		private string _codicecliente;

		public DateTime? DataInizioValidita {
			get {return _Date.Get(_datainizio);}
			set {_datainizio = _Date.Set(value);}
		}
		public DateTime? DataCancellazione {
			get {return _Date.Get(_datacancellazione);}
			set {_datacancellazione = _Date.Set(value);}
		}
		/// <summary>
		/// Reads and writes the _id field.
		/// </summary>
		public int CustomerId
		{
			get { return _id; }
			set {_id = value;}
		}
		public int IdAnagrafica 
		{
			get { return _idanagrafica; }
			set {_idanagrafica = value;}
		}
		public string CodiceCliente 
		{
			get { return _codicecliente; }
			set {_codicecliente = value;}
		}
		public StatusEnum Status 
		{
			get	{return _status;}
			set	{_status = value;}
		}
	}

}
