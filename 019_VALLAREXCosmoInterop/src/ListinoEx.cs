/*
 * Holds a price list: code, description, price and discount levels, a required start date and an
 * optional end date.
 */
using System;

namespace VALLAREX.Cosmo.Interop {
	[Serializable]
	public class ListinoEx {
		private string _codlistino;
		private string _descrizione;
		private int _livelloprezzo;
		private int _livellosconto;
		private DateTime _datainizio;
		/// <summary>
		/// Created along with the object, so DataFine can read and write through it without a null
		/// check.
		/// </summary>
		private NullableDatetime _datafine = new NullableDatetime();

		public string CodListino {
			get{return _codlistino;}
			set{_codlistino = value;}
		}
		public string Descrizione {
			get{return _descrizione;}
			set{_descrizione = value;}
		}
		public int LivelloPrezzo {
			get{return _livelloprezzo;}
			set{_livelloprezzo = value;}
		}
		public int LivelloSconto {
			get{return _livellosconto;}
			set{_livellosconto = value;}
		}
		/// <summary>
		/// Not nullable, so it reads DateTime.MinValue until it is assigned.
		/// </summary>
		public DateTime DataInizio {
			get{return _datainizio;}
			set{_datainizio = value;}
		}
		public DateTime? DataFine {
			get{return _datafine.Get();}
			set{_datafine.Set(value);}
		}
	}
}
