/*
 * One operation parameter: a type name, a name and an untyped value.
 */
using System;

namespace VALLAREX.Cosmo.Interop.Plugins.Operations
{
    public interface IWKOperationParam
    {
        string ParamType { get; set; }
        string ParamName { get; set; }
        Object ParamValue { get; set; }
    }
}
