using System;
using System.ServiceModel;
using System.Xml;
using System.Threading;
using System.IO;

namespace VALLAREX.Utils.Configuration
{
    /// <summary>
    /// Holds an XML document. When it was loaded from a path it also watches that file and reloads
    /// it when the file changes. Readers are expected to take ReaderWriterLock.
    /// </summary>
    class XmlDoc
    {
        DateTime m_lastchanged = DateTime.MinValue;
        string m_path;
        XmlDocument m_XmlDocument = new XmlDocument();
        internal string m_appname;

        public ReaderWriterLock ReaderWriterLock = new ReaderWriterLock();

        public FileSystemWatcher Watcher; //watcher sul filesystem

        internal void fr_SaveDoc()
        {
            if (m_path != null)
                m_XmlDocument.Save(m_path);
        }

        private void pf_Changed(object sender, FileSystemEventArgs e)
        {
            try
            {
                int cnt=0;
                // One save often raises several Changed events, so events within 2 seconds of the
                // last handled one are ignored.
                if (System.DateTime.Compare(DateTime.Now, this.m_lastchanged.AddSeconds(2))>0) //questo e' un horrible hack per gestire l'handlig di piu' eventi sullo stesso identificativo
                {
                    this.m_lastchanged = DateTime.Now;
                    ReaderWriterLock.AcquireWriterLock(Timeout.Infinite);

                    XmlDocument xd=new XmlDocument();

                    //to perdo una quantita' di spazio, meglio leggere su una variabile poi passare il riferimento. 
                    //anche se, per ora, e' una feature di cui non sappiamo quantificare il vantaggio
                    while (cnt <= 5000)
                    {
                        try
                        {
                            xd.Load(e.FullPath);
                            m_XmlDocument = xd;
                            break;
                        }
                        catch (Exception)
                        {
                            cnt += 1000;
                            Thread.Sleep(cnt);
                        }
                    }

                    Config.FileChanged(m_appname, e.FullPath);
                }
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // Runs even when the event was skipped and no lock was taken, where ReleaseLock
                // does nothing.
                ReaderWriterLock.ReleaseLock();
            }
        }

        /// <summary>
        /// costruttore della classe
        /// </summary>
        /// <param name="p_appname"></param>
        /// <param name="p_xml"></param>
        /// <param name="p_ispath"></param>
        public XmlDoc(string p_appname, string p_xml, bool p_ispath)
        {
            m_appname = p_appname;
            if (p_ispath)
                m_path = PathUtils.GetFullPath(p_xml);

            m_XmlDocument = new XmlDocument();

            try
            {
                if (p_ispath)
                    m_XmlDocument.Load(m_path);
                else
                    m_XmlDocument.LoadXml(p_xml);
            }
            catch (Exception ex)
            {
                // When loading from a string, m_path is null, so the message names no file.
                throw new Exception("Failed to load XML Config file " + m_path, ex);
            }

            if (p_ispath) //e' un file. apro un watcher sul filesystem
            {
                Watcher = new FileSystemWatcher();
                Watcher.Path = System.IO.Path.GetDirectoryName(m_path); //path del file
                Watcher.Filter = System.IO.Path.GetFileName(m_path);
                Watcher.IncludeSubdirectories = false;
                Watcher.EnableRaisingEvents = true;
                Watcher.Changed += pf_Changed;
            }
        }

        public XmlDocument Document
        {
            get { return m_XmlDocument; }
        }
    }
}
