using System;
using System.IO;
using VALLAREX.Cosmo.Interop;
using VALLAREX.Cosmo.Interop.Plugins.Manifest;
using VALLAREX.Utils;
using VALLAREX.Configuration;
using VALLAREX.Cosmo.Runtime;

namespace VALLAREX.UninstallMe
{
    /// <summary>
    /// Uninstall steps for the client; the static root path is reloaded from stored settings by
    /// each step that uses it.
    /// </summary>
    class clsUninstallBPOINTclient
    {
        static string _bpointRootPath = "";

        /// <summary>
        /// rimozione bpoint
        /// </summary>
        /// <param name="saas"></param>
        /// <returns></returns>
        public static string UninstallClient(bool saas)
        {
            // Order matters: folders and plugins are removed while the settings still exist, and
            // settings keys are deleted near the end.
            string ret = string.Empty;
            UninstallmeRemoveDoc();
            UninstallmeRemoveClient();
            UninstallmeRemovePlugin();
            // The returned text is a log summary, not an error signal; failures are reported
            // inside the string.
            ret += UninstallmeRemoveDirimage(saas);
            ret += UninstallmeRemoveKeys(saas);

            UninstallmeRemoveShortcut(saas);

            return ret;
        }

        public static void UninstallmeRemoveDoc()
        {

            VALLAREXConfigStorage.GetParameter(SystemParameters.PRODUCT_CONFIG, "Client", "Path", "default", "", VALLAREXConfigStorage.PARAMETER_TYPE.LICENSE, ref _bpointRootPath);
            clsLibraries.RemoveSafeFolder(_bpointRootPath + "\\doc");

        }

        public static void UninstallmeRemoveClient()
        {

            VALLAREXConfigStorage.GetParameter(SystemParameters.PRODUCT_CONFIG, "Client", "Path", "default", "", VALLAREXConfigStorage.PARAMETER_TYPE.LICENSE, ref _bpointRootPath);
            clsLibraries.RemoveSafeFolder(_bpointRootPath + "\\" + ClientPathAndPluginInfo.PATH_CLIENTBIN_DS);
            clsLibraries.RemoveSafeFolder(_bpointRootPath + "\\client\\initdata");
            clsLibraries.RemoveSafeFolder(_bpointRootPath + "\\client\\doc");
            clsLibraries.RemoveSafeFolder(_bpointRootPath + "\\cachexml");
            clsLibraries.RemoveSafeFolder(_bpointRootPath + "\\datagrid");
            clsLibraries.RemoveSafeFolder(_bpointRootPath + "\\img");
            clsLibraries.RemoveSafeFolder(_bpointRootPath + "\\stampe");
            clsLibraries.RemoveSafeFolder(_bpointRootPath + "\\documenti");
            clsLibraries.RemoveSafeFolder(_bpointRootPath + "\\immagini");
            clsLibraries.RemoveSafeFolder(_bpointRootPath + "\\exe");
            clsLibraries.RemoveSafeFolder(_bpointRootPath + "\\menues");
            clsLibraries.RemoveSafeFolder(_bpointRootPath + "\\prg");
            clsLibraries.RemoveSafeFolder(_bpointRootPath + "\\bilancio");
        }


