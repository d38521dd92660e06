/*
 * Installs, updates and removes a plugin manifest for one configuration name, which is given to
 * the constructor and used for every PluginInstancesProvider lookup. An install copies the plugin
 * directory, merges manifest.xml into actual_manifest.xml in the target directory, stores that
 * file's path as a registry value under HKEY_LOCAL_MACHINE and reloads the provider. An update
 * repeats the merge on the manifest the provider already locates, with or without copying new
 * files first. The merge walks the template's element tree, finds or creates the matching node in
 * the actual manifest by element names plus name and subtype attributes, copies attributes, merges
 * configuration entries, applies the nodesToRemove XPaths and replaces the assembly path
 * placeholder. Removal deletes the manifest directory and then the registry value.
 */
namespace VALLAREX.Cosmo.Interop.Plugins.Manifest
{
    #region Using directives

    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Xml;

    using Microsoft.Win32;

    using VALLAREX.Utils;
    using VALLAREX.Utils.Trace;

    #endregion

    [Guid("E3667E3A-1113-4f2f-A0AA-694D8DEC1D96")]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    [ProgId("VALLAREX.Cosmo.Interop.Plugins.Manifest.ManifestInstallAndUpdate")] 
    [ComVisible(true)]
    public class ManifestInstallAndUpdate
    {
        /// <summary>
        /// Merged manifest that an install writes and registers; the template merged into it is
        /// C_TEMPLATEMANIFEST in the same directory.
        /// </summary>
        public const string C_FINALMANIFEST = "actual_manifest.xml";
        public const string C_TEMPLATEMANIFEST = "manifest.xml";

        /// <summary>
        /// Configuration name, set once in the constructor; it selects the configured provider and
        /// is used to derive the registry value name.
        /// </summary>
        private string m_Configuration = "";

        /// <summary>
        /// Attribute values are uppercased before they are searched, so a placeholder written in
        /// any letter case in the manifest matches this upper-case default.
        /// </summary>
        private string m_Assemblypath_Placeholder = @"C:\BPSTUDIOPLUGIN";

        /// <summary>
        /// Initializes a new instance of the ManifestInstallAndUpdate class.
        /// </summary>
        /// <param name="pConfiguration"></param>
        public ManifestInstallAndUpdate(string pConfiguration)
        {
            m_Configuration = pConfiguration;
        }

        /// <summary>
        /// Gets or sets the AssemblypathPlaceholder.
        /// (Default value is C:\BPSTUDIOPLUGIN)
        /// </summary>
        public string AssemblypathPlaceholder
        {
            get
            {
                return m_Assemblypath_Placeholder;
            }

            set
            {
                m_Assemblypath_Placeholder = value;
            }
        }

        /// <summary>
        /// The merged manifest is written before its path is registered, and both steps use the
        /// same actual_manifest.xml path in TargetDirectory.
        /// </summary>
        private void pfInstallDeploiedPlugins(string TargetDirectory)
        {
            pfUpdateManifest2Steps(Env.PreparePath(TargetDirectory, C_FINALMANIFEST));
            
            // registration stuff
            RegisterPluginsOnRegistry(Env.PreparePath(TargetDirectory, C_FINALMANIFEST));
        }

        /// <summary>
        /// Deletes the registry value that points at this configuration's manifest and then makes
        /// the configured provider reload.
        /// </summary>
        private void pfRemovePluginsRegistrationFromRegistry()
        {
            using (var traceContext = new TraceContext())
            {
                RegistryKey lCUKey = Registry.LocalMachine;
                RegistryKey lCUKeySoftware = lCUKey.OpenSubKey(@"Software\Example Vendor\SuiteExtensions", true);
                
                // no extensions registered. nothing to be done
                if (lCUKeySoftware == null)
                    return;

                // The value name comes from the configuration name, as in
                // RegisterPluginsOnRegistry, but a non-null pluginkeyname entry in the current
                // SmartContext replaces it here.
                string l_PLUGINMANIFESTPATHKey = PluginInstancesProvider.PluginManifestPathKeyFromConfigurationNaMe(m_Configuration);
                
                SmartContext lSmartContext = SmartContext.GetSmartContext();

                if (lSmartContext != null)
                    if (lSmartContext.ExtendedInfo["pluginkeyname"] != null)
                        l_PLUGINMANIFESTPATHKey = lSmartContext.ExtendedInfo["pluginkeyname"] as string;
                
                traceContext.TraceMessage("PlUGINMANIFESTPATH Key="+ l_PLUGINMANIFESTPATHKey);

                // DeleteValue called with only a name throws ArgumentException when the value does
                // not exist, so a missing registration ends in an exception here.
                lCUKeySoftware.DeleteValue(l_PLUGINMANIFESTPATHKey);
                lCUKeySoftware.Close();

                // force manifest locatio reloading
                PluginInstancesProvider.ConfiguredProvider(m_Configuration).ReloadConfiguration();
            }
        }
        
