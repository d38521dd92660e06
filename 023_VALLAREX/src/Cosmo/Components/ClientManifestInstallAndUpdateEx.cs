/*
 * Keeps the client's plugin installation in step with the server. RefreshPluginsRegistration reads
 * the server's manifest integration name. If that name is null or empty, it removes the registered
 * manifest. Otherwise it claims a lock file under the temp root, downloads the plugin zip with a
 * hash check and unzips it into a temp source directory. It then installs the plugins (integration
 * names differ) or updates them (zip changed), and finally releases the lock and checks a machine
 * registry key's permissions. The other public methods forward to the wrapped
 * ManifestInstallAndUpdate inside a trace context.
 */
using System;
using System.IO;
using System.Xml;
using System.Runtime.InteropServices;
using System.Threading;
using VALLAREX.Utils.Trace;
using VALLAREX.Cosmo.Interop.Plugins.Manifest;
using VALLAREX.Cosmo.Interop;
using VALLAREX.Cosmo.Runtime;
using VALLAREX.Configuration;
using VALLAREX.Utils.Win32;
using VALLAREX.Utils;
using Microsoft.Win32;

namespace VALLAREX.Cosmo.Components
{
	/// <summary>
	///		Wrapper around the ManifestInstallAndUpdate class. 
	/// </summary>
    public class ClientManifestInstallAndUpdateEx
	{
		/// <summary>
		/// The Manifest Updater
		/// </summary>
        private ManifestInstallAndUpdate m_ManifestInstallAndUpdate = 
			new ManifestInstallAndUpdate(ClientPluginInstancesProvider.ClientConfigurationName);

		/// <summary>
		/// Shorthand for the three-argument overload with pIgnoreOverride set to false.
		/// </summary>
		public void UpdatePluginConfigurationSection(string pXPathSelector, string pXMLConfigNode)
		{
			UpdatePluginConfigurationSection(pXPathSelector, pXMLConfigNode, false);	
		}

        public void UpdatePluginConfigurationSection(string pXPathSelector, string pXMLConfigNode, bool pIgnoreOverride)
        {
            using (var tTraceContext = new TraceContext())
            {
                m_ManifestInstallAndUpdate.UpdatePluginConfigurationSection(pXPathSelector, pXMLConfigNode, pIgnoreOverride);
            }
        }

        /// <summary>
        /// Excluded from COM, since XmlNode is a .NET-only type; COM callers use the string
        /// overloads instead.
        /// </summary>
        [ComVisible(false)]
        public void UpdatePluginConfigurationSection(string pXPathSelector, XmlNode pConfigNode)
        {
            using (var tTraceContext = new TraceContext())
            {
                m_ManifestInstallAndUpdate.UpdatePluginConfigurationSection(pXPathSelector, pConfigNode);
            }
        }

        /// <summary>
        /// Claims or waits on the lock file and returns false when the caller may proceed. If the
        /// file is absent, it is created and false comes back at once. If it exists, the file is
        /// polled once a second. If it disappears, another run finished and true tells the caller
        /// to skip its own work. If the write time read before the loop is over five minutes old,
        /// the lock is treated as abandoned and taken over. Example: a lock written six minutes ago
        /// returns false immediately.
        /// </summary>
        private bool pfIsAnotherUpdateRunning()
        {
            using (var tTraceContext = new TraceContext())
            {
                string lWatchFile = pfWatchFilePath();
                if (!File.Exists(lWatchFile))
                {
                    tTraceContext.TraceMessage("File " + lWatchFile + " does not exists creating it");
                    File.WriteAllText(lWatchFile, "");
                    return false;
                }

                tTraceContext.TraceMessage("File " + lWatchFile + " does exists start waiting");
                DateTime lLastWriteTime = File.GetLastWriteTime(lWatchFile);
                while (true)
                {

                    if ((DateTime.Now - lLastWriteTime) > new TimeSpan(0, 5, 0))
                    {
                        // Rewriting the file refreshes its write time, so other waiters see a
                        // fresh five-minute window for this run.
                        File.WriteAllText(lWatchFile, "");
                        return false;
                    }
                    if (!File.Exists(lWatchFile))
                    {
                        tTraceContext.TraceMessage("File " + lWatchFile + " removed exiting");
                        return true;
                    }
                    tTraceContext.TraceMessage("File " + lWatchFile + " does exists waiting");
                    Thread.Sleep(1000);
                }
            }
        }

