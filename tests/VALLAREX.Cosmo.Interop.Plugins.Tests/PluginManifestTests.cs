using System;
using System.Data;
using System.IO;
using System.Xml;
using Microsoft.Win32;
using VALLAREX.Cosmo.Interop.Plugins;
using VALLAREX.Cosmo.Interop.Plugins.Manifest;
using VALLAREX.Cosmo.Interop.Plugins.Menues;
using VALLAREX.Cosmo.Interop.Plugins.Operations;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VALLAREX.Cosmo.Interop.Plugins.Tests
{
    /// <summary>
    /// Executor the manifests of these tests name; it keeps its configuration so a test can see
    /// which manifest entry created it.
    /// </summary>
    public class TaggedExecutor : IWKOperationExecutor, IConfigurablePlugin
    {
        public string Tag;
        public void Configure(XmlNode pConfigurationNode) { Tag = pConfigurationNode.SelectSingleNode("tag/@value").Value; }
        public object Execute(IWKOperation Operation, IWKSessionInfo sessionInfo) { return Tag; }
    }

    public class PluginManifestTests : IDisposable
    {
        const string VendorKey = @"Software\Example Vendor\SuiteExtensions";
        readonly string m_Dir = Path.Combine(Path.GetTempPath(), "plugintests" + Guid.NewGuid().ToString("N"));
        // Each test its own configuration name: providers live as long as the process.
        readonly string m_Conf = "_t" + Guid.NewGuid().ToString("N");

        static PluginManifestTests()
        {
            // The machine registry of Mono in a folder of the tests' own (read at the first access).
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), "pluginregistry" + Guid.NewGuid().ToString("N")));
        }

        public PluginManifestTests() { Directory.CreateDirectory(m_Dir); }

        public void Dispose() { try { Directory.Delete(m_Dir, true); } catch { } }

        string Write(string pRelPath, string pText)
        {
            string l_path = Path.Combine(m_Dir, pRelPath);
            Directory.CreateDirectory(Path.GetDirectoryName(l_path));
            File.WriteAllText(l_path, pText);
            return l_path;
        }

        object Registered()
        {
            using (RegistryKey k = Registry.LocalMachine.OpenSubKey(VendorKey))
                return k == null ? null : k.GetValue("PlugInManifestPath" + m_Conf);
        }

        [Fact]
        public void InstallUpdatePatchAndRemovePlugins()
        {
            Write(@"v1/plugin.dll", "v1");
            Write(@"v1/manifest.xml",
                @"<PluginManifest integrationname='TESTINT'>
                    <legacyinfo productname='Prodotto' producttrademark='Marchio'/>
                    <DataBanksInvokers><DataBanksInvoker name='db' assemblyqualifiedclassname='A, B'/></DataBanksInvokers>
                    <MenuExtenders><Client>
                      <MenuExtender name='ext' assemblypath='C:\BPSTUDIOPLUGIN\plugin.dll' classname='X'>
                        <configuration><filepath value='a.xml' keep='1'/><other value='o'/></configuration>
                      </MenuExtender>
                    </Client></MenuExtenders>
                  </PluginManifest>");
            string l_target = Path.Combine(m_Dir, "installed");
            var l_installer = new ManifestInstallAndUpdate(m_Conf);

            l_installer.DeployAndInstallDeploiedPlugins("TESTINT", Path.Combine(m_Dir, "v1"), l_target);

            string l_actual = Path.Combine(l_target, ManifestInstallAndUpdate.C_FINALMANIFEST);
            Assert.Equal(l_actual, Registered());
            Assert.Equal("v1", File.ReadAllText(Path.Combine(l_target, "plugin.dll")));
            var l_doc = new XmlDocument();
            l_doc.Load(l_actual);
            // The placeholder folder becomes the folder of the template (the install folder).
            Assert.Equal(l_target + @"\plugin.dll", l_doc.SelectSingleNode("//MenuExtender[@name='ext']/@assemblypath").Value);
            Assert.Equal("TESTINT", PluginInstancesProvider.ConfiguredProvider(m_Conf).ManifestIntegrationName);

            // Update: files overlaid, manifest merged by keys, attributes and configuration children.
            Write(@"v2/new.dll", "v2");
            Write(@"v2/manifest.xml",
                @"<PluginManifest integrationname='TESTINT'>
                    <legacyinfo productname='Prodotto 2'/>
                    <MenuExtenders><Client>
                      <MenuExtender name='ext'><configuration><filepath value='b.xml'/></configuration></MenuExtender>
                      <MenuExtender name='ext2' assemblypath='C:\BPSTUDIOPLUGIN\new.dll' classname='Y'/>
                    </Client></MenuExtenders>
                    <nodesToRemove><nodeToRemove xpath='/PluginManifest/DataBanksInvokers'/></nodesToRemove>
                  </PluginManifest>");
            l_installer.DeployAndUpdatePluginsInstallation(Path.Combine(m_Dir, "v2"));

            Assert.Equal("v1", File.ReadAllText(Path.Combine(l_target, "plugin.dll")));
            Assert.Equal("v2", File.ReadAllText(Path.Combine(l_target, "new.dll")));
            l_doc.Load(l_actual);
            Assert.Equal("Prodotto 2", l_doc.SelectSingleNode("/PluginManifest/legacyinfo/@productname").Value);
            Assert.Equal("Marchio", l_doc.SelectSingleNode("/PluginManifest/legacyinfo/@producttrademark").Value);
            XmlNode l_ext = l_doc.SelectSingleNode("//MenuExtender[@name='ext']");
            Assert.Equal("X", l_ext.Attributes["classname"].Value);
            Assert.Equal("b.xml", l_ext.SelectSingleNode("configuration/filepath/@value").Value);
            Assert.Null(l_ext.SelectSingleNode("configuration/filepath/@keep"));
            Assert.NotNull(l_ext.SelectSingleNode("configuration/other"));
            Assert.Equal(l_target + @"\new.dll", l_doc.SelectSingleNode("//MenuExtender[@name='ext2']/@assemblypath").Value);
            Assert.Null(l_doc.SelectSingleNode("/PluginManifest/DataBanksInvokers"));

            // A manifest of another integration is not merged.
            File.WriteAllText(Path.Combine(l_target, ManifestInstallAndUpdate.C_TEMPLATEMANIFEST), "<PluginManifest integrationname='OTHER'/>");
            Assert.ThrowsAny<Exception>(() => l_installer.UpdatePluginsInstallation());

            // One node's configuration patched in place.
            l_installer.UpdatePluginConfigurationSection("/PluginManifest/MenuExtenders/Client/MenuExtender[@name='ext2']",
                "<configuration><filepath value='c.xml'/></configuration>");
            l_doc.Load(l_actual);
            Assert.Equal("c.xml", l_doc.SelectSingleNode("//MenuExtender[@name='ext2']/configuration/filepath/@value").Value);

            l_installer.RemoveRegisteredPluginManifest();
            Assert.False(Directory.Exists(l_target));
            Assert.Null(Registered());
            Assert.Equal("", PluginInstancesProvider.ConfiguredProvider(m_Conf).ManifestIntegrationName);
        }

        [Fact]
        public void ProviderCreatesAndConfiguresTheRegisteredPlugins()
        {
            string l_pluginDir = Path.Combine(m_Dir, "plugin");
            // The plugin folder holds its own copy of the built-in assembly, loaded by path.
            string l_asm = typeof(IConfigurablePlugin).Assembly.Location;
            Directory.CreateDirectory(l_pluginDir);
            File.Copy(l_asm, Path.Combine(l_pluginDir, Path.GetFileName(l_asm)));
            Write(@"plugin/templates/a.xml", "<a/>");
            Write(@"plugin/templates/b.xml", "<b/>");
            Write(@"plugin/templates/c.txt", "c");
            Write(@"plugin/menu.xml",
                "<menuds><pane><id>1</id><nome>plugin</nome></pane><operation><id>1</id><nome>opplugin</nome></operation></menuds>");
            string l_executor = typeof(TaggedExecutor).AssemblyQualifiedName;
            string l_manifest = Write(@"plugin/actual_manifest.xml",
                @"<PluginManifest integrationname='TESTINT'>
                    <MenuExtenders><Client>
                      <MenuExtender name='menu' assemblyqualifiedclassname='VALLAREX.Cosmo.Interop.Plugins.BuiltIn.BasicMenuExtenderFromDatasetFile, VALLAREX.Cosmo.Interop.Plugins'>
                        <configuration><filepath value='%PluginInstallDir%\menu.xml'/></configuration>
                      </MenuExtender>
                    </Client></MenuExtenders>
                    <PracticeTemplatesInfoProvider assemblypath='%plugininstalldir%\" + Path.GetFileName(l_asm) + @"' classname='VALLAREX.Cosmo.Interop.Plugins.BuiltIn.PracticeTemplatesInfoProvider'>
                      <configuration><studiofilesdirectory value='%PluginInstallDir%\templates'/></configuration>
                    </PracticeTemplatesInfoProvider>
                    <OperationExecutors><Operation type='Exe'>
                      <Executor subtype='mod' assemblyqualifiedclassname='" + l_executor + @"'><configuration><tag value='noname'/></configuration></Executor>
                      <Executor subtype='mod' name='*' assemblyqualifiedclassname='" + l_executor + @"'><configuration><tag value='star'/></configuration></Executor>
                      <Executor subtype='mod' name='run' assemblyqualifiedclassname='" + l_executor + @"'><configuration><tag value='exact'/></configuration></Executor>
                      <Executor subtype='only' assemblyqualifiedclassname='" + l_executor + @"'><configuration><tag value='subtype'/></configuration></Executor>
                    </Operation></OperationExecutors>
                  </PluginManifest>");
            IPluginInstancesProvider l_provider = PluginInstancesProvider.ConfiguredProvider(m_Conf);
            Assert.Equal("", l_provider.ManifestIntegrationName);
            new ManifestInstallAndUpdate(m_Conf).RegisterPluginsOnRegistry(l_manifest);

            // The menu extender merges its file into the host menu, with the ids moved past the host's.
            var l_menu = new DataSet("menuds");
            DataTable l_pane = l_menu.Tables.Add("pane");
            l_pane.Columns.Add("id", typeof(int));
            l_pane.Columns.Add("nome");
            l_pane.PrimaryKey = new[] { l_pane.Columns["id"] };
            DataTable l_ope = l_menu.Tables.Add("operation");
            l_ope.Columns.Add("id", typeof(int));
            l_ope.Columns.Add("nome");
            l_ope.PrimaryKey = new[] { l_ope.Columns["id"] };
            l_pane.Rows.Add(1, "host");
            l_ope.Rows.Add(1, "ophost");
            IMenuExtender l_extender = Assert.Single(l_provider.GetMenuExtenders(MenuExtenderType.Client));
            l_extender.Append(l_menu, new WKSessionInfoBase());
            Assert.Equal("plugin", l_pane.Rows.Find(2)["nome"]);
            Assert.Equal("opplugin", l_ope.Rows.Find(2)["nome"]);

            // The templates provider, created from its assembly path, lists the folder's xml files.
            string[] l_templates = Array.ConvertAll(l_provider.GetPracticeTemplatesInfoProviderProvider().GetPracticeTemplatesInfo().StudioXmlPaths, Path.GetFileName);
            Array.Sort(l_templates, StringComparer.Ordinal);
            Assert.Equal(new[] { "a.xml", "b.xml" }, l_templates);

            // Executors: exact name, then name '*', then no name; nothing for another type.
            Assert.Equal("exact", Tag(l_provider, WKOperationType.Exe, "mod", "run"));
            Assert.Equal("star", Tag(l_provider, WKOperationType.Exe, "mod", "other"));
            Assert.Equal("subtype", Tag(l_provider, WKOperationType.Exe, "only", "x"));
            Assert.Null(l_provider.GetOperationExecutor(new WKOperation(WKOperationType.Web, "mod", "run", null)));

            // The manifest is read again when it changes on disk.
            File.WriteAllText(l_manifest, "<PluginManifest integrationname='CHANGED'/>");
            File.SetLastWriteTime(l_manifest, DateTime.Now.AddMinutes(1));
            Assert.Equal("CHANGED", l_provider.ManifestIntegrationName);
            Assert.Empty(l_provider.GetMenuExtenders(MenuExtenderType.Client));
        }

        [Fact]
        public void AManifestReadWhileHalfWrittenIsReadAgainWhenComplete()
        {
            string l_manifest = Write(@"plugin/actual_manifest.xml", "<PluginManifest integrationname='TESTINT'/>");
            IPluginInstancesProvider l_provider = PluginInstancesProvider.ConfiguredProvider(m_Conf);
            new ManifestInstallAndUpdate(m_Conf).RegisterPluginsOnRegistry(l_manifest);
            Assert.Equal("TESTINT", l_provider.ManifestIntegrationName);

            // The manifest is read while it is being rewritten; the writer ends within the same tick of the file time.
            DateTime l_time = DateTime.Now.AddMinutes(1);
            File.WriteAllText(l_manifest, "<PluginManifest integrationname='CHAN");
            File.SetLastWriteTime(l_manifest, l_time);
            Assert.ThrowsAny<XmlException>(() => l_provider.ManifestIntegrationName);
            File.WriteAllText(l_manifest, "<PluginManifest integrationname='CHANGED'/>");
            File.SetLastWriteTime(l_manifest, l_time);
            Assert.Equal("CHANGED", l_provider.ManifestIntegrationName);
        }

        static string Tag(IPluginInstancesProvider pProvider, WKOperationType pType, string pSubType, string pName)
        {
            return ((TaggedExecutor)pProvider.GetOperationExecutor(new WKOperation(pType, pSubType, pName, null))).Tag;
        }
    }
}
