using System;
using System.Configuration;
using Microsoft.Win32;
using VALLAREX.Utils.Configuration;
using VALLAREX.Utils.Trace;
using System.Runtime.CompilerServices;

namespace VALLAREX.Utils
{
    /// <summary>
    /// This NEW class is created in order to manage the following aspect:
    /// - Given a string configuration
    /// - Provide the location of folders based on this configuration thus isolating the dependancies.
    /// </summary>
    /// <remarks></remarks>
    public static class SaaSConfig
    {
        private static string m_config = "";

        /// <summary>
        /// Sets the configuration from a command line arg
        /// </summary>
        /// <param name="pSaasConfigName"></param>
        /// <remarks>
        ///   This should be called as soon as possible in the start flow of an application.
        ///   This method will read and set the config if the command line contains any one of the 2 methods to set the config
        ///   a) provide the key-pair combination as dsSaasConfig=somename
        ///   b) provide a flag starting with -ap followed by the name of the configuration, ex: -ap configJacceptatest1
        /// </remarks>
        [MethodImpl(MethodImplOptions.NoInlining)] 
        public static void SetFromCommandLine(out string pSaasConfigName)
        {
            pSaasConfigName = "";

            using (var __oTraceContext = new TraceContext())
            {
                // 2016/03/25: Added the possibility to use strings.
                var __isAppSetting = false;
                var __currProcArgNumber = 0;
                // The first argument is the executable path; it is also scanned.
                foreach (var _arg in System.Environment.GetCommandLineArgs())
                {
                    __currProcArgNumber++;
                    __oTraceContext.TraceMessage("Processing param number " + __currProcArgNumber.ToString() + " whose value is " + _arg);
                    // The argument that follows "-AP" becomes the configuration name.
                    if (__isAppSetting)
                    {
                        pSaasConfigName = _arg;
                        __oTraceContext.TraceMessage("Setting SaasConfig to " + pSaasConfigName, System.Diagnostics.TraceEventType.Information);
                        SetConfig(_arg);
                        break;
                    }
                    else if (_arg.ToUpper().StartsWith("DSSAASCONFIG="))
                    {
                        // Everything after the second "=" is dropped, and "dsSaasConfig=" with
                        // nothing after it yields an empty name, which clears the config.
                        var __tmpNames = _arg.Split(new char[]{'='});
                        pSaasConfigName = __tmpNames[1];
                        __oTraceContext.TraceMessage("Setting SaasConfig to " + pSaasConfigName, System.Diagnostics.TraceEventType.Information);
                        SetConfig(__tmpNames[1]);
                        break;
                    }
                    else if (_arg.ToUpper().StartsWith("-AP"))
                    {
                        __isAppSetting = true;
                    }
                }
            }
        }

        /// <summary>
        /// Sets the configuration name
        /// </summary>
        /// <param name="pConfigName"></param>
        /// <remarks>Do not use this method to set application config settings, it is mostly reserved for the formElenco
        ///          </remarks>
        public static void SetConfig(string pConfigName)
        {
            // Subscribers are notified only when the value actually changes; null is stored as an
            // empty string.
            if (m_config != pConfigName)
            {

                if (pConfigName == null)
                {
                    m_config = "";
                }
                else
                {
                    m_config = pConfigName;
                }

                if (_ConfigChanged != null)
                {
                    // A fresh object is passed as the sender, so handlers cannot identify who made
                    // the change.
                    _ConfigChanged.Invoke(new Object(), m_config);
                }
            }
        }

        /// <summary>Gets the local config, as set by SetConfig</summary>
        /// <value></value>
        /// <remarks></remarks>
        public static string Config
        {
            get { return m_config; }
        }

        public static bool HasConfigSet
        {
            get { return !string.IsNullOrEmpty(Config); }
        }

        #region "Config Changed Event Handling"

        public delegate void ConfigChangedHandler(object source, string newConfig);

        private static ConfigChangedHandler _ConfigChanged;
   
