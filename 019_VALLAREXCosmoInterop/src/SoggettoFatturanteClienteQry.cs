/*
 * Holds query filters for a customer's billing subject, on top of the validity fields inherited
 * from ValidityQryAt.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
	[Serializable]
	public class SoggettoFatturanteClienteQry : ValidityQryAt
	{
		private int _id;
		private string _idsoggetto;
		private string _idtcr;
		private string _cliente;
		/// <summary>
		/// Stored as long and exposed as DateTime? through _Date.Get and _Date.Set.
		/// </summary>
		private long _datacessazione;
		private bool _count;

		public DateTime? DataCessazione {
			get {return _Date.Get(_datacessazione);}
			set {_datacessazione = _Date.Set(value);}
		}
		public string IdSoggetto
		{
			get { return _idsoggetto; }
			set {_idsoggetto = value;}
		}
		public string IdTcr
		{
			get { return _idtcr; }
			set {_idtcr = value;}
		}

		public string Cliente
		{
			get { return _cliente; }
			set {_cliente = value;}
		}
		public int Id
		{
			get { return _id; }
			set {_id = value;}
		}
		/// <summary>
		/// A plain bool flag. Setting it changes nothing here.
		/// </summary>
		public bool Count
		{
			get { return _count; }
			set {_count = value;}
		}
	}


}
