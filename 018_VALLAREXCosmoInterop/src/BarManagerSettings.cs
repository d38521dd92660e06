/*
 * Keeps each bar item's visible and enabled state in a Hashtable keyed by item name, and the
 * constructor seeds it with defaults. MergeWithWKBarManagerSettings then lays entries from a
 * WKBarManagerSettings over those defaults. Each key found there replaces or adds the matching
 * BarItemSettings, converted through FromWKBarItem. Seeded keys that the source does not mention
 * keep their defaults.
 */
using System;
using System.Collections;


namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Summary description for BarManagerSettings
    /// </summary>
    [Serializable()]
    public class BarManagerSettings
    {
        private Hashtable barItems = null;

        public BarManagerSettings()
        {
            // Both seeded backup entries start visible but disabled, since the arguments are in
            // (visible, enabled) order.
            barItems = new Hashtable();
            barItems.Add("mnuToolBackup", new BarItemSettings(true,false));
            barItems.Add("btnToolBackup", new BarItemSettings(true,false));
        }
        [Serializable()]
        public class BarItemSettings
        {
            private bool visible = true;
            private bool enabled = true;

            public BarItemSettings(bool visible, bool enabled)
            {
                this.enabled = enabled;
                this.visible = visible;
            }

            public bool Enabled
            {
                get { return enabled; }
            }

            public bool Visible
            {
                get { return visible; }
            }

            public static BarItemSettings FromWKBarItem(VALLAREX.Cosmo.Interop.Plugins.DataManager.WKBarItemSettings wkBarItem)
            {
                return new BarItemSettings(wkBarItem.Visible, wkBarItem.Enabled);
            }
        }

        public Hashtable BarItems
        {
            get { return barItems; }
        }

        internal void MergeWithWKBarManagerSettings(Interop.Plugins.DataManager.WKBarManagerSettings wkBarManagerSettings)
        {
            foreach (DictionaryEntry de in wkBarManagerSettings.BarItems)
            {
                // This uses indexer assignment rather than Add, so a key already present, such as
                // a seeded one, is overwritten instead of throwing.
                barItems[de.Key] = BarItemSettings.FromWKBarItem(de.Value as Interop.Plugins.DataManager.WKBarItemSettings);
            }
        }
    }
}
