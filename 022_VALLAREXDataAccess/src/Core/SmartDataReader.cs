using System;
using System.Data.Common;

namespace VALLAREX.DataAccess.Core
{
	/// <summary>
	/// Forward-only rows of a SmartCommand. Close it before the connection runs another command.
	/// </summary>
	public class SmartDataReader
	{
		private DbDataReader m_DbDataReader;

		internal SmartDataReader(DbDataReader p_DbDataReader)
		{
			m_DbDataReader = p_DbDataReader;
		}

		public object this[string p_ColumnName]
		{
			get { return m_DbDataReader[p_ColumnName]; }
		}

		public bool Read()
		{
			try
			{
				return m_DbDataReader.Read();
			}
			catch (Exception l_Exception)
			{
				throw SmartCommand.fr_Translate(l_Exception);
			}
		}

		public void Close()
		{
			m_DbDataReader.Close();
		}
	}
}
