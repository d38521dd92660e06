/*
 * Validates a proposed DataColumn value against rules stored in the column's ExtendedProperties,
 * with one static method per rule key. Each method returns quietly when its key is absent and
 * throws SmartDSValidationException carrying the column name when the value is rejected. The
 * maxlength, minlength and list checks run the required check first, so an empty required value is
 * reported as a null value rather than as a length or list error. The class cannot be
 * instantiated, and its one static DataTable serves only as an expression evaluator.
 */
using System;
using System.Data; 
using System.Web;
using System.Web.UI;
using VALLAREX.Utils;

namespace VALLAREX.DataAccess.Interop.SmartDataSet
{
	/// <summary>
	/// ColumnChangingHandler evaluates the <see cref="IFieldRule"/> attributes related to the ColumnChanging DataTable event.
	/// </summary>
	public class ColumnChangingHandler
	{
		/// <summary>
		/// Empty table kept only for its Compute method, which evaluates the constant expression
		/// built by EvaluateExpressionAttribute.
		/// </summary>
		static DataTable m_evaluateDataTable = new DataTable();

		#region constructors
		private ColumnChangingHandler()
		{}
		#endregion

		#region internal methods
		/// <summary>
		/// Loads the class named by "colruleclass" through SmartDS.fr_GetModule and casts it to
		/// IFieldRule; an object of another type fails the cast with InvalidCastException. Any
		/// non-zero return rejects the value with the rule's own message.
		/// </summary>
		internal static void EvaluateRuleassemblyAttribute(SmartContext p_SmartSession, DataColumnChangeEventArgs p_e)
		{
			string sMessage="";
			// Custom business logic
			if( !p_e.Column.ExtendedProperties.ContainsKey("colruleclass") ) 
				return;

			object ret = VALLAREX.DataAccess.Interop.SmartDataSet.SmartDS.fr_GetModule(
				p_e.Column.ExtendedProperties["colruleclass"].ToString());

			IFieldRule objInterface = (IFieldRule)ret;
			int k = objInterface.FieldRule(p_SmartSession,
				p_e.Row,
				p_e.Column.ColumnName,
				p_e.ProposedValue,
				out sMessage);
			if(k != 0)
				throw new SmartDSValidationException(
					SmartDSErrorCodes.ValColRuleAssembly,
					sMessage,
					p_e.Column.ColumnName);
		}
		#endregion

		#region private Evaluate methods
		/// <summary>
		/// Fails for non-string columns before the value is examined. The limit is parsed from the
		/// attribute on each call: with maxlength "5", "abcdef" has length 6 and is rejected, while
		/// DBNull becomes an empty string and passes.
		/// </summary>
		internal static void EvaluatemaxlengthAttribute(SmartContext p_SmartSession, DataColumnChangeEventArgs p_e)
		{
			if(p_e.Column.ExtendedProperties.ContainsKey("maxlength"))
			{
				if(p_e.Column.DataType != typeof(string))
					throw new SmartDSValidationException(
						SmartDSErrorCodes.ValColNotAllowedValue,
						string.Concat(
						"maxlength attribute can be applied to string type column only, found on column "
						, p_e.Column.ColumnName),
						p_e.Column.ColumnName);

				EvaluateRequiredAttribute(p_SmartSession, p_e);

				if( p_e.ProposedValue.ToString().Length > int.Parse(p_e.Column.ExtendedProperties["maxlength"].ToString()) )
					throw new SmartDSValidationException(
						SmartDSErrorCodes.ValColExceededMaxLength,
						string.Format(
						SmartDS.GetResourceString("maxlength"),
						p_e.ProposedValue, p_e.Column.ColumnName,
						p_e.Row.Table.TableName,
						p_e.Column.ExtendedProperties["maxlength"]),
						p_e.Column.ColumnName);
			}
		}

		/// <summary>
		/// Null and DBNull skip the length test, so minlength alone does not make a value
		/// mandatory. With minlength "3", "ab" is rejected and "abc" passes.
		/// </summary>
		internal static void EvaluateminlengthAttribute(SmartContext p_SmartSession, DataColumnChangeEventArgs p_e)
		{
			if(p_e.Column.ExtendedProperties.ContainsKey("minlength"))
			{
				if(p_e.Column.DataType != typeof(string))
					throw new SmartDSValidationException(
						SmartDSErrorCodes.ValColNotAllowedValue,
						"minlength attribute can be applied to string type column only, found on column " + p_e.Column.ColumnName,
						p_e.Column.ColumnName);

				EvaluateRequiredAttribute(p_SmartSession, p_e);

				if( p_e.ProposedValue != null && p_e.ProposedValue != DBNull.Value
					&& p_e.ProposedValue.ToString().Length < int.Parse(p_e.Column.ExtendedProperties["minlength"].ToString()) )
					throw new SmartDSValidationException(
						SmartDSErrorCodes.ValColExceededMinLength,
						string.Format(
						SmartDS.GetResourceString("minlength"),
						p_e.ProposedValue, p_e.Column.ColumnName,
						p_e.Row.Table.TableName,
						p_e.Column.ExtendedProperties["minlength"]),
						p_e.Column.ColumnName);
			}
		}

