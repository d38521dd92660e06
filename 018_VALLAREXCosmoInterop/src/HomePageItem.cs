/*
 * Pairs an ActiveContentType with an object code for one item, storing both as given and leaving
 * them settable afterwards. The STATUS_ constants are declared here, but nothing in this class
 * reads them.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Summary description for HomePageItem.
    /// </summary>
    [Serializable]
    public class HomePageItem
    {
        public const string STATUS_UPDATE_TODO_1 = "1";
        public const string STATUS_DOCUMENT_2 = "2";
        public const string STATUS_UPDATED_3 = "3";

        private ActiveContentType activeContentType;
        private String objectCode = String.Empty;

        /// <summary>
        /// Either argument may be null; the constructor does not check.
        /// </summary>
        public HomePageItem(ActiveContentType activeContentType, String objectCode)
        {
            this.objectCode = objectCode;
            this.activeContentType = activeContentType;
        }

        #region Properties
        public String ObjectCode
        {
            set { objectCode = value; }
            get { return objectCode; }
        }

        public ActiveContentType ActiveContentType
        {
            set { activeContentType = value; }
            get { return activeContentType; }
        }
        #endregion // Properties
    }
}
