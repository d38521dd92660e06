/*
 * Hands out working calendars per user and year, caches them, and sums working days over a date
 * range. CalendarList keeps each Calendario under a user-and-year key. On a miss it asks the
 * FeedUserCalendar delegate, passing the studio id given at construction. The two serializable
 * classes beside it only carry options and query parameters.
 */
using System;
using System.Collections;
using VALLAREX.Utils.Trace;

namespace VALLAREX.Cosmo.Interop
{
	[Serializable]
	public class NewCalendarOption
	{
		#region Field
		public bool CopyFromYear;
		public int SourceYear;
		public string SourceUsername = null;
		public int NewYear;
		public string NewUsername = null;
		public bool CopyWeek;
		public bool CopyRecurring;
		public bool CopyDays;
		#endregion Field
	}
	[Serializable]
	public class CalendarQry
	{
		#region Field
		private long _fromDate;
		private long _toDate;
		/// <summary>
		/// Both dates are stored as tick counts and rebuilt on read. Until they are set, they read
		/// back as DateTime.MinValue.
		/// </summary>
		public DateTime FromDate {
			get { return new DateTime(_fromDate); }
			set { _fromDate = value.Ticks; }
		}
		public DateTime ToDate {
			get { return new DateTime(_toDate); }
			set { _toDate = value.Ticks; }
		}
		private ArrayList _userList;
		/// <summary>
		/// Returns the list created in the constructor, so it is never null. Callers add users to
		/// it directly.
		/// </summary>
		public ArrayList UserList
		{
			get { return _userList; }
		}
		#endregion Field
		#region Constructor
		public CalendarQry()
		{
			_fromDate = DateTime.MinValue.Ticks;
			_toDate = DateTime.MinValue.Ticks;
			_userList = new ArrayList();
		}
		#endregion Constructor
	}

	public class CalendarList : Hashtable
	{
		#region Field
		private string _idStudio;
		public CalendarList() {}
		public CalendarList(string pIdStudio)
		{
			_idStudio = pIdStudio;
		}
		public GetUserCalendar FeedUserCalendar;
        /// <summary>
        /// Checks the cache first, then calls the feed delegate. If no delegate is assigned, a miss
        /// returns null.
        /// </summary>
        public Calendario GetCalendar(string pUsername, int pYear)
		{
            string key = GetKey(pUsername, pYear);
			if (ContainsKey(key)) return (Calendario)this[key];
			Calendario cal = null;
            if (FeedUserCalendar != null)
            {
                cal = FeedUserCalendar(_idStudio, pUsername, pYear);
                // A null result is not cached, so a later call for the same user and year asks the
                // delegate again.
                if (cal != null)
                {
                    Add(GetKey(pUsername, pYear), cal);
                }
            }
			return cal;
		}

        public Calendario.WorkingTimeDays GetWorkingDayCount(string pUsername, long pDateFrom, long pDateTo)
        {
            Calendario.WorkingTimeDays result = new Calendario.WorkingTimeDays();
            DateTime dateFrom = new DateTime(pDateFrom);
            DateTime dateTo = new DateTime(pDateTo);
            // Each year in the range is counted on its own, clipped to the range. For example,
            // mid-November of year Y to February of year Y+2 gives mid-November to 31 December of
            // Y, then all of Y+1, then 1 January to the February date of Y+2. A year with no
            // calendar adds nothing.
            for (int year = dateFrom.Year; year <= dateTo.Year; year++)
            {
                Calendario cal = GetCalendar(pUsername, year);
                if (cal != null)
                {
                    DateTime dateStart = new DateTime(year, 1, 1);
                    if (year == dateFrom.Year) dateStart = dateFrom;
                    DateTime dateEnd = new DateTime(year, 12, 31);
                    if (year == dateTo.Year) dateEnd = dateTo;
                    result.Add(cal.GetWorkingDayCount(dateStart.Ticks, dateEnd.Ticks));
                }
            }
            return result;
        }

		public static string GetKey(string pUsername, int pYear)
		{
			// For example, user "u1" and year 2024 give "$u1$2024".
			return "$" + pUsername + "$" + pYear.ToString();
		}

		public delegate Calendario GetUserCalendar(string pIdStudio, string pUsername, int pYear);

		#endregion Field
	}
}
