/*
 * Draws a rounded, gradient-shaded push button in one of three colour schemes, painting every
 * pixel itself instead of relying on system rendering. CreateRegion clips the control to a
 * rectangle with notched corners and caches the strip and corner rectangles that painting fills.
 * Each OnPaint call first runs CreatePensBrushes to build all pens and brushes for the current
 * size and scheme, then draws layers chosen by Enabled, the button state and the scheme, and
 * finally runs DisposePensBrushes, so drawing objects live only for one paint. DefaultScheme can
 * pick the scheme from the active Windows visual style through the native theme API.
 */
using System;
using System.Text;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;
using VALLAREX.Windows.Win32;

namespace VALLAREX.Windows.Forms
{
    /// <summary>
    /// The drawing depends on two values used but not declared here: _state (Normal, MouseOver or
    /// Pushed) and _isDefault, which adds a highlight frame in the Normal state.
    /// </summary>
    public class ButtonXP : ButtonBase
    {
        /// <summary>
        /// The Size setter compares with strict greater-than, so the smallest accepted size is 9 by
        /// 9. At height 9, the side strips built in CreateRegion (height - 8) are only 1 pixel
        /// tall.
        /// </summary>
        protected const int MIN_WIDTH = 8;
        protected const int MIN_HEIGHT = 8;

        /// <summary>
        /// Starts as Blue because that is the enum's first member. It selects the paint branch and
        /// is the scheme passed to the scheme-dependent BrushManager factories.
        /// </summary>
        ButtonXP.Schemes _scheme;

        /// <summary>
        /// Two 2-pixel-wide vertical strips just inside the left and right edges, rebuilt by
        /// CreateRegion for the current size. They carry the default-button and hover highlight.
        /// </summary>
        System.Drawing.Rectangle[] _sideRects;
        /// <summary>
        /// Eight 2x2 squares, two overlapping at each corner, filled last to soften the notched
        /// corners of the region.
        /// </summary>
        System.Drawing.Rectangle[] _cornerRects;

        /// <summary>
        /// The gradient brushes are built over rectangles derived from the current Width and
        /// Height, so they have to be recreated whenever the size changes. OnPaint does this on
        /// every paint. They are null until the first CreatePensBrushes call.
        /// </summary>
        System.Drawing.Drawing2D.LinearGradientBrush _brush00 = null;        
        System.Drawing.Drawing2D.LinearGradientBrush _brush01 = null;        
        System.Drawing.Drawing2D.LinearGradientBrush _bluesilverBrush02 = null;
        System.Drawing.Drawing2D.LinearGradientBrush _oliveBrush02 = null;
        System.Drawing.Drawing2D.LinearGradientBrush _bluesilverBrush03 = null;
        System.Drawing.Drawing2D.LinearGradientBrush _oliveBrush03 = null;
        System.Drawing.Drawing2D.LinearGradientBrush _brush05 = null;
        System.Drawing.Drawing2D.LinearGradientBrush _silverBrush07 = null;
        System.Drawing.Drawing2D.LinearGradientBrush _brush09 = null;
                
        /// <summary>
        /// Solid brushes. The three _xxxBrush04 variants are all created on every paint, and the
        /// corner fill picks one by scheme.
        /// </summary>
        System.Drawing.SolidBrush _blueBrush04 = null;
        System.Drawing.SolidBrush _oliveBrush04 = null;
        System.Drawing.SolidBrush _silverBrush04 = null;
        System.Drawing.SolidBrush _silverBrush06 = null;
        System.Drawing.SolidBrush _silverBrush08 = null;
        System.Drawing.SolidBrush _sbrush01 = null;        
        System.Drawing.SolidBrush _sbrush02 = null;
        
        /// <summary>
        /// Pens named bluesilver are built with Schemes.Blue and used by both the Blue and Silver
        /// branches. Olive pens are built with OliveGreen. _pen01, _pen02 and _pen17 to _pen22 are
        /// built from the current _scheme.
        /// </summary>
        System.Drawing.Pen _bluesilverPen01 = null;
        System.Drawing.Pen _olivePen01 = null;
        System.Drawing.Pen _bluesilverPen02 = null;
        System.Drawing.Pen _olivePen02 = null;
        System.Drawing.Pen _bluesilverPen03 = null;
        System.Drawing.Pen _olivePen03 = null;
        System.Drawing.Pen _bluesilverPen04 = null;
        System.Drawing.Pen _olivePen04 = null;
        System.Drawing.Pen _bluesilverPen05 = null;
        System.Drawing.Pen _olivePen05 = null;
        System.Drawing.Pen _bluesilverPen06 = null;
        System.Drawing.Pen _olivePen06 = null;
        System.Drawing.Pen _bluesilverPen07 = null;
        System.Drawing.Pen _olivePen07 = null;
        System.Drawing.Pen _bluesilverPen08 = null;
        System.Drawing.Pen _olivePen08 = null;
        System.Drawing.Pen _bluesilverPen09 = null;
        System.Drawing.Pen _olivePen09 = null;
        System.Drawing.Pen _bluesilverPen10 = null;
        System.Drawing.Pen _olivePen10 = null;
        System.Drawing.Pen _bluesilverPen11 = null;
        System.Drawing.Pen _olivePen11 = null;
        System.Drawing.Pen _bluesilverPen12 = null;
        System.Drawing.Pen _olivePen12 = null;
        System.Drawing.Pen _bluesilverPen13 = null;
        System.Drawing.Pen _olivePen13 = null;
        System.Drawing.Pen _bluesilverPen14 = null;
        System.Drawing.Pen _olivePen14 = null;
        System.Drawing.Pen _bluesilverPen15 = null;
        System.Drawing.Pen _olivePen15 = null;
        System.Drawing.Pen _bluesilverPen16 = null;
        System.Drawing.Pen _olivePen16 = null;
        System.Drawing.Pen _pen17 = null;
        System.Drawing.Pen _pen18 = null;
        System.Drawing.Pen _pen19 = null;
        System.Drawing.Pen _pen20 = null;
        System.Drawing.Pen _pen21 = null;
        System.Drawing.Pen _pen22 = null;        
        System.Drawing.Pen _pen23 = null;
        System.Drawing.Pen _pen24 = null;
        System.Drawing.Pen _pen01 = null;
        System.Drawing.Pen _pen02 = null;

