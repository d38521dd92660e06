using System;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Channels;

namespace VALLAREX.Utils.WCF
{
    /// <summary>
    /// Attributo utilizzato per identifcare i servizi WCF che utilizzano
    /// la classe <see>SmartContext</see>
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ServerSmartContextInjectorAttribute : Attribute, IServiceBehavior
    {
        #region IServiceBehavior Members

        /// <summary>
        /// Metodo richiamato prima dell'esecuzione del metodo interessato
        /// gestisce la verifica dei parametri mittente 
        /// </summary>
        /// <param name="serviceDescription"></param>
        /// <param name="serviceHostBase"></param>
        /// <param name="endpoints"></param>
        /// <param name="bindingParameters"></param>
        public void AddBindingParameters(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase, System.Collections.ObjectModel.Collection<ServiceEndpoint> endpoints, BindingParameterCollection bindingParameters)
        {
            // No binding parameters are added.
            foreach (ServiceEndpoint l_endpoint in endpoints)
                UseNetDataContractSerializerAttribute.ApplyIfDeclared(l_endpoint.Contract);
            return;
        }

        /// <summary>
        /// Metodo di verifica dell'attributo
        /// </summary>
        /// <param name="serviceDescription"></param>
        /// <param name="serviceHostBase"></param>
        public void ApplyDispatchBehavior(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
            // Runs when the host opens. Every endpoint of every ChannelDispatcher gets a
            // SmartContextServerInjector, and each ChannelDispatcher gets one WCFExceptionHandler.
            for (int l_item = 0; l_item < serviceHostBase.ChannelDispatchers.Count; l_item++)
            {
                // Dispatchers that are not ChannelDispatcher instances are skipped and receive
                // neither the inspector nor the error handler.
                ChannelDispatcher l_channelDispatcher = serviceHostBase.ChannelDispatchers[l_item] as ChannelDispatcher;

                if (l_channelDispatcher != null)
                {
                    foreach (EndpointDispatcher l_endpointDispatcher in l_channelDispatcher.Endpoints)
                    {
                        // A separate inspector instance per endpoint, shared by all calls arriving
                        // through that endpoint.
                        SmartContextServerInjector l_inspector = new SmartContextServerInjector();
                        l_endpointDispatcher.DispatchRuntime.MessageInspectors.Add(l_inspector);
                    }
                    l_channelDispatcher.ErrorHandlers.Add(new WCFExceptionHandler());
                }
            }
        }

        /// <summary>
        /// Metodo di verifica dell'attributo
        /// </summary>
        /// <param name="serviceDescription"></param>
        /// <param name="serviceHostBase"></param>
        public void Validate(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
            // No validation is performed.
            return;
        }

        #endregion
    }
}
