using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Microsoft.Win32;
using VALLAREX.Windows.Common;

namespace VALLAREX.Windows.Forms
{
	/// <summary>
	/// Base class used for deriving different styles of command bar control.
	/// </summary>
	public abstract class CommandBar : ContainerControl
	{
		#region Internal Constants

		/// <summary>Internal Index of the chevron glyph</summary>
		protected const int CHEVRON_INDEX = 3;
		/// <summary>Size of the chevron</summary>
		protected const int CHEVRON_SIZE = 12;
		/// <summary>Size of a standard image</summary>
		protected const int IMAGE_SIZE = 16;
		/// <summary>Gap between the image and the shadow</summary>
		protected const int SHADOW_GAP = 4;
		/// <summary>Y offset for the drawing of the shadow</summary>
		protected const int SHADOW_YOFFSET = 4;
		/// <summary>The size of the drag region</summary>
		protected const int DRAG_SIZE = 6;
		/// <summary>The space between nonimage menu items and the start of their text</summary>
		protected const int LENGTH_GAP = 3;

		/// <summary>Extra length added to the height of the control</summary>
		protected const int BOX_EXPAND_UPPER = 1;
		/// <summary>Extra length added to the sides of a control</summary>
		protected const int BOX_EXPAND_SIDES = 2;
		/// <summary>Used when a submenu is shown to adjust for the fact its border overlaps the parent</summary>
		protected const int SUBMENU_BORDER_ADJUST = 2;

		#endregion

		#region Protected Members

		/// <summary>Holds the resource images we define</summary>
		protected static ImageList				_images;
		/// <summary>Do we support Layered Windows</summary>
		protected static bool					_layeredWindowsSupport;
		/// <summary>
		/// These readonly instance fields are initialised before any constructor body runs, so
		/// DefineColors(true) in the constructor already sees them. Under XP the same border colour
		/// serves for both highlighted and selected items.
		/// </summary>
		protected readonly Color XP_DEFAULT_HIGHLIGHT_COLOR = Color.Orange;
		protected readonly Color XP_DEFAULT_BORDER_COLOR = System.Drawing.SystemColors.ActiveCaption;


		/// <summary>Visual style that the control should display</summary>
		protected VisualStyle					_style;
		/// <summary>If Plain we can optionally display as an solid block</summary>
		protected bool							_plainAsBlock;
		/// <summary>Direction that the strip is laid out in</summary>
		protected Direction						_direction;
		/// <summary>Actual angle used for drawing</summary>
		protected int							angle;
		/// <summary>Indicates standard font or if changed to another value</summary>
		protected bool							_defaultFont;

		/// <summary>Text color</summary>
		protected Color							_textColor;
		/// <summary>Lightest painting color</summary>
		protected Color							_backColorLight;
		/// <summary>Darkest painting Color</summary>
		protected Color							_backColorDark;
		/// <summary>Indicates standard BackColor or if changed to another value</summary>
		protected bool							_defaultBackColor;
		/// <summary>Indicates standard TextColor or if changed to another value</summary>
		protected bool							_defaultTextColor;
		/// <summary>Text color when highlighted</summary>
		protected Color							_highlightTextColor;
		/// <summary>Border color when highlighted</summary>
		protected Color							_highlightBorderColor;
		/// <summary>Color base when highlighted</summary>
		protected Color							_highlightBackColor;
		/// <summary>Darkest painting Color when highlighted</summary>
		protected Color							_highlightBackDark;
		/// <summary>Lightest painting color when highlighted</summary>
		protected Color							_highlightBackLight;
		/// <summary>Select color when highlighted</summary>
		protected Color							_highlightBackSelect;
		/// <summary>Indicates standard HighlightBackColor or if changed to another value</summary>
		protected bool							_defaultHighlightBackColor;
		/// <summary>Indicates standard HighlightTextColor or if changed to another value</summary>
		protected bool							_defaultHighlightTextColor;