        /// <summary>
        /// Every caller builds the same path under the temp root, which is what lets separate runs
        /// see each other's lock.
        /// </summary>
        private string pfWatchFilePath()
        {
            return Env.PreparePath(WSIOTempManager.GetRootTempPath(), "wsio", "plugin.lck");
        }

        /// <summary>
        /// Removing the file releases the lock; runs waiting in pfIsAnotherUpdateRunning notice its
        /// absence and return true.
        /// </summary>
        private void pfDeleteLockFile()
        {
            using (TraceContext tTraceContext = new TraceContext())
            {
                string lLockFile = pfWatchFilePath();
                tTraceContext.TraceMessage("llockFile=" + lLockFile);
                if (File.Exists(lLockFile))
                {
                    File.Delete(lLockFile);
                }
            }
        }

        /// <summary>
        /// Removes manifest.xml left in the target directory after an install or update. A failed
        /// delete is only traced as a warning, so the refresh still completes.
        /// </summary>
        private void pfDeleteIntermidiateNotNeededManifestFiles(string pTargetDir)
        {
            using (TraceContext tTraceContext = new TraceContext())
            {
                tTraceContext.TraceMessage("pTargetDir=" + pTargetDir);
                string toBeDeletedFile = Env.PreparePath(pTargetDir, "manifest.xml");
                if (File.Exists(toBeDeletedFile))
                {
                    try
                    {
                        File.Delete(toBeDeletedFile);
                    }
                    catch (Exception e)
                    {
                        tTraceContext.TraceMessage("Error deleting " + toBeDeletedFile + " . Error is " + e.ToString(), System.Diagnostics.TraceEventType.Warning);
                    }
                }
            }
        }
        
