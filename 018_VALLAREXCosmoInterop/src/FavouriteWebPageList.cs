/*
 * A serializable set of four page strings, each starting as an empty string rather than null.
 * FromWKFavouriteWebPages builds a new instance and copies the four values one by one from a
 * WKFavouriteWebPageList. After that, reassigning a property on either object does not change the
 * other.
 */
using System;
using VALLAREX.Cosmo.Interop;

namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Summary description for FavouriteWebPageList
    /// </summary>
    [Serializable()]
    public class FavouriteWebPageList
    {
        private string productNews = string.Empty;
        private string homePage = string.Empty;
        private string helpDesk = string.Empty;
        private string teleAssistence = string.Empty;
        public string ProductNewsPage
        {
            get { return productNews; }
            set { productNews = value; }
        }

        public string HomePage
        {
            get { return homePage; }
            set { homePage = value; }
        }

        public string HelpDesk
        {
            get { return helpDesk; }
            set { helpDesk = value; }
        }

        public string TeleAssistence
        {
            get { return teleAssistence; }
            set { teleAssistence = value; }
        }

        internal static FavouriteWebPageList FromWKFavouriteWebPages(Interop.Plugins.DataManager.WKFavouriteWebPageList wkFavouriteWebPageList)
        {
            // The source values are assigned as they are, so a null in the source replaces the
            // empty-string default with null.
            FavouriteWebPageList favouriteWebPageList = new FavouriteWebPageList();
            favouriteWebPageList.ProductNewsPage = wkFavouriteWebPageList.ProductNewsPage;
            favouriteWebPageList.HomePage = wkFavouriteWebPageList.HomePage;
            favouriteWebPageList.HelpDesk = wkFavouriteWebPageList.HelpDesk;
            favouriteWebPageList.TeleAssistence = wkFavouriteWebPageList.TeleAssistence;
            return favouriteWebPageList;
        }
    }
}
