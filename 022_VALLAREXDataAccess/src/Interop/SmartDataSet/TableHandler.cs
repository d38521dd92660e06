/*
 * Table-level validators for a SmartDS. They check row-count limits from the minOccurs and
 * maxOccurs extended properties and run an optional rule class named by tableruleclass. As with
 * the set checks, a failure is appended to the caller's error list with a nonzero return. Only
 * malformed limit values throw SmartDSException.
 */
using System;
using System.Data;
using System.Collections;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using VALLAREX.Utils;

namespace VALLAREX.DataAccess.Interop.SmartDataSet
{
    public class TableHandler
    {
        #region Constructor

        private TableHandler()
        {
        }

        #endregion


        /// <summary>
        /// Rows.Count includes rows marked Deleted until changes are accepted. Example: minOccurs 1
        /// with maxOccurs unbounded accepts any table with at least one row, while an empty table
        /// adds a tablenum error and returns -1.
        /// </summary>
        internal static int EvaluateMinMaxAttributes(DataTable p_table, ref ArrayList p_errlist)
        {
          int minoccurs = 0;
          int maxoccurs = Int32.MaxValue;

          minoccurs = TableHandler.minOccurs(p_table);
          maxoccurs = TableHandler.maxOccurs(p_table);

          if (p_table.Rows.Count < minoccurs || p_table.Rows.Count > maxoccurs)
          {
            p_errlist.Add(new SmartDSValidationErrorInfo(
                          SmartDSErrorCodes.ValTableMinMax,
                          String.Format(SmartDS.GetResourceString("tablenum"), p_table.TableName, minoccurs.ToString(), maxoccurs.ToString()), "*"));
            return -1;
          }
          return 0;
        }

        /// <summary>
        /// p_tablename must name a table in p_ds. A loaded module must implement ITableRule, and
        /// its nonzero return is passed back with its error text added to the list.
        /// </summary>
        internal static int EvaluateRuleAssemblyAttributes(SmartContext p_SmartSession, string p_tablename, SmartDS p_ds, ref ArrayList p_errlist)
        {
          int ret = 0;
          string err;
          DataTable dt = p_ds.Tables[p_tablename];
          // as string yields null both when the property is absent and when it holds a non-string
          // value, and either case skips the rule.
          string assemblyname = dt.ExtendedProperties["tableruleclass"] as string;
          if (assemblyname == null)
            return 0;

          Object tabrule = SmartDS.fr_GetModule(assemblyname);
          ITableRule tcr = (ITableRule)tabrule;

          ret = tcr.TableRule(p_SmartSession, dt, out err);
          if (ret != 0)
          {
            p_errlist.Add(new SmartDSValidationErrorInfo(SmartDSErrorCodes.ValTableRuleAssembly, err, "*"));
            return ret;
          }
          return 0;
        }


        /// <summary>
        /// Defaults to 0. A value that is present but not an integer is wrapped in SmartDSException
        /// with code ValTableMinMax.
        /// </summary>
        internal static int minOccurs(DataTable p_table)
        {
          int minoccurs = 0;
          if (p_table.ExtendedProperties.Contains("minOccurs"))
            try { minoccurs = Int32.Parse(p_table.ExtendedProperties["minOccurs"].ToString()); }
            catch (Exception ex) { throw new SmartDSException(SmartDSErrorCodes.ValTableMinMax, p_table.ExtendedProperties["minOccurs"].ToString() + " is not a valid integer value", ex); }

          return minoccurs;
        }
        /// <summary>
        /// Defaults to Int32.MaxValue, and the literal "unbounded" keeps that default. The
        /// comparison is case-sensitive, so "Unbounded" goes to Int32.Parse and throws.
        /// </summary>
        internal static int maxOccurs(DataTable p_table)
        {
          int maxoccurs = Int32.MaxValue;
          if (p_table.ExtendedProperties.Contains("maxOccurs"))
            try
            {
              if (p_table.ExtendedProperties["maxOccurs"].ToString() != "unbounded")
                maxoccurs = Int32.Parse(p_table.ExtendedProperties["maxOccurs"].ToString());
            }
            catch (Exception ex) { throw new SmartDSException(SmartDSErrorCodes.ValTableMinMax, p_table.ExtendedProperties["maxOccurs"].ToString() + " is not a valid integer value", ex); }
          return maxoccurs;
        }
    }
}
