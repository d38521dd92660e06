/*
 * Group combination operator: And is 0, Or is 1.
 */
namespace VALLAREX.Cosmo.Interop
{
    public enum MultipleElementsGroupOperation
    {
        And,
        Or
    }
}
