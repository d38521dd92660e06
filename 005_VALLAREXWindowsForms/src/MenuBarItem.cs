using System;
using System.Drawing;
using System.Windows.Forms;

using VALLAREX.Windows.Collections;

namespace VALLAREX.Windows.Forms
{
	/// <summary>
	/// One entry of a MenuBar, of a submenu or of the ToolsBar overflow menu, on a WinForms
	/// ToolStripMenuItem. Its MenuItems are its submenu; an entry whose text is "-" stands as a
	/// separator line.
	/// </summary>
	public class MenuBarItem : ToolStripMenuItem
	{
		private MenuItemCollection _menuItems;
		private ImageList _imageList;
		private int _imageIndex = -1;
		private ToolStripSeparator _separator;

		public MenuBarItem() : this(null)
		{
		}

		public MenuBarItem(string pText) : base(pText)
		{
			_menuItems = new MenuItemCollection();
			_menuItems.Mirror(DropDownItems);
		}

		/// <summary>The entries of the submenu, in order.</summary>
		public MenuItemCollection MenuItems
		{
			get { return _menuItems; }
		}

		/// <summary>Longer text of the entry, shown as its tool tip.</summary>
		public string Description
		{
			get { return ToolTipText; }
			set { ToolTipText = value; }
		}

		/// <summary>Whether the entry is shown when its menu is open.</summary>
		public new bool Visible
		{
			get { return Available; }
			set
			{
				Available = value;
				if (_separator != null)
					_separator.Available = value;
			}
		}

		/// <summary>With ImageIndex, gives the entry its image when none is set directly.</summary>
		public ImageList ImageList
		{
			get { return _imageList; }
			set { _imageList = value; ShowListImage(); }
		}

		public new int ImageIndex
		{
			get { return _imageIndex; }
			set { _imageIndex = value; ShowListImage(); }
		}

		private void ShowListImage()
		{
			if (Image == null && _imageList != null && _imageIndex >= 0 && _imageIndex < _imageList.Images.Count)
				Image = _imageList.Images[_imageIndex];
		}

		/// <summary>What stands for this entry in a strip: itself, or a separator line for "-".</summary>
		internal ToolStripItem StripItem
		{
			get
			{
				if (Text != "-")
					return this;
				if (_separator == null)
				{
					_separator = new ToolStripSeparator();
					_separator.Available = Available;
				}
				return _separator;
			}
		}
	}
}