		/// <summary>Text color when selected</summary>
		protected Color							_selectedTextColor;
		/// <summary>Border color when selected</summary>
		protected Color							_selectedBorderColor;
		/// <summary>Base color when selected</summary>
		protected Color							_selectedBackColor;
		/// <summary>Darkest painting Color when selected</summary>
		protected Color							_selectedBackDark;
		/// <summary>Lightest painting color when selected</summary>
		protected Color							_selectedBackLight;
		/// <summary>Plain text color when selected</summary>
		protected Color							_plainSelectedTextColor;
		/// <summary>Indicates standard SelectedBackColor or if changed to another value</summary>
		protected bool							_defaultSelectedBackColor;
		/// <summary>Indicates standard SelectedTextColor or if changed to another value</summary>
		protected bool							_defaultSelectedTextColor;
		/// <summary>Indicates standard SelectedTextColor (plain) or if changed to another value</summary>
		protected bool							_defaultPlainSelectedTextColor;

		/// <summary>Should we use animation when showing sliding popups</summary>
		protected Animate						_animate;
		/// <summary>Style of animation</summary>
		protected Animation						_animateStyle;
		/// <summary>Timeout duration used in animation</summary>
		protected int							_animateTime;

		#endregion

		#region Construction

		/// <summary>
		/// Load the shared resources used by all command bars.
		/// </summary>
		static CommandBar()
		{
			// Load the strip of menu images
			_images = ResourceManager.LoadBitmapStrip(Type.GetType("VALLAREX.Windows.Foo"),
													  "VALLAREX.Windows.Resources.ImagesMenu.bmp",
													  new Size(IMAGE_SIZE, IMAGE_SIZE),
													  new Point(0, 0));

			// Find out if the operating system supports layered windows
			_layeredWindowsSupport = OSFeature.Feature.IsPresent(OSFeature.LayeredWindows);
		}

		/// <summary>
		/// Initialize a new instance of the CommandBar class.
		/// </summary>
		public CommandBar()
		{
			// Set control defaults
			_style = VisualStyle.XP;
			// base.Dock is set instead of Dock so that the overriding setter does not run during
			// construction, since it zeroes Height and calls the abstract Recalculate. _direction
			// keeps its default until Dock is set through the property.
			base.Dock = DockStyle.Top;
			this.Cursor = Cursors.Arrow;

			// Default animation setup
			_animateTime = 100;
			// The name is qualified so it refers to the enum type and not the Animate property of
			// the same name.
			_animate = VALLAREX.Windows.Forms.Animate.System;
			_animateStyle = Animation.System;

			// With AllPaintingInWmPaint the erase message is ignored, so background and content
			// are drawn together in one buffered pass, which keeps the gradient from flickering.
			this.SetStyle(ControlStyles.UserPaint |	
						  ControlStyles.AllPaintingInWmPaint |
						  ControlStyles.DoubleBuffer, true);   
			
			// Not being selectable keeps the bar from taking focus, and TabStop below keeps it out
			// of the tab order.
			this.SetStyle(ControlStyles.Selectable, false);
			
			// Define our set of colors
			DefineColors(true);
			
			// Intercept changes to the system colours and information
			Microsoft.Win32.SystemEvents.UserPreferenceChanged += 
				new UserPreferenceChangedEventHandler(OnPreferenceChanged);
			
			// So they can never cause focus changes or tabbing between controls
			this.TabStop = false;
		}	

		/// <summary>
		/// Release resources used by the control.
		/// </summary>
		/// <param name="disposing">True when called from Dispose.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				Microsoft.Win32.SystemEvents.UserPreferenceChanged -= 
					new UserPreferenceChangedEventHandler(OnPreferenceChanged);
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// Gets and sets if animation should be used when popping up sliding menus.
		/// </summary>
		[Category("Animate")]
		[DefaultValue(typeof(Animate), "System")]
		public Animate Animate
		{
			get { return _animate; }
			set { _animate = value; }
		}

		/// <summary>
		/// Gets and sets the animation time, in milliseconds, to use when popping up a sliding menu.
		/// </summary>
		[Category("Animate")]
		public int AnimateTime
		{
			get { return _animateTime; }
			// The value is stored as given with no range check, and nothing is recalculated or
			// repainted.
			set { _animateTime = value; }
		}
		
		/// <summary>
		/// Gets and sets the animation style to use when popping up a sliding menu.
		/// </summary>
		[Category("Animate")]
		public Animation AnimateStyle
		{
			get { return _animateStyle; }
			set { _animateStyle = value; }
		}

