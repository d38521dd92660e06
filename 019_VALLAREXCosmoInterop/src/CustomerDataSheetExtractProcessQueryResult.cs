/*
 * Holds one extraction run's result as a studio id, an optional start date and an ArrayList of
 * file content. It derives from the first two a key that names the run. The date is kept in a
 * NullableDatetime wrapper and read and written through its Get and Set.
 */
using System;
using System.Collections;

namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// Delegato
	/// </summary>
    [Serializable]
    public class CustomerDataSheetExtractProcessQueryResult
    {
        public CustomerDataSheetExtractProcessQueryResult(string studioId, DateTime date, ArrayList fileContent)
	    {
		_studioId = studioId;
		// The constructor takes a non-nullable DateTime, so a result built this way always starts
		// with a date set.
		_startdate.Set(date);
		_fileContent = fileContent;
	    }

		public string StudioId
		{ 
			get
			{
				return _studioId;
			}
			set
			{
				_studioId = value;
			}
		}
		private string _studioId;

		public DateTime? Startdate
		{
			get
			{
				return _startdate.Get();
			}
			set
			{
				_startdate.Set(value);
			}
		}
		private NullableDatetime _startdate = new NullableDatetime();
		public ArrayList FileContent
		{
			get
			{
				return _fileContent;
			}
			set
			{
				_fileContent = value;
			}
		}
		private ArrayList _fileContent;

		public string ProcessIdentKey
		{ 
			get
			{
				// The date is written as 14 digits, from the year down to the seconds. When
				// Startdate is null, the literal text "yyyyMMddHHmmss" takes its place, so every
				// undated run of the same studio gets the same key.
				return _studioId + "-" + (Startdate.HasValue ?  Startdate.Value.ToString("yyyyMMddHHmmss"):"yyyyMMddHHmmss");
			}
		}

    }
}
