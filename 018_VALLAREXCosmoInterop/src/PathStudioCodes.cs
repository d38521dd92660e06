/*
 * Three local path codes, implicitly numbered 0 to 2.
 */
namespace VALLAREX.Cosmo.Interop
{
    public enum PathStudioCodes
    {
        SYSTEM_COSMO_ANAG_LOCALE,
        SYSTEM_COSMO_CONDIVISI_LOCALE,
        SYSTEM_COSMO_TEMP_LOCALE
    }
}
