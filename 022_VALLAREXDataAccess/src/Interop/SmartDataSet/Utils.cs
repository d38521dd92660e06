/*
 * Writes a field value as a literal for DataTable expressions. DBNull becomes NULL, strings are
 * quoted with inner quotes doubled, and DateTime becomes #month/day/year hour:minute:second#
 * without zero padding or milliseconds. Anything else goes through ToString with commas turned
 * into periods.
 */
using System;
using System.Data.OleDb;

using VALLAREX.DataAccess.Interop;
using VALLAREX.DataAccess.Core;
using VALLAREX.Utils;

namespace VALLAREX.DataAccess.Interop.SmartDataSet
{
    public static class Utils
    {
      internal static string FieldToString(object p_fieldValue)
      {
        if (DBNull.Value.Equals(p_fieldValue))
          return "NULL";

        if (p_fieldValue is String)
          return "'" + p_fieldValue.ToString().Replace("'", "''") + "'";
        if (p_fieldValue is DateTime)
        {
          DateTime dt = (DateTime)p_fieldValue;
          return "#" + dt.Month.ToString() + "/" + dt.Day.ToString() + "/" + dt.Year.ToString() + " " + dt.Hour.ToString() + ":" + dt.Minute.ToString() + ":" + dt.Second.ToString() + "#";
        }
        // Example: a number printed as "3,5" under a comma-decimal culture becomes "3.5", which
        // the expression parser reads as a decimal.
        return p_fieldValue.ToString().Replace(",", ".");
      }

    }
}
