/*
 * Task node of the structure tree, keyed by Id, PraticaId and AttivitaId.
 */
namespace VALLAREX.Cosmo.Interop
{
    public interface IStrutturaTask : IStrutturaRoot
    {
        int Id { get; set; }

        int PraticaId { get; set; }

        int AttivitaId { get; set; }
    }
}
