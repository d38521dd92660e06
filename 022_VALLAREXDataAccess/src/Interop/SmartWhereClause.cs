/*
 * Holds WHERE clause text with named placeholders, plus the list of SmartWhereClauseParam values
 * that fill them. ToString(suffix) and AppendParameters(cmd, suffix) must receive the same suffix,
 * so the renamed placeholders in the text match the parameter names added to the command. This
 * lets one clause be used more than once in a single command. The static helpers map CLR types to
 * SmartDbType or to ADO.NET DbType.
 */
using System;
using System.Collections;
using System.Data;
using System.Text.RegularExpressions;
using VALLAREX.DataAccess.Core;

namespace VALLAREX.DataAccess.Interop
{
	/// <summary>
	/// Parameterized where clause with its list of parameters
	/// </summary>
	[Serializable]
	public class SmartWhereClause
	{
		#region private fields
		private string m_parameterizdwhere;
		private ArrayList m_FilterClauseParams = new ArrayList();
		#endregion

		#region public properties
		public ArrayList FilterClauseParams
		{
			get
			{
				return m_FilterClauseParams;
			}
		}

		/// <summary>
		/// Parameterized where clause, an empty value becomes " 1=1 "
		/// </summary>
		public string ParameterizdWhere
		{
			get
			{
				return m_parameterizdwhere;
			}
			set
			{
				// Whitespace-only text becomes " 1=1 ", which is always true, so the clause can be
				// dropped into a query unchanged. A null value throws NullReferenceException from
				// Trim.
				if (value.Trim() == "")
				{
					m_parameterizdwhere = " 1=1 ";
					return;
				}
				m_parameterizdwhere = value;
			}
		}
		#endregion

		#region constructors
		public SmartWhereClause(string p_parameterizdwhere, SmartWhereClauseParam p_SmartWhereClauseParam)
		{
			ParameterizdWhere = p_parameterizdwhere;
			AddParameter(p_SmartWhereClauseParam);
		}

		public SmartWhereClause()
		{
			ParameterizdWhere = "";
		}

		public SmartWhereClause(string p_parameterizdwhere)
		{
			ParameterizdWhere = p_parameterizdwhere;
		}
		#endregion

		#region public methods
		public override string ToString()
		{
			return m_parameterizdwhere;
		}

		/// <summary>
		/// Returns the where clause with every parameter name followed by the given suffix
		/// </summary>
		/// <param name="p_suffix">Suffix appended to the parameter names, "1" leaves them unchanged</param>
		public string ToString(string p_suffix)
		{
			// "1" counts as no suffix here and in AppendParameters; the parameterless
			// AppendParameters passes "", which also leaves names unchanged.
			if (p_suffix == "1")
				return m_parameterizdwhere;

			// Names are escaped so characters such as $ or . match literally, and $ in the
			// replacement is doubled so it is not read as a group reference. For example, suffix
			// "_2" turns "@id = @id" into "@id_2 = @id_2", matching the parameter
			// AppendParameters(cmd, "_2") adds.
			string where = m_parameterizdwhere;
			// Only whole parameter names are replaced: a name is not matched when a word character
			// follows it, so @p and @p1 with suffix "_2" turn "@p1" into "@p1_2".
			foreach (SmartWhereClauseParam param in FilterClauseParams)
			{
				where = Regex.Replace(where, Regex.Escape(param.Name) + @"(?!\w)", (param.Name + p_suffix).Replace("$", "$$"));
			}
			return where;
		}

		public void AppendParameters(IDbCommand p_cmd)
		{
			AppendParameters(p_cmd, "");
		}

		public void AppendParameters(IDbCommand p_cmd, string p_paramsuffix)
		{
			IDbDataParameter dbParameter;
			foreach (SmartWhereClauseParam param in FilterClauseParams)
			{
				dbParameter = p_cmd.CreateParameter();
				// Mirrors ToString(p_suffix): "1" keeps the original name, and any other suffix,
				// including "", is appended.
				if (p_paramsuffix != "1")
					dbParameter.ParameterName = param.Name + p_paramsuffix;
				else
					dbParameter.ParameterName = param.Name;
				dbParameter.Value = param.Value;
				// The enum cast keeps the numeric value, so each SmartDbType member is sent as the
				// DbType with the same number.
				dbParameter.DbType = (DbType)param.SmartDbType;
				p_cmd.Parameters.Add(dbParameter);
			}
		}

		public void AddParameter(SmartWhereClauseParam l_FilterClauseParam)
		{
			FilterClauseParams.Add(l_FilterClauseParam);
		}

		public void AddParameter(string p_name, object p_value, SmartDbType p_SmartDbType)
		{
			// Names are not checked for duplicates; two parameters with one name are both added to
			// the command.
			FilterClauseParams.Add(new SmartWhereClauseParam(p_name, p_value, p_SmartDbType));
		}

		public static SmartDbType GetSmartDbType(Type p_Type)
		{
			// Matching uses the type's full name in upper case, so only the listed types map.
			// Nullable types such as int? have a different name and, like char or unsigned types,
			// reach the default branch and throw.
			switch (p_Type.ToString().ToUpper())
			{
				case "SYSTEM.STRING":
					return SmartDbType.String;
				case "SYSTEM.DATETIME":
					return SmartDbType.DateTime;
				case "SYSTEM.TIMESPAN":
					return SmartDbType.Time;
				case "SYSTEM.DOUBLE":
					return SmartDbType.Double;
				case "SYSTEM.INT16":
					return SmartDbType.Int16;
				case "SYSTEM.INT32":
					return SmartDbType.Int32;
				case "SYSTEM.INT64":
					return SmartDbType.Int64;
				case "SYSTEM.BYTE":
					return SmartDbType.Byte;
				case "SYSTEM.BOOLEAN":
					return SmartDbType.Boolean;
				case "SYSTEM.BYTE[]":
					return SmartDbType.Binary;
				case "SYSTEM.DECIMAL":
					return SmartDbType.Decimal;
				case "SYSTEM.SINGLE":
					return SmartDbType.Single;
				case "SYSTEM.GUID":
					return SmartDbType.Guid;
				default:
					throw new Exception("Unkwown db type, DataType: " + p_Type.ToString());
			}
		}

		/// <summary>
		/// Uses the same table as GetSmartDbType but returns the ADO.NET DbType directly.
		/// </summary>
		public static DbType GetDbTypeDb(Type p_Type)
		{
			switch (p_Type.ToString().ToUpper())
			{
				case "SYSTEM.STRING":
					return DbType.String;
				case "SYSTEM.DATETIME":
					return DbType.DateTime;
				case "SYSTEM.TIMESPAN":
					return DbType.Time;
				case "SYSTEM.DOUBLE":
					return DbType.Double;
				case "SYSTEM.INT16":
					return DbType.Int16;
				case "SYSTEM.INT32":
					return DbType.Int32;
				case "SYSTEM.INT64":
					return DbType.Int64;
				case "SYSTEM.BYTE":
					return DbType.Byte;
				case "SYSTEM.BOOLEAN":
					return DbType.Boolean;
				case "SYSTEM.BYTE[]":
					return DbType.Binary;
				case "SYSTEM.DECIMAL":
					return DbType.Decimal;
				case "SYSTEM.SINGLE":
					return DbType.Single;
				case "SYSTEM.GUID":
					return DbType.Guid;
				default:
					throw new Exception("Unkwown db type, DataType: " + p_Type.ToString());
			}
		}
		#endregion
	}
}
