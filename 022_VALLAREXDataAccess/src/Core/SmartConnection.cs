using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Npgsql;
using VALLAREX.DataAccess.Utils;

namespace VALLAREX.DataAccess.Core
{
	/// <summary>
	/// A database connection chosen by the DbStackType of its ConnectionStringInfo: PostgreSQL
	/// through Npgsql, SQL Server through SqlClient. Transactions nest: the first BeginTransaction
	/// starts the provider transaction, the later ones are savepoints inside it. Commands created
	/// from the connection run in whichever transaction is open.
	/// </summary>
	public class SmartConnection : IDisposable
	{
		/// <summary>
		/// The connections currently open, closed by ShutDown.
		/// </summary>
		private static List<SmartConnection> ms_OpenConnections = new List<SmartConnection>();

		private ConnectionStringInfo m_ConnectionStringInfo;
		private DbConnection m_DbConnection;
		private DbTransaction m_DbTransaction = null;
		private List<SmartTransaction> m_Transactions = new List<SmartTransaction>();
		private int m_SavepointCounter = 0;

		public SmartConnection(ConnectionStringInfo p_ConnectionStringInfo)
		{
			if (p_ConnectionStringInfo == null)
			{
				throw new SmartException("Provided ConnectionStringInfo is null", SmartExceptionCodes.CONFIGURATION_ERROR);
			}
			m_ConnectionStringInfo = p_ConnectionStringInfo;
			switch (p_ConnectionStringInfo.DbStackType)
			{
				case DbStackType.PostgreSQLNpgsql:
					m_DbConnection = new NpgsqlConnection(p_ConnectionStringInfo.ActualCnstring);
					break;
				case DbStackType.SQLClient:
					m_DbConnection = new SqlConnection(p_ConnectionStringInfo.ActualCnstring);
					break;
				default:
					throw new SmartException("UnHandled DbStackType=" + p_ConnectionStringInfo.DbStackType, SmartExceptionCodes.CONFIGURATION_ERROR);
			}
		}

		public ConnectionStringInfo ConnectionStringInfo
		{
			get { return m_ConnectionStringInfo; }
		}

		public ConnectionState State
		{
			get { return m_DbConnection.State; }
		}

		public string Database
		{
			get { return m_DbConnection.Database; }
		}

		internal DbConnection DbConnection
		{
			get { return m_DbConnection; }
		}

		/// <summary>
		/// The provider transaction that commands join, or null outside a transaction.
		/// </summary>
		internal DbTransaction DbTransaction
		{
			get { return m_DbTransaction; }
		}

		/// <summary>
		/// Provider exceptions (NpgsqlException, SqlException, SocketException...) reach the caller
		/// unwrapped.
		/// </summary>
		public void Open()
		{
			m_DbConnection.Open();
			lock (ms_OpenConnections)
			{
				ms_OpenConnections.Add(this);
			}
		}

		/// <summary>
		/// A transaction still open is rolled back by the provider when the connection closes.
		/// </summary>
		public void Close()
		{
			m_Transactions.Clear();
			m_DbTransaction = null;
			m_DbConnection.Close();
			lock (ms_OpenConnections)
			{
				ms_OpenConnections.Remove(this);
			}
		}

		public void Dispose()
		{
			Close();
			m_DbConnection.Dispose();
		}

		public SmartTransaction BeginTransaction()
		{
			SmartTransaction l_SmartTransaction;
			if (m_DbTransaction == null)
			{
				m_DbTransaction = m_DbConnection.BeginTransaction();
				l_SmartTransaction = new SmartTransaction(this, null);
			}
			else
			{
				m_SavepointCounter++;
				string l_Savepoint = "smartsp" + m_SavepointCounter;
				if (m_DbTransaction is NpgsqlTransaction)
					((NpgsqlTransaction)m_DbTransaction).Save(l_Savepoint);
				else
					((SqlTransaction)m_DbTransaction).Save(l_Savepoint);
				l_SmartTransaction = new SmartTransaction(this, l_Savepoint);
			}
			m_Transactions.Add(l_SmartTransaction);
			return l_SmartTransaction;
		}

		/// <summary>
		/// Ends the given transaction and any transaction begun after it and still open. False when
		/// it had already ended.
		/// </summary>
		internal bool fr_EndTransaction(SmartTransaction p_SmartTransaction, bool p_Commit)
		{
			int l_Index = m_Transactions.IndexOf(p_SmartTransaction);
			if (l_Index < 0)
			{
				return false;
			}
			m_Transactions.RemoveRange(l_Index, m_Transactions.Count - l_Index);
			string l_Savepoint = p_SmartTransaction.Savepoint;
			if (l_Savepoint == null)
			{
				DbTransaction l_DbTransaction = m_DbTransaction;
				m_DbTransaction = null;
				if (p_Commit)
					l_DbTransaction.Commit();
				else
					l_DbTransaction.Rollback();
				l_DbTransaction.Dispose();
			}
			else if (m_DbTransaction is NpgsqlTransaction)
			{
				NpgsqlTransaction l_NpgsqlTransaction = (NpgsqlTransaction)m_DbTransaction;
				if (!p_Commit)
					l_NpgsqlTransaction.Rollback(l_Savepoint);
				l_NpgsqlTransaction.Release(l_Savepoint);
			}
			else if (!p_Commit)
			{
				// SQL Server has no release: a committed savepoint simply stays in the transaction.
				((SqlTransaction)m_DbTransaction).Rollback(l_Savepoint);
			}
			return true;
		}

		public SmartCommand CreateCommand()
		{
			return new SmartCommand(this, "");
		}

		public SmartCommand CreateCommand(string p_CommandText)
		{
			return new SmartCommand(this, p_CommandText);
		}

		public SmartDataAdapter CreateDataAdapter(string p_SelectCommandText)
		{
			return new SmartDataAdapter(CreateCommand(p_SelectCommandText));
		}

		public SmartDataAdapter CreateDataAdapter(SmartCommand p_SelectCommand)
		{
			return new SmartDataAdapter(p_SelectCommand);
		}

		/// <summary>
		/// Empties the provider's pool, so that no idle connection holds a database (needed
		/// before a CREATE or DROP DATABASE that uses it as template).
		/// </summary>
		public static void ClearAllPools(DbStackType p_DbStackType)
		{
			switch (p_DbStackType)
			{
				case DbStackType.PostgreSQLNpgsql:
					NpgsqlConnection.ClearAllPools();
					break;
				case DbStackType.SQLClient:
					SqlConnection.ClearAllPools();
					break;
				default:
					throw new SmartException("UnHandled DbStackType=" + p_DbStackType, SmartExceptionCodes.CONFIGURATION_ERROR);
			}
		}

		/// <summary>
		/// Closes every connection still open; with p_ClearPools the provider pools are emptied
		/// too. Called once when the program ends its work.
		/// </summary>
		public static void ShutDown(bool p_ClearPools)
		{
			SmartConnection[] l_Open;
			lock (ms_OpenConnections)
			{
				l_Open = ms_OpenConnections.ToArray();
			}
			foreach (SmartConnection l_SmartConnection in l_Open)
			{
				l_SmartConnection.Close();
			}
			if (p_ClearPools)
			{
				ClearAllPools(DbStackType.PostgreSQLNpgsql);
				ClearAllPools(DbStackType.SQLClient);
			}
		}
	}
}
