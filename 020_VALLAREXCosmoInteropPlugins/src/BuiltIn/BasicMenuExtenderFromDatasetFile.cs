/*
 * Adds menu data read from an XML file to a menu DataSet. Configure stores the file path from the
 * configuration node, or callers set DsFilePath directly; Append then resolves the path, loads the
 * file into a schema copy of the menu DataSet and passes both sets to
 * MenuExtenderFromDatasetFileHelper to merge.
 */
using System;
using System.Data;
using System.IO;
using System.Xml;
using System.Diagnostics;

using VALLAREX.Cosmo.Interop.Plugins.Menues;
using VALLAREX.Cosmo.Interop.Plugins.Operations;

using VALLAREX.Utils.Trace;
using VALLAREX.Utils;
using System.Windows.Forms;

namespace VALLAREX.Cosmo.Interop.Plugins.BuiltIn
{
    public class BasicMenuExtenderFromDatasetFile :     IMenuExtender, IConfigurablePlugin
    {
        private string m_DsFilePath;

        public string DsFilePath
        {
            get { return m_DsFilePath; }
            set { m_DsFilePath = value; }
        }
        #region IMenuExtender Members


        /// <summary>
        /// Returns without touching pmenuDS when no path is set; a missing file or any other
        /// failure is traced and then rethrown to the caller.
        /// </summary>
        public void Append(DataSet pmenuDS, IWKSessionInfo pWKSessionInfo)
        {
            using (TraceContext t = new TraceContext())
            {
                try
                {
                    if (string.IsNullOrEmpty(DsFilePath))
                    {
                        t.TraceMessage("DsFilePath is null or empty. Exiting. The Path to the xml file can be set via configuration or setting the DsFilePath proerty before calling Append");
                        return;
                    }

                    // The resolved path replaces the stored one, so later reads of DsFilePath and
                    // later calls to Append see the prepared value.
                    DsFilePath = Env.PreparePath(DsFilePath);
                    t.TraceMessage("DsFilePath=" + DsFilePath, TraceEventType.Information);
                    if (!File.Exists(DsFilePath))
                        throw new Exception("File " + DsFilePath + " does not exists");

                    // Clone copies only the schema, so ReadXml fills tables shaped like the menu
                    // DataSet without its existing rows.
                    DataSet newExtMenuDS = pmenuDS.Clone();
                    newExtMenuDS.ReadXml(DsFilePath);

                    MenuExtenderFromDatasetFileHelper.ShiftAndMErge(pmenuDS, newExtMenuDS);
                }
                catch (Exception ex)
                {
                    t.TraceError(ex);
                    throw;
                }
            }
            
        }
        #endregion

        #region IConfigurablePlugin Members

        public void Configure(XmlNode pConfigurationNode)
        {
            using (TraceContext t = new TraceContext())
            {
                // Only the value attribute of the filepath child is read; the path is stored as
                // written and is resolved later in Append.
                XmlNode filepathNode = XMLUtils.GetNodeSafe(pConfigurationNode, "filepath/@value");
                m_DsFilePath = filepathNode.InnerText;
                t.TraceMessage("m_DsFilePath=" + m_DsFilePath, TraceEventType.Information);
            }

        }

        #endregion
    }
}
