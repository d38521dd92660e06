/*
 * Resolves connection string information for a SmartContext by passing it to a provider object
 * created by reflection from a fixed assembly-qualified type name. The provider is built on the
 * first call and kept in a static field for all later calls. The parameterless overload passes the
 * current SmartContext.
 */
using System;
using VALLAREX.DataAccess.Utils;
using VALLAREX.Utils;

namespace VALLAREX.DataAccess.Interop
{
	public static class SmartContextBasedConnectionStringInfoProvider
	{
		private static IContextBasedConnectionStringInfoProvider ms_IContextBasedConnectionStringInfoProvider = null;
		private static object ms_lock = new object();
		public static ConnectionStringInfo GetConnectionStringInfo()
		{
			return GetConnectionStringInfo(SmartContext.GetSmartContext());
		}

		public static ConnectionStringInfo GetConnectionStringInfo(SmartContext p_SmartContext)
		{
			if(ms_IContextBasedConnectionStringInfoProvider == null)
			{
				// The second null test stops a thread that waited on the lock from building
				// another instance.
				lock(ms_lock)
				{
					if(ms_IContextBasedConnectionStringInfoProvider == null)
					{
						string connectionStringInfoProvider = "VALLAREX.Cosmo.Business.DataLayer.CosmoContextBasedConnectionStringInfoProvider, vallarex.cosmo.business, Version=1.0.0.0, Culture=neutral, PublicKeyToken=77ec0c72eb87afeb";

						//Create instances of IContextBasedConnectionStringInfoProvider
						object test = Activator.CreateInstance(Type.GetType(connectionStringInfoProvider, true, true));
						// Type.GetType above throws if the type cannot be loaded and matches the
						// name ignoring case. An object of the wrong type is caught here instead,
						// and in that case nothing is cached.
						ms_IContextBasedConnectionStringInfoProvider = test as IContextBasedConnectionStringInfoProvider;

						//If casting to IContextBasedConnectionStringInfoProvider fails throw exception
						if(ms_IContextBasedConnectionStringInfoProvider == null)
							throw new Exception("Could not cast object " + connectionStringInfoProvider + " to IContextBasedConnectionStringInfoProvider interface");
					}
				}
			}
			
			return ms_IContextBasedConnectionStringInfoProvider.GetConnectionStringInfo(p_SmartContext);
		}
	}
}
