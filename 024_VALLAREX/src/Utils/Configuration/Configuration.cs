/*
 * Keeps one XmlDoc per configuration key in static Hashtables, each guarded by its own
 * ReaderWriterLock: lookups share the reader lock, and only a cache miss upgrades to the writer
 * lock. Documents keys by application name and loads the file that Config.ConfigBaseLocation
 * reports. UserDocuments keys by identity name plus application name. On a miss it builds a
 * per-user or per-machine path under the configuration directory, creates the folders, and seeds
 * the file from a default copy or an empty root element before loading it.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Collections;
using System.Threading;
using System.Security.Principal;
using System.Xml.XPath;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace VALLAREX.Utils.Configuration
{
    /// <summary>
    /// Summary description for Documents.
    /// </summary>
    internal class Documents
    {
        /// <summary>
        /// Shared by all threads; read or changed only while DocumentsReaderWriter is held.
        /// </summary>
        static private Hashtable DocumentItems = new Hashtable();
        static private ReaderWriterLock DocumentsReaderWriter = new ReaderWriterLock();

        public static XmlDoc XMLDoc(string p_appname)
        {
            try
            {
                DocumentsReaderWriter.AcquireReaderLock(-1);

                XmlDoc converteddoc = null;

                //hunt down
                if (DocumentItems.ContainsKey(p_appname))
                {
                    converteddoc = (XmlDoc)DocumentItems[p_appname];
                }
                else
                {
                    // The timeout of -1 waits without limit for the writer lock.
                    DocumentsReaderWriter.UpgradeToWriterLock(-1);

                    //just double check before going ahead - done in case a lock is "stealed" between Reader and writer states in another thread
                    if (!DocumentItems.ContainsKey(p_appname))
                    {
                        //devido a maneiras de chamar, as vezes a chave ta absoluta
                        //por outras, o nome do app eh liquido e certo
                        string pathtodoc = Config.ConfigBaseLocation(p_appname);

                        // A null location throws before anything is cached, so a later call for
                        // the same name tries again.
                        if (pathtodoc == null) throw new Exception("couldn't find " + p_appname + " key");

                        converteddoc = new XmlDoc(p_appname, pathtodoc, true);

                        DocumentItems.Add(p_appname, converteddoc);
                    }
                    else
                    {
                        converteddoc = (XmlDoc)DocumentItems[p_appname];
                    }
                }

                return converteddoc;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // ReleaseLock frees whichever lock the thread holds, whether the reader lock or
                // the writer lock after an upgrade.
                DocumentsReaderWriter.ReleaseLock();
            }
        }
    }

    /// <summary>
    /// Summary description for UserDocuments.
    /// </summary>
    internal class UserDocuments
    {
        static private Hashtable DocumentItems = new Hashtable();
        static private ReaderWriterLock DocumentsReaderWriter = new ReaderWriterLock();

        public static XmlDoc XMLDoc(IIdentity p_identity, string p_appname)
        {
            StreamWriter insertconfig = null;
            try
            {
                DocumentsReaderWriter.AcquireReaderLock(-1);

                //hunt down

                if (DocumentItems.ContainsKey(p_identity.Name + "-" + p_appname))
                    return (XmlDoc)DocumentItems[p_identity.Name + "-" + p_appname];

                //los, se nao achar - aqui eh pra brincar de criar arquivo
                string MachineFolder;
                string DefaultFolder;
                string UserName;

                // Names that start with two underscores are machine identities: the prefix is
                // stripped and the Computers and DefaultComputer folders replace Users and
                // DefaultUser. For example, "__PC01" gives UserName "PC01".
                if (p_identity.Name.StartsWith("__"))
                {
                    MachineFolder = "\\Computers\\";
                    DefaultFolder = "\\DefaultComputer\\";
                    UserName = p_identity.Name.Substring(2);
                }
                else
                {
                    DefaultFolder = "\\DefaultUser\\";
                    MachineFolder = "\\Users\\";
                    UserName = p_identity.Name;
                }

                DocumentsReaderWriter.UpgradeToWriterLock(-1);

                // Checked again because the upgrade can let another thread add the same key before
                // the writer lock is granted.
                if (DocumentItems.ContainsKey(p_identity.Name + "-" + p_appname))
                    return (XmlDoc)DocumentItems[p_identity.Name + "-" + p_appname];

                //devido a maneiras de chamar, as vezes a chave ta absoluta
                //por outras, o nome do app eh liquido e certo
                string pathtodoc = Config.ConfigBaseLocation(p_appname);

                // If ConfigBaseLocation returns the name unchanged, it is used as the full path;
                // otherwise the application name plus ".config" is appended to the returned base.
                if (pathtodoc != p_appname)
                {
                    pathtodoc = pathtodoc + p_appname + ".config";
                }
                //fim da brincadeira do nome app

                if (pathtodoc == null) throw new Exception("couldn't find " + p_appname + " key");

                // Backslashes in the user name become underscores so the name forms a single
                // folder. For example, base folder C:\cfg, user DOMAIN\bob and file app.config
                // give C:\cfg\Users\DOMAIN_bob\app.config.
                string ArquivoDoUsuario = Path.GetDirectoryName(pathtodoc) + MachineFolder + UserName.Replace("\\", "_") + "\\" + Path.GetFileName(pathtodoc);
                string arquivodefault;

                // On first use, the per-user file is made from the default template if one exists;
                // otherwise it holds only an empty root element.
                if (!File.Exists(ArquivoDoUsuario))
                {
                    if (!Directory.Exists(Path.GetDirectoryName(pathtodoc) + MachineFolder)) Directory.CreateDirectory(Path.GetDirectoryName(pathtodoc) + MachineFolder);
                    if (!Directory.Exists(Path.GetDirectoryName(ArquivoDoUsuario))) Directory.CreateDirectory(Path.GetDirectoryName(ArquivoDoUsuario));
                    arquivodefault = Path.GetDirectoryName(pathtodoc) + DefaultFolder + Path.GetFileName(pathtodoc);
                    if (File.Exists(arquivodefault))
                    {
                        File.Copy(arquivodefault, ArquivoDoUsuario);
                    }
                    else
                    {
                        insertconfig = new StreamWriter(ArquivoDoUsuario);
                        insertconfig.WriteLine("<root></root>");
                        insertconfig.Close();
                    }
                }
                XmlDoc converteddoc = new XmlDoc(p_appname, ArquivoDoUsuario, true);

                DocumentItems.Add(p_identity.Name + "-" + p_appname, converteddoc);

                return converteddoc;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                DocumentsReaderWriter.ReleaseLock();
                // Closes the writer if WriteLine threw before its own Close ran.
                if (insertconfig != null)
                {
                    insertconfig.Close();
                }
            }
        }
    }
}
