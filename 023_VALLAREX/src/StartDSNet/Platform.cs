using VALLAREX.Utils.Computer;

namespace VALLAREX.StartDSNet
{
    /// <summary>
    /// The Windows versions where an administrator must start the launcher explicitly elevated.
    /// </summary>
    internal static class Platform
    {
        internal static bool IsWin2012Server()
        {
            return OSCore.getComputerInfo().osName == "Windows 2012";
        }

        internal static bool IsWinEight()
        {
            string lName = OSCore.getComputerInfo().osName;
            return lName == "Windows 8" || lName == "Windows 8.1";
        }
    }
}
