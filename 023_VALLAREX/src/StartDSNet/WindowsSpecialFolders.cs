/*
 * Resolves Windows shell special folders to file system paths through the shell32 SHGetFolderPath
 * call. The integer constants are shell folder ids and high-byte flag bits. The two methods take
 * an enuCSIDLPhysical value and pass it straight to the shell as the folder id.
 * CreateSpecialFolderPath only adds the enum's FlagCreate bit and then takes the same path as
 * GetSpecialFolderPath. Both therefore report failure the same way, as an empty string rather than
 * an exception.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace VALLAREX.StartDSNet {
    public static class WindowsSpecialFolders {


        /// <summary>
        /// Folder ids fill the low byte, running from 0x00 to 0x3F with no gap, so none of them
        /// touches the flag bits declared below.
        /// </summary>
        public const int kCSIDL_DESKTOP = 0x0000;
        public const int kCSIDL_INTERNET = 0x0001;
        public const int kCSIDL_PROGRAMS = 0x0002;
        public const int kCSIDL_CONTROLS = 0x0003;
        public const int kCSIDL_PRINTERS = 0x0004;
        public const int kCSIDL_PERSONAL = 0x0005;
        public const int kCSIDL_FAVORITES = 0x0006;
        public const int kCSIDL_STARTUP = 0x0007;
        public const int kCSIDL_RECENT = 0x0008;
        public const int kCSIDL_SENDTO = 0x0009;
        public const int kCSIDL_BITBUCKET = 0x000a;
        public const int kCSIDL_STARTMENU = 0x000b;
        public const int kCSIDL_MYDOCUMENTS = 0x000c;
        public const int kCSIDL_MYMUSIC = 0x000d;
        public const int kCSIDL_MYVIDEO = 0x000e;
        public const int kCSIDL_0000000F = 0x000f;
        public const int kCSIDL_DESKTOPDIRECTORY = 0x0010;
        public const int kCSIDL_DRIVES = 0x0011;
        public const int kCSIDL_NETWORK = 0x0012;
        public const int kCSIDL_NETHOOD = 0x0013;
        public const int kCSIDL_FONTS = 0x0014;
        public const int kCSIDL_TEMPLATES = 0x0015;
        public const int kCSIDL_COMMON_STARTMENU = 0x0016;
        public const int kCSIDL_COMMON_PROGRAMS = 0X0017;
        public const int kCSIDL_COMMON_STARTUP = 0x0018;
        public const int kCSIDL_COMMON_DESKTOPDIRECTORY = 0x0019;
        public const int kCSIDL_APPDATA = 0x001a;
        public const int kCSIDL_PRINTHOOD = 0x001b;
        public const int kCSIDL_LOCAL_APPDATA = 0x001c;
        public const int kCSIDL_ALTSTARTUP = 0x001d;
        public const int kCSIDL_COMMON_ALTSTARTUP = 0x001e;
        public const int kCSIDL_COMMON_FAVORITES = 0x001f;
        public const int kCSIDL_INTERNET_CACHE = 0x0020;
        public const int kCSIDL_COOKIES = 0x0021;
        public const int kCSIDL_HISTORY = 0x0022;
        public const int kCSIDL_COMMON_APPDATA = 0x0023;
        public const int kCSIDL_WINDOWS = 0x0024;
        public const int kCSIDL_SYSTEM = 0x0025;
        public const int kCSIDL_PROGRAM_FILES = 0x0026;
        public const int kCSIDL_MYPICTURES = 0x0027;
        public const int kCSIDL_PROFILE = 0x0028;
        public const int kCSIDL_SYSTEMX86 = 0x0029;
        public const int kCSIDL_PROGRAM_FILESX86 = 0x002a;
        public const int kCSIDL_PROGRAM_FILES_COMMON = 0x002b;
        public const int kCSIDL_PROGRAM_FILES_COMMONX86 = 0x002c;
        public const int kCSIDL_COMMON_TEMPLATES = 0x002d;
        public const int kCSIDL_COMMON_DOCUMENTS = 0x002e;
        public const int kCSIDL_COMMON_ADMINTOOLS = 0x002f;
        public const int kCSIDL_ADMINTOOLS = 0x0030;
        public const int kCSIDL_CONNECTIONS = 0x0031;
        public const int kCSIDL_00000032 = 0x0032;
        public const int kCSIDL_00000033 = 0x0033;
        public const int kCSIDL_00000034 = 0x0034;
        public const int kCSIDL_COMMON_MUSIC = 0x0035;
        public const int kCSIDL_COMMON_PICTURES = 0x0036;
        public const int kCSIDL_COMMON_VIDEO = 0x0037;
        public const int kCSIDL_RESOURCES = 0x0038;
        public const int kCSIDL_RESOURCES_LOCALIZED = 0x0039;
        public const int kCSIDL_COMMON_OEM_LINKS = 0x003a;
        public const int kCSIDL_CDBURN_AREA = 0x003b;
        public const int kCSIDL_0000003C = 0x003c;
        public const int kCSIDL_COMPUTERSNEARME = 0x003d;
        public const int kCSIDL_PROFILES = 0x003e;
        public const int kCSIDL_0000003F = 0x003f;

        /// <summary>
        /// Flag bits live only in the high byte, which kKF_FLAG_MASK 0xFF00 covers, so an id and a
        /// flag combine by OR without overlap: kCSIDL_APPDATA 0x001a with kKF_FLAG_CREATE 0x8000
        /// gives 0x801a, and masking that with 0xFF00 gives back 0x8000.
        /// </summary>
        public const int kKF_FLAG_SIMPLE_IDLIST = 0x0100;
        public const int kKF_FLAG_NOT_PARENT_RELATIVE = 0x0200;
        public const int kKF_FLAG_DEFAULT_PATH = 0x0400;
        public const int kKF_FLAG_INIT = 0x0800;
        public const int kKF_FLAG_NO_ALIAS = 0x1000;
        public const int kKF_FLAG_DONT_UNEXPAND = 0x2000;
        public const int kKF_FLAG_DONT_VERIFY = 0x4000;
        public const int kKF_FLAG_CREATE = 0x8000;
        public const int kKF_FLAG_MASK = 0xFF00;



        /// <summary>
        /// Unicode marshaling selects the wide-character entry point, and the shell fills the
        /// StringBuilder in place, so its capacity has to be set before the call.
        /// </summary>
        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        private static extern int SHGetFolderPath(IntPtr hwndOwner,
                                                 int nFolder,
                                                 IntPtr hToken,
                                                 uint dwFlags,
                                                 [Out] StringBuilder pszPath);


        /// <summary>
        /// The bitwise OR keeps the requested folder id and adds the enum's FlagCreate bit; a value
        /// that already carries the bit comes through unchanged.
        /// </summary>
        internal static String CreateSpecialFolderPath(enuCSIDLPhysical aSpecialFolder) {
            enuCSIDLPhysical lSpecialFolder = aSpecialFolder | enuCSIDLPhysical.FlagCreate;
            return GetSpecialFolderPath(lSpecialFolder);
        }


        internal static String GetSpecialFolderPath(enuCSIDLPhysical aSpecialFolder) {
            int lRetVal;
            // SHGetFolderPath expects a buffer of at least MAX_PATH (260) characters, and a
            // capacity of 500 exceeds that.
            StringBuilder lSB = new StringBuilder(500);
            // A zero owner window and a zero token ask for the current user's folder, and flags 0
            // ask for the folder's current location rather than its default one.
            lRetVal = SHGetFolderPath(IntPtr.Zero, (int)aSpecialFolder, IntPtr.Zero, 0, lSB);
            // The result is an HRESULT in which 0 means S_OK. Any other value, whether an error or
            // a non-zero success code, returns String.Empty, so callers test for an empty string
            // instead of catching an exception.
            if (lRetVal != 0)             
                return String.Empty;
            return lSB.ToString();
        }

   }
}
