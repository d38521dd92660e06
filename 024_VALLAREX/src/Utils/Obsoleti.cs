/*
 * Deletes files and directories that an XML list marks as obsolete for a given product.
 * ProcessClient and ProcessServer load that XML, work out the Windows and system folders, then
 * call pfProcessNodes once per section, each with its own base path. pfProcessNodes builds the
 * XPath query for the section's items and hands it to pfProcessNodeInt, which joins each item's
 * text to the base path, replaces any #customercode# segment, and deletes a directory tree, the
 * files matching a filter, or a single file. A failure on one item is traced as a warning and the
 * loop goes on; only a missing XML file throws.
 */
using System;
using System.IO;
using System.Xml;
using System.Diagnostics;
using System.Linq;

using VALLAREX.Utils.Trace;

namespace VALLAREX.Utils
{
    /// <summary>
    /// Classe per la cancellazione dei files e delle directories obsolete
    /// </summary>
    public static class Obsoleti
    {
        /// <summary>
        /// Elimina i files obsoleti 
        /// CLIENT
        /// </summary>
        /// <param name="pObsoletiPath"></param>
        /// <param name="pProduct"></param>
        /// <param name="pBehaviour"></param>
        /// <param name="pIntegration"></param>
        /// <param name="pExecPath"></param>
        public static void ProcessClient(string pObsoletiPath, string pProduct, string pBehaviour, string pIntegration, string pExecPath)
        {
            using (TraceContext lCtx = new TraceContext())
            {        
                // The check runs before any deletion, so a missing list stops the whole run with
                // nothing removed.
                if (!File.Exists(pObsoletiPath))
                {
                    throw new Exception("File " + pObsoletiPath + " not found");
                }
                XmlDocument lDoc = new XmlDocument();
                lDoc.Load(pObsoletiPath);
                lCtx.TraceMessage("obsoleti=" + lDoc.OuterXml);
                string lWinDir = Environment.GetFolderPath(Environment.SpecialFolder.System);
                // Path.GetFullPath collapses the trailing "..", so lWin is the parent of the
                // system folder; for example C:\Windows\System32 gives C:\Windows.
                string lWin = Path.GetFullPath(Env.PreparePath(new string[] { lWinDir, ".." }));
                lCtx.TraceMessage("lwin=" + lWin + " lwinsys=" + lWinDir);
                // Each section is resolved against a different base: "exec" items against
                // pExecPath, "windir" items against lWin and "winsys" items against the system
                // folder.
                pfProcessNodes(pProduct, pExecPath, "exec", lDoc, null);
                pfProcessNodes(pProduct, lWin, "windir", lDoc, null);
                pfProcessNodes(pProduct, lWinDir, "winsys", lDoc, null);

            }
        }


      

        /// <summary>
        /// PErcorre i nodi e lancia la cancellazione dei path relativi
        /// </summary>
        /// <param name="pProduct"></param>
        /// <param name="pPath"></param>
        /// <param name="pSection"></param>
        /// <param name="ldoc"></param>
        /// <param name="pSubSection"></param>
        private static void pfProcessNodes(string pProduct, string pPath, string pSection, XmlDocument ldoc, string pSubSection)
        {

            using (TraceContext lCtx = new TraceContext())
            {
                string lquery;
                // For product "X" and section "exec" the query is
                // /root/product[@name='X']/exec/item, so only items directly under that section
                // are selected.
                lquery = "/root/product[@name='" + pProduct + "']/" + pSection + "/item";
                pfProcessNodeInt(pPath, ldoc, lquery);
                // The second query picks items nested one level deeper under pSubSection; the
                // calls in this class pass null, so only the first query runs for them.
                if (!String.IsNullOrEmpty(pSubSection))
                {
                    lquery = "/root/product[@name='" + pProduct + "']/" + pSection + "/" + pSubSection + "/item";
                    pfProcessNodeInt(pPath, ldoc, lquery);
                }
            }

        }