        /// <summary>
        /// Nothing is initialised here, so the scheme stays Blue until Scheme or DefaultScheme is
        /// assigned.
        /// </summary>
        public ButtonXP()
        {
        }

        /// <summary>
        /// The field starts true, but the theme lookup only runs inside the DefaultScheme setter,
        /// so this initial value alone does not change _scheme.
        /// </summary>
        bool _defaultScheme = true;
        /// <summary>
        /// Assigning a scheme only stores it and invalidates. No brush rebuild is needed here
        /// because the next OnPaint calls CreatePensBrushes, which reads the new _scheme.
        /// </summary>
        [DefaultValue("Blue")]
        [RefreshProperties(RefreshProperties.Repaint)]
        public ButtonXP.Schemes Scheme
        {
            get { return _scheme; }

            set
            {
                _scheme = value;
                Invalidate();
            }
        }

        /// <summary>
        /// When set to true, derives _scheme from the colour scheme name of the current Windows
        /// visual style. Setting it to false only records the flag and leaves the current scheme
        /// and painting unchanged.
        /// </summary>
        public bool DefaultScheme
        {
            get { return _defaultScheme; }

            set
            {
                // The flag is stored before the lookup, so it keeps the new value even when the
                // lookup throws.
                _defaultScheme = value;
                if (_defaultScheme)
                {
                    try
                    {
                        // Both buffers hold 256 characters, and their capacities are passed to the
                        // native call so it knows how much it may write.
                        StringBuilder ThemeFile = new StringBuilder(256);
                        StringBuilder ColorScheme = new StringBuilder(256);
                        // GetCurrentThemeName fills the theme file name and the colour scheme
                        // name. The null buffer with size 0 asks for no third output. Only the
                        // colour scheme name is used below.
                        UxTheme.GetCurrentThemeName(ThemeFile, ThemeFile.Capacity, ColorScheme, ColorScheme.Capacity, null, 0);

                        string st = ColorScheme.ToString();
                        // "HomeStead" maps to OliveGreen and "Metallic" maps to Silver. Any other
                        // name, including one with different letter case, falls to Blue because
                        // the switch compares strings exactly.
                        switch (st)
                        {
                            case "HomeStead":
                                _scheme = Schemes.OliveGreen;
                                break;
                            case "Metallic":
                                _scheme = Schemes.Silver;
                                break;
                            default:
                                _scheme = Schemes.Blue;
                                break;

                        }
                    }
                    catch (Exception)
                    {

                        // Any exception from the lookup leaves _scheme at its previous value and
                        // also skips Invalidate, so no repaint is requested.
                        return;
                    }
                    // A repaint is requested only after a successful lookup has set _scheme.
                    Invalidate();
                }
            }
        }
        /// <summary>
        /// The order matters: Blue is value 0 and therefore the default of an unassigned _scheme.
        /// </summary>
        public enum Schemes
        {
            Blue,
            OliveGreen,
            Silver
        }

        /// <summary>
        /// Hides the base Size so that small sizes are rejected. Because it uses new rather than
        /// override, the check applies only when the assignment goes through a ButtonXP-typed
        /// reference. Width, Height or a base-typed Size set do not pass through it.
        /// </summary>
        new public Size Size
        {
            get { return base.Size; }
            set
            {
                // Both dimensions must exceed 8. For example, (9, 9) is stored, while (8, 40) or
                // (40, 8) throws before the base size changes.
                if (value.Width > MIN_WIDTH && value.Height > MIN_HEIGHT)
                {
                    base.Size = value;
                }
                else
                    throw new Exception("Size out of bound");
            }
        }

