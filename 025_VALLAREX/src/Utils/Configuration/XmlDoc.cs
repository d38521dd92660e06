/*
 * Wraps an XmlDocument loaded either from a file path or from a literal XML string. Documents
 * loaded from a path are watched: a change reloads the file under the public writer lock, swaps in
 * the new document and then notifies Config.FileChanged. Callers share that public lock when they
 * read the document.
 */
using System;
using System.IO;
using System.Threading;
using System.Xml;

namespace VALLAREX.Utils.Configuration
{
    internal class XmlDoc
    {
        private DateTime m_lastchanged = DateTime.MinValue;
        private string m_path;
        private XmlDocument m_XmlDocument = new XmlDocument();
        internal string m_appname;
        public ReaderWriterLock ReaderWriterLock = new ReaderWriterLock();
        public FileSystemWatcher Watcher;

        public XmlDoc(string p_appname, string p_xml, bool p_ispath)
        {
            m_appname = p_appname;
            // For a literal XML string m_path stays null, so saving does nothing and no watcher is
            // created.
            if (p_ispath)
                m_path = PathUtils.GetFullPath(p_xml);

            try
            {
                if (p_ispath)
                    m_XmlDocument.Load(m_path);
                else
                    m_XmlDocument.LoadXml(p_xml);
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to load XML Config file " + m_path, ex);
            }

            if (p_ispath)
            {
                Watcher = new FileSystemWatcher();
                Watcher.Path = Path.GetDirectoryName(m_path);
                Watcher.Filter = Path.GetFileName(m_path);
                Watcher.IncludeSubdirectories = false;
                Watcher.EnableRaisingEvents = true;
                // The watcher's filter is the file's exact name, so only that file in its
                // directory raises Changed.
                Watcher.Changed += new FileSystemEventHandler(pf_Changed);
            }
        }

        public XmlDocument Document
        {
            get { return m_XmlDocument; }
        }

        internal void fr_SaveDoc()
        {
            if (m_path != null)
                m_XmlDocument.Save(m_path);
        }

        private void pf_Changed(object sender, FileSystemEventArgs e)
        {
            try
            {
                int waited = 0;
                // Changed events that arrive within two seconds of the last accepted one are
                // ignored, because a single save can raise several events. The timestamp is set
                // before the reload starts.
                if (DateTime.Compare(DateTime.Now, m_lastchanged.AddSeconds(2d)) == 1)
                {
                    m_lastchanged = DateTime.Now;
                    ReaderWriterLock.AcquireWriterLock(-1);
                    XmlDocument document = new XmlDocument();
                    // A failed load, such as a file still locked by its writer, is retried after
                    // sleeping 1, 2, 3, 4, 5 and 6 seconds, six attempts in all. If every attempt
                    // fails the old document stays in place. The writer lock stays held
                    // throughout, so readers block.
                    while (waited <= 5000)
                    {
                        try
                        {
                            document.Load(e.FullPath);
                            m_XmlDocument = document;
                            break;
                        }
                        catch (Exception)
                        {
                            waited += 1000;
                            Thread.Sleep(waited);
                        }
                    }
                    // Config is notified even when every reload attempt failed.
                    Config.FileChanged(m_appname, e.FullPath);
                }
            }
            finally
            {
                ReaderWriterLock.ReleaseLock();
            }
        }
    }
}
