/*
 * Carries search criteria for documents: an object code, a type string, an ActiveContentType, a
 * date range and a product, all exposed through plain properties with no validation and no checks
 * between them.
 */
using System;
namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Summary description for DocumentFilter.
    /// </summary>
    [Serializable]
    public class DocumentFilter
    {
        /// <remarks>
        /// String.Empty for "ALL"
        /// "2004" for 2004
        /// </remarks>
        private String objectCodeFilter = String.Empty;

        /// <summary>
        /// "", "AltroGruppo1"(, "AltroGruppo2" )
        /// "FATUCAliqued1" or "FATUCAliqual1"
        /// </summary>
        private String type = String.Empty;

        /// <summary>
        /// Null until assigned; nothing here builds it from Type or ObjectCodeFilter.
        /// </summary>
        private ActiveContentType activeContentType;
        /// <summary>
        /// Raw Int64 values that default to 0; this class applies no unit or range check and does
        /// not require DateFrom to be at or before DateTo.
        /// </summary>
        private Int64 dateFrom;
        private Int64 dateTo;
        private String product = String.Empty;

        /// <summary>
        /// Leaves every field at its initializer: strings empty, dates 0, content type null.
        /// </summary>
        public DocumentFilter()
        {
        }

        #region Properties
        public String ObjectCodeFilter
        {
            set { objectCodeFilter = value; }
            get { return objectCodeFilter; }
        }

        public String Type
        {
            set { type = value; }
            get { return type; }
        }

        public ActiveContentType ActiveContentType
        {
            set { activeContentType = value; }
            get { return activeContentType; }
        }

        public Int64 DateFrom
        {
            set { dateFrom = value; }
            get { return dateFrom; }
        }

        public Int64 DateTo
        {
            set { dateTo = value; }
            get { return dateTo; }
        }

        public String Product
        {
            set { product = value; }
            get { return product; }
        }
        #endregion // Properties
    }
}
