using System;
using System.Data.Common;
using System.Data.SqlClient;
using System.Text;
using Npgsql;

namespace VALLAREX.DataAccess.Core
{
	/// <summary>
	/// A command on a SmartConnection, run in the connection's open transaction if any. The SQL
	/// names its parameters ":name" on every engine; for SqlClient they become "@name". Provider
	/// errors come out as SmartException (FkViolationException for a foreign key) with the
	/// provider's exception as InnerException.
	/// </summary>
	public class SmartCommand : IDisposable
	{
		private SmartConnection m_Connection;
		private DbCommand m_DbCommand;
		private string m_CommandText;
		private SmartParameterCollection m_Parameters;

		internal SmartCommand(SmartConnection p_Connection, string p_CommandText)
		{
			m_Connection = p_Connection;
			m_DbCommand = p_Connection.DbConnection.CreateCommand();
			m_CommandText = p_CommandText;
			m_Parameters = new SmartParameterCollection(m_DbCommand.Parameters);
		}

		public string CommandText
		{
			get { return m_CommandText; }
			set { m_CommandText = value; }
		}

		public int CommandTimeout
		{
			get { return m_DbCommand.CommandTimeout; }
			set { m_DbCommand.CommandTimeout = value; }
		}

		public SmartParameterCollection Parameters
		{
			get { return m_Parameters; }
		}

		internal SmartConnection Connection
		{
			get { return m_Connection; }
		}

		public SmartParameter CreateParameter()
		{
			return new SmartParameter(m_DbCommand.CreateParameter());
		}

		public SmartParameter CreateParameter(string p_ParameterName, SmartDbType p_SmartDbType)
		{
			SmartParameter l_SmartParameter = CreateParameter();
			l_SmartParameter.ParameterName = p_ParameterName;
			l_SmartParameter.SmartDataType = p_SmartDbType;
			return l_SmartParameter;
		}

		public SmartParameter CreateParameter(string p_ParameterName, SmartDbType p_SmartDbType, object p_Value)
		{
			SmartParameter l_SmartParameter = CreateParameter(p_ParameterName, p_SmartDbType);
			l_SmartParameter.Value = p_Value;
			return l_SmartParameter;
		}

		public int ExecuteNonQuery()
		{
			try
			{
				return fr_PrepareDbCommand().ExecuteNonQuery();
			}
			catch (Exception l_Exception)
			{
				throw fr_Translate(l_Exception);
			}
		}

		public object ExecuteScalar()
		{
			try
			{
				return fr_PrepareDbCommand().ExecuteScalar();
			}
			catch (Exception l_Exception)
			{
				throw fr_Translate(l_Exception);
			}
		}

		public SmartDataReader ExecuteReader()
		{
			try
			{
				return new SmartDataReader(fr_PrepareDbCommand().ExecuteReader());
			}
			catch (Exception l_Exception)
			{
				throw fr_Translate(l_Exception);
			}
		}

		public void Prepare()
		{
			try
			{
				fr_PrepareDbCommand().Prepare();
			}
			catch (Exception l_Exception)
			{
				throw fr_Translate(l_Exception);
			}
		}

		public void Dispose()
		{
			m_DbCommand.Dispose();
		}

		/// <summary>
		/// Brings the provider command up to date: text, open transaction, forced timeout.
		/// </summary>
		internal DbCommand fr_PrepareDbCommand()
		{
			if (m_Connection.ConnectionStringInfo.DbStackType == DbStackType.SQLClient)
				m_DbCommand.CommandText = pf_ColonToAtParameters(m_CommandText);
			else
				m_DbCommand.CommandText = m_CommandText;
			m_DbCommand.Transaction = m_Connection.DbTransaction;
			if (m_Connection.ConnectionStringInfo.ForcedCommandTimeout > 0)
				m_DbCommand.CommandTimeout = m_Connection.ConnectionStringInfo.ForcedCommandTimeout;
			return m_DbCommand;
		}

		/// <summary>
		/// Turns each ":name" of a parameter of this command into "@name", leaving quoted text,
		/// comments and "::" casts alone.
		/// </summary>
		private string pf_ColonToAtParameters(string p_Sql)
		{
			if (m_Parameters.Count == 0 || string.IsNullOrEmpty(p_Sql))
				return p_Sql;
			StringBuilder l_Result = new StringBuilder(p_Sql.Length);
			int i = 0;
			while (i < p_Sql.Length)
			{
				char c = p_Sql[i];
				int l_End = SqlText.SkipQuotedOrComment(p_Sql, i);
				if (l_End > i)
				{
					l_Result.Append(p_Sql, i, l_End - i);
					i = l_End;
					continue;
				}
				if (c == ':' && i + 1 < p_Sql.Length && p_Sql[i + 1] == ':')
				{
					l_Result.Append("::");
					i += 2;
					continue;
				}
				if (c == ':')
				{
					int l_NameEnd = i + 1;
					while (l_NameEnd < p_Sql.Length && (char.IsLetterOrDigit(p_Sql[l_NameEnd]) || p_Sql[l_NameEnd] == '_'))
						l_NameEnd++;
					if (l_NameEnd > i + 1 && m_Parameters.Contains(p_Sql.Substring(i + 1, l_NameEnd - i - 1)))
					{
						l_Result.Append('@');
						i++;
						continue;
					}
				}
				l_Result.Append(c);
				i++;
			}
			return l_Result.ToString();
		}

		/// <summary>
		/// Wraps a provider exception in a SmartException whose code tells the kind of failure.
		/// </summary>
		internal static Exception fr_Translate(Exception p_Exception)
		{
			if (p_Exception is SmartException)
				return p_Exception;
			PostgresException l_PostgresException = p_Exception as PostgresException;
			SqlException l_SqlException = p_Exception as SqlException;
			string l_SqlState = l_PostgresException != null ? l_PostgresException.SqlState : null;
			int l_Number = l_SqlException != null ? l_SqlException.Number : 0;
			if (l_SqlState == "23503" || l_Number == 547)
				return new FkViolationException(p_Exception.Message, p_Exception, SmartExceptionCodes.FK_VIOLATION, l_PostgresException != null ? l_PostgresException.TableName : "");
			SmartExceptionCodes l_Code = SmartExceptionCodes.GENERIC_DATA_ERROR;
			if (l_SqlState == "23505" || l_Number == 2627 || l_Number == 2601)
				l_Code = SmartExceptionCodes.PK_VIOLATION;
			else if (l_SqlState == "22001" || l_Number == 8152)
				l_Code = SmartExceptionCodes.DATA_TOOLONG;
			else if (l_SqlState == "57014" || l_Number == -2 || p_Exception.InnerException is TimeoutException)
				l_Code = SmartExceptionCodes.CMDTIMEOUT;
			return new SmartException(p_Exception.Message, l_Code, p_Exception);
		}
	}
}