		/// <summary>
		/// The attribute must be exactly the lowercase text "true". Null, DBNull and, for string
		/// columns, text that is empty after trimming are rejected. For the listed numeric types
		/// zero also counts as missing, so a required int column refuses 0, while a double column
		/// accepts 0.5.
		/// </summary>
		internal static void EvaluateRequiredAttribute(SmartContext p_SmartSession, DataColumnChangeEventArgs p_e)
		{
			object required = p_e.Column.ExtendedProperties["required"];
            if (required != null && required.ToString() == "true")
			{
				if( p_e.ProposedValue == null
					|| p_e.ProposedValue == System.DBNull.Value
					|| 
						(
							p_e.Column.DataType == typeof(string)
							&& p_e.ProposedValue.ToString().Trim()==string.Empty
						)
					)
				{
					throw new SmartDSValidationException(
						SmartDSErrorCodes.ValColNullValue,
						string.Format(
						SmartDS.GetResourceString("nullvalue"),
						p_e.Column.ColumnName, 
						p_e.Row.Table.TableName),
						p_e.Column.ColumnName);
				}
				else if (p_e.Column.DataType == typeof(short)
					|| p_e.Column.DataType == typeof(int)
					|| p_e.Column.DataType == typeof(decimal)
					|| p_e.Column.DataType == typeof(double)
					|| p_e.Column.DataType == typeof(long)
					|| p_e.Column.DataType == typeof(float)
					)
				{
					double dpropsedvalue = Convert.ToDouble(p_e.ProposedValue);
					if(dpropsedvalue == 0.0)
					{
						throw new SmartDSValidationException(
							SmartDSErrorCodes.ValColNullValue,
							string.Format(
							SmartDS.GetResourceString("nullvalue"),
							p_e.Column.ColumnName, 
							p_e.Row.Table.TableName),
							p_e.Column.ColumnName);
					}
				}
			}
		}

		/// <summary>
		/// Rows still in the Added state are not checked by this rule. For any other row, the mere
		/// presence of the NotEditableButWhenNew key rejects the change, whatever value the key
		/// holds.
		/// </summary>
		internal static void EvaluateNonEditableButWhenNewAttribute(SmartContext p_SmartSession, DataColumnChangeEventArgs p_e)
		{
			if (p_e.Row.RowState==DataRowState.Added)
				return;
			
			object nenbwn = p_e.Column.ExtendedProperties["NotEditableButWhenNew"];
			if(nenbwn == null)
				return;
			
			throw new SmartDSValidationException(
				SmartDSErrorCodes.ValNotEditable,
				string.Format(
				SmartDS.GetResourceString("columnnoteditable"),
				p_e.Column.ColumnName, 
				p_e.Row.Table.TableName),
				p_e.Column.ColumnName);			
		}

