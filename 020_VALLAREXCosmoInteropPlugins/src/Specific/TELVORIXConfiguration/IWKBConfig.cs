/*
 * Establishes a TELVORIX connection during studio creation or after login, and returns the
 * language to use before anyone logs in.
 */
namespace VALLAREX.Cosmo.Interop.Plugins.Specific.TELVORIXConfiguration
{
    public enum EstablishTELVORIXConnectionContext
    {
        StudioCreating,
        UserLoggedIn
    }


    public interface IWKBConfig
    {
        void EstablishTELVORIXConnection(EstablishTELVORIXConnectionRequest establishTELVORIXConnectionRequest);

        string GetLanguageInUnloggedContext();
    }
}
