using System;
using System.Runtime.InteropServices;
using System.Text;

namespace VALLAREX.StartDSNet
{
    /// <summary>
    /// Wraps SHGetFolderPath to resolve Windows special folders by CSIDL value.
    /// </summary>
    public static class WindowsSpecialFolders
    {

        public const int kCSIDL_DESKTOP = 0;                // introduced in Windows 95, NT 4 (OSR2)
        public const int kCSIDL_INTERNET = 1;	            // introduced in Windows 95, NT 4 (OSR2)
        public const int kCSIDL_PROGRAMS = 2;	            // introduced in Windows 95, NT 4 (OSR2)
        public const int kCSIDL_CONTROLS = 3;	            // introduced in Windows 95, NT 4 (OSR2)
        public const int kCSIDL_PRINTERS = 4;	            // introduced in Windows 95, NT 4 (OSR2)
        public const int kCSIDL_PERSONAL = 5;	            // introduced in Windows 95, NT 4 (OSR2)
        public const int kCSIDL_FAVORITES = 6;	            // introduced in Windows 95, NT 4 (OSR2)
        public const int kCSIDL_STARTUP = 7;	            // introduced in Windows 95 and Windows NT 4.0.
        public const int kCSIDL_RECENT = 8;	                // introduced in Windows 95, NT 4 (OSR2)
        public const int kCSIDL_SENDTO = 9;	                // introduced in Windows 95, NT 4 (OSR2)
        public const int kCSIDL_BITBUCKET = 10;	            // introduced in Windows 95, NT 4 (OSR2)
        public const int kCSIDL_STARTMENU = 11;	            // introduced in Windows 95, NT 4 (OSR2)	 
        public const int kCSIDL_MYDOCUMENTS = 12;
        public const int kCSIDL_MYMUSIC = 13;
        public const int kCSIDL_MYVIDEO = 14;
        public const int kCSIDL_0000000F = 15;
        public const int kCSIDL_DESKTOPDIRECTORY = 16;
        public const int kCSIDL_DRIVES = 17;
        public const int kCSIDL_NETWORK = 18;
        public const int kCSIDL_NETHOOD = 19;
        public const int kCSIDL_FONTS = 20;
        public const int kCSIDL_TEMPLATES = 21;

        /// <summary>
        /// Values 22 to 25 are the all-users counterparts of the per-user Start menu, Programs,
        /// Startup and Desktop folders.
        /// </summary>
        public const int kCSIDL_COMMON_STARTMENU = 22;      // All Users\Start Menu
        public const int kCSIDL_COMMON_PROGRAMS = 23;       // All Users\Start Menu\Programs
        public const int kCSIDL_COMMON_STARTUP = 24;        // All Users\Startup
        public const int kCSIDL_COMMON_DESKTOPDIRECTORY = 25; // All Users\Desktop

        public const int kCSIDL_APPDATA = 26;
        public const int kCSIDL_PRINTHOOD = 27;

        public const int kCSIDL_LOCAL_APPDATA = 28;         // non-roaming, user\Local Settings\Application Data

        public const int kCSIDL_ALTSTARTUP = 29;                // non localized startup
        public const int kCSIDL_COMMON_ALTSTARTUP = 30;         // non localized common startup
        public const int kCSIDL_COMMON_FAVORITES = 31;

        public const int kCSIDL_INTERNET_CACHE = 32;
        public const int kCSIDL_COOKIES = 33;
        public const int kCSIDL_HISTORY = 34;

        public const int kCSIDL_COMMON_APPDATA = 35;                    /* All Users\Application Data */
        public const int kCSIDL_WINDOWS = 36;                           /* GetWindowsDirectory() */
        public const int kCSIDL_SYSTEM = 37;                            /* GetSystemDirectory() */
        public const int kCSIDL_PROGRAM_FILES = 38;                     /* C:\Program Files */
        public const int kCSIDL_MYPICTURES = 39;                        /* My Pictures */
        public const int kCSIDL_PROFILE = 40;                           /* USERPROFILE */
        public const int kCSIDL_SYSTEMX86 = 41;                         /* x86 system directory on RISC */
        public const int kCSIDL_PROGRAM_FILESX86 = 42;                  /* x86 C:\Program Files on RISC */

        public const int kCSIDL_PROGRAM_FILES_COMMON = 43;              /* C:\Program Files\Common */
        public const int kCSIDL_PROGRAM_FILES_COMMONX86 = 44;           /* x86 Program Files\Common on RISC */
        public const int kCSIDL_COMMON_TEMPLATES = 45;                  /* All Users\Templates */

