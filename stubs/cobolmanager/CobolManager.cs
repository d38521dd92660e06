// Stand-in for cobolmanager.exe, the launcher that runs a program of B.Point SP (COBOL) on its server, beside
// UpdateGraf, which calls it (clsInteropBPoint.StartUpdateBP) as
//   cobolmanager <server> "<login>" "<login password>" <product> <year> <operator> "<password>" <trademark>
//                -c:<configuration> <module> <program> ["-p:<parameters>"]
// to run _utils danagra, the import of the client records file whose path follows a two-character mode in the
// parameters ("-p:BT/u/bpointsp/arc/temp/MIGROUT/anagra.txt"). The SP server and its programs are not rebuilt: the
// stand-in checks the call, reads the file that danagra would import when it is on this machine, prints what it ran
// and returns 0; 1 for a call of another form, 2 when danagra's file does not exist.
using System;
using System.IO;

namespace CobolManager
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length < 11 || !args[8].StartsWith("-c:") || (args.Length == 12 && !args[11].StartsWith("-p:")) || args.Length > 12)
            {
                Console.Error.WriteLine("uso: cobolmanager <server> <login> <password login> <prodotto> <anno> <operatore> <password> " +
                                        "<trademark> -c:<configurazione> <modulo> <programma> [-p:<parametri>]");
                return 1;
            }
            string module = args[9], program = args[10], parameters = args.Length == 12 ? args[11].Substring(3) : "";
            string run = args[3] + " " + module + " " + program + " " + parameters + " (server " + args[0] + ", operatore " + args[5] +
                         ", trademark " + args[7] + ", " + args[8] + ")";
            if (module == "_utils" && program == "danagra")
            {
                string file = parameters.Length > 2 ? parameters.Substring(2) : "";
                if (!File.Exists(file))
                {
                    Console.Error.WriteLine(run + ": file " + file + " non trovato");
                    return 2;
                }
                run += ": " + File.ReadAllLines(file).Length + " righe";
            }
            Console.WriteLine(run);
            return 0;
        }
    }
}
