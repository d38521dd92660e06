/*
 * Brings a local copy of a client component package up to date from the server: it computes the
 * package folder and its manifest.xml under the root temp path, takes a per-kind lock file, and
 * sends the current manifest text to the server's system services. It reassembles a reply that may
 * arrive in chunks, then either unzips it into the package folder or trims that folder, depending
 * on the outcome the server reports. RunDownLoadComponents is the entry point; the private helpers
 * supply paths, the lock, the manifest text and the reassembled download, and the lock must be
 * released through pfDeleteLockFile once the guarded work ends.
 */
using System;
using VALLAREX.Utils.Trace;
using VALLAREX.Utils.Windows.Forms;
using VALLAREX.Cosmo.Interop;
using System.IO;
using VALLAREX.Utils;
using System.Diagnostics;
using System.Threading;
using VALLAREX.Configuration;
using VALLAREX.Cosmo.Runtime;

namespace VALLAREX.Cosmo.VALLAREXRun
{
    /// <summary>
    /// Options for one RunDownLoadComponents call; apart from the package kind, every flag has a
    /// default, so callers set only what differs.
    /// </summary>
    class DownLoadComponentsRequest
    {
        public ClientComponentsDownLoadType ClientComponentsDownLoadType;
        public Boolean ShowWaitFormWhileDownloading=true;
        /// <summary>
        /// Chooses which version marker file pfGetManifestContent checks: the one under the root
        /// temp path when true, otherwise the one under WSIOTempManager.GetTempPath().
        /// </summary>
        public Boolean CheckRootWSIO=false;
        /// <summary>
        /// When true, the server's outcome is returned but nothing on disk is deleted, created or
        /// unzipped.
        /// </summary>
        public Boolean CheckOnlyDownloadForClientOutomeDoNotDownloadNewComponents=false;
        /// <summary>
        /// Applies only when the server reports an outcome other than Required or NotAppicable; the
        /// subfolders of the package folder are then removed.
        /// </summary>
        public Boolean DeletesrvImageIfUptoDate=true;
    }
    public class runDownLoadCGComponents
    {
        /// <summary>
        /// JALDAREL maps to cobolsrvimage_saas and every other kind to dssrvimage_saas, both under
        /// the root temp path, with the manifest path being manifest.xml inside that same folder.
        /// </summary>
        private static void pfGetClientDownloadDir(ClientComponentsDownLoadType pDownLoadType, out string pRootDir, out string pManifestPath)
        {
            string l_baseWSIOPath = WSIOTempManager.GetRootTempPath();
            if (pDownLoadType == ClientComponentsDownLoadType.JALDAREL)
            {
                pRootDir = Env.PreparePath(l_baseWSIOPath, "cobolsrvimage_saas");
                pManifestPath = Env.PreparePath(l_baseWSIOPath, @"cobolsrvimage_saas\manifest.xml");
            }
            else
            {
                pRootDir = Env.PreparePath(l_baseWSIOPath, "dssrvimage_saas");
                pManifestPath = Env.PreparePath(l_baseWSIOPath, @"dssrvimage_saas\manifest.xml");
            }

        }