        /// <summary>
        /// Stores pManifestFulPath as a string value in the SuiteExtensions key under
        /// HKEY_LOCAL_MACHINE and then reloads the configured provider. Opening that key for
        /// writing or creating it normally needs administrative rights, and without them these
        /// registry calls throw.
        /// </summary>
        public void RegisterPluginsOnRegistry(string pManifestFulPath)
        {
            using (var traceContext = new TraceContext())
            {
                RegistryKey      lCUKey = Registry.LocalMachine;
                RegistryKey lCUKeySoftware = lCUKey.OpenSubKey(@"Software\Example Vendor\SuiteExtensions", true);
                
                // When the key is missing, it is created, its handle is closed, and the key is
                // opened again with write access before the value is set.
                if (lCUKeySoftware == null)
                {
                    lCUKeySoftware = lCUKey.CreateSubKey(@"Software\Example Vendor\SuiteExtensions");
                    lCUKeySoftware.Close();
                    
                    lCUKeySoftware = lCUKey.OpenSubKey(@"Software\Example Vendor\SuiteExtensions", true);
                }

                string l_PLUGINMANIFESTPATHKey = PluginInstancesProvider.PluginManifestPathKeyFromConfigurationNaMe(m_Configuration);

                traceContext.TraceMessage("l_PlUGINMANIFESTPATHKey=" + l_PLUGINMANIFESTPATHKey + " pManifestFulPath=" + pManifestFulPath);

                // An existing value with the same name is overwritten, so each configuration name
                // has at most one registered manifest path.
                lCUKeySoftware.SetValue(l_PLUGINMANIFESTPATHKey, pManifestFulPath, RegistryValueKind.String);
                lCUKeySoftware.Close();

                // force manifest locatio reloading
                PluginInstancesProvider.ConfiguredProvider(m_Configuration).ReloadConfiguration();            
            }
        }

        /// <summary>
        /// Copies sourcedir into targetdir, optionally wiping targetdir first; integrationName is
        /// only traced.
        /// </summary>
        private void pfDeployPlugins(string integrationName, string sourcedir, string targetdir, bool pDeleteTargetDirIfExists)
        {
            using (var traceContext = new TraceContext())
            {
                traceContext.TraceMessage("sourcedir=" + sourcedir + " targetdir=" + targetdir + " integrationName=" + integrationName, TraceEventType.Information);

                // Comparing full paths also detects the same directory written differently, such
                // as a relative and an absolute path; in that case nothing is copied and the
                // source is not even checked for existence.
                if (Path.GetFullPath(sourcedir) == Path.GetFullPath(targetdir))
                {
                    // no copy: is the same directory
                    traceContext.TraceMessage("source and target directory are the same. Skipping Copy");
                    return;
                }

                if (!Directory.Exists(sourcedir))

                    throw new Exception("Directory " + sourcedir + " does not exists");

                // A failed delete is only traced as a warning, and the copy then goes ahead into
                // whatever is left of the old directory.
                if (pDeleteTargetDirIfExists)
                {
                    if (Directory.Exists(targetdir))
                    {
                        try
                        {
                            Directory.Delete(targetdir, true);
                        }
                        catch (Exception ex)
                        {
                            traceContext.TraceError(ex, TraceEventType.Warning);
                        }
                    }
                }

                if (!Directory.Exists(targetdir))
                {
                    traceContext.TraceMessage("Directory " + targetdir + " does not exists. Creating it");
                    Directory.CreateDirectory(targetdir);
                }

                // By this point the target directory exists, either left in place or newly created
                // above.
                PathAndDirectoryUtils.CopyDirectory(sourcedir, targetdir);
            }
        }

        /// <summary>
        /// Full install: wipes targetdir, copies the plugins again from sourcedir, merges
        /// manifest.xml into actual_manifest.xml there, and registers that file.
        /// </summary>
        public void DeployAndInstallDeploiedPlugins(string integrationName, string sourcedir, string targetdir)
        {
            using (new TraceContext())
            {
                // clear the target plugin directory and recopy from scratch
                pfDeployPlugins(integrationName, sourcedir,targetdir, true);

                pfInstallDeploiedPlugins(targetdir);
            }
        }