		public void RefreshPluginsRegistration()
		{
			using (TraceContext tTraceContext = new TraceContext())
			{
				ISystemServices lSystemServices = (ISystemServices)DynaCaller.Invoke(typeof (ISystemServices));
				string lServerintegrationName = lSystemServices.GetManifestIntegrationName();
				// Upper-casing makes the later comparison with the local name case-insensitive; a
				// null name stays null and takes the removal branch.
				if (lServerintegrationName != null) lServerintegrationName = lServerintegrationName.ToUpper();
				tTraceContext.TraceMessage("lServerintegrationName=" + lServerintegrationName);
                if (!String.IsNullOrEmpty(lServerintegrationName))
				{
                    // Returning here skips the finally block, so this caller never deletes a lock
                    // it did not claim.
                    if (pfIsAnotherUpdateRunning())
                    {
                        return;
                    }
                    
                    string lSourceDir = null;
                    string lTargetDir = null;
                    try
                    {
                        // Same directory that pfGetSourceDir creates and unzips into.
                        lSourceDir = Env.PreparePath(WSIOTempManager.GetRootTempPath(), "pluginsrvimage_saas");

                        // The initial value is overwritten, since the out parameter is always
                        // assigned by pfUpdatepluginsrvimage.
                        bool lIsJALDARELPlugin = true;
                        bool lMustUpdate = pfUpdatepluginsrvimage(out lIsJALDARELPlugin);
                        tTraceContext.TraceMessage("l_mustUpdate=" + lMustUpdate + " lIsJALDARELPlugin=" + lIsJALDARELPlugin, System.Diagnostics.TraceEventType.Information);
                        if (lIsJALDARELPlugin)
                        {	
                            lTargetDir = pfGetTargetDir(lServerintegrationName);
                            tTraceContext.TraceMessage("SourceDir=" + lSourceDir + " TargetDir=" + lTargetDir, System.Diagnostics.TraceEventType.Information);

                            string lLocalIntegrationName = ClientPluginInstancesProvider.ConfiguredProvider.ManifestIntegrationName.ToUpper();
                            tTraceContext.TraceMessage("llocalIntegrationName=" + lLocalIntegrationName + " lServerintegrationName="+ lServerintegrationName);

                            bool lUpdateDone = false;
                            // Example: server "ABC" vs local "XYZ" deploys a fresh install into
                            // the directory named after the server's integration. With equal
                            // names, an update runs only when a newer zip was downloaded;
                            // otherwise nothing is deployed.
                            if (lServerintegrationName.ToUpper() != lLocalIntegrationName.ToUpper())
                            {
                                tTraceContext.TraceMessage("ServerintegrationName (" + lServerintegrationName.ToUpper() + ") != LocalIntegrationName (" + lLocalIntegrationName + "). Performing an Install");
                                m_ManifestInstallAndUpdate.DeployAndInstallDeploiedPlugins(lServerintegrationName, lSourceDir, lTargetDir);
                                lUpdateDone = true;
                            }
                            else if (lMustUpdate)
                            {
                                tTraceContext.TraceMessage("ServerintegrationName (" + lServerintegrationName.ToUpper() + ") == LocalIntegrationName (" + lLocalIntegrationName + "). Performing an Update");
                                m_ManifestInstallAndUpdate.DeployAndUpdatePluginsInstallation(lSourceDir);
                                lUpdateDone = true;
                            }
                            tTraceContext.TraceMessage("lUpdateDone=" + lUpdateDone);

                            // The manifest copy is removed only when a deployment actually ran.
                            if (lUpdateDone)
                            {
                                pfDeleteIntermidiateNotNeededManifestFiles(lTargetDir);
                            }

                            // plugins.zip in the target directory is removed whenever the plugin
                            // comes from the server, whether or not a deployment ran.
                            string toBeDeletedFile = System.IO.Path.Combine(lTargetDir, "plugins.zip");
                            if (File.Exists(toBeDeletedFile))
                            {
                                try
                                {
                                    File.Delete(toBeDeletedFile);
                                }
                                catch (Exception e)
                                {
                                    tTraceContext.TraceMessage("Error deleting " + toBeDeletedFile + " . Error is " + e.ToString(), System.Diagnostics.TraceEventType.Warning);
                                }
                            }
                        }
                        else
                        {
                            tTraceContext.TraceMessage("lIsJALDARELPlugin=" + lIsJALDARELPlugin + " exiting" , System.Diagnostics.TraceEventType.Information);
                        }
                    }
                    finally
                    {
                        // Runs on success and on exceptions alike, so a claimed lock is always
                        // released.
                        pfDeleteLockFile();
                        try
                        {
                            // Full control is granted only when the key lacks it; any failure here
                            // is traced as a warning and not rethrown.
                            if (!SecurityUtils.RegistryKeyAsFullControl(Registry.LocalMachine, "Software\\Example Vendor\\SuiteExtensions"))
                            {
                                SecurityUtils.SetFullControlToRegistryKey(Registry.LocalMachine, "Software\\Example Vendor\\SuiteExtensions");
                            }
                        }
                        catch (Exception e)
                        {
                            tTraceContext.TraceError(e, System.Diagnostics.TraceEventType.Warning);
                        }
                    }
                }
                else
				{
					// With no server integration, any previous registration is removed instead.
					tTraceContext.TraceMessage("Server IntegrationName is null or empty. Unregistering an eventual existing plugin registration");
					try
					{
						m_ManifestInstallAndUpdate.RemoveRegisteredPluginManifest();
					}
					catch (Exception e)
					{
						tTraceContext.TraceError(e);
						// The error is traced and then rethrown, so the caller sees the failure.
						throw;
					}
				}
			}
		}

