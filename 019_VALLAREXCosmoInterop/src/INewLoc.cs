/*
 * Exposes the NewLocs and NewLocFrazioni lists, both get-only.
 */
namespace VALLAREX.Cosmo.Interop
{
    public interface INewLoc
    {
        LocList NewLocs { get; }

        LocFrazioneList NewLocFrazioni { get; }
    }
}
