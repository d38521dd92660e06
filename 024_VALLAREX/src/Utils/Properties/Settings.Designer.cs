using System.Configuration;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.CodeDom.Compiler;

namespace VALLAREX.Utils.Properties
{
    [GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    [CompilerGenerated]
    [DebuggerNonUserCode]
    internal sealed partial class Settings : System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)SettingsBase.Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }


        [ApplicationScopedSetting, DebuggerNonUserCode(), SpecialSetting(SpecialSetting.WebServiceUrl),
        DefaultSettingValue("http://saas-broker.example/DSSaasBroker/DSConfigBrowser.asmx")]
        public string vallarex_utils_DSConfBrowser_DSConfigBrowser
        {
            get { return ((string)(this["vallarex_utils_DSConfBrowser_DSConfigBrowser"])); }
        }
        
        
        [ApplicationScopedSetting, DebuggerNonUserCode(), SpecialSetting(SpecialSetting.WebServiceUrl),
        DefaultSettingValue("http://saas-broker.example/DSSaasBroker/ConnectionInfoBroker.asmx")]
        public string vallarex_utils_DSSaasBroker_ConnectionInfoBroker
        {
            get { return ((string)(this["vallarex_utils_DSSaasBroker_ConnectionInfoBroker"])); }
        }
    }
}
