/*
 * Holds one phone contact for a customer contact: ids, prefixes, number, type and status, plus a
 * read-only formatted Recapito.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
	[Serializable]
	public class RecapitoContattoCliente
	{
		private int _id;
		private int _idcontatto;
		private int _idtipologia;
		private string _nrtelefono;
		private string _nrtelefonoprefissoint;
		private string _nrtelefonoprefissonaz;
		private string _recapito;
		private StatusEnum _status;

		public int Id
		{
			get { return _id; }
			set {_id = value;}
		}
		public int IdContatto
		{
			get { return _idcontatto; }
			set {_idcontatto = value;}
		}
		public string NrTelefono
		{
			get { return _nrtelefono; }
			set {_nrtelefono = value;}
		}
		public StatusEnum Status 
		{
			get	{return _status;}
			set	{_status = value;}
		}
		public string NrTelefonoPrefissoInt
		{
			get { return _nrtelefonoprefissoint; }
			set {_nrtelefonoprefissoint = value;}
		}
		public string NrTelefonoPrefissoNaz
		{
			get { return _nrtelefonoprefissonaz; }
			set {_nrtelefonoprefissonaz = value;}
		}
		public int IdTipologia
		{
			get { return _idtipologia; }
			set {_idtipologia = value;}
		}
		public string Recapito
		{
			// Joins the international prefix, national prefix and number with single spaces. "A",
			// "B", "C" gives "A B C". Null parts become empty, so a number alone gives two leading
			// spaces. The _recapito field is not used here.
			get { return _nrtelefonoprefissoint + " " + _nrtelefonoprefissonaz + " " + _nrtelefono; }
		}

	}

}