        /// <summary>
        /// Builds the window region and the cached rectangles from the current Width and Height.
        /// OnPaint uses _sideRects and _cornerRects without checking them, so this must have run
        /// before painting.
        /// </summary>
        protected override void CreateRegion()
        {
            int width = Width;
            int height = Height;


            _sideRects = new Rectangle[2];
            // For height 23, each strip runs from y 4 to y 18 (height 15). The left strip covers x
            // 2 to 3. With width 75, the right strip covers x 71 to 72.
            _sideRects[0] = new Rectangle(2, 4, 2, height - 8);
            _sideRects[1] = new Rectangle(width - 4, 4, 2, height - 8);

            _cornerRects = new Rectangle[8];
            // Each corner gets one 2x2 square shifted right and one shifted down. For example,
            // top-left is (2,1) plus (1,2), which together cover the diagonal pixels between the
            // top and left edges.
            _cornerRects[0] = new Rectangle(2, 1, 2, 2);
            _cornerRects[1] = new Rectangle(1, 2, 2, 2);
            _cornerRects[2] = new Rectangle(width - 4, 1, 2, 2);
            _cornerRects[3] = new Rectangle(width - 3, 2, 2, 2);
            _cornerRects[4] = new Rectangle(2, height - 3, 2, 2);
            _cornerRects[5] = new Rectangle(1, height - 4, 2, 2);
            _cornerRects[6] = new Rectangle(width - 4, height - 3, 2, 2);
            _cornerRects[7] = new Rectangle(width - 3, height - 4, 2, 2);

            // The outline follows the full rectangle but steps in by one pixel at each corner.
            // With width 75 and height 23, it runs (1,0) to (74,0), down to (74,1), out to (75,1),
            // down to (75,22), and so on. This removes a 1x1 notch from each corner.
            Point[] points = {new System.Drawing.Point(1, 0),
                          new System.Drawing.Point(width - 1, 0),
                          new System.Drawing.Point(width - 1, 1),
                          new System.Drawing.Point(width, 1),
                          new System.Drawing.Point(width, height - 1),
                          new System.Drawing.Point(width - 1, height - 1),
                          new System.Drawing.Point(width - 1, height),
                          new System.Drawing.Point(1, height),
                          new System.Drawing.Point(1, height - 1),
                          new System.Drawing.Point(0, height - 1),
                          new System.Drawing.Point(0, 1),
                          new System.Drawing.Point(1, 1)};
            // AddLines joins consecutive points. The region built from the path closes the figure
            // back to the first point, so the last point (1,1) completes the top-left notch.
            GraphicsPath path = new GraphicsPath();

            path.AddLines(points);

            // The notched region limits both where the control draws and where it receives mouse
            // input. CreatePensBrushes also treats a null Region as "nothing to build".
            Region = new Region(path);
            base.CreateRegion();
        }

        /// <summary>
        /// Rebuilds every pen and brush for the current size and scheme. It is called at the start
        /// of each OnPaint, so changes to Scheme or size take effect without extra bookkeeping.
        /// </summary>
        protected override void CreatePensBrushes()
        {
            // Releases the previous set first, because every field is overwritten below and the
            // old GDI+ objects would otherwise never be disposed.
            DisposePensBrushes();
            //return if region null
            if (Region == null)
                return;

            int width = Width;
            int height = Height;
                        
            // This gradient spans the whole control. OnPaint fills the full rectangle with it as
            // the bottom layer of the enabled button.
            _brush00 = BrushManager.Brush00(new System.Drawing.Rectangle(0, 0, width, height));

            // Both the Blue and OliveGreen variants are built on every call whatever _scheme is,
            // because OnPaint picks between them at draw time.
            _bluesilverBrush02 = BrushManager.Brush02(Schemes.Blue, new System.Drawing.Rectangle(2, 3, width - 4, height - 7));
            _oliveBrush02 = BrushManager.Brush02(Schemes.OliveGreen, new System.Drawing.Rectangle(2, 3, width - 4, height - 7));

            _bluesilverBrush03 = BrushManager.Brush03(Schemes.Blue, new System.Drawing.Rectangle(2, 3, width - 4, height - 7));
            _oliveBrush03 = BrushManager.Brush03(Schemes.OliveGreen, new System.Drawing.Rectangle(2, 3, width - 4, height - 7));

            // brush 04
            _blueBrush04 = BrushManager.Brush04(Schemes.Blue);
            _oliveBrush04 = BrushManager.Brush04(Schemes.OliveGreen);
            _silverBrush04 = BrushManager.Brush04(Schemes.Silver);
                        
            // pen pack for horizontal and vertical smooth lines
            _bluesilverPen06 = BrushManager.Pen06(Schemes.Blue);
            _olivePen06 = BrushManager.Pen06(Schemes.OliveGreen);
            _bluesilverPen07 = BrushManager.Pen07(Schemes.Blue);
            _olivePen07 = BrushManager.Pen07(Schemes.OliveGreen);
            _bluesilverPen08 = BrushManager.Pen08(Schemes.Blue);
            _olivePen08 = BrushManager.Pen08(Schemes.OliveGreen);
            _bluesilverPen09 = BrushManager.Pen09(Schemes.Blue);
            _olivePen09 = BrushManager.Pen09(Schemes.OliveGreen);

            _bluesilverPen10 = BrushManager.Pen10(Schemes.Blue);
            _olivePen10 = BrushManager.Pen10(Schemes.OliveGreen);
            _bluesilverPen11 = BrushManager.Pen11(Schemes.Blue);
            _olivePen11 = BrushManager.Pen11(Schemes.OliveGreen);
            _bluesilverPen12 = BrushManager.Pen12(Schemes.Blue);
            _olivePen12 = BrushManager.Pen12(Schemes.OliveGreen);
            _bluesilverPen13 = BrushManager.Pen13(Schemes.Blue);
            _olivePen13 = BrushManager.Pen13(Schemes.OliveGreen);

            _bluesilverPen14 = BrushManager.Pen14(Schemes.Blue);
            _olivePen14 = BrushManager.Pen14(Schemes.OliveGreen);
            _bluesilverPen15 = BrushManager.Pen15(Schemes.Blue);
            _olivePen15 = BrushManager.Pen15(Schemes.OliveGreen);
            _bluesilverPen16 = BrushManager.Pen16(Schemes.Blue);
            _olivePen16 = BrushManager.Pen16(Schemes.OliveGreen);

            // These factories receive the current _scheme, so their colours follow the selected
            // scheme directly. They serve the disabled look (_sbrush01, _sbrush02, _pen01,
            // _pen02).
            _sbrush01 = BrushManager._Sbrush01(_scheme);
            _sbrush02 = BrushManager._Sbrush02(_scheme);
            _pen01 = BrushManager._Pen01(_scheme);
            _pen02 = BrushManager._Pen02(_scheme);

            // silver brush 06, 07, 08, 09 (Metallic)
            _silverBrush06 = BrushManager.Brush06();
            // The Silver face gradients are scheme-independent. Their rectangles start at (3,3),
            // matching the inset face that OnPaint fills at x 3.
            _silverBrush07 = BrushManager.Brush07(new System.Drawing.Rectangle(3, 3, width - 6, height - 7));
            _silverBrush08 = BrushManager.Brush08();
            _brush09 = BrushManager.Brush09(new System.Drawing.Rectangle(3, 3, width - 5, height - 8));

            //silver pen 23, 24 (Metallic)
            _pen23 = BrushManager.Pen23();
            _pen24 = BrushManager.Pen24();

            // brush 01 and 05
            _brush01 = BrushManager.Brush01(_scheme,new System.Drawing.Rectangle(2,2,width-5,height-7));
            _brush05 = BrushManager.Brush05(_scheme, new System.Drawing.Rectangle(2, 2, width - 5, height - 7));
            
            // pen packs
            _bluesilverPen01 = BrushManager.Pen01(Schemes.Blue);
            _bluesilverPen02 = BrushManager.Pen02(Schemes.Blue);
            _bluesilverPen03 = BrushManager.Pen03(Schemes.Blue);
            // The vertical pens 04 and 05 get gradients over 1-pixel-wide columns starting at y 4
            // with height - 5 rows, so their colour changes along the length of the right-edge
            // lines.
            _bluesilverPen04 = BrushManager.Pen04(Schemes.Blue, new System.Drawing.Rectangle(width - 3, 4, 1, height - 5));
            _bluesilverPen05 = BrushManager.Pen05(Schemes.Blue, new System.Drawing.Rectangle(width - 2, 4, 1, height - 5));

            _olivePen01 = BrushManager.Pen01(Schemes.OliveGreen);
            _olivePen02 = BrushManager.Pen02(Schemes.OliveGreen);
            _olivePen03 = BrushManager.Pen03(Schemes.OliveGreen);
            _olivePen04 = BrushManager.Pen04(Schemes.OliveGreen, new System.Drawing.Rectangle(width - 3, 4, 1, height - 5));
            _olivePen05 = BrushManager.Pen05(Schemes.OliveGreen, new System.Drawing.Rectangle(width - 2, 4, 1, height - 5));

            // The left-edge pens of the Pushed state are gradients over the face area, offset by
            // one pixel between _pen17 and _pen18 to match columns 2 and 3.
            _pen17 = BrushManager.Pen17(_scheme, new System.Drawing.Rectangle(2, 3, width - 4, height - 7));
            _pen18 = BrushManager.Pen18(_scheme, new System.Drawing.Rectangle(3, 3, width - 4, height - 7));
            _pen19 = BrushManager.Pen19(_scheme);
            _pen20 = BrushManager.Pen20(_scheme);
            _pen21 = BrushManager.Pen21(_scheme);
            _pen22 = BrushManager.Pen22(_scheme);
            
           // The base runs after all fields here are assigned.
           base.CreatePensBrushes();
        }
               
