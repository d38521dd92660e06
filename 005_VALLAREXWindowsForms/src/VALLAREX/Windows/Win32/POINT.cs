using System.Runtime.InteropServices;

namespace VALLAREX.Windows.Win32
{
	/// <summary>
	/// Two 4-byte ints, so Pack=1 still gives an 8-byte struct.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack=1)]
	public struct POINT
	{
		public int x;
		public int y;
	}
}
