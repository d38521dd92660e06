/*
 * Base node contract of the practice structure trees: child count, and AddChild taking any object.
 */
namespace VALLAREX.Cosmo.Interop
{
    public interface IStrutturaRoot
    {
        int ChildCount { get; }

        void AddChild(object c);
    }
}