        /// <summary>
        /// Uninstall. It returns without doing anything when the provider reports no integration
        /// name. Otherwise it deletes the whole directory containing the registered manifest,
        /// including the deployed plugin files, and then removes the registry value. A failed
        /// delete is traced as a warning and the registry value is still removed.
        /// </summary>
        public void RemoveRegisteredPluginManifest()
        {
            using (var lTContext = new TraceContext())
            {
                string l_IntegrationName = PluginInstancesProvider.ConfiguredProvider(m_Configuration).ManifestIntegrationName;

                if (string.IsNullOrEmpty(l_IntegrationName))
                {
                    lTContext.TraceMessage("IntegrationName is null. No plugin registered. Nothing to do");
                    return;
                }
                
                string l_manifestdir = Path.GetDirectoryName(PluginInstancesProvider.ConfiguredProvider(m_Configuration).GetManifestLocation());

                lTContext.TraceMessage("Deleting directory=" + l_manifestdir);

                try
                {
                    Directory.Delete(l_manifestdir, true);
                }
                catch (Exception ex)
                {
                    lTContext.TraceMessage("Error deleting "+l_manifestdir+" error is="+ex.ToString(), TraceEventType.Warning);
                }

                pfRemovePluginsRegistrationFromRegistry();
            }
        }

        /// <summary>
        /// Merges manifest.xml again into the registered manifest in place, without copying files
        /// or touching the registry; it is skipped when no integration name is configured.
        /// </summary>
        public void UpdatePluginsInstallation()
        {
            using (var lTContext = new TraceContext())
            {
                string l_IntegrationName = PluginInstancesProvider.ConfiguredProvider(m_Configuration).ManifestIntegrationName;

                if (string.IsNullOrEmpty(l_IntegrationName))
                {
                    lTContext.TraceMessage("IntegrationName is null. No plugin registered. Nothing to do");
                    return;
                }

                pfUpdateManifest2Steps(PluginInstancesProvider.ConfiguredProvider(m_Configuration).GetManifestLocation());
            }
        }

        /// <summary>
        /// The template is always manifest.xml in the same directory as the final manifest, and on
        /// this path the placeholder replacement always runs.
        /// </summary>
        private void pfUpdateManifest2Steps(string pFinalManifestFullPath)
        {
            using (var traceContext = new TraceContext())
            {
                // process each file found.
                // normally the current manifest is a merge of many integrations     
                traceContext.TraceMessage("pFinalManifestFullPath="+pFinalManifestFullPath);
                
                string l_templatemanifestFile = Env.PreparePath(Path.GetDirectoryName(pFinalManifestFullPath), C_TEMPLATEMANIFEST);
                pfUpdateManifest(l_templatemanifestFile, pFinalManifestFullPath, false);
            
            } // using
        }


        [ComVisible(false)]
        public void UpdatePluginConfigurationSection(string pXPathSelector, XmlNode pConfigNode)
        {
            UpdatePluginConfigurationSection(pXPathSelector, pConfigNode, false);
        }

        [ComVisible(false)]
        public void UpdatePluginConfigurationSection(string pXPathSelector, XmlNode pConfigNode, bool pIgnoreOverride)
        {
            using (var lTContext = new TraceContext())
            {
                lTContext.TraceMessage("pXPathSelector=" + pXPathSelector + " config node=" + pConfigNode.OuterXml);
                
                string lManifestLocation = PluginInstancesProvider.ConfiguredProvider(m_Configuration).GetManifestLocation();

                if (string.IsNullOrEmpty(lManifestLocation))

                    throw new Exception("GetManifestLocation returned null. No Plugin installed");

                // Only the name of the root is checked; its element children become the merged
                // entries.
                if (pConfigNode.Name != "configuration")

                    throw new Exception("Provided xml (" + pConfigNode.OuterXml + ") must start with a rott node named configuration");

                pfDoConfigUpdateOnSpecifiedFile(pXPathSelector, pConfigNode, lManifestLocation, pIgnoreOverride);
            }
        } // UpdatePluginConfigurationSection

        /// <summary>
        /// Load, merge and save happen in one pass, and an exception before Save leaves the file on
        /// disk unchanged, so nothing is written unless the selector matches exactly one node.
        /// </summary>
        private void pfDoConfigUpdateOnSpecifiedFile(string pXPathSelector, XmlNode pConfigNode, string l_ManifestLocation, bool pIgnoreOverride)
        {
            using (var lTContext = new TraceContext())
            {
                lTContext.TraceMessage("l_ManifestLocation=" + l_ManifestLocation);
                 
                // load this file
                var ldocActual = new XmlDocument();
                // With a null XmlResolver the parser does not fetch external resources, such as a
                // DTD, referenced from the manifest.
                ldocActual.XmlResolver = null;
                ldocActual.Load(l_ManifestLocation);

                // select the node 
                XmlNodeList l_nodelist = ldocActual.SelectNodes(pXPathSelector);

                if (l_nodelist.Count > 1)

                    throw new Exception("Query " + pXPathSelector + " on manifest xml " + ldocActual.OuterXml + " returned ore than one node (" + l_nodelist.Count + ")");

                if (l_nodelist.Count == 0)

                    throw new Exception("Query " + pXPathSelector + " on manifest xml " + ldocActual.OuterXml + " returned no nodes (" + l_nodelist.Count + ")");

                XmlNode l_ActualNode = l_nodelist[0];

                lTContext.TraceMessage("selected node=" + l_ActualNode.OuterXml);

                pfInsertConfiguration(l_ActualNode, pConfigNode);

                ldocActual.Save(l_ManifestLocation);
            }
        }

