/*
 * Creates Start menu and common desktop shortcuts that launch the client starter executable, and
 * removes shortcuts with an alternative name. The public CreateIfRequired acts only for a Windows
 * administrator and only when the configured integration name is not CENTRIC. It then passes
 * VALLAREXPaths.PathBpoint to the private overload, which builds the exe path and does the file
 * work. PrivateProgram.ExecOptions flags decide which shortcuts are made.
 */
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

    internal static class CreateDSDesktopLinks
    {
        /// <summary>
        /// These names are combined under the common Programs folder or common desktop;
        /// C_DsLinkName2 is only deleted here, never created.
        /// </summary>
        public static readonly string C_dsSubdir = "Strumenti di Direzione Studio";
        public static readonly string C_dsUtilita = "Utilità Saas.lnk";
        public static readonly string C_DsLinkName = "B.Point Direzione Studio Saas.lnk";
        public static readonly string C_DsLinkName2 = "Direzione Studio Saas.lnk";
        public static readonly string C_StartProgramRoot = "Jaldarel";

        internal static void CreateIfRequired()
        {
            using (TraceContext context = new TraceContext())
            {
                if (Utils.IsWindowsAdmin())
                {
                    string integrationName = ClientPluginInstancesProvider.ConfiguredProvider.ManifestIntegrationName.ToUpper();
                    // The comparison uses the upper-cased name, so any casing of CENTRIC skips
                    // shortcut creation.
                    if (integrationName == "CENTRIC")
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
        /// Steps run in order: root folder, Start menu link, desktop links, tools folder, utilities
        /// link; an exception stops the steps after it.
        /// </summary>
        private static void CreateIfRequired(string pdsInstDir)
        {
            using (TraceContext context = new TraceContext())
            {
                try
                {
                    string lFullRoot;
                    string lDsLinkName2CommonDesktop;
                    context.TraceMessage("pdsInstDir=" + pdsInstDir + " pStartProgramRoot=" + C_StartProgramRoot);
                    string exeName = "vallarex.startdsnet.exe";
                    // The exe path is pdsInstDir, then ConfigManager.PATH_CLIENTSTART_DS, then
                    // vallarex.startdsnet.exe; every shortcut points at it with the suite's bin
                    // folder as working directory.
                    string pPath = Path.Combine(Path.Combine(pdsInstDir, ConfigManager.PATH_CLIENTSTART_DS), exeName);
                    string specialFolderPath = WindowsSpecialFolders.GetSpecialFolderPath(enuCSIDLPhysical.CommonPrograms);
                    lFullRoot = Path.Combine(specialFolderPath, C_StartProgramRoot);
                    context.TraceMessage("lfullrott=" + lFullRoot);
                    // The root folder is created even when CreateMenuShortCut is false.
                    if (!Directory.Exists(lFullRoot))
                    {
                        context.TraceMessage("crea " + lFullRoot);
                        Directory.CreateDirectory(lFullRoot);
                    }
                    string lDsLinkName = Path.Combine(lFullRoot, C_DsLinkName);
                    string lDsLinkName2 = Path.Combine(lFullRoot, C_DsLinkName2);
                    if (File.Exists(lDsLinkName2))
                    {
                        File.Delete(lDsLinkName2);
                    }
                    context.TraceMessage("lDsLinkName=" + lDsLinkName);
                    // Reads as: create only when the link is absent and CreateMenuShortCut is
                    // true, so an existing Start menu link is never rewritten.
                    if (!(File.Exists(lDsLinkName) || !PrivateProgram.ExecOptions.CreateMenuShortCut))
                    {
                        context.TraceMessage("Crea " + lDsLinkName + " lstartds=" + pPath);
                        new ShellShortcut(lDsLinkName) { 
                            Path = pPath,
                            IconIndex = 1,
                            WorkingDirectory = Path.Combine(VALLAREXPaths.PathOfSuite, "bin")
                        }.Save();
                    }
                    // Unlike the Start menu links, the desktop link is deleted and recreated on
                    // every run while CreateDeskTopShortCut is set.
                    if (PrivateProgram.ExecOptions.CreateDeskTopShortCut)
                    {
                        string lCommonDesktop = WindowsSpecialFolders.GetSpecialFolderPath(enuCSIDLPhysical.CommonDesktopDirectory);
                        string lDsLinkNameCommonDesktop = Path.Combine(lCommonDesktop, C_DsLinkName);
                        lDsLinkName2CommonDesktop = Path.Combine(lCommonDesktop, C_DsLinkName2);
                        if (File.Exists(lDsLinkName2CommonDesktop))
                        {
                            File.Delete(lDsLinkName2CommonDesktop);
                        }
                        context.TraceMessage("lDsLinkNameCommonDesktop=" + lDsLinkNameCommonDesktop);
                        if (File.Exists(lDsLinkNameCommonDesktop))
                        {
                            File.Delete(lDsLinkNameCommonDesktop);
                        }
                        context.TraceMessage("Crea " + lDsLinkNameCommonDesktop + " lstartds=" + pPath);
                        new ShellShortcut(lDsLinkNameCommonDesktop) { 
                            Path = pPath,
                            IconIndex = 1,
                            WorkingDirectory = Path.Combine(VALLAREXPaths.PathOfSuite, "bin")
                        }.Save();
                    }
                    string lDsSubdir = Path.Combine(lFullRoot, C_dsSubdir);
                    context.TraceMessage("ldsSubdir =" + lDsSubdir);
                    // Same absent-and-flag rule as the menu link; when the flag is false the
                    // folder is skipped, and so is the utilities link, whose condition also needs
                    // the flag.
                    if (!(Directory.Exists(lDsSubdir) || !PrivateProgram.ExecOptions.CreateMenuShortCut))
                    {
                        context.TraceMessage("crea " + lDsSubdir);
                        Directory.CreateDirectory(lDsSubdir);
                    }
                    string lDsUtilitaLink = Path.Combine(lDsSubdir, C_dsUtilita);
                    // The same exe is launched with the APPPARAM=VALLAREXRun argument to open the
                    // utilities entry point.
                    if (!(File.Exists(lDsUtilitaLink) || !PrivateProgram.ExecOptions.CreateMenuShortCut))
                    {
                        context.TraceMessage("Crea " + lDsUtilitaLink + " lstartds=" + pPath + " Args=APPPARAM=VALLAREXRun");
                        new ShellShortcut(lDsUtilitaLink) { 
                            Path = pPath,
                            Arguments = "APPPARAM=VALLAREXRun",
                            IconIndex = 1,
                            WorkingDirectory = Path.Combine(VALLAREXPaths.PathOfSuite, "bin")
                        }.Save();
                    }
                }
                catch (Exception exception)
                {
                    // Any failure is traced as a warning and not passed to the caller; steps
                    // already done remain in place.
                    context.TraceError(exception, TraceEventType.Warning);
                }
            }
        }
    }
}
