namespace VALLAREX.StartDSNet
{
    using Microsoft.Win32;
    using System;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Diagnostics;
    using VALLAREX.Cosmo.Interop;
    using VALLAREX.Cosmo.Runtime;
    using VALLAREX.Utils.Trace;

    /// <summary>
    /// Creates the suite's Start-menu and all-users desktop shortcuts; every step checks for
    /// existing files so a repeat run is harmless.
    /// </summary>
    internal static class CreateDSDesktopLinks
    {
        public static readonly string C_dsSubdir = "Strumenti di Direzione Studio";
        public static readonly string C_dsUtilita = "Utilità Saas.lnk";
        public static readonly string C_DsLinkName = "B.Point Direzione Studio Saas.lnk";
        public static readonly string C_DsLinkName2 = "Direzione Studio Saas.lnk";
        public static readonly string C_StartProgramRoot = "Jaldarel";

        /// <summary>
        /// Works only when the process has Windows admin rights, since both the Common Programs and
        /// Common Desktop folders are machine-wide.
        /// </summary>
        internal static void CreateIfRequired()
        {
            using (TraceContext context = new TraceContext())
            {
                if (Utils.IsWindowsAdmin())
                {
                    // The comparison is case-insensitive because the name is upper-cased first; a
                    // null name would throw here, outside any catch.
                    string str = ClientPluginInstancesProvider.ConfiguredProvider.ManifestIntegrationName.ToUpper();
                    // For this integration the shortcuts are left for another setup to create, so
                    // nothing is written.
                    if (str == "CENTRIC")
                    {
                        context.TraceMessage("Integration name CENTRIC exiting (must be done by GALLEVEX setup).");
                    }
                    else
                    {
                        CreateIfRequired(VALLAREXPaths.PathBpoint);
                    }
                }
                else
                {
                    context.TraceMessage("User has no admin rights. Do not run CreateDSDesktopLinks.CreateIfRequired");
                }
            }
        }

        /// <summary>
        /// pdsInstDir is the install root; the target exe is resolved under its client-start
        /// subfolder. Any failure is traced as a warning and swallowed, so shortcuts created before
        /// the failure stay in place.
        /// </summary>
        private static void CreateIfRequired(string pdsInstDir)
        {
            using (TraceContext context = new TraceContext())
            {
                try
                {
                    string str2;
                    string str4;
                    context.TraceMessage("pdsInstDir=" + pdsInstDir + " pStartProgramRoot=" + C_StartProgramRoot);
                    string str = "vallarex.startdsnet.exe";
                    string pPath = Path.Combine(Path.Combine(pdsInstDir, ConfigManager.PATH_CLIENTSTART_DS), str);
                    string specialFolderPath = WindowsSpecialFolders.GetSpecialFolderPath(enuCSIDLPhysical.CommonPrograms);
                    str2 = Path.Combine(specialFolderPath, C_StartProgramRoot);
                    context.TraceMessage("lfullrott=" + str2);
                    // CreateDirectory would succeed on an existing folder as well; the check is
                    // there so that only a real creation gets traced.
                    if (!Directory.Exists(str2))
                    {
                        context.TraceMessage("crea " + str2);
                        Directory.CreateDirectory(str2);
                    }
                    string str5 = Path.Combine(str2, C_DsLinkName);
                    string str6 = Path.Combine(str2, C_DsLinkName2);
                    // The link under the older name is always removed, even when menu shortcuts
                    // are turned off, so that only the current name is ever left.
                    if (File.Exists(str6))
                    {
                        File.Delete(str6);
                    }
                    context.TraceMessage("lDsLinkName=" + str5);
                    // Creates the menu link only when it is missing and the menu option is on; a
                    // link already in place is left as it is, so its target is never refreshed.
                    if (!(File.Exists(str5) || !PrivateProgram.ExecOptions.CreateMenuShortCut))
                    {
                        context.TraceMessage("Crea " + str5 + " lstartds=" + pPath);
                        new ShellShortcut(str5) { 
                            Path = pPath,
                            IconIndex = 1,
                            WorkingDirectory = Path.Combine(VALLAREXPaths.PathOfSuite, "bin")
                        }.Save();
                    }
                    // Unlike the menu link, the desktop link is always deleted and then recreated,
                    // so a change in install path reaches it.
                    if (PrivateProgram.ExecOptions.CreateDeskTopShortCut)
                    {
                        string str7 = WindowsSpecialFolders.GetSpecialFolderPath(enuCSIDLPhysical.CommonDesktopDirectory);
                        string str8 = Path.Combine(str7, C_DsLinkName);
                        str4 = Path.Combine(str7, C_DsLinkName2);
                        if (File.Exists(str4))
                        {
                            File.Delete(str4);
                        }
                        context.TraceMessage("lDsLinkNameCommonDesktop=" + str8);
                        if (File.Exists(str8))
                        {
                            File.Delete(str8);
                        }
                        context.TraceMessage("Crea " + str8 + " lstartds=" + pPath);
                        new ShellShortcut(str8) { 
                            Path = pPath,
                            IconIndex = 1,
                            WorkingDirectory = Path.Combine(VALLAREXPaths.PathOfSuite, "bin")
                        }.Save();
                    }
                    // The utilities subfolder sits inside the Start-menu root and is created only
                    // when menu shortcuts are enabled.
                    string str9 = Path.Combine(str2, C_dsSubdir);
                    context.TraceMessage("ldsSubdir =" + str9);
                    if (!(Directory.Exists(str9) || !PrivateProgram.ExecOptions.CreateMenuShortCut))
                    {
                        context.TraceMessage("crea " + str9);
                        Directory.CreateDirectory(str9);
                    }
                    string str10 = Path.Combine(str9, C_dsUtilita);
                    // The same exe is launched with the APPPARAM=VALLAREXRun argument to open the
                    // utilities entry point.
                    if (!(File.Exists(str10) || !PrivateProgram.ExecOptions.CreateMenuShortCut))
                    {
                        context.TraceMessage("Crea " + str10 + " lstartds=" + pPath + " Args=APPPARAM=VALLAREXRun");
                        new ShellShortcut(str10) { 
                            Path = pPath,
                            Arguments = "APPPARAM=VALLAREXRun",
                            IconIndex = 1,
                            WorkingDirectory = Path.Combine(VALLAREXPaths.PathOfSuite, "bin")
                        }.Save();
                    }
                }
                catch (Exception exception)
                {
                    context.TraceError(exception, TraceEventType.Warning);
                }
            }
        }
    }
}
