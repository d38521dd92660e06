/*
 * Describes a request to extract customer data sheets for one studio and start date, along with
 * the file content it carries. It also holds the request and section key strings and maps a
 * section key to the import type that CustomerDataSheetImportParam uses. ProcessIdentKey is built
 * exactly as in CustomerDataSheetExtractProcessQueryResult, so a query and its result produce the
 * same key for the same studio and date.
 */
using System;
using System.Collections;
using System.Runtime.Serialization.Formatters.Binary;
using VALLAREX.Utils;

namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// Delegato
	/// </summary>
    [Serializable]
    public class CustomerDataSheetExtractQuery
    {
		#region keys

		/// <summary>
		/// Go by the values, not the constant names: KEY_REQUEST_F24 holds "REDDITI", and
		/// KEY_REQUEST_REDDITI holds "REDDITIMODELLI".
		/// </summary>
		public const string KEY_REQUEST_CONTAB = "CONTAB";
		public const string KEY_REQUEST_F24 = "REDDITI";
		public const string KEY_REQUEST_PAGHE = "SISPAG";
		public const string KEY_REQUEST_REDDITI = "REDDITIMODELLI";
		/// <summary>
		/// A section value of its own, separate from every real section code below.
		/// </summary>
		public const string KEY_SECT_ALL = "**ALL*";

		/// <summary>
		/// KEY_SECT_CONTAB_CONTAB has the same value as KEY_REQUEST_CONTAB, so a bare "CONTAB"
		/// string cannot tell a request key from a section key.
		/// </summary>
		public const string KEY_SECT_CONTAB_CONTAB = "CONTAB";
		public const string KEY_SECT_CONTAB_SISFOR = "SISFOR";
		public const string KEY_SECT_CONTAB_SISPOR = "SISPOR";
		public const string KEY_SECT_CONTAB_SISPFO = "SISPFO";
		public const string KEY_SECT_CONTAB_SISCOG = "SISCOG";
		public const string KEY_SECT_CONTAB_LIQUID = "LIQUID";

		public const string KEY_SECT_REDDITI_DICHIA = "DICHIA";
		public const string KEY_SECT_REDDITI_EFFE24 = "EFFE24";
		public const string KEY_SECT_REDDITI_RIDRIB = "RIDRIB";
		
		public const string KEY_SECT_PAGHE_PAGENT = "PAGENT";
		public const string KEY_SECT_PAGHE_PAGDIP = "PAGDIP";
		public const string KEY_SECT_PAGHE_PAGCED = "PAGCED";
		public const string KEY_SECT_PAGHE_COCOCO = "COCOCO";
		public const string KEY_SECT_PAGHE_PAGAUT = "PAGAUT";

		/// <summary>
		/// ImportTypeFromSection checks these model section keys.
		/// </summary>
		public const string KEY_SECT_M730 = "M730";
		public const string KEY_SECT_M740 = "M740";
		public const string KEY_SECT_M750 = "M750";
		public const string KEY_SECT_M760 = "M760";
		public const string KEY_SECT_M760B = "M760B";

		#endregion
		public CustomerDataSheetExtractQuery(string studioId, DateTime date, ArrayList fileContent)
	    {
		_studioId = studioId;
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

		public bool LogResult
		{
			get
			{
				return _logResult;
			}
			set
			{
				_logResult = value;
			}
		}
		/// <summary>
		/// Defaults to false, and the constructor does not set it.
		/// </summary>
		private bool _logResult;

		public string ProcessIdentKey
	    {
		get
		{
		    // If the date is null, the format text itself is used in place of digits, as in the
		    // result class.
		    return _studioId + "-" + (Startdate.HasValue ?  Startdate.Value.ToString("yyyyMMddHHmmss"):"yyyyMMddHHmmss");
		}
	    }

        /// <summary>
        /// Returning the key lets a query be logged or shown by its run identity.
        /// </summary>
        public override string ToString()
	    {
		return ProcessIdentKey;
	    }

	    /// <summary>
	    /// The comparison is exact and case-sensitive. M730, M740, M750 and M760 map to
	    /// adempimenti. Every other value maps to customerDataSheet, including M760B, KEY_SECT_ALL,
	    /// null and lower-case input.
	    /// </summary>
	    public static CustomerDataSheetImportParam.ImportTypeEnum ImportTypeFromSection(string section)
	    {
		if (section== KEY_SECT_M730 || section== KEY_SECT_M740 || section== KEY_SECT_M750 || section== KEY_SECT_M760)
		{
		    return CustomerDataSheetImportParam.ImportTypeEnum.adempimenti;
		}
		else
		{
		    return CustomerDataSheetImportParam.ImportTypeEnum.customerDataSheet;
		}
	    }

	}
}
