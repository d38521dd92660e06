using System;

namespace VALLAREX.DataAccess.Paging
{
    /// <summary>
    /// Enumeration of data options for each page to return
    /// </summary>
    [Flags]
    public enum InfoToReturn
    {
        /// <summary>
        /// Tell the service that we want page data first.
        /// </summary>
        Data = 1,
        /// <summary>
        /// Tell the service that we want dataset record count.
        /// </summary>
        RecordCount = 2,
        /// <summary>
        /// Tell the service that we want dataset page count.
        /// </summary>
        PageCount = 4
    }
}
