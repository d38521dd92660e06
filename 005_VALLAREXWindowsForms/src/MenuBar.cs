using System;
using System.Windows.Forms;

using VALLAREX.Windows.Collections;
using VALLAREX.Windows.Common;

namespace VALLAREX.Windows.Forms
{
	/// <summary>
	/// Menu bar of a window, on a WinForms MenuStrip docked at the top: MenuItems are its
	/// top-level MenuBarItem entries.
	/// </summary>
	public class MenuBar : MenuStrip
	{
		private MenuItemCollection _menuItems;
		private VisualStyle _style;

		public MenuBar()
		{
			_menuItems = new MenuItemCollection();
			_menuItems.Mirror(Items);
			Style = VisualStyle.XP;
		}

		public MenuItemCollection MenuItems
		{
			get { return _menuItems; }
		}

		/// <summary>Plain draws the system menu look, IDE and XP the flat gradient one.</summary>
		public VisualStyle Style
		{
			get { return _style; }
			set
			{
				_style = value;
				RenderMode = value == VisualStyle.Plain ? ToolStripRenderMode.System : ToolStripRenderMode.Professional;
			}
		}
	}
}
