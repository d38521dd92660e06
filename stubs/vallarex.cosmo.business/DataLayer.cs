// Stand-in for the data layer of the server business layer vallarex.cosmo.business (the Cosmo server is not
// rebuilt): the connection string of the product database, Server/Database/cnstring of the BPOINT config.
using VALLAREX.Configuration;
using VALLAREX.Cosmo.Interop;
using VALLAREX.DataAccess.Core;
using VALLAREX.DataAccess.Interop;
using VALLAREX.DataAccess.Utils;
using VALLAREX.Utils;

namespace VALLAREX.Cosmo.Business.DataLayer
{
    /// <summary>
    /// The provider that VALLAREX.DataAccess loads by name: the configured connection string.
    /// </summary>
    public class CosmoContextBasedConnectionStringInfoProvider : IContextBasedConnectionStringInfoProvider
    {
        public ConnectionStringInfo GetConnectionStringInfo(SmartContext p_SmartContext)
        {
            return GetConnectionStringInfo();
        }

        public ConnectionStringInfo GetConnectionStringInfo()
        {
            string lCnString = "";
            VALLAREXConfigStorage.GetParameter(SystemParameters.PRODUCT_CONFIG, "Server", "Database", "cnstring", "", VALLAREXConfigStorage.PARAMETER_TYPE.VALUE, ref lCnString);
            return new ConnectionStringInfo(lCnString);
        }
    }

    internal static class Connections
    {
        /// <summary>
        /// An open connection to the product database, through the provider that VALLAREX.DataAccess loads.
        /// </summary>
        internal static SmartConnection OpenConnection()
        {
            SmartConnection lConnection = new SmartConnection(SmartContextBasedConnectionStringInfoProvider.GetConnectionStringInfo(SmartContext.GetSmartContext()));
            lConnection.Open();
            return lConnection;
        }
    }
}
