/*
 * Reads client remoting settings (server, port, channel kind, secured flag, endpoint names, mk
 * port) from the product configuration and, for a TCP or HTTP channel kind, builds and registers
 * one .NET Remoting channel with a chain of client sink providers. The Invoke overloads pass a
 * type, its connection parameters and an optional callback to
 * ChannelCache.SmartCreateChannelWithSmartProxy, and the disconnect methods also delegate to
 * ChannelCache. The Server and Port properties read and write ChannelCache fields, and their
 * setters clear cached ConnectionParameters. MethodInvoke and the MethodInvoke2 overloads are
 * reflection helpers: each resolves a type, creates an instance unless the method is static, looks
 * the method up and calls it. All state is static, and the static constructor runs before the
 * first use of any static field, property or method of the class.
 */
using System;
using System.Reflection;
using System.Collections;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Remoting;
using System.Windows.Forms;
using System.Diagnostics;
using System.Runtime.Remoting.Channels.Http;
using System.ServiceModel;
using System.ServiceModel.Description;

using VALLAREX.Configuration;
using VALLAREX.Cosmo.Interop;
using VALLAREX.Cosmo.Interop.Plugins.Operations;
using VALLAREX.Cosmo.Interop.Plugins.Menues;
using VALLAREX.Cosmo.Interop.Plugins.Manifest;
using VALLAREX.Cosmo.Runtime;
using VALLAREX.Utils;
using VALLAREX.Utils.Trace;
using VALLAREX.Utils.Remoting.Encryption;
using VALLAREX.Utils.Remoting;
using System.Security.Authentication.ExtendedProtection;

namespace VALLAREX.Cosmo.Runtime
{
	/// <summary>
	/// Wrapper for dynamically called objects
	/// </summary>
	public class DynaCaller
	{
		/// <summary>
		/// Name for the remote server key
		/// </summary>
		public const string C_HOSTKEY = "wcfhost";

		/// <summary>
		/// Name of the port parameter
		/// </summary>
		public const string C_PORTKEY = "wcfport";

		/// <summary>
		/// Name of the customer code parameter
		/// </summary>
		public const string C_CUSTOMERCODE = "customercode";

		/// <summary>
		/// IP address or qualified domain name of the cosmo server
		/// </summary>
		public static string ms_server;

		/// <summary>
		/// Port where server is waiting
		/// </summary>
		private static string ms_channelPort;

		private static string ms_protocol;

		/// <summary>
		/// This and the following endpoint fields are filled from keys endpoint01 to endpoint14 and
		/// endpointmk, each with its upper-case key name as the fallback value passed, for example
		/// ENDPOINT05 for endPointProcess; note that endpoint03 feeds endPointPrivacy and
		/// endpoint04 feeds endPointWeb.
		/// </summary>
		private static string endpointUser;

		private static string endPointClient;

		private static string endPointWeb;

		private static string endPointPrivacy;

		private static string endPointProcess;

		private static string endPointStorm;

		private static string endPointPostgreSQL;

		private static string endPointLicense;

		private static string endPointEvents;

		private static string endPointStudio;

		private static string endPointAnagra;

		private static string endPointSystem;

		private static string endPointVALLAREXStream1;

		private static string endPointDebugInterface;

		/// <summary>
		/// Compared upper-cased, so "tcp" and "Tcp" both select the TCP branch; a value other than
		/// TCP or HTTP registers no remoting channel at all.
		/// </summary>
		private static string ms_channelType;

		/// <summary>
		/// Determine if the channel is secured
		/// </summary>
		private static string ms_rSecured;

		/// <summary>
		/// Assigned only in the TCP branch of the static constructor and stays null otherwise.
		/// </summary>
		private static TcpChannel tcpChan = null;

		/// <summary>
		/// Assigned only in the HTTP branch of the static constructor and stays null otherwise.
		/// </summary>
		private static HttpChannel httpChan = null;

		/// <summary>
		/// Read from the "mkport" key with "9998" as the fallback; internal, so other classes of
		/// the assembly can read it.
		/// </summary>
		internal static string mkport;

		private static string endPointMK;

		/// <summary>
		/// Read-only here; this class never assigns the customer code.
		/// </summary>
		public static string CustomerCode
		{
			get	{ return ChannelCache.ms_wcfcustomercode; }
		}

