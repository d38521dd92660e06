/*
 * Keeps one XmlDoc per application name for the whole process, guarded by a reader-writer lock. A
 * cache hit needs only the reader lock. A miss upgrades to the writer lock, looks up the base
 * location through Config and loads and caches the document.
 */
using System;
using System.Collections;
using System.Threading;

namespace VALLAREX.Utils.Configuration
{
    internal class Documents
    {
        private static Hashtable DocumentItems = new Hashtable();
        private static ReaderWriterLock DocumentsReaderWriter = new ReaderWriterLock();

        public static XmlDoc XMLDoc(string p_appname)
        {
            try
            {
                DocumentsReaderWriter.AcquireReaderLock(-1);
                if (DocumentItems.ContainsKey(p_appname))
                    return (XmlDoc)DocumentItems[p_appname];

                // The upgrade can briefly release the reader lock, so another thread may have
                // added the entry in between; the key is checked again for that reason.
                DocumentsReaderWriter.UpgradeToWriterLock(-1);
                if (DocumentItems.ContainsKey(p_appname))
                    return (XmlDoc)DocumentItems[p_appname];

                string location = Config.ConfigBaseLocation(p_appname);
                // The exception leaves nothing in the cache, so a later call tries the lookup
                // again.
                if (location == null)
                    throw new Exception("couldn't find " + p_appname + " key");

                XmlDoc doc = new XmlDoc(p_appname, location, true);
                DocumentItems.Add(p_appname, doc);
                return doc;
            }
            finally
            {
                // ReleaseLock frees whichever lock is held at this point, reader or upgraded
                // writer.
                DocumentsReaderWriter.ReleaseLock();
            }
        }
    }
}
