/*
 * UI plugin contract. The host asks whether the plugin may close, reads its entity state and
 * description, and subscribes to events raised when the description or the entity state changes.
 * QueryCloseResponse gives Yes or No.
 */
using System.Data;
using System.Windows.Forms;
using VALLAREX.Cosmo.Interop.Plugins.ExtendedInfo;

namespace VALLAREX.Cosmo.Interop.Plugins.UIPlugins
{
    public enum QueryCloseResponse
    {
        Yes,
        No
    }


    public delegate void UpdateDescriptionDelegate(object sender, UpdateDescriptionEventArgs updateDescriptionEventArgs);
    public delegate void EntityStateChangedDelegate(object sender, EntityStatusEventArgs entityStatusEventArgs);


    public interface IWKIPlugin
    {

        QueryCloseResponse QueryClose();

        EntityState EntityState { get; }

        string Description { get;  }

        event UpdateDescriptionDelegate UpdateDescription;

        event EntityStateChangedDelegate EntityStateChanged;


    }
}
