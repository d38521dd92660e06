/*
 * Activity node of the structure tree, keyed by Id and PraticaId.
 */
namespace VALLAREX.Cosmo.Interop
{
    public interface IStrutturaActivity : IStrutturaRoot
    {
        int Id { get; set; }

        int PraticaId { get; set; }
    }
}
