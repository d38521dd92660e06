namespace VALLAREX.Utils.Computer
{
    /// <summary>
    /// WINDOWS is 0, so an unset value reads as WINDOWS, not UNKNOWN.
    /// </summary>
    public enum OperatingSystemFamily
    {
        WINDOWS,
        LINUX,
        UNKNOWN
    }
}
