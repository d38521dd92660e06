/*
 * Wraps the Win32 GetVersionEx call from kernel32: it fills an OSVersionInfoEx structure and
 * returns it, or throws when the call reports failure.
 */
using System;
using System.Runtime.InteropServices;

namespace VALLAREX.Configuration.Win32
{
    
    public static class OSInfo
    {
        [DllImport("kernel32", EntryPoint = "GetVersionEx")]
        private static extern bool GetVersionEx(ref OSVersionInfoEx osvi);

        public static OSVersionInfoEx GetWinOS()
        {
            OSVersionInfoEx osEx = new OSVersionInfoEx();
            // GetVersionEx reads this size field to learn which structure layout it was given, so
            // the field must be set before the call.
            osEx.dwOSVersionInfoSize = (UInt32)Marshal.SizeOf(osEx);
            if (GetVersionEx(ref osEx))
            {
                return osEx;
            }
            else
            {
                throw new Exception("GetVersionEx returned false");
            }
        }
    }
}
