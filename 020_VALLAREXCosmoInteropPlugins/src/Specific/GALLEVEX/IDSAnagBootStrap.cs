/*
 * Contract for supplying bootstrap data after a studio is created: it receives the
 * StudioCreatedInfo and returns a DSResponse. EsitoOperazioneRigoEnum puts RigoTravasato at 0,
 * with three values below it down to -3 and six above it up to 6.
 */
using VALLAREX.Cosmo.Interop.Plugins.StudioEvents;
using VALLAREX.Cosmo.Interop.Plugins.Manifest;

namespace VALLAREX.Cosmo.Interop.Plugins.Specific.GALLEVEX
{
    public enum EsitoOperazioneRigoEnum
    {
        NonTravasato = -3,
        FileBozzaAssente = -2,
        EccezioneInterna = -1,
        RigoTravasato = 0,
        SoggettoAssente = 1,
        SoggettoMultiplo = 2,
        ClienteAssente = 3,
        ClienteMultiplo = 4,
        IncoerenzaListini = 5,
        PrestazioneAssente = 6
    }
        


    /// <summary>
    /// Implement this interface to provide boostrap data for DSANA
    /// </summary>
    public interface IDSAnagBootStrap
    {
        DSResponse ProvideBootstrapData(StudioCreatedInfo pStudioCreatedInfo);
    }
}
