/*
 * Mirrors the Win32 TOOLINFO structure used with tooltip controls; the field order follows the
 * native layout for marshalling, and text is marshalled as an LPTSTR string.
 */
using System;
using System.Runtime.InteropServices;

namespace VALLAREX.Utils.Windows.Win32
{
    public struct TOOLINFO
    {
        public int cbSize;
        public int flags;
        public IntPtr hwnd;
        public IntPtr uId;
        public RECT rect;
        public IntPtr hinst;
        [MarshalAs(UnmanagedType.LPTStr)]
        public string text;
        public IntPtr lparam;
        public TOOLINFO(int flags)
        {
            // cbSize carries the marshalled size of this structure, which the native side checks.
            this.cbSize = Marshal.SizeOf(typeof(TOOLINFO));
            this.flags = flags;
            this.hwnd = IntPtr.Zero;
            this.uId = IntPtr.Zero;
            this.rect = new RECT(0, 0, 0, 0);
            this.hinst = IntPtr.Zero;
            this.text = "";
            this.lparam = IntPtr.Zero;
        }
    }
}
