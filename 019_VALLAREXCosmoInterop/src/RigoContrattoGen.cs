/*
 * Extends RigoContratto with a responsible person, an operator list, id, service, a rebilling flag
 * and a percentage.
 */
using System;
using System.Collections;

namespace VALLAREX.Cosmo.Interop
{
	[Serializable]
	public class RigoContrattoGen:RigoContratto
	{
		private string _responsabile;
		/// <summary>
		/// Starts as an empty list, so operators can be added without assigning one first.
		/// </summary>
		private ArrayList _operatori = new ArrayList();
		//chiavi;
		private int _id;
		private string _prestazione;
		private bool _rifatturazione;
		private decimal _percentuale;

		public System.Collections.ArrayList Operatori {
			get {return _operatori;}
			set {_operatori = value;}
		}
		public string Responsabile
		{
			get { return _responsabile; }
			set {_responsabile = value;}
		}
		public decimal Percentuale
		{
			get { return _percentuale; }
			set {_percentuale = value;}
		}
		public int Id
		{
			get { return _id; }
			set {_id = value;}
		}
		public string Prestazione
		{
			get { return _prestazione; }
			set {_prestazione = value;}
		}
		public bool Rifatturazione 
		{
			get { return _rifatturazione; }
			set {_rifatturazione = value;}
		}
	}
}
