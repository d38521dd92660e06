/*
 * Sentinel values that stand for database null in typed fields. They are the maximum value for
 * double, int and DateTime and an empty string for strings, with an empty string as the UI text
 * for each.
 */
using System;
using System.Data.Common;
using System.Data.OleDb;

namespace VALLAREX.DataAccess.Interop.SmartDataSet
{
	public class DBObjMApping
	{
		public DBObjMApping()
		{
		}
		public const string c_NullString				= "";
		public const string c_NullStringUI				= "";

		public const double c_NullDouble					= Double.MaxValue;
		public const string c_NullDoubleUI				= "";

		public const int c_Nullinteger					= int.MaxValue;
		public const string c_NullintegerUI				= "";

		/// <summary>
		/// static readonly because a DateTime cannot be declared const.
		/// </summary>
		public static readonly DateTime c_NullDate		= System.DateTime.MaxValue;
		public const string c_NullDateUI					= "";
	}
}
