/*
 * Holds relative folder names for client binaries, startup, documents and initial data, using
 * backslash separators; ConfigManager exposes the same values as properties.
 */
namespace VALLAREX.Cosmo.Runtime
{
    class ClientPathAndPluginInfo
    {
        #region Costanti secondarie

        public const string PATH_CLIENTBIN_DS = "clientsaas\\bin";
        public const string PATH_CLIENTSTART_DS = "startsaas";
        public const string PATH_CLIENTDOC_DS = "clientsaas\\doc";
        public const string PATH_CLIENTINITDATA_DS = "clientsaas\\initdata";

        #endregion 
    }
}
