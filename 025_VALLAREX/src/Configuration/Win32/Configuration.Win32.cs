/*
 * Holds operating-system version fields in declaration order with an automatic character set, laid
 * out so the struct can be passed to native code.
 */
using System.Runtime.InteropServices;

namespace VALLAREX.Configuration.Win32
{
		/// <summary>
		/// Informazioni sulla versione del sistema operativo.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Auto)]
		public struct OSVersionInfo
		{
			public uint dwOSVersionInfoSize;
			public uint dwMajorVersion;
			public uint dwMinorVersion;
			public uint dwBuildNumber;
			public uint dwPlatformId;

			/// <summary>
			/// Marshalled inline as a fixed 128-character buffer rather than a pointer, so the
			/// struct's size stays constant.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst=128)]
			public string szCSDVersion;
			public short wServicePackMajor;
			public short wServicePackMinor;
			public short wSuiteMask;
			public byte wProductType; 
			public byte wReserved;
		}
}
