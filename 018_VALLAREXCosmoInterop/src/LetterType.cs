/*
 * Two letter types: LOL is 0, ROL is 1.
 */
namespace VALLAREX.Cosmo.Interop
{
    public enum LetterType
    {
        LOL,
        ROL
    }
}
