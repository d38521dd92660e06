/*
 * A flat button control that paints itself. Depending on the visual style, it draws either a
 * border or a filled highlight, shaped by whether the pointer is over it and whether a mouse
 * button is held, and then draws one image from an image list centred on top. The mouse overrides
 * keep two flags, _mouseOver and _mouseCapture, current and call Invalidate. OnPaint reads those
 * flags together with Enabled to pick the look. Each appearance setter invalidates only when the
 * value actually changes. Images are chosen by index, with -1 meaning none, and an optional
 * ImageAttributes object switches drawing to the overload that applies it.
 */
namespace VALLAREX.Windows.Forms
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;
    using VALLAREX.Windows.Common;

    /// <summary>
    /// Simple button control.
    /// </summary>
    [DefaultProperty("Style"), ToolboxBitmap(typeof(PopupButton), "PopupButton.bmp")]
    public class PopupButton : Control
    {
        #region Instance Fields

        /// <summary>
        /// Source of both images; when null, no image is drawn in any state.
        /// </summary>
        protected ImageList _imageList;
        /// <summary>
        /// Index of the image shown while enabled, with -1 meaning none. This image's size also
        /// sets the centring point for both images, so with -1 a disabled image is drawn at (1,1).
        /// </summary>
        protected int _imageIndexEnabled;
        /// <summary>
        /// Index of the image shown while disabled. With -1, OnPaint instead draws a greyed copy of
        /// the enabled image, if one is set.
        /// </summary>
        protected int _imageIndexDisabled;
        /// <summary>
        /// Optional attributes applied when drawing either image; null selects the plain DrawImage
        /// overload.
        /// </summary>
        protected ImageAttributes _imageAttr;
        /// <summary>
        /// Border thickness in pixels, passed for all four sides in the Plain style; the IDE and XP
        /// styles draw with a default one-pixel pen instead.
        /// </summary>
        protected int _borderWidth;
        /// <summary>
        /// Only read in the Plain style: true gives a flat solid border at rest that rises on
        /// hover, false keeps a raised border whenever enabled.
        /// </summary>
        protected bool _popupStyle;
        /// <summary>
        /// The button that started the current press; only a mouse-up of this same button ends
        /// tracking.
        /// </summary>
        protected MouseButtons _mouseButton;
        /// <summary>
        /// True while the pointer is inside the client area; during a press it follows the pointer
        /// in and out through OnMouseMove.
        /// </summary>
        protected bool _mouseOver;
        /// <summary>
        /// True from the first mouse-down until the tracked button is released. Together with
        /// _mouseOver it means the button is drawn as pressed.
        /// </summary>
        protected bool _mouseCapture;
        /// <summary>
        /// Chooses which branch OnPaint runs and which colours the Style setter resets.
        /// </summary>
        protected VisualStyle _style;
        /// <summary>
        /// Fill colour for hover in the IDE style and the base colour of the gradient in the XP
        /// style.
        /// </summary>
        protected Color _highlightBackColor;
        /// <summary>
        /// Fill colour while pressed in the IDE style.
        /// </summary>
        protected Color _selectedBackColor;
        /// <summary>
        /// Outline colour for hover and press in the IDE and XP styles, and the base from which the
        /// two background colours are derived; the Plain border uses BackColor instead.
        /// </summary>
        protected Color _borderColor;

        #endregion

        #region Constructor

        /// <summary>
        /// Initialize a new instance of the VALLAREX.Utils.Windows.Forms.PopupButton class.
        /// </summary>
        public PopupButton()
        {
            // With -1 for both indexes, no image is drawn until ImageIndexEnabled is set.
            Construct(null, -1, -1, null);
        }

        /// <summary>
        /// Initialize a new instance of the VALLAREX.Utils.Windows.Forms.PopupButton class.
        /// </summary>
        /// <param name="pImageList">ImageList object contains images used on control.</param>
        /// <param name="pImageIndexEnabled">Image index in the ImageList, when control is enabled.</param>
        public PopupButton(ImageList pImageList, int pImageIndexEnabled)
        {
            // Without a disabled index, a disabled button shows a greyed copy of the enabled
            // image.
            Construct(pImageList, pImageIndexEnabled, -1, null);
        }

        /// <summary>
        /// Initializes a new instance of the VALLAREX.Utils.Windows.Forms.PopupButton class.
        /// </summary>
        /// <param name="pImageList">ImageList object contains images used on control.</param>
        /// <param name="pImageIndexEnabled">Image index in the ImageList, when control is enabled.</param>
        /// <param name="pImageIndexDisabled">Image index in the ImageList, when control is disabled.</param>
        public PopupButton(ImageList pImageList, int pImageIndexEnabled, int pImageIndexDisabled)
        {
            Construct(pImageList, pImageIndexEnabled, pImageIndexDisabled, null);
        }

        /// <summary>
        /// Initialize a new instance of the VALLAREX.Utils.Windows.Forms.PopupButton class.
        /// </summary>
        /// <param name="pImageList">ImageList object contains images used on control.</param>
        /// <param name="pImageIndexEnabled">Image index in the ImageList, when control is enabled.</param>
        /// <param name="pImageIndexDisabled">Image index in the ImageList, when control is disabled.</param>
        /// <param name="pImageAttr">ImageAttributes object contains image attributes.</param>
        public PopupButton(ImageList pImageList, int pImageIndexEnabled, int pImageIndexDisabled, ImageAttributes pImageAttr)
        {
            Construct(pImageList, pImageIndexEnabled, pImageIndexDisabled, pImageAttr);
        }

        /// <summary>
        /// Shared body of every constructor. It stores the image settings, sets the defaults
        /// (2-pixel border, popup look, Plain style, no mouse tracking), derives the background
        /// colours from the border colour and sets the control styles. OnPaint reads every field
        /// set here, so this must run before the control first paints.
        /// </summary>
        protected void Construct(ImageList pImageList, int pImageIndexEnabled, int pImageIndexDisabled, ImageAttributes pImageAttr)
        {
            _imageList = pImageList;
            _imageIndexEnabled = pImageIndexEnabled;
            _imageIndexDisabled = pImageIndexDisabled;
            _imageAttr = pImageAttr;
            _borderWidth = 2;
            _mouseOver = false;
            _mouseCapture = false;
            _popupStyle = true;
            _style = VisualStyle.Plain;
            _mouseButton = MouseButtons.None;
            if (_style == VisualStyle.XP)
            {
                _borderColor = SystemColors.ActiveCaption;
            }
            else
            {
                _borderColor = SystemColors.Highlight;
            }
            // Both backgrounds come from the border colour through ColorManager, with different
            // third arguments. Changing HighlightBorderColor later does not recompute them;
            // setting Style to IDE does.
            _highlightBackColor = ColorManager.CalculateColor(_borderColor, Color.White, 70);
            _selectedBackColor = ColorManager.CalculateColor(_borderColor, Color.White, 150);
            // All painting happens in OnPaint on a double buffer, with no separate background
            // erase pass.
            SetStyle(ControlStyles.UserPaint |
                       ControlStyles.AllPaintingInWmPaint |
                       ControlStyles.DoubleBuffer, true);
            // Turns off the standard DoubleClick processing for this control.
            SetStyle(ControlStyles.StandardDoubleClick, false);
            // Not selectable, so the button cannot receive focus.
            SetStyle(ControlStyles.Selectable, false);
        }

        #endregion

        #region Windows.Forms.PopupButton Properties

        /// <summary>
        /// HighlightBackColor color for mouse-over appearance       
        /// </summary>
        [Category("Appearance")]
        public Color HighlightBackColor
        {
            get
            {
                return _highlightBackColor;
            }
            set
            {
                // The equality check skips the repaint when the same colour is assigned again.
                if (value != _highlightBackColor)
                {
                    _highlightBackColor = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// SelectedBackColor color for moused-clicked appearance
        /// </summary>
        [Category("Appearance")]
        public Color SelectedBackColor
        {
            get
            {
                return _selectedBackColor;
            }
            set
            {
                if (value != _selectedBackColor)
                {
                    _selectedBackColor = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// HighlightBorderColor color for mouse-over and mouse-clicked border appearance
        /// </summary>
        [Category("Appearance")]
        public Color HighlightBorderColor
        {
            get
            {
                return _borderColor;
            }
            set
            {
                // Only the outline changes; the highlight and selected colours keep whatever
                // values they already had.
                if (value != _borderColor)
                {
                    _borderColor = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Visual style to provide mouse-over and mouse-clicked appearance 
        /// </summary>
        [Category("Appearance"), DefaultValue(typeof(VisualStyle), "Plain")]
        public VisualStyle Style
        {
            get
            {
                return _style;
            }
            set
            {
                if (value != _style)
                {
                    _style = value;
                    // XP resets only the highlight colour to orange, and IDE recomputes both
                    // backgrounds from the current border colour. Plain changes no colours,
                    // because its border is drawn with BackColor.
                    switch (_style)
                    {
                        case VisualStyle.XP:
                            _highlightBackColor = Color.Orange;
                            break;
                        case VisualStyle.IDE:
                            _highlightBackColor = ColorManager.CalculateColor(_borderColor, Color.White, 70);
                            _selectedBackColor = ColorManager.CalculateColor(_borderColor, Color.White, 150);
                            break;
                    }
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// ImageList object contains images used on control.
        /// </summary>
        [Category("Appearance"), DefaultValue(null)]
        public ImageList ImageList
        {
            get
            {
                return _imageList;
            }
            set
            {
                if (_imageList != value)
                {
                    _imageList = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Image index in the ImageList, when control is enabled.
        /// </summary>
        [DefaultValue(-1), Category("Appearance")]
        public int ImageIndexEnabled
        {
            get
            {
                return _imageIndexEnabled;
            }
            set
            {
                if (_imageIndexEnabled != value)
                {
                    _imageIndexEnabled = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Image index in the ImageList, when control is disabled.
        /// </summary>
        [Category("Appearance"), DefaultValue(-1)]
        public int ImageIndexDisabled
        {
            get
            {
                return _imageIndexDisabled;
            }
            set
            {
                if (_imageIndexDisabled != value)
                {
                    _imageIndexDisabled = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// ImageAttributes object contains image attributes.
        /// </summary>
        [Category("Appearance"), DefaultValue(null)]
        public ImageAttributes ImageAttributes
        {
            get
            {
                return _imageAttr;
            }
            set
            {
                if (_imageAttr != value)
                {
                    _imageAttr = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Width of control border
        /// default = 2 pixels
        /// </summary>
        [DefaultValue(2), Category("Appearance")]
        public int BorderWidth
        {
            get
            {
                return _borderWidth;
            }
            set
            {
                if (_borderWidth != value)
                {
                    // Used for all four sides of the Plain border and ignored by the IDE and XP
                    // styles.
                    _borderWidth = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Whether control's border appears when mouse-over,while control is enabled.
        /// </summary>
        [Category("Appearance"), DefaultValue(true)]
        public bool PopupStyle
        {
            get
            {
                return _popupStyle;
            }
            set
            {
                if (_popupStyle != value)
                {
                    _popupStyle = value;
                    Invalidate();
                }
            }
        }

        #endregion

        #region Override Methods

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Track mouse as it moves over the control to provide
            // visual feedback by drawing the button differently.
            if (!_mouseCapture)
            {
                // Only the first button pressed is recorded. Further buttons pressed during a
                // press are ignored until that button comes up.
                _mouseOver = true;
                _mouseCapture = true;
                _mouseButton = e.Button;
                Invalidate();
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Stop tracking mouse
            if (e.Button == _mouseButton)
            {
                // The tracked button came up, so the press ends. _mouseOver is cleared as well, so
                // the hover look returns only on the next mouse move or enter.
                _mouseOver = false;
                _mouseCapture = false;
                Invalidate();
            }
            else
            {
                // A different button came up while the tracked one is still held, so the press
                // state is kept and capture is requested again.
                Capture = true;
            }
            base.OnMouseUp(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Is mouse over the button?
            bool overNow = ClientRectangle.Contains(new Point(e.X, e.Y));
            // Invalidates only when the inside/outside result changes, so moves within one state
            // cause no repaint. Leaving during a press redraws the button raised, and returning
            // redraws it pressed.
            if (overNow != _mouseOver)
            {
                _mouseOver = overNow;
                Invalidate();
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            // Enter and leave set the hover flag directly; OnMouseMove refines it while a press is
            // held.
            _mouseOver = true;
            Invalidate();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            _mouseOver = false;
            Invalidate();
            base.OnMouseLeave(e);

        }

        /// <summary>
        /// Paints in two passes: first the border or background for the current style and mouse
        /// state, then the image on top. Plain always draws a border, while IDE and XP draw nothing
        /// in the first pass unless the pointer is over an enabled button.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pArgs)
        {
            ButtonBorderStyle style;

            switch (_style)
            {
                case VisualStyle.Plain:
                    // Popup look: a flat solid border at rest or when disabled, raised on hover,
                    // and sunken while pressed with the pointer inside.
                    if (_popupStyle)
                    {
                        // Draw flat button with border when hover and enlarge button
                        if (_mouseOver && Enabled)
                        {
                            if (_mouseCapture)
                            {
                                style = ButtonBorderStyle.Inset;
                            }
                            else
                            {
                                style = ButtonBorderStyle.Outset;
                            }
                        }
                        else
                        {
                            style = ButtonBorderStyle.Solid;
                        }
                    }
                    else
                    {
                        // Non-popup look: raised whenever enabled, sunken while pressed with the
                        // pointer inside, and solid when disabled.
                        if (Enabled)
                        {
                            // Show the button raise and lower as the user clicks on the
                            // control and force the display of the border.
                            if (_mouseOver && _mouseCapture)
                            {
                                style = ButtonBorderStyle.Inset;
                            }
                            else
                            {
                                style = ButtonBorderStyle.Outset;
                            }
                        }
                        else
                        {
                            style = ButtonBorderStyle.Solid;
                        }
                    }

                    // Draw a border always
                    ControlPaint.DrawBorder(

                       pArgs.Graphics,
                       ClientRectangle,
                       BackColor, _borderWidth, style,
                       BackColor, _borderWidth, style,
                       BackColor, _borderWidth, style,
                       BackColor, _borderWidth, style);
                    break;
                case VisualStyle.IDE:
                    Rectangle r;
                    Brush b = null;
                    Pen p = null;

                    r = ClientRectangle;
                    // The hover fill uses the selected colour while pressed and the highlight
                    // colour otherwise, followed by an outline in the border colour.
                    if ((_mouseOver == true) && (Enabled == true))
                    {
                        if (_mouseCapture)
                        {
                            b = new SolidBrush(_selectedBackColor);
                        }
                        else
                        {
                            b = new SolidBrush(_highlightBackColor);
                        }
                        p = new Pen(_borderColor);
                        pArgs.Graphics.FillRectangle(b, r);
                        // Width and height are reduced by the pen width so the right and bottom
                        // edges land inside the client area. For example, a 24 by 24 control gets
                        // an outline covering pixels 0 through 23.
                        pArgs.Graphics.DrawRectangle(p, (float)0, (float)0, r.Width - p.Width, r.Height - p.Width);
                    }
                    break;
                case VisualStyle.XP:

                    r = ClientRectangle;
                    b = null;
                    p = null;
                    if ((_mouseOver == true) && (Enabled == true))
                    {
                        Color lightColor, sHilightColor;

                        Color sClrEnd;

                        // Two tints of the highlight colour are derived with the same ColorManager
                        // arguments used for the IDE backgrounds. While pressed, the gradient runs
                        // from the full highlight colour to the first tint; on hover, it runs from
                        // the first tint to the second.
                        lightColor = ColorManager.CalculateColor(_highlightBackColor, Color.White, 70);
                        sHilightColor = ColorManager.CalculateColor(_highlightBackColor, Color.White, 150);
                        sClrEnd = _highlightBackColor;

                        if (_mouseCapture)
                        {
                            // An angle of 90 degrees makes the gradient run top to bottom across
                            // the client rectangle.
                            b = new System.Drawing.Drawing2D.LinearGradientBrush(r, sClrEnd, lightColor, 90f, true);
                        }
                        else
                        {
                            b = new System.Drawing.Drawing2D.LinearGradientBrush(r, lightColor, sHilightColor, 90f, true);
                        }
                        p = new Pen(_borderColor);
                        pArgs.Graphics.FillRectangle(b, r);
                        pArgs.Graphics.DrawRectangle(p, (float)0, (float)0, r.Width - p.Width, r.Height - p.Width);
                    }
                    break;
            }

            // (1,1) is kept when there is no enabled image to measure.
            Point imagePoint = new Point(1, 1);

            // Calculate image drawing point
            if (_imageList != null && _imageIndexEnabled != -1)
            {
                // Centres the enabled image, clamping to 0 when the image is larger than the
                // control. For example, a 16-pixel image in a 24-pixel-high button gets Y = (24 -
                // 16) / 2 = 4.
                if (Height > _imageList.Images[_imageIndexEnabled].Height)
                {
                    imagePoint.Y = (Height - _imageList.Images[_imageIndexEnabled].Height) / 2;
                }
                else
                {
                    imagePoint.Y = 0;
                }
                if (Width > _imageList.Images[_imageIndexEnabled].Width)
                {
                    imagePoint.X = (Width - _imageList.Images[_imageIndexEnabled].Width) / 2;
                }
                else
                {
                    imagePoint.X = 0;
                }
            }

            // Disabled: the disabled image is drawn if set, otherwise a greyed copy of the enabled
            // one. Either way it uses the enabled image's centring point.
            if (!Enabled)
            {
                if (_imageList != null)
                {
                    // Is there an image for when we are disabled?
                    if (_imageIndexDisabled != -1)
                    {
                        // Yes, then use the predefined disabled image
                        if (_imageAttr == null)
                        {
                            pArgs.Graphics.DrawImage(_imageList.Images[_imageIndexDisabled], imagePoint);
                        }
                        else
                        {
                            Image image;
                            // The three points are the image's upper-left, upper-right and
                            // lower-left corners, which this ImageAttributes overload of DrawImage
                            // expects. A 16 by 16 image at (4,4) gives (4,4), (20,4) and (4,20),
                            // so it is drawn at its natural size.
                            Point[] points = new Point[3];

                            image = _imageList.Images[_imageIndexDisabled];
                            points[0] = imagePoint;
                            points[1].X = points[0].X + image.Width;
                            points[1].Y = points[0].Y;
                            points[2].X = points[0].X;
                            points[2].Y = points[1].Y + image.Height;
                            pArgs.Graphics.DrawImage(_imageList.Images[_imageIndexDisabled], points, new Rectangle(0, 0, image.Width, image.Height), GraphicsUnit.Pixel, _imageAttr);
                        }
                    }
                    else
                        // The ImageList has a valid Enabled image index, so generate a "grayed" version
                        if (_imageIndexEnabled != -1)
                    {
                        // The greyed copy is produced by ControlPaint against BackColor as the
                        // background colour.
                        ControlPaint.DrawImageDisabled(pArgs.Graphics, _imageList.Images[_imageIndexEnabled], imagePoint.X, imagePoint.Y, BackColor);
                    }
                }
            }
            else
            {
                // Define image rendering 
                if (_imageList != null && _imageIndexEnabled != -1)
                {
                    // Enabled: while pressed with the pointer inside, the image shifts one pixel
                    // right and down so it appears to sink. Without attributes, this shift happens
                    // only in the Plain style.
                    if (_imageAttr == null)
                    {
                        // We are Enabled, so draw the unaltered image...
                        if (_style == VisualStyle.Plain)
                        {
                            pArgs.Graphics.DrawImage(_imageList.Images[_imageIndexEnabled],
                                        (_mouseOver && _mouseCapture) ? new Point(imagePoint.X + 1, imagePoint.Y + 1) : imagePoint);

                        }
                        else
                            pArgs.Graphics.DrawImage(_imageList.Images[_imageIndexEnabled], imagePoint);
                    }
                    else
                    {
                        Image image;
                        Point[] points = new Point[3];

                        image = _imageList.Images[_imageIndexEnabled];
                        // With attributes set, the pressed shift applies in every style.
                        points[0] = (_mouseOver && _mouseCapture) ? new Point(imagePoint.X + 1, imagePoint.Y + 1) : imagePoint;
                        points[1].X = points[0].X + image.Width;
                        points[1].Y = points[0].Y;
                        points[2].X = points[0].X;
                        points[2].Y = points[1].Y + image.Height;
                        pArgs.Graphics.DrawImage(_imageList.Images[_imageIndexEnabled], points, new Rectangle(0, 0, image.Width, image.Height), GraphicsUnit.Pixel, _imageAttr);
                    }
                }
            }

            // Called last, so Paint event handlers draw over the button.
            base.OnPaint(pArgs);
        }

        #endregion
    }
}
