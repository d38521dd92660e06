/*
 * The same GetVersionEx wrapper as in the configuration namespace, exposed under
 * VALLAREX.Utils.Computer and using OSVersionInfoEx through the OSVersionInfo alias; it throws
 * when the API reports failure.
 */
using System;
using System.Runtime.InteropServices;
using VALLAREX.Utils.Computer;
using Microsoft.Win32;
using OSVersionInfo = VALLAREX.Configuration.Win32.OSVersionInfoEx;

namespace VALLAREX.Utils.Computer
{
    public static class OSInfo
    {
        [DllImport("kernel32", EntryPoint = "GetVersionEx")]
        private static extern bool GetVersionEx(ref OSVersionInfo osvi);

        public static OSVersionInfo GetWinOS()
        {
            OSVersionInfo osEx = new OSVersionInfo();
            // The API needs the structure size filled in before the call.
            osEx.dwOSVersionInfoSize = (UInt32)Marshal.SizeOf(osEx);
            if (GetVersionEx(ref osEx))
            {
                return osEx;
            }
            else
            {
                throw new Exception("GetVersionEx rturned false");
            }
        }
    }
}
