/*
 * An entity exposing its edit state and a get-only Hashtable of extended info whose entries can
 * still be changed.
 */
using System.Collections;
using VALLAREX.Cosmo.Interop.Plugins.UIPlugins;

namespace VALLAREX.Cosmo.Interop.Plugins.ExtendedInfo
{
    public enum EntityState
    {
        New,
        Unmodified,
        Modified,
        Deleted
    }

    public interface IEntityWithExtendedInfo 
    {

        EntityState EntityState { get; set; }
        Hashtable ExtendedInfo { get;}

    }
}