        /// <summary>
        /// This string overload parses pXMLConfigNode and passes on its document element, so the
        /// text must be a well-formed document whose root element is configuration.
        /// </summary>
        public void UpdatePluginConfigurationSection(string pXPathSelector, string pXMLConfigNode)
        {
            UpdatePluginConfigurationSection(pXPathSelector, pXMLConfigNode, false);
        }

        public void UpdatePluginConfigurationSection(string pXPathSelector, string pXMLConfigNode, bool pIgnoreOverride)
        {
            using (var lTContext = new TraceContext())
            {
                lTContext.TraceMessage(pXMLConfigNode);

                var ldocSource = new XmlDocument();
                ldocSource.XmlResolver = null;
                ldocSource.LoadXml(pXMLConfigNode);
                
                UpdatePluginConfigurationSection(pXPathSelector, ldocSource.DocumentElement, pIgnoreOverride);
            }
        } // UpdatePluginConfigurationSection

        /// <summary>
        /// Update from new files: copies sourceDir over the registered manifest's directory without
        /// deleting it first, then merges manifest.xml from that directory into the registered
        /// manifest again.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
        public void DeployAndUpdatePluginsInstallation(string sourceDir)
        {
            using (var lTContext = new TraceContext())
            {
                string l_IntegrationName = PluginInstancesProvider.ConfiguredProvider(m_Configuration).ManifestIntegrationName;

                if (string.IsNullOrEmpty(l_IntegrationName))
                {
                    lTContext.TraceMessage("IntegrationName is null. No plugin registered. Nothing to do");
                    return;
                }

                string l_TargetDir = Path.GetDirectoryName(PluginInstancesProvider.ConfiguredProvider(m_Configuration).GetManifestLocation());

                lTContext.TraceMessage("l_TargetDir =" + l_TargetDir, TraceEventType.Information);

                pfDeployPlugins(PluginInstancesProvider.ConfiguredProvider(m_Configuration).ManifestIntegrationName, sourceDir, l_TargetDir, false);

                UpdatePluginsInstallation();
            }
        } // DeployAndUpdatePluginsInstallation
        
        private void pfProcessNodeRecursives(XmlDocument pdocActual, XmlNode pParentNode)
        {
            // Sibling position, counting only the children that are processed. Skipped children
            // leave through continue before the increment, so non-elements and elements named
            // configuration or nodesToRemove are not counted. The position matters only when the
            // node has to be created.
            var l_nodePos = 1;

            // process childs
            foreach (XmlNode l_templatenode in pParentNode.ChildNodes)
            {
                // skip attributes
                if (l_templatenode.NodeType != XmlNodeType.Element || l_templatenode.Name == "configuration" || l_templatenode.Name == "nodesToRemove")

                    continue;

                // Skipping configuration and nodesToRemove keeps them out of the structural merge:
                // pfInsertConfiguration handles configuration and pfProcessnodesToremove handles
                // nodesToRemove.
                var l_locstep = new LocationSteps(l_nodePos);

                UtilsForManifestInstallAndUpdate.CreateXPathQuery(l_templatenode, l_locstep);

                // Level 0 is the step for the document element, so the search starts from the
                // document itself.
                var lCurNode = UtilsForManifestInstallAndUpdate.GetOrCreateNode(pdocActual, l_locstep, 0);

                UtilsForManifestInstallAndUpdate.UpdateAttributes(l_templatenode, lCurNode);

                // SelectSingleNode returns null when the template element has no configuration
                // child, and pfInsertConfiguration treats null as nothing to merge.
                pfInsertConfiguration(lCurNode, l_templatenode.SelectSingleNode("configuration"));

                // process childs
                pfProcessNodeRecursives(pdocActual, l_templatenode);

                l_nodePos++;
            } // foreach
        }

