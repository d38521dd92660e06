using VALLAREX.Utils.Trace;
using VALLAREX.Cosmo.Interop.Plugins;


namespace VALLAREX.Cosmo.Interop.Plugins.DataBankManagers
{
    /// <summary>
    /// COSMO client uses this interface. COSMO Fill call this method to retieve a page
    /// </summary>
    public interface IDataBanksInvoker
    {
        /// <summary>
        /// Open the Page identified by Databank's Name and Bookmark, on indicated language
        /// </summary>
        /// <param name="dataBankName">Databank Name and bookmark are used to access the databank page</param>
        /// <param name="bookmark">Bookmark is a key:value paired string delimited by : and separated by &.
        /// For example to show URL/{PageName}.aspx on languange IT you should set Bookmark='PageName=Page1' and displayLanguage=IT</param>
        /// <param name="displayLanguage">The language of the page</param>
        void OpenPage(string dataBankName, string bookmark, string displayLanguage);
    }
}
