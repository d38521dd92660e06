using System;
using System.Collections;
using System.Xml;
using VALLAREX.Utils.Configuration;

using System.Xml.XPath;

namespace VALLAREX.Utils.Configuration
{
	public class ConfigFileChangedEventArgs : EventArgs
	{
		private string m_path;
		private string m_ConfigName;

		public ConfigFileChangedEventArgs(string p_path, string p_ConfigName)
		{
			m_path = p_path;
			m_ConfigName = p_ConfigName;
		}

		public string FilePath
		{
			get {return m_path ;}
		}

		public string ConfigName
		{
			get {return m_ConfigName ;}
		}
	}

	public class Config
	{
		public delegate void ConfigFileChangedEventHandler(object p_source, ConfigFileChangedEventArgs p_ConfigFileChangedEventArgs);

		public static event ConfigFileChangedEventHandler ConfigFileChangedEvent;

		/// <summary>
		/// Raised with a null sender; subscribers get only the path and configuration name.
		/// </summary>
		internal static void FileChanged(string p_configname, string p_path)
		{
			if(ConfigFileChangedEvent!= null) 
			{
				ConfigFileChangedEvent(null, new ConfigFileChangedEventArgs(p_path, p_configname));
			}
		}

		public static System.Xml.XmlNode XMLNodeEntry(string appName, string key)
		{
			return XMLNodeEntry(appName, key, true);
		}
		public static System.Xml.XmlNodeList XMLNodeListEntry(string appName, string key)
		{
			// Return the Xml node with the specified appName and key
			XmlDoc doc = GetDocTransparent(appName);
			try
			{
				// -1 waits without a timeout; the node list is returned after the lock is
				// released.
				doc.ReaderWriterLock.AcquireReaderLock(-1);
				return doc.Document.SelectNodes(pf_Root(appName) + key);
			}
			finally {doc.ReaderWriterLock.ReleaseLock();}
		}

		/// <summary>
		/// Looks for a node with a key value from an specific Configuration Name
		/// </summary>
		/// <param name="appName"></param>
		/// <param name="key"></param>
		/// <param name="p_raiseerror"></param>
		/// <returns></returns>
		public static System.Xml.XmlNode XMLNodeEntry(string appName, string key, bool p_raiseerror)
		{
			try
			{
				// Return the Xml node with the specified appName and key
				XmlDoc doc = GetDocTransparent(appName);
				try
				{
					doc.ReaderWriterLock.AcquireReaderLock(-1);
					if (p_raiseerror)
					{
						return XMLUtils.GetNodeSafe(doc.Document, pf_Root(appName) + key);
					}
					//else
					return doc.Document.SelectSingleNode(pf_Root(appName) + key);
				}
				catch(Exception)
				{
					throw;
				}
				finally {doc.ReaderWriterLock.ReleaseLock();}
			}
			catch(Exception)
			{
				throw;
			}
		}

		public static string Entry(string appName, string key)
		{
			return Entry(appName, key, true);
		}

		public static string Entry(string appName, string key, bool p_raiseError)
		{
			// With raiseError the lookup goes through GetNodeSafe; otherwise a missing node
			// returns null.
			if (p_raiseError)
			{
				return XMLUtils.GetNodeSafe(GetDocTransparent(appName).Document, pf_Root(appName) + key).InnerText;
			}
			XmlNode node = GetDocTransparent(appName).Document.SelectSingleNode(pf_Root(appName) + key);
			if (node == null)
			{
				return null;
			}
			//else
			return node.InnerText;

		}

		/// <summary>
		/// Return true if value is not null
		/// </summary>
		/// <param name="appName"></param>
		/// <param name="key"></param>
		/// <returns></returns>
		public static bool Contains(string appName, string key)
		{
			try
			{
				// Return the Xml node with the specified appName and key
				XmlDoc doc = GetDocTransparent(appName);
				try
				{
					doc.ReaderWriterLock.AcquireReaderLock(-1);
					// Searches under the same root as the other lookups for this appName.
					XmlNode node = doc.Document.SelectSingleNode(pf_Root(appName) + key);
					if (node != null)
						return true;
					else
						return false;
				}
				catch(Exception)
				{
					throw;
				}
				finally {doc.ReaderWriterLock.ReleaseLock();}
			}
			catch(Exception)
			{
				throw;
			}
		}

		public static string ConfigBaseLocation(string p_appName)
		{
			// "#CONFIG#" addresses the application's own configuration file, whose XPath has no
			// /root/ prefix.
			if (p_appName == "#CONFIG#")
			{
				return AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
			}
			//else
			string l_configBaseLocation = System.Configuration.ConfigurationSettings.AppSettings[p_appName];
			if (l_configBaseLocation != null)
			{
				return l_configBaseLocation;
			}
			//else
			throw new Exception("appName:'" + p_appName + "' not found in configuration settings");
		}

		private static string pf_Root(string p_Appname)
		{
			if (p_Appname == "#CONFIG#")
			{
				return "";
			}
			//else
			return "/root/";
		}
		private static Hashtable ms_CachedFiles = Hashtable.Synchronized(new Hashtable());

		internal static XmlDoc GetDocTransparent(string appName)
		{
			return Documents.XMLDoc(appName);
		}
	}
}