        /// <summary>
        /// ConfigChanged event
        /// </summary>
        /// <remarks>
        /// Client classes can subscribe to this event in order to get notifications as soon as the global
        /// configuration gets changed
        /// </remarks>
        public static event ConfigChangedHandler ConfigChanged
        {
            // This compare-and-swap loop retries until no other thread has changed the delegate in
            // between, so concurrent adds and removes are not lost.
            add
            {
                ConfigChangedHandler _a = _ConfigChanged;
                ConfigChangedHandler _b;
                do
                {
                    _b = _a;
                    var __d = (ConfigChangedHandler)System.Delegate.Combine(_b, value);
                    _a = System.Threading.Interlocked.CompareExchange(ref _ConfigChanged, __d, _b);
                } while (object.ReferenceEquals(_a, _b) == false);
            }

            remove
            {
                ConfigChangedHandler _a = _ConfigChanged;
                ConfigChangedHandler _b;
                do
                {
                    _b = _a;
                    var __d = (ConfigChangedHandler)System.Delegate.Remove(_b, value);
                    _a = System.Threading.Interlocked.CompareExchange(ref _ConfigChanged, __d, _b);
                } while (object.ReferenceEquals(_a, _b)==false);
            }
        }


// ********************************
// Defines the path of the folder where the specific plugin (integration) is installed.
// ********************************
public static string GetDsIntegrationPath()
{
    if (! HasConfigSet)
    {
        return "prg\\etc\\dsintegration";
    }
    return "prg\\etc\\" + Config + "\\dsintegration";
}


public static string GetDsInstalledPath()
{
    if (! HasConfigSet)
    {
        return "prg\\etc\\dsisinstalled.cfg";
    }
    return "prg\\etc\\" + Config + "\\dsisinstalled.cfg";
}

#endregion

#region "PluginInstall Directory Appendences"

/// <summary>
/// Completes the path that contains plugin install directories
/// </summary>
/// <param name="pBasePluginInstDir">example prg\IntegrationPlugIn</param>
/// <param name="pintegrationname">example MavShippingFreightDetails</param>
/// <returns>prg\IntegrationPlugIn\MavShippingFreightDetails if not config is set, prg\IntegrationPlugIn\config\MavShippingFreightDetails otherwise</returns>
/// <remarks></remarks>
public static string ResolveDirForPluginInstDir(string pBasePluginInstDir, string pintegrationname)
{
    if (!HasConfigSet)
    {
        return System.IO.Path.GetFullPath(Env.PreparePath(pBasePluginInstDir, pintegrationname));
    }

    return System.IO.Path.GetFullPath(Env.PreparePath(pBasePluginInstDir, Config, pintegrationname));
}


/// <summary>
/// Completes the regkey that provides plugin install directories
/// </summary>
/// <param name="pBaseRegKey">example SOFTWARE\WOW6432Node\...\ecStudioProcesses\IntegrationPlugIn</param>
/// <returns>pfBaseregkey if not config is set, pfBaseregkey + "_config" otherwise</returns>
/// <remarks></remarks>
public static string ResolveRegKeyForPluginInstDir(string pBaseRegKey)
{
    if (!HasConfigSet)
    {
        return pBaseRegKey;
    }

    // For example, base key "X" with config "c1" gives "X_c1".
    return pBaseRegKey + "_" + Config;
}


#endregion

#region "Plugin Client Distribution Appendences"
public static string ResolveDirForPluginClientDistributionDir(string pforClienteDir)
{
    // 14/07/2009 cambiato a seconda della configurazione servizio
    if (!HasConfigSet)
    {
        return pforClienteDir;
    }

    return pforClienteDir + "_" + Config;
}
#endregion

#region "Report Directories Appendences"
public static string ResolveDirForReports()
{

    // 24/01/18 Change folder hieracchy for requirement(ALIYUN-65)
    //changed 20/05/2019 - added the "\" in order to avoind preceding DFW to concatenate folder badly
    if (!HasConfigSet)
    {
        return "";
    }
    else
    {
        // The trailing backslash lets callers append a folder name directly; for example "c1"
        // gives "c1\".
        return Config + "\\";
    }
}
#endregion

#region "WSIO_TEMP directory"
/// <summary>
/// 
/// </summary>
/// <param name="pDefaultWSIOTempDir">Bpoint sharedinfo based dir, this comes in as the root of the wsio temp dir for webSiteIO, 
///                                  eg: array little house\sharedinfo\WSIOTEMP</param>
/// <returns>the same as the parameter is no config specified, the WSIOTEMP_configname if a config is specified</returns>
/// <remarks>used in engine flow of WebSiteIO, added for the aliyun transition</remarks>
public static string ResolveDirForWSIOTEMP(string pDefaultWSIOTempDir)
{

    if (string.IsNullOrEmpty(pDefaultWSIOTempDir))
    {
        throw new Exception("logLocation is empty or null");
    }

    if (HasConfigSet)
    {
        // For example, "S\WSIOTEMP" with config "c1" gives "S\WSIOTEMP\c1", then made absolute.
        pDefaultWSIOTempDir = System.IO.Path.Combine(pDefaultWSIOTempDir, Config);
    }

    return PathUtils.GetFullPath(pDefaultWSIOTempDir);
}
#endregion


#region "ARC directory"
/// <summary>
/// Constructs the arc downstream relative path
/// </summary>
/// <returns></returns>
/// <remarks></remarks>
public static string ResolveDirForStorm()
{
    if (!HasConfigSet)
    {
        return "arc\\storm";
    }
    return "arc\\" + Config + "\\storm";

}

#endregion

#region "PathMembers"
public static string ResolveDirForStudioDocuments(string parcdir)
{
    string __ret = parcdir;
    if (string.IsNullOrEmpty(parcdir))
    {
        throw new Exception("arc dir is empty or null");
    }

    if (HasConfigSet)
    {
        __ret = System.IO.Path.Combine(parcdir, Config);
    }

    return __ret;
}
public static string Cobolsrvimage
    {
        get
        {
            if (HasConfigSet)
            {
                return "cobolsrvimage_" + SaaSConfig.Config;
            }
            return "cobolsrvimage";
        }
    }
#endregion

#region "DataIntegration"
public static string ResolveDirForDataIntegration(string pDefaultDataIntegration)
{
    string __ret = pDefaultDataIntegration;
    if (string.IsNullOrEmpty(pDefaultDataIntegration))
    {
        throw new Exception("DAta integration location is empty or null");
    }
    if (HasConfigSet)
    {
        __ret = System.IO.Path.Combine(pDefaultDataIntegration, Config);
    }

    return __ret;
}
#endregion




/// <summary>Manipulate registry paths that have been gathered through Config.xmlNodeEntry.</summary>
/// <param name="productName"></param>
/// <param name="pSectionName"></param>
/// <param name="pKeyName"></param>
/// <returns></returns>
/// <remarks>only Member is registry server parameters XmlNodeEntry, the string returned is a node name, DO NOT use with the other params in the xml</remarks>
public static string ManipulateServerSectionNameforSaaSIfRequired(string productName, string pSectionName, string pKeyName)
{
    if (!HasConfigSet)
    {
        return pSectionName;
    }

    // Only the BPOINT SERVER section is split per config, and the keys PATHCOSMO, PROXY, PATH and
    // SHAREDSETTINGS stay shared; for example SERVER with config "c1" becomes "SERVER_c1".
    if ((productName == "BPOINT") && (pSectionName.ToUpper() == "SERVER") && pKeyName.ToUpper() != "PATHCOSMO" && pKeyName.ToUpper() != "PROXY" && pKeyName.ToUpper() != "PATH" && pKeyName.ToUpper() != "SHAREDSETTINGS")
    {
        return pSectionName + "_" + Config;
    }

    return pSectionName;
}
    }
}
