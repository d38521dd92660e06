/*
 * Keys a lavoro entry by Id, ModelloId and AttivitaId, all plain ints.
 */
namespace VALLAREX.Cosmo.Interop
{
    public interface ILavoroPivot
    {
        int ModelloId { get; set; }

        int AttivitaId { get; set; }

        int Id { get; set; }
    }
}
