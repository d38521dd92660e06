namespace VALLAREX.Utils.Computer
{
    /// <summary>
    /// WINDOWS is 0, so an unset value reads as WINDOWS, not UNKNOWN.
    /// </summary>
    public enum OperatingSystemFamily
    {
        WINDOWS,
        LINUX,
        UNKNOWN,
        // names of the Cobol server's OS (018 ServerInfo.OS, 017)
        Windows = WINDOWS,
        Win32 = WINDOWS,
        Unix = LINUX
    }
}
