/*
 * Holds the search criteria for back-office messages: each string filter starts at the
 * FILTER_NULL_VALUE marker, each from/to date range starts at DateTime.MinValue, and the
 * visibility period starts at today's date. Dates are kept as tick counts and converted to and
 * from DateTime by the properties, so the object carries only plain values when serialized.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// Per la ricerca dei messaggi di backoffice.
	/// </summary>
	[Serializable()]
	public class BMessageFind
	{		
		#region SortOrderType
		/// <summary>
		/// Ordering asked for the result; none is the first member, so a new filter has it until
		/// SortOrder is set.
		/// </summary>
		public enum SortOrderType
		{
			// risultato non ordinato
			none,
			newest
		}
		#endregion
		
		#region Constants
		/// <summary>
		/// Marker put in string filters to mean that criterion is unset; it is a non-empty string,
		/// so a null or empty test does not detect an unset filter.
		/// </summary>
		public const string FILTER_NULL_VALUE = "NoFilter";
		
		/// <summary>
		/// Values for the Broadcast filter; Broadcast itself starts as FILTER_NULL_VALUE, not as
		/// one of these.
		/// </summary>
		public const string BROADCAST_FIND_Y = "Y";
		public const string BROADCAST_FIND_N = "N";
		public const string BROADCAST_FIND_ADMIN = "ADMIN";
		#endregion
		
		#region Fields
		 
		private string _tipo;//varchar(1)
		private string _sottotipo;//varchar(1)
		private string _argomento;
		private string _titolo;//varchar(50)

		/// <summary>
		/// Public fields with no property wrapper, unlike the filters above; the constructor sets
		/// all three to FILTER_NULL_VALUE.
		/// </summary>
		public string TipoDestinatari;//varchar(1)		
		public string Attivo;//varchar(1)
		public string Broadcast;//varchar(1)
		
		// ricerca da - a su data di inserimento
		private long _dataInserimentoDa;//datetime
		private long _dataInserimentoA;//datetime
		
		// ricerca da - a su data di scadenza
		private long _dataScadenzaDa;//datetime
		private long _dataScadenzaA;//datetime
		
		// ricerca da - a su data di inizio visibilità
		private long _dataInizioVisibilitaDa;//datetime
		private long _dataInizioVisibilitaA;//datetime
		
		// ricerca nel periodo di visibilità: è un filtro sulla data di visibilità
		private long _dataInizioPeriodoVisibilita;//datetime
		/// <summary>
		/// The constructor gives both ends the same midnight value, so a new filter's period starts
		/// and ends on the same day.
		/// </summary>
		private long _dataFinePeriodoVisibilita;//datetime
		
		private SortOrderType _sortOrder;
		private bool _getProfileList;
		
		private MsgProfileList _profileList;
		private string _username;
		#endregion
		
		#region Ctor
		public BMessageFind()
		{
			_tipo = FILTER_NULL_VALUE;
			_sottotipo = FILTER_NULL_VALUE;
			_argomento = FILTER_NULL_VALUE;
			_titolo = FILTER_NULL_VALUE;				
			
							
			TipoDestinatari = FILTER_NULL_VALUE;
			Attivo = FILTER_NULL_VALUE;
			Broadcast = FILTER_NULL_VALUE;			

			// MinValue ticks (zero) is the unset value for every from/to range, so
			// DataInserimentoDa and the others return DateTime.MinValue until assigned.
			_dataInserimentoDa = DateTime.MinValue.Ticks;
			_dataInserimentoA = DateTime.MinValue.Ticks;
			_dataScadenzaDa = DateTime.MinValue.Ticks;
			_dataScadenzaA = DateTime.MinValue.Ticks;
			_dataInizioVisibilitaDa = DateTime.MinValue.Ticks;
			_dataInizioVisibilitaA = DateTime.MinValue.Ticks;
			_dataInizioPeriodoVisibilita = DateTime.MinValue.Ticks;
			_dataFinePeriodoVisibilita = DateTime.MinValue.Ticks;
			
			DateTime dt;			
			// Builds today's date with the time part dropped, e.g. a call at 14:30 yields the same
			// day at 00:00.
			dt = new DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day);			
						
			// Goes through the properties, which store the ticks of dt in both fields.
			this.DataInizioPeriodoVisibilita = dt;
			this.DataFinePeriodoVisibilita = dt;						
		}
		#endregion
		
		#region Properties
		public string Tipo {get{return _tipo;}set{_tipo=value;}}
		public string Sottotipo{get{return _sottotipo;}set{_sottotipo= value;}}
		public string Titolo {get{return _titolo;}set{_titolo=value;}}
		public string Argomento{get{return _argomento;}set{_argomento = value;}}	
	
		public DateTime DataInserimentoDa{get{return new DateTime(_dataInserimentoDa);}set{_dataInserimentoDa = value.Ticks;}}
		public DateTime DataInserimentoA{get{return new DateTime(_dataInserimentoA);}set{_dataInserimentoA = value.Ticks;}}
	
		public DateTime DataScadenzaDa{get{return new DateTime(_dataScadenzaDa);}set{_dataScadenzaDa = value.Ticks;}}
		public DateTime DataScadenzaA{get{return new DateTime(_dataScadenzaA);}set{_dataScadenzaA = value.Ticks;}}
		
		public DateTime DataInizioVisibilitaDa{get{return new DateTime(_dataInizioVisibilitaDa);}set{_dataInizioVisibilitaDa = value.Ticks;}}
		public DateTime DataInizioVisibilitaA{get{return new DateTime(_dataInizioVisibilitaA);}set{_dataInizioVisibilitaA = value.Ticks;}}

		public DateTime DataInizioPeriodoVisibilita{get{return new DateTime(_dataInizioPeriodoVisibilita);}set{_dataInizioPeriodoVisibilita = value.Ticks;}}
		public DateTime DataFinePeriodoVisibilita{get{return new DateTime(_dataFinePeriodoVisibilita);}set{_dataFinePeriodoVisibilita = value.Ticks;}}
		
		public SortOrderType SortOrder{get{return _sortOrder;}set{_sortOrder = value;}}
		public bool GetProfileList{get{return _getProfileList;}set{_getProfileList = value;}}	
		
		/// <summary>
		/// Returns pDate unchanged, as SetFromDate does.
		/// </summary>
		private DateTime	SetToDate(System.DateTime	pDate)
		{
			return pDate;
		}
		private DateTime	SetFromDate(System.DateTime	pDate)
		{
			return pDate;
		}
		/// <summary>
		/// ProfileList and Username are not set by the constructor, so both stay null until
		/// assigned.
		/// </summary>
		public MsgProfileList ProfileList {get{return _profileList;}set{_profileList = value;}}
		public string Username {get{return _username;}set{_username = value;}}			
		#endregion
	}
}
