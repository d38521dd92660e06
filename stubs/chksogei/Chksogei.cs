// Plain stand-in for chksogei.exe, a program of the sector-study server (prg\com\cs),
// which is not in the repository. Start (027, Studi) only checks that the file is installed before it
// starts the client; this program does nothing but say what it is.
using System;

namespace Chksogei
{
    class Program
    {
        static void Main(string[] args)
        {
            Console.Error.WriteLine("chksogei: stand-in, the original program is not installed here");
        }
    }
}
