/*
 * Link kinds passed to GetBDLink; notset is 0, the unset default.
 */
namespace VALLAREX.Cosmo.Interop
{
    public enum LinkBDType
    {
        notset,
        abbonamenti,
        accesso,
        novita,
    }
}
