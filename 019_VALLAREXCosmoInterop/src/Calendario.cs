/*
 * Models a working calendar for the year in Anno and works out, for any date, which working hours
 * apply and how many minutes they last. GetOrario first looks in CalendarioGiornaliero, whose
 * entries can span several days. Only when no entry covers the date does it fall back to that
 * weekday's item in OrarioSettimanaleStandard. GetWorkingDayCount clips a date range to Anno,
 * sends each day through GetOrario, and totals the days and minutes whose Duration is positive.
 * Orario is the shared base that keeps four times as ticks; ItemCalendarioGiornaliero computes
 * Duration from the fields chosen by Tipo, while ItemCalendarioSettimanale always adds morning and
 * afternoon.
 */
using System;
using System.Collections;

namespace VALLAREX.Cosmo.Interop
{
	[System.Serializable]
	public class Calendario
	{
		#region Constants
		/// <summary>
		/// Indica un calendario definito all'anno 1000 perpetuo.
		/// </summary>
		public const int RECURRING_YEAR = 1000;

		/// <summary>
		/// Monday-based day indices 0 to 6, the numbering kept in DayOfWeekDB; System.DayOfWeek
		/// instead numbers Sunday as 0, so the ConvDayOfWeek overloads translate between the two.
		/// </summary>
		public const int MONDAY = 0 ;
		public const int TUESDAY = 1 ;
		public const int WEDNESDAY = 2 ;
		public const int THURSDAY = 3 ;
		public const int FRIDAY = 4 ;
		public const int SATURDAY = 5 ;
		public const int SUNDAY = 6 ;
		#endregion

		/// <summary>
		/// Indica l'anno per il quale è valido il calendario in questione
		/// </summary>
		public int Anno ;

		/// <summary>
		/// Fallback weekly schedule, used by GetOrario whenever no daily entry covers the date and
		/// by GetOrarioSett when no week range matches.
		/// </summary>
		public OrarioSettim OrarioSettimanaleStandard = new OrarioSettim() ;
		/// <summary>
		/// Week-range schedules searched only by GetOrarioSett; GetOrario never consults them.
		/// </summary>
		public OrarioSettimList OrarioSettimanale = new OrarioSettimList() ;

		/// <summary>
		/// Date-specific entries, each covering NumeroGiorni consecutive days from Giorno; in
		/// GetOrario they take precedence over the weekly schedule.
		/// </summary>
		public CalendarioGiornalieroList CalendarioGiornaliero = new CalendarioGiornalieroList() ;
		
		/// <summary>
		/// True as soon as anything is configured: the standard week flagged Defined, or at least
		/// one week range or daily entry.
		/// </summary>
		public bool Defined { get { return OrarioSettimanaleStandard.Defined || OrarioSettimanale.Count > 0 || CalendarioGiornaliero.Count > 0; } }
		
		/// <summary> Compatta e sistema la collezione dei giorni. </summary>
		/// <param name="pCalendarioGiornaliero"> Riferimento al calendario giornaliero</param>
		public static void CompattaCalendarioGiornaliero(ArrayList pCalendarioGiornaliero)
		{
			// First pass drops every entry that falls on the same calendar date as an earlier one,
			// keeping the first occurrence; j runs backwards so RemoveAt never shifts an item not
			// yet visited. Example: dates [5, 3, 5, 3] become [5, 3].
			for (int i = 0; i < pCalendarioGiornaliero.Count - 1; i++)
			{
				ItemCalendarioGiornaliero orarioGio = (ItemCalendarioGiornaliero) pCalendarioGiornaliero[i] ;

				for (int j = pCalendarioGiornaliero.Count - 1; j > i; j--)
				{
					ItemCalendarioGiornaliero orarioGioSucc = (ItemCalendarioGiornaliero) pCalendarioGiornaliero[j] ;

					if (orarioGio.Giorno.Date == orarioGioSucc.Giorno.Date)
					{
						pCalendarioGiornaliero.RemoveAt(j) ;
					}
				}
			}

			// Second pass sorts by ascending date, swapping any later entry that is earlier than
			// slot i, so after each i that slot holds the smallest remaining date; continuing the
			// example, [5, 3] becomes [3, 5]. Only dates are compared and NumeroGiorni spans are
			// not merged.
			for (int i = 0; i < pCalendarioGiornaliero.Count - 1; i++)
			{
				for (int j = i + 1; j < pCalendarioGiornaliero.Count; j++)
				{
					// Both items are re-read for every j because a swap replaces the item at i.
					ItemCalendarioGiornaliero orarioGio     = (ItemCalendarioGiornaliero) pCalendarioGiornaliero[i] ;
					ItemCalendarioGiornaliero orarioGioProx = (ItemCalendarioGiornaliero) pCalendarioGiornaliero[j] ;

					if (orarioGio.Giorno.Date > orarioGioProx.Giorno.Date)
					{
						pCalendarioGiornaliero[i] = orarioGioProx ;
						pCalendarioGiornaliero[j] = orarioGio ;
					}
				}
			}
		}

