/*
 * Exposes a settable StatusEnum, the same member that IMasterDataEx declares.
 */
namespace VALLAREX.Cosmo.Interop
{
    public interface IStatus
    {
        StatusEnum Status { get; set; }
    }
}