        /// <summary>
        /// This function made all the work: it applies the Manifest delta transform on the actual Manifest
        /// </summary>
        /// <param name="p_templateManifest"></param>
        /// <param name="p_ManifestFile"></param>
        /// <param name="pignoreMetadataAndPlaceholder"></param>
        private void pfUpdateManifest(string p_templateManifest,  string p_ManifestFile, bool pignoreMetadataAndPlaceholder)
        {
            using (var lTContext = new TraceContext())
            {
                // load the source manifest: the delta transform source
                if (!File.Exists(p_templateManifest))
                    throw new Exception("File " + p_templateManifest + " does not exists");
                
                var ldocTemplate = new XmlDocument();
                ldocTemplate.XmlResolver = null;
                ldocTemplate.Load(p_templateManifest);

                // When no actual manifest exists yet, this empty document is replaced by the
                // template document itself. A first install therefore takes the template unchanged
                // apart from the placeholder replacement, and its nodesToRemove entries are not
                // applied.
                var ldocActual = new XmlDocument();
                ldocActual.XmlResolver = null;

                lTContext.TraceMessage("ldoctemplate=" + ldocTemplate.OuterXml, TraceEventType.Information);

                // if the actuial manifest is not present then template XML is the one to set
                if (!File.Exists(p_ManifestFile))

                    ldocActual = ldocTemplate;

                else
                {

                    // load the actual manifest: will be transformed by source
                    ldocActual.Load(p_ManifestFile);

                    lTContext.TraceMessage("ldocActual=" + ldocActual.OuterXml, TraceEventType.Information);

                    // check the intregration names, cannot be different

                    string lTemplateIntegrationName = XMLUtils.GetNodeSafe(ldocTemplate, "/PluginManifest/@integrationname").InnerText;
                    string lActualIntegrationName = XMLUtils.GetNodeSafe(ldocActual, "/PluginManifest/@integrationname").InnerText;
                    
                    // A different integration name stops the method before anything is changed or
                    // saved, so an update can never switch the integration of a manifest.
                    if (lTemplateIntegrationName != lActualIntegrationName)

                        throw new Exception("Source integrationname in file " + p_templateManifest + " (" + lTemplateIntegrationName + ") is different thanin the file " + p_ManifestFile + " (" + lActualIntegrationName + "). Youmust do an install to change the integration");

                    // from the root
                    pfProcessNodeRecursives(ldocActual, ldocTemplate.DocumentElement);

                    // process nodes to remove
                    pfProcessnodesToremove(ldocActual, ldocTemplate.DocumentElement);
                }

                // update asmembly path
                if (!pignoreMetadataAndPlaceholder)
                {
                    // The placeholder is replaced by the directory of the template manifest, which
                    // for installs and updates is also the directory of the final manifest.
                    string lAssemblyPath = Path.GetDirectoryName(p_templateManifest);

                    // Every attribute in the resulting document is checked, including those kept
                    // unchanged from the actual manifest.
                    lTContext.TraceMessage("lAssemblyPath=" + lAssemblyPath);

                    // for all atrributes change the asssemblypath placeholder with actual assemblypath
                    foreach (XmlNode lAttr in ldocActual.SelectNodes("//@*"))
       
                        if (lAttr.InnerText.ToUpper().Contains(m_Assemblypath_Placeholder))
                        {
                            // Example: with the default placeholder, the attribute value
                            // c:\bpstudioplugin\x.dll uppercases to a string that contains
                            // C:\BPSTUDIOPLUGIN, so it is rewritten using lAssemblyPath.
                            lTContext.TraceMessage("Replacing path placeholder " + m_Assemblypath_Placeholder + " found in " + lAttr.OuterXml + " with Actual Path=" + lAssemblyPath);
                            lAttr.InnerText = Text.CaseInsensitiveReplace(lAttr.InnerText, m_Assemblypath_Placeholder, lAssemblyPath);
                            lTContext.TraceMessage("New Value is " + lAttr.InnerText);
                        }
                } // if ! ignore

                lTContext.TraceMessage("Final XML file is = " + ldocActual.OuterXml);

                // save
                ldocActual.Save(p_ManifestFile);
            }
        }

