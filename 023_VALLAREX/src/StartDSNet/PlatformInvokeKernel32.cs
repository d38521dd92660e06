/*
 * Declares enums and structs that mirror Windows shell folder identifiers, shortcut path flags and
 * access token information, so other code can pass them to native calls. None of these types holds
 * logic. What matters is their numeric values and field order, because native code reads them by
 * value and by memory layout. The folder enum takes its values from WindowsSpecialFolders
 * constants, which ties the two together.
 */
using System;
using System.Security;
using System.Security.Principal;


namespace VALLAREX.StartDSNet 
{
    #region Asb enums
    /// <summary>
    /// All flag bits lie in the high byte, which Mask 0xFF00 covers. A flag such as Create (0x8000)
    /// can therefore be OR-ed with a folder value below 0x100, and both parts stay readable.
    /// </summary>
    enum enuCSIDLFlags    
    {        
        /// <summary> Combine with enum CSIDLFlags or enum CSIDL </summary>
        DefaultPath     =0x400,

        /// <summary> Combine with enum CSIDLFlags or enum CSIDL </summary>
        SimpleIDList    =0x100,

        /// <summary> Combine with enum CSIDLFlags or enum CSIDL </summary>
        NotParentRelative= 0x200,

        /// <summary> Combine with enum CSIDLFlags or enum CSIDL </summary>
        Init             = 0x800,

        ///<summary> Combine with enum CSIDLFlags or enum CSIDL </summary> 
        NoAlias          = 0x1000,

        ///<summary> Combine with enum CSIDLFlags or enum CSIDL </summary> 
        DontExpand       = 0x2000,

        ///<summary> Combine with enum CSIDLFlags or enum CSIDL </summary> 
        DontVerify       = 0x4000,

        ///<summary> Combine with enum CSIDLFlags  or enum CSIDL </summary> 
        Create           = 0x8000,

        ///<summary> Combine with enum CSIDLFlags  or enum CSIDL </summary> 
        Mask             = 0xFF00
    }

    /// <summary> The folders that WindowsSpecialFolders resolves (CSIDL values), and the flag that creates one </summary>
    enum enuCSIDLPhysical
    {
        /// <summary>
        /// These values are copied from WindowsSpecialFolders constants, so changing those
        /// constants changes these members too.
        /// </summary>
        CommonStartMenu         = WindowsSpecialFolders.kCSIDL_COMMON_STARTMENU,
        CommonPrograms          = WindowsSpecialFolders.kCSIDL_COMMON_PROGRAMS,
        CommonDesktopDirectory  = WindowsSpecialFolders.kCSIDL_COMMON_DESKTOPDIRECTORY,
        /// <summary>
        /// FlagCreate has the same value as enuCSIDLFlags.Create, so callers can OR it onto one of
        /// the folder members above.
        /// </summary>
        FlagCreate              = enuCSIDLFlags.Create
    }
    #endregion

    #region SLGP_FLAGS
    /// <summary>
    /// http://msdn.microsoft.com/en-us/library/bb774960(VS.85).aspx
    /// </summary>
    [Flags]
    public enum SLGP_FLAGS
    {
        /// <summary>
        /// Retrieves the standard short (8.3 format) file name.
        /// </summary>
        SLGP_SHORTPATH = 0x1,

        /// <summary>
        /// Retrieves the Universal Naming Convention (UNC) path name of the file.
        /// </summary>
        SLGP_UNCPRIORITY = 0x2,

        /// <summary>
        /// Retrieves the raw path name. A raw path is something that might not exist and may include environment variables that need to be expanded.
        /// </summary>
        SLGP_RAWPATH = 0x4
    }
    #endregion
    
    #region SECURITY_IMPERSONATION_LEVEL
    /// <summary>
    /// The levels are ordered from 0 to 3, and a greater value lets the server make more use of the
    /// client's identity.
    /// </summary>
    enum SECURITY_IMPERSONATION_LEVEL 
    { 
        SecurityAnonymous = 0, 
        SecurityIdentification = 1, 
        SecurityImpersonation = 2, 
        SecurityDelegation = 3 
    }
    #endregion

    #region TOKEN_ELEVATION
    enum TOKEN_ELEVATION_TYPE 
    { 
        /// <summary>
        /// Starts at 1, so the next two members implicitly get 2 and 3; reordering them would
        /// change those values.
        /// </summary>
        TokenElevationTypeDefault = 1, 
        TokenElevationTypeFull, 
        TokenElevationTypeLimited 
    }
    
    struct TOKEN_ELEVATION 
    { 
        /// <summary>
        /// Nonzero means the token is elevated. The field is an Int32 rather than a bool so that
        /// its size matches the native field.
        /// </summary>
        public Int32 TokenIsElevated; 
    }  
    #endregion

    #region MandatoryLevel
    struct SID_AND_ATTRIBUTES 
    { 
        /// <summary>
        /// Field order and types set the struct's sequential layout, which native code reads
        /// directly, so keep them unchanged.
        /// </summary>
        public IntPtr Sid; 
        public UInt32 Attributes; 
    }
    struct TOKEN_MANDATORY_LABEL 
    { 
        /// <summary>
        /// Wraps a single SID_AND_ATTRIBUTES, so its layout is exactly that of the inner struct.
        /// </summary>
        public SID_AND_ATTRIBUTES Label; 
    }
    #endregion
}
