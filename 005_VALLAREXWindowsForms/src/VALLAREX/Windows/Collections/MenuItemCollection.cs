using System;
using System.Windows.Forms;

using VALLAREX.Windows.Forms;

namespace VALLAREX.Windows.Collections
{
	/// <summary>
	/// Typed list of the MenuBarItem entries of a MenuBar, of a submenu or of a PopupMenu.
	/// </summary>
	public class MenuItemCollection : CollectionWithEvents
	{
		public MenuBarItem Add(MenuBarItem pItem)
		{
			List.Add(pItem);
			return pItem;
		}

		public void Remove(MenuBarItem pItem)
		{
			List.Remove(pItem);
		}

		public int IndexOf(MenuBarItem pItem)
		{
			return List.IndexOf(pItem);
		}

		public MenuBarItem this[int pIndex]
		{
			get { return (MenuBarItem)List[pIndex]; }
		}

		/// <summary>Keeps pStrip holding the entries of this collection, in the same order.</summary>
		internal void Mirror(ToolStripItemCollection pStrip)
		{
			Inserted += delegate(int pIndex, object pValue) { pStrip.Insert(pIndex, ((MenuBarItem)pValue).StripItem); };
			Removed += delegate(int pIndex, object pValue) { pStrip.Remove(((MenuBarItem)pValue).StripItem); };
			Cleared += delegate() { pStrip.Clear(); };
		}
	}
}
