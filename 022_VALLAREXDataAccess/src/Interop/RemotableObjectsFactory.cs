/*
 * Creates manager objects by type name and defines the abstract contract they implement for .NET
 * Remoting. GetObject resolves the name with Type.GetType, which throws when the type is not
 * found, and instantiates it with its parameterless constructor. A type not deriving from
 * ManagerBaseRemotingInterop yields null rather than an error. pf_Init registers one TCP and one
 * HTTP channel, both on port 0 with binary formatters, guarded by a static flag so it runs at most
 * once per AppDomain.
 */
using System;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Remoting.Channels.Http;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Lifetime;
using System.Runtime.Remoting.Activation;
using System.Runtime.Remoting.Messaging;
using System.Collections;

using VALLAREX.DataAccess.Interop.SmartDataSet;

        namespace VALLAREX.DataAccess.Interop
{

       
        public class RemotableObjectsFactory
        {
            #region stuff

            /// <summary>
            /// Set in pf_Init's finally block, so later calls return early even after a
            /// registration failed.
            /// </summary>
            static bool m_initdone = false;

            static void pf_Init()
            {

                if (m_initdone)
                    return;

                //try to setup tcp channel...
                try
                {
                    // Port 0 lets the system choose a free port. A failure here is only written to
                    // the console, and the HTTP setup below still runs.
                    Hashtable properties = new System.Collections.Hashtable();
                    properties["port"] = 0;  

                    // Binary formatting is used for both outgoing calls (client provider) and
                    // incoming ones (server provider).
                    BinaryServerFormatterSinkProvider serverProvider = new BinaryServerFormatterSinkProvider();
                    BinaryClientFormatterSinkProvider clientProvider = new BinaryClientFormatterSinkProvider();

                    TcpChannel chnl = new TcpChannel(properties,clientProvider,serverProvider);
                    ChannelServices.RegisterChannel(chnl);
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                }


                //try to setup http channel...
                try
                {
                    // The inner catch reports HTTP failures to the console, while the outer
                    // finally makes sure m_initdone is set whatever happens.
                    try
                    {
                        Hashtable prop = new System.Collections.Hashtable();
                        prop["port"] = 0; // 0 = random free port

                        BinaryServerFormatterSinkProvider servprov = new BinaryServerFormatterSinkProvider();
                        BinaryClientFormatterSinkProvider cliprov = new BinaryClientFormatterSinkProvider();

                        HttpChannel httpChannel = new HttpChannel(prop, cliprov, servprov);
                        ChannelServices.RegisterChannel(httpChannel);
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e.Message);
                    }
                }
                finally
                {
                    m_initdone = true;
                }
            }

            #endregion

            /// <summary>
            /// gets an instance of this.p_TypeName.
            /// </summary>
            /// <param name="p_TypeName">full qualified name of the object you need.</param>
            public static ManagerBaseRemotingInterop GetObject(string p_TypeName)
            {
                return GetObject(Type.GetType(p_TypeName, true));
            }
            /// <summary>
            /// as returns null when the created object is of another type, so callers must check
            /// the result. An abstract type or one without a parameterless constructor throws
            /// instead.
            /// </summary>
            private static ManagerBaseRemotingInterop GetObject(Type p_objectype)
            {
                return Activator.CreateInstance(p_objectype) as ManagerBaseRemotingInterop;
            }
    }

        /// <summary>
        /// MarshalByRefObject lets implementations be used across AppDomains by reference. SmartDS
        /// is passed by ref to Retrieve and Persist, so an implementation may replace the caller's
        /// instance. The filter and order arguments are keyed by table name, the form ManagerUtil
        /// checks against the data set.
        /// </summary>
        public abstract class ManagerBaseRemotingInterop : MarshalByRefObject
        {
            public abstract void Retrieve(ref SmartDS p_SmartDS, SmartWhereHashTable p_query, SmartOrderByHashTable p_order);
            public abstract void Retrieve(ref SmartDS p_SmartDS);
            public abstract SmartDS CreateNew();
            public abstract void Persist(ref SmartDS p_ds);
        }      
}
