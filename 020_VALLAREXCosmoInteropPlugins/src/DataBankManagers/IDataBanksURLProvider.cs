using VALLAREX.Utils.Trace;
using VALLAREX.Cosmo.Interop.Plugins;


namespace VALLAREX.Cosmo.Interop.Plugins.DataBankManagers
{
    /// <summary>
    /// 
    /// COSMO web uses this interface. Databank call this interface to invoke COSMO web services
    /// </summary>
    public interface IDataBanksURLProvider
    {
        /// <summary>
        /// Builds the URL of a data bank page. The bookmark uses the same key=value format as
        /// IDataBanksInvoker.
        /// </summary>
        string GetPageURL(string username, string password, string dataBankName, 
        string bookmark, string displayLanguage);
       

    }
}
