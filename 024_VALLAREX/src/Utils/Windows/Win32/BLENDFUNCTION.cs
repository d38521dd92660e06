using System.Runtime.InteropServices;

namespace VALLAREX.Utils.Windows.Win32
{
	/// <summary>
	/// Blend of UpdateLayeredWindow (Baloon).
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack=1)]
	public struct BLENDFUNCTION
	{
		public byte BlendOp;
		public byte BlendFlags;
		public byte SourceConstantAlpha;
		public byte AlphaFormat;
	}
}
