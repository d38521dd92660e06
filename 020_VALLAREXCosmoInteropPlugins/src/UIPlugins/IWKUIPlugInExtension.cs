/*
 * A UI plugin that can also display an entity with extended info.
 */
using System.Windows.Forms;
using VALLAREX.Cosmo.Interop.Plugins.ExtendedInfo;

namespace VALLAREX.Cosmo.Interop.Plugins.UIPlugins
{
    public interface IWKUIPlugInExtension : IWKIPlugin
    {
        void ShowEntityEx(IEntityWithExtendedInfo entityEx);
    }
}