		/// <summary>
		/// Esegue la ricerca di un elemento di calendario giornaliero dato il tempo.
		/// </summary>
		private int FindItemCalendarioGiornaliero(DateTime pGiorno)
		{
			// Linear scan returning the index of the first entry whose Giorno has the same date as
			// pGiorno, or -1; unlike CalendarioGiornalieroList.Find it ignores NumeroGiorni, so
			// only an entry's first day matches.
			bool found = false ;
			int i = 0;

			while (i < CalendarioGiornaliero.Count && ! found)
			{
				ItemCalendarioGiornaliero item = CalendarioGiornaliero[i];
				if (item.Giorno.Date == pGiorno.Date)
					found = true ;
				else
					i ++ ;
			}

			return found ? i : -1 ;
		}

		/// <summary>
		/// Ritorna l'orario relativo alla data pDate
		/// </summary>
		public Orario GetOrario(DateTime pDate)
		{
			// Stays null unless a daily entry covers pDate, which is what lets the weekly fallback
			// below run.
			Orario orario = null ;

			// Returns the first entry whose span Giorno to Giorno + NumeroGiorni - 1 contains
			// pDate; its Tipo decides which times are copied into the result.
			ItemCalendarioGiornaliero itemCalendarioGiornaliero = CalendarioGiornaliero.Find(pDate) ;

			if (itemCalendarioGiornaliero != null)
			{
				switch (itemCalendarioGiornaliero.Tipo)
				{
					// For "A" the stored entry itself is returned, not a copy, so the Tipo and
					// LeaveItem assignments after the switch write onto that entry in
					// CalendarioGiornaliero.
					case Orario.Aperto :
						orario = itemCalendarioGiornaliero ;
						break ;
					// Continuous day: only morning start and afternoon end are copied, which is
					// all Duration reads for "C"; e.g. 08:30 to 17:00 gives 1020 - 510 = 510
					// minutes.
					case Orario.Continuato :
						orario = new ItemCalendarioGiornaliero() ;
						orario.MattinoInizio	= itemCalendarioGiornaliero.MattinoInizio ;
						orario.PomeriggioFine	= itemCalendarioGiornaliero.PomeriggioFine ;
						break ;
					// Morning only: the afternoon fields stay at zero ticks, and Duration for "M"
					// ignores them.
					case Orario.Mattino :
						orario = new ItemCalendarioGiornaliero() ;
						orario.MattinoInizio	= itemCalendarioGiornaliero.MattinoInizio ;
						orario.MattinoFine	= itemCalendarioGiornaliero.MattinoFine ;
						break ;
					// Afternoon-only entries keep their times in the afternoon fields of the new item,
					// which its Duration for type "P" reads.
					case Orario.Pomeriggio :
						orario = new ItemCalendarioGiornaliero() ;
						orario.PomeriggioInizio	= itemCalendarioGiornaliero.PomeriggioInizio ;
						orario.PomeriggioFine	= itemCalendarioGiornaliero.PomeriggioFine ;
						break ;
					// Empty and closed days get a blank item that Duration scores as 0 minutes;
					// because it is not null, it also stops the weekly fallback below.
					case Orario.Vuoto :
					case Orario.Chiuso :
						orario = new ItemCalendarioGiornaliero() ;
						break ;
				}

				// Set after the switch so that every branch carries the stored entry's Tipo and
				// its leave code.
				orario.Tipo = itemCalendarioGiornaliero.Tipo ;
				orario.LeaveItem = itemCalendarioGiornaliero.CodiceAssenza ;
			}

			// Fallback to the standard week's item for the weekday of pDate; this returns the
			// schedule's own instance, and its Duration adds morning and afternoon whatever its
			// Tipo.
			if (orario == null && OrarioSettimanaleStandard != null)
			{
				switch (pDate.DayOfWeek)
				{
					case DayOfWeek.Monday :
						orario = OrarioSettimanaleStandard._lunedi ;
						break ;
					case DayOfWeek.Tuesday :
						orario = OrarioSettimanaleStandard._martedi ;
						break ;
					case DayOfWeek.Wednesday :
						orario = OrarioSettimanaleStandard._mercoledi ;
						break ;
					case DayOfWeek.Thursday :
						orario = OrarioSettimanaleStandard._giovedi ;
						break ;
					case DayOfWeek.Friday :
						orario = OrarioSettimanaleStandard._venerdi ;
						break ;
					case DayOfWeek.Saturday :
						orario = OrarioSettimanaleStandard._sabato ;
						break ;
					case DayOfWeek.Sunday :
						orario = OrarioSettimanaleStandard._domenica ;
						break ;
				}
			}

			return orario;
		}

