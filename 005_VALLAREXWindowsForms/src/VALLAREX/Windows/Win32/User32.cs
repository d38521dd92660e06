using System;
using System.Runtime.InteropServices;

namespace VALLAREX.Windows.Win32
{
	/// <summary>
	/// user32 functions used by the controls (layered balloon, bar hover and chevron) and by the
	/// SIO windows (the close button of the window menu).
	/// </summary>
	public class User32
	{
		private const int SC_CLOSE = 0xF060;
		private const int MF_BYCOMMAND = 0x0000;
		private const int MF_GRAYED = 0x0001;

		[DllImport("user32.dll")]
		public static extern IntPtr GetDC(IntPtr hWnd);

		[DllImport("user32.dll")]
		public static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

		[DllImport("user32.dll")]
		public static extern bool UpdateLayeredWindow(IntPtr hwnd, IntPtr hdcDst, ref POINT pptDst, ref SIZE psize, IntPtr hdcSrc, ref POINT pprSrc, int crKey, ref BLENDFUNCTION pblend, int dwFlags);

		[DllImport("user32.dll")]
		public static extern bool TrackMouseEvent(ref TRACKMOUSEEVENTS tme);

		[DllImport("user32.dll")]
		public static extern bool PostMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

		[DllImport("user32.dll")]
		private static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);

		[DllImport("user32.dll")]
		private static extern int EnableMenuItem(IntPtr hMenu, int uIDEnableItem, int uEnable);

		/// <summary>Greys (false) or enables (true) the close button and Close entry of a window.</summary>
		public static void EnableCloseButton(int pHwnd, bool pEnable)
		{
			try
			{
				IntPtr menu = GetSystemMenu(new IntPtr(pHwnd), false);
				EnableMenuItem(menu, SC_CLOSE, MF_BYCOMMAND | (pEnable ? 0 : MF_GRAYED));
			}
			catch (EntryPointNotFoundException)
			{
				// Mono's user32 has no window menu: there the close button stays as it is.
			}
		}

		public static void DisableCloseButton(int pHwnd)
		{
			EnableCloseButton(pHwnd, false);
		}
	}

	/// <summary>gdi32 functions of the layered balloon.</summary>
	public class Gdi32
	{
		[DllImport("gdi32.dll")]
		public static extern IntPtr CreateCompatibleDC(IntPtr hDC);

		[DllImport("gdi32.dll")]
		public static extern IntPtr SelectObject(IntPtr hDC, IntPtr hObject);

		[DllImport("gdi32.dll")]
		public static extern bool DeleteObject(IntPtr hObject);

		[DllImport("gdi32.dll")]
		public static extern bool DeleteDC(IntPtr hDC);
	}

	/// <summary>Values of UpdateLayeredWindow.</summary>
	public class Constants
	{
		public const byte AC_SRC_OVER = 0x00;
		public const byte AC_SRC_ALPHA = 0x01;
		public const int ULW_ALPHA = 0x02;
	}

	/// <summary>Blend of UpdateLayeredWindow.</summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct BLENDFUNCTION
	{
		public byte BlendOp;
		public byte BlendFlags;
		public byte SourceConstantAlpha;
		public byte AlphaFormat;
	}

	/// <summary>Window messages handled by AspectRatioForm.</summary>
	public enum WindowsMessage
	{
		WM_GETMINMAXINFO = 0x0024,
		WM_SIZING = 0x0214
	}
}