		public static string Server
		{
			get { return ChannelCache.ms_wcfserver; }
			// Clears both cached ConnectionParameters fields, the normal one and the MK one, so
			// neither is reused with the old server; the Port setter clears only the first.
			set { ChannelCache.ms_wcfserver = value; ConnectionParameters.ms_ConnectionParametersFromConfig = ConnectionParameters.ms_ConnectionParametersFromConfigMK = null; }
		}

		public static string Port
		{
			get { return ChannelCache.ms_wcfPort; }
			set { ChannelCache.ms_wcfPort = value; ConnectionParameters.ms_ConnectionParametersFromConfig = null; }
		}

		public static string Protocol
		{
			// Always returns "net.tcp", independently of the remoting channel kind chosen in the
			// static constructor.
			get { return (@"net.tcp"); }
		}

		public static string BaseAddress
		{
			get { return ChannelCache.ms_wcfbaseaddress; }
		}

		static DynaCaller()
		{
			ms_protocol = string.Empty;

			using (TraceContext tcx = new TraceContext())
			{
				// Every parameter here comes from the "Client" / "Remoting" section of the product
				// configuration; the fifth argument is the fallback value and the ref field
				// receives the result.
				VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig,
					"Client", "Remoting", C_HOSTKEY, "localhost", VALLAREXConfigStorage.PARAMETER_TYPE.STRING, ref ms_server);

				VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig,
					"Client", "Remoting", C_PORTKEY, "9999", VALLAREXConfigStorage.PARAMETER_TYPE.STRING, ref ms_channelPort);

				VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig,
					"Client", "Remoting", "channel", "tcp", VALLAREXConfigStorage.PARAMETER_TYPE.STRING, ref ms_channelType);

				VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig,
					"Client", "Remoting", "rsecured", "FALSE", VALLAREXConfigStorage.PARAMETER_TYPE.STRING, ref ms_rSecured);

				VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig,
					"Client", "Remoting", "endpoint01", "ENDPOINT01", VALLAREXConfigStorage.PARAMETER_TYPE.STRING, ref endpointUser);

				VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig,
					"Client", "Remoting", "endpoint02", "ENDPOINT02", VALLAREXConfigStorage.PARAMETER_TYPE.STRING, ref endPointClient);

				VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig,
					"Client", "Remoting", "endpoint03", "ENDPOINT03", VALLAREXConfigStorage.PARAMETER_TYPE.STRING, ref endPointPrivacy);

				VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig,
					"Client", "Remoting", "endpoint04", "ENDPOINT04", VALLAREXConfigStorage.PARAMETER_TYPE.STRING, ref endPointWeb);

				VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig,
					"Client", "Remoting", "endpoint05", "ENDPOINT05", VALLAREXConfigStorage.PARAMETER_TYPE.STRING, ref endPointProcess);

				VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig,
					"Client", "Remoting", "endpoint06", "ENDPOINT06", VALLAREXConfigStorage.PARAMETER_TYPE.STRING, ref endPointStorm);

				VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig,
					"Client", "Remoting", "endpoint07", "ENDPOINT07", VALLAREXConfigStorage.PARAMETER_TYPE.STRING, ref endPointPostgreSQL);

				VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig,
					"Client", "Remoting", "endpoint08", "ENDPOINT08", VALLAREXConfigStorage.PARAMETER_TYPE.STRING, ref endPointLicense);

				VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig,
					"Client", "Remoting", "endpoint09", "ENDPOINT09", VALLAREXConfigStorage.PARAMETER_TYPE.STRING, ref endPointEvents);

				VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig,
				"Client", "Remoting", "endpoint10", "ENDPOINT10", VALLAREXConfigStorage.PARAMETER_TYPE.STRING, ref endPointStudio);

				VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig,
				"Client", "Remoting", "endpoint11", "ENDPOINT11", VALLAREXConfigStorage.PARAMETER_TYPE.STRING, ref endPointSystem);
				VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig,
					"Client", "Remoting", "endpoint12", "ENDPOINT12", VALLAREXConfigStorage.PARAMETER_TYPE.STRING, ref endPointVALLAREXStream1);
				VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig,
					"Client", "Remoting", "endpoint13", "ENDPOINT13", VALLAREXConfigStorage.PARAMETER_TYPE.STRING, ref endPointDebugInterface);
				VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig,
					"Client", "Remoting", "endpoint14", "ENDPOINT14", VALLAREXConfigStorage.PARAMETER_TYPE.STRING, ref endPointAnagra);
				VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig,
				   "Client", "Remoting", "mkport", "9998", VALLAREXConfigStorage.PARAMETER_TYPE.STRING, ref mkport);
				VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig,
				   "Client", "Remoting", "endpointmk", "ENDPOINTMK", VALLAREXConfigStorage.PARAMETER_TYPE.STRING, ref endPointMK);

				// Upper-casing makes the match case-insensitive.
				switch (ms_channelType.ToUpper())
				{
					case "TCP":
						ms_protocol = @"tcp://";

						// clientProvider keeps the head of the sink chain while provider walks to
						// its tail, so each optional sink is appended after the previous one; with
						// rsecured TRUE and netperfrem FALSE the chain is ClientSinkProvider,
						// BinaryClientFormatterSinkProvider, SecureClientChannelSinkProvider.
						IClientChannelSinkProvider clientProvider = new VALLAREX.Utils.Remoting.ClientSinkProvider();
						IClientChannelSinkProvider provider = clientProvider;
						Hashtable prpts = new Hashtable();
						// Port 0 lets the channel pick a free local port instead of binding a
						// fixed one.
						prpts[@"port"] = 0;
						// Low filter level limits which types the binary formatter will
						// deserialize on this channel.
						prpts[@"typeFilterLevel"] = System.Runtime.Serialization.Formatters.TypeFilterLevel.Low;

						provider.Next = new BinaryClientFormatterSinkProvider();
						provider = provider.Next;


						// Only the exact text TRUE, in any case, adds the encryption sink; any
						// other value, including "1" or "yes", leaves it out.
						if (ms_rSecured.ToUpper() == "TRUE")
						{
							provider.Next = new VALLAREX.Utils.Remoting.Encryption.SecureClientChannelSinkProvider();
							provider = provider.Next;
						}

						string netPerfREM = null;
						// Unlike the other settings, this flag is read from the "SYSTEM"
						// configuration, section "Client" / "Settings", not from the product
						// configuration.
						VALLAREXConfigStorage.GetParameter("SYSTEM", "Client", "Settings", "netperfrem", "FALSE", VALLAREXConfigStorage.PARAMETER_TYPE.STRING, ref netPerfREM);

						if (netPerfREM.ToUpper() == "TRUE")
						{
							provider.Next = new VALLAREX.Utils.Remoting.ClientSinkProviderRaw();
							provider = provider.Next;
						}
						// The head of the chain is passed, not provider, because provider now
						// points at the tail.
						tcpChan = new TcpChannel(
							prpts,
							clientProvider,
							new BinaryServerFormatterSinkProvider()
						);

						// Registration happens once, inside the static constructor, so the channel
						// lives for the whole process.
						ChannelServices.RegisterChannel(tcpChan);

						break;
					case "HTTP":
						ms_protocol = @"http://";

						Hashtable httpprops = new Hashtable();
						httpprops[@"port"] = 0;
						httpprops[@"typeFilterLevel"] = System.Runtime.Serialization.Formatters.TypeFilterLevel.Low;

						// The HTTP chain is fixed at ClientSinkProvider followed by
						// BinaryClientFormatterSinkProvider; the rsecured and netperfrem flags
						// have no effect in this branch.
						IClientChannelSinkProvider httpclientProvider = new BinaryClientFormatterSinkProvider();
						var httpclientProviderSink = new ClientSinkProvider();
						httpclientProviderSink.Next = httpclientProvider;

						BinaryServerFormatterSinkProvider httpserverprovider = new BinaryServerFormatterSinkProvider();
						// The filter level is set both on the server formatter provider here and
						// in the channel properties above.
						httpserverprovider.TypeFilterLevel = System.Runtime.Serialization.Formatters.TypeFilterLevel.Low;

						httpChan = new HttpChannel(httpprops, httpclientProviderSink, httpserverprovider);
						ChannelServices.RegisterChannel(httpChan);
						break;
				}
			}
		}

		public static object Invoke(Type pType)
		{
			// Connection parameters are derived per requested type from configuration, and no
			// callback is supplied.
			return Invoke(pType, ConnectionParameters.FromConfig(pType), null);
		}

		public static object Invoke(Type pType, object pCallBack)
		{
			return Invoke(pType, ConnectionParameters.FromConfig(pType), pCallBack);
		}

		public static object Invoke(Type pType, ConnectionParameters pConnectionParameters, object pCallback)
		{
			return pfWCFInvoke(pType, pConnectionParameters, pCallback);

		}

		private static object pfWCFInvoke(Type pType, ConnectionParameters pConnectionParameters, object pCallBack)
		{
			// IEventServices always receives a callback object, so callers that pass null get a
			// NullEventServicesCallBack substituted before the channel is created.
			if (pType == typeof(IEventServices) && pCallBack == null)
			{
				pCallBack = new NullEventServicesCallBack();
			}

			return ChannelCache.SmartCreateChannelWithSmartProxy(pType, pConnectionParameters, pCallBack);
		}

		/// <summary>
		/// Performs registration if necessary
		/// </summary>
		/// <param name="pType">Type of the object to be registered</param>
		/// <param name="pEndPoint">End point address to be called</param>
		public static void RegisterType(Type pType, string pEndPoint)
		{
			// Scans the already registered activated client types by full type name and returns
			// early on a match, so repeated calls for the same type register it only once.
			foreach (ActivatedClientTypeEntry entry in RemotingConfiguration.GetRegisteredActivatedClientTypes())
			{ 				
				if(entry.TypeName == pType.ToString())
				{
					return;
				}
			}

			RemotingConfiguration.RegisterActivatedClientType(pType, pEndPoint);
		}

		/// <summary>
		/// Invokes method without executing a full registration inside remoting
		/// </summary>
		/// <param name="pAssemblyPath">Assembly full path</param>
		/// <param name="pClassType">Namespace and class name to be instanciated</param>
		/// <param name="pMethodName">Method to be executed</param>
		/// <param name="pParameterList">Parameter list to be passed by value</param>
		/// <returns>Varies</returns>
		public static object MethodInvoke(string pAssemblyPath, string pClassType, string pMethodName, object[] pParameterList)
		{
			// LoadFile takes an absolute path; if the class name is not found GetType returns null
			// and CreateInstance then throws, and the type needs a public parameterless
			// constructor.
			Assembly l_Asm = Assembly.LoadFile(pAssemblyPath);
			Type l_TipoOggetto = l_Asm.GetType(pClassType);
			Object l_OggettoDaCreare = Activator.CreateInstance(l_TipoOggetto);
			// Lookup is by name alone, so an overloaded method name makes GetMethod throw an
			// ambiguity exception.
			MethodInfo oMet = l_TipoOggetto.GetMethod(pMethodName);
			return oMet.Invoke(l_OggettoDaCreare, pParameterList);
		}

		/// <summary>
		/// Invokes method without executing a full registration inside remoting
		/// </summary>
		/// <param name="pAssemblyQualifiedClassName">Assembly qualified name (Namespace plus class plus assembly name)</param>
		/// <param name="pMethodName">Method to be executed</param>
		/// <param name="pParameterList">Parameter list to be passed by value</param>
		/// <returns>Varies</returns>
		public static object MethodInvoke2(string pAssemblyQualifiedClassName, string pMethodName, object[] pParameterList, bool pIsStatic)
		{
			// The empty signature makes GetMethod match only a parameterless overload, so through
			// this overload pParameterList must be null or empty for the call to succeed.
			return MethodInvoke2(pAssemblyQualifiedClassName, pMethodName, pParameterList, pIsStatic, new Type[] { });
		}

		/// <summary>
		/// Invokes method without executing a full registration inside remoting
		/// </summary>
		/// <param name="pAssemblyQualifiedClassName">Assembly qualified name (Namespace plus class plus assembly name)</param>
		/// <param name="pMethodName">Method to be executed</param>
		/// <param name="pParameterList">Parameter list to be passed by value</param>
		/// <returns>Varies</returns>
		public static object MethodInvoke2(string pAssemblyQualifiedClassName, string pMethodName, object[] pParameterList, bool pIsStatic, Type[] pSignature)
		{
			using (TraceContext tcx = new TraceContext())
			{
				try
				{
					tcx.TraceMessage("pAssemblyQualifiedClassName=" + pAssemblyQualifiedClassName + " pMethodName=" + pMethodName);

					if (pIsStatic == true)
					{
						// Resolution throws on an unknown type and ignores case in the type name.
						Type l_ClassType = Type.GetType(pAssemblyQualifiedClassName, true, true);
						MethodInfo miMethod = l_ClassType.GetMethod(pMethodName, pSignature);

						if (miMethod == null)
						{
							throw new Exception("method " + pMethodName + " not resolved in " + pAssemblyQualifiedClassName);
						}
						else
						{
							return miMethod.Invoke(null, pParameterList);
						}
					}
					else
					{
						Type l_ClassType = Type.GetType(pAssemblyQualifiedClassName, true, true);
						// The instance is created before the method is resolved, so its
						// constructor runs even when the method then turns out to be missing.
						object l_AbstractActor = Activator.CreateInstance(l_ClassType);
						MethodInfo miMethod = l_ClassType.GetMethod(pMethodName, pSignature);

						if (miMethod == null)
						{
							throw new Exception("method " + pMethodName + " not resolved in " + pAssemblyQualifiedClassName);
						}
						else
						{
							return miMethod.Invoke(l_AbstractActor, pParameterList);
						}
					}
				}
				catch (Exception ex)
				{
					// Logs the failure and rethrows with the original stack trace, so callers
					// still see the reflection or target exception.
					tcx.TraceError(ex, TraceEventType.Error);
					throw;
				}
			}
		}

		/// <summary>
		/// Invokes method without executing a full registration inside remoting
		/// </summary>
		/// <param name="pMethodName">Method to be executed</param>
		/// <param name="pParameterList">Parameter list to be passed by value</param>
		/// <returns>Varies</returns>
		public static object MethodInvoke2(string pAssemblyName, string pClassname, string pMethodName, object[] pParameterList, bool pIsStatic)
		{
			// Same as the other short overload: the empty signature only resolves parameterless
			// methods.
			return MethodInvoke2(pAssemblyName, pClassname, pMethodName, pParameterList, pIsStatic, new System.Type[] { });
		}

		/// <summary>
		/// Invokes method without executing a full registration inside remoting
		/// </summary>
		/// <param name="pMethodName">Method to be executed</param>
		/// <param name="pParameterList">Parameter list to be passed by value</param>
		/// <returns>Varies</returns>
		public static object MethodInvoke2(string pAssemblyName, string pClassname, string pMethodName, object[] pParameterList, bool pIsStatic, Type[] pSignature)
		{
			using (TraceContext tcx = new TraceContext())
			{

				try
				{
					tcx.TraceMessage("pAssemblyName=" + pAssemblyName + " pClassname=" + pClassname + " pMethodName=" + pMethodName);

					if (pIsStatic == false)
					{
						// Activator.CreateInstance with assembly and type names loads the assembly
						// by name and returns a handle; Unwrap yields the actual object, and the
						// method is then looked up on its runtime type.
						ObjectHandle objHandle = Activator.CreateInstance(pAssemblyName, pClassname);
						object l_Actor = objHandle.Unwrap();

						Type t = l_Actor.GetType();
						MethodInfo mi = t.GetMethod(pMethodName, pSignature);

						if (mi == null)
						{
							throw new Exception("method " + pMethodName + " not resolved in " + pAssemblyName +
																"." + pClassname);
						}
						else
						{
							return mi.Invoke(l_Actor, pParameterList);
						}
					}
					else
					{
						// Builds an assembly-qualified name such as "Ns.Foo, MyAsm"; resolution
						// ignores case and throws if the type is not found.
						Type objType = Type.GetType(pClassname + ", " + pAssemblyName, true, true);
						MethodInfo miMethod = objType.GetMethod(pMethodName, pSignature);

						if (miMethod == null)
						{
							throw new Exception("method " + pMethodName + " not resolved in " + pAssemblyName +
																"." + pClassname);
						}
						else
						{
							return miMethod.Invoke(null, pParameterList);
						}
					}
				}
				catch (Exception ex)
				{
					tcx.TraceError(ex, TraceEventType.Error);
					throw;
				}
			}
		}

		public static void DisconnectAll()
		{
			using (TraceContext tcx = new TraceContext())
			{
				// Wrapped in a trace context so the call is traced; the actual closing is done by
				// ChannelCache.
				ChannelCache.DisconnectAll();
			}
		}

		public static void Disconnect(Type ptype, object pCallBack)
		{
			using (TraceContext tcx = new TraceContext())
			{
				// Uses the current ChannelCache server, port and base address, so after a Server
				// or Port change this targets the new values, not those the channel was opened
				// with.
				ChannelCache.Disconnect(ptype, ChannelCache.ms_wcfserver, ChannelCache.ms_wcfPort, ChannelCache.ms_wcfbaseaddress, pCallBack);
			}
		}
	}
}
