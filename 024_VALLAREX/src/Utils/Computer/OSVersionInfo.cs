using System.Runtime.InteropServices;

namespace VALLAREX.Utils.Computer
{
	/// <summary>
	/// OSVERSIONINFOEX of kernel32 GetVersionEx (OSInfo.GetWinOS).
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)] public struct OSVersionInfo
	{
		public uint   dwOSVersionInfoSize;
		public uint   dwMajorVersion;
		public uint   dwMinorVersion;
		public uint   dwBuildNumber;
		public uint   dwPlatformId;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=128)]public string    szCSDVersion;
		public short  wServicePackMajor;
		public short  wServicePackMinor;
		public short  wSuiteMask;
		public byte   wProductType;
		public byte   wReserved;
	};
}
