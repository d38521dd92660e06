using VALLAREX.DataAccess.Utils;

namespace VALLAREX.DataAccess.Paging
{
    /// <summary>
    /// Provides data paging functionality
    /// </summary>
    public interface IPagingService
    {
        /// <summary>
        /// Gets a PagingResponse with data info
        /// according to the specified parameters on the
        /// PagingRequest <paramref name="pPagingRequest"/>
        /// </summary>
        /// <param name="pPagingRequest">The specified parameters for which data to return</param>
        /// <returns>A PagingResponse, containing the requested data</returns>
        PagingResponse GetPage(PagingRequest pPagingRequest);
    }
}