        /// <summary>
        /// processa in profondità la query
        /// </summary>
        /// <param name="pPath"></param>
        /// <param name="ldoc"></param>
        /// <param name="lquery"></param>
        private static void pfProcessNodeInt(string pPath, XmlDocument ldoc, string lquery)
        {
            using (TraceContext lCtx = new TraceContext())
            {
                string lpath;
                // The marker includes the platform separator, so it matches only as a whole path
                // segment followed by a separator.
                string lcccode = "#customercode#" + Path.DirectorySeparatorChar;
                foreach (XmlNode ln in ldoc.SelectNodes(lquery))
                {
                    lCtx.TraceMessage("process " + ln.OuterXml + " lquery=" + lquery + " pPath=" + pPath, TraceEventType.Information);
                    lpath = Env.PreparePath(new string[] { pPath, ln.InnerText });
                    if (lpath.Contains(lcccode))
                    {
                        lCtx.TraceMessage("Entry con " + lcccode + " trovata", TraceEventType.Information);
                        // With a SaaS configuration the marker becomes SaaSConfig.Config plus a
                        // separator; otherwise the segment is dropped, so base\#customercode#\logs
                        // becomes base\logs.
                        if (SaaSConfig.HasConfigSet)
                        {
                            lpath = lpath.Replace(lcccode, SaaSConfig.Config + Path.DirectorySeparatorChar);
                        }
                        else
                        {
                            lpath = lpath.Replace(lcccode, "");
                        }
                        lCtx.TraceMessage("lpath replaced is=" + lpath);
                    }
                    // This try covers a single item, so an error on one entry is logged as a
                    // warning and the remaining items are still processed.
                    try
                    {
                        if (Directory.Exists(lpath))
                        {
                            // With a filter attribute only the matching files directly in that
                            // directory are deleted, since GetFiles here does not search
                            // subfolders, and the directory itself is kept.
                            XmlAttribute lFilter = ln.Attributes["filter"];
                            if (lFilter != null)
                            {
                                string lpattern = lFilter.Value;
                                string[] files = Directory.GetFiles(lpath, lpattern);
                                foreach (string s in files)
                                {
                                    // Each file has its own try, so one file that cannot be
                                    // deleted does not stop the others matched by the same filter.
                                    try
                                    {
                                        lCtx.TraceMessage("Delete file " + s, TraceEventType.Information);
                                        File.Delete(s);
                                    }
                                    catch (Exception _ex)
                                    {
                                        lCtx.TraceError(_ex, TraceEventType.Warning);
                                    }

                                }
                            }
                            else
                            {
                                lCtx.TraceMessage("Delete directory " + lpath, TraceEventType.Information);
                                // Without a filter the directory and everything under it are
                                // removed recursively.
                                Directory.Delete(lpath, true);
                            }
                        }
                        else if (File.Exists(lpath))
                        {
                            lCtx.TraceMessage("Delete file " + lpath, TraceEventType.Information);
                            File.Delete(lpath);
                        }
                        else
                        {
                            // A path that is not found is only traced as information and is not an
                            // error.
                            lCtx.TraceMessage("File or directory " + lpath + " not found", TraceEventType.Information);
                        }
                    }
                    catch (Exception ex)
                    {
                        lCtx.TraceError(ex, TraceEventType.Warning);
                    }
                }
            }
        }



        /// <summary>
        /// Elimina i files e le directories
        /// </summary>
        /// <param name="pObsoletiPath"></param>
        /// <param name="pProduct"></param>
        /// <param name="pBehaviour"></param>
        /// <param name="pIntegration"></param>
        /// <param name="pExecPath"></param>
        /// <param name="pDeployPath"></param>
        public static void ProcessServer(string pObsoletiPath, string pProduct, string pBehaviour, string pIntegration, string pExecPath, string pDeployPath)
        {
            // This differs from ProcessClient only in the "deploy" section, handled against
            // pDeployPath, and in tracing at Information level.
            using (TraceContext lCtx = new TraceContext(TraceEventType.Information))
            {
                if (!File.Exists(pObsoletiPath))
                {
                    throw new Exception("File " + pObsoletiPath + " not found");
                }
                XmlDocument lDoc = new XmlDocument();
                lDoc.Load(pObsoletiPath);
                lCtx.TraceMessage("obsoleti=" + lDoc.OuterXml, TraceEventType.Information);
                string lWinDir = Environment.GetFolderPath(Environment.SpecialFolder.System);
                string lWin = Path.GetFullPath(Env.PreparePath(new string[] { lWinDir, ".." }));
                lCtx.TraceMessage("lwin=" + lWin + " lwinsys=" + lWinDir);
                // Deploy items are processed first, before the same exec, windir and winsys
                // sections that ProcessClient handles.
                pfProcessNodes(pProduct, pDeployPath, "deploy", lDoc, null);
                pfProcessNodes(pProduct, pExecPath, "exec", lDoc, null);
                pfProcessNodes(pProduct, lWin, "windir", lDoc, null);
                pfProcessNodes(pProduct, lWinDir, "winsys", lDoc, null);
            }
        }
    }
}
