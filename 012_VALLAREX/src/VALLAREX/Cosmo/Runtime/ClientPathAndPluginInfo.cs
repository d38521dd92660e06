using VALLAREX.Utils;
using System.Runtime;

namespace VALLAREX.Cosmo.Runtime
{
    /// <summary>
    /// Relative folder names below the client root, joined with the root path by callers.
    /// </summary>
    class ClientPathAndPluginInfo
    {
        public const string PATH_CLIENTINITDATA_DS = "client\\initdata";
        public const string PATH_CLIENTDOC_DS = "client\\doc";
        public const string PATH_CLIENTSTART_DS = "start";
        /// <summary>
        /// Used both for folder removal and to detect whether the standard client is installed.
        /// </summary>
        public static string PATH_CLIENTBIN_DS
        {
            get
            {
                return "client\\bin";
            }
        }

    }
}
