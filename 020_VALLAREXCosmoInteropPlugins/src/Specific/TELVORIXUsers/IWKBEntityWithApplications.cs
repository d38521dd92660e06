using System.Collections.Generic;

namespace VALLAREX.Cosmo.Interop.Plugins.Specific.TELVORIXUsers
{
    /// <summary>
    /// Contains an array list of applications
    /// </summary>
    public interface IWKBEntityWithApplications
    {
        /// <summary>
        /// Get-only list. Callers change its contents.
        /// </summary>
        IList<IWKBApplication> Applications { get; }
    }
}