		/// <summary>
		/// Gets and sets the visual style.
		/// </summary>
		[Category("Appearance")]
		public VisualStyle Style
		{
			get { return _style; }
			
			set
			{
				// DefineColors(true) drops every custom colour and loads the new style's defaults,
				// so colours set earlier must be applied again after a style change. Colours are
				// reset first so that StyleChange and Recalculate see the new palette.
				if (_style != value)
				{
					_style = value;
					DefineColors(true);
					StyleChange(); 
					Recalculate();
					this.Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets and sets the visual impact when the Plain style is used.
		/// </summary>
		[Category("Appearance")]
		[DefaultValue(false)]
		public bool PlainAsBlock
		{
			get { return _plainAsBlock; }
			
			set
			{
				if (_plainAsBlock != value)
				{
					_plainAsBlock = value;
					StyleChange();
					Recalculate();
					this.Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets the direction the strip is laid out in, which Dock sets.
		/// </summary>
		[Browsable(false)]
		public Direction Direction
		{
			get { return _direction; }
		}

		/// <summary>
		/// Gets and sets if the control is docked to its parent and to which edge.
		/// </summary>
		[DefaultValue(typeof(DockStyle), "Top")]
		[Category("Layout")]
		public override DockStyle Dock
		{
			get { return base.Dock; }

			set
			{
				base.Dock = value;

				// Top and Bottom zero Height, and Left and Right zero Width, before Recalculate
				// runs. Fill matches no case, so _direction keeps its previous value.
				switch(value)
				{
					case DockStyle.None:
						_direction = Common.Direction.Horizontal;
						break;
					case DockStyle.Top:
					case DockStyle.Bottom:
						Height = 0;
						_direction = Common.Direction.Horizontal;
						break;
					case DockStyle.Left:
					case DockStyle.Right:
						Width = 0;
						_direction = Common.Direction.Vertical;
						break;
				}

				Recalculate();
				this.Invalidate();
			}
		}
		
		/// <summary>
		/// Gets and sets the font used for the control.
		/// </summary>
		public override Font Font
		{
			get { return base.Font; }
			
			set
			{
				// Font does not overload ==, so both comparisons here are by reference. An equal
				// but separate Font instance still counts as a change.
				if (Font != value)
				{
					_defaultFont = (value == SystemInformation.MenuFont);
					base.Font = value;

					Recalculate();
					this.Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets and sets the text color.
		/// </summary>
		public Color TextColor
		{
			get { return _textColor; }
			
			set
			{
				// Color equality also compares known-colour identity, so only
				// SystemColors.MenuText itself marks the default. An ARGB value with the same
				// components does not.
				if (_textColor != value)
				{
					_defaultTextColor = (value == SystemColors.MenuText);
					_textColor = value;
					Recalculate();
					this.Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets and sets the background color.
		/// </summary>
		public override Color BackColor
		{
			get { return base.BackColor; }
			
			set
			{
				if (value != base.BackColor)
				{
					// Which colour counts as the default depends on the current style, matching
					// what DefineColors assigns for that style.
					if (_style == VisualStyle.XP)
					{
						_defaultBackColor = (value == SystemColors.ActiveCaption);
					}
					else
					{
						_defaultBackColor = (value == SystemColors.Control);
					}

					// This must come before DefineColors(false), which derives the gradient ends
					// from this.BackColor. Custom highlight and selected colours are kept.
					base.BackColor = value;
					DefineColors(false);
					Recalculate();
					this.Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets and sets the text color when highlighted. 
		/// </summary>
		public Color HighlightTextColor
		{
			get { return _highlightTextColor; }
			
			set
			{
				if (value != _highlightTextColor)
				{
					_highlightTextColor = value;
					Recalculate();
					this.Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets and sets the highlight color.
		/// </summary>
		public Color HighlightBackColor
		{
			get { return _highlightBackColor; }
			
			set
			{
				if (value != _highlightBackColor)
				{
					// The flag is set before DefineHighlightBackColors because that method reads
					// it outside the XP style.
					_defaultHighlightBackColor = (value == SystemColors.Highlight);
					_highlightBackColor = value;
					DefineHighlightBackColors(value);

					Recalculate();
					this.Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets and sets the border color when highlighted.
		/// </summary>
		public Color HighlightBorderColor
		{
			get { return _highlightBorderColor; }
			
			set
			{
				if (value != _highlightBorderColor)
				{
					_highlightBorderColor = value;
					Recalculate();
					this.Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets and sets the text color when selected. 
		/// </summary>
		public Color SelectedTextColor
		{
			get { return _selectedTextColor; }
			
			set
			{
				if (value != _selectedTextColor)
				{
					_selectedTextColor = value;
					Recalculate();
					this.Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets and sets the background color when selected.
		/// </summary>
		public Color SelectedBackColor
		{
			get { return _selectedBackColor; }
			
			set
			{
				if (value != _selectedBackColor)
				{
					_defaultSelectedBackColor = false;
					_selectedBackColor = value;
					DefineSelectedBackColors(value);
					Recalculate();
					this.Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets and sets the border color when selected.
		/// </summary>
		public Color SelectedBorderColor
		{
			get { return _selectedBorderColor; }
			
			set
			{
				if (value != _selectedBorderColor)
				{
					_selectedBorderColor = value;
					Recalculate();
					this.Invalidate();
				}
			}
		}
		#endregion

		/// <summary>
		/// Define the colors used in drawing.
		/// </summary>
		/// <param name="pDefault">Default colors or use existing values.</param>
		protected void DefineColors(bool pDefault)
		{
			// Define default values
			if (pDefault)
			{
				// Text defaults
				_defaultTextColor = true;
				_textColor = SystemColors.MenuText;
				_defaultHighlightTextColor = true;
				_highlightTextColor = SystemColors.MenuText;
				_defaultSelectedTextColor = true;
				_selectedTextColor = SystemColors.MenuText;
				_defaultPlainSelectedTextColor = true;
				_plainSelectedTextColor = SystemColors.ActiveCaptionText;
				
				// Background defaults
				_defaultBackColor = true;
				_defaultHighlightBackColor = true;
				_defaultSelectedBackColor = true;
				
				switch(_style)
				{
					case VisualStyle.XP:
						// base.BackColor bypasses the overriding setter, which would reset
						// _defaultBackColor and call DefineColors again from inside this call.
						base.BackColor = SystemColors.ActiveCaption;
						_highlightBackColor = XP_DEFAULT_HIGHLIGHT_COLOR;
						_highlightBorderColor = XP_DEFAULT_BORDER_COLOR;
						_selectedBackColor = SystemColors.ActiveCaption;
						_selectedBorderColor = XP_DEFAULT_BORDER_COLOR;
						break;
					case VisualStyle.Plain:
					case VisualStyle.IDE:
						base.BackColor = SystemColors.Control;
						_highlightBackColor = SystemColors.Highlight;
						_highlightBorderColor = SystemColors.Highlight;
						_selectedBackColor = SystemColors.Control;
						_selectedBorderColor = ControlPaint.Dark(_selectedBackColor);
						break;
				}
			}
			else
			{
				// Only colours whose default flag is still set are replaced here. A colour whose
				// flag has been cleared keeps its value.
				switch(_style)
				{
					case VisualStyle.XP:
						if (_defaultBackColor)
						{
							base.BackColor = SystemColors.ActiveCaption;
						}

						if (_defaultHighlightBackColor)
						{
							_highlightBackColor = XP_DEFAULT_HIGHLIGHT_COLOR;
							_highlightBorderColor = XP_DEFAULT_BORDER_COLOR;
						}
						
						if (_defaultSelectedBackColor)
						{
							_selectedBackColor = SystemColors.ActiveCaption;
							_selectedBorderColor = XP_DEFAULT_BORDER_COLOR;
						}
						break;
					case VisualStyle.Plain:
					case VisualStyle.IDE:
						if (_defaultBackColor)
						{
							base.BackColor = SystemColors.Control;
						}

						if (_defaultHighlightBackColor)
						{
							_highlightBackColor = SystemColors.Highlight;
							_highlightBorderColor = SystemColors.Highlight;
						}
						if (_defaultSelectedBackColor)
						{
							_selectedBackColor = SystemColors.Control;
							_selectedBorderColor = ControlPaint.Dark(_selectedBackColor);
						}
						break;
				}
			}

			// Define colors for painting background, selected and highlighted backgrounds
			DefineBackgroundColors(this.BackColor);
			DefineHighlightBackColors(_highlightBackColor);
			DefineSelectedBackColors(_selectedBackColor);
		}

		/// <summary>
		/// Define the background colors to use for drawing background.
		/// </summary>
		/// <param name="pBaseColor">Base value used for standard color.</param>
		protected void DefineBackgroundColors(Color pBaseColor)
		{
			// These two are the ends of the gradient painted by OnPaint and by StateBar.DrawPanel
			// under XP.
			_backColorLight = ColorManager.CalculateColor(pBaseColor, Color.White, 40);
			_backColorDark = ColorManager.CalculateColor(pBaseColor, Color.White, 100);
		}

		/// <summary>
		/// Define the highlighted colors to use for drawing.
		/// </summary>
		/// <param name="pBaseColor">Base value used for standard color.</param>
		protected void DefineHighlightBackColors(Color pBaseColor)
		{
			// The XP branch derives all three shades from pBaseColor. Outside XP, the default
			// branch works from _highlightBackColor rather than pBaseColor, and the custom branch
			// leaves _highlightBackSelect as it was.
			if (_style == VisualStyle.XP)
			{
				_highlightBackLight = ColorManager.CalculateColor(pBaseColor, Color.White, 30);
				_highlightBackDark = ColorManager.CalculateColor(pBaseColor, Color.White, 150);
				_highlightBackSelect = ColorManager.CalculateColor(pBaseColor, Color.Red, 170);
			}
			else
			{
				if (_defaultHighlightBackColor)
				{
					_highlightBackLight = ColorManager.CalculateColor(_highlightBackColor, Color.White, 70);
					_highlightBackDark = SystemColors.Highlight;
					_highlightBackSelect = ColorManager.CalculateColor(_highlightBackColor, Color.White, 150);
				}
				else
				{
					_highlightBackLight = pBaseColor;
					_highlightBackDark = ControlPaint.Dark(pBaseColor);
				}
			}
		}

		/// <summary>
		/// Define the Selected colors to use for drawing.
		/// </summary>
		/// <param name="pBaseColor">Base value used for standard color.</param>
		protected void DefineSelectedBackColors(Color pBaseColor)
		{
			if (_style == VisualStyle.XP)
			{
				_selectedBackLight = ColorManager.CalculateColor(pBaseColor, Color.White, 20);
				_selectedBackDark = ColorManager.CalculateColor(pBaseColor, Color.White, 120);			
			}
			else
			{
				// Outside XP only the light shade is derived, and _selectedBackDark keeps its
				// earlier value.
				_selectedBackLight = ColorManager.CalculateColor(pBaseColor, Color.White, 200);			
			}
		}
		/// <summary>
		/// Raises the Resize event.
		/// </summary>
		/// <param name="pArgs">An EventArgs containing the event data.</param>
		protected override void OnResize(EventArgs pArgs)
		{
			// If the control is resized we need to recalculate
			Recalculate();
			// The whole control is invalidated because the gradient spans ClientRectangle and
			// shifts across every pixel with the new size. Recalculate runs before base.OnResize
			// so that Resize handlers see the updated layout.
			this.Invalidate();
			base.OnResize(pArgs);
		}

		/// <summary>
		/// Raises the Paint event.
		/// </summary>
		/// <param name="pArgs">An EventArgs containing the event data.</param>
		protected override void OnPaint(System.Windows.Forms.PaintEventArgs pArgs)
		{
			// Only XP paints a gradient here; the other styles keep the background drawn by the
			// base class. The brush spans ClientRectangle while only ClipRectangle is filled, so
			// partial repaints line up with the rest of the bar. StateBar sets angle before
			// calling this.
			if (_style == VALLAREX.Windows.Common.VisualStyle.XP)
			{
				// Create brush for painting background
				using(Brush brush = new LinearGradientBrush(this.ClientRectangle, 
															 _backColorDark, 
															 _backColorLight, 
															 angle, 
															 true))
				{
					// Draw the background
					pArgs.Graphics.FillRectangle(brush, pArgs.ClipRectangle);
				}
			}

			// This is called after the background is drawn so that Paint handlers draw on top of
			// it.
			base.OnPaint(pArgs);
		}

		/// <summary>
		/// Recalculate settings of the control after a change.
		/// </summary>
		protected abstract void Recalculate();

		/// <summary>
		/// Change in the style of the control.
		/// </summary>
		protected abstract void StyleChange();

		/// <summary>
		/// Someone is changing a system setting.
		/// </summary>
		/// <param name="pSender">Source of the event.</param>
		/// <param name="pArgs">Event data.</param>
		protected abstract void OnPreferenceChanged(object pSender, UserPreferenceChangedEventArgs pArgs);
	}
}
