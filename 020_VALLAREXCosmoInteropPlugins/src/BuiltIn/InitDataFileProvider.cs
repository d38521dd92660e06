/*
 * Lists the files of one configured directory as init-data files, and does so only for the
 * StagePLUGINS stage. Configure must run first. It reads the value attribute of a
 * sourceinitdatadirectory child of the plugin's configuration node, passes it through
 * Env.PreparePath and stores the result in m_InitDataDirectory. GetExternalInitdataFiles reads
 * that field later. Both methods open a TraceContext and trace the directory they use.
 */
using System.IO;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml;
using System;
using VALLAREX.Utils.Trace;
using VALLAREX.Utils;

namespace VALLAREX.Cosmo.Interop.Plugins.BuiltIn
{
    #region InitDataFileProvider
	/// <summary>
	/// This plugin just exposes the files constained by a directory "InitDataDirectory"
	/// which path is specified in the pluging configuration
	 /// This plugin is implemented for test/benchmark purpose
	/// </summary>
	class InitDataFileProvider : IInitDataFileProvider, IConfigurablePlugin
	{
		#region ============= Private dat members =============
		/// <summary>
		/// Stays empty until Configure runs, so GetExternalInitdataFiles throws at the StagePLUGINS
		/// stage if Configure was never called.
		/// </summary>
		private string m_InitDataDirectory = string.Empty;
		#endregion

        #region ============= Public data members =============
        /// <summary>
        /// IInitDataFileProvider implementation
        /// </summary>
        public IList<string> GetExternalInitdataFiles(InitDataStage Stage)
        {
            using (TraceContext lTraceContext = new TraceContext())
            { 
                List<string> lFilesList = new List<string>();

                // Only the StagePLUGINS stage lists files. Any other stage returns an empty list and
                // never touches the directory.
                if (Stage == InitDataStage.StagePLUGINS)
                {
                    // A missing or non-existing directory raises an exception instead of returning
                    // an empty list.
                    if (string.IsNullOrEmpty(m_InitDataDirectory))
                        throw new Exception("string.IsNullOrEmpty(m_InitDataDirectory). This likely means that this plugin has not been registred without a configuration section where the initdtadirectory is specififed");
                    if (! Directory.Exists (m_InitDataDirectory))
                        throw new Exception("m_InitDataDirectory=" + m_InitDataDirectory + " does Not exists");

                    lTraceContext.TraceMessage("m_InitDataDirectory=" + m_InitDataDirectory, TraceEventType.Information);

                    if (! Directory.Exists (m_InitDataDirectory))
                        throw new Exception("Directory " + m_InitDataDirectory + " does not exists");
                
                        
                    // Directory.GetFiles returns full paths of the top-level files only, with no
                    // subdirectories, in no guaranteed order.
                    string[] files = Directory.GetFiles(m_InitDataDirectory);

                    lTraceContext.TraceMessage("Found " + files.Length + " files", TraceEventType.Information);

                    foreach (string fileName in files)
                    {
                        lTraceContext.TraceMessage("adding file " + fileName, TraceEventType.Information);
                        lFilesList.Add(fileName);
                    }
                }

                // A new list is built on each call, so a caller may change it without affecting
                // later calls.
                return lFilesList;
            }
        }
		#endregion

		#region ============= IConfigurablePlugin implementation =============
		/// <summary>
		/// IConfigurablePlugin implementation
		/// </summary>
		public void Configure ( XmlNode pConfigurationNode)
		{
            using (TraceContext lTraceContext = new TraceContext())
            { 
                XmlNode lNode = XMLUtils.GetNodeSafe(pConfigurationNode, "sourceinitdatadirectory/@value");
                m_InitDataDirectory = lNode.InnerText;

                // The raw attribute text is replaced by the result of Env.PreparePath on a
                // one-element array, and the traced value is this prepared path.
                m_InitDataDirectory = Env.PreparePath(new string[] { m_InitDataDirectory });

                lTraceContext.TraceMessage("m_InitDataDirectory=" + m_InitDataDirectory, TraceEventType.Information);
            }
		}
		#endregion
	}
    #endregion
}
