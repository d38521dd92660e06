/*
 * User name, id, studio and display language, passed with operations and menu extenders.
 */
namespace VALLAREX.Cosmo.Interop.Plugins.Operations
{
    public interface IWKSessionInfo
    {
        string UserName { get; set; }
        int UserID { get; set; }
        string Studio { get; set; }
        string DisplayLanguage { get; set; }
    }
}
