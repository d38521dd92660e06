/*
 * Read or write mode; values start at 1, so default zero matches neither.
 */
namespace VALLAREX.Configuration
{
    public enum NavigationModality
    {
        nmRead = 1,
        nmWrite = 2
    }
}
