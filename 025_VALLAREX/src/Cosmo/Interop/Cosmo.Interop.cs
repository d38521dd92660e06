/*
 * Declares two enums; runCosmo sets AccessModeFromClient.Service on the ConfigInfo it builds.
 */
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using VALLAREX.Utils.Configuration;
using VALLAREX.Cosmo.Components;

namespace VALLAREX.Cosmo.Interop
{
	public enum AccessModeFromClient
	{
		FileShare,
		Service
	}

	public enum OperatingSystemCodes
	{
		WINDOWS,
		LINUX
	}
}
