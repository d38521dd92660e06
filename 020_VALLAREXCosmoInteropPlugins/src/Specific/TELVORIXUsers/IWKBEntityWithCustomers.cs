/*
 * An entity that exposes its customers as an ICustomersList.
 */
namespace VALLAREX.Cosmo.Interop.Plugins.Specific.TELVORIXUsers
{
    public interface IWKBEntityWithCustomers 
    {
        ICustomersList Customers { get; }
    }
}
