/*
 * Event arguments carrying a main description and a tab description, both null until set.
 */
using System;

namespace VALLAREX.Cosmo.Interop.Plugins.UIPlugins
{
    public class UpdateDescriptionEventArgs : EventArgs
    {
		#region ======== Public Members ========
        public string MainDescription;
        public string TabDescription;
		#endregion
    }
}