		/// <summary>
		/// Ritorna l'orario settimanale relativo alla settimana pWeekNr
		/// </summary>
		public OrarioSettim GetOrarioSett(int pWeekNr)
		{
			OrarioSettim orario = null ;

			// Gets the last range containing pWeekNr, or the standard week when none does, so the
			// result is null only if OrarioSettimanaleStandard has been set to null.
			orario = OrarioSettimanale.GetOrario(pWeekNr) ;

			if (orario == null)
				orario = OrarioSettimanaleStandard ;

			return orario;
		}

		/// <summary>
		/// Ritorna il numero di giorni lavorativi, ovvero con durata diversa da zero,
		/// compresi tra pFromDate e pToDate
		/// </summary>
		public WorkingTimeDays GetWorkingDayCount(long pFromDate, long pToDate)
		{
			WorkingTimeDays myDay = new WorkingTimeDays() ;

			// Both arguments are DateTime tick counts; only their date parts are kept, so both
			// ends are whole days and both are included.
			DateTime myFromDay = new DateTime(pFromDate).Date ;
			DateTime myToDay = new DateTime(pToDate).Date ;

			// Clips the range to the calendar's year: with Anno 2023, 2022-12-20..2024-01-05
			// becomes 2023-01-01..2023-12-31. A range wholly outside Anno, or one whose start is
			// after its end, leaves the loop empty and returns zero counts.
			if (myFromDay.Year < Anno)
				myFromDay = new DateTime(Anno, 1, 1) ;

			if (myToDay.Year > Anno)
				myToDay = new DateTime(Anno, 12, 31) ;

			for (DateTime dt = myFromDay; dt <= myToDay; dt = dt.AddDays(1))
			{
				Orario myOrario = GetOrario(dt) ;

				// A day counts only if its Duration is positive, so closed, empty and zero-length
				// days add nothing; e.g. five days of 480 minutes give DayCount 5 and MinuteCount
				// 2400.
				if (myOrario != null && myOrario.Duration > 0)
				{
					myDay.DayCount ++ ;
					myDay.MinuteCount += myOrario.Duration ;
				}
			}

			return myDay ;
		}

		#region classes

		#region Orario

		/// <summary>
		/// Orario di lavoro.
		/// </summary>
		[System.Serializable]
		public abstract class Orario
		{
			#region Costanti per tipo di orario
			/// <summary>
			/// Day-type codes kept in Tipo; Duration and GetOrario switch on them by exact,
			/// case-sensitive string.
			/// </summary>
			public const string Aperto = "A" ;
			public const string Chiuso = "X" ;
			public const string Mattino = "M" ;
			public const string Pomeriggio = "P" ;
			public const string Continuato = "C" ;
			public const string Vuoto = "V" ;
			#endregion

