/*
 * Holds filter values for a query: a studio id, a report category code and two optional dates,
 * with the dates kept in NullableDatetime helpers behind Nullable<DateTime> properties.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
	[Serializable]
	public class BpointSpQry
	{		
		private string _idstudio;
		public string IdStudio
		{
			get{ return _idstudio; }
			set{ _idstudio = value; }
		}

		private string _reportCategoryCode;
		public string ReportCategoryCode
		{
			get{ return _reportCategoryCode; }
			set{ _reportCategoryCode = value; }
		}
		
		/// <summary>
		/// Each helper is created inline, so both dates always have a backing object to Get from
		/// and Set into.
		/// </summary>
		private NullableDatetime _dataDa = new NullableDatetime();
		public Nullable<DateTime> DataDa
		{
			get{ return _dataDa.Get(); }
			set{ _dataDa.Set( value ); }
		}
		
		private NullableDatetime _dataA = new NullableDatetime();
		public Nullable<DateTime> DataA
		{
			get{ return _dataA.Get(); }
			set{ _dataA.Set( value ); }
		}
	}
}
