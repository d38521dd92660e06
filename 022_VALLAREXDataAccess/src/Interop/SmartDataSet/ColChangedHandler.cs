using System.Data;
using VALLAREX.DataAccess.Interop.SmartDataSet;
using VALLAREX.Utils;

namespace VALLAREX.DataAccess.Interop.SmartDataSet
{
	/// <summary>
	/// Handles validation <see cref="IPostFieldRule"/> attributes for active <see cref="DataTable"/> <see cref="DataColumn"/>s
	/// </summary>
	public class ColChangedHandler
	{
		#region private classes
		private struct ChangingColumn
		{
			public string Name;
			public object Value;

			public ChangingColumn(string p_name, object p_value)
			{
				this.Name  = p_name;
				this.Value = p_value;
			}
		}
		#endregion

		#region internal methods
		/// <summary>
		/// Runs the rule class named in the column's "postcolruleclass" extended property. A
		/// non-zero result is reported with the ValRowRuleAssembly code and "*" as the column, so
		/// it is shown at row level.
		/// </summary>
		internal static void EvaluateRuleAssemblyAttributes(SmartContext p_SmartSession, DataColumnChangeEventArgs p_e)
		{
			// Custom business logic
			// Get the rule class name
			string ruleclass = p_e.Column.ExtendedProperties["postcolruleclass"] as string;

			// if missing return
			if (ruleclass == null)
				return;

			// get a rule class instance and cast it to IPostFieldRule interface
			string sMessage;
			object ret = VALLAREX.DataAccess.Interop.SmartDataSet.SmartDS.fr_GetModule(ruleclass.ToString());
			// A direct cast, so a configured class that does not implement IPostFieldRule throws
			// InvalidCastException.
			IPostFieldRule objInterface = (IPostFieldRule)ret;

			// Evaluate rule
			int k = objInterface.FieldRule(p_SmartSession, p_e.Row, p_e.Column.ColumnName, out sMessage);

			// if no errors found continue
			// otherwise throw a SmartDSValidationException
			if(k != 0)
				throw new SmartDSValidationException(SmartDSErrorCodes.ValRowRuleAssembly, sMessage, "*");
		}
		#endregion
	}
}
