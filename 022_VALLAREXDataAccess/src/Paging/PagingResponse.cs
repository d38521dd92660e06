/*
 * Result of a paged query. The counts and the current page start at -1, meaning not set, and are
 * filled through public Set methods. DataTable stays null until SetDataTable is called.
 */
using System.Data;

namespace VALLAREX.DataAccess.Paging
{
	public class PagingResponse
	{
		private int m_PageCount = -1;

		public int PageCount
		{
			get
			{
				return m_PageCount;
			}
		}

		private int m_RecordCount = -1;

		public int RecordCount
		{
			get
			{
				return m_RecordCount;
			}
		}

		public void SetRecordCount(int value)
		{
			m_RecordCount = value;
		}

		public void SetPageCount(int value)
		{
			m_PageCount = value;
		}

		private int m_CurrentPage = -1;

		public void SetCurrentPage(int value)
		{
			m_CurrentPage = value;
		}

		public int CurrentPage
		{
			get
			{
				return m_CurrentPage;
			}
		}

		private DataTable m_DataTable;

		public DataTable DataTable
		{
			get
			{
				return m_DataTable;
			}
		}

		public void SetDataTable(DataTable value)
		{
			m_DataTable = value;
		}
		
		public PagingResponse()
		{
		}

	}
}
