/*
 * Holds the state of one toolbar entry as a designer component: style, image or image-list index,
 * text, tooltip, shortcut, flags and drop-down menu items. Every constructor funnels into
 * Initialize, which sets the defaults and attaches an optional click handler. Most setters raise
 * PropertyChanged only when the new value differs, naming the changed Property, so listeners hear
 * only real changes. Tag, Dropped, ComboBox, Chevron, ItemRectangle and ToolBar are stored without
 * notice. PerformClick routes through OnClick to raise Click.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace VALLAREX.Windows.Forms
{
	/// <summary>
	/// Hidden from the toolbox but still visible on the design surface.
	/// </summary>
	[System.ComponentModel.ToolboxItem(false), DesignTimeVisible(true)]
	public class ToolsBarItem : System.ComponentModel.Component
	{
		protected ToolsBarItemStyle _style;

		private Image _image;
		private ImageList _imageList;
		private int _imageIndex;
		private string _text;
		private string _toolTip;
		private Keys _sCut;

		private ComboBox _comboBox;

		private bool _enabled;
		private bool _check;
		private bool _visible;
		private bool _dropped;
		private object _tag;

		private bool _isChevron;

		protected ToolsBar _parentToolBar; 
		
		protected Collections.MenuItemCollection _menuItems;
		
		protected Rectangle _rect;

		/// <summary>
		/// Passed with each PropertyChanged to name the property that changed; properties without
		/// an entry here never raise it.
		/// </summary>
		public enum Property {
			Style,
			Image, ImageList, ImageIndex,
			Text, ToolTip, Shortcut, 
			Enabled, Checked, Visible, Dropped, MenuItems
		}
		public delegate void PropChangeHandler(ToolsBarItem pItem, Property pProp);
		protected EventHandler _clickHandler;
		public event System.EventHandler Click;
		public event PropChangeHandler PropertyChanged;
		public ToolsBarItem()
		{
			Initialize(null,null,null, Keys.None, null, -1);
		}
		public ToolsBarItem(string pText)
		{
			Initialize(null,pText,null, Keys.None, null, -1);
		}
		public ToolsBarItem(string pText, EventHandler pClickHandler)
		{
			Initialize(null,pText,pClickHandler, Keys.None, null, -1);
		}
		public ToolsBarItem(string pText, EventHandler pClickHandler, int pImageListIndex)
		{
			Initialize(null,pText,pClickHandler, Keys.None, null, pImageListIndex);
		}
		public ToolsBarItem(Image pImage, EventHandler pClickHandler)
		{
			Initialize(pImage,null,pClickHandler, Keys.None, null, -1);
		}

		public ToolsBarItem(Image pImage, string pText, EventHandler pClickHandler, Keys pShortCut)
		{
			Initialize(pImage,pText,pClickHandler, pShortCut, null, -1);
		}
		public ToolsBarItem(string  pText, EventHandler pClickHandler, Keys pShortCut, int pImageListIndex)
		{
			Initialize(null, pText, pClickHandler, pShortCut, null, pImageListIndex);
		}

		public ToolsBarItem(Image pImage, EventHandler pClickHandler, Keys pShortCut)
		{
			Initialize(pImage, null, pClickHandler, pShortCut, null, -1);
		}
		public ToolsBarItem(Image pImage, EventHandler pClickHandler, Keys pShortCut, string pToolTip)
		{
			Initialize(pImage, null, pClickHandler, pShortCut, pToolTip, -1);
		}
		public ToolsBarItem(string pText, EventHandler pClickHandler, Keys pShortCut, string pToolTip, int pImageListIndex)
		{
			Initialize(null, pText, pClickHandler, pShortCut, pToolTip, pImageListIndex);
		}
		public ToolsBarItem(Image pImage, string pText, EventHandler pClickHandler, Keys pShortCut, string pToolTip)
		{
			Initialize(pImage, pText, pClickHandler, pShortCut, pToolTip, -1);
		}

		/// <summary>
		/// Shared body of every constructor. Style defaults to PushButton, and an image index of -1
		/// comes from constructors that take none. A fresh MenuItemCollection is created for each
		/// item, so two items never share one menu list.
		/// </summary>
		private void Initialize(Image pImage, string pText, EventHandler pClickHandler, Keys pShortCut, string pToolTip, int pImageListIndex)
		{
			_style = ToolsBarItemStyle.PushButton;
			_imageIndex = pImageListIndex;
			_image = pImage;
			_text = pText;
			// A null handler leaves Click without subscribers.
			if (pClickHandler != null)
				Click += pClickHandler;
			_sCut = pShortCut;
			_toolTip = pToolTip;
			_menuItems = new VALLAREX.Windows.Collections.MenuItemCollection();
			_enabled = true;
			_check = false;
			_visible = true;
			_dropped = false;
			_tag = null;
		}
		#region Public Properties
		internal bool Chevron
		{
			get { return _isChevron; }
			set { _isChevron = value; }
		}
		public Rectangle ItemRectangle
		{
			get	{ return _rect; }
			set	{ _rect = value; }
		}
		public object Tag
		{
			get { return _tag; }
			set { _tag = value; }
		}
		public ToolsBarItemStyle Style
		{
			get	{ return _style; }
			set
			{
				if (value != _style)
				{
					_style = value;
					OnPropertyChanged(Property.Style);
				}
			}
		}
		[DefaultValue(null)]
		public Image Image
		{
			get	{ return _image; }
			set
			{
				// Images are compared by reference, so assigning the same Image instance raises
				// nothing.
				if (value != _image)
				{
					_image = value;
					OnPropertyChanged(Property.Image);
				}
			}
		}
		[DefaultValue(null)]
		public ImageList ImageList
		{
			get	{ return _imageList; }
			set
			{
				if (value !=_imageList)
				{
					_imageList = value;
					OnPropertyChanged(Property.ImageList);
				}
			}
		}
		/// <summary>
		/// Matches the -1 that constructors without an index pass to Initialize.
		/// </summary>
		[DefaultValue(-1)]
		public int ImageIndex
		{
			get	{ return _imageIndex; }
			set
			{
				if (value != _imageIndex)
				{
					_imageIndex = value;
					OnPropertyChanged(Property.ImageIndex);
				}
			}
		}
		public string Text
		{
			get	{ return _text; }
			set
			{
				// String != compares content, so setting equal text raises nothing.
				if (value != _text)
				{
					_text = value;
					OnPropertyChanged(Property.Text);
				}
			}
		}
		public string ToolTip
		{
			get	{ return _toolTip; }
			set
			{
				if (value != _toolTip)
				{
					_toolTip = value;
					OnPropertyChanged(Property.ToolTip);
				}
			}
		}
		public Keys Shortcut
		{
			get	{ return _sCut; }
			set
			{
				if (_sCut != value)
				{
					_sCut = value;
					OnPropertyChanged(Property.Shortcut);
				}
			}
		}
		public ComboBox ComboBox
		{
			get	{ return _comboBox; }
			set	{ _comboBox = value; }
		}
		public bool Enabled
		{
			get { return _enabled; }
			set
			{
				if (value != _enabled)
				{
					_enabled = value;
					// Enabled is mirrored onto an attached ComboBox before listeners are told.
					if (ComboBox != null)
						ComboBox.Enabled = value;
					OnPropertyChanged(Property.Enabled);
				}
			}
		}
		public bool Checked
		{
			get { return _check; }
			set
			{
				if (value != _check)
				{
					_check = value;
					OnPropertyChanged(Property.Checked);
				}
			}
		}
		public bool Visible
		{
			get { return _visible; }
			set
			{
				if (value != _visible)
				{
					_visible = value;
					OnPropertyChanged(Property.Visible);
				}
			}
		}
		public bool Dropped
		{
			get { return _dropped; }
			// Changing Dropped raises no PropertyChanged.
			set { _dropped = value; }
		}
		/// <summary>
		/// Content serialization makes the designer write the collection's items rather than assign
		/// a new collection.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Collections.MenuItemCollection MenuItems
		{
			get	{ return _menuItems; }
			set
			{
				if (value != _menuItems)
				{
					_menuItems = value;
					OnPropertyChanged(Property.MenuItems);
				}
			}
		}
		
		public ToolsBar ToolBar
		{
			get	{ return _parentToolBar; }
			set	{ _parentToolBar = value; }
		}
		#endregion
		#region Overriden methods: OnPropertyChanged
		/// <summary>
		/// Public and virtual, so subclasses can add work or raise the event for any Property
		/// directly.
		/// </summary>
		public virtual void OnPropertyChanged(Property pProp)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, pProp);
		}

		#endregion
		#region Public Methods
		public void PerformClick()
		{
			// Raises Click as if the user had clicked, with empty event data.
			OnClick(this, System.EventArgs.Empty);
		}

		public virtual void OnClick(object pSender, System.EventArgs pArgs)
		{
			// The sender is always this item, whatever pSender was passed.
			if (Click != null)
				Click(this, pArgs);
		}
		#endregion		
	}
}
