/*
 * License data groups numbered 0 to 5, with Rivenditore as the default 0.
 */
namespace VALLAREX.Cosmo.Interop
{
    public enum LicenseDataGroupId
    {
        Rivenditore = 0,
        Studio = 1,
        Assistenza = 2,
        DatiOperativiGenerali = 3,
        DatiOperativiGestioneModuli = 4,
        DatiOperativiGestioneServizi = 5
    }
}
