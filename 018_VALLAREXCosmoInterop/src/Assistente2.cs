/*
 * Enums used by Assistente2 user handling: ActionOnUser picks update, insert or delete, and
 * BDUserRegistrationMode sets how strictly user/BD registration runs, from Avoid to Force.
 */
using VALLAREX.Utils.Trace;
using System.Xml.Serialization;

namespace VALLAREX.Cosmo.Interop
{
    #region "Assistente2"
    public enum ActionOnUser { Update, Insert, Delete };

    public enum BDUserRegistrationMode
    {
        //Do not register/unregister
        Avoid,
        //Standard works of the service
        Standard,
        //Doesn't consider an error if user/BD has already been registered
        Force,
        //Updates the user, but don't delete BD information (user - bd)
        ForceDoNotRegisterInDB
    };

    #endregion "Assistente2"
}
