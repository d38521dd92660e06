/*
 * Packages support material for troubleshooting: a client system-info XML file, a screenshot,
 * client log files and a log zip made on the server side. These are collected under a support
 * folder in the client temp area, and the user is told the result in message boxes.
 * CreateAssistenzaFiles writes the extras into the client log folder, zips that folder and
 * downloads the server zip into the support folder. CreateAssistenzaFilesLight stages everything
 * in a supportLight subfolder, keeps only the zip files, copies them up into the support folder,
 * deletes the subfolder and writes the resulting paths back into the request. Both entry points
 * share the lazily created ISystemServices instance and the screenshot and system-info helpers.
 * Both show a wait form that is removed before the final messages and again in their finally
 * blocks.
 */
using System;
using System.Text;
using System.IO;
using VALLAREX.Cosmo.Runtime;
using VALLAREX.Configuration;
using VALLAREX.Utils;
using VALLAREX.Cosmo.Interop;
using VALLAREX.Utils.Windows.Forms;

using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace VALLAREX.Cosmo.Components.support
{
    /// <summary>
    /// Creates the support files with client log files, server log files, system info and screenshot
    /// </summary>
    public static class FileAssistenza
    {
        /// <summary>
        /// The systemservices
        /// </summary>
        private static ISystemServices m_ISystemServices = null;

        /// <summary>
        /// Gets the systemservices.
        /// </summary>
        /// <returns></returns>
        private static ISystemServices pfGetISystemServices()
        {
            // The service is resolved on the first call and cached in the static field, so both
            // entry points reuse one instance; while the field stays null, each call tries the
            // resolution again.
            if (m_ISystemServices == null)
            {
                // The cast throws InvalidCastException if DynaCaller returns an object of another
                // type; both callers make this call inside a try block, so that failure is
                // reported like a failed server request.
                m_ISystemServices = (ISystemServices)DynaCaller.Invoke(typeof(ISystemServices));
            }
            return m_ISystemServices;
        }

        /// <summary>
        /// Light variant: builds the support package in a supportLight staging folder and reports
        /// back through the request. It sets pdlOnServer to the server-presence flag, zipclientpath
        /// to the client zip copied into the support folder, and zipfilepath to the downloaded
        /// server zip, each path only when that file exists. showMessage suppresses only the
        /// success messages; the error messages are always shown.
        /// </summary>
        public static void CreateAssistenzaFilesLight(ref FileAssistenzaRequest pFileAssistenzaRequest, bool showMessage)
        {
            using (VALLAREX.Utils.Trace.TraceContext l_Trace = new VALLAREX.Utils.Trace.TraceContext())
            {
                try
                {
                    // A null request throws here and lands in the outer catch, which shows the
                    // exception text; no folder is touched, and the finally block still removes
                    // the wait form.
                    if (pFileAssistenzaRequest == null)
                        throw new Exception("pFileAssistenzaRequest == null");

                    // The wait form stays up for the whole run; it is removed before the result
                    // messages and again in finally, so an exception does not leave it on screen.
                    CWaitForm.displayWaitFormBouncing(Locale_Support.WKIRUN_MBX_ZIPPING, string.Empty, waitFormStyle.Gear, VALLAREXFormStartPosition.DownRight);
                    string SupportPathRoot = WSIOTempManager.GetRootSupportPath();


                    // Only the top-level files of the support root are deleted here; subfolders
                    // such as the staging folder are handled separately below.
                    if (Directory.Exists(SupportPathRoot))
                    {
                        string[] filesSup = Directory.GetFiles(SupportPathRoot);
                        foreach (string f in filesSup)
                            File.Delete(f);
                    }

                    // Directory dove copiare i files
                    string l_SavedirLight = Env.PreparePath(WSIOTempManager.GetRootTempPath(), "support", "supportLight");
                    // A missing staging folder is created. An existing one is emptied here only
                    // when DeleteExistingZipFiles is set, and each failed delete is traced so that
                    // one locked file does not stop the rest.
                    if (!Directory.Exists(l_SavedirLight))
                    {
                        Directory.CreateDirectory(l_SavedirLight);
                    }
                    else
                    {
                        if (pFileAssistenzaRequest.DeleteExistingZipFiles)
                        {
                            String[] files = Directory.GetFiles(l_SavedirLight);
                            foreach (string file in files)
                            {
                                try
                                {
                                    File.Delete(file);
                                }
                                catch (Exception ex)
                                {
                                    l_Trace.TraceError(ex);
                                }
                            }
                        }
                    }

                    // delete dei files in tempsupport

                    String[] files2 = Directory.GetFiles(l_SavedirLight);
                    string l_file;
                    // Every file left in the staging folder is deleted here, whatever
                    // DeleteExistingZipFiles says, so the folder starts empty before this run
                    // writes its system info, screenshot and logs. Unlike the loop above, a failed
                    // delete here ends the run through the outer catch.
                    foreach (string file in files2)
                    {

                        l_file = new FileInfo(file).Name;
                        l_file = l_file.ToLower();

                        File.Delete(file);

                    }

                    // Server presence is read once and reused: it is passed to the server call,
                    // stored in the request for the caller, and decides below whether a client zip
                    // is also made.
                    bool GetServerPresencel = ConfigManager.GetServerPresence();
                    pFileAssistenzaRequest.pdlOnServer = GetServerPresencel;

                    l_Trace.TraceMessage("GetServerPresencer=" + GetServerPresencel);

                    string l_ConfigPath;
                    string l_SourceDirlogLight = Path.Combine(WSIOTempManager.GetRootTempPath(), "log");

                    string l_postfisso;
                    DateTime l_data;

                    // One timestamp in yyyyMMdd_HHmmss form is shared by the screenshot name and
                    // both zip names, so the files from one run carry the same stamp.
                    l_data = DateTime.Now;
                    l_postfisso = l_data.ToString("yyyyMMdd_HHmmss");

                    //crea file info di sistema
                    MakeClientSystemInfoFile(l_SavedirLight);

                    //crea uno screenshot
                    if (pFileAssistenzaRequest.formtohide != null)
                        Screenshot(ref pFileAssistenzaRequest.formtohide, l_SavedirLight, l_postfisso);
                    else
                        MakePrintScreenFile(l_SavedirLight, l_postfisso);

                    l_ConfigPath = VALLAREXConfigStorage.ConfigFileNameSystem;
                    l_Trace.TraceMessage("l_GetConfigPath=" + l_ConfigPath);

                    String[] lConfigPath = new String[] { l_SavedirLight, Path.GetFileNameWithoutExtension(l_ConfigPath) + "_ciient_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".xml" };
                    Env.PreparePath(lConfigPath);

                    //copia dei files di log del client
                    String[] filesLight = Directory.GetFiles(l_SourceDirlogLight, "*.Last");
                    // Each .Last file in the client log folder names a log to collect: its base
                    // name is taken, and the matching .log files in the same folder are looked up.
                    for (int i = 0; i < filesLight.Length; i++)
                    {
                        // The substring drops the folder part and the five characters of ".Last".
                        // For C:\log\client.Last, LastIndexOf gives 6 and Length is 18, so it
                        // starts at 7 with length 18 - 6 + 1 - 7 = 6. That gives "client", and the
                        // search pattern becomes client.log.
                        String[] copiedfiles = Directory.GetFiles(l_SourceDirlogLight, filesLight[i].Substring(filesLight[i].LastIndexOf('\\') + 1, filesLight[i].Length - filesLight[i].LastIndexOf('\\') + 1 - 7) + ".log");

                        for (int l = 0; l < copiedfiles.Length; l++)
                        {
                            try
                            {
                                // Only logs whose lower-cased full path contains client, wkirun or
                                // startds are copied into the staging folder; other files matched
                                // by the pattern are skipped.
                                if (copiedfiles[l].ToLower().Contains("client") || copiedfiles[l].ToLower().Contains("wkirun") || copiedfiles[l].ToLower().Contains("startds"))
                                    File.Copy(copiedfiles[l], l_SavedirLight + "\\" + copiedfiles[l].Substring(copiedfiles[l].LastIndexOf('\\') + 1, copiedfiles[l].Length - copiedfiles[l].LastIndexOf('\\') + 1 - 7) + ".log");
                            }
                            catch (Exception ex)
                            {
                                // A failed copy is only traced, and the loop moves on, so one
                                // missing or locked log does not stop the package.
                                l_Trace.TraceMessage("Error copying client config file. Error is=" + ex.ToString());
                            }

                        }
                    }
                    l_Trace.TraceMessage("l_Targetcopyconfig=" + l_SavedirLight);


                    //esegue la chiamata di sistema che dovrà prendere i files di log del server
                    l_Trace.TraceMessage("Getting Server Zip Files", TraceEventType.Information);
                    string l_ServerZipFile = null;
                    try
                    {
                        // The server is given the presence flag and the staging folder path, and
                        // the returned string is later sent back as the name of the stream to
                        // download. A null return or an exception both leave l_ServerZipFile null.
                        l_ServerZipFile = pfGetISystemServices().GetZippedLogFilesLight(GetServerPresencel, l_SavedirLight);
                    }
                    catch (Exception ex)
                    {
                        // The failure is traced and shown but not rethrown, so the run continues
                        // and can still produce a client-only zip.
                        l_Trace.TraceMessage("Failed to call ISystemServices.GetZippedLogFiles. Error is=" + ex.ToString(), TraceEventType.Error);
                        MessageBox.Show(string.Format(Locale_Support.SUPPORT_MSGBOX_ERRORCREATINGFILE, ex.ToString()), ConfigManager.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    string l_LocalData = null;
                    bool lMakeClientZipFile = false;
                    // A client zip is made when no server zip came back or when the configuration
                    // reports no server; with a server present and a server zip returned, only the
                    // server zip is fetched.
                    if (l_ServerZipFile == null)
                        lMakeClientZipFile = true;

                    else if (!GetServerPresencel)
                        lMakeClientZipFile = true;

                    l_Trace.TraceMessage("lMakeClientZipFile=" + lMakeClientZipFile);
                    if (lMakeClientZipFile)
                    {
                        l_Trace.TraceMessage("CZip.GetZippedLogFiles(" + l_SavedirLight + ")");
                        // The client zip is named <ProductBehaviour>_clientlog_<stamp>_light.zip
                        // and is written inside the same staging folder it zips.
                        l_LocalData = Env.PreparePath(l_SavedirLight, ConfigManager.ProductBehaviour + "_clientlog_" + l_postfisso + "_light.zip");
                        CZip.GetZippedLogFiles(l_SavedirLight, l_LocalData);

                        if (File.Exists(l_LocalData))
                        {
                            // Removing "\supportLight" turns the staging path into the path of the
                            // copy made in the parent support folder, so
                            // ...\support\supportLight\X.zip becomes ...\support\X.zip. That copy
                            // exists only after the copy loop below has run.
                            pFileAssistenzaRequest.zipclientpath = l_LocalData.Replace("\\supportLight", "");
                        }
                    }

                    //esegue la request del file da scaricare dal server [server ritorna il path del file sul server]
                    string l_RemoteDataString = null;

                    // The prefix tells the two zips apart: _serverlog_ when a client zip exists
                    // beside it, and _log_ when the server zip is the only one.
                    if (l_LocalData != null)
                    {
                        l_RemoteDataString = ConfigManager.ProductBehaviour + "_serverlog_";
                    }
                    else
                    {
                        l_RemoteDataString = ConfigManager.ProductBehaviour + "_log_";
                    }

                    // The downloaded file goes into the staging folder with the same stamp and the
                    // _light.zip suffix, so it survives the non-zip cleanup and is copied up
                    // together with the client zip.
                    string l_download_filename = l_RemoteDataString + l_postfisso + "_light.zip";
                    String l_FileDowloadPath = Env.PreparePath(l_SavedirLight, l_download_filename);

                    DownloadAsSpecifiedFileRequest lDownloadAsSpecifiedFileRequest = new DownloadAsSpecifiedFileRequest();
                    lDownloadAsSpecifiedFileRequest.FileName = l_FileDowloadPath;
                    // OverWrite lets the target name be reused, and CheckIfUpToDate is turned off
                    // so no up-to-date check is requested for the server file.
                    lDownloadAsSpecifiedFileRequest.OverWrite = true;
                    lDownloadAsSpecifiedFileRequest.RaiseEXceptionIfResourceNotFound = true;
                    lDownloadAsSpecifiedFileRequest.StreamRequest1.CheckIfUpToDate = false;
                    // The server path and the option suffix travel together in the Name string.
                    // When the server call failed, l_ServerZipFile is null and nothing is
                    // downloaded.
                    lDownloadAsSpecifiedFileRequest.StreamRequest1.Name = l_ServerZipFile + "|DELETEWHENDONE=TRUE";

                    //download in assistenza
                    if (!string.IsNullOrEmpty(l_ServerZipFile))
                        VALLAREXStreamDownloadProxy.GetDataAsFile(lDownloadAsSpecifiedFileRequest);
                    else
                        l_RemoteDataString = null;

                    //cancella i files che non sono zip
                    String[] filesSupLight = Directory.GetFiles(l_SavedirLight);
                    // Only files whose lower-cased name ends in .zip stay in the staging folder;
                    // the system info, screenshot and copied logs are removed here.
                    foreach (string fSuplight in filesSupLight)
                    {

                        l_file = new FileInfo(fSuplight).Name;
                        l_file = l_file.ToLower();

                        if (!l_file.EndsWith(".zip"))
                            File.Delete(fSuplight);

                    }

                    // l_SaveDirLocal is built from the same parts as l_SavedirLight, so it is the
                    // staging folder; l_SaveDir is its parent support folder, where the results
                    // end up.
                    String l_SaveDirLocal = Env.PreparePath(WSIOTempManager.GetRootTempPath(), "support", "supportLight");

                    String l_SaveDir = Env.PreparePath(WSIOTempManager.GetRootTempPath(), "support");

                    if(Directory.Exists(l_SaveDirLocal))
                    {
                        // Each remaining zip is copied up by replacing the staging folder part of
                        // its path with the support folder. File.Copy without the overwrite flag
                        // throws if that name already exists there, which ends the run in the
                        // outer catch before the staging folder is deleted.
                        foreach(string f in Directory.GetFiles(l_SaveDirLocal, "*.*", SearchOption.TopDirectoryOnly))
                        {
                            File.Copy(f, f.Replace(l_SaveDirLocal, l_SaveDir));
                        }
                    }
                    
                    
                    // zipfilepath is set only when the downloaded server zip reached the support
                    // folder; otherwise the request keeps whatever value it had.
                    string l_FileDowloadPathFermoImmagine = l_SaveDir + "\\" + l_download_filename;
                    
                    if (File.Exists(l_FileDowloadPathFermoImmagine))
                    {
                        pFileAssistenzaRequest.zipfilepath = l_FileDowloadPathFermoImmagine;
                    }

                    //rimuove la directory temporanea
                    System.IO.Directory.Delete(l_SaveDirLocal, true);
                   
                    // The wait form is removed before any message box appears.
                    CWaitForm.removeWaitForm();
                    // There are four outcomes. When there is neither zip, an error message is
                    // shown that showMessage does not suppress. Server only, client only, or both
                    // give a success message naming the file or files and the support folder.
                    if (l_LocalData == null && l_RemoteDataString == null)
                    {
                        MessageBox.Show(Locale_Support.SUPPORT_MSGBOX_ERRORCLIENTANDSERVER, ConfigManager.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        l_Trace.TraceMessage("l_LocalData == null && l_RemoteData == null", TraceEventType.Error);
                    }
                    else
                    {
                        if (l_LocalData == null && l_RemoteDataString != null)
                        {
                            if (showMessage)
                                MessageBox.Show(string.Format(Locale_Support.WKIRUN_MBX_ZIPFILEOK, Path.GetFileName(l_FileDowloadPath), l_SaveDir), ConfigManager.ProductName);
                        }
                        else
                        {
                            if (l_RemoteDataString == null && l_LocalData != null)
                            {
                                if (showMessage)
                                    MessageBox.Show(string.Format(Locale_Support.WKIRUN_MBX_ZIPFILEOK, Path.GetFileName(l_LocalData), l_SaveDir), ConfigManager.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                            else
                            {
                                if (showMessage)
                                    MessageBox.Show(string.Format(Locale_Support.WKIRUN_MBX_ZIPFILESOK, Path.GetFileName(l_FileDowloadPath), Path.GetFileName(l_LocalData), l_SaveDir), ConfigManager.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                        }

                        //open folder
                        if (pFileAssistenzaRequest.OpenFolderAfterExecution)
                        {
                            // Process.Start on a folder path opens that folder in the shell's file
                            // browser.
                            Process.Start(l_SaveDir);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any exception from the steps above ends the run here and is shown as raw
                    // exception text.
                    MessageBox.Show(ex.ToString(), ConfigManager.ProductName);
                }
                finally
                {
                    // This also runs after the success path, where the wait form was already
                    // removed.
                    CWaitForm.removeWaitForm();
                }
            }
        }

        /// <summary>
        /// Creates the file for file assistenza
        /// </summary>
        /// <param name="pFileAssistenzaRequest"></param>
        public static void CreateAssistenzaFiles(FileAssistenzaRequest pFileAssistenzaRequest)
        {
            // Full variant: writes system info, a screenshot and a copy of the system config file
            // into the client log folder itself. When needed it zips that whole folder into the
            // support folder, and it downloads the server's full log zip there. Unlike the light
            // variant, it stages nothing, always shows the result messages and writes nothing back
            // to the request.
            using (VALLAREX.Utils.Trace.TraceContext l_Trace = new VALLAREX.Utils.Trace.TraceContext())
            {
                try
                {
                    if (pFileAssistenzaRequest == null)
                        throw new Exception("pFileAssistenzaRequest == null");

                    CWaitForm.displayWaitFormBouncing(Locale_Support.WKIRUN_MBX_ZIPPING, string.Empty, waitFormStyle.Gear, VALLAREXFormStartPosition.DownRight);
                    // Directory dove copiare i files
                    String l_SaveDir = Env.PreparePath(WSIOTempManager.GetRootTempPath(), "support");
                    // An existing support folder is emptied of its top-level files only when
                    // DeleteExistingZipFiles is set; a failed delete is traced, and the loop
                    // continues.
                    if (!Directory.Exists(l_SaveDir))
                    {
                        Directory.CreateDirectory(l_SaveDir);
                    }
                    else
                    {
                        if (pFileAssistenzaRequest.DeleteExistingZipFiles)
                        {
                            String[] files = Directory.GetFiles(l_SaveDir);
                            foreach (string file in files)
                            {
                                try
                                {
                                    File.Delete(file);
                                }
                                catch (Exception ex)
                                {
                                    l_Trace.TraceError(ex);
                                }
                            }
                        }
                    }

                    // Here server presence only decides whether a client zip is made; the server
                    // call itself takes no arguments.
                    bool GetServerPresencel = ConfigManager.GetServerPresence();
                    l_Trace.TraceMessage("GetServerPresencer=" + GetServerPresencel);

                    String l_ConfigPath;
                    String l_SourceDirlog = Path.Combine(WSIOTempManager.GetRootTempPath(), "log");

                    string l_postfisso;
                    DateTime l_data;

                    l_data = DateTime.Now;
                    l_postfisso = l_data.ToString("yyyyMMdd_HHmmss");

                    //crea file info di sistema nella cartella log del client
                    MakeClientSystemInfoFile(l_SourceDirlog);
                    //crea screenshot
                    MakePrintScreenFile(l_SourceDirlog, l_postfisso);

                    l_ConfigPath = VALLAREXConfigStorage.ConfigFileNameSystem;
                    l_Trace.TraceMessage("l_GetConfigPath=" + l_ConfigPath);
                    // The copy is named after the config file without its extension, plus
                    // _ciient_, a yyyyMMddHHmmss stamp and .xml. This stamp comes from a separate
                    // DateTime.Now call, so it can differ from l_postfisso by a second.
                    String[] lConfigPath = new String[] { l_SourceDirlog, Path.GetFileNameWithoutExtension(l_ConfigPath) + "_ciient_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".xml" };
                    String l_TargetcopyConfig = Env.PreparePath(lConfigPath);
                    l_Trace.TraceMessage("l_Targetcopyconfig=" + l_TargetcopyConfig);

                    try
                    {
                        // Copying the config is optional: a failure is traced, and the run
                        // continues.
                        File.Copy(l_ConfigPath, l_TargetcopyConfig);
                    }
                    catch (Exception ex)
                    {
                        l_Trace.TraceMessage("Error copying client config file. Error is=" + ex.ToString());
                    }


                    //esegue la chiamata di sistema che dovrà prendere i files di log del server
                    l_Trace.TraceMessage("Getting Server Zip Files", TraceEventType.Information);
                    string l_ServerZipFile = null;
                    try
                    {
                        // The returned string is used as the stream name below; an exception is
                        // traced and shown, and the run goes on with l_ServerZipFile null.
                        l_ServerZipFile = pfGetISystemServices().GetZippedLogFiles();
                    }
                    catch (Exception ex)
                    {
                        l_Trace.TraceMessage("Failed to call ISystemServices.GetZippedLogFiles. Error is=" + ex.ToString(), TraceEventType.Error);
                        MessageBox.Show(string.Format(Locale_Support.SUPPORT_MSGBOX_ERRORCREATINGFILE, ex.ToString()), ConfigManager.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    string l_LocalData = null;
                    bool lMakeClientZipFile = false;
                    // The same rule as in the light variant applies: a client zip is made when the
                    // server returned nothing or no server is configured.
                    if (l_ServerZipFile == null)
                        lMakeClientZipFile = true;

                    else if (!GetServerPresencel)
                        lMakeClientZipFile = true;

                    l_Trace.TraceMessage("lMakeClientZipFile=" + lMakeClientZipFile);
                    if (lMakeClientZipFile)
                    {
                        l_Trace.TraceMessage("CZip.GetZippedLogFiles(" + l_SourceDirlog + ")");
                        l_LocalData = Env.PreparePath(l_SaveDir, ConfigManager.ProductBehaviour + "_clientlog_" + l_postfisso + ".zip");
                        // The whole client log folder is zipped, including the system info,
                        // screenshot and config copy written into it above; those files stay in
                        // the log folder afterwards.
                        CZip.GetZippedLogFiles(l_SourceDirlog, l_LocalData);
                    }

                    //esegue la request del file da scaricare dal server [server ritorna il path del file sul server]
                    string l_RemoteDataString = null;

                    // The prefix is _serverlog_ when a client zip sits beside it and _log_
                    // otherwise; the download lands directly in the support folder.
                    if (l_LocalData != null)
                    {
                        l_RemoteDataString = ConfigManager.ProductBehaviour + "_serverlog_";
                    }
                    else
                    {
                        l_RemoteDataString = ConfigManager.ProductBehaviour + "_log_";
                    }

                    string l_download_filename = l_RemoteDataString + l_postfisso + ".zip";
                    String l_FileDowloadPath = Env.PreparePath(l_SaveDir, l_download_filename);

                    DownloadAsSpecifiedFileRequest lDownloadAsSpecifiedFileRequest = new DownloadAsSpecifiedFileRequest();
                    lDownloadAsSpecifiedFileRequest.FileName = l_FileDowloadPath;
                    lDownloadAsSpecifiedFileRequest.OverWrite = true;
                    lDownloadAsSpecifiedFileRequest.RaiseEXceptionIfResourceNotFound = true;
                    lDownloadAsSpecifiedFileRequest.StreamRequest1.CheckIfUpToDate = false;
                    // The request is built even when l_ServerZipFile is null; it is sent only when
                    // that path is non-empty, and otherwise l_RemoteDataString is cleared.
                    lDownloadAsSpecifiedFileRequest.StreamRequest1.Name = l_ServerZipFile + "|DELETEWHENDONE=TRUE";

                    //download in assistenza
                    if (!string.IsNullOrEmpty(l_ServerZipFile))
                        VALLAREXStreamDownloadProxy.GetDataAsFile(lDownloadAsSpecifiedFileRequest);
                    else
                        l_RemoteDataString = null;


                    CWaitForm.removeWaitForm();
                    // These are the same four outcomes as in the light variant, but here every
                    // message is always shown.
                    if (l_LocalData == null && l_RemoteDataString == null)
                    {
                        MessageBox.Show(Locale_Support.SUPPORT_MSGBOX_ERRORCLIENTANDSERVER, ConfigManager.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        l_Trace.TraceMessage("l_LocalData == null && l_RemoteData == null", TraceEventType.Error);
                    }
                    else
                    {
                        if (l_LocalData == null && l_RemoteDataString != null)
                        {
                            MessageBox.Show(string.Format(Locale_Support.WKIRUN_MBX_ZIPFILEOK, Path.GetFileName(l_FileDowloadPath), l_SaveDir), ConfigManager.ProductName);
                        }
                        else
                        {
                            if (l_RemoteDataString == null && l_LocalData != null)
                            {
                                MessageBox.Show(string.Format(Locale_Support.WKIRUN_MBX_ZIPFILEOK, Path.GetFileName(l_LocalData), l_SaveDir), ConfigManager.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                            else
                            {
                                MessageBox.Show(string.Format(Locale_Support.WKIRUN_MBX_ZIPFILESOK, Path.GetFileName(l_FileDowloadPath), Path.GetFileName(l_LocalData), l_SaveDir), ConfigManager.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                        }

                        //open folder
                        if (pFileAssistenzaRequest.OpenFolderAfterExecution)
                        {
                            Process.Start(l_SaveDir);
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString(), ConfigManager.ProductName);
                }
                finally
                {
                    CWaitForm.removeWaitForm();
                }
            }
        }

        /// <summary>
        /// Captures the screen into printscreen_&lt;stamp&gt;.gif inside the given folder. Any
        /// failure is traced and swallowed, so the support package is built without a screenshot.
        /// </summary>
        public static void MakePrintScreenFile(String l_localLogdir, String l_postfisso)
        {
            using (VALLAREX.Utils.Trace.TraceContext l_Trace = new VALLAREX.Utils.Trace.TraceContext())
            {
                try
                {
                    string lImgFile;
                    lImgFile = Env.PreparePath(l_localLogdir, "printscreen_" + l_postfisso + ".gif");

                    l_Trace.TraceMessage("lImgFile=" + lImgFile);
                    // The bitmap is saved as GIF under the same name Screenshot uses, so a run
                    // produces one screenshot file whichever helper it calls.
                    Bitmap image = PrintScreen.CaptureScreen();
                    image.Save(lImgFile, System.Drawing.Imaging.ImageFormat.Gif);
                }
                catch (Exception ex)
                {
                    l_Trace.TraceMessage("Failed to print screen. Error is=" + ex.ToString(), TraceEventType.Error);
                }
            }
        }

        /// <summary>
        /// Captures the screen like MakePrintScreenFile, but first moves the given form off screen
        /// so it is left out of the image, then puts it back at its saved position. A null form
        /// gives a plain capture.
        /// </summary>
        public static void Screenshot(ref System.Windows.Forms.Form hidefromscreen,  String l_localLogdir, String l_postfisso)
        {
            using (VALLAREX.Utils.Trace.TraceContext l_Trace = new VALLAREX.Utils.Trace.TraceContext())
            {
                try
                {
                    //nasconde il form
                    Point p = (hidefromscreen == null ? new Point(0,0) : new Point(hidefromscreen.Location.X, hidefromscreen.Location.Y));
                    // The hiding point lies left of and above the origin by the form's size plus
                    // 10 pixels. An 800x600 form moves to (-810, -610), so its right and bottom
                    // edges end 10 pixels before the origin.
                    Point hide = (hidefromscreen == null ? new Point(0, 0) : new Point(-1 * hidefromscreen.Size.Width - 10, -1 * hidefromscreen.Height - 10));
                    if (hidefromscreen != null)
                    {
                        // The location is changed only for a non-null form; p keeps the original
                        // spot for the restore after the capture.
                        hidefromscreen.Location = hide;
                    }

                    //nome file
                    string lImgFile;
                    lImgFile = Env.PreparePath(l_localLogdir, "printscreen_" + l_postfisso + ".gif");

                    //rileva screen
                    l_Trace.TraceMessage("lImgFile=" + lImgFile);
                    Bitmap image = PrintScreen.CaptureScreen();
                    image.Save(lImgFile, System.Drawing.Imaging.ImageFormat.Gif);


                    //riporta visibile il form
                    if(hidefromscreen != null)
                        hidefromscreen.Location = p;
                }
                catch (Exception ex)
                {
                    l_Trace.TraceMessage("Failed to print screen. Error is=" + ex.ToString(), TraceEventType.Error);
                }
            }
        }

        /// <summary>
        /// Writes systeminfo_client_&lt;yyyyMMddHHmmss&gt;.xml into the given folder. It is an
        /// indented UTF-8 XML document holding the OS, machine name, OS version, runtime version,
        /// session values and a list of the client's .exe and .dll files.
        /// </summary>
        private static void MakeClientSystemInfoFile(string pDirWhereCreateSystemInfoFile)
        {
            using (VALLAREX.Utils.Trace.TraceContext l_Trace = new VALLAREX.Utils.Trace.TraceContext())
            {
                string Fileclientinfo = Env.PreparePath(pDirWhereCreateSystemInfoFile, "systeminfo_client_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".xml");
                l_Trace.TraceMessage("clientinfofile=" + Fileclientinfo);
                // The writer creates the file here, outside the try, so a failure to create it
                // propagates to the caller; both entry points call this method inside their outer
                // try, so such a failure ends the run there.
                System.Xml.XmlTextWriter writer = new System.Xml.XmlTextWriter(Fileclientinfo, Encoding.UTF8);
                try
                {
                    writer.Formatting = System.Xml.Formatting.Indented;
                    writer.Indentation = 2;
                    writer.WriteStartElement("root");

                    //OS
                    writer.WriteStartElement("OS");
                    writer.WriteString("WINDOWS");
                    writer.WriteEndElement();


                    //machine name
                    writer.WriteStartElement("MachineName");
                    // Each environment value is written in its own try; on failure the exception
                    // text becomes the element's content, so one unreadable value does not stop
                    // the file.
                    try
                    {
                        writer.WriteString(System.Environment.MachineName);
                    }
                    catch (Exception ex)
                    {
                        writer.WriteString(ex.ToString());
                    }
                    writer.WriteEndElement();

                    //os version
                    writer.WriteStartElement("OSVer");
                    try
                    {
                        writer.WriteString(System.Environment.OSVersion.ToString());
                    }
                    catch (Exception ex)
                    {
                        writer.WriteString(ex.ToString());
                    }
                    writer.WriteEndElement();

                    //dotnetversion
                    writer.WriteStartElement("DOTNETVer");
                    try
                    {
                        writer.WriteString(System.Environment.Version.ToString());
                    }
                    catch (Exception ex)
                    {
                        writer.WriteString(ex.ToString());
                    }
                    writer.WriteEndElement();

                    string lIdStudio;
                    string lIdUser;
                    //Session info
                    lIdStudio = "??";
                    lIdUser = "??";
                    // SessionInfo always holds the fixed text ?? for IdStudio and UserID; nothing
                    // in this method reads session data.
                    writer.WriteStartElement("SessionInfo");

                    writer.WriteStartElement("IdStudio");
                    writer.WriteString(lIdStudio);
                    writer.WriteEndElement();

                    writer.WriteStartElement("UserID");
                    writer.WriteString(lIdUser);
                    writer.WriteEndElement();
                    writer.WriteEndElement();



                    //Components info
                    writer.WriteStartElement("components");

                    string lLibsPath;
                    lLibsPath = "";
                    // GetParameter fills lLibsPath by ref with the Client/Path system parameter of
                    // the product configuration, starting from an empty string; PATH_CLIENTBIN_DS
                    // is then appended to it.
                    VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig, "Client", "Path", "default", "", VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, ref lLibsPath);
                    l_Trace.TraceMessage("l_InstallDir=" + lLibsPath);

                    lLibsPath = Env.PreparePath(lLibsPath, ConfigManager.PATH_CLIENTBIN_DS);

                    // A missing folder is recorded as a dirnotfound attribute on the components
                    // element rather than failing, which leaves that element without children.
                    if (!Directory.Exists(lLibsPath))
                    {
                        writer.WriteAttributeString("dirnotfound", lLibsPath);
                    }
                    else
                    {
                        // Only top-level files are listed, and only those whose extension is .EXE
                        // or .DLL in any letter case.
                        foreach (string lFileToCheck in Directory.GetFiles(lLibsPath))
                        {

                            if (!string.IsNullOrEmpty(lFileToCheck))
                            {
                                l_Trace.TraceMessage("l_File=" + lFileToCheck);
                                String lExtension = Path.GetExtension(lFileToCheck);
                                if (lExtension != null)
                                {
                                    if ((lExtension.ToUpper() == ".EXE") || (lExtension.ToUpper() == ".DLL"))
                                    {
                                        writer.WriteStartElement("component");
                                        // Each attribute is written in its own try, so one failing
                                        // lookup does not drop the others; the exception text is
                                        // written into the element instead.
                                        try
                                        {
                                            writer.WriteAttributeString("name", Path.GetFileName(lFileToCheck));
                                        }
                                        catch (Exception ex)
                                        {
                                            writer.WriteString(ex.ToString());
                                        }

                                        try
                                        {
                                            writer.WriteAttributeString("lastmodified", File.GetLastWriteTime(lFileToCheck).ToString());
                                        }
                                        catch (Exception ex)
                                        {
                                            writer.WriteString(ex.ToString());
                                        }

                                        try
                                        {
                                            writer.WriteAttributeString("size", new FileInfo(lFileToCheck).Length.ToString());
                                        }
                                        catch (Exception ex)
                                        {
                                            writer.WriteString(ex.ToString());
                                        }

                                        try
                                        {
                                            // The hash attribute holds whatever Hash.MD5CalcFile
                                            // returns for the file.
                                            writer.WriteAttributeString("hash", VALLAREX.Utils.Hash.MD5CalcFile(lFileToCheck));
                                        }
                                        catch (Exception ex)
                                        {
                                            writer.WriteString(ex.ToString());
                                        }
                                        writer.WriteEndElement();
                                    }
                                }
                            }
                            else
                            {
                                l_Trace.TraceMessage("l_File NULL OR EMPTY?");
                            }
                        }
                    }
                    writer.WriteEndElement();
                }
                finally
                {
                    // Disposing the writer closes the file whether or not writing failed; the
                    // writer is created before the try, so it is never null here.
                    if (writer != null)
                        ((IDisposable)writer).Dispose();
                }
            }
        }
    }
}
