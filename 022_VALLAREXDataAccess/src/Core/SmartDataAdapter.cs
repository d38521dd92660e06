using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Npgsql;

namespace VALLAREX.DataAccess.Core
{
	/// <summary>
	/// Fills a DataTable from the select of a SmartCommand, in the connection's open transaction.
	/// </summary>
	public class SmartDataAdapter : IDisposable
	{
		private SmartCommand m_SelectCommand;
		private DbDataAdapter m_DbDataAdapter;

		internal SmartDataAdapter(SmartCommand p_SelectCommand)
		{
			m_SelectCommand = p_SelectCommand;
			if (p_SelectCommand.Connection.ConnectionStringInfo.DbStackType == DbStackType.SQLClient)
				m_DbDataAdapter = new SqlDataAdapter();
			else
				m_DbDataAdapter = new NpgsqlDataAdapter();
		}

		public int Fill(DataTable p_DataTable)
		{
			try
			{
				m_DbDataAdapter.SelectCommand = m_SelectCommand.fr_PrepareDbCommand();
				return m_DbDataAdapter.Fill(p_DataTable);
			}
			catch (Exception l_Exception)
			{
				throw SmartCommand.fr_Translate(l_Exception);
			}
		}

		public void Dispose()
		{
			m_DbDataAdapter.Dispose();
		}
	}
}
