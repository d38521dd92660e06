using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using Microsoft.Win32;
using Suite.Tests;
using Xunit;

namespace InstallerSetupClient.Tests
{
    // Each test lays out a client installation (<dir>/bpoint/start/install holding the setup's files, the launcher's
    // libraries in <dir>/bpoint/start where the setup puts the launcher) and runs the custom actions of
    // InstallerSetupClient.exe with the setup host stand-in, out/InstallUtil.exe, as a user of its own (its WSIOTEMP
    // folder) in <dir>, where the launcher keeps the suite's folder VALLAREXCosimi.
    public class InstallerSetupClientTests : IDisposable
    {
        static readonly string RegistryFolder = Path.Combine(Path.GetTempPath(), "installer-registry-" + Guid.NewGuid().ToString("N"));
        // Not under /tmp: the uninstall deletes the setup's files whose path holds "tmp".
        readonly string _dir = Path.Combine(Path.GetPathRoot(Path.GetTempPath()), "WSIOTEMP", "installer-" + Guid.NewGuid().ToString("N"));
        readonly string _user = "isc" + Guid.NewGuid().ToString("N").Substring(0, 8);
        readonly string _root, _start, _install, _config;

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
            _config = Path.Combine(_dir, "VALLAREXCosimi", "wkisuite.config.xml");
            Directory.CreateDirectory(_install);
            foreach (string file in new[] { "InstallerSetupClient.exe", "InstallerSetupClient.exe.config", "libshell32.so", "vallarex.startdsnet.exe", "vallarex.startdsnet.exe.config" })
                File.Copy(Path.Combine(OutDir(), file), Path.Combine(_install, file));
            foreach (string file in Directory.GetFiles(OutDir(), "*.dll"))
                File.Copy(file, Path.Combine(_start, Path.GetFileName(file)));
            File.Copy(Path.Combine(OutDir(), "libshell32.so"), Path.Combine(_start, "libshell32.so"));
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"Software\Solritia Dalnovik Italia\SuiteJaldarel"))
            {
                key.SetValue("WKICONFIG", _config);
                key.SetValue("WKISCHEMA", Path.Combine(_dir, "VALLAREXCosimi", "wkisuite.schema.xsd"));
            }
        }

        public void Dispose()
        {
            Process.Start("rm", "-rf \"" + _dir + "\" \"" + Path.Combine(Path.GetDirectoryName(_dir), _user) + "\"").WaitForExit();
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
            psi.WorkingDirectory = _dir;
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            psi.EnvironmentVariables["USER"] = _user;
            psi.EnvironmentVariables["ALLUSERSPROFILE"] = Path.Combine(_dir, "All Users");
            return Process.Start(psi);
        }

        static int Wait(Process p)
        {
            if (!p.WaitForExit(120000)) { p.Kill(); throw new TimeoutException("InstallUtil did not end"); }
            return p.ExitCode;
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

        // Waits for the message box that asks to retry, runs pBefore, then clicks its button pButton (under Mono
        // the buttons are child windows named by their text; the box has no name).
        static void Answer(Process pProcess, string pButton, Action pBefore)
        {
            bool l_clicked = false;
            for (int i = 0; i < 120; i++, System.Threading.Thread.Sleep(500))
            {
                string l_top = null, l_button = null;
                foreach (string l_line in Dialoghi.Esegui("xwininfo", "-root -tree").Split('\n'))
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
                Dialoghi.Esegui("xdotool", "windowraise " + l_top + " mousemove --window " + l_button + " 5 5 click 1");
                l_clicked = true;
            }
            Assert.True(l_clicked, "no message box with " + pButton);
        }

        // The config that WKICONFIG names, as the launcher reads it: the keys of BPOINT's Client and System's General.
        void Config(string pClient, string pGeneral)
        {
            Write(_config, "<VallarexConfig><Product name=\"BPOINT\"><Section name=\"Client\">" + pClient + "</Section></Product>" +
                "<Product name=\"System\"><Section name=\"General\">" + pGeneral + "</Section></Product></VallarexConfig>");
        }

        [Fact]
        public void Install_PutsTheNewLauncherOneFolderUpAndRunsIt()
        {
            using (Servers servers = new Servers())
            {
                // A configured workstation: the broker knows its customer code, the server holds this launcher (no
                // self-update) and no components, and the Windows setups were run at an earlier start.
                foreach (string file in new[] { "vallarex.startdsnet.exe", "vallarex.startdsnet.exe.config" })
                    File.Copy(Path.Combine(_install, file), Write(Path.Combine(servers.ServerDir, "prg", "com", "bpoint", "start", "cpy", "client", file), ""), true);
                Config("<Key name=\"Settings\"><Attribute name=\"dsbrokerurlConnectionInfoBroker\" value=\"" + servers.BrokerUrl + "ConnectionInfoBroker.asmx\"/></Key>" +
                    "<Key name=\"remoting\"><Attribute name=\"customercode\" value=\"STUDIO1\"/></Key>" +
                    "<Key name=\"Path\"><Attribute name=\"default\" value=\"" + _root + "\"/></Key>",
                    "<Key name=\"VcRedistSp1\"><Attribute name=\"default\" value=\"NO\"/></Key><Key name=\"ReportViewrSp1\"><Attribute name=\"default\" value=\"NO\"/></Key>" +
                    "<Key name=\"ReportViewrSp1_10\"><Attribute name=\"default\" value=\"NO\"/></Key>");
                Write(Path.Combine(_start, "vallarex.startdsnet.exe"), "vecchio");
                Write(Path.Combine(_start, "vallarex.startdsnet.exe.config"), "vecchio");
                Directory.CreateDirectory(Path.Combine(_dir, "All Users", "Start Menu", "Programs"));
                Directory.CreateDirectory(Path.Combine(_dir, "All Users", "Desktop"));

                Assert.Equal(0, Wait(InstallUtil("")));

                Assert.Equal(File.ReadAllBytes(Path.Combine(_install, "vallarex.startdsnet.exe")), File.ReadAllBytes(Path.Combine(_start, "vallarex.startdsnet.exe")));
                Assert.Equal(File.ReadAllBytes(Path.Combine(_install, "vallarex.startdsnet.exe.config")), File.ReadAllBytes(Path.Combine(_start, "vallarex.startdsnet.exe.config")));
                // Commit drops the backups of the old launcher.
                Assert.Empty(Directory.GetFiles(_start, "*.bck"));
                // The launcher ran with the setup's options: it asked the broker and the server and made the desktop
                // shortcut; it started no client (<dir>/bin/wkirun.exe is missing: starting it would have stopped it with a message).
                Assert.Contains("GetConnectionInfo <request customercode='STUDIO1'/>", servers.Calls(servers.BrokerDir));
                Assert.Contains("ISystemServices.IsServerUpdating", servers.Calls(servers.ServerDir));
                Assert.True(File.Exists(Path.Combine(_dir, "All Users", "Desktop", "B.Point Direzione Studio Saas.lnk")));
            }
        }

        [Fact]
        public void Install_LauncherCancelled_RollsBack()
        {
            // No customer code: the launcher asks for it, and the user cancels its form.
            Config("", "");
            Write(Path.Combine(_start, "vallarex.startdsnet.exe"), "vecchio");
            Write(Path.Combine(_start, "vallarex.startdsnet.exe.config"), "vecchia");
            Write(Path.Combine(_start, "altro.txt"), "altro");
            Write(Path.Combine(_install, "setup.tmp"), "tmp");

            using (Process p = InstallUtil(""))
            {
                Dialoghi.Premi("Configurazione Client", "Cancel");
                Assert.Equal(1, Wait(p));
            }

            // The old launcher and config are back and the rest of their folder is emptied; the setup's temporary
            // files go; the installer stays.
            AssertOldLauncher();
            Assert.Equal(2, Directory.GetFiles(_start).Length);
            Assert.False(File.Exists(Path.Combine(_install, "setup.tmp")));
            Assert.True(File.Exists(Path.Combine(_install, "InstallerSetupClient.exe")));
        }

        [Fact]
        public void Install_Failing_PutsTheOldLauncherBack()
        {
            // The setup lacks the launcher's config: the install fails once the old launcher is set aside.
            File.Delete(Path.Combine(_install, "vallarex.startdsnet.exe.config"));
            Write(Path.Combine(_start, "vallarex.startdsnet.exe"), "vecchio");
            Write(Path.Combine(_start, "vallarex.startdsnet.exe.config"), "vecchia");

            Assert.Equal(1, Wait(InstallUtil("")));

            AssertOldLauncher();
        }

        void AssertOldLauncher()
        {
            Assert.Equal("vecchio", File.ReadAllText(Path.Combine(_start, "vallarex.startdsnet.exe")));
            Assert.Equal("vecchia", File.ReadAllText(Path.Combine(_start, "vallarex.startdsnet.exe.config")));
            Assert.Empty(Directory.GetFiles(_start, "*.bck"));
        }

        [Fact]
        public void Uninstall_RemovesTheClientItsPluginsImagesKeysAndShortcuts()
        {
            Write(_config, "<VallarexConfig>" +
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
            l_doc.Load(_config);
            Assert.Null(l_doc.SelectSingleNode("//Product[@name='BPOINT']"));
            Assert.NotNull(l_doc.SelectSingleNode("//Product[@name='sti']"));
            Assert.Equal(new[] { Path.Combine(l_menu, "Altro.lnk") }, Directory.GetFileSystemEntries(l_menu));
            Assert.Empty(Directory.GetFiles(Path.Combine(_dir, "All Users", "Desktop")));
            Assert.Empty(Directory.GetFiles(_start));
            string[] l_setup = Array.ConvertAll(Directory.GetFiles(_install), Path.GetFileName);
            Array.Sort(l_setup, StringComparer.Ordinal);
            Assert.Equal(new[] { "InstallerSetupClient.exe", "InstallerSetupClient.exe.config", "libshell32.so", "vallarex.startdsnet.exe", "vallarex.startdsnet.exe.config" }, l_setup);
        }
    }
}