			/// <summary>
			/// Times are stored as tick counts; an unset field is 0 ticks, DateTime.MinValue at
			/// 00:00, which GetTimeInMinute reads as minute 0.
			/// </summary>
			private long _mattinoinizio ;
			private long _mattinofine ;
			private long _pomeriggioinizio ;
			private long _pomeriggiofine ;

			/// <summary>
			/// Tipo per la giornata. Valori ammessi: "A" o "C" o "M" o "P" o "V" o "X"
			/// </summary>
			private string _tipo ;
			public string Tipo
			{
				get { return _tipo ; }
				set { _tipo = value ; }
			}

			/// <summary>
			/// Codice assenza
			/// </summary>
			private LeaveCode _leaveCause ;
			public LeaveCode LeaveItem
			{
				get { return _leaveCause ; }
				set { _leaveCause = value ; }
			}

			/// <summary>
			/// Inizio mattino
			/// </summary>
			public System.DateTime MattinoInizio
			{
				get { return new System.DateTime(_mattinoinizio);}
				set { _mattinoinizio = value.Ticks; }
			}

			/// <summary>
			/// Fine mattino
			/// </summary>
			public System.DateTime MattinoFine
			{
				get { return new System.DateTime(_mattinofine);}
				set { _mattinofine = value.Ticks; }
			}

			/// <summary>
			/// Inizio pomeriggio
			/// </summary>
			public System.DateTime PomeriggioInizio
			{
				get { return new System.DateTime(_pomeriggioinizio);}
				set { _pomeriggioinizio = value.Ticks; }
			}

			/// <summary>
			/// Fine pomeriggio
			/// </summary>
			public System.DateTime PomeriggioFine
			{
				get { return new System.DateTime(_pomeriggiofine);}
				set { _pomeriggiofine = value.Ticks; }
			}


			/// <summary>
			/// Working minutes for the day; each subclass decides which of the four times it reads.
			/// </summary>
			public abstract int Duration { get ; }

			/// <summary>
			/// Minutes since midnight from hour and minute only, dropping seconds and the date;
			/// e.g. 13:45 gives 825.
			/// </summary>
			protected int GetTimeInMinute(DateTime pTime)
			{
				return pTime.Hour * 60 + pTime.Minute ;
			}
		}

		#endregion
		#region CalendarioGiornalieroList

		/// <summary>
		/// Collezione di CalendarioGiornaliero
		/// </summary>
		[System.Serializable]
		public class CalendarioGiornalieroList : ArrayList
		{
			/// <summary>
			/// Stabilisce se il set di orari giornalieri è ricorrente o meno
			/// </summary>
			public bool RecurringDate;

			/// <summary>
			/// Typed view over ArrayList: reads cast each element, so an element of another type
			/// added through the base Add throws InvalidCastException here.
			/// </summary>
			public ItemCalendarioGiornaliero this[int index]
			{
				get { return (ItemCalendarioGiornaliero) base[index]; }
				set { base[index] = value ; }
			}

			/// <summary>
			/// Cerca la data specificata nel parametro nella lista di date e ritorna il riferimento alla lista degli orari
			/// </summary>
			public ItemCalendarioGiornaliero Find(DateTime pData)
			{
				ItemCalendarioGiornaliero myOrario = null ;

				for (int t = 0; t < this.Count ; ++t)
				{
					ItemCalendarioGiornaliero myItem = this[t];

					// Matches by date from Giorno through Giorno + NumeroGiorni - 1: Giorno 10
					// March with NumeroGiorni 3 covers 10, 11 and 12 March, and with NumeroGiorni
					// 0 or less no date matches. The first covering entry in list order wins.
					if (myItem.Giorno.Date <= pData.Date && myItem.Giorno.Date.AddDays(myItem.NumeroGiorni - 1) >= pData.Date)
					{
						myOrario = myItem;
						break;
					}
				}
				return myOrario ;
			}
		}
		#endregion
		#region ItemCalendarioGiornaliero