        /// <summary>
        /// Replaces the actual manifest's nodesToRemove list with the template's list and then
        /// deletes every node that each listed xpath matches. The list does not build up over
        /// updates: the entries from the earlier manifest are dropped before the new ones are
        /// imported.
        /// </summary>
        private void pfProcessnodesToremove(XmlDocument ldocActual, XmlElement lDcoSource)
        {
            using (var lTContext = new TraceContext(TraceEventType.Information))
            {
                // select the nodesToRemove
                XmlNodeList lnodesToRemove = ldocActual.SelectNodes("/PluginManifest/nodesToRemove/nodeToRemove");

                lTContext.TraceMessage("l_nodenodeToremove=" + lnodesToRemove.Count, TraceEventType.Information);
                
                // we first delete the node set to previous manifest if exists
                XmlNode lnodWrapperNodesToRemove = ldocActual.SelectSingleNode("/PluginManifest/nodesToRemove");

                // RemoveAll clears both the children and the attributes of the wrapper, leaving an
                // empty nodesToRemove element to refill.
                if (lnodWrapperNodesToRemove != null)
                    lnodWrapperNodesToRemove.RemoveAll();

                // then import the new nodesToRemove for the manifest
                XmlNodeList lNewNodesToRemove = lDcoSource.SelectNodes("/PluginManifest/nodesToRemove/nodeToRemove");

                // Selected again after clearing. It is null only when the actual manifest never
                // had a wrapper, and then a new one is appended under PluginManifest.
                XmlNode lDestinationnodesToRemove = ldocActual.SelectSingleNode("/PluginManifest/nodesToRemove");

                if (lDestinationnodesToRemove == null)
                {

                    lDestinationnodesToRemove = ldocActual.CreateElement("nodesToRemove");

                    // append here
                    XmlNode lint = XMLUtils.GetNodeSafe(ldocActual, "PluginManifest");

                    lDestinationnodesToRemove = lint.AppendChild(lDestinationnodesToRemove);
                }

                // The entries were selected with an absolute path, so they come from the whole
                // template document and not only from below lDcoSource; they must be imported
                // before they can be appended to the actual document.
                foreach (XmlNode lSourcenodesToRemove in lNewNodesToRemove)
                {
                    XmlNode lImportednodesToRemove = ldocActual.ImportNode(lSourcenodesToRemove, true);

                    // append here
                    lDestinationnodesToRemove.AppendChild(lImportednodesToRemove);
                }

                //for each node to remove
                foreach (XmlNode lremoveNode in lDestinationnodesToRemove.SelectNodes("nodeToRemove"))
                {
                    // Each entry is read through its xpath attribute, which is evaluated from the
                    // actual document's root. Example: /PluginManifest/Plugin[@name='Old'] removes
                    // that plugin element together with its whole subtree.
                    string lXpath = XMLUtils.GetNodeSafe(lremoveNode, "@xpath").InnerText;

                    lTContext.TraceMessage("lXpath=" + lXpath, TraceEventType.Information);

                    XmlNodeList lNodeList_XP = ldocActual.SelectNodes(lXpath);
                    
                    lTContext.TraceMessage("lXpath=" + lXpath + " returned " + lNodeList_XP.Count + " nodes", TraceEventType.Information);

                    foreach (XmlNode l_nodetoremove in lNodeList_XP)
                        l_nodetoremove.ParentNode.RemoveChild(l_nodetoremove);
                }
            }
        }

        /// <summary>
        /// Merges a template configuration element into the configuration child of l_ActualNode,
        /// creating that child when it is absent. For each element child of the template, it takes
        /// the first actual child with the same name, or creates one. It then sets every template
        /// attribute on that child and removes any actual attribute the template lacks. Only
        /// attributes are merged: content inside the template entries is not copied, and actual
        /// entries the template does not name stay untouched.
        /// </summary>
        private void pfInsertConfiguration(XmlNode l_ActualNode, XmlNode pTemplateConfigNode)
        {
            using (var lTContext = new TraceContext())
            {
                if (pTemplateConfigNode == null)

                    // no configuration present in newversion. done
                    return;

                // get or create actual confignode
                XmlNode actualConfigNode = l_ActualNode.SelectSingleNode("configuration");

                if (actualConfigNode == null)

                    actualConfigNode = l_ActualNode.AppendChild(l_ActualNode.OwnerDocument.CreateElement("configuration"));

                // for each templates configuration child nodes        
                foreach (XmlNode l_templateconfigchilnode in pTemplateConfigNode.ChildNodes)
                {
                    lTContext.TraceMessage("process " + l_templateconfigchilnode.OuterXml) ;

                    if (l_templateconfigchilnode.NodeType == XmlNodeType.Element)
                    {
                        // The name is used as a relative XPath step, so when several children
                        // share that name only the first one is merged.
                        XmlNode actualCongfigChildNode = actualConfigNode.SelectSingleNode(l_templateconfigchilnode.Name);

                        //create the node if not present
                        if (actualCongfigChildNode == null)
                            actualCongfigChildNode = actualConfigNode.AppendChild(actualConfigNode.OwnerDocument.CreateElement(l_templateconfigchilnode.Name));

                        // For each Attribute in the configuration

                        foreach (XmlAttribute l_templateConfigChildNodeAttribute in l_templateconfigchilnode.Attributes)
                        {
                            //create the attribute if not present

                            XmlAttribute lActualConfigChildAttributeNode = actualCongfigChildNode.Attributes[l_templateConfigChildNodeAttribute.Name];

                            if (lActualConfigChildAttributeNode == null)

                                lActualConfigChildAttributeNode = (XmlAttribute)actualCongfigChildNode.Attributes.SetNamedItem(actualCongfigChildNode.OwnerDocument.CreateAttribute(l_templateConfigChildNodeAttribute.Name));

                            // Example: a template <log level='2'/> against an actual <log
                            // level='1' file='a'/> sets level to 2 here; file is then removed
                            // below, leaving <log level='2'/>.
                            lActualConfigChildAttributeNode.Value = l_templateConfigChildNodeAttribute.Value;
                        }

                        // now search in actual attributes the attribute to remove
                        var lattrToRemove = new List<string>();

                        // Names are collected first and removed afterwards, because removing
                        // attributes while enumerating the same collection would break the loop.
                        foreach (XmlAttribute lActualConfigChildAttributeNode in actualCongfigChildNode.Attributes)
                        {
                            lTContext.TraceMessage("Check if " + lActualConfigChildAttributeNode.Name + " has to be removed");
                            
                            XmlAttribute l_templateConfigChildNodeAttribute = l_templateconfigchilnode.Attributes[lActualConfigChildAttributeNode.Name];

                            // if not found in template remove..
                            if (l_templateConfigChildNodeAttribute == null)
                            {
                                lTContext.TraceMessage(lActualConfigChildAttributeNode.Name + " has to be removed");
                                
                                lattrToRemove.Add(lActualConfigChildAttributeNode.Name);
                            }
                            else
                                lTContext.TraceMessage(lActualConfigChildAttributeNode.Name + " has NOT to be removed");
                        }

                        foreach (string l_nametoremove in lattrToRemove)
                        {
                            lTContext.TraceMessage("remove node " + l_nametoremove);
                            actualCongfigChildNode.Attributes.RemoveNamedItem(l_nametoremove);
                        }
                    }
                } // foreach
            }
        }
        
