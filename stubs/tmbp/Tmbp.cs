// Stand-in for TMBP.EXE, the TuttoModelli program that UpdateGraf (clsGetAnag.ExecGetAnag) runs from
// <B.Point>\WK\TM as "TMBP.EXE MIGRA_TM <TM data folder> <output folder>" to export TuttoModelli's companies and
// their partners as TM_DITTE.XML and TM_SOCI.XML in the output folder. TuttoModelli's archives are not rebuilt: the
// stand-in writes both exports without records (a data set with no rows), so the caller's reading runs on.
// Exit code 0; 1 when the command is not MIGRA_TM or the data folder does not exist.
using System;
using System.IO;

namespace Tmbp
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length != 3 || args[0] != "MIGRA_TM" || !Directory.Exists(args[1]))
            {
                Console.Error.WriteLine("uso: TMBP MIGRA_TM <cartella dati TuttoModelli> <cartella di uscita>");
                return 1;
            }
            Directory.CreateDirectory(args[2]);
            foreach (string name in new[] { "TM_DITTE", "TM_SOCI" })
                File.WriteAllText(Path.Combine(args[2], name + ".XML"), "<?xml version=\"1.0\" standalone=\"yes\"?>\r\n<NewDataSet />\r\n");
            Console.WriteLine("MIGRA_TM " + args[1] + " -> " + args[2] + ": 0 ditte, 0 soci");
            return 0;
        }
    }
}
