using System;
using VALLAREX.Configuration;
using VALLAREX.Utils;

namespace VALLAREX.Utils.Tests
{
    // Started by SaaSConfigTest as "mono vallarex.utils.Tests.exe <args>": it takes the SaaS configuration from
    // its command line first, as the programs do, then reads BPOINT/Server/Port and the WSIOTEMP folder.
    static class Program
    {
        static int Main(string[] args)
        {
            string name;
            SaaSConfig.SetFromCommandLine(out name);
            string port = "";
            VALLAREXConfigStorage.GetParameter("BPOINT", "Server", "Port", "default", "", VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, ref port);
            Console.WriteLine(name);
            Console.WriteLine(port);
            Console.WriteLine(WSIOTempManager.GetRootTempPath());
            return 0;
        }
    }
}
