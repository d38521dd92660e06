/*
 * Event arguments carrying a single EntityState value in a public field.
 */
using System;
using VALLAREX.Cosmo.Interop.Plugins.ExtendedInfo;

namespace VALLAREX.Cosmo.Interop.Plugins.UIPlugins
{
	public class EntityStatusEventArgs : EventArgs
	{
        #region ============= Public Members =============
        public EntityState EntityState;
		#endregion
    }
}