        /// <summary>
        /// Dispose pens brushes
        /// </summary>
        protected override void DisposePensBrushes()
        {
            if (_brush00 != null)
                _brush00.Dispose();
            if (_brush01 != null)
                _brush01.Dispose();
            if (_bluesilverBrush02 != null)
                _bluesilverBrush02.Dispose();
            if (_bluesilverBrush03 != null)
                _bluesilverBrush03.Dispose();
            if (_oliveBrush02 != null)
                _oliveBrush02.Dispose();
            if (_oliveBrush03 != null)
                _oliveBrush03.Dispose();
            if (_blueBrush04 != null)
                _blueBrush04.Dispose();
            if (_oliveBrush04 != null)
                _oliveBrush04.Dispose();
            if (_silverBrush04 != null)
                _silverBrush04.Dispose();
            if (_brush05 != null)
                _brush05.Dispose();
            if (_silverBrush06 != null)
                _silverBrush06.Dispose();
            if (_silverBrush07 != null)
                _silverBrush07.Dispose();
            if (_silverBrush08 != null)
                _silverBrush08.Dispose();
            if (_brush09 != null)
                _brush09.Dispose();

            if (_bluesilverPen01 != null)
                _bluesilverPen01.Dispose();
            if (_bluesilverPen02 != null)
                _bluesilverPen02.Dispose();
            if (_bluesilverPen03 != null)
                _bluesilverPen03.Dispose();
            if (_bluesilverPen04 != null)
                _bluesilverPen04.Dispose();
            if (_bluesilverPen05 != null)
                _bluesilverPen05.Dispose();

            if (_bluesilverPen06 != null)
                _bluesilverPen06.Dispose();
            if (_bluesilverPen07 != null)
                _bluesilverPen07.Dispose();
            if (_bluesilverPen08 != null)
                _bluesilverPen08.Dispose();
            if (_bluesilverPen09 != null)
                _bluesilverPen09.Dispose();
            if (_bluesilverPen10 != null)
                _bluesilverPen10.Dispose();

            if (_bluesilverPen11 != null)
                _bluesilverPen11.Dispose();
            if (_bluesilverPen12 != null)
                _bluesilverPen12.Dispose();
            if (_bluesilverPen13 != null)
                _bluesilverPen13.Dispose();
            if (_bluesilverPen14 != null)
                _bluesilverPen14.Dispose();
            if (_bluesilverPen15 != null)
                _bluesilverPen15.Dispose();

            if (_bluesilverPen16 != null)
                _bluesilverPen16.Dispose();
            if (_olivePen01 != null)
                _olivePen01.Dispose();
            if (_olivePen02 != null)
                _olivePen02.Dispose();
            if (_olivePen03 != null)
                _olivePen03.Dispose();
            if (_olivePen04 != null)
                _olivePen04.Dispose();

            if (_olivePen05 != null)
                _olivePen05.Dispose();
            if (_olivePen06 != null)
                _olivePen06.Dispose();
            if (_olivePen07 != null)
                _olivePen07.Dispose();
            if (_olivePen08 != null)
                _olivePen08.Dispose();
            if (_olivePen09 != null)
                _olivePen09.Dispose();

            if (_olivePen10 != null)
                _olivePen10.Dispose();
            if (_olivePen11 != null)
                _olivePen11.Dispose();
            if (_olivePen12 != null)
                _olivePen12.Dispose();
            if (_olivePen13 != null)
                _olivePen13.Dispose();
            if (_olivePen14 != null)
                _olivePen14.Dispose();

            if (_olivePen15 != null)
                _olivePen15.Dispose();
            if (_olivePen16 != null)
                _olivePen16.Dispose();
            if (_pen17 != null)
                _pen17.Dispose();
            if (_pen18 != null)
                _pen18.Dispose();
            if (_pen19 != null)
                _pen19.Dispose();

            if (_pen20 != null)
                _pen20.Dispose();
            if (_pen21 != null)
                _pen21.Dispose();
            if (_pen22 != null)
                _pen22.Dispose();
            if (_pen23 != null)
                _pen23.Dispose();
            if (_pen24 != null)
                _pen24.Dispose();

            if (_sbrush01 != null)
                _sbrush01.Dispose();
            if (_sbrush02 != null)
                _sbrush02.Dispose();
            if (_pen01 != null)
                _pen01.Dispose();
            if (_pen02 != null)
                _pen02.Dispose();

            // The base disposal runs after this class has released its own objects.
            base.DisposePensBrushes();
        }
        
