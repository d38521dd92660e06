#region Using Directives

using System;
#endregion

namespace VALLAREX.Cosmo.Interop {
	
	/// <summary>
	/// Interfaccia base per la lettura di entità di tipo "promemoria"
	/// </summary>
	[Serializable]
	public class ReminderQry {
		
		/// <summary>
		/// Info sullo "sorting"
		/// </summary>
		[System.Serializable]
		public class SortFieldDefinition {
			/// <summary>
			/// Campi sui quali ordinare
			/// </summary>
			public enum FieldEnum {
				/// <summary>
				/// description and begindate are the only sortable fields.
				/// </summary>
				description, 
				begindate
			}
			/// <summary>
			/// Campo "sorting"
			/// </summary>
			public FieldEnum Field;
			/// <summary>
			/// Direzione sorting (ascending/descending)
			/// </summary>
			public OrderByDirectionEnum Direction;
			public SortFieldDefinition() { }
			/// <summary>
			/// When no direction is given, the sort is ascending.
			/// </summary>
			public SortFieldDefinition(FieldEnum pField) : this(pField, OrderByDirectionEnum.ascending) { }
			public SortFieldDefinition(FieldEnum pField, OrderByDirectionEnum pDirection) {
				this.Field = pField;
				this.Direction = pDirection;
			}
		}

		private string _username;
		/// <summary>
		/// Username per il quale interrogare la tabella
		/// </summary>
		public string Username { get { return _username; } set { _username = value; } }

		/// <summary>
		/// Stored as a long through _Date; null is converted by _Date.
		/// </summary>
		private long _date;
		/// <summary>
		/// Data limite sup in base alla quale filtrare
		/// </summary>
		public DateTime? Date { get { return _Date.Get(_date); } set { _date = _Date.Set(value); } }

		/// <summary>
		/// Stored as raw ticks with no null handling, so an unset value reads back as
		/// DateTime.MinValue (0 ticks).
		/// </summary>
		private long _lastElapsed;
		/// <summary>
		/// Aggiunto per risparmiare le letture: anche se si calcola fino ad un certo
		/// giorno[hh.mm.ss.ms], il sistema può tornare ad avere elementi da riportare a non 
		/// elapsed se questi passano le ore 23:59 del giorno precedente all'ultima lettura 
		/// lettura, la quale può anche essere avvenuta subito dopo la mezzanotte.
		/// </summary>
		public DateTime LastElapsed { get { return new DateTime(_lastElapsed); } set { _lastElapsed = value.Ticks; } }

		private SortFieldDefinition _sortField;
		/// <summary>
		/// Campo "sorting"
		/// </summary>
		public SortFieldDefinition SortField {
			get { return this._sortField; }
			set { this._sortField = value; }
		}

		private bool _searchForClosedPractices;
		/// <summary>
		/// "True" se fra gli elementi da estrarre sia devono 
		/// includere quelli colegati a pratiche chiuse.
		/// </summary>
		public bool SearchForClosedPractices {
			get { return this._searchForClosedPractices; }
			set { this._searchForClosedPractices = value; }
		}
		
		private StrutturaQry.ActiveCustomerFlagEnum _activeCustomer;
		public StrutturaQry.ActiveCustomerFlagEnum ActiveCustomer {
			get { return this._activeCustomer; }
			set { this._activeCustomer = value; }
		}
		/// <summary>
		/// By default, results are sorted by begindate descending, newest first.
		/// </summary>
		public ReminderQry() {
			this._sortField = new SortFieldDefinition(SortFieldDefinition.FieldEnum.begindate, OrderByDirectionEnum.descending);
		}
	}
}
