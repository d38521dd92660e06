/*
 * Stores one leave-code record, Id, Codice and Descrizione, as plain properties; Id is 0 until
 * set.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
	[Serializable()]
	public class LeaveCode
	{
		private int _id;
		private string _codice;
		private string _descrizione;

		public Int32 Id
		{
			get { return _id; }
			set { _id = value; }
		}

		public String Codice
		{
			get { return _codice; }
			set { _codice = value; }
		}

		public String Descrizione
		{
			get { return _descrizione; }
			set { _descrizione = value; }
		}
	}
}
