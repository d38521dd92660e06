/*
 * Runs an operation for a session and returns an untyped result.
 */
using System;

namespace VALLAREX.Cosmo.Interop.Plugins.Operations
{
    public interface IWKOperationExecutor
    {
        Object Execute(IWKOperation Operation, IWKSessionInfo sessionInfo);
    }
}
