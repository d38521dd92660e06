/*
 * Task node of a template structure, keyed by Id, ModelloId and AttivitaId.
 */
namespace VALLAREX.Cosmo.Interop
{
    public interface IStrutturaModelloPraticaTask : IStrutturaModelloPraticaRoot
    {
        int Id { get; set; }

        int ModelloId { get; set; }

        int AttivitaId { get; set; }
    }
}
