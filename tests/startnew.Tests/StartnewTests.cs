using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using Microsoft.CSharp;
using Xunit;

namespace StartLoader.Tests
{
    // Copies the built startnew.exe into a folder of the test's own, beside a Start.exe that the test compiles.
    public class StartnewTests
    {
        static string NewInstall()
        {
            string dir = Path.Combine(Path.GetTempPath(), "startnew-" + Guid.NewGuid().ToString("N"), "start");
            Directory.CreateDirectory(dir);
            DirectoryInfo d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(d.FullName, "out", "startnew.exe"))) d = d.Parent;
            File.Copy(Path.Combine(d.FullName, "out", "startnew.exe"), Path.Combine(dir, "startnew.exe"));
            return dir;
        }

        static void Compile(string exe, string source)
        {
            CompilerParameters cp = new CompilerParameters { GenerateExecutable = true, OutputAssembly = exe };
            CompilerResults r = new CSharpCodeProvider().CompileAssemblyFromSource(cp, source);
            Assert.False(r.Errors.HasErrors);
        }

        static int Run(string dir, string args)
        {
            ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + Path.Combine(dir, "startnew.exe") + "\" " + args);
            psi.UseShellExecute = false;
            using (Process p = Process.Start(psi))
            {
                Assert.True(p.WaitForExit(60000));
                return p.ExitCode;
            }
        }

        [Fact]
        public void RunsStartInAShadowCopiedDomainAndReturnsItsExitCode()
        {
            string dir = NewInstall();
            Compile(Path.Combine(dir, "Start.exe"),
                "class P { static int Main() { System.IO.File.WriteAllText(System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, \"ran.txt\"), " +
                "System.AppDomain.CurrentDomain.FriendlyName + \"|\" + System.AppDomain.CurrentDomain.ShadowCopyFiles + \"|\" + System.Environment.GetCommandLineArgs()[1]); return 7; } }");

            Assert.Equal(7, Run(dir, "-anno2026"));
            Assert.Equal("Start|True|-anno2026", File.ReadAllText(Path.Combine(dir, "ran.txt")));
            Assert.Empty(Directory.GetDirectories(dir, "__cache_*"));
        }
    
        [Fact]
        public void PendingStartnewNewWritesCompupdCmdAndStartsTheUpdater()
        {
            string dir = NewInstall();
            string app = Path.GetDirectoryName(dir);
            File.WriteAllText(Path.Combine(dir, "startnew.new"), "new");
            Directory.CreateDirectory(Path.Combine(app, "bin"));
            string ran = Path.Combine(app, "compupd.ran");
            Compile(Path.Combine(app, "bin", "compupd.exe"),
                "class P { static void Main(string[] a) { System.IO.File.WriteAllText(@\"" + ran + "\", a[0]); } }");

            Assert.Equal(0, Run(dir, "-anno2026 -pfprofilo"));

            string[] cmd = File.ReadAllLines(Path.Combine(app, "compupd.cmd"));
            Assert.Equal(dir + "\\startnew.exe\t-anno2026", cmd[0]);
            Assert.Equal(dir + "\\startnew.new\t" + dir + "\\startnew.exe", cmd[1]);
            // the updater runs on after startnew: its file is created before its text is written
            for (int i = 0; i < 100 && !(File.Exists(ran) && new FileInfo(ran).Length > 0); i++) System.Threading.Thread.Sleep(100);
            Assert.Equal(app + "\\compupd.cmd", File.ReadAllText(ran));
        }
    }
}
