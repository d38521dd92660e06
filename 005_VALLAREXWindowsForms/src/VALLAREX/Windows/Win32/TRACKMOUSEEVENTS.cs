using System;
using System.Runtime.InteropServices;

namespace VALLAREX.Windows.Win32
{
	[StructLayout(LayoutKind.Sequential)]
	public struct TRACKMOUSEEVENTS
	{
		/// <summary>
		/// Set this to the struct's marshaled size before passing it to native code.
		/// </summary>
		public UInt32 cbSize;
		public UInt32 dwFlags;
		public IntPtr hWnd;
		public UInt32 dwHoverTime;
	}
}