		/// <summary>
		/// Calendario Giornaliero.
		/// </summary>
		[System.Serializable]
		public class ItemCalendarioGiornaliero : Orario
		{
			/// <summary>
			/// Day kept as ticks like the inherited times; every comparison in this class uses only
			/// its date part.
			/// </summary>
			private long _giorno ;
			private string _descrizione ;
			/// <summary>
			/// Defaults to 1, so an entry covers just its own day unless extended.
			/// </summary>
			private int _numerogiorni = 1 ;
			/// <summary>
			/// GetOrario copies this into the returned item's LeaveItem.
			/// </summary>
			private LeaveCode _codiceAssenza ;

			/// <summary>
			/// Giorno al quale fa riferimento
			/// </summary>
			public System.DateTime Giorno
			{
				get { return new System.DateTime(_giorno);}
				set { _giorno = value.Ticks; }
			}
			/// <summary>
			/// Descrizione riferita alla singola giornata
			/// </summary>
			public string Descrizione
			{
				get { return _descrizione;}
				set { _descrizione = value; }
			}
			/// <summary>
			/// Numero di giorni in cui estendere il calendario giornaliero, utilizzata nei casi di
			/// assenza prolungata per feste o malattie
			/// </summary>
			public int NumeroGiorni
			{
				get { return _numerogiorni;}
				set { _numerogiorni = value; }
			}
			/// <summary>
			/// Codice assenza
			/// </summary>
			public LeaveCode CodiceAssenza
			{
				get { return _codiceAssenza;}
				set { _codiceAssenza = value; }
			}

			public override int Duration
			{
				get
				{
					int myDuration = 0 ;

					// Reads only the times relevant to Tipo and clamps each span at zero, so a
					// missing or reversed time adds nothing; for "A", 08:00-12:00 plus 14:00-18:00
					// gives 240 + 240 = 480. Any other Tipo, including "V", "X" and null, gives 0.
					switch (Tipo)
					{
						case Orario.Aperto :
							myDuration = Math.Max(0, GetTimeInMinute(this.MattinoFine) - GetTimeInMinute(this.MattinoInizio)) +
								Math.Max(0, GetTimeInMinute(this.PomeriggioFine) - GetTimeInMinute(this.PomeriggioInizio)) ;
							break ;
						case Orario.Mattino :
							myDuration = Math.Max(0, GetTimeInMinute(this.MattinoFine) - GetTimeInMinute(this.MattinoInizio)) ;
							break ;
						case Orario.Pomeriggio :
							myDuration = Math.Max(0, GetTimeInMinute(this.PomeriggioFine) - GetTimeInMinute(this.PomeriggioInizio)) ;
							break ;
						// Runs from morning start to afternoon end, ignoring MattinoFine and
						// PomeriggioInizio.
						case Orario.Continuato :
							myDuration = Math.Max(0, GetTimeInMinute(this.PomeriggioFine) - GetTimeInMinute(this.MattinoInizio)) ;
							break ;
					}

					return myDuration ;
				}
			}
		}
		#endregion
		#region ItemCalendarioSettimanale

		/// <summary>
		/// Calendario Settimanale.
		/// </summary>
		[System.Serializable]
		public class ItemCalendarioSettimanale : Orario
		{
			private DayOfWeek _dayOfWeek ;
			private int _dayOfWeekDB ;			// DayOfWeek defined by DB standard 0 - MON, 1 - TUE, ...
			private bool _defined ;

			public ItemCalendarioSettimanale()
			{
			}

			/// <summary>
			/// Only the weekday is set; Tipo stays null and all times stay at zero ticks until
			/// assigned.
			/// </summary>
			public ItemCalendarioSettimanale(DayOfWeek pDayOfQeek)
			{
				_dayOfWeek = pDayOfQeek ;
			}

			public DayOfWeek DayOfWeek
			{
				get { return _dayOfWeek;}
				set { _dayOfWeek = value; }
			}
			public int DayOfWeekDB
			{
				get { return _dayOfWeekDB;}
				set { _dayOfWeekDB = value; }
			}
			public bool Defined
			{
				get { return _defined ;}
				set { _defined = value ; }
			}

