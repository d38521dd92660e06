/*
 * Explicit values, so members keep their numbers if reordered.
 */
namespace VALLAREX.Cosmo.Interop
{
    public enum KnownLicenseParameter
    {
        NumPostLavoroInLicenza = 26,
        SapCode = 31
    }
}
