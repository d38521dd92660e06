/*
 * Keep-alive answers; implicit values start at Ok = 0.
 */
namespace VALLAREX.Cosmo.Interop
{
    public enum KeepAliveResponseStatus
    {
        Ok,
        UnknownReRegister,
        UnknownNoMoreSessionsAvailableRegisterAnyway,
        UnknownNoMoreSessionsAvailable
    }
}
