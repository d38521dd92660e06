using System;
using System.Net;
using System.ServiceProcess;
using VALLAREX.DataAccess.Core;

namespace VALLAREX.DataAccess.Utils
{
	public static class SQLUtils
	{
		/// <summary>
		/// The name of the installed PostgreSQL Windows service (e.g. "postgresql-8.4"), or "" when
		/// there is none or the service manager cannot be read (as on Linux).
		/// </summary>
		public static string GetPostgreSQLServiceName()
		{
			try
			{
				foreach (ServiceController l_Service in ServiceController.GetServices())
				{
					if (l_Service.ServiceName.StartsWith("postgresql", StringComparison.OrdinalIgnoreCase))
						return l_Service.ServiceName;
				}
			}
			catch (Exception)
			{
			}
			return "";
		}

		/// <summary>
		/// True when the server answers and the given login opens its system database (template1
		/// on PostgreSQL, master on SQL Server).
		/// </summary>
		public static bool GetSysDBPresence(ConnectionStringInfo p_ConnectionStringInfo)
		{
			string l_SysDB = p_ConnectionStringInfo.DbEngineType == DbEngineType.SQLServer ? "master" : "template1";
			try
			{
				using (SmartConnection l_Connection = new SmartConnection(new ConnectionStringInfo(ConnectionStringInfo.ReplaceDatabaseInCnString(p_ConnectionStringInfo.ProvidedCnString, l_SysDB))))
				{
					l_Connection.Open();
					return true;
				}
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// True when the host names this machine: a loopback address, the machine name, or one of
		/// its addresses.
		/// </summary>
		public static bool IsDatabaseLocal(string p_HostName)
		{
			if (string.IsNullOrEmpty(p_HostName) || p_HostName == "." || string.Equals(p_HostName, "(local)", StringComparison.OrdinalIgnoreCase)
				|| string.Equals(p_HostName, Environment.MachineName, StringComparison.OrdinalIgnoreCase))
				return true;
			try
			{
				IPAddress[] l_Local = Dns.GetHostAddresses(Dns.GetHostName());
				foreach (IPAddress l_Address in Dns.GetHostAddresses(p_HostName))
				{
					if (IPAddress.IsLoopback(l_Address) || Array.IndexOf(l_Local, l_Address) >= 0)
						return true;
				}
			}
			catch (Exception)
			{
			}
			return false;
		}
	}
}
