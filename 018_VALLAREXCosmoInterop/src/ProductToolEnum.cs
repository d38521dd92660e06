/*
 * Five product tool codes, implicitly numbered 0 to 4.
 */
namespace VALLAREX.Cosmo.Interop
{
    public enum ProductToolEnum
    {
        TB,
        B2,
        SIAR,
        TM,
        TESEO
    }
}
