/*
 * Adds ShowEntityEx on top of VALLAREXPluginBase. The base version always throws, so any subclass
 * reached through IWKUIPlugInExtension has to override it.
 */
using System;
using System.Windows.Forms;
using VALLAREX.Cosmo.Interop.Plugins.ExtendedInfo;

namespace VALLAREX.Cosmo.Interop.Plugins.UIPlugins
{
	/// <summary>
	/// Summary description for VALLAREXPluginExtensionBase
	/// </summary>
	public class VALLAREXPluginExtensionBase : VALLAREXPluginBase, IWKUIPlugInExtension
	{
		/// <summary>
		/// IWKUIPlugInExtension implementation
		/// </summary>
		public virtual void ShowEntityEx (IEntityWithExtendedInfo entityWithExtendedInfo)
		{
			throw new Exception("The method ShowEntityEx must be overridden");
		}
	}
}
