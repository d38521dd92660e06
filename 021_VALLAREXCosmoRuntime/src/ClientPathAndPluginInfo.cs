/*
 * Holds relative folder paths under the client install as string constants, each joining folder
 * names with a backslash; ConfigManager exposes the same values as static properties.
 */
using System.Windows.Forms;

using Microsoft.Win32;

using VALLAREX.Cosmo.Interop;
using VALLAREX.Utils;
using VALLAREX.Utils.Trace;


namespace VALLAREX.Cosmo.Runtime
{
    internal class ClientPathAndPluginInfo
    {
        public const string PATH_CLIENTBIN_DS = "clientsaas" + @"\" + "bin";
        public const string PATH_CLIENTSTART_DS = "startsaas";
        public const string PATH_CLIENTDOC_DS = "clientsaas" + @"\" + "doc";
        public const string PATH_CLIENTINITDATA_DS = "clientsaas" + @"\" + "initdata";
    }
}