        public const int kCSIDL_COMMON_DOCUMENTS = 46;                  /* All Users\Documents */
        public const int kCSIDL_COMMON_ADMINTOOLS = 47;                 /* All Users\Start Menu\Programs\Administrative Tools */
        public const int kCSIDL_ADMINTOOLS = 48;                        /* <user name>\Start Menu\Programs\Administrative Tools */

        public const int kCSIDL_CONNECTIONS = 49;                       /* Network and Dial-up Connections */
        public const int kCSIDL_00000032 = 50;                          /* unused */
        public const int kCSIDL_00000033 = 51;                          /* unused */
        public const int kCSIDL_00000034 = 52;                          /* unused */
        public const int kCSIDL_COMMON_MUSIC = 53;                      /* All Users\My Music */
        public const int kCSIDL_COMMON_PICTURES = 54;                   /* All Users\My Pictures */
        public const int kCSIDL_COMMON_VIDEO = 55;                      /* All Users\My Video */
        public const int kCSIDL_RESOURCES = 56;                         /* Resource Direcotry */
        public const int kCSIDL_RESOURCES_LOCALIZED = 57;               /* Localized Resource Direcotry */
        public const int kCSIDL_COMMON_OEM_LINKS = 58;                  /* Links to All Users OEM specific apps */
        public const int kCSIDL_CDBURN_AREA = 59;                       /* USERPROFILE\Local Settings\Application Data\Microsoft\CD Burning */
        public const int kCSIDL_0000003C = 60;                          /* unused */

        public const int kCSIDL_COMPUTERSNEARME = 61;

        public const int kCSIDL_PROFILES = 62;
        public const int kCSIDL_0000003F = 63;

        /// <summary>
        /// KF_FLAG values occupy bits 8 to 15, so they can be ORed onto a CSIDL value below 0x100
        /// without clashing; KF_FLAG_MASK covers exactly those bits.
        /// </summary>
        public const int kKF_FLAG_SIMPLE_IDLIST = 0x00000100;   // Make returned ITEMIDLIST simple instead of full pidl
        public const int kKF_FLAG_NOT_PARENT_RELATIVE = 0x00000200; // Do not return parent-relative packed IDLIST
        public const int kKF_FLAG_DEFAULT_PATH = 0x00000400;    // Folder's default path; doesnt verify existence or redirect
        public const int kKF_FLAG_INIT = 0x00000800;    // Folder's initial path; also doesnt verify existence or redirect
        public const int kKF_FLAG_NO_ALIAS = 0x00001000;    // Do not use the aliased form (RISC paths on x86)
        public const int kKF_FLAG_DONT_UNEXPAND = 0x00002000;   // Do not unexpand environment strings
        public const int kKF_FLAG_DONT_VERIFY = 0x00004000; // Dont verify path existance or redirect (allow for network paths that GetFileAttribute() doesnt like on boot)
        /// <summary>
        /// Ask the shell to create the folder if it does not exist yet.
        /// </summary>
        public const int kKF_FLAG_CREATE = 0x00008000;  // Force folder creation
        public const int kKF_FLAG_MASK = 0x0000FF00;    // Mask of all of the valid flags above

        [DllImport("shell32.dll", EntryPoint = "SHGetFolderPath", CharSet = CharSet.Unicode)]
        private static extern int SHGetFolderPath(
            IntPtr hwndOwner,
            int nFolder,
            IntPtr hToken,
            uint dwFlags,
            [Out] StringBuilder pszPath
            );

        /// <summary>
        /// Adds enuCSIDLPhysical.FlagCreate to the folder value so the shell creates the folder
        /// before returning its path.
        /// </summary>
        internal static string CreateSpecialFolderPath(enuCSIDLPhysical aSpecialFolder)
        //crea se non ce e' e poi ritorna un path di cartella di sistema operativo (tipo Desktop, ecc 
        {
            enuCSIDLPhysical lSpecialFolder = aSpecialFolder | enuCSIDLPhysical.FlagCreate;
            return GetSpecialFolderPath(lSpecialFolder);
        }

        internal static string GetSpecialFolderPath(enuCSIDLPhysical aSpecialFolder)
        {
            // 500 characters is at least MAX_PATH (260), the size SHGetFolderPath requires for its
            // output buffer.
            StringBuilder lLogicalDestination = new StringBuilder(500);
            int lResultPath = SHGetFolderPath(
                IntPtr.Zero,
                (int)aSpecialFolder,
                IntPtr.Zero,
                0,
                lLogicalDestination);

            // Any non-zero HRESULT, including S_FALSE, is treated as failure and yields an empty
            // string rather than an exception, so callers must check for "" before combining
            // paths.
            if (lResultPath != 0)
            {
                return "";
            }
            else
            {
                return lLogicalDestination.ToString();
            }
        }
    }
}
