using System;

using VALLAREX.Windows.Forms;

namespace VALLAREX.Windows.Collections
{
	/// <summary>
	/// Typed list of the ToolsBarItem buttons of one ToolsBar.
	/// </summary>
	public class ToolsBarItemCollection : CollectionWithEvents
	{
		public ToolsBarItem Add(ToolsBarItem pItem)
		{
			List.Add(pItem);
			return pItem;
		}

		public void Remove(ToolsBarItem pItem)
		{
			List.Remove(pItem);
		}

		public int IndexOf(ToolsBarItem pItem)
		{
			return List.IndexOf(pItem);
		}

		public ToolsBarItem this[int pIndex]
		{
			get { return (ToolsBarItem)List[pIndex]; }
		}
	}
}
