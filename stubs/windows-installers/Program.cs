// Plain stand-in for the Windows-only programs that StartDSNet's product update runs: regsvr32 (registers a COM
// file), vcredist_x86.exe (Visual C++ 2005 SP1 runtime) and ReportViewer2005_SP1.exe / ReportViewer2010_SP1.exe
// (report viewer setups). Nothing of theirs exists on Linux: it installs and registers nothing and ends with exit
// code 0, as they do when they succeed. It is put under those names where the launcher looks for them: vcredist_x86.exe
// in the server's prg\com\bpoint\setup\vcred2005, the ReportViewer setups in the client components'
// prg\com\bpoint\bin\cpy\client. regsvr32, which the launcher looks up in the PATH, is the shell script beside it.
namespace WindowsInstaller
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            return 0;
        }
    }
}