        /// <summary>
        /// Painting draws layers in order. Each later call overdraws earlier pixels, so the face
        /// comes first, then the edge and highlight lines, then the border, corner squares and
        /// focus rectangle.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pArgs)
        {
            int width = Width;
            int height = Height;

            // A fresh set is built on every paint so gradients match the current size and colours
            // match the current scheme. The matching DisposePensBrushes call sits at the end of
            // this method.
            CreatePensBrushes();
            // Gamma-corrected compositing changes how the semi-transparent or gradient layers
            // blend over one another.
            pArgs.Graphics.CompositingQuality = CompositingQuality.GammaCorrected;
            // The disabled look ignores the button state and the scheme branches and uses only the
            // four scheme-dependent disabled objects.
            if (!this.Enabled)
            {
                // The face is inset by 2 pixels on every side. For a 75x23 button, it covers x 2
                // to 72 and y 2 to 20.
                pArgs.Graphics.FillRectangle(_sbrush02, 2, 2, width - 4, height - 4);
                // The straight border runs on row 1, row height - 2, column 1 and column width -
                // 2. Each line stops 3 pixels from the ends, leaving room for the diagonal corner
                // segments.
                pArgs.Graphics.DrawLine(_pen01, 3, 1, width - 4, 1);
                pArgs.Graphics.DrawLine(_pen01, 3, height - 2, width - 4, height - 2);
                pArgs.Graphics.DrawLine(_pen01, 1, 3, 1, height - 4);
                pArgs.Graphics.DrawLine(_pen01, width - 2, 3, width - 2, height - 4);

                // Each short diagonal joins the ends of two border lines, for example (1,2) to
                // (2,1) at top-left.
                pArgs.Graphics.DrawLine(_pen02, 1, 2, 2, 1);
                pArgs.Graphics.DrawLine(_pen02, 1, height - 3, 2, height - 2);
                pArgs.Graphics.DrawLine(_pen02, width - 2, 2, width - 3, 1);
                pArgs.Graphics.DrawLine(_pen02, width - 2, height - 3, width - 3, height - 2);

                // The corner squares are filled after the lines so they cover the diagonal joins.
                pArgs.Graphics.FillRectangles(_sbrush01, _cornerRects);
            }
            else
            {
                // The full-size gradient fill is the bottom layer. Only the outer pixels it leaves
                // uncovered stay visible after the face and border are drawn.
                pArgs.Graphics.FillRectangle(_brush00, new Rectangle(0, 0, width, height));

                // Only Normal, MouseOver and Pushed draw a face. Any other state value skips to
                // the border drawing.
                switch (_state)
                {
                    case State.Normal:
                        switch (_scheme)
                        {
                            // Silver builds its face from three fills: an outer base, an inset
                            // gradient, and a 2-pixel band over the bottom rows at height - 4 and
                            // height - 3.
                            case Schemes.Silver:
                                pArgs.Graphics.FillRectangle(_silverBrush06, 2, 2, width - 4, height - 4);
                                pArgs.Graphics.FillRectangle(_silverBrush07, 3, 4, width - 6, height - 8);
                                pArgs.Graphics.FillRectangle(_silverBrush08, 2, height - 4, width - 4, 2);
                                // The default-button highlight reuses the Blue-built brush and
                                // pens 06 to 09 on Silver. It adds the _pen23 columns just inside
                                // the side strips.
                                if (_isDefault)
                                {
                                    pArgs.Graphics.FillRectangles(_bluesilverBrush02, _sideRects);
                                    pArgs.Graphics.DrawLine(_pen23, 3, 4, 3, height - 4);
                                    pArgs.Graphics.DrawLine(_pen23, width - 4, 4, width - 4, height - 4);

                                    pArgs.Graphics.DrawLine(_bluesilverPen06, 2, 2, width - 3, 2);
                                    pArgs.Graphics.DrawLine(_bluesilverPen07, 2, 3, width - 3, 3);
                                    pArgs.Graphics.DrawLine(_bluesilverPen08, 2, height - 4, width - 3, height - 4);
                                    pArgs.Graphics.DrawLine(_bluesilverPen09, 2, height - 3, width - 3, height - 3);

                                }
                               
                                break;
                            case Schemes.OliveGreen:
                                // The face fill leaves the bottom rows to pens 01 to 03, drawn at
                                // height - 5, height - 4 and height - 3. The right shading columns
                                // width - 4 and width - 3 are drawn with pens 04 and 05.
                                pArgs.Graphics.FillRectangle(_brush01, 2, 2, width - 4, height - 7);
                                pArgs.Graphics.DrawLine(_olivePen01, 2, height - 5, width - 2, height - 5);
                                pArgs.Graphics.DrawLine(_olivePen02, 2, height - 4, width - 2, height - 4);
                                pArgs.Graphics.DrawLine(_olivePen03, 2, height - 3, width - 2, height - 3);
                                pArgs.Graphics.DrawLine(_olivePen04, width - 4, 4, width - 4, height - 5);
                                pArgs.Graphics.DrawLine(_olivePen05, width - 3, 4, width - 3, height - 5);
                                if (_isDefault)
                                {
                                    pArgs.Graphics.FillRectangles(_oliveBrush02, _sideRects);
                                    pArgs.Graphics.DrawLine(_olivePen06, 2, 2, width - 3, 2);
                                    pArgs.Graphics.DrawLine(_olivePen07, 2, 3, width - 3, 3);
                                    pArgs.Graphics.DrawLine(_olivePen08, 2, height - 4, width - 3, height - 4);
                                    pArgs.Graphics.DrawLine(_olivePen09, 2, height - 3, width - 3, height - 3);
                                }

                                break;
                            // Covers Blue and any other scheme value. Its geometry matches the
                            // OliveGreen branch, but it uses the Blue-built pens and brushes.
                            default:
                                pArgs.Graphics.FillRectangle(_brush01, 2, 2, width - 4, height - 7);
                                pArgs.Graphics.DrawLine(_bluesilverPen01, 2, height - 5, width - 2, height - 5);
                                pArgs.Graphics.DrawLine(_bluesilverPen02, 2, height - 4, width - 2, height - 4);
                                pArgs.Graphics.DrawLine(_bluesilverPen03, 2, height - 3, width - 2, height - 3);
                                pArgs.Graphics.DrawLine(_bluesilverPen04, width - 4, 4, width - 4, height - 5);
                                pArgs.Graphics.DrawLine(_bluesilverPen05, width - 3, 4, width - 3, height - 5);
                                if (_isDefault)
                                {
                                    pArgs.Graphics.FillRectangles(_bluesilverBrush02, _sideRects);
                                    pArgs.Graphics.DrawLine(_bluesilverPen06, 2, 2, width - 3, 2);
                                    pArgs.Graphics.DrawLine(_bluesilverPen07, 2, 3, width - 3, 3);
                                    pArgs.Graphics.DrawLine(_bluesilverPen08, 2, height - 4, width - 3, height - 4);
                                    pArgs.Graphics.DrawLine(_bluesilverPen09, 2, height - 3, width - 3, height - 3);
                                }
                                break;
                        }
                        break;
                    // On hover, the highlight strips and lines are drawn whether or not the button
                    // is the default. They use brush 03 and pens 10 to 13 instead of brush 02 and
                    // pens 06 to 09.
                    case State.MouseOver:
                        switch (_scheme)
                        {
                            case Schemes.Silver:
                                pArgs.Graphics.FillRectangle(_silverBrush06, 2, 2, width - 4, height - 4);
                                pArgs.Graphics.FillRectangle(_silverBrush07, 3, 4, width - 6, height - 8);
                                pArgs.Graphics.FillRectangle(_silverBrush08, 2, height - 4, width - 4, 2);
                                pArgs.Graphics.FillRectangles(_bluesilverBrush03, _sideRects);
                                pArgs.Graphics.DrawLine(_bluesilverPen10, 2, 2, width - 3, 2);
                                pArgs.Graphics.DrawLine(_bluesilverPen11, 2, 3, width - 3, 3);
                                pArgs.Graphics.DrawLine(_bluesilverPen12, 2, height - 4, width - 3, height - 4);
                                pArgs.Graphics.DrawLine(_bluesilverPen13, 2, height - 3, width - 3, height - 3);

                                break;
                            case Schemes.OliveGreen:
                                pArgs.Graphics.FillRectangle(_brush01, 2, 2, width - 4, height - 7);
                                // The bottom shading lines end at width - 4 here, while the Normal
                                // state runs them to width - 2.
                                pArgs.Graphics.DrawLine(_olivePen01, 2, height - 5, width - 4, height - 5);
                                pArgs.Graphics.DrawLine(_olivePen02, 2, height - 4, width - 4, height - 4);
                                pArgs.Graphics.DrawLine(_olivePen03, 2, height - 3, width - 4, height - 3);
                                pArgs.Graphics.DrawLine(_olivePen04, width - 4, 4, width - 4, height - 5);
                                pArgs.Graphics.DrawLine(_olivePen05, width - 3, 4, width - 3, height - 5);
                                pArgs.Graphics.FillRectangles(_oliveBrush03, _sideRects);
                                pArgs.Graphics.DrawLine(_olivePen10, 2, 2, width - 3, 2);
                                pArgs.Graphics.DrawLine(_olivePen11, 2, 3, width - 3, 3);
                                pArgs.Graphics.DrawLine(_olivePen12, 2, height - 4, width - 3, height - 4);
                                pArgs.Graphics.DrawLine(_olivePen13, 2, height - 3, width - 3, height - 3);
                                break;
                            default :
                                pArgs.Graphics.FillRectangle(_brush01, 2, 2, width - 4, height - 7);
                                pArgs.Graphics.DrawLine(_bluesilverPen01, 2, height - 5, width - 4, height - 5);
                                pArgs.Graphics.DrawLine(_bluesilverPen02, 2, height - 4, width - 4, height - 4);
                                pArgs.Graphics.DrawLine(_bluesilverPen03, 2, height - 3, width - 4, height - 3);
                                pArgs.Graphics.DrawLine(_bluesilverPen04, width - 4, 4, width - 4, height - 5);
                                pArgs.Graphics.DrawLine(_bluesilverPen05, width - 3, 4, width - 3, height - 5);
                                pArgs.Graphics.FillRectangles(_bluesilverBrush03, _sideRects);
                                pArgs.Graphics.DrawLine(_bluesilverPen10, 2, 2, width - 3, 2);
                                pArgs.Graphics.DrawLine(_bluesilverPen11, 2, 3, width - 3, 3);
                                pArgs.Graphics.DrawLine(_bluesilverPen12, 2, height - 4, width - 3, height - 4);
                                pArgs.Graphics.DrawLine(_bluesilverPen13, 2, height - 3, width - 3, height - 3);
                                break;
                        }
                        break;   

                        
                    // The pressed face uses the gradients built from the current _scheme (_brush05
                    // and _pen17 to _pen22) instead of the per-scheme pen sets, except on Silver.
                    case State.Pushed:
                        switch (_scheme)
                        {

                            // The Silver pressed face uses _brush09 over an area one row shorter
                            // than the normal inset face, plus a top line from _pen24 on row 3.
                            case Schemes.Silver:
                                pArgs.Graphics.FillRectangle(_silverBrush06, 2, 2, width - 4, height - 4);
                                pArgs.Graphics.FillRectangle(_brush09, 3, 4, width - 6, height - 9);
                                pArgs.Graphics.DrawLine(_pen24, 4, 3, width - 4, 3);
                                break;
                            case Schemes.OliveGreen:
                                // The face starts at row 4 and is height - 8 rows tall. Pens 17
                                // and 18 shade columns 2 and 3. Pens 19 to 22 draw rows 2, 3,
                                // height - 4 and height - 3.
                                pArgs.Graphics.FillRectangle(_brush05, 2, 4, width - 4, height - 8);
                                pArgs.Graphics.DrawLine(_pen17, 2, 3, 2, height - 4);
                                pArgs.Graphics.DrawLine(_pen18, 3, 3, 3, height - 4);
                                pArgs.Graphics.DrawLine(_pen19, 2, 2, width - 3, 2);
                                pArgs.Graphics.DrawLine(_pen20, 2, 3, width - 3, 3);
                                pArgs.Graphics.DrawLine(_pen21, 2, height - 4, width - 3, height - 4);
                                pArgs.Graphics.DrawLine(_pen22, 2, height - 3, width - 3, height - 3);
                                break;
                            // The drawing calls are identical to the OliveGreen branch. The
                            // colours differ only because _brush05 and _pen17 to _pen22 were
                            // created with the current _scheme.
                            default:
                                pArgs.Graphics.FillRectangle(_brush05, 2, 4, width - 4, height - 8);
                                pArgs.Graphics.DrawLine(_pen17, 2, 3, 2, height - 4);
                                pArgs.Graphics.DrawLine(_pen18, 3, 3, 3, height - 4);
                                pArgs.Graphics.DrawLine(_pen19, 2, 2, width - 3, 2);
                                pArgs.Graphics.DrawLine(_pen20, 2, 3, width - 3, 3);
                                pArgs.Graphics.DrawLine(_pen21, 2, height - 4, width - 3, height - 4);
                                pArgs.Graphics.DrawLine(_pen22, 2, height - 3, width - 3, height - 3);
                                break;
                        }
                        break;
                }
                //painting corners (means edges of rounding methode)
                switch (_scheme)
                {
                    case Schemes.Silver:
                        // Silver draws the same border geometry as Blue, using the Blue-built pens
                        // 14 to 16. It differs only in the corner fill brush. The outer diagonal
                        // runs from (1,3) to (3,1), and for a 75-pixel width its mirror runs from
                        // (73,3) to (71,1).
                        pArgs.Graphics.DrawLine(_bluesilverPen15, 1, 3, 3, 1);
                        pArgs.Graphics.DrawLine(_bluesilverPen15, width - 2, 3, width - 4, 1);
                        pArgs.Graphics.DrawLine(_bluesilverPen15, 1, height - 4, 3, height - 2);
                        pArgs.Graphics.DrawLine(_bluesilverPen15, width - 2, height - 4, width - 4, height - 2);

                        // These inner diagonals, for example (1,2) to (2,1), are one pixel shorter
                        // than the pen 15 diagonals and sit on top of them.
                        pArgs.Graphics.DrawLine(_bluesilverPen16, 1, 2, 2, 1);
                        pArgs.Graphics.DrawLine(_bluesilverPen16, 1, height - 3, 2, height - 2);
                        pArgs.Graphics.DrawLine(_bluesilverPen16, width - 2, 2, width - 3, 1);
                        pArgs.Graphics.DrawLine(_bluesilverPen16, width - 2, height - 3, width - 3, height - 2);

                        // For a 75x23 button, the straight border lines span x 3 to 71 on rows 1
                        // and 21, and y 3 to 19 on columns 1 and 73.
                        pArgs.Graphics.DrawLine(_bluesilverPen14, 3, 1, width - 4, 1);
                        pArgs.Graphics.DrawLine(_bluesilverPen14, 3, height - 2, width - 4, height - 2);
                        pArgs.Graphics.DrawLine(_bluesilverPen14, 1, 3, 1, height - 4);
                        pArgs.Graphics.DrawLine(_bluesilverPen14, width - 2, 3, width - 2, height - 4);

                        // The corner squares are filled after all border lines so they cover the
                        // diagonal joins.
                        pArgs.Graphics.FillRectangles(_silverBrush04, _cornerRects);

                        break;

                    case Schemes.OliveGreen:

                        pArgs.Graphics.DrawLine(_olivePen15, 1, 3, 3, 1);
                        pArgs.Graphics.DrawLine(_olivePen15, width - 2, 3, width - 4, 1);
                        pArgs.Graphics.DrawLine(_olivePen15, 1, height - 4, 3, height - 2);
                        pArgs.Graphics.DrawLine(_olivePen15, width - 2, height - 4, width - 4, height - 2);

                        pArgs.Graphics.DrawLine(_olivePen16, 1, 2, 2, 1);
                        pArgs.Graphics.DrawLine(_olivePen16, 1, height - 3, 2, height - 2);
                        pArgs.Graphics.DrawLine(_olivePen16, width - 2, 2, width - 3, 1);
                        pArgs.Graphics.DrawLine(_olivePen16, width - 2, height - 3, width - 3, height - 2);

                        pArgs.Graphics.DrawLine(_olivePen14, 3, 1, width - 4, 1);
                        pArgs.Graphics.DrawLine(_olivePen14, 3, height - 2, width - 4, height - 2);
                        pArgs.Graphics.DrawLine(_olivePen14, 1, 3, 1, height - 4);
                        pArgs.Graphics.DrawLine(_olivePen14, width - 2, 3, width - 2, height - 4);

                        pArgs.Graphics.FillRectangles(_oliveBrush04, _cornerRects);
                       
                        break;

                    default:

                        pArgs.Graphics.DrawLine(_bluesilverPen15, 1, 3, 3, 1);
                        pArgs.Graphics.DrawLine(_bluesilverPen15, width - 2, 3, width - 4, 1);
                        pArgs.Graphics.DrawLine(_bluesilverPen15, 1, height - 4, 3, height - 2);
                        pArgs.Graphics.DrawLine(_bluesilverPen15, width - 2, height - 4, width - 4, height - 2);

                        pArgs.Graphics.DrawLine(_bluesilverPen16, 1, 2, 2, 1);
                        pArgs.Graphics.DrawLine(_bluesilverPen16, 1, height - 3, 2, height - 2);
                        pArgs.Graphics.DrawLine(_bluesilverPen16, width - 2, 2, width - 3, 1);
                        pArgs.Graphics.DrawLine(_bluesilverPen16, width - 2, height - 3, width - 3, height - 2);

                        pArgs.Graphics.DrawLine(_bluesilverPen14, 3, 1, width - 4, 1);
                        pArgs.Graphics.DrawLine(_bluesilverPen14, 3, height - 2, width - 4, height - 2);
                        pArgs.Graphics.DrawLine(_bluesilverPen14, 1, 3, 1, height - 4);
                        pArgs.Graphics.DrawLine(_bluesilverPen14, width - 2, 3, width - 2, height - 4);

                        pArgs.Graphics.FillRectangles(_blueBrush04, _cornerRects);
                       
                        break;
                    
                }


                // The focus rectangle is inset 3 pixels on each side and drawn last, so no other
                // layer hides it. For 75x23 it covers (3,3) with size 69 by 17.
                if (Focused)
                {
                    ControlPaint.DrawFocusRectangle(pArgs.Graphics, 
                        new Rectangle(3, 3, width - 6, height - 6), Color.Black, BackColor);
                }

            }

            // The base handler runs after all custom drawing, so anything it draws lands on top.
            base.OnPaint(pArgs);
            // Releases this paint's pens and brushes. The next paint rebuilds them through
            // CreatePensBrushes.
            DisposePensBrushes();
        }
    }
}
