/*
 * Field order and sizes follow the Win32 OSVERSIONINFOEX structure, so sequential layout lets it
 * be marshalled to native version calls.
 */
using System.Runtime.InteropServices;

namespace VALLAREX.Configuration.Win32
{
	/// <summary>
	/// Summary description for OSVersionInfo.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)] public struct OSVersionInfo
	{
		public uint   dwOSVersionInfoSize;
		public uint   dwMajorVersion;
		public uint   dwMinorVersion;
		public uint   dwBuildNumber;
		public uint   dwPlatformId;
         /// <summary>
         /// An inline 128-character buffer whose character width follows CharSet.Auto.
         /// </summary>
         [MarshalAs(UnmanagedType.ByValTStr, SizeConst=128)]public string    szCSDVersion;
		public short  wServicePackMajor;
		public short  wServicePackMinor;
		public short  wSuiteMask;
		public byte   wProductType;
		public byte   wReserved;
	};
}
