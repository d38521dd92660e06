/*
 * Practice node of the structure tree, keyed by Id and IdStudio.
 */
namespace VALLAREX.Cosmo.Interop
{
    public interface IStrutturaPractice: IStrutturaRoot
    {
        int Id { get; set; }

        string IdStudio { get; set; }
    }
}
