/*
 * Describes an operation by type, subtype and name, with its parameters held in a dictionary keyed
 * by string.
 */
using System.Collections.Generic;

namespace VALLAREX.Cosmo.Interop.Plugins.Operations
{
    public enum WKOperationType
    {
        Web,
        Exe,
        Method,
        Code,
        Unknown
    }

    public interface IWKOperation
    {
        WKOperationType WKOperationType { get; }
        string SubType { get; }
        string Name { get; }
        Dictionary<string, IWKOperationParam> Parameters { get; }

    }
}
