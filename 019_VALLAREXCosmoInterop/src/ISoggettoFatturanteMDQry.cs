/*
 * Adds price list filters and a single-field description condition to the base billing-subject
 * query.
 */
namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Query per il recupero dell'anagrafica degli studi fatturanti
    /// </summary>
    public interface ISoggettoFatturanteMDQry: ISoggettoFatturanteBaseQry
    {
        System.Collections.ArrayList PriceLists { get; }

        SingleFieldQry Description { get; }
    }
}
