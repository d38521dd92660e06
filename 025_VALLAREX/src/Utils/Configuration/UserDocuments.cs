/*
 * Keeps one XmlDoc per identity and application, each backed by that identity's own copy of the
 * application's configuration file. On a cache miss it works out the per-identity path and creates
 * the folders it needs. It seeds the file from a default template or writes an empty root element,
 * then loads and caches it. All file creation happens while the writer lock is held.
 */
using System;
using System.Collections;
using System.IO;
using System.Security.Principal;
using System.Threading;

namespace VALLAREX.Utils.Configuration
{
    internal class UserDocuments
    {
        private static Hashtable DocumentItems = new Hashtable();
        private static ReaderWriterLock DocumentsReaderWriter = new ReaderWriterLock();

        public static XmlDoc XMLDoc(IIdentity p_identity, string p_appname)
        {
            StreamWriter writer = null;
            try
            {
                DocumentsReaderWriter.AcquireReaderLock(-1);
                // The cache key joins identity and application, for example "bob-MyApp", so each
                // user gets a separate document.
                string itemKey = p_identity.Name + "-" + p_appname;
                if (DocumentItems.ContainsKey(itemKey))
                    return (XmlDoc)DocumentItems[itemKey];

                string folder, defaultFolder, identityName;
                // An identity named "__PC01" counts as a computer: it uses the Computers and
                // DefaultComputer folders and the name "PC01".
                if (p_identity.Name.StartsWith("__"))
                {
                    folder = "\\Computers\\";
                    defaultFolder = "\\DefaultComputer\\";
                    identityName = p_identity.Name.Substring(2);
                }
                else
                {
                    defaultFolder = "\\DefaultUser\\";
                    folder = "\\Users\\";
                    identityName = p_identity.Name;
                }

                DocumentsReaderWriter.UpgradeToWriterLock(-1);
                if (DocumentItems.ContainsKey(itemKey))
                    return (XmlDoc)DocumentItems[itemKey];
                string location = Config.ConfigBaseLocation(p_appname);
                if (location == null)
                    throw new Exception("couldn't find " + p_appname + " key");
                // When the base location differs from the application name, it is taken as a
                // directory prefix and "MyApp.config" is appended with no separator added, so that
                // location must already end with one.
                if (location != p_appname)
                    location = location + p_appname + ".config";

                string baseDirectory = Path.GetDirectoryName(location);
                // For the location "C:\cfg\MyApp.config" and the identity "DOM\bob", this gives
                // "C:\cfg\Users\DOM_bob\MyApp.config". Replacing backslashes keeps the domain
                // account to one folder level.
                string userFile = baseDirectory + folder + identityName.Replace("\\", "_") + "\\" + Path.GetFileName(location);
                if (!File.Exists(userFile))
                {
                    if (!Directory.Exists(baseDirectory + folder))
                        Directory.CreateDirectory(baseDirectory + folder);
                    if (!Directory.Exists(Path.GetDirectoryName(userFile)))
                        Directory.CreateDirectory(Path.GetDirectoryName(userFile));

                    string defaultFile = baseDirectory + defaultFolder + Path.GetFileName(location);
                    if (File.Exists(defaultFile))
                    {
                        File.Copy(defaultFile, userFile);
                    }
                    else
                    {
                        // The writer is closed here and again in finally, so the file handle is
                        // released even if WriteLine throws.
                        writer = new StreamWriter(userFile);
                        writer.WriteLine("<root></root>");
                        writer.Close();
                    }
                }

                XmlDoc doc = new XmlDoc(p_appname, userFile, true);
                DocumentItems.Add(itemKey, doc);
                return doc;
            }
            finally
            {
                DocumentsReaderWriter.ReleaseLock();
                if (writer != null)
                    writer.Close();
            }
        }
    }
}
