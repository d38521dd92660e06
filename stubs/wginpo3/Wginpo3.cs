// Plain stand-in for wginpo3.exe, a program of the sector-study server (prg\com\cosimi\bin),
// which is not in the repository. Start (027, Studi) only checks that the file is installed before it
// starts the client; this program does nothing but say what it is.
using System;

namespace Wginpo3
{
    class Program
    {
        static void Main(string[] args)
        {
            Console.Error.WriteLine("wginpo3: stand-in, the original program is not installed here");
        }
    }
}
