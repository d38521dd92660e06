using System;

namespace VALLAREX.DataAccess.Core
{
	/// <summary>
	/// A transaction of a SmartConnection: the outermost one is the provider transaction, a
	/// nested one a savepoint in it. Disposing it without Commit rolls it back; Commit or Rollback
	/// of a transaction already ended (or ended with an outer one) does nothing.
	/// </summary>
	public class SmartTransaction : IDisposable
	{
		private SmartConnection m_Connection;
		private string m_Savepoint;

		internal SmartTransaction(SmartConnection p_Connection, string p_Savepoint)
		{
			m_Connection = p_Connection;
			m_Savepoint = p_Savepoint;
		}

		/// <summary>
		/// Null for the outermost transaction.
		/// </summary>
		internal string Savepoint
		{
			get { return m_Savepoint; }
		}

		public void Commit()
		{
			m_Connection.fr_EndTransaction(this, true);
		}

		public void Rollback()
		{
			m_Connection.fr_EndTransaction(this, false);
		}

		public void Dispose()
		{
			if (m_Connection.State == System.Data.ConnectionState.Open)
			{
				Rollback();
			}
		}
	}
}
