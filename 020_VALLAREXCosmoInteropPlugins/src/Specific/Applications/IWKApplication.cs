/*
 * An application identified by code, with descriptions keyed by string and named untyped
 * parameters.
 */
using System.Collections.Generic;

namespace VALLAREX.Cosmo.Interop.Plugins.Specific.Applications
{
    public interface IWKApplication
    {
        Dictionary<string, string> Descriptions { get; }
        string Code { get; }
        Dictionary<string, object> Parameters { get; }
    }
}
