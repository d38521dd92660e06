using System;
using System.Collections.Generic;
using VALLAREX.Cosmo.Interop.Plugins.DataBankManagers;
using VALLAREX.Cosmo.Interop.Plugins.DataManager;
using VALLAREX.Cosmo.Interop.Plugins.ExtendedInfo;
using VALLAREX.Cosmo.Interop.Plugins.Menues;
using VALLAREX.Cosmo.Interop.Plugins.Operations;
using VALLAREX.Cosmo.Interop.Plugins.UIPlugins;
using VALLAREX.Cosmo.Interop.Plugins.DataManagers;
using VALLAREX.Cosmo.Interop.Plugins.Specific.GALLEVEX;
using VALLAREX.Cosmo.Interop.Plugins.Specific.Applications;
using VALLAREX.Cosmo.Interop.Plugins.StudioEvents;
using VALLAREX.Cosmo.Interop.Plugins.AppicationEvents;
using VALLAREX.Cosmo.Interop.Plugins.License;
using VALLAREX.Cosmo.Interop.Plugins.PractiTemplatesProvider;
using VALLAREX.Cosmo.Interop.Plugins.DSEvents;

namespace VALLAREX.Cosmo.Interop.Plugins.Manifest
{
    /// <summary>
    /// Decides where a menu extender runs and where its data comes from.
    /// </summary>
    public enum MenuExtenderType
    {
        /// <summary>
        /// The kind of Exenders that have to be clienteside and needs to use client DataLayer
        /// </summary>
        Client,
        /// <summary>
        /// they are serverside but are not static, they are dynamic and and so can provide data dynamically
        /// </summary>
        Server,
        /// <summary>
        /// they are the Extenders whose xml is stored in the IDatabase as filestream, so their are statics, so that their data does not need to be provided by the
        /// invoced method of the Implementor but instead is written in the codebase and so placed in IDATABASE
        /// </summary>
        ToBeStoredInDataBase
    }

    public enum LayerType
    {
        Client,
        Server
    }

    /// <summary>
    /// Main entry point for finding plugins. Methods come in pairs: a list over all matching
    /// plugins, and a single plugin looked up by name.
    /// </summary>
    public interface IPluginInstancesProvider
    {

        /// <summary>
        /// Reloads the manifest, so plugin instances obtained earlier may no longer match the new
        /// configuration.
        /// </summary>
        void ReloadConfiguration(); 

        IDataBanksInvoker GetDataBankInvoker(string pluginName);
        IWKStudioPreferencesAndCapabilities GetStudioPreferencesAndCapabilities();
        IWKGlobalPreferencesAndCapabilities GetGlobalPreferencesAndCapabilities();
        IDataBanksURLProvider GetDataBanksURLProvider(string pluginName);

        // EXTENDED INFO
        IList<IExtendedInfoManager> GetExtendedInfoManagers(string extendedInfoType);
        IExtendedInfoManager GetExtendedInfoManager(string extendedInfoType, string pluginName);

        //MENU EXTENDERS
        IList<IMenuExtender> GetMenuExtenders(MenuExtenderType menuExtenderType);
        IMenuExtender GetMenuExtender(MenuExtenderType menuExtenderType, string pluginName);

        //INIT DATA FILES
        IList<IInitDataFileProvider> GetInitDataFileProviders();
        IInitDataFileProvider GetInitDataFileProvider(string pluginName);

        //OPERATIONS EXECUTORS
        IWKOperationExecutor GetOperationExecutor(IWKOperation IWKOperation);
        /// <summary>
        /// Check this before GetOperationExecutor.
        /// </summary>
        bool HasOperationExecutor(IWKOperation IWKOperation);
        //OPERATIONS PROVIDERS
        IList<IOperationProvider> GetOperationProviders();
        IOperationProvider GetOperationProvider(string pluginName);

        // Generic UI Extended Info Manager
        IList<IWKUIPlugInExtension> GetUIExtensionPlugins(string extendedInfoType);
        IWKUIPlugInExtension GetUIExtensionPlugin(string extendedInfoType, string pluginName);

        // CUSTOMER INFO
        IWKCustomerInfo GetCustomerInfoDataManager();

        // IPS - group management
        string ManifestIntegrationName { get; }
        /// <summary>
        /// Returns settings read from the legacy configuration, by key.
        /// </summary>
        string GetLegacyInfo(string key);
        string GetManifestLocation(); 
        /// <summary>
        /// Returns an untyped plugin instance, which callers cast to the interface they expect.
        /// </summary>
        object GetSpecificPlugin(string pluginName);

        // WKStudio events subscribers.
        IList<IWKStudioEventsSubscriber> GetWKStudioEventsSubscribers(LayerType layerType);
        IWKStudioEventsSubscriber GetWKStudioEventsSubscriber(LayerType layerType, string pluginName);

        // WKUser events subscribers.
        IList<IWKUserEventsSubscriber> GetWKUserEventsSubscribers(LayerType layerType);
        IWKUserEventsSubscriber GetWKUserEventsSubscriber(LayerType layerType, string pluginName);

        /// <summary>
        /// Meant as an AppDomain.AssemblyResolve handler for plugin assemblies.
        /// </summary>
        System.Reflection.Assembly PlugInTypesAssemblyResolve(object sender, ResolveEventArgs args);

        // WKApplication events subscribers.
        IList<IWKApplicationEventsSubscriber> GetWKApplicationEventsSubscribers(LayerType layerType);
        IWKApplicationEventsSubscriber GetWKApplicationEventsSubscriber(LayerType layerType, string pluginName);

        //Licence Manager Interface.
        ILicenseManager GetLicenseManager();

        /// <summary>
        /// Returns the provider of practice template info.
        /// </summary>
        IPracticeTemplatesInfoProvider GetPracticeTemplatesInfoProviderProvider();

        // Data subscribers
        IList<IDSEventSubscriber> GetDSEventsSubscribers(LayerType layerType);
      
    }
}
