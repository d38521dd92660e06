/*
 * Contract for a plugin that lists the operations it offers.
 */
using System.Collections.Generic;

namespace VALLAREX.Cosmo.Interop.Plugins.Operations
{
    public interface IOperationProvider
    {
        IList<IWKOperation> GetOperations();
    }
}
