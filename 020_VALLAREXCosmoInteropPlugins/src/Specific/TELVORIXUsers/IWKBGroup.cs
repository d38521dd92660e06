/*
 * A group with a string id and a name that also carries applications.
 */
namespace VALLAREX.Cosmo.Interop.Plugins.Specific.TELVORIXUsers
{
    public interface IWKBGroup : IWKBEntityWithApplications
    {
        string VALLAREXGroupId { get; set; }
        string GroupName { get; set; }
    }
}
