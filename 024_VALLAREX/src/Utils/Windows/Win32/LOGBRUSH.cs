/*
 * Brush description as three unsigned 32-bit fields, kept in declared order for native code.
 */
using System;
using System.Runtime.InteropServices;

namespace VALLAREX.Utils.Windows.Win32
{
	[StructLayout(LayoutKind.Sequential)]
	public struct LOGBRUSH
	{
		public UInt32 lbStyle;
		public UInt32 lbColor;
		public UInt32 lbHatch;
	}
}
