using System.Runtime.InteropServices;

namespace VALLAREX.Windows.Win32
{
	/// <summary>
	/// Two 4-byte ints give 8 bytes; Pack=1 changes nothing here.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack=1)]
	public struct SIZE
	{
		public int cx;
		public int cy;
	}
}
