/*
 * Builds the menu DataSet in two steps. It first fetches the server's menu data through an
 * IClientServices service obtained from DynaCaller. Then every client menu extender from the
 * configured plugin provider appends its entries to that same DataSet before it is returned.
 */
using System.Data;

using VALLAREX.Cosmo.Interop;
using VALLAREX.Cosmo.Interop.Plugins.Operations;
using VALLAREX.Cosmo.Interop.Plugins.Menues;
using VALLAREX.Cosmo.Interop.Plugins.Manifest;
using VALLAREX.Cosmo.Runtime;
using VALLAREX.Utils.Trace;

namespace VALLAREX.Cosmo.Runtime
{
	public static class MenuLoaderHelper
	{
		public static DataSet LoadMenuFromserverAndAddClientPluginsContibutionsIfAny()
		{
			using (TraceContext tcx = new TraceContext())
			{
				IClientServices svc = (IClientServices)DynaCaller.Invoke(typeof(IClientServices));
				DataSet ds = svc.GetMenuData();

				IPluginInstancesProvider clientWise = ClientPluginInstancesProvider.ConfiguredProvider;
				System.Collections.Generic.IList<IMenuExtender> extenders = clientWise.GetMenuExtenders(MenuExtenderType.Client);

				if (extenders.Count == 0)
					tcx.TraceMessage("No menu extended found");

				foreach (IMenuExtender mx in extenders)
				{
					tcx.TraceMessage("Found menu exender " + mx.GetType().FullName);
				
					// Extenders run in list order, and each works on the DataSet as earlier
					// extenders left it. Each call gets a new WKSessionInfoBase.
					mx.Append(ds,new WKSessionInfoBase());
				}
					
				return ds;
			}
		}
	}
}
