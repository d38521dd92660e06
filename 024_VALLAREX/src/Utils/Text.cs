using System;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Text;
using System.Web;

namespace VALLAREX.Utils
{
	/// <summary>
	/// A class containing various string manipulatin methods generally "specialized" to handle input
	/// used between OMS and Web.
	/// </summary>
	public class Text
	{
		/// <summary>
		/// Public and writable, so any caller can change the line break used elsewhere.
		/// </summary>
		public static string CRLF = "\r\n";
		
		/// <summary>
		/// Converts a string for use as a component of SQL text.  This just doubles single quotes so that it will
		/// insert into a SQL command correctly.
		/// </summary>
		public static string ToSQLString(string pString)
		{
			StringBuilder RetVal = new StringBuilder();

			int n = 0;
			int j = 0;
			// Each quote is copied and followed by a second one, e.g. O'Hara becomes O''Hara; a
			// null input throws.
			n = pString.IndexOf("'", j);
			while (n != -1)
			{
				// Move from j to n
				RetVal.Append(pString.Substring(j, n + 1 - j));
				// Append an extra '
				RetVal.Append("'");
				// Set j to back after the '
				j = n + 1;

				// Recompute n
				n = pString.IndexOf("'", j);
			}

			RetVal.Append(pString.Substring(j));

			return RetVal.ToString();

		}

		/// <summary>
		/// Returns the 1st two revision levels of the passed in ProductVersion.
		/// for example given "1.4.1" it will return "1.4".
		/// </summary>
		public static string MajorMinorAppVersion(string pProductVersion)
		{
			// Needs at least two dots; with only one, n2 is -1 and Substring throws.
			int n = pProductVersion.IndexOf(".");
			int n2 = pProductVersion.IndexOf(".", n + 1);
			return pProductVersion.Substring(0, n2);
		}


		/// <summary>
		/// This function returns a string replacing all occurences of p_search in p_string 
		/// with p_replace.  The replacement is done independent of case 
		/// </summary>
		public static string CaseInsensitiveReplace(string p_string, string p_search, string p_replace)
		{
			string stringU = p_string.ToUpper();
			string searchU = p_search.ToUpper();

			int Start = 0;
			int r = stringU.IndexOf(searchU, Start);
			while (r != -1)
			{
				// Matching runs on upper-cased copies, so the result keeps the original casing
				// outside replaced parts.
				bool c = (p_string.Length == r + p_search.Length);
				if (c == true)
				{
					p_string = p_string.Substring(0, r) + p_replace;
				}
				else
				{
					p_string = p_string.Substring(0, r) + p_replace +
								p_string.Substring(r + p_search.Length);
				}

				// Resuming after the inserted text prevents re-matching a replacement that
				// contains the search string.
				Start = r + p_replace.Length;
				if (Start + 1 > p_string.Length)
					break;
				stringU = p_string.ToUpper();
				r = stringU.IndexOf(searchU, Start);
			}

			return p_string;
		}

		/// <summary>
		/// This function take in YYYYMMDD and converts it to a showable date string.
		/// Returns "" if pDateAsYYYYMMDD is null.
		/// </summary>
		public static string FormatDate(string pDateAsYYYYMMDD)
		{
			string Result = "";
			if (pDateAsYYYYMMDD != null)
			{
				Result = GetDate(pDateAsYYYYMMDD).ToShortDateString();
			}
			return Result;
		}

		/// <summary>
		/// This function take in YYYYMMDD and converts it to a DateTime structure.
		/// Returns DateTime.MinValue if the value is null or blank.
		/// </summary>
		public static DateTime GetDate(string pDateAsYYYYMMDD)
		{
			DateTime ReturnDate = new DateTime();

			ReturnDate = DateTime.MinValue;
			if (pDateAsYYYYMMDD != null && pDateAsYYYYMMDD.TrimEnd() != "")
			{
				// The fixed culture makes parsing independent of the current thread culture; input
				// that is not exactly yyyyMMdd throws FormatException.
				CultureInfo Ci = new CultureInfo("it-IT");
				ReturnDate = DateTime.ParseExact(pDateAsYYYYMMDD, "yyyyMMdd", Ci);
			}
			return ReturnDate;
		}