        public static void UninstallmeRemovePlugin()
        {
            ManifestInstallAndUpdate mau = new ManifestInstallAndUpdate(ClientPluginInstancesProvider.ClientConfigurationName);
            mau.RemoveRegisteredPluginManifest();

        }
        /// <summary>
        /// rimuove le directory di immagine delle dll del server
        /// </summary>
        /// <param name="wcf"></param>
        /// <returns></returns>
        public static string UninstallmeRemoveDirimage(bool wcf)
        {
            string ret = string.Empty;
            string rootTempPath = WSIOTempManager.GetRootTempPath();
            string dirimageServerPath;
            if (wcf)
                dirimageServerPath = Env.PreparePath(new string[] { rootTempPath, "dssrvimage_saas" });
            else
                dirimageServerPath = Env.PreparePath(new string[] { rootTempPath, "dssrvimage" });

            if (Directory.Exists(dirimageServerPath))
            {
                try
                {
                    System.IO.Directory.Delete(dirimageServerPath, true);
                    ret = "l_dsrvimage=" + dirimageServerPath;
                }
                catch (Exception ex)
                {
                    ret = dirimageServerPath + "=" + ex.Message;
                }
            }

            string cobolsrvimageServerPath = string.Empty;
            if (wcf)
                cobolsrvimageServerPath = Env.PreparePath(new string[] { rootTempPath, "cobolsrvimage_saas" });
            else
                cobolsrvimageServerPath = Env.PreparePath(new string[] { rootTempPath, "cobolsrvimage" });
            if (Directory.Exists(cobolsrvimageServerPath))
            {
                try
                {
                    System.IO.Directory.Delete(cobolsrvimageServerPath, true);
                    ret += "l_cobolsrvimage=" + cobolsrvimageServerPath;
                }
                catch (Exception ex)
                {
                    ret += " " + cobolsrvimageServerPath + "=" + ex.Message;
                }
            }

            string pluginsrvimageServerPath = string.Empty;
            if (wcf)
                pluginsrvimageServerPath = Env.PreparePath(new string[] { rootTempPath, "pluginsrvimage_saas" });
            else
                pluginsrvimageServerPath = Env.PreparePath(new string[] { rootTempPath, "pluginsrvimage" });
            if (Directory.Exists(pluginsrvimageServerPath))
            {
                try
                {
                    System.IO.Directory.Delete(pluginsrvimageServerPath, true);
                    ret += "l_pluginsrvimage=" + pluginsrvimageServerPath;
                }
                catch (Exception ex)
                {
                    ret += " " + pluginsrvimageServerPath + "=" + ex.Message;
                }
            }


            return ret;
        }

        /// <summary>
        /// rimuove le chiavi di registro
        /// </summary>
        /// <param name="saas"></param>
        /// <returns></returns>
        public static string UninstallmeRemoveKeys(bool saas)
        {
            // Reloads the root path so pfAreBothCLientDSAndClientDSSAASInstalled checks the right
            // folders.
            VALLAREXConfigStorage.GetParameter(SystemParameters.PRODUCT_CONFIG, "Client", "Path", "default", "", VALLAREXConfigStorage.PARAMETER_TYPE.LICENSE, ref _bpointRootPath);

            string ret = string.Empty;
            string path = string.Empty;


            bool bothAreInstalled = pfAreBothCLientDSAndClientDSSAASInstalled;

            // If both clients are installed, or a server path is stored, only client keys are
            // removed; otherwise the whole product configuration is deleted.
            if (bothAreInstalled || VALLAREXConfigStorage.GetParameter(SystemParameters.PRODUCT_CONFIG, "Server", "Path", "default", "", VALLAREXConfigStorage.PARAMETER_TYPE.LICENSE, ref path))
            {
                if (!bothAreInstalled)
                {
                    ret = "rimozione chiave client";
                    VALLAREXConfigStorage.DelParameter(SystemParameters.PRODUCT_CONFIG, "Client", "", "", VALLAREXConfigStorage.PARAMETER_TYPE.LICENSE);
                }
                else if (saas)
                {
                    ret = "rimozione chiavi saas";
                    VALLAREXConfigStorage.DelParameter(SystemParameters.PRODUCT_CONFIG, "Client", "Remoting", "customercode", VALLAREXConfigStorage.PARAMETER_TYPE.LICENSE);
                    VALLAREXConfigStorage.DelParameter(SystemParameters.PRODUCT_CONFIG, "Client", "Remoting", "wcfhost", VALLAREXConfigStorage.PARAMETER_TYPE.LICENSE);
                    VALLAREXConfigStorage.DelParameter(SystemParameters.PRODUCT_CONFIG, "Client", "Remoting", "wcfport", VALLAREXConfigStorage.PARAMETER_TYPE.LICENSE);
                    VALLAREXConfigStorage.DelParameter(SystemParameters.PRODUCT_CONFIG, "Client", "Remoting", "wcfbaseaddress", VALLAREXConfigStorage.PARAMETER_TYPE.LICENSE);
                    VALLAREXConfigStorage.DelParameter(SystemParameters.PRODUCT_CONFIG, "Client", "Remoting", "wcfsecured", VALLAREXConfigStorage.PARAMETER_TYPE.LICENSE);
                }
                else
                {
                    ret = "rimozione chiavi ds normale";
                    VALLAREXConfigStorage.DelParameter(SystemParameters.PRODUCT_CONFIG, "Client", "Remoting", "host", VALLAREXConfigStorage.PARAMETER_TYPE.LICENSE);
                    VALLAREXConfigStorage.DelParameter(SystemParameters.PRODUCT_CONFIG, "Client", "Remoting", "port", VALLAREXConfigStorage.PARAMETER_TYPE.LICENSE);
                    VALLAREXConfigStorage.DelParameter(SystemParameters.PRODUCT_CONFIG, "Client", "Remoting", "rsecured", VALLAREXConfigStorage.PARAMETER_TYPE.LICENSE);
                }
            }
            else
            {
                VALLAREXConfigStorage.DelParameter(SystemParameters.PRODUCT_CONFIG, "", "", "", VALLAREXConfigStorage.PARAMETER_TYPE.LICENSE);
            }

            return ret;
        }

