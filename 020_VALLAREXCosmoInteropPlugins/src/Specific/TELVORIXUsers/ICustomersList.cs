/*
 * A get-only customer list whose items can still change, with a settable AreAssociatedCustomers
 * flag.
 */
using System.Collections.Generic;
using VALLAREX.Cosmo.Interop.Plugins.DataManagers;

namespace VALLAREX.Cosmo.Interop.Plugins.Specific.TELVORIXUsers
{
    public interface ICustomersList
    {
        bool AreAssociatedCustomers { get; set; }
        IList<WKCustomer> List { get; }
    }
}
