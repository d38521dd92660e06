/*
 * Three-way result of an operating-system support check, including failed detection.
 */
namespace VALLAREX.Utils.Computer
{
    public enum OSSupport
    {
        Supported,
        NotSupported,
        UnableToDetect
    }
}
