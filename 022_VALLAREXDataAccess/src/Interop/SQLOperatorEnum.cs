/*
 * Comparison operators numbered 0 to 5, from equal through like.
 */
namespace VALLAREX.DataAccess.Interop
{
    public enum SQLOperatorEnum
    {
        equal = 0,
        less = 1,
        greater = 2,
        lessorequal = 3,
        greaterorequal = 4,
        like = 5,
    }
}