        // HELPER FUNCTIONS
        #region UTILS

        private static class UtilsForManifestInstallAndUpdate
        {
            /// <summary>
            /// Copies every template attribute onto the actual node, overwriting existing values.
            /// Attributes that exist only on the actual node are kept, whereas configuration
            /// entries lose them.
            /// </summary>
            internal static void UpdateAttributes(XmlNode l_templatenode, XmlNode l_ActualNode)
            {
                // copy in actual node the new attributes
                foreach (XmlAttribute l_templateattr in l_templatenode.Attributes)
                {
                    XmlAttribute l_actualattr = l_ActualNode.Attributes[l_templateattr.Name];

                    if (l_actualattr == null)

                        l_actualattr = (XmlAttribute)l_ActualNode.Attributes.SetNamedItem(l_ActualNode.OwnerDocument.CreateAttribute(l_templateattr.Name));

                    l_actualattr.Value = l_templateattr.Value;
                } // foreach
            }

            /// <summary>
            /// Returns the first child matching pchildNodeName, or appends a new empty element with
            /// that name.
            /// </summary>
            internal static XmlNode GetOrCreateElement(XmlNode pParentNode, string pchildNodeName)
            {
                XmlNode lChildnode = pParentNode.SelectSingleNode(pchildNodeName);
                
                if (lChildnode == null)

                    lChildnode = pParentNode.AppendChild(pParentNode.OwnerDocument.CreateElement(pchildNodeName));
                
                return lChildnode;
            }

            internal static XmlNode GetOrCreateNode(XmlNode lCurNode, LocationSteps l_XPQuery, int level)
            {
                XmlNodeList lNodeList_XP = lCurNode.SelectNodes((l_XPQuery.LocationStepsElements[level]));

                if (lNodeList_XP.Count > 1)

                    throw new Exception("Invalid Manifest. Select " + l_XPQuery.LocationStepsElements[level] + " on " + lCurNode.InnerXml + " returned " + lNodeList_XP.Count + " nodes. Likely u are missing a unique name attribute on the node");

                if (lNodeList_XP.Count != 0)
                    
                    if (level < l_XPQuery.LocationStepsElements.Count - 1)

                        return GetOrCreateNode(lNodeList_XP[0], l_XPQuery, level = level + 1);
                    else

                        return lNodeList_XP[0];
                else

                    return CreateHiearchy(lCurNode, l_XPQuery, level);
            }

            /// <summary>
            /// Sets every attribute in the dictionary, so a created node gets all of its template
            /// attributes, not only the key attributes used in its step filter.
            /// </summary>
            internal static void CreateAttributes(XmlNode l_newNode, Dictionary<string, string> list)
            {
                foreach (string key in list.Keys)
                    l_newNode.Attributes.SetNamedItem(l_newNode.OwnerDocument.CreateAttribute(key)).InnerText = list[key];
            }