        /// <summary>
        /// Asks the stream download service for the plugin package, sending the MD5 of the local
        /// plugins.zip when one exists. It returns true only when newer content arrived and was
        /// unpacked. It sets pIsJALDARELPlugin to false, and returns false, when the server has no
        /// resource with the requested name.
        /// </summary>
        private bool pfUpdatepluginsrvimage(out bool pIsJALDARELPlugin)
        {
            using (TraceContext tTraceContext = new TraceContext())
            {
                pIsJALDARELPlugin = true;

                DownloadRequest lRequest = new DownloadRequest();
                lRequest.StreamRequest1.Name = "#forclients#|EXCLUDESUBDIRS=initdata,dirstudio";

                string lSourceFile = Env.PreparePath(pfGetSourceDir(), "/plugins.zip");

                if (File.Exists(lSourceFile))
                {
                    // Both branches request an up-to-date check; they differ only in the hash
                    // sent.
                    lRequest.StreamRequest1.CheckIfUpToDate = true;
                    lRequest.StreamRequest1.ContentCurrentHash = Hash.MD5CalcFile(lSourceFile);
                }
                else
                {
                    lRequest.StreamRequest1.CheckIfUpToDate = true;
                    lRequest.StreamRequest1.ContentCurrentHash = "";
                }

                DownloadAsTempFileResponse lResponse = VALLAREXStreamDownloadProxy.GetDataAsTempFile(lRequest);
                tTraceContext.TraceMessage("NameExists=" + lResponse.ResourceInfo.NameExists + " UpToDate= " + lResponse.ResourceInfo.UpToDate);

                if (!lResponse.ResourceInfo.NameExists)
                {
                    tTraceContext.TraceMessage("File non trovato: " + lRequest.StreamRequest1.Name + " this likely means that this is a plugin not distributed by JALDAREL");
                    pIsJALDARELPlugin = false;
                    return false;
                }

                if (!lResponse.ResourceInfo.UpToDate)
                {
                    string lPluginDir = pfGetSourceDir();
                    tTraceContext.TraceMessage("Client plugin zip is NOT up to date updating the client plugin in " + lPluginDir);
                    // The downloaded file overwrites the local zip before unzipping, so the next
                    // run hashes the new content; the temp file is deleted afterwards.
                    File.Copy(lResponse.TempFilePath, lSourceFile, true);
                    CUnzip.UnzipFile(lSourceFile, lPluginDir);
                    File.Delete(lResponse.TempFilePath);
                    return true;
                }
                else
                {
                    tTraceContext.TraceMessage("Client plugin zip is up to date");
                    return false;
                }
            }
        }

        /// <summary>
        /// Builds ConfigManager.PathRootBPoint\clientsaas\plugin\&lt;name in lower case&gt;; for
        /// example "ABC" gives ...\clientsaas\plugin\abc.
        /// </summary>
        private static string pfGetTargetDir(string integrationName)
        {
            using (TraceContext tTraceContext = new TraceContext())
            {
                string lTargetDir = ConfigManager.PathRootBPoint;
                lTargetDir = Env.PreparePath(lTargetDir, @"clientsaas\plugin", integrationName.ToLower());
                tTraceContext.TraceMessage("l_TargetDir =" + lTargetDir);
                return lTargetDir;
            }
        }

        /// <summary>
        /// Creates the directory on first use, so callers can copy and unzip into it directly.
        /// </summary>
        private string pfGetSourceDir()
        {
            string pluginDir = Env.PreparePath(WSIOTempManager.GetRootTempPath(), "pluginsrvimage_saas");
            if (!Directory.Exists(pluginDir))
            {
                Directory.CreateDirectory(pluginDir);
            }
            return pluginDir;
        }

		public void RemoveRegisteredPluginManifest()
		{
			using (new TraceContext())
			{
				m_ManifestInstallAndUpdate.RemoveRegisteredPluginManifest();
			}
		}
    }
}
