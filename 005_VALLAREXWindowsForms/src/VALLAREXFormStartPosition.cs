namespace VALLAREX.Windows.Forms
{
    /// <summary>
    /// Values start at 1 and jump to 10, so 0 matches no member.
    /// </summary>
    public enum VALLAREXFormStartPosition
    {
        CenterScreen = 1,
        WindowsDefaultLocation = 2,
        WindowsDefaultBounds = 3,
        CenterParent = 4,
        DownRight = 10
    }
}
