using System.Windows.Forms;

namespace VALLAREX.Windows.Forms
{
	//This class subclasses a MdiClient to intercept messages sent to it.
	internal class MdiClientSubclass: NativeWindow
	{
		//const fields from WinUser.h
		private const int WM_MDISETMENU     = 0x0230;
		private const int WM_MDIREFRESHMENU = 0x0234;

		protected override void WndProc (ref Message pMessage)
		{
			switch(pMessage.Msg)
			{
				case WM_MDISETMENU: //Intercept an attempt to set a new menu
				case WM_MDIREFRESHMENU:
					// Returning without calling base.WndProc keeps the default MDI client
					// procedure from ever seeing these messages, so the frame's menu bar stays
					// unchanged.
					return;  //not allowing the form to set menu
			}

			base.WndProc(ref pMessage); //Process all other messages as normal
		}
	}
}
