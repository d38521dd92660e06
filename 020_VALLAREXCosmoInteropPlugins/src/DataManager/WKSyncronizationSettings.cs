/*
 * Serializable wrapper around one WKSyncronizationOptions value. ToString prints
 * "UserSyncronizationSettings=" followed by that value's text.
 */
using System;

namespace VALLAREX.Cosmo.Interop.Plugins.DataManager
{
    /// <summary>
    /// Summary description for WKSyncronizationSettings.
    /// </summary>
    [System.Serializable]
    public class WKSyncronizationSettings
    {
        public WKSyncronizationOptions UserSyncronizationSettings;

        public override string ToString()
        {
            return "UserSyncronizationSettings="+this.UserSyncronizationSettings;
        }
    }
}
