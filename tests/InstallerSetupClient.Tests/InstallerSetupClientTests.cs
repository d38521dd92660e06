using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using Microsoft.CSharp;
using Microsoft.Win32;
using Xunit;

namespace InstallerSetupClient.Tests
{
    // Each test lays out a client installation (<dir>/bpoint/start/install holding the setup's files) and runs
    // the custom actions of InstallerSetupClient.exe with the setup host stand-in, out/InstallUtil.exe.
    public class InstallerSetupClientTests : IDisposable
    {
        static readonly string Registry = Path.Combine(Path.GetTempPath(), "installer-registry-" + Guid.NewGuid().ToString("N"));
        readonly string _dir = Path.Combine(Path.GetTempPath(), "installer-" + Guid.NewGuid().ToString("N"));
        readonly string _root, _start, _install;

        static InstallerSetupClientTests()
        {
            // Mono's machine registry in a folder of the tests' own, shared with the programs they start.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Registry);
        }

        public InstallerSetupClientTests()
        {
            _root = Path.Combine(_dir, "bpoint");
            _start = Path.Combine(_root, "start");
            _install = Path.Combine(_start, "install");
            Directory.CreateDirectory(_install);
            foreach (string file in new[] { "InstallerSetupClient.exe", "InstallerSetupClient.exe.config", "libshell32.so" })
                File.Copy(Path.Combine(OutDir(), file), Path.Combine(_install, file));
        }

        public void Dispose()
        {
            Process.Start("rm", "-rf \"" + _dir + "\"").WaitForExit();
        }

        static string OutDir()
        {
            DirectoryInfo d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(d.FullName, "out", "InstallUtil.exe"))) d = d.Parent;
            return Path.Combine(d.FullName, "out");
        }

        Process InstallUtil(string args)
        {
            ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + Path.Combine(OutDir(), "InstallUtil.exe") + "\" " + args + " \"" + Path.Combine(_install, "InstallerSetupClient.exe") + "\"");
            psi.UseShellExecute = false;
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            psi.EnvironmentVariables["ALLUSERSPROFILE"] = Path.Combine(_dir, "All Users");
            return Process.Start(psi);
        }

        static int Wait(Process p)
        {
            if (!p.WaitForExit(120000)) { p.Kill(); throw new TimeoutException("InstallUtil did not end"); }
            return p.ExitCode;
        }

        // The setup's copy of the launcher, beside the installer. A launcher compiled here stands in for
        // vallarex.startdsnet (023): it writes its command line to <dir>/launcher.args and exits with pExitCode.
        void Launcher(int pExitCode)
        {
            CompilerParameters cp = new CompilerParameters { GenerateExecutable = true, OutputAssembly = Path.Combine(_install, "vallarex.startdsnet.exe") };
            CompilerResults r = new CSharpCodeProvider().CompileAssemblyFromSource(cp,
                "class P { static int Main(string[] a) { System.IO.File.WriteAllText(@\"" + Path.Combine(_dir, "launcher.args") + "\", string.Join(\" \", a)); return " + pExitCode + "; } }");
            Assert.False(r.Errors.HasErrors);
            File.WriteAllText(Path.Combine(_install, "vallarex.startdsnet.exe.config"), "<configuration/>");
        }

        static string Write(string pPath, string pText)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(pPath));
            File.WriteAllText(pPath, pText);
            return pPath;
        }

        [Fact]
        public void Install_PutsTheNewLauncherOneFolderUpAndRunsIt()
        {
            Launcher(0);
            Write(Path.Combine(_start, "vallarex.startdsnet.exe"), "vecchio");
            Write(Path.Combine(_start, "vallarex.startdsnet.exe.config"), "vecchio");

            Assert.Equal(0, Wait(InstallUtil("")));

            Assert.Equal(File.ReadAllBytes(Path.Combine(_install, "vallarex.startdsnet.exe")), File.ReadAllBytes(Path.Combine(_start, "vallarex.startdsnet.exe")));
            Assert.Equal("<configuration/>", File.ReadAllText(Path.Combine(_start, "vallarex.startdsnet.exe.config")));
            // Commit drops the backups of the old launcher.
            Assert.Empty(Directory.GetFiles(_start, "*.bck"));
            Assert.Equal("LAUNCHAPPAFTERUPDATE=FALSE CREATEMENUSHORTCUT=TRUE CREATEDESKTOPSHORTCUT=TRUE", File.ReadAllText(Path.Combine(_dir, "launcher.args")));
        }

        [Fact]
        public void Install_LauncherCancelled_RollsBack()
        {
            Launcher(-100);
            Write(Path.Combine(_start, "vallarex.startdsnet.exe"), "vecchio");
            Write(Path.Combine(_start, "altro.txt"), "altro");
            Write(Path.Combine(_install, "setup.tmp"), "tmp");

            Assert.Equal(1, Wait(InstallUtil("")));

            // The launcher's folder is emptied, and the setup's temporary files go; the installer stays.
            Assert.Empty(Directory.GetFiles(_start));
            Assert.False(File.Exists(Path.Combine(_install, "setup.tmp")));
            Assert.True(File.Exists(Path.Combine(_install, "InstallerSetupClient.exe")));
        }
    }
}