			/// <summary>
			/// Compares type and the four times only; weekday, DayOfWeekDB, Defined and LeaveItem
			/// are ignored, so two different weekdays with the same hours are equal.
			/// </summary>
			public bool Equal(ItemCalendarioSettimanale pOrarioGio7)
			{
				return this.Tipo == pOrarioGio7.Tipo && 
					this.MattinoInizio == pOrarioGio7.MattinoInizio && 
					this.MattinoFine == pOrarioGio7.MattinoFine && 
					this.PomeriggioInizio == pOrarioGio7.PomeriggioInizio && 
					this.PomeriggioFine == pOrarioGio7.PomeriggioFine ;
			}

			/// <summary>
			/// Maps System.DayOfWeek, where Sunday is 0, to the Monday-based constants: Sunday
			/// gives 6 and Monday gives 0; a value that is not a named day gives -1.
			/// </summary>
			public static int ConvDayOfWeek(DayOfWeek pDay)
			{
				int myIndex = - 1 ;

				switch (pDay)
				{
					case DayOfWeek.Friday :
						myIndex = FRIDAY ;
						break ;
					case DayOfWeek.Monday :
						myIndex = MONDAY ;
						break ;
					case DayOfWeek.Saturday :
						myIndex = SATURDAY ;
						break ;
					case DayOfWeek.Sunday :
						myIndex = SUNDAY ;
						break ;
					case DayOfWeek.Thursday :
						myIndex = THURSDAY ;
						break ;
					case DayOfWeek.Tuesday :
						myIndex = TUESDAY ;
						break ;
					case DayOfWeek.Wednesday :
						myIndex = WEDNESDAY ;
						break ;					
				}

				return myIndex ;
			}

			/// <summary>
			/// Inverse of the overload above: 0 to 6 map back to Monday to Sunday, and any other
			/// value throws ApplicationException.
			/// </summary>
			public static DayOfWeek ConvDayOfWeek(int pDay)
			{
				DayOfWeek myDayOfWeek = DayOfWeek.Friday ;

				switch (pDay)
				{
					case FRIDAY :
						myDayOfWeek = DayOfWeek.Friday ;
						break ;
					case MONDAY :
						myDayOfWeek = DayOfWeek.Monday ;
						break ;
					case SATURDAY :
						myDayOfWeek = DayOfWeek.Saturday ;
						break ;
					case SUNDAY :
						myDayOfWeek = DayOfWeek.Sunday ;
						break ;
					case THURSDAY :
						myDayOfWeek = DayOfWeek.Thursday ;
						break ;
					case TUESDAY :
						myDayOfWeek = DayOfWeek.Tuesday ;
						break ;
					case WEDNESDAY :
						myDayOfWeek = DayOfWeek.Wednesday ;
						break ;
					default :
						throw new System.ApplicationException("ConvDayOfWeek: out of valid range " + pDay) ;
				}
				return myDayOfWeek ;
			}


			public override int Duration
			{
				get
				{
					// Tipo is ignored here: both spans are always added, each clamped at zero;
					// e.g. a 09:00-13:00 morning with an unset afternoon gives 240 + 0 = 240.
					int myMorningDuration = GetTimeInMinute(this.MattinoFine) - GetTimeInMinute(this.MattinoInizio) ;
					int myAfternoonDuration = GetTimeInMinute(this.PomeriggioFine) - GetTimeInMinute(this.PomeriggioInizio) ;
					return Math.Max(0, myMorningDuration) + Math.Max(0, myAfternoonDuration) ;
				}
			}

		}
		#endregion
		#region OrarioSettim

