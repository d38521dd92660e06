/*
 * Wraps the Win32 GetVersionEx call to return the operating system's version fields.
 */
using System;
using System.Runtime.InteropServices;
using VALLAREX.Configuration.Win32;

namespace VelveDex
{
	public static class OSInfo {
		[DllImport("kernel32", EntryPoint = "GetVersionEx")]
		private static extern bool GetVersionEx(ref OSVersionInfo osvi);

		public static OSVersionInfo GetWinOS() 
		{
			OSVersionInfo osvi = new OSVersionInfo();
			// GetVersionEx needs the structure's size filled in before the call.
			osvi.dwOSVersionInfoSize = (uint)Marshal.SizeOf(osvi);

			if (GetVersionEx(ref osvi))
			{
				return osvi;
			}

			throw new Exception("GetVersionEx returned false");
		}
	}
}
