/*
 * A toolbar control built on CommandBar. It lays out ToolsBarItem entries left to right, paints
 * them for the current visual style and tracks which item is under the mouse. Items that do not
 * fit are moved behind a chevron that opens a PopupMenu. Any insert, removal, clear or item
 * property change runs Recalculate and then Invalidate, so each item's ItemRectangle and Chevron
 * flag are fresh before OnPaint, DrawItem and the hit tests read them. Mouse move sets _trackItem
 * through SwitchTrackingItem, and mouse down sets _selected. A press on the chevron posts
 * WM_OPERATEMENU, which WndProc turns into an OperateSubMenu call. Mouse up on any other pressed
 * item raises that item's click.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using VALLAREX.Windows.Win32;
using VALLAREX.Windows.Common;
using VALLAREX.Windows.Collections;

namespace VALLAREX.Windows.Forms
{
	[ToolboxBitmap(typeof(ToolsBar))]
	public class ToolsBar:CommandBar
	{
		/// <summary>
		/// Fallback image box that CalculateItemSize uses when an item has no Image; ImageList
		/// images are not measured there, so they are sized with this box.
		/// </summary>
		private const int MIN_HEIGHT = 16;
		private const int MIN_WIDTH = 16;
		/// <summary>
		/// Padding units: CalculateItemSize adds four of each to an item's size, and DrawItem
		/// insets the drawing rectangle by them.
		/// </summary>
		private const int HORIZ_GAP = 1;
		private const int VERT_GAP = 3;
		/// <summary>
		/// Space between the image and the text, used both when measuring and when placing the text
		/// rectangle.
		/// </summary>
		private const int IMG_TEXT_GAP = 4;
		private const int SEPARATOR_WIDTH = 8;
		/// <summary>
		/// Extra width that Recalculate adds for a drop-down button. OnPaint also subtracts it from
		/// Height to centre the grip marks vertically.
		/// </summary>
		private const int DROWPDOWN_ARROW_WIDTH = 14;
				
		/// <summary>
		/// Items in display order; indexes into this collection are what _trackItem holds, hidden
		/// items included.
		/// </summary>
		private ToolsBarItemCollection _toolItems;
		/// <summary>
		/// First visible item that overflowed in the last Recalculate, or null when everything
		/// fits; its rectangle is moved to the right edge and drawn as the chevron.
		/// </summary>
		private ToolsBarItem _chevronItem;
		protected bool _mouseOver;
		/// <summary>
		/// True from a mouse press on an item until Deselect; DrawItem uses it to give the tracked
		/// item its pressed look.
		/// </summary>
		protected bool _selected;
		/// <summary>
		/// When true, the next OnMouseMove is swallowed and the flag is reset instead of hit
		/// testing.
		/// </summary>
		protected bool _ignoreMouseMove;
		protected bool _rememberExpansion;
		protected bool _highlightInfrequent;
		protected bool _animateFirst;
		/// <summary>
		/// When set, OperateSubMenu keeps the pressed and tracked state after a popup returns with
		/// a zero result and only clears this flag.
		/// </summary>
		protected bool _dismissTransfer;
		/// <summary>
		/// Index of the hovered item in _toolItems, or -1 for none.
		/// </summary>
		protected int _trackItem;
		/// <summary>
		/// Offset used by OperateSubMenu for the IDE and XP popup anchor points, derived from the
		/// font height in the constructor.
		/// </summary>
		protected int _breadthGap;
		/// <summary>
		/// Assigned while OperateSubMenu builds and runs a popup and reset to null at its end;
		/// OnMouseUp does nothing while it is set.
		/// </summary>
		protected PopupMenu _popupMenu;
		private ToolTip _toolTip;

		/// <summary>
		/// Wires the collection events so that layout follows every change, and starts with the
		/// system menu font and no tracked item.
		/// </summary>
		public ToolsBar():base()
		{
			_toolItems = new ToolsBarItemCollection();

			// Marks the font as following the system menu font: OnPreferenceChanged refreshes it
			// only while this is set, and OperateSubMenu passes the font to the popup only when it
			// is not set.
			_defaultFont = true;
			base.Font = SystemInformation.MenuFont;
			// Must come after the font is assigned, since it reads Font.Height; for example, a 15
			// pixel font gives 15 / 3 + 1 = 6.
			_breadthGap = Font.Height / 3 + 1;
			_mouseOver = false;
			_ignoreMouseMove = false;
			_trackItem = -1;
			_selected = false;
			_rememberExpansion = true;
			_highlightInfrequent = true;

			// With these handlers, adding, clearing or removing items immediately triggers layout
			// and repaint.
			_toolItems.Inserted += new CollectionChange(OnCollectionInserted);
			_toolItems.Cleared += new CollectionClear(OnCollectionCleared);
			_toolItems.Removed += new CollectionChange(OnCollectionRemoved);

			_toolTip = new ToolTip();
			// Registers the control with an empty tip; SwitchTrackingItem later sets the tracked
			// item's text.
			_toolTip.SetToolTip(this, "");
		}
		
		/// <summary>
		/// Content serialization lets the designer write out the items themselves rather than a
		/// replacement collection.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Category("Behaviour")]
		public ToolsBarItemCollection ToolItems
		{
			get {return _toolItems;}
		}

		/// <summary>
		/// WM_USER + 1, a private window message posted to this control's own handle to open the
		/// chevron popup through WndProc.
		/// </summary>
		protected readonly int WM_OPERATEMENU = 0x0400 + 1;

		/// <summary>
		/// Places each visible item from x = 6 and leaves 20 pixels (2 + 12 + 6) at the right for
		/// the chevron. Example: with Width 200 the limit is 180, and items 50, 60 and 70 wide end
		/// at 56, 116 and 186. The third item passes 180, so it becomes the chevron item at X = 200
		/// - 18 = 182 with width 18. Nothing is done while Width is zero or negative.
		/// </summary>
		protected override void Recalculate()
		{
			int _width = this.Width;
			if(_width > 0)
			{
				int delta = 2;
				int _height = this.Height;

				int _gap = 6;
				_width -= delta + 12 + _gap;
				using(Graphics _graph = CreateGraphics())
				{
					// Reset on every pass so that a layout where everything fits leaves no
					// chevron.
					_chevronItem = null;
					foreach(ToolsBarItem _currentItem in _toolItems)
					{
						// Cleared for every item, hidden ones included, before the visible items
						// are tested again.
						_currentItem.Chevron = false;
						if(_currentItem.Visible)
						{
							int _tempWidth = 0;
							switch(_currentItem.Style)
							{
								case(ToolsBarItemStyle.Separator):
									_tempWidth = SEPARATOR_WIDTH;
									break;
								case(ToolsBarItemStyle.PushButton):
									Size _size = CalculateItemSize(_currentItem);
									_tempWidth = _size.Width;
									break;
								case(ToolsBarItemStyle.DropDownButton):
									_tempWidth = CalculateItemSize(_currentItem).Width + DROWPDOWN_ARROW_WIDTH;
									break;
								// Combo box items get width zero here, so they take no horizontal
								// space.
								case(ToolsBarItemStyle.ComboBox):
									break;
							}
							// Every item spans the full control height, whatever its measured
							// height.
							Rectangle _itemRectangle = new Rectangle(_gap, 0, _tempWidth, _height);
							_gap += _tempWidth;
	
							_currentItem.ItemRectangle = _itemRectangle;

							// The running right edge only grows, so once one item passes the
							// limit, every later visible item is flagged Chevron as well.
							if(_gap > _width)
							{
								// Only the first overflowing item is moved to the right edge as
								// the chevron; later flagged items keep their computed rectangles,
								// and DrawItem skips them.
								if(_chevronItem == null)
								{
									_chevronItem = _currentItem;
									_itemRectangle.Y = 0;
									_itemRectangle.Width = delta + 12 + 4;
									_itemRectangle.X = this.Width - _itemRectangle.Width;
									_itemRectangle.Height = _height;
									_currentItem.ItemRectangle = _itemRectangle;
								}
								_currentItem.Chevron = true;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Width is image width (or 16) + 4 + text width + 4, and height is the larger of image and
		/// text height + 12. Example: a 16x16 image with text measuring 40x15 gives 64x28. Null or
		/// empty text measures as zero, but the image-text gap is still added. Recalculate uses
		/// only the width.
		/// </summary>
		private Size CalculateItemSize(ToolsBarItem pItem)
		{
			SizeF _textSize;
			Size _size;
			if(pItem.Image != null)
			{
				_size = new Size(pItem.Image.Width, pItem.Image.Height);
			}
			else
				_size = new Size(MIN_WIDTH, MIN_HEIGHT);
			
			if(pItem.Text != null && pItem.Text != "")
			{
				using(Graphics _graph = CreateGraphics())
				{
					_textSize = _graph.MeasureString(pItem.Text, this.Font);
				}
			}
			else
				_textSize = new SizeF(0, 0);

			Size _returnSize = new Size(_size.Width + IMG_TEXT_GAP + (int)_textSize.Width, Math.Max(_size.Height, (int)_textSize.Height));
			_returnSize.Width += 4 * HORIZ_GAP;		//Horizontal gap
			_returnSize.Height += 4 * VERT_GAP;		//Vertical gap

			return _returnSize;
		}

		/// <summary>
		/// Overrides the base hook with no action, so a style change does not redo the layout here.
		/// </summary>
		protected override void StyleChange()
		{
			//Do nothing
		}
		
		/// <summary>
		/// Sets the base rotation angle before base.OnPaint runs, draws each visible item with its
		/// tracked state, then draws the grip at x 4 to 6. Items start at x 6, so the grip area
		/// stays clear of them.
		/// </summary>
		protected override void OnPaint(PaintEventArgs pArgs)
		{
			try
			{
				if(this.Direction == Direction.VerticalLeft)
					this.angle = -90;
				else
					this.angle = 0;

				base.OnPaint (pArgs);
				int _index = 0;
				foreach (ToolsBarItem _currentItem in _toolItems)
				{
					if(_currentItem.Visible)
						DrawItem(_currentItem, pArgs.Graphics, (_index == _trackItem));
					_index++;
				}
				switch (_style)
				{
					case VisualStyle.Plain:
						using(SolidBrush _lightBrush = new SolidBrush(ControlPaint.LightLight(BackColor)))
							using(SolidBrush _darkBrush = new SolidBrush(ControlPaint.DarkDark(BackColor)))
							{
								// Plain grip: a light two-pixel bar with a dark shadow to its
								// right and below it, running the full height.
								pArgs.Graphics.FillRectangle(_lightBrush, 4, 1 , 2, Height - 3);
								pArgs.Graphics.FillRectangle(_darkBrush, 5, 2, 1, Height - 3);
								pArgs.Graphics.FillRectangle(_darkBrush, 4, Height - 2, 2, 1);
							}
						break;
					case VisualStyle.IDE:
						using(SolidBrush _selectedBorderBrush = new SolidBrush(_selectedBorderColor))
						{	
							// IDE grip: eight one-pixel lines two pixels apart, starting at
							// (Height - 14) / 2; with Height 28 they fall at y = 7, 9, ..., 21.
							for(int i = 0; i < 8; i++)
								pArgs.Graphics.FillRectangle(_selectedBorderBrush, 4, i * 2 + (Height - DROWPDOWN_ARROW_WIDTH) / 2, 3, 1);
						}
						break;
					case VisualStyle.XP:
						using(SolidBrush _lightBrush = new SolidBrush(_backColorLight))
							using(SolidBrush _darkBrush = new SolidBrush(_highlightBorderColor))
							{
								// XP grip: four 2x2 dark dots four pixels apart, each with a light
								// dot offset by one pixel down and right.
								for(int i = 0; i < 4; i++)
								{
									pArgs.Graphics.FillRectangle(_lightBrush, 5, i * 4 + (Height - DROWPDOWN_ARROW_WIDTH) / 2 + 1, 2, 2);
									pArgs.Graphics.FillRectangle(_darkBrush, 4, i * 4 + (Height - DROWPDOWN_ARROW_WIDTH) / 2, 2, 2);
								}
							}
						break;
				}
			}
			catch(Exception _e)
			{
				// Rethrows as a plain Exception whose message is the original type name; the
				// original is kept as InnerException.
				throw new Exception(_e.GetType().ToString(), _e);
			}
		}

		/// <summary>
		/// Draws one item inside its ItemRectangle, inset by HORIZ_GAP on the left and VERT_GAP top
		/// and bottom. The look depends, in this order, on separator, enabled, tracked, pressed
		/// (_selected) and checked. Items flagged Chevron draw nothing unless they are the chevron
		/// item itself, which is drawn as a button with the arrow image.
		/// </summary>
		protected void DrawItem(ToolsBarItem pToolItem, Graphics pGraph, bool pTracked)
		{
			//Prepare the rectangle
			Rectangle _rect = pToolItem.ItemRectangle;
			if(!pToolItem.Chevron)
			{
				// Inner drawing rectangle; for example, an outer rectangle (6, 0, 64, 28) gives
				// (7, 3, 61, 22).
				Rectangle _rectangle = new Rectangle(_rect.X + HORIZ_GAP, _rect.Y + VERT_GAP, _rect.Width - 3, _rect.Height - 2 * VERT_GAP);

				// Separators draw a vertical line at the centre and return before any image or
				// text handling. IDE and Plain measure from the outer rectangle, XP from the inner
				// one.
				if(pToolItem.Style == ToolsBarItemStyle.Separator)
				{
					switch(_style)
					{
						case VisualStyle.IDE:
							using(Pen _pen = new Pen(ControlPaint.Dark(this.BackColor)))
								pGraph.DrawLine(_pen, _rect.Left + _rect.Width / 2, _rect.Top + VERT_GAP, _rect.Left + _rect.Width / 2, _rect.Top + _rect.Height - VERT_GAP);
							break;
						case VisualStyle.XP:
							using(Pen _pen2 = new Pen(Color.White))
								using(Pen _pen1 = new Pen(ColorManager.CalculateColor(this.BackColor, Color.White, 150)))
								{
									pGraph.DrawLine(_pen1, _rectangle.Left + _rectangle.Width / 2, _rectangle.Top + VERT_GAP, _rectangle.Left + _rectangle.Width / 2, _rectangle.Top + _rectangle.Height - VERT_GAP);
									pGraph.DrawLine(_pen2, _rectangle.Left + _rectangle.Width / 2 + 1, _rectangle.Top + VERT_GAP + 1, _rectangle.Left + _rectangle.Width / 2 + 1, _rectangle.Top + 1 + _rectangle.Height - VERT_GAP);
								}
							break;
						case VisualStyle.Plain:
							using(Pen _pen2 = new Pen(ControlPaint.LightLight(BackColor)))
								using(Pen _pen1 = new Pen(ControlPaint.DarkDark(BackColor)))
								{
									pGraph.DrawLine(_pen1, _rect.Left + _rect.Width / 2, _rect.Top + VERT_GAP, _rect.Left + _rect.Width / 2, _rect.Top + _rect.Height - VERT_GAP);
									pGraph.DrawLine(_pen2, _rect.Left + _rect.Width / 2 + 1, _rect.Top + VERT_GAP + 1, _rect.Left + _rect.Width / 2 + 1, _rect.Top + 1 + _rect.Height - VERT_GAP);
								}
							break;
					}
					return;
				}

				Image _image = null;
				//If the image is presented
				if(pToolItem.Image != null)
				{
					_image = pToolItem.Image;
				}
				//If the image is not presented then try to get from the image list it exists
				else if(pToolItem.ImageList != null && pToolItem.ImageIndex >= 0 && pToolItem.ImageList.Images.Count - 1 >= pToolItem.ImageIndex)
				{
					_image = pToolItem.ImageList.Images[pToolItem.ImageIndex];
				}

				//Prepare the string format
				Rectangle _stringRec = new Rectangle(_rectangle.X + IMG_TEXT_GAP + (_image != null ? _image.Width : 0), _rectangle.Y, _rectangle.Width, _rectangle.Height);
				StringFormat _format = new StringFormat();
				_format.Alignment = StringAlignment.Near;
				_format.LineAlignment = StringAlignment.Center;

				//If the item is enabled
				if(pToolItem.Enabled)
				{
					//If the item is selected by mouse
					if(pTracked)
					{
						//If it is opened
						if(_selected)
						{
							// Pressed state: the XP and IDE styles use the select colour, and
							// Plain draws a sunken bevel (dark top and left, light bottom and
							// right) with the image and text moved one extra pixel.
							switch(_style)
							{
								case VisualStyle.XP:
									using(Brush _brush = new LinearGradientBrush(_rectangle, _highlightBackSelect, _highlightBackDark, 90, true))
										pGraph.FillRectangle(_brush, _rectangle);
									using(Pen _pen = new Pen(_highlightBorderColor))
										pGraph.DrawRectangle(_pen, _rectangle);
									if(_image != null)
										pGraph.DrawImage(_image, _rectangle.X + 2 * HORIZ_GAP + 1, _rectangle.Y + (_rectangle.Height - _image.Height) / 2 + 1);
									if(pToolItem.Text != null)
										pGraph.DrawString(pToolItem.Text, this.Font, new SolidBrush(_textColor), _stringRec, _format);
									break;
								case VisualStyle.IDE:
									using(Brush _brush = new SolidBrush(_highlightBackSelect))
										pGraph.FillRectangle(_brush, _rectangle);
									using(Pen _pen = new Pen(_highlightBackDark))
										pGraph.DrawRectangle(_pen, _rectangle);
									if(_image != null)
										pGraph.DrawImage(_image, _rectangle.X + 2 * HORIZ_GAP + 1, _rectangle.Y + (_rectangle.Height - _image.Height) / 2 + 1);
									if(pToolItem.Text != null)
										pGraph.DrawString(pToolItem.Text, this.Font, new SolidBrush(_textColor), _stringRec, _format);
									break;
								case VisualStyle.Plain:
									using(Brush _brush = new SolidBrush(this.BackColor))
										pGraph.FillRectangle(_brush, _rectangle);
									using(Pen _penLight = new Pen(ControlPaint.LightLight(BackColor)))
										using(Pen _penDark = new Pen(ControlPaint.DarkDark(BackColor)))
									{
										pGraph.DrawLine(_penDark, _rectangle.Left, _rectangle.Bottom, _rectangle.Left, _rectangle.Top);
										pGraph.DrawLine(_penDark, _rectangle.Left, _rectangle.Top, _rectangle.Right, _rectangle.Top);
										pGraph.DrawLine(_penLight, _rectangle.Right, _rectangle.Top, _rectangle.Right, _rectangle.Bottom);
										pGraph.DrawLine(_penLight, _rectangle.Right, _rectangle.Bottom, _rectangle.Left, _rectangle.Bottom);
									}
									if(_image != null)
										pGraph.DrawImage(_image, _rectangle.X + 2 * HORIZ_GAP + 2, _rectangle.Y + (_rectangle.Height - _image.Height) / 2 + 2);
									if(pToolItem.Text != null)
									{
										_stringRec.X += 1;
										_stringRec.Y += 1;
										pGraph.DrawString(pToolItem.Text, this.Font, new SolidBrush(_textColor), _stringRec, _format);
									}
									break;
							}
							return;
						}

						//If it is checked
						if(pToolItem.Checked)
						{
							// Tracked and checked but not pressed: drawn the same as the pressed
							// state.
							switch(_style)
							{
								case VisualStyle.XP:
									using(Brush _brush = new LinearGradientBrush(_rectangle, _highlightBackSelect, _highlightBackDark, 90, true))
										pGraph.FillRectangle(_brush, _rectangle);
									using(Pen _pen = new Pen(_highlightBorderColor))
										pGraph.DrawRectangle(_pen, _rectangle);
									if(_image != null)
										pGraph.DrawImage(_image, _rectangle.X + 2 * HORIZ_GAP + 1, _rectangle.Y + (_rectangle.Height - _image.Height) / 2 + 1);
									if(pToolItem.Text != null)
										pGraph.DrawString(pToolItem.Text, this.Font, new SolidBrush(_textColor), _stringRec, _format);
									break;
								case VisualStyle.IDE:
									using(Brush _brush = new SolidBrush(_highlightBackSelect))
										pGraph.FillRectangle(_brush, _rectangle);
									using(Pen _pen = new Pen(_highlightBackDark))
										pGraph.DrawRectangle(_pen, _rectangle);
									if(_image != null)
										pGraph.DrawImage(_image, _rectangle.X + 2 * HORIZ_GAP + 1, _rectangle.Y + (_rectangle.Height - _image.Height) / 2 + 1);
									if(pToolItem.Text != null)
										pGraph.DrawString(pToolItem.Text, this.Font, new SolidBrush(_textColor), _stringRec, _format);
									break;
								case VisualStyle.Plain:
									using(Brush _brush = new SolidBrush(this.BackColor))
										pGraph.FillRectangle(_brush, _rectangle);
									using(Pen _penLight = new Pen(ControlPaint.LightLight(BackColor)))
										using(Pen _penDark = new Pen(ControlPaint.DarkDark(BackColor)))
									{
										pGraph.DrawLine(_penDark, _rectangle.Left, _rectangle.Bottom, _rectangle.Left, _rectangle.Top);
										pGraph.DrawLine(_penDark, _rectangle.Left, _rectangle.Top, _rectangle.Right, _rectangle.Top);
										pGraph.DrawLine(_penLight, _rectangle.Right, _rectangle.Top, _rectangle.Right, _rectangle.Bottom);
										pGraph.DrawLine(_penLight, _rectangle.Right, _rectangle.Bottom, _rectangle.Left, _rectangle.Bottom);
									}
									if(_image != null)
										pGraph.DrawImage(_image, _rectangle.X + 2 * HORIZ_GAP + 2, _rectangle.Y + (_rectangle.Height - _image.Height) / 2 + 2);
									if(pToolItem.Text != null)
									{
										_stringRec.X += 1;
										_stringRec.Y += 1;
										pGraph.DrawString(pToolItem.Text, this.Font, new SolidBrush(_textColor), _stringRec, _format);
									}
									break;
							}
							return;
						}

						// Plain hover, with no press and no check: a raised bevel (light top and
						// left, dark bottom and right).
						switch(_style)
						{
							case VisualStyle.XP:
								using(Brush _brush = new LinearGradientBrush(_rectangle, _highlightBackLight, _highlightBackDark, 90, true))
									pGraph.FillRectangle(_brush, _rectangle);
								using(Pen _pen = new Pen(_highlightBorderColor))
									pGraph.DrawRectangle(_pen, _rectangle);
								if(_image != null)
									pGraph.DrawImage(_image, _rectangle.X + 2 * HORIZ_GAP + 1, _rectangle.Y + (_rectangle.Height - _image.Height) / 2 + 1);
								if(pToolItem.Text != null)
									pGraph.DrawString(pToolItem.Text, this.Font, new SolidBrush(_textColor), _stringRec, _format);
								break;
							case VisualStyle.IDE:
								using(Brush _brush = new SolidBrush(_highlightBackLight))
									pGraph.FillRectangle(_brush, _rectangle);
								using(Pen _pen = new Pen(_highlightBackDark))
									pGraph.DrawRectangle(_pen, _rectangle);
								// IDE hover draws a shadow first: a copy of the image in which
								// every pixel whose colour is not all-zero ARGB is painted one
								// fixed colour. The copy is drawn one pixel down and right, and
								// the real image is then drawn at the base position on top of it.
								if(_image != null)
								{
									Bitmap _bitmap = new Bitmap(_image);
									Color _fore = Color.FromArgb(154, 156, 146);
									Color _back = Color.FromArgb(0, 0, 0, 0);
									for(int i = 0; i < _image.Width; i++)
										for(int j = 0; j < _image.Height; j++)
											if(_bitmap.GetPixel(i, j) != _back)
												_bitmap.SetPixel(i, j, _fore);
									pGraph.DrawImage(_bitmap, _rectangle.X + 2 * HORIZ_GAP + 1, _rectangle.Y + (_rectangle.Height - _image.Height) / 2 + 1);
									pGraph.DrawImage(_image, _rectangle.X + 2 * HORIZ_GAP, _rectangle.Y + (_rectangle.Height - _image.Height) / 2);
								}
								if(pToolItem.Text != null)
									pGraph.DrawString(pToolItem.Text, this.Font, new SolidBrush(_textColor), _stringRec, _format);
								break;
							case VisualStyle.Plain:
								using(Brush _brush = new SolidBrush(this.BackColor))
									pGraph.FillRectangle(_brush, _rectangle);
								using(Pen _penLight = new Pen(ControlPaint.LightLight(BackColor)))
									using(Pen _penDark = new Pen(ControlPaint.DarkDark(BackColor)))
									{
										pGraph.DrawLine(_penLight, _rectangle.Left, _rectangle.Bottom, _rectangle.Left, _rectangle.Top);
										pGraph.DrawLine(_penLight, _rectangle.Left, _rectangle.Top, _rectangle.Right, _rectangle.Top);
										pGraph.DrawLine(_penDark, _rectangle.Right, _rectangle.Top, _rectangle.Right, _rectangle.Bottom);
										pGraph.DrawLine(_penDark, _rectangle.Right, _rectangle.Bottom, _rectangle.Left, _rectangle.Bottom);
									}
								if(_image != null)
									pGraph.DrawImage(_image, _rectangle.X + 2 * HORIZ_GAP + 1, _rectangle.Y + (_rectangle.Height - _image.Height) / 2 + 1);
								if(pToolItem.Text != null)
									pGraph.DrawString(pToolItem.Text, this.Font, new SolidBrush(_textColor), _stringRec, _format);
								break;
						}
						return;
					}
					
					//Else if it non tracked
					else
					{
						// Checked but not hovered; XP reverses the gradient direction (-90)
						// compared with the hover state.
						if(pToolItem.Checked)
						{
							switch(_style)
							{
								case VisualStyle.XP:
									using(Brush _brush = new LinearGradientBrush(_rectangle, _highlightBackSelect, _highlightBackDark, -90, true))
										pGraph.FillRectangle(_brush, _rectangle);
									using(Pen _pen = new Pen(_highlightBorderColor))
										pGraph.DrawRectangle(_pen, _rectangle);
									if(_image != null)
										pGraph.DrawImage(_image, _rectangle.X + 2 * HORIZ_GAP + 1, _rectangle.Y + (_rectangle.Height - _image.Height) / 2 + 1);
									if(pToolItem.Text != null)
										pGraph.DrawString(pToolItem.Text, this.Font, new SolidBrush(_textColor), _stringRec, _format);
									break;
								case VisualStyle.IDE:
									using(Brush _brush = new SolidBrush(_highlightBackLight))
										pGraph.FillRectangle(_brush, _rectangle);
									using(Pen _pen = new Pen(_highlightBackDark))
										pGraph.DrawRectangle(_pen, _rectangle);
									if(_image != null)
										pGraph.DrawImage(_image, _rectangle.X + 2 * HORIZ_GAP + 1, _rectangle.Y + (_rectangle.Height - _image.Height) / 2 + 1);
									if(pToolItem.Text != null)
										pGraph.DrawString(pToolItem.Text, this.Font, new SolidBrush(_textColor), _stringRec, _format);
									break;
								case VisualStyle.Plain:
									using(Brush _brush = new SolidBrush(this.BackColor))
										pGraph.FillRectangle(_brush, _rectangle);
									using(Pen _penLight = new Pen(ControlPaint.LightLight(BackColor)))
										using(Pen _penDark = new Pen(ControlPaint.DarkDark(BackColor)))
										{
											pGraph.DrawLine(_penDark, _rectangle.Left, _rectangle.Bottom, _rectangle.Left, _rectangle.Top);
											pGraph.DrawLine(_penDark, _rectangle.Left, _rectangle.Top, _rectangle.Right, _rectangle.Top);
											pGraph.DrawLine(_penLight, _rectangle.Right, _rectangle.Top, _rectangle.Right, _rectangle.Bottom);
											pGraph.DrawLine(_penLight, _rectangle.Right, _rectangle.Bottom, _rectangle.Left, _rectangle.Bottom);
										}
									if(_image != null)
										pGraph.DrawImage(_image, _rectangle.X + 2 * HORIZ_GAP + 2, _rectangle.Y + (_rectangle.Height - _image.Height) / 2 + 2);
									if(pToolItem.Text != null)
									{
										_stringRec.X += 1;
										_stringRec.Y += 1;
										pGraph.DrawString(pToolItem.Text, this.Font, new SolidBrush(_textColor), _stringRec, _format);
									}
									break;
							}
							return;
						}

						// Normal state: IDE and XP draw only the image and text, while Plain adds
						// a raised bevel only in block mode.
						switch(_style)
						{
							case VisualStyle.IDE:
							case VisualStyle.XP:
								if(_image != null)
									pGraph.DrawImage(_image, _rectangle.X + 2 * HORIZ_GAP + 1, _rectangle.Y + (_rectangle.Height - _image.Height) / 2 + 1);
								if(pToolItem.Text != null)
									pGraph.DrawString(pToolItem.Text, this.Font, new SolidBrush(_textColor), _stringRec, _format);
								break;
							case VisualStyle.Plain:
								if(_plainAsBlock)
								{
									using(Pen _penLight = new Pen(ControlPaint.LightLight(BackColor)))
										using(Pen _penDark = new Pen(ControlPaint.DarkDark(BackColor)))
										{
											pGraph.DrawLine(_penLight, _rectangle.Left, _rectangle.Bottom, _rectangle.Left, _rectangle.Top);
											pGraph.DrawLine(_penLight, _rectangle.Left, _rectangle.Top, _rectangle.Right, _rectangle.Top);
											pGraph.DrawLine(_penDark, _rectangle.Right, _rectangle.Top, _rectangle.Right, _rectangle.Bottom);
											pGraph.DrawLine(_penDark, _rectangle.Right, _rectangle.Bottom, _rectangle.Left, _rectangle.Bottom);
										}
								}
								if(_image != null)
									pGraph.DrawImage(_image, _rectangle.X + 2 * HORIZ_GAP + 1, _rectangle.Y + (_rectangle.Height - _image.Height) / 2 + 1);
								if(pToolItem.Text != null)
									pGraph.DrawString(pToolItem.Text, this.Font, new SolidBrush(_textColor), _stringRec, _format);
								break;
						}
						return;
					}
				}

				//Else the item is disabled
				else
				{
					// Disabled items: in Plain style a white copy of the text, one pixel down and
					// right, is drawn under the gray text as an embossed shadow. The image goes
					// through ControlPaint.DrawImageDisabled.
					if(_style == VisualStyle.Plain)
					{
						if(_plainAsBlock)
						{
							using(Pen _penLight = new Pen(ControlPaint.LightLight(BackColor)))
								using(Pen _penDark = new Pen(ControlPaint.DarkDark(BackColor)))
								{
									pGraph.DrawLine(_penLight, _rectangle.Left, _rectangle.Bottom, _rectangle.Left, _rectangle.Top);
									pGraph.DrawLine(_penLight, _rectangle.Left, _rectangle.Top, _rectangle.Right, _rectangle.Top);
									pGraph.DrawLine(_penDark, _rectangle.Right, _rectangle.Top, _rectangle.Right, _rectangle.Bottom);
									pGraph.DrawLine(_penDark, _rectangle.Right, _rectangle.Bottom, _rectangle.Left, _rectangle.Bottom);
								}
						}
						Rectangle _textRect = _stringRec;
						_textRect.Offset(1, 1);
						pGraph.DrawString(pToolItem.Text, this.Font, Brushes.White, _textRect, _format);
					}
					pGraph.DrawString(pToolItem.Text, this.Font, new SolidBrush(SystemColors.GrayText), _stringRec, _format);
					if(_image != null)
						ControlPaint.DrawImageDisabled(pGraph, _image, _rectangle.X + 2 * HORIZ_GAP + 1, _rectangle.Y + (_rectangle.Height - _image.Height) / 2 + 1, SystemColors.HighlightText);
				}
			}
			//Else the item is for chevron
			else if (pToolItem == _chevronItem)
			{
				// Chevron button: a one-pixel inset of the 18-pixel rectangle that Recalculate
				// assigns.
				Rectangle _rectangle = new Rectangle(_rect.X + 1, _rect.Y + 1, _rect.Width - 2, _rect.Height - 2);

				if(_style == VisualStyle.Plain && _plainAsBlock)
				{
					using(Brush _brush = new SolidBrush(this.BackColor))
						pGraph.FillRectangle(_brush, _rectangle);

					if(_selected)
					{
						using(Pen _penLight = new Pen(ControlPaint.LightLight(BackColor)))
							using(Pen _penDark = new Pen(ControlPaint.DarkDark(BackColor)))
							{
								pGraph.DrawLine(_penDark, _rectangle.Left, _rectangle.Bottom, _rectangle.Left, _rectangle.Top);
								pGraph.DrawLine(_penDark, _rectangle.Left, _rectangle.Top, _rectangle.Right, _rectangle.Top);
								pGraph.DrawLine(_penLight, _rectangle.Right, _rectangle.Top, _rectangle.Right, _rectangle.Bottom);
								pGraph.DrawLine(_penLight, _rectangle.Right, _rectangle.Bottom, _rectangle.Left, _rectangle.Bottom);
							}
					}
					else
					{
						using(Pen _penLight = new Pen(ControlPaint.LightLight(BackColor)))
							using(Pen _penDark = new Pen(ControlPaint.DarkDark(BackColor)))
							{
								pGraph.DrawLine(_penLight, _rectangle.Left, _rectangle.Bottom, _rectangle.Left, _rectangle.Top);
								pGraph.DrawLine(_penLight, _rectangle.Left, _rectangle.Top, _rectangle.Right, _rectangle.Top);
								pGraph.DrawLine(_penDark, _rectangle.Right, _rectangle.Top, _rectangle.Right, _rectangle.Bottom);
								pGraph.DrawLine(_penDark, _rectangle.Right, _rectangle.Bottom, _rectangle.Left, _rectangle.Bottom);
							}
					}
				}

				// Hover and press highlight for the chevron. The brush is created per style and
				// released after the switch, because Plain block mode leaves it null.
				if(pTracked)
				{
					Brush _brush = null;
					switch(_style)
					{
						case VisualStyle.XP:
							if(!_selected)
								_brush = new LinearGradientBrush(_rectangle, _highlightBackLight, _highlightBackDark, 90, true);
							else
								_brush = new LinearGradientBrush(_rectangle, _highlightBackSelect, _highlightBackDark, 90, true);
							pGraph.FillRectangle(_brush, _rectangle);
							using(Pen _pen = new Pen(_highlightBorderColor))
								pGraph.DrawRectangle(_pen, _rectangle);
							break;
						case VisualStyle.IDE:
							if(!_selected)
								_brush = new SolidBrush(_highlightBackLight);
							else
								_brush = new SolidBrush(_highlightBackSelect);
							pGraph.FillRectangle(_brush, _rectangle);
							using(Pen _pen = new Pen(_highlightBackDark))
								pGraph.DrawRectangle(_pen, _rectangle);
							break;
						case VisualStyle.Plain:
							if(!_plainAsBlock)
							{
								_brush = new SolidBrush(this.BackColor);
								pGraph.FillRectangle(_brush, _rectangle);
								if(_selected)
								{
									using(Pen _penLight = new Pen(ControlPaint.LightLight(BackColor)))
										using(Pen _penDark = new Pen(ControlPaint.DarkDark(BackColor)))
										{
											pGraph.DrawLine(_penDark, _rectangle.Left, _rectangle.Bottom, _rectangle.Left, _rectangle.Top);
											pGraph.DrawLine(_penDark, _rectangle.Left, _rectangle.Top, _rectangle.Right, _rectangle.Top);
											pGraph.DrawLine(_penLight, _rectangle.Right, _rectangle.Top, _rectangle.Right, _rectangle.Bottom);
											pGraph.DrawLine(_penLight, _rectangle.Right, _rectangle.Bottom, _rectangle.Left, _rectangle.Bottom);
										}
								}
								else
								{
									using(Pen _penLight = new Pen(ControlPaint.LightLight(BackColor)))
										using(Pen _penDark = new Pen(ControlPaint.DarkDark(BackColor)))
										{
											pGraph.DrawLine(_penLight, _rectangle.Left, _rectangle.Bottom, _rectangle.Left, _rectangle.Top);
											pGraph.DrawLine(_penLight, _rectangle.Left, _rectangle.Top, _rectangle.Right, _rectangle.Top);
											pGraph.DrawLine(_penDark, _rectangle.Right, _rectangle.Top, _rectangle.Right, _rectangle.Bottom);
											pGraph.DrawLine(_penDark, _rectangle.Right, _rectangle.Bottom, _rectangle.Left, _rectangle.Bottom);
										}
								}
							}
							break;
					}
					if(_brush != null)
						_brush.Dispose();
				}

				// The arrow image is centred on the assumption that it is 12 pixels wide, and
				// shifts one pixel right and down while pressed. Example: rectangle X 183 and
				// width 16 give x = 185.
				int _a = _rectangle.Top;
				int _b = _rectangle.X + (_rectangle.Width - 12) / 2;
				if(_selected)
				{
					_b++;
					_a++;
				}
				pGraph.DrawImage(_images.Images[3], _b, _a);
			}
		}

		protected void OnCollectionCleared()
		{
			Recalculate();
			Invalidate();
		}

		protected void OnCollectionInserted(int pIndex, object pValue)
		{
			ToolsBarItem _item = pValue as ToolsBarItem;
			// Hooks the new item's property changes so that any later edit also runs layout and
			// repaint.
			_item.PropertyChanged += new ToolsBarItem.PropChangeHandler(OnCommandChanged);

			Recalculate();
			Invalidate();
		}

		protected void OnCollectionRemoved(int pIndex, object pValue)
		{
			Recalculate();
			Invalidate();
		}

		protected void OnCommandChanged(ToolsBarItem pItem, ToolsBarItem.Property pProp)
		{
			Recalculate();
			Invalidate();
		}

		/// <summary>
		/// A swallowed move still reaches base.OnMouseMove; only the hit testing is skipped.
		/// </summary>
		protected override void OnMouseMove(MouseEventArgs pArgs)
		{
			if(_ignoreMouseMove)
				_ignoreMouseMove = false;
			else
				ProcessMouseMove(pArgs);
			base.OnMouseMove (pArgs);
		}

		/// <summary>
		/// Hover is dropped on leave only when nothing is pressed, so a pressed item keeps its
		/// tracked look.
		/// </summary>
		protected override void OnMouseLeave(EventArgs pArgs)
		{
			_mouseOver = false;
			//No item tracked, item is not selected
			if(_trackItem != -1 && !_selected)
				_trackItem = SwitchTrackingItem(_trackItem, -1);
			base.OnMouseLeave (pArgs);
		}

		protected override void OnMouseDown(MouseEventArgs pArgs)
		{
			ProcessMouseDown(pArgs.X, pArgs.Y);
			base.OnMouseDown (pArgs);
		}

		/// <summary>
		/// Acts on the tracked index instead of hit testing the release point. It runs only while
		/// an item is pressed and no popup is running. The item is redrawn as hovered, since
		/// _selected is now false, and then clicked. The chevron gets no click because its press
		/// already opened the popup.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs pArgs)
		{
			if(_trackItem != -1 && _selected && _popupMenu == null)
			{
				Deselect();
				using(Graphics _graph = CreateGraphics())
					DrawItem(_toolItems[_trackItem], _graph, true);

				if(_toolItems[_trackItem] != _chevronItem)
					OnClicked(_toolItems[_trackItem], pArgs);
			}
			
			base.OnMouseUp (pArgs);
		}

		/// <summary>
		/// On the first move after entering, registers TrackMouseEvent with flag 2 (TME_LEAVE) so
		/// that a mouse-leave notification arrives; _mouseOver prevents registering again. Hit
		/// testing happens only while the parent form holds focus.
		/// </summary>
		protected void ProcessMouseMove(MouseEventArgs pArgs)
		{
			if(!_mouseOver)
			{
				TRACKMOUSEEVENTS _mouseEvent = new TRACKMOUSEEVENTS();
				_mouseEvent.cbSize = 16;
				_mouseEvent.dwFlags = 2;
				_mouseEvent.hWnd = this.Handle;
				_mouseEvent.dwHoverTime = 0;
				User32.TrackMouseEvent (ref _mouseEvent);
				_mouseOver = true;
			}
			Form _parentForm = FindForm();
			if(_parentForm != null && _parentForm.ContainsFocus)
			{
				Point _point = new Point(pArgs.X, pArgs.Y);
				int _index = 0;
				// _index counts hidden items too, so it stays equal to the collection position. A
				// hit on an enabled item, or on the chevron, breaks out before the increment. A
				// hit on a disabled item is passed over.
				foreach (ToolsBarItem _currentItem in _toolItems)
				{
					if(!_currentItem.Visible)
						_index++;
					else
					{
						if(_currentItem.ItemRectangle.Contains(_point))
						{
							if(_currentItem.Enabled || _chevronItem == _currentItem)
							{
								// Moving within the already tracked item breaks out without a
								// redraw.
								if(_trackItem == _index)
									break;
								_trackItem = SwitchTrackingItem(_trackItem, _index);
								break;
							}
						}
						_index++;
					}
				}
				// Reaching Count means no eligible item is under the mouse, so tracking is
				// cleared.
				if(_index == _toolItems.Count)
					_trackItem = SwitchTrackingItem(_trackItem, -1);
			}
		}

		/// <summary>
		/// Marks the bar as pressed and redraws the item under the point as pressed. It does not
		/// change _trackItem, so it relies on an earlier mouse move having tracked that item.
		/// Disabled items other than the chevron are ignored.
		/// </summary>
		protected void ProcessMouseDown(int pX, int pY)
		{
			Point _point = new Point(pX, pY);
			int _index = 0;
			foreach (ToolsBarItem _currentItem in _toolItems)
			{
				if(!_currentItem.Visible)
					_index++;
				else
				{
					if(_currentItem.ItemRectangle.Contains(_point))
					{
						if(_currentItem.Enabled || _chevronItem == _currentItem)
						{
							_selected = true;
							using(Graphics _graph = CreateGraphics())
								DrawItem(_currentItem, _graph, true);

							//If there is a click on chevron then operate the submenu
							if(_chevronItem == _currentItem)
								User32.PostMessage(Handle, WM_OPERATEMENU, 1, 0);
							break;
						}
					}
					_index++;
				}
			}
		}

		/// <summary>
		/// Redraws the old item as normal, records and redraws the new one with its tooltip, then
		/// invalidates the whole bar. It returns the new index, which callers also assign to
		/// _trackItem; -1 on either side means none.
		/// </summary>
		protected int SwitchTrackingItem(int pOldItem, int pNewItem)
		{
			// Clears the previous item's tip so that an untracked bar shows none.
			_toolTip.RemoveAll();
			using(Graphics _graph = CreateGraphics())
			{
				if(pOldItem != -1)
					DrawItem(_toolItems[pOldItem], _graph, false);

				_trackItem = pNewItem;
				if(_trackItem != -1)
				{
					_toolTip.SetToolTip(this, _toolItems[_trackItem].ToolTip);
					DrawItem(_toolItems[_trackItem], _graph, true);
				}
				Invalidate();
			}
			return _trackItem;
		}

		/// <summary>
		/// Runs only while the font follows the system menu font; the layout is redone because text
		/// widths depend on that font.
		/// </summary>
		protected override void OnPreferenceChanged(Object pSender, Microsoft.Win32.UserPreferenceChangedEventArgs pArgs)
		{
			if(_defaultFont)
			{
				Font = SystemInformation.MenuFont;
				Recalculate();
				Invalidate();
			}
		}

		protected void OnClicked(ToolsBarItem pItem, MouseEventArgs pArgs)
		{
			if(pItem != null)
				pItem.OnClick(this, pArgs);
		}

		protected void Deselect()
		{
			_selected = false;
		}

		/// <summary>
		/// The base handler runs first; the custom message then opens the popup for the tracked
		/// item, if one is tracked.
		/// </summary>
		protected override void WndProc(ref Message pMsg)
		{
			base.WndProc (ref pMsg);
			if(pMsg.Msg == WM_OPERATEMENU)
			{
				if(_trackItem != -1)
					OperateSubMenu(_toolItems[_trackItem], pMsg.LParam != IntPtr.Zero, pMsg.WParam != IntPtr.Zero);
			}
		}

		/// <summary>
		/// Computes two screen anchor points at the item's far corners, pulled inward for IDE and
		/// XP, and the bar thickness as the popup width. Horizontally, a 28-high rectangle gives 28
		/// - 2 = 26. The popup takes the bar's style, the colours that are not at default and the
		/// animation settings.
		/// </summary>
		internal void OperateSubMenu(ToolsBarItem pItem, bool pSelectFirst, bool pTrackRemove)
		{
			Rectangle _chevRectangle = pItem.ItemRectangle;
			Point _a;
			if(_style == VisualStyle.IDE || _style == VisualStyle.XP)
			{
				if(Direction == Direction.VerticalLeft)
					_a = PointToScreen(new Point(_chevRectangle.Left + HORIZ_GAP, _chevRectangle.Bottom - VERT_GAP - 2));
				else
					_a = PointToScreen(new Point(_chevRectangle.Right - _breadthGap, _chevRectangle.Top + 2 * HORIZ_GAP - 1));
			}
			else
			{
				if(Direction == Direction.VerticalLeft)
					_a = PointToScreen(new Point(_chevRectangle.Left + HORIZ_GAP, _chevRectangle.Bottom));
				else
					_a = PointToScreen(new Point(_chevRectangle.Right, _chevRectangle.Top));
			}
			
			Point _b;
			if(_style == VisualStyle.IDE || _style == VisualStyle.XP)
			{
				if(Direction == Direction.VerticalLeft)
					_b = PointToScreen(new Point(_chevRectangle.Left + HORIZ_GAP, _chevRectangle.Top + _breadthGap + VERT_GAP - 1));
				else
					_b = PointToScreen(new Point(_chevRectangle.Right - _breadthGap, _chevRectangle.Bottom + VERT_GAP + 1));
			}
			else
			{
				if(Direction == Direction.VerticalLeft)
					_b = PointToScreen(new Point(_chevRectangle.Left + HORIZ_GAP, _chevRectangle.Top));
				else
					_b = PointToScreen(new Point(_chevRectangle.Right, _chevRectangle.Bottom));
			}

			int _width;
			if(Direction == Direction.VerticalLeft)
				_width = _chevRectangle.Width - 2 * HORIZ_GAP;
			else
				_width = _chevRectangle.Height - 2 * HORIZ_GAP;

			_popupMenu = new PopupMenu();
			_popupMenu.Style = this.Style;

			int _result = 0;
			_popupMenu.RememberExpansion = _rememberExpansion;
			_popupMenu.HighlightInfrequent = _highlightInfrequent;

			if(!_defaultSelectedBackColor)
				_popupMenu.BackColor = _selectedBackColor;
			if(!_defaultSelectedTextColor)
				_popupMenu.TextColor = _selectedTextColor;
			if(!_defaultHighlightTextColor)
				_popupMenu.HighlightTextColor = _highlightTextColor;
			if(!_defaultHighlightBackColor)
				_popupMenu.HighlightColor = _highlightBackColor;

			if(!_defaultFont)
				_popupMenu.Font = this.Font;
			
			_popupMenu.Animate = _animate;
			_popupMenu.AnimateStyle = _animateStyle;
			_popupMenu.AnimateTime = _animateTime;

			// Menu entries are built from the chevron item to the end of the collection, hidden
			// items included with their Visible flag copied. Separators become "-" entries.
			MenuItemCollection _menuItems = new MenuItemCollection();
			bool _chevFound = false;
			bool _first = false;
			foreach (ToolsBarItem _toolBarItem in _toolItems)
			{
				if(!_chevFound && _toolBarItem == _chevronItem)
				{
					_chevFound = true;
					_first = true;
				}
				
				if(_chevFound)
				{
					MenuBarItem _menuBarItem = new MenuBarItem();
					if(_toolBarItem.Style == ToolsBarItemStyle.Separator)
					{
						_menuBarItem.Text = "-";
					}
					else
						_menuBarItem.Text = _toolBarItem.Text;
					_menuBarItem.Image = _toolBarItem.Image;
					_menuBarItem.ImageList = _toolBarItem.ImageList;
					_menuBarItem.ImageIndex = _toolBarItem.ImageIndex;
					_menuBarItem.Enabled = _toolBarItem.Enabled;
					_menuBarItem.Visible = _toolBarItem.Visible;
					_menuBarItem.Checked = _toolBarItem.Checked;
					// The menu entry raises the same OnClick handler as the toolbar item.
					_menuBarItem.Click += new EventHandler(_toolBarItem.OnClick);

					// A separator that is the first copied item is left out, so the menu does not
					// open with a divider.
					if(!_first || _toolBarItem.Style != ToolsBarItemStyle.Separator)
						_menuItems.Add(_menuBarItem);
					_first = false;
				}
			}
			_popupMenu.TrackPopup(_a, _b, Direction, _menuItems, _width, pSelectFirst, null, _animateFirst, ref _result);

			// When the popup returns with a zero result, _mouseOver is reset so that the next move
			// registers leave tracking again. The pressed and tracked state is then cleared or
			// redrawn, unless _dismissTransfer is set.
			if(_result == 0)
			{
				_mouseOver = false;
				if(!_dismissTransfer)
				{
					Deselect();
					if(!IsDisposed)
					{
						if(pTrackRemove)
							_trackItem = SwitchTrackingItem(_trackItem, -1);
						else if(_trackItem != -1)
							DrawItem(_toolItems[_trackItem], CreateGraphics(), true);
					}
				}
				else
					_dismissTransfer = false;
			}

			//Free the popup menu
			_popupMenu = null;
		}

		/// <summary>
		/// Drops hover tracking if any item is tracked; nothing happens when none is.
		/// </summary>
		protected void SimulateReturnFocus()
		{
			if(_trackItem != -1)
				_trackItem = SwitchTrackingItem(_trackItem, -1);
		}
	}
}
