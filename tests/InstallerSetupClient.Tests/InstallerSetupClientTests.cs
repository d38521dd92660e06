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
        static readonly string RegistryFolder = Path.Combine(Path.GetTempPath(), "installer-registry-" + Guid.NewGuid().ToString("N"));
        // Not under /tmp: the uninstall deletes the setup's files whose path holds "tmp".
        readonly string _dir = Path.Combine(Path.GetPathRoot(Path.GetTempPath()), "WSIOTEMP", "installer-" + Guid.NewGuid().ToString("N"));
        readonly string _root, _start, _install;

        static InstallerSetupClientTests()
        {
            // Mono's machine registry in a folder of the tests' own, shared with the programs they start.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", RegistryFolder);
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

        // The setup's copy of the launcher, beside the installer. Until vallarex.startdsnet (023) is built, a
        // launcher compiled here stands in for it: it writes its command line to <dir>/launcher.args and exits
        // with pExitCode (the real one exits with -100 when the user cancels its configuration).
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

        [DllImport("libc")]
        static extern int creat(byte[] pathname, int mode);
        [DllImport("libc")]
        static extern int close(int fd);
        [DllImport("libc")]
        static extern int unlink(byte[] pathname);

        // A file name that is no UTF-8: Mono cannot list it, so it cannot empty the folder that holds it.
        static byte[] Undeletable(string pFolder)
        {
            Directory.CreateDirectory(pFolder);
            byte[] l_name = Encoding.UTF8.GetBytes(pFolder + "/");
            Array.Resize(ref l_name, l_name.Length + 3);
            l_name[l_name.Length - 3] = 0xff;
            l_name[l_name.Length - 2] = 0xfe;
            int l_fd = creat(l_name, Convert.ToInt32("644", 8));
            Assert.True(l_fd >= 0);
            close(l_fd);
            return l_name;
        }

        static string Run(string exe, string args)
        {
            ProcessStartInfo psi = new ProcessStartInfo(exe, args) { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process p = Process.Start(psi))
            {
                System.Threading.Tasks.Task<string> output = p.StandardOutput.ReadToEndAsync();
                if (!p.WaitForExit(30000)) { p.Kill(); throw new TimeoutException(exe + " " + args); }
                return output.Result;
            }
        }

        // Waits for the message box that asks to retry, runs pBefore, then clicks its button pButton (under Mono
        // the buttons are child windows named by their text; the box has no name).
        static void Answer(Process pProcess, string pButton, Action pBefore)
        {
            bool l_clicked = false;
            for (int i = 0; i < 120; i++, System.Threading.Thread.Sleep(500))
            {
                string l_top = null, l_button = null;
                foreach (string l_line in Run("xwininfo", "-root -tree").Split('\n'))
                {
                    Match m = Regex.Match(l_line, @"^     (0x[0-9a-f]+) ");
                    if (m.Success) l_top = m.Groups[1].Value;
                    m = Regex.Match(l_line, @"(0x[0-9a-f]+) """ + Regex.Escape(pButton) + @""":");
                    if (m.Success) { l_button = m.Groups[1].Value; break; }
                }
                if (l_button == null)
                {
                    if (l_clicked || pProcess.HasExited) break;
                    continue;
                }
                pBefore();
                Run("xdotool", "windowraise " + l_top + " mousemove --window " + l_button + " 5 5 click 1");
                l_clicked = true;
            }
            Assert.True(l_clicked, "no message box with " + pButton);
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

        [Fact]
        public void Uninstall_RemovesTheClientItsPluginsImagesKeysAndShortcuts()
        {
            string l_config = Path.Combine(_dir, "wkisuite.config.xml");
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"Software\Solritia Dalnovik Italia\SuiteJaldarel"))
            {
                key.SetValue("WKICONFIG", l_config);
                key.SetValue("WKISCHEMA", Path.Combine(_dir, "wkisuite.schema.xsd"));
            }
            Write(l_config, "<VallarexConfig>" +
                "<Product name=\"BPOINT\"><Section name=\"Client\"><Key name=\"Path\"><Attribute name=\"default\" value=\"" + _root + "\"/></Key>" +
                "<Key name=\"Remoting\"><Attribute name=\"host\" value=\"server\"/><Attribute name=\"port\" value=\"9999\"/></Key></Section></Product>" +
                "<Product name=\"sti\"><Section name=\"Server\"><Key name=\"Name\"><Attribute name=\"default\" value=\"studisrv\"/></Key></Section></Product>" +
                "</VallarexConfig>");
            string l_plugins = Path.Combine(_dir, "plugins");
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"Software\Example Vendor\SuiteExtensions"))
                key.SetValue("PlugInManifestPathsaas_client", Write(Path.Combine(l_plugins, "actual_manifest.xml"), "<PluginManifest integrationname='DSCLIENT'/>"));
            foreach (string folder in new[] { "doc", "client/bin", "client/initdata", "cachexml", "prg/com" })
                Write(Path.Combine(_root, folder, "a.txt"), "a");
            Write(Path.Combine(_root, "dati", "a.txt"), "a");
            byte[] l_undeletable = Undeletable(Path.Combine(_root, "img"));
            Write(Path.Combine(_start, "vallarex.startdsnet.exe"), "launcher");
            Write(Path.Combine(_install, "setup.tmp"), "tmp");
            string l_menu = Path.Combine(_dir, "All Users", "Start Menu", "JALDAREL");
            Write(Path.Combine(l_menu, "B.Point Direzione Studio.lnk"), "lnk");
            Write(Path.Combine(l_menu, "B.Point Studio 2026.lnk"), "lnk");
            Write(Path.Combine(l_menu, "Altro.lnk"), "lnk");
            Write(Path.Combine(l_menu, "Strumenti di Direzione Studio", "Utilità.lnk"), "lnk");
            Write(Path.Combine(_dir, "All Users", "Desktop", "B.Point Direzione Studio.lnk"), "lnk");

            string l_images = Path.Combine(Path.GetPathRoot(Path.GetTempPath()), "WSIOTEMP");
            foreach (string folder in new[] { "dssrvimage", "cobolsrvimage", "pluginsrvimage" })
                Write(Path.Combine(l_images, folder, "a.dll"), "a");

            using (Process p = InstallUtil("/u"))
            {
                // The folder it cannot delete is asked about; it goes on the retry once the file is gone.
                Answer(p, "Retry", () => unlink(l_undeletable));
                Assert.Equal(0, Wait(p));
            }

            foreach (string folder in new[] { "doc", "client/bin", "client/initdata", "cachexml", "prg", "img" })
                Assert.False(Directory.Exists(Path.Combine(_root, folder)), folder);
            Assert.True(File.Exists(Path.Combine(_root, "dati", "a.txt")));
            Assert.False(Directory.Exists(l_plugins));
            foreach (string folder in new[] { "dssrvimage", "cobolsrvimage", "pluginsrvimage" })
                Assert.False(Directory.Exists(Path.Combine(l_images, folder)), folder);
            var l_doc = new XmlDocument();
            l_doc.Load(l_config);
            Assert.Null(l_doc.SelectSingleNode("//Product[@name='BPOINT']"));
            Assert.NotNull(l_doc.SelectSingleNode("//Product[@name='sti']"));
            Assert.Equal(new[] { Path.Combine(l_menu, "Altro.lnk") }, Directory.GetFileSystemEntries(l_menu));
            Assert.Empty(Directory.GetFiles(Path.Combine(_dir, "All Users", "Desktop")));
            Assert.Empty(Directory.GetFiles(_start));
            string[] l_setup = Array.ConvertAll(Directory.GetFiles(_install), Path.GetFileName);
            Array.Sort(l_setup, StringComparer.Ordinal);
            Assert.Equal(new[] { "InstallerSetupClient.exe", "InstallerSetupClient.exe.config", "libshell32.so" }, l_setup);
        }
    }
}
