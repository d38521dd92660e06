/*
 * Activity node of a template structure, keyed by Id and ModelloId.
 */
namespace VALLAREX.Cosmo.Interop
{
    public interface IStrutturaModelloPraticaActivity : IStrutturaModelloPraticaRoot
    {
        int Id { get; set; }

        int ModelloId { get; set; }
    }
}