		internal static void EvaluateExpressionAttribute(SmartContext p_SmartSession, DataColumnChangeEventArgs p_e)
		{
			if(p_e.Column.ExtendedProperties.ContainsKey("expressioncheck"))
			{
				if(p_e.ProposedValue == DBNull.Value)
					return;

				// The stored expression is HTML-decoded first, so operators such as < can be kept
				// encoded in the schema.
				string sExpression = HttpUtility.HtmlDecode(p_e.Column.ExtendedProperties["expressioncheck"].ToString());

				//change the #value# placeholder with the value being assigned
				//single quote for strings
				//#...# for datetime
				if (p_e.ProposedValue is string)
				{
					// Strings become quoted literals with embedded quotes doubled, so O'Brien
					// becomes 'O''Brien'.
					sExpression = sExpression.Replace("#value#", "'" + p_e.ProposedValue.ToString().Replace("'", "''") + "'");
				}
				else if (p_e.ProposedValue is DateTime)
				{
					DateTime datetime = (DateTime)p_e.ProposedValue;
					// Dates become a #MM/dd/yyyy H:m:s# literal. Month and day are two digits, but
					// the time parts are not padded, so 14:07:09 is written as 14:7:9.
					sExpression = sExpression.Replace("#value#", "#" + datetime.ToString("MM") + "/" + datetime.ToString("dd") + "/" + datetime.ToString("yyyy") + " " + datetime.Hour.ToString() + ":" + datetime.Minute.ToString() + ":" + datetime.Second.ToString() + "#");
				}
				else
				{
					// Other values use their ToString text with commas turned into dots, so a
					// decimal printed as 3,5 under a comma culture becomes 3.5. For example,
					// expression "#value# > 0" with value 5 evaluates "5 > 0".
					sExpression = sExpression.Replace("#value#", p_e.ProposedValue.ToString().Replace(",", "."));
				}

				// Compute must return a boolean; an expression that yields any other type fails
				// the cast.
				bool ok = (bool)m_evaluateDataTable.Compute(sExpression, "");
				if(!ok)
					throw new SmartDSValidationException(
						SmartDSErrorCodes.ValColExpressionCheck,
						string.Format(
						SmartDS.GetResourceString("colexpression"),
						p_e.ProposedValue, p_e.Column.ColumnName,
						p_e.Row.Table.TableName,
						sExpression),
						p_e.Column.ColumnName);
			}
		}

		internal static void EvaluateListAttribute(SmartContext p_SmartSession, DataColumnChangeEventArgs p_e)
		{
			if(p_e.Column.ExtendedProperties.ContainsKey("list"))
			{
				EvaluateRequiredAttribute(p_SmartSession, p_e);
				// As in minlength, a null or DBNull value that passed the required check is not
				// tested against the list.
				if(p_e.ProposedValue == null || p_e.ProposedValue == DBNull.Value)
					return;

				bool bError = false;
				bool bCaseSensitive = false;

				// Only the text TRUE, in any case, turns on case-sensitive matching; anything else
				// leaves matching case-insensitive.
				if (p_e.Column.ExtendedProperties.Contains("casesensitive"))
					if (p_e.Column.ExtendedProperties["casesensitive"].ToString().ToUpper() == "TRUE")
						bCaseSensitive = true;

				string[] listElement;
				string list = p_e.Column.ExtendedProperties["list"].ToString();
				if (bCaseSensitive)
				{
					// Case-sensitive matching compares the exact, untrimmed text against the
					// comma-split items.
					listElement = list.Split(',');
					if (Array.IndexOf(listElement, p_e.ProposedValue.ToString()) == -1 )
						bError=true;
				}
				else
				{
					// Both sides are uppercased, but only the proposed value is trimmed while list
					// items keep their spaces. With list "A, B" the value "b" fails because the
					// item is " B"; with list "A,B" the value "b " is accepted.
					listElement = list.ToUpper().Split(',');
					if (Array.IndexOf(listElement, p_e.ProposedValue.ToString().ToUpper().Trim() ) == -1 )
						bError=true;
				}
				if(bError)
					throw new SmartDSValidationException(
						SmartDSErrorCodes.ValColExpressionNotAllowed,
						string.Format(
						SmartDS.GetResourceString("listexpression"),
						p_e.ProposedValue, p_e.Column.ColumnName,
						p_e.Row.Table.TableName,
						list),
						p_e.Column.ColumnName);
			}
		}
		internal static void EvaluateRegExAttribute(SmartContext p_SmartSession, DataColumnChangeEventArgs p_e)
		{
			// A null or DBNull value is left to the required check, as minlength does.
			if(p_e.Column.ExtendedProperties.ContainsKey("regexpconstraint")
				&& p_e.ProposedValue != null && p_e.ProposedValue != DBNull.Value)
			{
				string sError;
				// Any non-zero result rejects the value; the thrown message is built from the
				// "regexpression" resource rather than from the out text.
				int result = CRegExValidate.ValidateRegEx(
					p_e.Column.ExtendedProperties["regexpconstraint"].ToString(), 
					p_e.ProposedValue.ToString(), 
					out sError);
				if(result != 0)
					throw new SmartDSValidationException(
						SmartDSErrorCodes.ValColNotAllowedValueByRegEx,					 
						string.Format(
						SmartDS.GetResourceString("regexpression"),
						p_e.ProposedValue, p_e.Column.ColumnName,
						p_e.Row.Table.TableName,
						p_e.Column.ExtendedProperties["regexpconstraint"]),
						p_e.Column.ColumnName);
			}
		}
		#endregion
	}
}
