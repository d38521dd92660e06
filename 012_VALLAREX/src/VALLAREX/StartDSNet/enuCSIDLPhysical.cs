namespace VALLAREX.StartDSNet
{
    /// <summary>
    /// CSIDL values of the file-system special folders that WindowsSpecialFolders resolves, and the
    /// flag (enuCSIDLFlags.Create) that has the shell create the folder first.
    /// </summary>
    enum enuCSIDLPhysical
    {
        CommonStartMenu = WindowsSpecialFolders.kCSIDL_COMMON_STARTMENU,
        CommonPrograms = WindowsSpecialFolders.kCSIDL_COMMON_PROGRAMS,
        CommonDesktopDirectory = WindowsSpecialFolders.kCSIDL_COMMON_DESKTOPDIRECTORY,
        FlagCreate = WindowsSpecialFolders.kKF_FLAG_CREATE
    }
}
