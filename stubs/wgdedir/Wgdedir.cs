// Plain stand-in for wgdedir.exe, a program of the client (bin) and of the sector-study server (prg\com\bin),
// which is not in the repository. Start (027, Studi) only checks that the file is installed before it
// starts the client; this program does nothing but say what it is.
using System;

namespace Wgdedir
{
    class Program
    {
        static void Main(string[] args)
        {
            Console.Error.WriteLine("wgdedir: stand-in, the original program is not installed here");
        }
    }
}