		/// <summary>
		/// Orario settimanale
		/// </summary>
		[System.Serializable]
		public class OrarioSettim : System.Collections.IEnumerator
		{
			public bool Standard = true ;
			/// <summary>
			/// Inclusive week-number range matched by OrarioSettimList.GetOrario.
			/// </summary>
			public int WeekNrFrom ;
			public int WeekNrTo ;
			/// <summary>
			/// Read by Calendario.Defined; this plain field is separate from the day items' own
			/// Defined flags.
			/// </summary>
			public bool Defined ;
			/// <summary>
			/// One item per weekday, read directly by Calendario.GetOrario and in Monday-to-Sunday
			/// order by the enumerator below.
			/// </summary>
			public ItemCalendarioSettimanale _lunedi = new ItemCalendarioSettimanale(DayOfWeek.Monday) ;
			public ItemCalendarioSettimanale _martedi = new ItemCalendarioSettimanale(DayOfWeek.Tuesday) ;
			public ItemCalendarioSettimanale _mercoledi = new ItemCalendarioSettimanale(DayOfWeek.Wednesday) ;
			public ItemCalendarioSettimanale _giovedi = new ItemCalendarioSettimanale(DayOfWeek.Thursday) ;
			public ItemCalendarioSettimanale _venerdi = new ItemCalendarioSettimanale(DayOfWeek.Friday) ;
			public ItemCalendarioSettimanale _sabato = new ItemCalendarioSettimanale(DayOfWeek.Saturday) ;
			public ItemCalendarioSettimanale _domenica = new ItemCalendarioSettimanale(DayOfWeek.Sunday) ;
			
			/// <summary>
			/// Enumerator cursor kept on the schedule itself: -1 before the first MoveNext and 0 to
			/// 6 for Monday to Sunday, so only one enumeration per instance can run at a time and
			/// Reset is needed before reuse.
			/// </summary>
			private int count = -1 ;
			
			public void Reset()
			{
				this.count = -1 ;
			}

			public bool MoveNext()
			{
				// Advances seven times and then returns false with the cursor left at 6, so
				// Current still yields Sunday after the end.
				if (this.count < 6)
				{
					this.count ++ ;
					return true ;
				}
				else
					return false ;
			}

			public object Current
			{
				get 
				{
					ItemCalendarioSettimanale item = null ;

					// Null before the first MoveNext, while the cursor is -1.
					if (this.count >= 0 && this.count <= 6)
					{
						switch(this.count)
						{
							case 0 :
								item = this._lunedi ;
								break ;
							case 1 :
								item = this._martedi ;
								break ;
							case 2 :
								item = this._mercoledi ;
								break ;
							case 3 :
								item = this._giovedi ;
								break ;
							case 4 :
								item = this._venerdi ;
								break ;
							case 5 :
								item = this._sabato ;
								break ;
							case 6 :
								item = this._domenica ;
								break ;
						}
					}

					return item ;
				}
			}
		}
		#endregion
		#region OrarioSettimList

		/// <summary>
		/// Collezione di OrarioSettimanale
		/// </summary>
		[System.Serializable]
		public class OrarioSettimList : ArrayList
		{
			/// <summary>
			/// Read-only typed indexer hiding ArrayList's; each read casts the element to
			/// OrarioSettim.
			/// </summary>
			public new OrarioSettim this[int pIndex]
			{
				get { return (OrarioSettim) base[pIndex] ; }
			}

			public OrarioSettim GetOrario(int pWeekNr)
			{
				OrarioSettim orarioSettim = null ;

				// Scans the whole list and keeps overwriting the match, so the last range in list
				// order that contains pWeekNr wins, and null comes back when none does; e.g.
				// ranges 1-52 then 10-12 give the second for week 11.
				foreach (OrarioSettim orario in this)
				{
					if (orario.WeekNrFrom <= pWeekNr && orario.WeekNrTo >= pWeekNr)
						orarioSettim = orario ;
				}

				return orarioSettim ;
			}
		}
		#endregion
		#region WorkingTimeDays

		/// <summary>
		/// Numero giorni lavorativi di un range di date
		/// </summary>
		[System.Serializable]
		public class WorkingTimeDays
		{
			/// <summary>
			/// Days whose Duration is positive, and the sum of those Durations in minutes.
			/// </summary>
			public int DayCount ;
			public int MinuteCount ;

			public void Add(WorkingTimeDays pWorkingTimeDays)
			{
				// A null argument leaves both totals unchanged.
				if (pWorkingTimeDays != null)
				{
					DayCount += pWorkingTimeDays.DayCount ;
					MinuteCount += pWorkingTimeDays.MinuteCount ;
				}
			}
		}
		#endregion
		#endregion //classes
	}
}
