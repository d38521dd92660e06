/*
 * Login result: Ok, or session limit reached, registered or not.
 */
namespace VALLAREX.Cosmo.Interop
{
    public enum LoginOutCome
    {
        Ok,
        NoMoreSessionAvailableRegisteredAnyWay,
        NoMoreSessionAvailableNotRegistered
    }
}
