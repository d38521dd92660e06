/*
 * Runs a row-level rule named by the table's "postrowruleclass" extended property: the class is
 * loaded through SmartDS.fr_GetModule, cast to IRowRule and given the row and its change action. A
 * non-zero result throws SmartDSValidationException with the rule's message and "*" in place of a
 * column name. The private constructor leaves only the static entry point.
 */
using System;
using System.Data;
using VALLAREX.Utils;
using VALLAREX.Utils.Trace;

namespace VALLAREX.DataAccess.Interop.SmartDataSet
{
	/// <summary>
	/// RowChangingHandler evaluates the <see cref="IRowRule"/> attributes related to the RowChanging DataTable event.
	/// </summary>
	public class RowChangedHandler
	{
		#region constructors
		private RowChangedHandler( DataRowChangeEventArgs e )
		{}
		#endregion

		#region internal methods
		internal static void EvaluateRuleAssemblyAttributes(SmartContext p_SmartSession, DataRowChangeEventArgs e )
		{
			object colruleclass = e.Row.Table.ExtendedProperties["postrowruleclass"];
			if(colruleclass == null)
				return;
			object ret = VALLAREX.DataAccess.Interop.SmartDataSet.SmartDS.fr_GetModule(colruleclass.ToString());
			string sMessage;
			IRowRule objIRowRule = (IRowRule)ret;
			int k = objIRowRule.RowRule(p_SmartSession,
				e.Row,
				e.Action,
				out sMessage);			
			if(k != 0)
				throw new SmartDSValidationException(
					SmartDSErrorCodes.ValRowRuleAssembly,
					sMessage,
					"*");
		}
		#endregion
	}
}
