/*
 * Starts an application by code in a display language, with named parameters.
 */
using System.Collections.Generic;

namespace VALLAREX.Cosmo.Interop.Plugins.Specific.Applications
{
    public interface IApplicationInvoker
    {
        void Invoke(string code, string displayLanguage, Dictionary<string, object> parameters);
    }
}