            /// <summary>
            /// Creates the element for this level and, recursively, for every deeper level, with
            /// the same NodePos used at each level. NodePos 1 prepends the element. A larger
            /// NodePos n inserts it after the (n-1)th element child, counting elements only, and
            /// appends it when the parent has fewer element children. Example: NodePos 3 with
            /// element children a, b and c puts the new node between b and c.
            /// </summary>
            internal static XmlNode CreateHiearchy(XmlNode lParentNode, LocationSteps l_XPQuery, int level)
            {
                XmlNode lchildnodeNew = null;

                if (l_XPQuery.NodePos == 1)

                    lchildnodeNew = lParentNode.PrependChild(lParentNode.OwnerDocument.CreateElement(l_XPQuery.ElementsSteps[level]));
                else
                {
                    // if not a the first element we have to add after the first
                    int lActNodePos = 1;
                    XmlNode lnewprevNOde = null;
                    foreach (XmlNode lchildnodeold in lParentNode.ChildNodes)
                    {
                        if (lchildnodeold.NodeType == XmlNodeType.Element)
                        {
                            if (lActNodePos == l_XPQuery.NodePos - 1)
                            {
                                lnewprevNOde = lchildnodeold;
                                break;
                            }
                            lActNodePos++;
                        }
                    }

                    if (lnewprevNOde != null)
                        lchildnodeNew = lParentNode.InsertAfter(lParentNode.OwnerDocument.CreateElement(l_XPQuery.ElementsSteps[level]), lnewprevNOde);

                    else // there is no prev node so append
                        lchildnodeNew = lParentNode.AppendChild(lParentNode.OwnerDocument.CreateElement(l_XPQuery.ElementsSteps[level]));
                } // if not 1st

                // set attributes
                CreateAttributes(lchildnodeNew, l_XPQuery.AttributesListSteps[level]);

                // search and create furtherly
                if (level < l_XPQuery.LocationStepsElements.Count - 1)

                    return CreateHiearchy(lchildnodeNew, l_XPQuery, level = level + 1);

                return lchildnodeNew;
            }

            /// <summary>
            /// Maps each attribute name to its value; XML does not allow duplicate attribute names
            /// on one element, so Add never meets a repeated key.
            /// </summary>
            internal static Dictionary<string, string> makeAttributesList(XmlNode p_node)
            {
                var ldicAttributes = new Dictionary<string, string>();
                
                foreach (XmlAttribute attr in p_node.Attributes)

                    ldicAttributes.Add(attr.Name, attr.Value);
                
                return ldicAttributes;
            }

            /// <summary>
            /// Recurses up to the document first, so steps are added from the root down, and the
            /// document itself adds nothing. Each level adds one entry to each of the three lists,
            /// so the lists stay equal in length and index by level.
            /// </summary>
            internal static void CreateXPathQuery(XmlNode p_node, LocationSteps pLocationSteps)
            {
                // if is the document
                if (p_node is XmlDocument)

                    return;
                
                CreateXPathQuery(p_node.ParentNode, pLocationSteps);

                pLocationSteps.LocationStepsElements.Add((p_node.Name + MakeAttributesFilter(p_node)));

                pLocationSteps.AttributesListSteps.Add(makeAttributesList(p_node));

                pLocationSteps.ElementsSteps.Add(p_node.Name);
            }

            internal static string MakeAttributesFilter(XmlNode pnode)
            {
                // I have no attribute: no filter
                if (pnode.Attributes.Count == 0)
                    return "";

                string ltmp = "[";
                string lsep = "";
                string lRet = "";

                foreach (XmlAttribute lAttr in pnode.Attributes)
                {
                    switch (lAttr.Name)
                    {
                        // provide key attributes
                        case "name" :

                        case "subtype" :

                            lRet = lRet + lsep + "@" + lAttr.Name + "='" + lAttr.Value + "'";
                            lsep = " and ";
                            break;

                        default :
                            break;
                    }
                }

                // only if needed the closed par
                if (!string.IsNullOrEmpty(lRet))
                    lRet = ltmp + lRet + "]";
                
                return lRet;
            }

            /// <summary>
            /// An assemblyqualifiedclassname attribute takes precedence: it is returned alone, with
            /// the other two outputs left null. Otherwise classname and assemblypath are read
            /// through XMLUtils.GetNodeSafe and the qualified name stays null.
            /// </summary>
            internal static void ExtractClassInfo(XmlNode l_node, out string l_AssemblyQualifiedClassname, out string l_AssemblyPath, out string l_className)
            {
                l_AssemblyQualifiedClassname = null;
                l_AssemblyPath = null;
                l_className = null;
                
                // check if assW qualified class name is an attribute
                XmlNode lii = l_node.SelectSingleNode("@assemblyqualifiedclassname");

                if (lii != null)
                {
                    l_AssemblyQualifiedClassname = lii.InnerText;
                    return;
                }

                l_className = XMLUtils.GetNodeSafe(l_node, "@classname").InnerText;
                l_AssemblyPath = XMLUtils.GetNodeSafe(l_node, "@assemblypath").InnerText;
            } // extractclassInto
        }

        #endregion // UTILS
    }
}
