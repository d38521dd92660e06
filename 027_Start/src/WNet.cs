using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Start
{
    /// <summary>
    /// Drive type and the network name that a mapped drive stands for (kernel32 GetDriveType, mpr
    /// WNetGetUniversalName).
    /// </summary>
    static class WNet
    {
        public enum DriveType
        {
            Unknown = 0,
            NoRootDirectory = 1,
            Removable = 2,
            Fixed = 3,
            Remote = 4,
            CDRom = 5,
            RamDisk = 6
        }

        private const int REMOTE_NAME_INFO_LEVEL = 2;
        private const int ERROR_MORE_DATA = 234;

        [DllImport("kernel32", EntryPoint = "GetDriveTypeW", CharSet = CharSet.Unicode)]
        private static extern DriveType GetDriveTypeApi(string lpRootPathName);

        [DllImport("mpr", EntryPoint = "WNetGetUniversalNameW", CharSet = CharSet.Unicode)]
        private static extern int WNetGetUniversalName(string lpLocalPath, int dwInfoLevel, IntPtr lpBuffer, ref int lpBufferSize);

        /// <summary>
        /// The type of the drive whose root is given, such as "Z:\".
        /// </summary>
        public static DriveType GetDriveType(string sRoot)
        {
            return GetDriveTypeApi(sRoot);
        }

        /// <summary>
        /// The network names of a mapped drive, such as "Z:": universalName is "\\server\share".
        /// </summary>
        public static RemoteNameInfo GetRemoteNameInfo(string sDrive)
        {
            int size = 1024;
            IntPtr buffer = Marshal.AllocHGlobal(size);
            try
            {
                int err = WNetGetUniversalName(sDrive, REMOTE_NAME_INFO_LEVEL, buffer, ref size);
                if (err == ERROR_MORE_DATA)
                {
                    buffer = Marshal.ReAllocHGlobal(buffer, (IntPtr)size);
                    err = WNetGetUniversalName(sDrive, REMOTE_NAME_INFO_LEVEL, buffer, ref size);
                }
                if (err != 0)
                {
                    throw new Win32Exception(err);
                }
                return (RemoteNameInfo)Marshal.PtrToStructure(buffer, typeof(RemoteNameInfo));
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
        }
    }

    /// <summary>
    /// REMOTE_NAME_INFO of mpr.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    struct RemoteNameInfo
    {
        public string universalName;
        public string connectionName;
        public string remainingPath;
    }
}
