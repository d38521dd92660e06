/*
 * How a path is stored: relative, full, or not at all.
 */
namespace VALLAREX.Utils
{
    public enum PathStorage
    {
        Relative,
        Full,
        None
    }
}
