using System.Windows.Forms;
using VALLAREX.Cosmo.Interop.Plugins.Operations;
using VALLAREX.Cosmo.Interop.Plugins.ExtendedInfo;

namespace VALLAREX.Cosmo.Interop.Plugins.UIPlugins
{
    /// <summary>
    /// Summary description for VALLAREXPluginBase
    /// </summary>
    public class VALLAREXPluginBase : UserControl, IWKIPlugin, IWKOperationExecutor
    {
        #region ========= Public properties and events =========
        /// <summary>
        /// IWKIPlugin implementation
        /// </summary>
        public virtual string Description
        {
            // Uses the runtime type name, so each subclass reports its own class name unless it
            // overrides this.
            get { return this.GetType().Name; }
        }

        /// <summary>
        /// IWKIPlugin implementation
        /// </summary>
        public virtual QueryCloseResponse QueryClose()
        { 
			// By default the plugin never blocks closing.
			return QueryCloseResponse.Yes;
        }

        /// <summary>
        /// IWKIPlugin implementation
        /// </summary>
        public virtual EntityState EntityState
        { 
            // By default the plugin always reports unmodified.
            get { return EntityState.Unmodified;  }
        }

		/// <summary>
		/// IWKOperationExecutor implementation
		/// </summary>
		public virtual object Execute(IWKOperation Operation, IWKSessionInfo sessionInfo)
		{
			// The default does nothing and returns null; subclasses that handle operations must
			// override it.
			return null;
		}

        /// <summary>
        /// IWKIPlugin implementation
        /// </summary>
        public virtual event UpdateDescriptionDelegate UpdateDescription;

        /// <summary>
        /// IWKIPlugin implementation
        /// </summary>
        public virtual event EntityStateChangedDelegate EntityStateChanged;
        #endregion
    }
}
