using System.Runtime.InteropServices;

namespace VALLAREX.Windows.Win32
{
	/// <summary>
	/// Field order must match the native structure, so never reorder these points.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct MINMAXINFO
	{
		public POINT ptReserved;
		public POINT ptMaxSize;
		public POINT ptMaxPosition;
		public POINT ptMinTrackSize;
		public POINT ptMaxTrackSize;
	}
}