        /// <summary>
        /// Order of work: resolve paths, optionally show the wait form, take the lock (or wait for
        /// another copy), send the manifest, then act on the outcome; the wait form is removed on
        /// every path out except an exception raised before the lock step.
        /// </summary>
        internal static DownLoadToClientResponse RunDownLoadComponents(DownLoadComponentsRequest pRunDownLoadComponentsRequest)
        {
            using (TraceContext Log = new TraceContext())
            {
                try
                {
                    String l_CGComponents;
                    String l_manifestPath;
                    pfGetClientDownloadDir(pRunDownLoadComponentsRequest.ClientComponentsDownLoadType,out l_CGComponents,out l_manifestPath);

                    String l_waitText;
                    if (pRunDownLoadComponentsRequest.ClientComponentsDownLoadType == ClientComponentsDownLoadType.JALDAREL)
                    {
                        l_waitText = "Copia componenti SP, attendere prego...";
                    }
                    else
                    {
                        l_waitText = "Copia componenti DS, attendere prego...";
                    }
                    if (pRunDownLoadComponentsRequest.ShowWaitFormWhileDownloading)
                    {
                        // Shown before the lock check, so any wait for another running copy also
                        // happens behind the wait form.
                        CWaitForm.displayWaitFormBouncing(l_waitText, VALLAREXFormStartPosition.DownRight);
                    }
                    // A true result means another process held the lock and has now finished, so
                    // this call skips the server entirely.
                    if (!pfIsAnotherCopyRunning(pRunDownLoadComponentsRequest.ClientComponentsDownLoadType))
                    {
                        try
                        {
                            Log.TraceMessage("l_CGComponents=" + l_CGComponents + " l_manifestPath= " + l_manifestPath);
                            DownLoadRequest lDownLoadRequest = new DownLoadRequest();
                            // An empty string is sent when the manifest or the required version
                            // marker is missing, so the server sees no client manifest.
                            lDownLoadRequest.CurrentClientManifestContent = pfGetManifestContent(pRunDownLoadComponentsRequest.ClientComponentsDownLoadType,l_manifestPath, pRunDownLoadComponentsRequest.CheckRootWSIO);
                            lDownLoadRequest.CheckOnlyDownloadForClientOutomeDoNotDownloadNewComponents = pRunDownLoadComponentsRequest.CheckOnlyDownloadForClientOutomeDoNotDownloadNewComponents;
                            DownLoadToClientResponse lDownLoadToClientResponse = null;
                            // The JALDAREL kind selects the "CG" service call; every other kind
                            // selects "DS".
                            if (pRunDownLoadComponentsRequest.ClientComponentsDownLoadType == ClientComponentsDownLoadType.JALDAREL)
                            {
                                lDownLoadToClientResponse = pfGetDownLoadToClientResponse("CG",lDownLoadRequest);
                            }
                            else
                            {
                                lDownLoadToClientResponse = pfGetDownLoadToClientResponse("DS", lDownLoadRequest);
                            }
                            Log.TraceMessage("lDownLoadToClientResponse.DownloadForClientOutome=" + lDownLoadToClientResponse.DownloadForClientOutome);
                            // In check-only mode the response falls straight through to the
                            // return, leaving the folder untouched.
                            if (!pRunDownLoadComponentsRequest.CheckOnlyDownloadForClientOutomeDoNotDownloadNewComponents)
                            {
                                if (lDownLoadToClientResponse.DownloadForClientOutome != DownloadForClientOutome.NotAppicable)
                                {
                                    if (lDownLoadToClientResponse.DownloadForClientOutome == DownloadForClientOutome.Required)
                                    {
                                        try
                                        {
                                            // Only subfolders are deleted; files in the package
                                            // root, such as an existing manifest.xml, are kept
                                            // while the new content is unzipped on top.
                                            if (Directory.Exists(l_CGComponents))
                                            {
                                                Log.TraceMessage(@"Delete all subdirs. Leave the files in the root (the eventually existing manifest.xml). 
                      It will be overwritten by the manifest.xml.new in case the copy is ok");
                                                foreach (string lsubdir in Directory.GetDirectories(l_CGComponents))
                                                {
                                                    try
                                                    {
                                                        Directory.Delete(lsubdir, true);
                                                    }
                                                    catch (Exception e)
                                                    {
                                                        // A folder that cannot be deleted is logged as a
                                                        // warning and the loop moves on to the next one.
                                                        Log.TraceError(e, TraceEventType.Warning);
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                Log.TraceMessage("Creazione directory componenti=" + l_CGComponents);
                                                Directory.CreateDirectory(l_CGComponents);
                                            }

                                        }
                                        catch (Exception l_e)
                                        {
                                            // Failure to clear or create the folder is only
                                            // logged; the unzip below still runs.
                                            Log.TraceMessage("Error deleting " + l_CGComponents + " error is " + l_e.ToString(), TraceEventType.Warning);
                                        }
                                        // The whole package is held in memory as a byte array and
                                        // unzipped into the package folder.
                                        VALLAREX.Utils.CUnzip.UnZipStream(new MemoryStream(lDownLoadToClientResponse.Content), l_CGComponents);
                                        Log.TraceMessage("CUnzip.UnZipStream ContentLength=" + lDownLoadToClientResponse.Content.Length);
                                    }
                                    else
                                    {
                                        Log.TraceMessage("PDL is Updtodate according to its manifest");
                                        Log.TraceMessage("DeletesrvImageIfUptoDate"+pRunDownLoadComponentsRequest.DeletesrvImageIfUptoDate);
                                        // Here the server found the manifest current, so the
                                        // extracted subfolders may be dropped while the root files
                                        // stay.
                                        if (pRunDownLoadComponentsRequest.DeletesrvImageIfUptoDate)
                                        {
                                            if (Directory.Exists(l_CGComponents))
                                            {
                                                foreach (string lsubdir in Directory.GetDirectories(l_CGComponents))
                                                {
                                                    try
                                                    {
                                                        Directory.Delete(lsubdir, true);
                                                    }
                                                    catch (Exception le)
                                                    {
                                                        Log.TraceError(le, TraceEventType.Warning);
                                                    }
                                                }
                                            }
                                            
                                        }
                                    }
                                }
                            }
                            if (pRunDownLoadComponentsRequest.ShowWaitFormWhileDownloading)
                            {
                                CWaitForm.removeWaitForm();
                            }
                            return lDownLoadToClientResponse;
                        }
                        catch (Exception)
                        {
                            // Removed here too so a failed download does not leave the wait form
                            // on screen before the exception is rethrown.
                            if (pRunDownLoadComponentsRequest.ShowWaitFormWhileDownloading)
                            {
                                CWaitForm.removeWaitForm();
                            }
                            throw;
                        }
                        finally
                        {
                            // Runs on success and on failure alike, so a later run never waits on
                            // a lock left by this one.
                            pfDeleteLockFile(pRunDownLoadComponentsRequest.ClientComponentsDownLoadType);
                        }
                    }
                    else
                    {
                        if (pRunDownLoadComponentsRequest.ShowWaitFormWhileDownloading)
                        {
                            CWaitForm.removeWaitForm();
                        }
                        Log.TraceMessage("Another instance of download component was found running in thsi PDL. Waitied fotr it to finish and skipped it");
                        // Carries no content; callers get UpToDate because the other copy is
                        // assumed to have done the download.
                        return new DownLoadToClientResponse() {   DownloadForClientOutome=DownloadForClientOutome.UpToDate   };
                    }
                }
                catch (Exception l_exception)
                {
                    // Any failure, including ones from the lock or wait form, is logged once here
                    // and rethrown unchanged.
                    Log.TraceError(l_exception);
                    throw;
                }
            }

        }


        /// <summary>
        /// DS uses manifestds.lck and every other kind uses manifestsp.lck, so downloads of
        /// different kinds do not block each other.
        /// </summary>
        private static string pfGetLockFilePath(ClientComponentsDownLoadType pDownLoadType)
        {
            string retVal = Path.Combine(WSIOTempManager.GetRootTempPath(), pDownLoadType == ClientComponentsDownLoadType.DS ? @"wsio\manifestds.lck" : @"wsio\manifestsp.lck");
            return retVal;
        }
        private static void pfDeleteLockFile(ClientComponentsDownLoadType pDownLoadType)
        {
           using (TraceContext lTraceContext = new TraceContext())
           {
               string llockFile = pfGetLockFilePath(pDownLoadType);
               lTraceContext.TraceMessage("llockFile="+llockFile);
               if (File.Exists(llockFile))
               {
                   File.Delete(llockFile);
               }
           }

        }
        /// <summary>
        /// Returns false when this caller now owns the lock and true when it waited for another
        /// holder to finish. Without a lock file it creates an empty one. With one, it polls once a
        /// second until the file disappears, but takes the lock over once the file's write time,
        /// read only once, is more than five minutes old. Example: a lock written 3 minutes earlier
        /// is polled for about 2 more minutes before being taken over.
        /// </summary>
        private static bool pfIsAnotherCopyRunning(ClientComponentsDownLoadType pDownLoadType)
        {
            using (TraceContext lTraceContext = new TraceContext())
            {
                string llockFile = pfGetLockFilePath(pDownLoadType);
                lTraceContext.TraceMessage("llockFile=" + llockFile);
                string ldirectory = Path.GetDirectoryName(llockFile);
                if (!Directory.Exists(ldirectory))
                {
                    Directory.CreateDirectory(ldirectory);
                }
                if (!File.Exists(llockFile))
                {
                    lTraceContext.TraceMessage("File " + llockFile + " does not exists. Creating it");
                    File.WriteAllText(llockFile, "");
                    return false;
                }
                else
                {
                    lTraceContext.TraceMessage("File " + llockFile + " FOUND. another coppy running. waiting for it to finish");
                    DateTime lFileDate = File.GetLastWriteTime(llockFile);
                    do
                    {
                        if ((DateTime.Now - lFileDate) > new TimeSpan(0, 5, 0))
                        {
                            lTraceContext.TraceMessage("Lock File is older than 5 minutes. ignoring it. Previous process might have crushed", TraceEventType.Warning);
                            // Rewriting the file refreshes its write time, so other waiters start
                            // their own five-minute count again instead of also taking over.
                            File.WriteAllText(llockFile, "");
                            return false;
                        }
                        Thread.Sleep(1000);
                        lTraceContext.TraceMessage("check if file " + llockFile + " is still present");
                    } while (File.Exists(llockFile));
                    lTraceContext.TraceMessage("File " + llockFile + " does not exists anymore. exiting");
                    // The lock is not recreated here, so the caller must not call pfDeleteLockFile
                    // on this path.
                    return true;

                }
            }

        }
        /// <summary>
        /// Obtains the ISystemServices proxy through DynaCaller.Invoke, which uses the connection
        /// parameters from configuration. A single-chunk reply is returned as is. Otherwise the
        /// chunks are appended to a temp file, each request carrying the NextChunkId of the
        /// previous reply. Example: chunk 1 is not last, so its id fetches chunk 2, which is not
        /// last either and fetches chunk 3; chunk 3 is last, so the loop stops after writing it.
        /// </summary>
        private static DownLoadToClientResponse pfGetDownLoadToClientResponse(string pType,DownLoadRequest lDownLoadRequest)
        {
            using (TraceContext lTraceContext = new TraceContext())
            {
                ISystemServices lSystemServices = (ISystemServices)DynaCaller.Invoke(typeof(ISystemServices));
                DownLoadToClientResponse2 lDownLoadToClientResponse2 = null;

                if (pType == "CG")
                {
                    lDownLoadToClientResponse2 = lSystemServices.DownloadJALDARELClientGraficoComponentsToClient2(lDownLoadRequest);
                }
                else
                {
                    lDownLoadToClientResponse2 = lSystemServices.DownloadDSComponentsToClient2(lDownLoadRequest);
                }
                lTraceContext.TraceMessage("IsLastChunk=" + lDownLoadToClientResponse2.IsLastChunk);
                if (lDownLoadToClientResponse2.IsLastChunk)
                {
                    return lDownLoadToClientResponse2;
                }

                // From here the content is rebuilt into a plain DownLoadToClientResponse, with
                // only the outcome and the server manifest copied across.
                string ltempfile = Env.GetTempFileName();
                lTraceContext.TraceMessage("ltempfile=" + ltempfile);
                FileStream lfilestream = new FileStream(ltempfile, FileMode.Create, FileAccess.Write, FileShare.None);
                try
                {
                    lfilestream.Write(lDownLoadToClientResponse2.Content, 0, lDownLoadToClientResponse2.Content.Length);
                    NextChunkRequest lNextChunkRequest = new NextChunkRequest();
                    lTraceContext.TraceMessage("lDownLoadToClientResponse2.NextChunkId=" + lDownLoadToClientResponse2.NextChunkId);
                    lNextChunkRequest.ChunkId = lDownLoadToClientResponse2.NextChunkId;
                    while (true)
                    {
                        lTraceContext.TraceMessage("lNextChunkRequest.ChunkId=" + lNextChunkRequest.ChunkId);
                        NextChunkResponse lNextChunkResponse = lSystemServices.GetNextChunk(lNextChunkRequest);
                        lTraceContext.TraceMessage("lNextChunkResponse.IsLastChunk=" + lNextChunkResponse.IsLastChunk + " NextChunkId=" + lNextChunkResponse.NextChunkId);
                        // Written before IsLastChunk is tested, so the bytes of the final chunk
                        // are included.
                        lfilestream.Write(lNextChunkResponse.Content, 0, lNextChunkResponse.Content.Length);
                        if (lNextChunkResponse.IsLastChunk)
                        {
                            lTraceContext.TraceMessage("exiting");
                            break;

                        }
                        lNextChunkRequest.ChunkId = lNextChunkResponse.NextChunkId;
                    }

                }
                finally
                {
                    // Disposing in finally closes the exclusive handle before File.ReadAllBytes
                    // reopens the file, even when GetNextChunk throws.
                    if (lfilestream != null)
                    {
                        lfilestream.Dispose();
                    }
                }
                DownLoadToClientResponse lDownLoadToClientResponse = new DownLoadToClientResponse();
                // The full package is read back into memory; the temp file only serves as an
                // accumulator while the chunks arrive.
                lDownLoadToClientResponse.Content = File.ReadAllBytes(ltempfile);
                try
                {
                    // Failing to delete the temp file is logged as a warning and does not fail the
                    // download.
                    File.Delete(ltempfile);
                }
                catch (Exception e)
                {
                    lTraceContext.TraceError(e, TraceEventType.Warning);
                }
                lDownLoadToClientResponse.DownloadForClientOutome = lDownLoadToClientResponse2.DownloadForClientOutome;
                lDownLoadToClientResponse.ServerManifestContent = lDownLoadToClientResponse2.ServerManifestContent;
                
                return lDownLoadToClientResponse;
            }
            
        }
        /// <summary>
        /// Returns the manifest text, or an empty string (not null, despite the trace wording) when
        /// no manifest is found or when the version check is enabled and the marker file is
        /// missing. The marker is bpambver for JALDAREL and ambver otherwise, under a WSIO folder
        /// of either the temp path or the root temp path.
        /// </summary>
        private static String pfGetManifestContent(ClientComponentsDownLoadType pClientComponentsDownLoadType,String l_manifestPath,bool pCheckRootWSIO)
        {
            using (TraceContext lTraceContext = new TraceContext())
            {
                //Check manifest
                if (!File.Exists(l_manifestPath))
                {
                    lTraceContext.TraceMessage("l_manifestPath=" + l_manifestPath + " does not exists. return null");
                    return "";
                }


                string lCheckbpver_ambver = "";
                // check_ver_file defaults to "false", which turns the marker check off.
                VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig, "Client", "Settings", "check_ver_file", "false", VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, ref lCheckbpver_ambver);
                lTraceContext.TraceMessage("Settings/check_ver_file=" + lCheckbpver_ambver);
                lTraceContext.TraceMessage("l_manifestPath=" + l_manifestPath + " does exists.");
                string verPath = Env.PreparePath(WSIOTempManager.GetTempPath(), "WSIO");
                if (pClientComponentsDownLoadType == ClientComponentsDownLoadType.JALDAREL)
                {
                    verPath = Env.PreparePath(verPath, "bpambver");
                }
                else
                {
                    verPath = Env.PreparePath(verPath, "ambver");
                }
                
                lTraceContext.TraceMessage("verPath="+verPath);
                string verPathRoot = Env.PreparePath(WSIOTempManager.GetRootTempPath(), "WSIO");
                if (pClientComponentsDownLoadType == ClientComponentsDownLoadType.JALDAREL)
                {
                    verPathRoot = Env.PreparePath(verPathRoot, "bpambver");
                }
                else
                {
                    verPathRoot = Env.PreparePath(verPathRoot, "ambver");
                }
                
                lTraceContext.TraceMessage("verPathRoot=" + verPathRoot);

                // The root marker is checked only when the request asks for it; otherwise the
                // marker under GetTempPath is checked.
                string lfiletocheck = pCheckRootWSIO ? verPathRoot : verPath;
                lTraceContext.TraceMessage("lfiletocheck=" + lfiletocheck);
                // Any setting other than "false" in any case enables the check. Example: with
                // check_ver_file "TRUE" and no ambver marker, an existing manifest is still
                // ignored and an empty string is returned.
                if (File.Exists(lfiletocheck) || lCheckbpver_ambver.ToLower() == "false")
                {
                    lTraceContext.TraceMessage("lCheckbpver_ambver= " + lCheckbpver_ambver + " lfiletocheck=" + lfiletocheck + " exists=" + File.Exists(lfiletocheck) + " return manifest content");
                    return File.ReadAllText(l_manifestPath);
                }
                else
                {
                    lTraceContext.TraceMessage("lfiletocheck=" + lfiletocheck + " does not exists. return null");
                    return "";
                }
            }
        }
    }
}
