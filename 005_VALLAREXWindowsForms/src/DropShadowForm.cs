/*
 * Adds the CS_DROPSHADOW class style to the form's window when Windows is NT-based and version 5.1
 * or later, so the window is drawn with a shadow.
 */
using System;
using System.Security.Permissions;
using System.Windows.Forms;

namespace VALLAREX.Windows.Forms
{
	public class DropShadowForm : System.Windows.Forms.Form
	{
		private const int CS_DROPSHADOW = 0x00020000;

		public DropShadowForm()
		{
		}

		protected override System.Windows.Forms.CreateParams CreateParams 
		{
			[SecurityPermission(SecurityAction.LinkDemand, UnmanagedCode = true)]
			get 
			{
				CreateParams cp = base.CreateParams;
				if (DropShadowSupported)
					cp.ClassStyle |= CS_DROPSHADOW;
				return cp;
			}
		}

		public static bool DropShadowSupported
		{
			get { return IsWindowsXPOrAbove; }
		}


		public static bool IsWindowsXPOrAbove
		{
			get
			{
				OperatingSystem os = Environment.OSVersion;
				bool IsNT   = os.Platform == PlatformID.Win32NT;
				// Version.CompareTo also orders build and revision, so any 5.1.x.x or higher
				// passes.
				return IsNT && os.Version.CompareTo(new Version(5, 1, 0, 0)) >= 0;
			}
		}

	}
}
