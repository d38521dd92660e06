/*
 * A check box that, when its own FlatStyle value is System, draws a custom 12-pixel check square
 * over the base control's painting: a diagonal gradient fill, an optional two-ring hover
 * highlight, and a check mark or filled square. Paint, mouse, focus and mouse-up handlers all find
 * the square through GetCheckBoxRectangle and pass it to the static DrawingHelper. DrawingHelper
 * takes border, hover and check colors from CustomColors, which picks an array slot from the
 * current Windows color scheme read through uxtheme.dll. The BackColor setter also copies each
 * value into a static field of DrawingHelper that every instance shares. Every key is routed to
 * OnKeyDown, which can swallow F10 and, in one configured case, the space key.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;


namespace VALLAREX.Windows.Forms
{
    /// <summary>
    /// Setting FlatStyle to anything other than System turns off all the custom drawing, and the
    /// control falls back to the ordinary base rendering.
    /// </summary>
    public class VALLAREXCheckBox : CheckBox, IWKIControl
    {

        /// <summary>
        /// The Value returned for subscribers when a checkbox is checked.
        /// </summary>
        protected string _checkRetValue = null;
        /// <summary>
        /// The Value returned for subscribers when a checkbox is unchecked.
        /// </summary>
        protected string _uncheckRetValue = null;

        /// <summary>
        /// The container this control exists in, if single field.
        /// </summary>
        protected string _layoutContainer = "";

        /// <summary>
        /// The Interface Method for getting the Layout Container property.
        /// </summary>
        /// <returns></returns>
        public string GetLayoutContainer()
        {
            return _layoutContainer;
        }

        /// <summary>
        /// The Interface Property of the container this control exists in, if single field.
        /// </summary>
        /// <param name="pValue"></param>
        public void SetLayoutContainer(string pValue)
        {
            _layoutContainer = pValue;
        }

        /// <summary>
        /// Built in support for Comma Delimeted Properties on hte VALLAREXCheckbox.
        /// </summary>
        public string CheckRetValue
        {
            get { return _checkRetValue; }
            set { _checkRetValue = value; }
        }
        /// <summary>
        /// Built in support for Comma Delimeted Properties on the VALLAREXCheckbox.
        /// </summary>
        public string UncheckRetValue
        {
            get { return _uncheckRetValue; }
            set { _uncheckRetValue = value; }
        }

        public int _chiusura;



        /// <summary>
        /// Default Constructor for VALLAREXCheckbox.
        /// Sets default control styles and control critical infofor drawing
        /// the graphics for the checkbox.
        /// </summary>
        public VALLAREXCheckBox()
        {
            // SetDefaultControlStyles must run first, because customInitialisation sets a
            // transparent BackColor. WinForms throws ArgumentException for a transparent BackColor
            // unless SupportsTransparentBackColor is already enabled.
            SetDefaultControlStyles();
            customInitialisation();
            // _flatStyle already holds System at this point, so this assignment returns early. The
            // base FlatStyle therefore keeps its default value.
            FlatStyle = FlatStyle.System;
        }

        /// <summary>
        /// Sets method for setting up the default styles for this control.
        /// </summary>
        protected void SetDefaultControlStyles()
        {
            // UserPaint routes drawing through OnPaint. DoubleBuffer together with
            // AllPaintingInWmPaint reduces flicker when the custom square is painted over the base
            // output.
            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);

        }//eof method SetDefaultControlStyles()

        /// <summary>
        /// Sets the standard controlStyles for the non-generic control.
        /// </summary>
        protected void customInitialisation()
        {
            this.SuspendLayout();
            // This writes the field directly and skips the FlatStyle setter, so the base FlatStyle
            // is not changed here.
            this._flatStyle = FlatStyle.System;
            // The assignment goes through the overridden BackColor, so DrawingHelper's shared
            // static color also becomes Transparent.
            this.BackColor = Color.Transparent;
            this.ResumeLayout(false);
        }//eof method customInitialisation()

        protected FlatStyle _flatStyle = FlatStyle.System;

        /// <summary>
        /// This property hides the base FlatStyle. The value the control reports lives in
        /// _flatStyle, and the base control may be told something else. The custom drawing checks
        /// _flatStyle only.
        /// </summary>
        public FlatStyle FlatStyle
        {
            get
            {
                return _flatStyle;
            }
            set
            {
                // Assigning the value already held does nothing, and the base control is left
                // untouched.
                if (_flatStyle.Equals(value))
                    return;
                _flatStyle = value;
                // With System, the base control gets Standard instead. The base then paints its
                // ordinary glyph and text, and OnPaint draws the custom square on top of it.
                if(_flatStyle.Equals(FlatStyle.System)==true)
                {
                    base.FlatStyle = FlatStyle.Standard;
                    return;
                }//eof if (FlatStyle.Equals(FlatStyle.System)==true)
                base.FlatStyle = value;
            }//eof set
        }//eof set 'FlatStyle'

        public override Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                base.BackColor = value;
                // DrawingHelper keeps a single static color, so the last BackColor set on any
                // instance is the one it holds.
                DrawingHelper.BackColor = value;
            }//eof method set 'BackColor'
        }//eof property 'BackColor'

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // A disabled control, or any style other than System, shows only the base painting.
            if (this.Enabled.Equals(true) && _flatStyle.Equals(FlatStyle.System)==true)
            {
                // A focused box gets the yellow-tinted background with no hover ring. Otherwise it
                // is drawn with hot set to false, so the hover ring never survives a full repaint.
                if(this.Focused==true)
                {
                    DrawingHelper.DrawFocusedCheckBox(e.Graphics, GetCheckBoxRectangle(), CheckState);
                    return;
                }//eof if(this.Focused==true)
                DrawingHelper.DrawCheckBox(e.Graphics, GetCheckBoxRectangle(), false, CheckState);               
            }//eof if (this.Enabled.Equals(true))
        }//eof method OnPaint(PaintEventArgs e)

        /// <summary>
        /// The pointer has left, so the square is redrawn without the hover ring, in focused form
        /// if the control still has focus. Drawing goes through CreateGraphics, so it lasts only
        /// until the next paint.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            if (_flatStyle.Equals(FlatStyle.System)==true)
            {
                Graphics graph = this.CreateGraphics();
                if (this.Focused == true)
                {
                    DrawingHelper.DrawFocusedCheckBox(graph, GetCheckBoxRectangle(), CheckState);
                }//eof if(this.Focused==true)
                else
                {
                    DrawingHelper.DrawCheckBox(graph, GetCheckBoxRectangle(), false, CheckState);
                }//eof else
                graph.Dispose();
            }//eof if (FlatStyle.Equals(FlatStyle.System)==true)
        }//eof method OnMouseLeave(EventArgs e)

        /// <summary>
        /// This draws the square with the hover ring, which always starts from the plain
        /// background, even if the control is focused.
        /// </summary>
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            if (_flatStyle.Equals(FlatStyle.System)==true)
            {
                Graphics graph = this.CreateGraphics();
                DrawingHelper.DrawCheckBox(graph, GetCheckBoxRectangle(), true, CheckState);
                graph.Dispose();
            }//eof if (FlatStyle.Equals(FlatStyle.System)==true)

        }//eof method OnMouseEnter(EventArgs e)

        /// <summary>
        /// The focused square is drawn before the base handler runs. Any repaint the base triggers
        /// afterwards goes through OnPaint, which draws the same focused form.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
            if (_flatStyle.Equals(FlatStyle.System)==true)
            {
                Graphics graph = this.CreateGraphics();
                DrawingHelper.DrawFocusedCheckBox(graph, GetCheckBoxRectangle(), CheckState);
                graph.Dispose();
            }//eof if (FlatStyle.Equals(FlatStyle.System)==true)
            base.OnGotFocus(e);
        }//eof method OnGotFocus(EventArgs e)

        /// <summary>
        /// After a click the pointer is still over the control, so the square is redrawn hot with
        /// the CheckState that the base click handling has just updated.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs mevent)
        {

            base.OnMouseUp(mevent);
            if (_flatStyle.Equals(FlatStyle.System)==true)
            {
                Graphics graph = this.CreateGraphics();
                DrawingHelper.DrawCheckBox(graph, GetCheckBoxRectangle(), true, CheckState);
                graph.Dispose();
            }//eof if (FlatStyle.Equals(FlatStyle.System)==true)
        }//eof method OnMouseUp(MouseEventArgs mevent)

        /// <summary>
        /// The result is a 12x12 square placed from CheckAlign. TopLeft and any alignment not
        /// listed keep the start values x=0 and y=2. Right alignments use Width-14, bottom
        /// alignments use Height-14, and centred ones use half the free space minus one.
        /// </summary>
        protected Rectangle GetCheckBoxRectangle()
        {
            int x = 0;
            int y = 2;
            int boxSize = 12;
            if (CheckAlign == ContentAlignment.BottomCenter)
            {
                // Integer division happens before ToInt32, which only floors the result. For
                // example, Width 100 gives (100-12)/2 = 44, minus 1, so x is 43.
                x = DrawingHelper.ToInt32((Width - boxSize) / 2) - 1;
                y = (Height - boxSize) - 2;
            }//eof if (this.CheckAlign.Equals(ContentAlignment.BottomCenter)==true)
            else if (CheckAlign == ContentAlignment.BottomLeft)
            {
                y = (Height - boxSize) - 2;
            }//eof else if (this.CheckAlign.Equals(ContentAlignment.BottomLeft)==true)
            else if (CheckAlign == ContentAlignment.BottomRight)
            {
                x = (Width - boxSize) - 2;
                y = (Height - boxSize) - 2;
            }//eof else if (this.CheckAlign.Equals(ContentAlignment.BottomRight)==true)
            else if (CheckAlign == ContentAlignment.MiddleCenter)
            {
                x = DrawingHelper.ToInt32((Width - boxSize) / 2) - 1;
                // For example, Height 20 gives (20-12)/2 = 4, minus 1, so y is 3. For Height 21,
                // 9/2 also gives 4, so y is again 3.
                y = DrawingHelper.ToInt32((Height - boxSize) / 2) - 1;
            }//eof else if (this.CheckAlign.Equals(ContentAlignment.MiddleCenter)==true)
            else if (CheckAlign == ContentAlignment.MiddleLeft)
            {
                y = DrawingHelper.ToInt32((Height - boxSize) / 2) - 1;
            }//eof else if (this.CheckAlign.Equals(ContentAlignment.MiddleLeft)==true)
            else if (CheckAlign == ContentAlignment.MiddleRight)
            {
                x = (Width - boxSize) - 2;
                y = DrawingHelper.ToInt32((Height - boxSize) / 2) - 1;
            }//eof else if (this.CheckAlign.Equals(ContentAlignment.MiddleRight)==true)
            else if (CheckAlign == ContentAlignment.TopCenter)
            {
                x = DrawingHelper.ToInt32((Width - boxSize) / 2) - 1;
            }//eof else if (this.CheckAlign.Equals(ContentAlignment.TopCenter)==true)
            else if (CheckAlign == ContentAlignment.TopRight)
            {
                x = (Width - boxSize) - 2;
            }//eof else if (this.CheckAlign.Equals(ContentAlignment.TopRight)==true)
            return new Rectangle(x, y, boxSize, boxSize);
        }//eof method GetCheckBoxRectangle()

        /// <summary>
        /// Returning true for every key, including Tab and the arrow keys, makes them reach
        /// OnKeyDown as ordinary input instead of being used for dialog navigation.
        /// </summary>
        protected override bool IsInputKey(Keys keyData)
        {
            //use OnKeyDown.
            return true;
        }//eof method IsInputKey(Keys keyData)

        protected override void OnKeyDown(KeyEventArgs e)
        {
            //If the form passes F10 key to the control, don't react to it here, we'll catch it in the form.
            if (e.KeyCode == Keys.F10)
            {
                // F10 is only marked handled here. It still falls through to base.OnKeyDown below.
                e.Handled = true;
            }//eof if (e.keyCode==F10)
            else if (this._uncheckRetValue != null)
            {
                // The key is swallowed only when UncheckRetValue is exactly a single space and the
                // key value is 32, the space key. In that case the base handler never runs.
                if (!_uncheckRetValue.Equals(string.Empty) && e.KeyValue == 32 && this._uncheckRetValue.Equals(" "))
                {
                    e.Handled = true ;
                    return ;
                }//eof if (e.KeyValue==32 && this._uncheckRetValue.Equals(" ")==true)
            }

            // All other keys, and F10, reach the base CheckBox handling.
            base.OnKeyDown(e);
        }//eof method OnKeyDown(KeyEventArgs e)


        /// <summary>
        /// This class supplies theme-dependent colors. Each array holds three entries in the order
        /// NormalColor, HomeStead, Metallic, and is read at CurrentThemeIndex minus 1.
        /// </summary>
        internal class CustomColors
        {
            #region Class constants

            /// <summary>
            /// NoTheme and NormalColor share the value 1, so both map to array slot 0.
            /// </summary>
            public const int
                NoTheme = 1,
                NormalColor = 1,
                HomeStead = 2,
                Metallic = 3;
            #endregion

            #region Color collections for specific colors

            /// <summary>
            /// Despite its name, this array supplies the check square's border color through
            /// CheckBoxBorder.
            /// </summary>
            protected static Color[] _ExplorerBarHeaderFont = new Color[]
			{
				Color.FromArgb(33,93,198), // NormalColor
				Color.FromArgb(86,102,45), // HomeStead
				Color.FromArgb(63,61,61),  //Metallic
			};

            /// <summary>
            /// CheckBoxHover Top/Left
            /// </summary>
            protected static Color[] _CheckBoxHoverLight = new Color[]
			{
				Color.FromArgb(255,240,207), // NormalColor
				Color.FromArgb(255,240,207), // HomeStead
				Color.FromArgb(255,240,207),  // Metallic
			};

            /// <summary>
            /// CheckBoxHover Bottom/Right
            /// </summary>
            protected static Color[] _CheckBoxHoverDark = new Color[]
			{
				Color.FromArgb(249,179,48), // NormalColor
				Color.FromArgb(249,179,48), // HomeStead
				Color.FromArgb(249,179,48),  // Metallic
			};

            protected static Color[] _CheckBoxCheck = new Color[]
			{
				Color.FromArgb(33,161,33), // NormalColor
				Color.FromArgb(33,161,33), // HomeStead
				Color.FromArgb(33,161,33),  // Metallic
			};

            #endregion
            /// <summary>
            /// The index is always between 1 and 3, because CurrentThemeIndex only returns these
            /// constants, so the subtraction of 1 stays inside the three-entry arrays.
            /// </summary>
            public static Color CheckBoxHoverLight
            {
                get { return _CheckBoxHoverLight[CurrentThemeIndex - 1]; }
            }

            public static Color CheckBoxHoverDark
            {
                get { return _CheckBoxHoverDark[CurrentThemeIndex - 1]; }
            }

            public static Color CheckBoxBorder
            {
                get { return _ExplorerBarHeaderFont[CurrentThemeIndex - 1]; }
            }
            public static Color CheckBoxCheck
            {
                get { return _CheckBoxCheck[CurrentThemeIndex - 1]; }
            }

            #region Determine current Theme

            /// <summary>
            /// If ThemesSupported is false, NormalColor is used. A failure while reading the theme
            /// falls back to NoTheme, which is the same slot.
            /// </summary>
            protected static int CurrentThemeIndex
            {
                get
                {
                    int colorIndex = NormalColor;
                    if (ThemesSupported == true)
                    {
                        try
                        {
                            colorIndex = CurrentThemeIndexInternal;
                        }
                        catch
                        {
                            colorIndex = NoTheme;
                        }
                    }
                    return colorIndex;
                }
            }

            /// <summary>
            /// This reads the color scheme name and compares it after trimming and upper-casing.
            /// NORMALCOLOR and HOMESTEAD map to their own constants, and every other name, METALLIC
            /// included, maps to Metallic. A failed call also yields NormalColor.
            /// </summary>
            protected static int CurrentThemeIndexInternal
            {
                get
                {
                    try
                    {
                        // The StringBuilder capacities are passed as the maximum character counts,
                        // so the native call writes at most 255 characters into each buffer.
                        StringBuilder pszThemeFileName = new StringBuilder(255);
                        StringBuilder pszColorBuff = new StringBuilder(255);
                        // The size name is not needed, so a null buffer is passed with length 0.
                        UnsafeNativeMethods.GetCurrentThemeName(pszThemeFileName, pszThemeFileName.Capacity, pszColorBuff, pszColorBuff.Capacity, null, 0);

                        if (pszColorBuff.ToString().ToUpper().Trim() == "NORMALCOLOR")
                            return NormalColor;
                        if (pszColorBuff.ToString().ToUpper().Trim() == "HOMESTEAD")
                            return HomeStead;
                        if (pszColorBuff.ToString().ToUpper().Trim() == "METALLIC")
                            return Metallic;
                        else
                            return Metallic;
                    }
                    catch
                    {
                        return NormalColor;
                    }
                }
            }

            [System.Security.SuppressUnmanagedCodeSecurity]
            protected class UnsafeNativeMethods
            {
                /// <summary>
                /// The buffers are passed as Unicode, to match the wide-character form of the
                /// uxtheme function.
                /// </summary>
                [System.Runtime.InteropServices.DllImport("uxtheme.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
                public static extern void GetCurrentThemeName(
                    StringBuilder sbThemeFileName, int maxNameChars,
                    StringBuilder sbColorScheme, int maxColorChars,
                    StringBuilder sbSizeName, int maxSizeChars);
            }
            #endregion

            #region Determine Themes enabled

            /// <summary>
            /// returns <b>true</b> if running under XP and themes are enabled
            /// </summary>
            public static bool ThemesSupported
            {
                get
                {
                    // Both the major part above 4 and the minor part above 0 are required. For
                    // example, version 5.1 returns true, while 6.0 and 5.0 return false.
                    if (Environment.OSVersion.Version.Major > 4 &&
                        Environment.OSVersion.Version.Minor > 0)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            #endregion

            protected CustomColors()
            {
            }
        }

        /// <summary>
        /// These static routines draw the square layers in a fixed order: the background first,
        /// then the optional hover ring, then the check state. Each later layer paints over the one
        /// before it.
        /// </summary>
        internal class DrawingHelper
        {
            protected static Color _backColor;

            public static Color BackColor
            {
                set { _backColor = value; }
            }//eof property set 'BackColor'

            /// <summary>
            /// With hot false, only the background and the check state are drawn. With hot true,
            /// the orange ring is added in between.
            /// </summary>
            public static void DrawCheckBox(Graphics graph, Rectangle rect, bool hot, CheckState state)
            {
                DrawCheckBackground(graph, rect);
                if (hot.Equals(true))
                {
                    DrawCheckHot(graph, rect);
                }//eof if(hot.Equals(true))
                DrawCheckState(graph, rect, state);
            }//eof method DrawCheckBox(Graphics g, Rectangle rect, bool hot, CheckState state)

            /// <summary>
            /// The focused form swaps the light background for a yellow-to-dark gradient and leaves
            /// out the hover ring.
            /// </summary>
            public static void DrawFocusedCheckBox(Graphics graph, Rectangle rect, CheckState state)
            {
                DrawCheckBackground(graph, rect, Color.Yellow);
                DrawCheckState(graph, rect, state);
            }//eof method DrawFocusedCheckBox(Graphics graph, Rectangle rect, CheckState state)

            /// <summary>
            /// The fill runs diagonally from the given color to ControlDark. A 1-pixel
            /// DrawRectangle on the same rectangle reaches one pixel past the right and bottom
            /// edges of the fill, so a 12-pixel box spans 13 pixels.
            /// </summary>
            protected static void DrawCheckBackground(Graphics graph, Rectangle rect, Color backColor)
            {
                LinearGradientBrush brush = new LinearGradientBrush(rect, backColor, SystemColors.ControlDark, LinearGradientMode.ForwardDiagonal);
                // The bell shape is centred at the start of the gradient with a scale of 0.1,
                // which changes how the two colors spread across the square compared with a plain
                // linear fill.
                brush.SetSigmaBellShape(0f, 0.1f);
                Pen pen = new Pen(CustomColors.CheckBoxBorder, 1f);
                graph.FillRectangle(brush, rect);
                graph.DrawRectangle(pen, rect);
                brush.Dispose();
                pen.Dispose();
            }//DrawCheckBackground(Graphics graph, Rectangle rect, Color backColor)

            protected static void DrawCheckBackground(Graphics graph, Rectangle rect)
            {
                DrawCheckBackground(graph, rect, SystemColors.ControlLightLight);
            }//eof method DrawCheckBackground(Graphics graph, Rectangle rect)

            /// <summary>
            /// Two nested 1-pixel outlines are drawn, inset by 1 and by 2 pixels. For a 12-pixel
            /// box at (x, y), these are (x+1, y+1, 10, 10) and (x+2, y+2, 8, 8).
            /// </summary>
            protected static void DrawCheckHot(Graphics graph, Rectangle rect)
            {
                LinearGradientBrush brush = new LinearGradientBrush(rect, CustomColors.CheckBoxHoverLight, CustomColors.CheckBoxHoverDark, LinearGradientMode.ForwardDiagonal);
                // With these factors and positions, the color is already 70 percent of the way to
                // the dark hover color at the midpoint, and then finishes the rest toward the far
                // corner.
                float[] factors = new float[3] { 0f, 0.7f, 1f };
                float[] positions = new float[3] { 0f, 0.5f, 1f };
                Blend blend = new Blend();
                blend.Factors = factors;
                blend.Positions = positions;
                brush.Blend = blend;
                
                Pen pen = new Pen(brush, 1f);
                Rectangle outerRect = new Rectangle(rect.X + 1, rect.Y + 1, rect.Width - 2, rect.Height - 2);
                Rectangle innerRect= new Rectangle(rect.X + 2, rect.Y + 2, rect.Width - 4, rect.Height - 4);
                graph.DrawRectangles(pen, new Rectangle[] { outerRect, innerRect });
                brush.Dispose();
                pen.Dispose();
            }//DrawCheckHot(Graphics graph, Rectangle rect)

            /// <summary>
            /// Only Checked and Indeterminate add any marks. Unchecked leaves just the background
            /// and any ring already drawn.
            /// </summary>
            protected static void DrawCheckState(Graphics graph, Rectangle rect, CheckState state)
            {
                Pen pen;
                PointF[] fArray;
                Brush brush;
                Rectangle rectangle;
                if (state == CheckState.Checked)
                {

                    pen = new Pen(CustomColors.CheckBoxCheck, 1.0f);
                    // The nine points form one connected polyline that draws the tick three times,
                    // each pass one pixel lower, which gives a stroke three pixels thick from
                    // (3,5)-(5,7)-(9,3) down to (3,7)-(5,9)-(9,5).
                    fArray = new PointF[] { 
						new PointF((float) (rect.X + 3), (float) (rect.Y + 5)), 
						new PointF((float) (rect.X + 5), (float) (rect.Y + 7)), 
						new PointF((float) (rect.X + 9), (float) (rect.Y + 3)), 
						new PointF((float) (rect.X + 9), (float) (rect.Y + 4)), 
						new PointF((float) (rect.X + 5), (float) (rect.Y + 8)), 
						new PointF((float) (rect.X + 3), (float) (rect.Y + 6)), 
						new PointF((float) (rect.X + 3), (float) (rect.Y + 7)), 
						new PointF((float) (rect.X + 5), (float) (rect.Y + 9)), 
						new PointF((float) (rect.X + 9), (float) (rect.Y + 5))
					};
                    graph.DrawLines(pen, fArray);
                    pen.Dispose();
                    return;
                }//eof if(state==CheckState.Checked)

                if(state==CheckState.Indeterminate)
                {
                    brush = new SolidBrush(CustomColors.CheckBoxCheck);
                    // For the 12-pixel box, this fills a 7x7 square starting at offset 3, which
                    // covers offsets 3 to 9, inside the border.
                    rectangle = new Rectangle(rect.X + 3, rect.Y + 3, rect.Width - 5, rect.Height - 5);
                    graph.FillRectangle(brush, rectangle);
                    brush.Dispose();
                    return;
                }//eof if(state==CheckState.Indeterminate)
            }//eof method DrawCheckState(Graphics graph, Rectangle rect, CheckState state)

            /// <summary>
            /// This converts through decimal and rounds toward negative infinity, so 2.7 gives 2
            /// and -2.5 gives -3. NaN, infinity or values beyond decimal's range cause the decimal
            /// constructor to throw OverflowException.
            /// </summary>
            public static int ToInt32(double value)
            {
                return decimal.ToInt32(decimal.Floor(new decimal(value)));
            }
        }

    }
}//eof namespace VALLAREX.Windows.Forms
