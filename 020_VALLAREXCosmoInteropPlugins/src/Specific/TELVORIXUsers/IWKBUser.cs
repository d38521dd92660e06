/*
 * A user with a numeric id, username and password, names, display language and admin flag, who
 * also carries applications.
 */
namespace VALLAREX.Cosmo.Interop.Plugins.Specific.TELVORIXUsers
{
    public interface IWKBUser : IWKBEntityWithApplications
    {
        int VALLAREXUserId { get; set; }
        string Username { get; set; }
        string Password { get; set; }
        string Name { get; set; }
        string FirstName { get; set; }
        string DisplayLanguage { get; set; }
        bool IsAdmin { get; set; }
    }
}
