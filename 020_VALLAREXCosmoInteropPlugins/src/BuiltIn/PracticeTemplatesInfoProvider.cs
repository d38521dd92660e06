/*
 * Returns the practice-template XML files found in a directory that comes from plugin
 * configuration. Configure must run first: it reads the value attribute of the
 * studiofilesdirectory child of the given node, passes a non-empty value through Env.PreparePath
 * and keeps it in the instance field. GetPracticeTemplatesInfo then checks that the directory is
 * set and exists, lists its *.xml files, traces each one and returns them as StudioXmlPaths; any
 * failure is traced and rethrown.
 */
namespace VALLAREX.Cosmo.Interop.Plugins.BuiltIn
{
    #region Using directives

    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Xml;

    using VALLAREX.Cosmo.Interop.Plugins.PractiTemplatesProvider;
    using VALLAREX.Utils;
    using VALLAREX.Utils.Trace;

    #endregion

    public class PracticeTemplatesInfoProvider : IPracticeTemplatesInfoProvider, IConfigurablePlugin
    {
        /// <summary>
        /// Stays empty until Configure runs, and GetPracticeTemplatesInfo refuses to work while it
        /// is empty.
        /// </summary>
        private string m_PracticeTemplatesDir = string.Empty;

        public PracticeTemplatesInfo GetPracticeTemplatesInfo()
        {
            using (var lTContext = new TraceContext(TraceEventType.Information))
            {
                try
                {
                    lTContext.TraceMessage("m_PracticeTemplatesDir=" + m_PracticeTemplatesDir);

                    if (string.IsNullOrEmpty(m_PracticeTemplatesDir))
                        throw new Exception("PracticeTemplatesDir is not set");

                    if (!Directory.Exists(m_PracticeTemplatesDir))
                        throw new Exception("Directory " + m_PracticeTemplatesDir + " does not exists");

                    // Only files directly in the directory are listed, because GetFiles without a
                    // search option does not descend into subdirectories; the order of the array
                    // is not specified.
                    var lFiles = Directory.GetFiles(m_PracticeTemplatesDir, "*.xml");

                    foreach (string f in lFiles)
                        lTContext.TraceMessage("modello di studio=" + f, TraceEventType.Information);
                    
                    return new PracticeTemplatesInfo {StudioXmlPaths = lFiles};
                }
                catch (Exception ex)
                {
                    lTContext.TraceError(ex);
                    // A bare throw keeps the original stack trace after the error has been traced.
                    throw;
                }
            }
        }

        public void Configure(XmlNode pConfigurationNode)
        {
            using (var traceContext = new TraceContext())
            {
                XmlNode l_StudioFilesDirectoryValueNode = XMLUtils.GetNodeSafe(pConfigurationNode, "studiofilesdirectory/@value");
                
                // A blank value attribute leaves the directory empty, which makes
                // GetPracticeTemplatesInfo throw later.
                m_PracticeTemplatesDir = l_StudioFilesDirectoryValueNode.InnerText;

                if (!string.IsNullOrEmpty(m_PracticeTemplatesDir))
                    m_PracticeTemplatesDir = Env.PreparePath(m_PracticeTemplatesDir);

                traceContext.TraceMessage("m_PracticeTemplatesDir =" + m_PracticeTemplatesDir, TraceEventType.Information);
            }
        }
    }
} 
