/*
 * Describes one paged query: connection, SQL, ordering, page size, page number, parameters and
 * which results to produce. The constructors check the inputs, and afterwards every value is
 * exposed only through read-only properties.
 */
using System;
using VALLAREX.DataAccess.Utils;
using VALLAREX.Utils;

namespace VALLAREX.DataAccess.Paging
{
	[Serializable]
	public class PagingRequest
	{
		#region private fields
		/// <summary>
		/// Both constructors overwrite this default with the caller's value.
		/// </summary>
		private InfoToReturn m_InfoToReturn = InfoToReturn.Data | InfoToReturn.RecordCount;
		/// <summary>
		/// Stays at its default unless the eight-argument constructor is used.
		/// </summary>
		private VALLAREX.DataAccess.Utils.MacroResolverOptions m_macroResolverOptions;
		private VALLAREX.DataAccess.Utils.ConnectionStringInfo m_ConnectionStringInfo;
		private int m_RequestedPage;
		private int m_RecordsInPage;
		private string m_SQL;
		private string m_OrderBy;
		private PagingParameters m_Filters = new PagingParameters();
		#endregion

		#region public properties
		public VALLAREX.DataAccess.Utils.MacroResolverOptions MacroResolverOptions
		{
			get
			{
				return m_macroResolverOptions;
			}
		}

		public VALLAREX.DataAccess.Utils.ConnectionStringInfo ConnectionStringInfo
		{
			get
			{
				return m_ConnectionStringInfo;
			}
		}

		public int RequestedPage
		{
			get
			{
				return m_RequestedPage;
			}
		}

		public InfoToReturn InfoToReturn
		{
			get
			{
				return m_InfoToReturn;
			}
		}

		public int RecordsInPage
		{
			get
			{
				return m_RecordsInPage;
			}
		}

		public string SQL
		{
			get
			{
				return m_SQL;
			}
		}

		public PagingParameters Parameters
		{
			get
			{
				return m_Filters;
			}
		}

		public string OrderBy
		{
			get
			{
				return m_OrderBy;
			}
		}
		#endregion

		#region constructors
		public PagingRequest(ConnectionStringInfo pConnectionStringInfo
			, InfoToReturn pInfoToReturn
			, int pRecordsInPage
			, int pRequestedPage
			, string pSQL
			, PagingParameters pPagingParameters
			, string pOrderBy
			, MacroResolverOptions pMacroResolverOptions)
			: this(pConnectionStringInfo
			, pInfoToReturn
			, pRecordsInPage
			, pRequestedPage
			, pSQL
			, pPagingParameters
			, pOrderBy)
		{
			m_macroResolverOptions = pMacroResolverOptions;
		}

		public PagingRequest(ConnectionStringInfo pConnectionStringInfo
			, InfoToReturn pInfoToReturn
			, int pRecordsInPage
			, int pRequestedPage
			, string pSQL
			, PagingParameters pPagingParameters
			, string pOrderBy)
		{
			// Connection and SQL are always required. Requesting Data also requires an ORDER BY,
			// and requesting Data or PageCount requires at least one record per page and a page
			// number of 1 or more. A request for RecordCount alone passes with page 0 and page
			// size 0.
			if(pConnectionStringInfo == null)
				throw new Exception("pConnectionStringInfo is Nothing");
			if(string.IsNullOrEmpty(pSQL))
				throw new Exception("pSQL is Nothing");
			if((pInfoToReturn & InfoToReturn.Data) == InfoToReturn.Data
				&& string.IsNullOrEmpty(pOrderBy))
				throw new Exception("pOrderBy is Nothing");
			if(((pInfoToReturn & InfoToReturn.Data) == InfoToReturn.Data 
					| (pInfoToReturn & InfoToReturn.PageCount) == InfoToReturn.PageCount)
				&& pRecordsInPage < 1)
				throw new Exception("pRecordsPerPage <1"); 
			if(((pInfoToReturn & InfoToReturn.Data) == InfoToReturn.Data 
					| (pInfoToReturn & InfoToReturn.PageCount) == InfoToReturn.PageCount)
					&& pRequestedPage < 1)
				throw new Exception("pRequestedPage<1"); 

			m_ConnectionStringInfo = pConnectionStringInfo;
			m_InfoToReturn = pInfoToReturn;
			m_SQL = pSQL;
			m_OrderBy = pOrderBy;
			m_RecordsInPage = pRecordsInPage;
			m_RequestedPage = pRequestedPage;
			// The list is stored as passed; a null argument replaces the empty default, so
			// Parameters can then be null.
			m_Filters = pPagingParameters;
		}
		#endregion
	}
}