        /// <summary>
        /// rimuove le shortcut
        /// </summary>
        /// <param name="saas"></param>
        public static void UninstallmeRemoveShortcut(bool saas)
        {

            // Read before shortcuts are removed; depends on _bpointRootPath loaded by earlier
            // steps.
            bool bothAreInstalled = pfAreBothCLientDSAndClientDSSAASInstalled;

            if (saas)
            {
                clsLibraries.RemoveShortcutFromCommonDesktop("B.Point Direzione Studio Saas.lnk");
                clsLibraries.RemoveShortcut("B.Point Direzione Studio Saas.lnk", "JALDAREL");
                clsLibraries.RemoveShortcut("Utilità Saas.lnk", "JALDAREL\\Strumenti di Direzione Studio");
            }
            else
            {
                clsLibraries.RemoveShortcut("Localization Manager*.lnk", "JALDAREL\\B.Point tools");
                clsLibraries.RemoveShortcut("Template Manager*.lnk", "JALDAREL\\B.Point tools");
                clsLibraries.RemoveShortcut("Utilities*.lnk", "JALDAREL\\B.Point tools");

                clsLibraries.RemoveShortcut("BPoint Studio*.lnk", "JALDAREL");
                clsLibraries.RemoveShortcut("B.Point Studio*.lnk", "JALDAREL");
                clsLibraries.RemoveShortcut("B.Point.*.lnk", "JALDAREL");
                clsLibraries.RemoveShortcut("B.Point Linux.*.lnk", "JALDAREL");

                clsLibraries.RemoveShortcutFromCommonDesktop("B.Point Direzione Studio.lnk");
                clsLibraries.RemoveShortcut("B.Point Direzione Studio.lnk", "JALDAREL");
                clsLibraries.RemoveShortcut("Utilità.lnk", "JALDAREL\\Strumenti di B.Point");
            }

            // The shared tools folder is cleared only when just one client was installed.
            if (!bothAreInstalled)
            {
                clsLibraries.RemoveShortcut("", "JALDAREL\\Strumenti di Direzione Studio");
            }

        }

        /// <summary>
        /// True only when both the client\bin and clientsaas\bin folders exist under the root path.
        /// </summary>
        private static bool pfAreBothCLientDSAndClientDSSAASInstalled
        {
            get
            {
                string clientbinpath = Env.PreparePath(new string[] { _bpointRootPath, ClientPathAndPluginInfo.PATH_CLIENTBIN_DS });
                string clienteServerbinpath = Env.PreparePath(new string[] { _bpointRootPath, "clientsaas\\bin" });
                bool clientbinpathOk = System.IO.Directory.Exists(clientbinpath);
                bool clienteServerbinpathOk = System.IO.Directory.Exists(clienteServerbinpath);
                if (clientbinpathOk)
                    return clienteServerbinpathOk;
                else
                    return false;
            }
        }
    }
}