		/// <summary>
		/// Accented vowels are flattened and typographic punctuation mapped to ASCII; null returns
		/// null.
		/// </summary>
		public static string GetSafeSqlString(string pSql)
		{
			if (pSql != null)
			{
				pSql = pSql.Replace("à", "a");
				pSql = pSql.Replace("è", "e");
				pSql = pSql.Replace("é", "e");
				pSql = pSql.Replace("ì", "i");
				pSql = pSql.Replace("ò", "o");
				pSql = pSql.Replace("ù", "u");

				// Replacements are same-length, so indexes into chars stay aligned with pSql.
				char[] chars = pSql.ToCharArray();

				for (int i = 0; i < pSql.Length; i++)
				{
					char ch = chars[i];

					switch (ch)
					{
						//hyphens
						case '–':	// en dash
							chars[i] = '-';
							break;
						case '—':	// em dash
						case '―':	// horizontal bar
						case '‖':	// double bary
						case '‗':	// double low line
							break;
							
						// quotes
						case '‘':	// LEFT SINGLE QUOTATION MARK
						case '’':	// RIGHT SINGLE QUOTATION MARK
						case '‚':	// SINGLE LOW-9 QUOTATION MARK
						case '‛':	// SINGLE HIGH-REVERSED-9 QUOTATION MARK
						case '′':	// PRIME
							chars[i] = '\'';
							break;

						// double quotes
						case '“':	// LEFT DOUBLE QUOTATION MARK
						case '”':	// RIGHT DOUBLE QUOTATION MARK
						case '„':	// DOUBLE LOW-9 QUOTATION MARK
						case '‟':	// DOUBLE HIGH-REVERSED-9 QUOTATION MARK
						case '″':	// DOUBLE PRIME
							chars[i] = '"';
							break;

						// bullets
						case '•':   // bullet
						case '․':   // one dot leader
						case '∙':   // bullet operator
						case '·':   // middle dot
						case '◘':   // inverse bullet
						case '◦':   // white bullet
							chars[i] = '*';
							break;

						// misc
						case '‣':   // triangular bullet
						case '†':   // dagger
						case '‡':   // double dagger
							break;
					}
				}
				return new string(chars);
			}
			return null;
		}

		/// <summary>
		/// This function parses pURL given a pParameterName.  This is a literal search.  It returns 
		/// null if the parameter isn't found.
		/// </summary>
		public static string GetUrlParameter(string pURL, string pParameterName)
		{
			// Both URL and name are upper-cased, so matching is case-insensitive and the returned
			// value is upper case too.
			string url = pURL.ToUpper();
			string parameter= pParameterName.ToUpper();

			// parameters must come after "?"
			int qPos = url.IndexOf("?");
			if (qPos == -1)
			{
				return null;
			}
			// A plain substring search, so "ID" also matches inside "USERID=".
			int pos = url.IndexOf(parameter + "=", qPos);
			if (pos == -1)
			{
				return null;
			}
			int startPos = pos + parameter.Length + 1;
			int endPos = url.IndexOf("&", startPos);
			if (endPos == -1)
			{
				endPos = url.Length;
			}
			return url.Substring(startPos, endPos - startPos);
		}


		/// <summary>
		/// This function takes in a fileName and returns a byte array with 
		/// the contents of that file 
		/// </summary>
		public static byte[] GetByteArrayFromFile(string pFileName)
		{
			FileStream fs = new FileStream(pFileName, 
				FileMode.Open, FileAccess.Read, FileShare.Read);
			BinaryReader r = new BinaryReader(fs);
			// The cast limits files to int.MaxValue bytes; streams are not closed if reading
			// throws.
			byte[] bytes = r.ReadBytes((int) fs.Length);
			r.Close();
			fs.Close();

			return bytes;
		}

	}
}
