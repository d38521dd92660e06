/*
 * Row-change validators for SmartDS tables, each switched on by an extended property of the row's
 * table or data set. Callers pass the session and the DataRowChangeEventArgs. Each validator
 * throws SmartDSValidationException with target "*" when the row fails, using resource strings
 * from SmartDS for the message.
 */
using System;
using System.Data;
using System.Text.RegularExpressions;
using VALLAREX.Utils;

namespace VALLAREX.DataAccess.Interop.SmartDataSet
{
    public class RowChangingHandler
    {
        #region Constructor

        private RowChangingHandler(DataRowChangeEventArgs e)
        {
        }

        #endregion

        /// <summary>
        /// A single shared empty table, used only for its Compute method to evaluate expressions;
        /// it never holds rows.
        /// </summary>
        static DataTable m_evaluateDataTable = new DataTable(); // Per la valutazione di Expression

        /// <summary>
        /// Rows in Added or Detached state always pass. Any other row is rejected when the key is
        /// present on its table or its data set, whatever the key's value.
        /// </summary>
        internal static void EvaluateNonEditableButWhenNewAttribute(SmartContext p_SmartSession, DataRowChangeEventArgs p_e)
        {
          if (p_e.Row.RowState == DataRowState.Added || p_e.Row.RowState == DataRowState.Detached)
            return;

          if (p_e.Row.Table.ExtendedProperties["NotEditableButWhenNew"] == null &&
              p_e.Row.Table.DataSet.ExtendedProperties["NotEditableButWhenNew"] == null)
            return;

          throw new SmartDSValidationException(SmartDSErrorCodes.ValNotEditable, String.Format(SmartDS.GetResourceString("rownoteditable"), p_e.Row.Table.TableName), "*");
        }
        /// <summary>
        /// Replaces each #Name# token in expressioncheck with the row's value for that column,
        /// written as an expression literal by Utils.FieldToString. It then computes the text,
        /// which must yield true; a non-boolean result fails on the cast. Example: "#Qty# &gt; 0"
        /// with Qty 5 becomes "5 &gt; 0".
        /// </summary>
        internal static void EvaluateExpressionAttributes(SmartContext p_SmartSession, DataRowChangeEventArgs p_e)
        {
          if (!p_e.Row.Table.ExtendedProperties.ContainsKey("expressioncheck"))
            return;

          string exp = p_e.Row.Table.ExtendedProperties["expressioncheck"].ToString();

          MatchCollection mc = Regex.Matches(exp, @"#\w+#");
          foreach (Match m in mc)
          {
            // Substring drops the surrounding # characters to get the column name.
            exp = exp.Replace(m.Value, SmartDataSet.Utils.FieldToString(p_e.Row[m.Value.Substring(1, m.Value.Length - 2)]));
          }

            bool result = (bool)RowChangingHandler.m_evaluateDataTable.Compute(exp, "");

            if (!result)
            {
              throw new SmartDSValidationException(SmartDSErrorCodes.ValRowExpressionCheck, String.Format(SmartDS.GetResourceString("rowexpression"), p_e.Row.Table.TableName, p_e.Row.Table.ExtendedProperties["expressioncheck"]), "*");
          }

        }
        /// <summary>
        /// Loads the module named by rowruleclass through SmartDS.fr_GetModule, which must
        /// implement IRowRule or the cast throws. A nonzero return rejects the row with the rule's
        /// own error text.
        /// </summary>
        internal static void EvaluateRuleAssemblyAttributes(SmartContext p_SmartSession, DataRowChangeEventArgs e)
        {
          int ret;
          string err;

          if (!e.Row.Table.ExtendedProperties.ContainsKey("rowruleclass"))
            return;

          Object rowrule = SmartDS.fr_GetModule(e.Row.Table.ExtendedProperties["rowruleclass"].ToString());
          IRowRule rr = (IRowRule)rowrule;

          ret = rr.RowRule(p_SmartSession, e.Row, e.Action, out err);
          if (ret != 0)
          {
            throw new SmartDSValidationException(SmartDSErrorCodes.ValRowRuleAssembly, err, "*");
          }
        }
    }
}
