/*
 * Paints a character-and-attribute screen image onto a Graphics surface and keeps that image in
 * step with layout fields. WinPrint walks each cell of a paint area row by row. It groups runs of
 * text into SIOLabel objects drawn by SIOLabelDraw, draws line-drawing letters through SIOCharDraw
 * and, when a field ends, frames it as a text box, check box or combo box. UpdateFieldAttribute,
 * ReadField and ClearField turn layout-relative field positions into image cells. The image, row
 * and column cursors, label-parsing state, pens and brushes are static, so all instances share
 * them; _winImage, _formGraphics and _objCoordinateManager must be set before painting.
 */
using System;
using System.IO;
using System.Data;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using VALLAREX.SIO.Client.Input;
using VALLAREX.SIO.Client.Layout;
using VALLAREX.SIO.Client.Libraries.Utilities;
using VALLAREX.SIO.Client.Libraries.Windows.Forms;

namespace VALLAREX.SIO.Client.Render
{
    /// <summary>
    /// Subclasses supply the image (GetWinImage), the screen origin (GetStartRow and GetStartCol),
    /// the rendering font and the repaint entry points. The concrete members here build on those to
    /// draw cells and to read or write field bytes and attributes, so a subclass must have all of
    /// them working before WinPrint or the field helpers are called.
    /// </summary>
    public abstract class SispacRender : IRender
    {
        protected const int MIN_HEIGHT_FRACTION = 5;
        protected const int MIN_WIDTH_FRACTION = 2;

        /// <summary>
        /// Origin of the area where the graphic components were laid out, exposed through StartRow
        /// and StartCol. Field positions in this class are computed with GetStartRow and
        /// GetStartCol instead, so a subclass keeps the two consistent.
        /// </summary>
        protected int _startRow;
        protected int _startCol;
        /// <summary>
        /// Surface that WinPrint and WinPrint2009 paint on and that checkFontSize measures with. It
        /// is not assigned anywhere in this class, so a subclass must set it before either of those
        /// calls.
        /// </summary>
        protected Graphics _formGraphics;
        public ISIOControl _mainForm;
        public SIOForm _mainContainer;
        /// <summary>
        /// Static, so every render instance shares one current image. UpdateFieldAttribute,
        /// ReadField and ClearField replace it with GetWinImage() before use, while WinPrint and
        /// SIOLabelDraw use whatever was stored last.
        /// </summary>
        protected static WinImage _winImage;
        protected static WinImage _lastPaintedWinImage;
        protected Rectangle _invalidateArea;
        protected InputMainManager _objInputMainManager;
        protected InputLimboManager _objInputLimboManager;
        /// <summary>
        /// Maps grid cell positions and spans to pixel positions and sizes through RcLeft, RcTop,
        /// RcWidth and RcHeight. Every drawing helper and both font-sizing methods depend on it
        /// being set.
        /// </summary>
        protected CoordinateManager _objCoordinateManager;
        protected string _renderId;

        /// <summary>
        /// Static row and column cursors of the WinPrint loops, both 0-based image indexes.
        /// SIOLabelDraw reads them in nostalgia mode to inspect the cells beside the one being
        /// scanned. A label drawn outside those loops therefore sees whatever position the last
        /// scan left behind.
        /// </summary>
        protected static int _i;
        protected static int _k;
        /// <summary>
        /// Attribute byte and decoded character of the cell currently being scanned, shared by the
        /// branches of the WinPrint state machine.
        /// </summary>
        protected static int _currentAttribute;
        protected static char _currentChar;
        /// <summary>
        /// 1-based column where the currently open field began. It is set when the first field cell
        /// of a run is seen and reset to -1 once the field has been framed.
        /// </summary>
        protected static int _currentFieldLeft;
        /// <summary>
        /// Text colour picked by SIOLabelDraw from the label attribute, just before the string is
        /// drawn.
        /// </summary>
        protected Color _stringForeColor;

        /// <summary>
        /// Static pens that each constructor recreates. TextBoxDraw3D uses them for the outer gray
        /// and light gray frame lines.
        /// </summary>
        protected static Pen _penDG;
        protected static Pen _penG;
        protected static Pen _penLG;
        protected static Pen penR;

        protected static CoordinateManager _sispacCoordinateManager = null;
        protected static ISIOControl _sispacForm = null;


        protected static bool _firstTimeMenu = true;



        /// <summary>
        /// Parse state for the run of characters being gathered into a label. _currentLabel holds
        /// the text, _currentLabelLeft the 1-based start column, with 0 meaning not yet set, and
        /// _currentLabelAttribute the run's attribute, with -1 meaning no run is open. WinPrint
        /// resets all three together every time it emits a label.
        /// </summary>
        protected static String _currentLabel = String.Empty;
        protected static int _currentLabelLeft = 0;
        protected static int _currentLabelAttribute = 0;
        /// <summary>
        /// _labelFound is true while a run is open. _fieldFound is true from the first cell of a
        /// field until the cell that closes and frames it.
        /// </summary>
        protected static bool _labelFound = false;
        protected static bool _fieldFound = false;
        /// <summary>
        /// 1-based position of the current cell (_k + 1, _i + 1). It is reused for every cell
        /// rather than allocated anew.
        /// </summary>
        protected static SIOPoint _pp = new SIOPoint(0, 0);
        protected static SIOLabel _sioLabel = null;

        // Pen video neutri
        protected static Pen _darkPen = new Pen(ControlPaint.Dark(SIOParameter.SIOLabelNormalForeColor));
        /// <summary>
        /// The colours of these static pens are read from SIOParameter once, when the type is first
        /// used. Later parameter changes do not reach them. The dark pen paints the shaded side of
        /// engraved lines and sunken frames, the light pen the lit side.
        /// </summary>
        protected static Pen _lightPen = new Pen(ControlPaint.LightLight(SIOParameter.SIOActiveAcceptBackColor));
        // Pen video cromati
        protected static Pen _borderPen = new Pen(Color.FromArgb(165, 172, 178));
        /// <summary>
        /// _borderPen draws the flat outlines used in ChromeLike and nostalgia modes. _backDefault
        /// draws in the label background colour and is used to paint outlines away.
        /// </summary>
        protected static Pen _backDefault = new Pen(SIOParameter.SIOLabelNormalBackColor);


        // Brush Video Neutri
        protected static Brush _defaultRenderingBrush = null;
        /// <summary>
        /// These brushes stay null until the first SIOLabelDraw call builds them from SIOParameter.
        /// From then on they live for the rest of the process. TextBoxRefresh uses
        /// _defaultRenderingBrush without creating it.
        /// </summary>
        protected static Brush _reverseRenderingBrush = null;
        protected static Brush _highlightRenderingBrush = null;


        public abstract void ComboValues(ArrayList pValues);

        /// <summary>
        /// Source of the image that UpdateFieldAttribute, ReadField and ClearField copy into the
        /// static _winImage before touching cells.
        /// </summary>
        public abstract WinImage GetWinImage();

        public abstract Rectangle GetInvalidateArea();

        /// <summary>
        /// ClearField passes a rectangle measured in image columns and rows, not pixels, followed
        /// by a call to Show(null).
        /// </summary>
        public abstract void SetInvalidateArea(Rectangle pInvalidateArea);

        public abstract void InputFocus();

        public abstract void EraseScreen();

        public abstract void RefreshScreen();

        /// <summary>
        /// Repaints after a field change (Render.Accept); the main, XML and help renders do it their way.
        /// </summary>
        public virtual void Refresh() { }

        public abstract void EraseLayout(ILayout pLayput);

        public abstract Stream ReadVideo();

        public abstract void WriteVideo(Stream pVideo);

        public abstract void Start();

        public abstract void Accept(SispacLayout pLayout, SispacField pInputField, ref string pInputValue, ref int pSIOKeyCode, byte[] pGroupField);

        public abstract void End();

        public abstract void Close(ILayout pLayout);

        public abstract void Show(ILayout pLayout);

        public abstract void Write(IField pField);

        /// <summary>
        /// Render origin row, subtracted from a layout's start line plus a field's row to get the
        /// image row of that field.
        /// </summary>
        public abstract int GetStartRow();

        public abstract int GetStartCol();

        public abstract void PrintField(ILayout pLayout, IField pField, byte[] pValue);

        /// <summary>
        /// Font used by SIOLabelDraw both to measure label text for width correction and to draw
        /// it.
        /// </summary>
        protected abstract Font GetActualRenderingFont();


        public ISIOControl MainForm
        {
            get { return _mainForm; }
        }

        /// <summary>
        /// restituisce la colonna inziale in cui sono stati 
        /// disposti i componenti grafici
        /// </summary>
        public int StartCol
        {
            get
            {
                return _startCol;
            }
        }


        /// <summary>
        /// restituisce la riga inziale in cui sono stati 
        /// disposti i componenti grafici
        /// </summary>
        public int StartRow
        {
            get
            {
                return _startRow;
            }
        }


        /// <summary>
        /// Render constructor
        /// </summary>
        public SispacRender()
        {
            // Each constructor replaces the four static pens, so every instance draws with the
            // pens made by the most recent construction.
            _penDG = new Pen(Color.DarkGray);
            _penG = new Pen(Color.Gray);
            _penLG = new Pen(Color.LightGray);
            penR = new Pen(Color.Red);
        }


        /// <summary>
        /// Render constructor
        /// </summary>
        public SispacRender(string pRenderId)
        {
            // Same pen setup as the parameterless constructor, plus the identifier later returned
            // by Identifier.
            _penDG = new Pen(Color.DarkGray);
            _penG = new Pen(Color.Gray);
            _penLG = new Pen(Color.LightGray);
            penR = new Pen(Color.Red);

            _renderId = pRenderId;
        }

        public string Identifier
        {
            get { return _renderId; }
        }

        /// <summary>
        /// Sospende la presentazione grafica
        /// </summary>
        public void SuspendLayout()
        {
        }

        /// <summary>
        /// Riprisitina la presentazione grafica
        /// </summary>
        public void ResumeLayout()
        {
        }


        //
        // Custom public, protected void functions
        //

        /// <summary>
        /// Funzione di gestione disegno oggeto SIOLabel
        /// </summary>
        /// <param name="pGraphics">grafica associata</param>
        /// <param name="pSIOLabel">SIOLabel da renderizzare</param>
        protected virtual void SIOLabelDraw(Graphics pGraphics, SIOLabel pSIOLabel)
        {
            // Any exception from measuring or drawing is caught and dropped. A failure leaves the
            // label partly painted, and the WinPrint scan goes on with the next cell.
            try
            {
                Rectangle rectangle;
                // In nostalgia mode the box is one cell wide plus one pixel and one cell high,
                // whatever the label's length. Otherwise it spans the label's width and height in
                // cells from its left and top.
                if (SIOParameter.ModalitaNostalgia)
                { 
                    rectangle = new Rectangle(_objCoordinateManager.RcLeft(pSIOLabel.Left),
                                              _objCoordinateManager.RcTop(pSIOLabel.Top),
                                              _objCoordinateManager.RcWidth(1) + 1, // + 1 è stato aggiunto per compensare una mancanza di spazio
                                              _objCoordinateManager.RcHeight(1));
                }
                else
                {
                    rectangle = new Rectangle(_objCoordinateManager.RcLeft(pSIOLabel.Left),
                                              _objCoordinateManager.RcTop(pSIOLabel.Top),
                                              _objCoordinateManager.RcWidth(pSIOLabel.Width, pSIOLabel.Left),
                                              _objCoordinateManager.RcHeight(pSIOLabel.Height, pSIOLabel.Top));


                }

                // Masking with 0x32 keeps bits 0x02, 0x10 and 0x20, the field-kind bits written by
                // UpdateFieldAttribute. For example, 0x92, the last cell of an accept text field,
                // masks to 0x12.
                int currentAlignment = pSIOLabel.FieldAttribute & 0x32;

                // Built once and then shared with every later call and with TextBoxRefresh. Colour
                // parameters changed after the first label is drawn are not picked up.
                if (_defaultRenderingBrush == null)
                {
                    _defaultRenderingBrush = new SolidBrush(SIOParameter.SIOLabelNormalBackColor);
                }
                if (_reverseRenderingBrush == null)
                {
                    _reverseRenderingBrush = new SolidBrush(SIOParameter.SIOLabelReverseBackColor);
                }
                if (_highlightRenderingBrush == null)
                {
                    _highlightRenderingBrush = new SolidBrush(SIOParameter.SIOLabelHighlightBackColor);
                }

                // Reverse
                if (WinImage.AttributeCharSimilar(pSIOLabel.LabelAttribute, 1))
                {
                    // The first matching test wins: attribute 1 selects the reverse colours and is
                    // checked before 8, which selects the highlight colours. Values 0, 4 and any
                    // others fall to the normal colours in the last two branches.
                    _stringForeColor = SIOParameter.SIOLabelReverseForeColor;
                    pGraphics.FillRectangle(_reverseRenderingBrush, rectangle.Left, rectangle.Top, rectangle.Width, rectangle.Height);
                }
                // Highlight
                else if (WinImage.AttributeCharSimilar(pSIOLabel.LabelAttribute, 8))
                {
                    _stringForeColor = SIOParameter.SIOLabelHighlightForeColor;
                    pGraphics.FillRectangle(_highlightRenderingBrush, rectangle.Left, rectangle.Top, rectangle.Width, rectangle.Height);
                }   
                // Normal
                else if (WinImage.AttributeCharSimilar(pSIOLabel.LabelAttribute, 0) || WinImage.AttributeCharSimilar(pSIOLabel.LabelAttribute, 4))
                {
                    _stringForeColor = SIOParameter.SIOLabelNormalForeColor;
                    pGraphics.FillRectangle(_defaultRenderingBrush, rectangle.Left, rectangle.Top, rectangle.Width, rectangle.Height);
                }
                else
                {
                    _stringForeColor = SIOParameter.SIOLabelNormalForeColor;
                    pGraphics.FillRectangle(_defaultRenderingBrush, rectangle.Left, rectangle.Top, rectangle.Width, rectangle.Height);
                }

                // Font correction
                SizeF szf;
                int textWidth;
                // Only outside nostalgia mode and with correction enabled: when the measured text
                // is wider than the label's own span, the box is widened to the measured width
                // plus one pixel. The background was already filled at the old width, so the
                // widening affects only the text area and the optional border. Example: text
                // measuring 57.4 pixels over a 50-pixel span gives a 58-pixel box.
                if ((SIOParameter.ModalitaNostalgia == false) && (SIOParameter.EnableSIOLabelCorrection))
                {
                    szf = pGraphics.MeasureString(pSIOLabel.Text, GetActualRenderingFont());
                    textWidth = _objCoordinateManager.RcWidth(pSIOLabel.WidthRC, pSIOLabel.LeftRC);

                    if (szf.Width > textWidth)
                    {
                        rectangle.Width = (int)(szf.Width + 1);
                    }                
                }
                                                  

                StringFormat sf = new StringFormat();
                sf.LineAlignment = StringAlignment.Center;
                sf.FormatFlags = (StringFormatFlags)0;
                // Only masked values 16 (0x10) and 32 (0x20), the protected and accept numeric
                // kinds, are right-aligned. Every other label, including 0x12 text fields, starts
                // at the left. Nostalgia mode later replaces either choice with centring.
                if ((currentAlignment == 16) || (currentAlignment == 32))
                {
                    if (pSIOLabel.FieldAttribute != 0)
                    {
                        sf.Alignment = StringAlignment.Far;
                    }
                    else
                    {
                        sf.Alignment = StringAlignment.Near;
                    }
                }
                else
                {
                    sf.Alignment = StringAlignment.Near;
                }


                // Drawn with the light pen over the box, including any widening applied by the
                // font correction above.
                if (SIOParameter.EnableSIOLabelBorder)
                {
                    // Bordo anche per le label
                    pGraphics.DrawRectangle(_lightPen, rectangle);
                }

                // A label whose text is exactly ":" gets only its background. A single space gets
                // background and, in nostalgia mode, the field edge lines, but no text.
                if (!pSIOLabel.Text.Equals(":"))
                {
                    if (SIOParameter.ModalitaNostalgia)
                    {
                        sf.Alignment = StringAlignment.Center;
                    }

                    if (!pSIOLabel.Text.Equals(" "))
                    {
                        // The text rectangle sits one pixel left of the filled area. It is centred
                        // vertically by the LineAlignment set earlier.
                        pGraphics.DrawString(pSIOLabel.Text,
                                             this.GetActualRenderingFont(),
                                             new SolidBrush(_stringForeColor),
                                             new Rectangle(rectangle.Left - 1, rectangle.Top, rectangle.Width, rectangle.Height),
                                             sf);
                    }


                    // In nostalgia mode, accept fields (masked 0x20 or 0x12) get a thin outline.
                    // Top and bottom lines are always drawn. A left line is drawn only when the
                    // cell before the scan position (_i, _k - 1) has a different attribute, so
                    // neighbouring cells of one field are not split by lines. A right line is
                    // drawn when the label carries the field-end bit 0x80.
                    if (SIOParameter.ModalitaNostalgia)
                    {
                        if ((currentAlignment == 32) ||
                            (currentAlignment == 18))
                        {

                            pGraphics.DrawLine(_borderPen, new Point(rectangle.Left, rectangle.Top + 1), new Point(rectangle.Right, rectangle.Top + 1));
                            pGraphics.DrawLine(_borderPen, new Point(rectangle.Left, rectangle.Bottom - 1), new Point(rectangle.Right, rectangle.Bottom - 1));

                            int fieldAttributeSX = _winImage.GetAttributeAt(_i, _k - 1);
                            int fieldAttributeDX = _winImage.GetAttributeAt(_i, _k + 1);

                            if (fieldAttributeSX != pSIOLabel.FieldAttribute)
                            {
                                pGraphics.DrawLine(_borderPen, new Point(rectangle.Left + 1, rectangle.Top + 1), new Point(rectangle.Left + 1, rectangle.Bottom - 1));
                            }

                            if ((pSIOLabel.LabelAttribute & 0x80) == 0x80) // SerioParameter.SIO_AD_FIELDEND, = 0x80)
                            {
                                // Linea dx - nostalgia
                                pGraphics.DrawLine(_borderPen, new Point(rectangle.Right - 1, rectangle.Top + 1), new Point(rectangle.Right - 1, rectangle.Bottom - 1));
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
            }
        }


        /// <summary>
        /// Funzione di gestione disegno oggeto CheckBox
        /// </summary>
        /// <param name="pGraphics">grafica associata</param>
        /// <param name="pBox">CheckBox da renderizzare</param>
        /// <param name="pCurrentLabel">Valore pressente nel campo</param>
        protected virtual void CheckBoxDraw(Graphics pGraphics, Rectangle pBox, string pCurrentLabel)
        {
            // pBox is in cells and is converted to pixels here. The box drawn is a square whose
            // side is the pixel width minus one, centred vertically. Example: a 10×20 pixel area
            // gives a 9×9 square starting 5 pixels below the top.
            Rectangle rectangle = new Rectangle(_objCoordinateManager.RcLeft(pBox.Left),
                _objCoordinateManager.RcTop(pBox.Top),
                _objCoordinateManager.RcWidth(pBox.Width, pBox.Left),
                _objCoordinateManager.RcHeight(pBox.Height, pBox.Top));


            // Disegno il Box CheckBox 
            TextBoxDraw3D(pGraphics,
                new Rectangle(
                    rectangle.Left, 
                    rectangle.Top + (rectangle.Height - rectangle.Width) / 2, 
                    rectangle.Width - 1, 
                    rectangle.Width - 1)
                );

            // VALORIZZO LA checkBox
            if (pCurrentLabel.TrimEnd(' ') == "S")
            {
                // The tick appears only when the value, ignoring trailing spaces, is "S". Its two
                // 2-pixel strokes run from the left down to the centre and then up to the right.
                // WinPrint always passes "S", so check boxes it frames always show the tick.
                pGraphics.DrawLine(new Pen(Color.Black, 2), rectangle.Left + 2, rectangle.Top + rectangle.Height / 2 - 2,
                                                                  rectangle.Left + rectangle.Width / 2, rectangle.Top + rectangle.Height / 2 + rectangle.Width / 2 - 3);

                pGraphics.DrawLine(new Pen(Color.Black, 2), rectangle.Left + rectangle.Width / 2 - 1, rectangle.Top + rectangle.Height / 2 + rectangle.Width / 2 - 3,
                                                                      rectangle.Left + rectangle.Width - 4, rectangle.Top + rectangle.Height / 2 - rectangle.Width / 2 + 2);
            }        
        }


        /// <summary>
        /// Funzione di gestione disegno oggeto ComboBox
        /// </summary>
        /// <param name="pGraphics">grafica associata</param>
        /// <param name="pBox">ComboBox da renderizzare</param>
        protected virtual void ComboBoxDraw(Graphics pGraphics, Rectangle pBox)
        {         
            // The grayed outline comes first, then a red rectangle one pixel inside it on every
            // side, so the red frame sits within the outline.
            TextBoxDrawGrayed(pGraphics, pBox);
            pGraphics.DrawRectangle(new Pen(Color.Red, 1), _objCoordinateManager.RcLeft(pBox.Left) + 1, _objCoordinateManager.RcTop(pBox.Top) + 1,
                                                      _objCoordinateManager.RcWidth(pBox.Width, pBox.Left) - 2, _objCoordinateManager.RcHeight(pBox.Height, pBox.Top) - 2);  
        }


        /// <summary>
        /// Repaints a field box in its resting state, with corners inset one pixel from the cell
        /// edges of pBox. The inside is filled with the normal label background and the outline
        /// redrawn; in nostalgia mode it is redrawn in the background colour, so none shows. The
        /// ring one pixel outside is painted with the background pen, exactly where
        /// TextBoxHighLight draws its outer ring, which removes a highlight. Needs SIOLabelDraw to
        /// have created _defaultRenderingBrush first.
        /// </summary>
        protected virtual void TextBoxRefresh(Graphics pGraphics, Rectangle pBox)
        {
            Point ptStart = new Point(_objCoordinateManager.RcLeft(pBox.Left) + 1, _objCoordinateManager.RcTop(pBox.Top) + 1);
            Point ptEnd = new Point(_objCoordinateManager.RcLeft(pBox.Left + pBox.Width) - 1, _objCoordinateManager.RcTop(pBox.Top) + 1);

            Point pbStart = new Point(_objCoordinateManager.RcLeft(pBox.Left) + 1, _objCoordinateManager.RcTop(pBox.Top + pBox.Height) - 1);
            Point pbEnd = new Point(_objCoordinateManager.RcLeft(pBox.Left + pBox.Width) - 1, _objCoordinateManager.RcTop(pBox.Top + pBox.Height) - 1);

            // The interior excludes the outline on both sides. Example: outline corners at x 101
            // and 149 give a fill from 102 that is 47 pixels wide, ending just before the right
            // outline.
            int textBoxWidth = ptEnd.X - ptStart.X - 1;
            int textBoxHeight = pbStart.Y - ptStart.Y - 1;

            pGraphics.FillRectangle(_defaultRenderingBrush, new Rectangle(ptStart.X +1, ptStart.Y + 1, textBoxWidth, textBoxHeight));

            if (SIOParameter.ModalitaNostalgia)
            {
                pGraphics.DrawLine(_backDefault, ptStart.X, ptStart.Y, pbStart.X, pbStart.Y);
                pGraphics.DrawLine(_backDefault, ptStart.X, ptStart.Y, ptEnd.X, ptEnd.Y);
                pGraphics.DrawLine(_backDefault, ptEnd.X, ptEnd.Y, pbEnd.X, pbEnd.Y);
                pGraphics.DrawLine(_backDefault, pbStart.X, pbStart.Y, pbEnd.X, pbEnd.Y);
            }
            else
            {
                pGraphics.DrawLine(_borderPen, ptStart.X, ptStart.Y, pbStart.X, pbStart.Y);
                pGraphics.DrawLine(_borderPen, ptStart.X, ptStart.Y, ptEnd.X, ptEnd.Y);
                pGraphics.DrawLine(_borderPen, ptEnd.X, ptEnd.Y, pbEnd.X, pbEnd.Y);
                pGraphics.DrawLine(_borderPen, pbStart.X, pbStart.Y, pbEnd.X, pbEnd.Y);   
            }            
            
            pGraphics.DrawLine(_backDefault, ptStart.X - 1, ptStart.Y, pbStart.X - 1, pbStart.Y);
            pGraphics.DrawLine(_backDefault, ptStart.X, ptStart.Y - 1, ptEnd.X, ptEnd.Y - 1);
            pGraphics.DrawLine(_backDefault, ptEnd.X + 1, ptEnd.Y, pbEnd.X + 1, pbEnd.Y);
            pGraphics.DrawLine(_backDefault, pbStart.X, pbStart.Y + 1, pbEnd.X, pbEnd.Y + 1);
        }


        /// <summary>
        /// Marks the focused field box with a darker gold outline on the inset rectangle, a lighter
        /// gold ring one pixel outside it and a white interior. It uses the same corner computation
        /// as TextBoxRefresh, so that method paints over exactly these pixels.
        /// </summary>
        protected virtual void TextBoxHighLight(Graphics pGraphics, Rectangle pBox)
        {
            Pen p1 = new Pen(Color.FromArgb(196, 160, 89));
            Pen p2 = new Pen(Color.FromArgb(241, 202, 127));

            Point ptStart = new Point(_objCoordinateManager.RcLeft(pBox.Left) + 1, _objCoordinateManager.RcTop(pBox.Top) + 1);
            Point ptEnd = new Point(_objCoordinateManager.RcLeft(pBox.Left + pBox.Width) - 1, _objCoordinateManager.RcTop(pBox.Top) + 1);

            Point pbStart = new Point(_objCoordinateManager.RcLeft(pBox.Left) + 1, _objCoordinateManager.RcTop(pBox.Top + pBox.Height) - 1);
            Point pbEnd = new Point(_objCoordinateManager.RcLeft(pBox.Left + pBox.Width) - 1, _objCoordinateManager.RcTop(pBox.Top + pBox.Height) - 1);

            pGraphics.DrawLine(p1, ptStart.X, ptStart.Y, pbStart.X, pbStart.Y);
            pGraphics.DrawLine(p1, ptStart.X, ptStart.Y, ptEnd.X, ptEnd.Y);
            pGraphics.DrawLine(p1, ptEnd.X, ptEnd.Y, pbEnd.X, pbEnd.Y);
            pGraphics.DrawLine(p1, pbStart.X, pbStart.Y, pbEnd.X, pbEnd.Y);

            pGraphics.DrawLine(p2, ptStart.X - 1, ptStart.Y, pbStart.X - 1, pbStart.Y);
            pGraphics.DrawLine(p2, ptStart.X, ptStart.Y - 1, ptEnd.X, ptEnd.Y - 1);
            pGraphics.DrawLine(p2, ptEnd.X + 1, ptEnd.Y, pbEnd.X + 1, pbEnd.Y);
            pGraphics.DrawLine(p2, pbStart.X, pbStart.Y + 1, pbEnd.X, pbEnd.Y + 1);

            int textBoxWidth = ptEnd.X - ptStart.X - 1;
            int textBoxHeight = pbStart.Y - ptStart.Y - 1;
            // The white fill is done last and stays inside the outline, so the outline drawn above
            // is left intact.
            pGraphics.FillRectangle(Brushes.White, new Rectangle(ptStart.X + 1, ptStart.Y + 1, textBoxWidth, textBoxHeight));

        }

        /// <summary>
        /// Draws only the outline of a field box and leaves the interior as it was. ChromeLike uses
        /// one flat border colour. Otherwise the left and top sides are dark and the right and
        /// bottom sides light, for a sunken look. WinPrint uses it for text fields and ComboBoxDraw
        /// as its base.
        /// </summary>
        protected virtual void TextBoxDrawGrayed(Graphics pGraphics, Rectangle pBox)
        {
            Point ptStart = new Point(_objCoordinateManager.RcLeft(pBox.Left) + 1, _objCoordinateManager.RcTop(pBox.Top) + 1);
            Point ptEnd = new Point(_objCoordinateManager.RcLeft(pBox.Left + pBox.Width) - 1, _objCoordinateManager.RcTop(pBox.Top) + 1);

            Point pbStart = new Point(_objCoordinateManager.RcLeft(pBox.Left) + 1, _objCoordinateManager.RcTop(pBox.Top + pBox.Height) - 1);
            Point pbEnd = new Point(_objCoordinateManager.RcLeft(pBox.Left + pBox.Width) - 1, _objCoordinateManager.RcTop(pBox.Top + pBox.Height) - 1);


            if (SIOParameter.ChromeLike)
            {
                pGraphics.DrawLine(_borderPen, ptStart.X, ptStart.Y, pbStart.X, pbStart.Y);
                pGraphics.DrawLine(_borderPen, ptStart.X, ptStart.Y, ptEnd.X, ptEnd.Y);
                pGraphics.DrawLine(_borderPen, ptEnd.X, ptEnd.Y, pbEnd.X, pbEnd.Y);
                pGraphics.DrawLine(_borderPen, pbStart.X, pbStart.Y, pbEnd.X, pbEnd.Y);
            }
            else
            {
                // Old Rendering mode
                pGraphics.DrawLine(_darkPen, ptStart.X, ptStart.Y, pbStart.X, pbStart.Y);
                pGraphics.DrawLine(_darkPen, ptStart.X, ptStart.Y, ptEnd.X, ptEnd.Y);
                pGraphics.DrawLine(_lightPen, ptEnd.X, ptEnd.Y, pbEnd.X, pbEnd.Y);
                pGraphics.DrawLine(_lightPen, pbStart.X, pbStart.Y, pbEnd.X, pbEnd.Y);
            }
        }




        /// <summary>
        /// Unlike the other box helpers, pBox is already in pixels. Each side gets two adjacent
        /// lines: gray then dark on the left and top, light gray then light on the right and
        /// bottom, giving a two-pixel sunken frame. The outer right and bottom lines run one pixel
        /// further so the light edges meet at the lower right corner.
        /// </summary>
        protected virtual void TextBoxDraw3D(Graphics pGraphics, Rectangle pBox)
        {
            // Linea sx
            int xsx = pBox.Left;
            int ysx = pBox.Top + 1;
            int xdx = pBox.Left;
            int ydx = pBox.Top + pBox.Height;
            pGraphics.DrawLine(_penG, xsx, ysx, xdx, ydx);
            xsx++;
            xdx++;
            pGraphics.DrawLine(_darkPen, xsx, ysx, xdx, ydx);

            // Linea sopra
            xsx = pBox.Left;
            ysx = pBox.Top;
            xdx = pBox.Left + pBox.Width;
            ydx = pBox.Top;  
            pGraphics.DrawLine(_penG, xsx, ysx, xdx, ydx);
            ysx++;
            ydx++;
            pGraphics.DrawLine(_darkPen, xsx + 1, ysx, xdx, ydx);

            // Linea dx
            xsx = pBox.Left + pBox.Width - 1;
            ysx = pBox.Top + 1;
            xdx = pBox.Left + pBox.Width - 1;
            ydx = pBox.Top + pBox.Height;
            pGraphics.DrawLine(_penLG, xsx, ysx, xdx, ydx);
            xsx++;
            xdx++;
            pGraphics.DrawLine(_lightPen, xsx, ysx - 1, xdx, ydx + 1);

            // Linea giù
            xsx = pBox.Left;
            ysx = pBox.Top + pBox.Height;
            xdx = pBox.Left + pBox.Width;
            ydx = pBox.Top + pBox.Height;
            pGraphics.DrawLine(_penLG, xsx + 1, ysx, xdx - 1, ydx);
            ysx++;
            ydx++;
            pGraphics.DrawLine(_lightPen, xsx, ysx, xdx, ydx);
        }


        /// <summary>
        /// Covers the cells from the line's start to its end coordinates. The area is first cleared
        /// to the form's back colour, then a dark line is drawn through its middle with a light
        /// line one pixel right of it (vertical) or below it (horizontal), giving an engraved look.
        /// Example: a horizontal area 16 pixels high at y 32 gets the dark line at y 40 and the
        /// light line at y 41.
        /// </summary>
        protected virtual void SIOLineDraw(Graphics grph, SIOLine pSIOLine)
        {   
            Rectangle currentRectangle = new Rectangle(
                new Point(_objCoordinateManager.RcLeft(pSIOLine._startX), _objCoordinateManager.RcTop(pSIOLine._startY)),
                new Size(_objCoordinateManager.RcWidth(pSIOLine._endX - pSIOLine._startX, pSIOLine._startX),
                         _objCoordinateManager.RcHeight(pSIOLine._endY - pSIOLine._startY, pSIOLine._startY)));


            grph.FillRectangle(new SolidBrush(_mainForm.BackColor), currentRectangle.X, currentRectangle.Y, currentRectangle.Width - 1, currentRectangle.Height - 1);
            
            if (pSIOLine._isVertical)
            {
                grph.DrawLine(_lightPen,
                    currentRectangle.X + currentRectangle.Width / 2 + 1, currentRectangle.Y,
                    currentRectangle.X + currentRectangle.Width / 2 + 1, currentRectangle.Y + currentRectangle.Height);

                grph.DrawLine(_darkPen,
                    currentRectangle.X + currentRectangle.Width / 2, currentRectangle.Y,
                    currentRectangle.X + currentRectangle.Width / 2, currentRectangle.Y + currentRectangle.Height);
            }
            else
            {
                grph.DrawLine(_lightPen,
                    currentRectangle.X, currentRectangle.Y + currentRectangle.Height / 2 + 1,
                    currentRectangle.X + currentRectangle.Width, currentRectangle.Y + currentRectangle.Height / 2 + 1);

                grph.DrawLine(_darkPen,
                    currentRectangle.X, currentRectangle.Y + currentRectangle.Height / 2,
                    currentRectangle.X + currentRectangle.Width, currentRectangle.Y + currentRectangle.Height / 2);
            }
        }



        /// <summary>
        /// Draws one cell of a line-drawing grid at 1-based row pRow and column pCol, as WinPrint
        /// passes them. The cell is cleared to the form's back colour, then the letter selects
        /// which arms run from the cell centre. Any other letter leaves only the cleared cell.
        /// Without ChromeLike each arm is a dark line at the centre with a light line one pixel
        /// right or below it; with ChromeLike it is one border-coloured line.
        /// </summary>
        protected virtual void SIOCharDraw(Graphics pGrph, char pSIOChar, int pRow, int pCol)
        {
            Rectangle currentRectangle = new Rectangle(
                new Point(_objCoordinateManager.RcLeft(pCol), _objCoordinateManager.RcTop(pRow)),
                new Size(_objCoordinateManager.RcWidth(1, pCol), _objCoordinateManager.RcHeight(1, pRow)));

            pGrph.FillRectangle(new SolidBrush(_mainForm.BackColor), currentRectangle.X, currentRectangle.Y, currentRectangle.Width, currentRectangle.Height);   

            switch (pSIOChar)
            {
                // 'A' joins the right and down arms, the top-left corner of a box. In ChromeLike
                // mode the arms stop two pixels short of the centre and a short diagonal joins
                // them, rounding the corner. Corners 'B', 'C' and 'D' are built the same way.
                case 'A':     // Crocette
                    if (SIOParameter.ChromeLike)
                    {
                        pGrph.DrawLine(_borderPen,
                            currentRectangle.X + currentRectangle.Width / 2, currentRectangle.Y + currentRectangle.Height / 2 + 2,
                            currentRectangle.X + currentRectangle.Width / 2, currentRectangle.Y + currentRectangle.Height);

                        pGrph.DrawLine(_borderPen,
                            currentRectangle.X + currentRectangle.Width / 2 + 2, currentRectangle.Y + currentRectangle.Height / 2,
                            currentRectangle.X + currentRectangle.Width, currentRectangle.Y + currentRectangle.Height / 2);

                        pGrph.DrawLine(_borderPen,
                            currentRectangle.X + currentRectangle.Width / 2, currentRectangle.Y + currentRectangle.Height / 2 + 2,
                            currentRectangle.X + currentRectangle.Width / 2 + 2, currentRectangle.Y + currentRectangle.Height / 2);                     
                    }
                    else
                    {
                        // Verso giù
                        pGrph.DrawLine(_lightPen, 
                            currentRectangle.X + currentRectangle.Width / 2 + 1, currentRectangle.Y + currentRectangle.Height / 2 + 1,
                            currentRectangle.X + currentRectangle.Width / 2 + 1, currentRectangle.Y + currentRectangle.Height);

                        // Setto su dx
                        pGrph.DrawLine(_lightPen,
                            currentRectangle.X + currentRectangle.Width / 2 + 1, currentRectangle.Y + currentRectangle.Height / 2 + 1,
                            currentRectangle.X + currentRectangle.Width, currentRectangle.Y + currentRectangle.Height / 2 + 1);

                        pGrph.DrawLine(_darkPen,
                            currentRectangle.X + currentRectangle.Width / 2, currentRectangle.Y + currentRectangle.Height / 2,
                            currentRectangle.X + currentRectangle.Width / 2, currentRectangle.Y + currentRectangle.Height);

                        pGrph.DrawLine(_darkPen,
                            currentRectangle.X + currentRectangle.Width / 2, currentRectangle.Y + currentRectangle.Height / 2,
                            currentRectangle.X + currentRectangle.Width, currentRectangle.Y + currentRectangle.Height / 2);
                    }
                    break;

                // 'F' is a full-width horizontal line through the middle of the cell.
                case 'F':
                    if (SIOParameter.ChromeLike)
                    {
                        pGrph.DrawLine(_borderPen,
                                currentRectangle.X, currentRectangle.Y + currentRectangle.Height / 2,
                                currentRectangle.X + currentRectangle.Width, currentRectangle.Y + currentRectangle.Height / 2);
                    }
                    else
                    {
                        pGrph.DrawLine(_lightPen,
                            currentRectangle.X, currentRectangle.Y + currentRectangle.Height / 2 + 1,
                            currentRectangle.X + currentRectangle.Width, currentRectangle.Y + currentRectangle.Height / 2 + 1);

                        pGrph.DrawLine(_darkPen,
                            currentRectangle.X, currentRectangle.Y + currentRectangle.Height / 2,
                            currentRectangle.X + currentRectangle.Width, currentRectangle.Y + currentRectangle.Height / 2);
                    }
                    break;

                // 'I' is the full horizontal line plus the down arm, a junction open towards the
                // bottom.
                case 'I':
                    if (SIOParameter.ChromeLike)
                    {
                        pGrph.DrawLine(_borderPen,
                            currentRectangle.X, currentRectangle.Y + currentRectangle.Height / 2,
                            currentRectangle.X + currentRectangle.Width, currentRectangle.Y + currentRectangle.Height / 2);

                        pGrph.DrawLine(_borderPen,
                            currentRectangle.X + currentRectangle.Width / 2, currentRectangle.Y + currentRectangle.Height / 2,
                            currentRectangle.X + currentRectangle.Width / 2, currentRectangle.Y + currentRectangle.Height);
                    }
                    else
                    {
                        pGrph.DrawLine(_lightPen,
                            currentRectangle.X, currentRectangle.Y + currentRectangle.Height / 2 + 1,
                            currentRectangle.X + currentRectangle.Width, currentRectangle.Y + currentRectangle.Height / 2 + 1);

                        pGrph.DrawLine(_lightPen,
                            currentRectangle.X + currentRectangle.Width / 2 + 1, currentRectangle.Y + currentRectangle.Height / 2 + 1,
                            currentRectangle.X + currentRectangle.Width / 2 + 1, currentRectangle.Y + currentRectangle.Height);

                        pGrph.DrawLine(_darkPen,
                            currentRectangle.X, currentRectangle.Y + currentRectangle.Height / 2,
                            currentRectangle.X + currentRectangle.Width, currentRectangle.Y + currentRectangle.Height / 2);

                        pGrph.DrawLine(_darkPen,
                            currentRectangle.X + currentRectangle.Width / 2, currentRectangle.Y + currentRectangle.Height / 2,
                            currentRectangle.X + currentRectangle.Width / 2, currentRectangle.Y + currentRectangle.Height);
                    }
                    break;

                // 'B' joins the left and down arms, the top-right corner of a box.
                case 'B':
                    if (SIOParameter.ChromeLike)
                    {
                        pGrph.DrawLine(_borderPen,
                                currentRectangle.X, currentRectangle.Y + currentRectangle.Height / 2,
                                currentRectangle.X + currentRectangle.Width / 2 - 2, currentRectangle.Y + currentRectangle.Height / 2);

                        pGrph.DrawLine(_borderPen,
                            currentRectangle.X + currentRectangle.Width / 2, currentRectangle.Y + currentRectangle.Height / 2 + 2,
                            currentRectangle.X + currentRectangle.Width / 2, currentRectangle.Y + currentRectangle.Height);

                        pGrph.DrawLine(_borderPen, 
                            currentRectangle.X + currentRectangle.Width / 2 - 2, currentRectangle.Y + currentRectangle.Height / 2,
                            currentRectangle.X + currentRectangle.Width / 2, currentRectangle.Y + currentRectangle.Height / 2 + 2);
                    }
                    else
                    {
                        pGrph.DrawLine(_lightPen,
                            currentRectangle.X, currentRectangle.Y + currentRectangle.Height / 2 + 1,
                            currentRectangle.X + currentRectangle.Width / 2 + 1, currentRectangle.Y + currentRectangle.Height / 2 + 1);

                        pGrph.DrawLine(_lightPen,
                            currentRectangle.X + currentRectangle.Width / 2 + 1, currentRectangle.Y + currentRectangle.Height / 2,
                            currentRectangle.X + currentRectangle.Width / 2 + 1, currentRectangle.Y + currentRectangle.Height);

                        pGrph.DrawLine(_darkPen,
                            currentRectangle.X, currentRectangle.Y + currentRectangle.Height / 2,
                            currentRectangle.X + currentRectangle.Width / 2, currentRectangle.Y + currentRectangle.Height / 2);

                        pGrph.DrawLine(_darkPen,
                            currentRectangle.X + currentRectangle.Width / 2, currentRectangle.Y + currentRectangle.Height / 2,
                            currentRectangle.X + currentRectangle.Width / 2, currentRectangle.Y + currentRectangle.Height);
                    }
                    break;

                // 'E' is a full-height vertical line through the middle of the cell.
                case 'E': // Verticale che parte da N
                    if (SIOParameter.ChromeLike)
                    {
                        pGrph.DrawLine(_borderPen,
                            currentRectangle.X + currentRectangle.Width / 2, currentRectangle.Y,
                            currentRectangle.X + currentRectangle.Width / 2, currentRectangle.Y + currentRectangle.Height);
                    }
                    else
                    {
                        pGrph.DrawLine(_lightPen,
                            currentRectangle.X + currentRectangle.Width / 2 + 1, currentRectangle.Y,
                            currentRectangle.X + currentRectangle.Width / 2 + 1, currentRectangle.Y + currentRectangle.Height);

                        pGrph.DrawLine(_darkPen,
                            currentRectangle.X + currentRectangle.Width / 2, currentRectangle.Y,
                            currentRectangle.X + currentRectangle.Width / 2, currentRectangle.Y + currentRectangle.Height);
                    }
                    break;

                // 'G' is the full vertical line plus the right arm, a junction open towards the
                // right.
                case 'G': // Verticale che parte da N e orizzontale x E
                    if (SIOParameter.ChromeLike)
                    {
                        pGrph.DrawLine(_borderPen,
                            currentRectangle.X + currentRectangle.Width / 2, currentRectangle.Y,
                            currentRectangle.X + currentRectangle.Width / 2, currentRectangle.Y + currentRectangle.Height);

                        pGrph.DrawLine(_borderPen,
                            currentRectangle.X + currentRectangle.Width / 2, currentRectangle.Y + currentRectangle.Height / 2,
                            currentRectangle.X + currentRectangle.Width, currentRectangle.Y + currentRectangle.Height / 2);
                    }
                    else
                    {
                        pGrph.DrawLine(_lightPen,
                            currentRectangle.X + currentRectangle.Width / 2 + 1, currentRectangle.Y,
                            currentRectangle.X + currentRectangle.Width / 2 + 1, currentRectangle.Y + currentRectangle.Height);

                        pGrph.DrawLine(_lightPen,
                            currentRectangle.X + currentRectangle.Width / 2 + 1, currentRectangle.Y + currentRectangle.Height / 2 + 1,
                            currentRectangle.X + currentRectangle.Width, currentRectangle.Y + currentRectangle.Height / 2 + 1);


                        pGrph.DrawLine(_darkPen,
                            currentRectangle.X + currentRectangle.Width / 2, currentRectangle.Y,
                            currentRectangle.X + currentRectangle.Width / 2, currentRectangle.Y + currentRectangle.Height);

                        pGrph.DrawLine(_darkPen,
                            currentRectangle.X + currentRectangle.Width / 2, currentRectangle.Y + currentRectangle.Height / 2,
                            currentRectangle.X + currentRectangle.Width, currentRectangle.Y + currentRectangle.Height / 2);
                    }
                    break;

                // 'K' crosses the full vertical and full horizontal lines.
                case 'K':
                    if (SIOParameter.ChromeLike)
                    {
                        pGrph.DrawLine(_borderPen,
                            currentRectangle.X + currentRectangle.Width / 2, currentRectangle.Y,
                            currentRectangle.X + currentRectangle.Width / 2, currentRectangle.Y + currentRectangle.Height);

                        pGrph.DrawLine(_borderPen,
                            currentRectangle.X, currentRectangle.Y + currentRectangle.Height / 2,
                            currentRectangle.X + currentRectangle.Width, currentRectangle.Y + currentRectangle.Height / 2);
                    }
                    else
                    {
                        pGrph.DrawLine(_lightPen,
                            currentRectangle.X + currentRectangle.Width / 2 + 1, currentRectangle.Y,
                            currentRectangle.X + currentRectangle.Width / 2 + 1, currentRectangle.Y + currentRectangle.Height);

                        pGrph.DrawLine(_lightPen,
                            currentRectangle.X, currentRectangle.Y + currentRectangle.Height / 2 + 1,
                            currentRectangle.X + currentRectangle.Width, currentRectangle.Y + currentRectangle.Height / 2 + 1);


                        pGrph.DrawLine(_darkPen,
                            currentRectangle.X + currentRectangle.Width / 2, currentRectangle.Y,
                            currentRectangle.X + currentRectangle.Width / 2, currentRectangle.Y + currentRectangle.Height);

                        pGrph.DrawLine(_darkPen,
                            currentRectangle.X, currentRectangle.Y + currentRectangle.Height / 2,
                            currentRectangle.X + currentRectangle.Width, currentRectangle.Y + currentRectangle.Height / 2);
                    }
                    break;

                // 'H' is the full vertical line plus the left arm, a junction open towards the
                // left.
                case 'H':
                    if (SIOParameter.ChromeLike)
                    {
                        pGrph.DrawLine(_borderPen,
                            currentRectangle.X + currentRectangle.Width / 2, currentRectangle.Y,
                            currentRectangle.X + currentRectangle.Width / 2, currentRectangle.Y + currentRectangle.Height);

                        pGrph.DrawLine(_borderPen,
                            currentRectangle.X, currentRectangle.Y + currentRectangle.Height / 2,
                            currentRectangle.X + currentRectangle.Width / 2, currentRectangle.Y + currentRectangle.Height / 2);
                    }
                    else
                    {
                        pGrph.DrawLine(_lightPen,
                            currentRectangle.X + currentRectangle.Width / 2 + 1, currentRectangle.Y,
                            currentRectangle.X + currentRectangle.Width / 2 + 1, currentRectangle.Y + currentRectangle.Height);

                        pGrph.DrawLine(_lightPen,
                            currentRectangle.X, currentRectangle.Y + currentRectangle.Height / 2 + 1,
                            currentRectangle.X + currentRectangle.Width / 2 + 1, currentRectangle.Y + currentRectangle.Height / 2 + 1);


                        pGrph.DrawLine(_darkPen,
                            currentRectangle.X + currentRectangle.Width / 2, currentRectangle.Y,
                            currentRectangle.X + currentRectangle.Width / 2, currentRectangle.Y + currentRectangle.Height);

                        pGrph.DrawLine(_darkPen,
                            currentRectangle.X, currentRectangle.Y + currentRectangle.Height / 2,
                            currentRectangle.X + currentRectangle.Width / 2, currentRectangle.Y + currentRectangle.Height / 2);
                    }
                    break;

                // 'C' joins the up and right arms, the bottom-left corner of a box.
                case 'C':
                    if (SIOParameter.ChromeLike)
                    {
                        pGrph.DrawLine(_borderPen,
                            currentRectangle.X + currentRectangle.Width / 2, currentRectangle.Y,
                            currentRectangle.X + currentRectangle.Width / 2, currentRectangle.Y + currentRectangle.Height / 2 - 2);

                        pGrph.DrawLine(_borderPen,
                            currentRectangle.X + currentRectangle.Width / 2 + 2, currentRectangle.Y + currentRectangle.Height / 2,
                            currentRectangle.Right, currentRectangle.Y + currentRectangle.Height / 2);

                        pGrph.DrawLine(_borderPen,
                            currentRectangle.X + currentRectangle.Width / 2 + 2, currentRectangle.Y + currentRectangle.Height / 2,
                            currentRectangle.X + currentRectangle.Width / 2, currentRectangle.Y + currentRectangle.Height / 2 - 2);
                    }
                    else
                    {
                        pGrph.DrawLine(_lightPen,
                            currentRectangle.X + currentRectangle.Width / 2 + 1, currentRectangle.Y,
                            currentRectangle.X + currentRectangle.Width / 2 + 1, currentRectangle.Y + currentRectangle.Height / 2 + 1);

                        pGrph.DrawLine(_lightPen,
                            currentRectangle.X + currentRectangle.Width / 2, currentRectangle.Y + currentRectangle.Height / 2 + 1,
                            currentRectangle.X + currentRectangle.Width, currentRectangle.Y + currentRectangle.Height / 2 + 1);


                        pGrph.DrawLine(_darkPen,
                            currentRectangle.X + currentRectangle.Width / 2, currentRectangle.Y,
                            currentRectangle.X + currentRectangle.Width / 2, currentRectangle.Y + currentRectangle.Height / 2);

                        pGrph.DrawLine(_darkPen,
                            currentRectangle.X + currentRectangle.Width / 2, currentRectangle.Y + currentRectangle.Height / 2,
                            currentRectangle.X + currentRectangle.Width, currentRectangle.Y + currentRectangle.Height / 2);
                    }
                    break;

                // 'J' is the full horizontal line plus the up arm, a junction open towards the
                // top.
                case 'J':
                    if (SIOParameter.ChromeLike)
                    {
                        pGrph.DrawLine(_borderPen,
                            currentRectangle.X + currentRectangle.Width / 2, currentRectangle.Y,
                            currentRectangle.X + currentRectangle.Width / 2, currentRectangle.Y + currentRectangle.Height / 2);

                        pGrph.DrawLine(_borderPen,
                            currentRectangle.X, currentRectangle.Y + currentRectangle.Height / 2,
                            currentRectangle.X + currentRectangle.Width, currentRectangle.Y + currentRectangle.Height / 2);
                    }
                    else
                    {
                        pGrph.DrawLine(_lightPen,
                            currentRectangle.X + currentRectangle.Width / 2 + 1, currentRectangle.Y,
                            currentRectangle.X + currentRectangle.Width / 2 + 1, currentRectangle.Y + currentRectangle.Height / 2 + 1);

                        pGrph.DrawLine(_lightPen,
                            currentRectangle.X, currentRectangle.Y + currentRectangle.Height / 2 + 1,
                            currentRectangle.X + currentRectangle.Width, currentRectangle.Y + currentRectangle.Height / 2 + 1);


                        pGrph.DrawLine(_darkPen,
                            currentRectangle.X + currentRectangle.Width / 2, currentRectangle.Y,
                            currentRectangle.X + currentRectangle.Width / 2, currentRectangle.Y + currentRectangle.Height / 2);

                        pGrph.DrawLine(_darkPen,
                            currentRectangle.X, currentRectangle.Y + currentRectangle.Height / 2,
                            currentRectangle.X + currentRectangle.Width, currentRectangle.Y + currentRectangle.Height / 2);
                    }
                    break;

                // 'D' joins the up and left arms, the bottom-right corner of a box.
                case 'D':
                    if (SIOParameter.ChromeLike)
                    {
                        pGrph.DrawLine(_borderPen,
                            currentRectangle.X + currentRectangle.Width / 2, currentRectangle.Y,
                            currentRectangle.X + currentRectangle.Width / 2, currentRectangle.Y + currentRectangle.Height / 2 - 2);

                        pGrph.DrawLine(_borderPen,
                            currentRectangle.X, currentRectangle.Y + currentRectangle.Height / 2,
                            currentRectangle.X + currentRectangle.Width / 2 - 2, currentRectangle.Y + currentRectangle.Height / 2);

                        pGrph.DrawLine(_borderPen,
                            currentRectangle.X + currentRectangle.Width / 2 - 2, currentRectangle.Y + currentRectangle.Height / 2,
                            currentRectangle.X + currentRectangle.Width / 2, currentRectangle.Y + currentRectangle.Height / 2 - 2);
                    }
                    else
                    {
                        pGrph.DrawLine(_lightPen,
                            currentRectangle.X + currentRectangle.Width / 2 + 1, currentRectangle.Y,
                            currentRectangle.X + currentRectangle.Width / 2 + 1, currentRectangle.Y + currentRectangle.Height / 2 + 1);

                        pGrph.DrawLine(_lightPen,
                            currentRectangle.X, currentRectangle.Y + currentRectangle.Height / 2 + 1,
                            currentRectangle.X + currentRectangle.Width / 2 + 1, currentRectangle.Y + currentRectangle.Height / 2 + 1);


                        pGrph.DrawLine(_darkPen,
                            currentRectangle.X + currentRectangle.Width / 2, currentRectangle.Y,
                            currentRectangle.X + currentRectangle.Width / 2, currentRectangle.Y + currentRectangle.Height / 2);

                        pGrph.DrawLine(_darkPen,
                            currentRectangle.X, currentRectangle.Y + currentRectangle.Height / 2,
                            currentRectangle.X + currentRectangle.Width / 2, currentRectangle.Y + currentRectangle.Height / 2);
                    }
                    break;

                default:
                    break;
            }
        }


        /// <summary>
        /// Aggiunge alla stringa pCurrentLabel il carattere pCurrentChar
        /// restituisce un valore a 'vero' se il carattere rientra nella categoria
        /// valida, altrimenti ritorna 'falso', per le label aggiunte
        /// </summary>
        /// <param name="pCurrentLabel"></param>
        /// <param name="pCurrentChar"></param>
        /// <returns></returns>
        public bool AddSIOChar(ref string pCurrentLabel, char pCurrentChar)
        {
            // Accepts printable characters (0x20 and above) plus NUL and 0x01. It rejects 0x02 to
            // 0x1F and leaves the label unchanged. A colon and 0x01 are appended as spaces, while
            // NUL is appended unchanged; WinPrint later turns an all-NUL label into spaces.
            // Example: "AB" plus ':' gives "AB " and returns true; "AB" plus 0x07 stays "AB" and
            // returns false.
            if ((pCurrentChar >= ((char)0x20)) || (pCurrentChar == ((char)0x00)) || pCurrentChar == 0x01)
            {
                if (pCurrentChar == ':' || pCurrentChar == 0x01) // solo per il render video di sispac
                {
                    pCurrentChar = ' ';
                }

                pCurrentLabel += pCurrentChar;
                return true;
            }

            return false;
        }


        /// <summary>
        /// Compone la form partendo dal bitmap video
        /// </summary>
        /// <param name="pMainForm"></param>
        /// <param name="pPaintArea"></param>
        /// <returns></returns>
        public int WinPrint(ISIOControl pMainForm, Rectangle pPaintArea)
        {
            // Cell bytes are turned into characters with the client encoding, one byte per cell.
            System.Text.Encoding currentEncoding = VALLAREX.SIO.Client.Libraries.Utilities.Utils.GetEncoding();

            // A zero-height area paints nothing and keeps the existing labels. Otherwise the
            // image's label list is cleared through RemoveAllSIOLabel before the scan adds labels
            // back for the rows it visits. The method always returns 0.
            if (pPaintArea.Height == 0)
            {
                return 0;
            }

            // Rimuovo i labels delle righe che sto aggiornando
            _winImage.RemoveAllSIOLabel();

            // Rows and columns run over pPaintArea in 0-based image cells. Row 0 is never painted.
            for (_i = pPaintArea.Y; _i < (pPaintArea.Y + pPaintArea.Height); _i++)
            {
                // Skip della prima linea, in quanto questa contiene le label di stato client e versioning
                if (_i != 0)
                {
                    // Labels never cross rows: the parse state is reset at the start of each row,
                    // and any run still open is emitted after the last column.
                    _currentLabel = "";
                    _currentLabelLeft = 0;
                    _currentFieldLeft = 0;
                    _currentLabelAttribute = -1;
                    _fieldFound = false;


                    for (_k = pPaintArea.X; _k < pPaintArea.X + pPaintArea.Width; _k++)
                    {
                        _currentAttribute = _winImage.GetAttributeAt(_i, _k);
                        byte[] character = new byte[1];
                        character[0] = _winImage.GetCharAt(_i, _k);
                        _currentChar = currentEncoding.GetChars(character)[0];

                        // _pp is one more than the image indexes, giving the 1-based position used
                        // for label coordinates and drawing.
                        _pp.X = _k + 1;
                        _pp.Y = _i + 1;

                        // A space either ends the open run or joins it. It ends a run (attribute
                        // not -1) when it follows non-blank text and the next cell is also a space
                        // with matching attributes, when field attributes differ and the run was a
                        // field, or when character attributes differ and the run was not a field.
                        // Example: "AB  CD" emits "AB" at the first space and starts a blank run;
                        // "AB C" stays one run.
                        if (_currentChar == ' ')
                        {
                            if ((_currentLabel.TrimEnd(' ').Length != 0
                                    || !WinImage.AttributeCharSimilar(_currentLabelAttribute, _currentAttribute)
                                    || (!WinImage.AttributeFieldSimilar(_currentLabelAttribute, _currentAttribute)
                                        && (WinImage.AttributeIsField(_currentLabelAttribute) || WinImage.AttributeIsField(_currentAttribute))))
                                && (_currentLabelAttribute != -1)
                                && (((_winImage.GetCharAt(_i, _k + 1) == 32) && (_currentLabel.TrimEnd(' ').Length != 0) &&
                                        ((WinImage.AttributeCharSimilar(_currentLabelAttribute, _currentAttribute) && !WinImage.AttributeIsField(_currentAttribute))
                                        || (WinImage.AttributeFieldSimilar(_currentLabelAttribute, _currentAttribute) && WinImage.AttributeIsField(_currentAttribute))))
                                    || (!WinImage.AttributeFieldSimilar(_currentLabelAttribute, _currentAttribute) && WinImage.AttributeIsField(_currentLabelAttribute))
                                    || (!WinImage.AttributeCharSimilar(_currentLabelAttribute, _currentAttribute) && !WinImage.AttributeIsField(_currentLabelAttribute))))
                            {
                                // The finished run becomes a label with its row, start column,
                                // text length and attribute. It is added to the image's label list
                                // and drawn at once, so painting happens during the scan.
                                _sioLabel = ObjectManager.CreateSIOLabel(_pp.Y, _currentLabelLeft, 1, _currentLabel.Length, _currentLabel.ToString(), _currentLabelAttribute);

                                _winImage.SIOLabelArray.Add(_sioLabel);
                                SIOLabelDraw(_formGraphics, _sioLabel);

                                _labelFound = false;
                                _currentLabelLeft = 0; 
                                _currentLabel = "";
                                _currentLabelAttribute = -1;

                                // new label found => new label
                                if (AddSIOChar(ref _currentLabel, _currentChar))
                                {
                                    // The space that closed the previous run starts the next one
                                    // at this column, so a gap of spaces becomes a label of its
                                    // own.
                                    _labelFound = true;
                                    _currentLabelAttribute = _currentAttribute;
                                    _currentLabelLeft = _pp.X;
                                }
                            }
                            else if (_labelFound)
                            {
                                // continuo la label
                                AddSIOChar(ref _currentLabel, _currentChar);
                            }
                            else
                            {
                                // nuova label
                                _currentLabel = "";
                                // With no run open, this space starts one. The start column is
                                // kept if it was already set.
                                if (AddSIOChar(ref _currentLabel, _currentChar))
                                {
                                    _labelFound = true;
                                    _currentLabelAttribute = _currentAttribute;
                                    if (_currentLabelLeft == 0)
                                    {
                                        _currentLabelLeft = _pp.X;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // With a run open, a non-graphic character joins it only when its
                            // character attributes match, it is not NUL, the run already has
                            // non-blank text, and either the field attributes match or neither
                            // side is a field. Otherwise the run is emitted and a new one begins
                            // here. A graphic character always ends the run and is then drawn as a
                            // line-drawing cell.
                            if (_labelFound)
                            {
                                // concatenazione
                                if (!WinImage.AttributeIsGraphics(_currentAttribute, _currentChar))
                                {
                                    if (!(WinImage.AttributeCharSimilar(_currentLabelAttribute, _currentAttribute) && (_currentChar != 0)
                                            && (_currentLabel.TrimEnd(' ').Length != 0 &&
                                               (WinImage.AttributeFieldSimilar(_currentLabelAttribute, _currentAttribute) ||
                                                  !WinImage.AttributeCharSimilar(_currentLabelAttribute, _currentAttribute) ||
                                                  (!WinImage.AttributeIsField(_currentLabelAttribute) && !WinImage.AttributeIsField(_currentAttribute))))))
                                    {
                                        _sioLabel = ObjectManager.CreateSIOLabel(_pp.Y, _currentLabelLeft, 1, _currentLabel.Length, _currentLabel.ToString(), _currentLabelAttribute);

                                        _winImage.SIOLabelArray.Add(_sioLabel);
                                        SIOLabelDraw(_formGraphics, _sioLabel);

                                        _labelFound = false;
                                        _currentLabelLeft = 0;
                                        _currentLabel = "";
                                        _currentLabelAttribute = -1;


                                        if ((_fieldFound) && (!WinImage.AttributeFieldSimilar(_currentLabelAttribute, _currentAttribute)))
                                        {
                                            _currentFieldLeft = _pp.X;
                                        }

                                        // new label found => new label
                                        if (AddSIOChar(ref _currentLabel, _currentChar))
                                        {
                                            _labelFound = true;

                                            // A run made only of NUL cells gets attribute 0 and
                                            // its NULs become spaces, so it is drawn as blank text
                                            // in normal colours.
                                            if (_currentLabel.Trim('\0').Equals(""))
                                            {
                                                _currentLabelAttribute = 0;
                                                _currentLabel = _currentLabel.Replace('\0', ' ');
                                            }
                                            else
                                            {
                                                _currentLabelAttribute = _currentAttribute;
                                            }

                                            _currentLabelLeft = _pp.X;
                                        }

                                    }
                                    else
                                    {
                                        // continuo la label
                                        if (AddSIOChar(ref _currentLabel, _currentChar))
                                        {
                                            _labelFound = true;

                                            if (_currentLabel.Trim('\0').Equals(""))
                                            {
                                                _currentLabelAttribute = 0;
                                                _currentLabel = _currentLabel.Replace('\0', ' ');
                                            }
                                            else
                                            {
                                                _currentLabelAttribute = _currentAttribute;
                                            }

                                            // The start column is set only while it is still 0, so
                                            // it keeps pointing at the first cell of the run.
                                            if (_currentLabelLeft == 0)
                                            {
                                                _currentLabelLeft = _pp.X;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // il carattere corrente è un simbolo grafico!
                                    // chiudo la label in corso
                                    _sioLabel = ObjectManager.CreateSIOLabel(_pp.Y, _currentLabelLeft, 1, _currentLabel.Length, _currentLabel.ToString(), _currentLabelAttribute);
                                    
                                    _winImage.SIOLabelArray.Add(_sioLabel);
                                    SIOLabelDraw(_formGraphics, _sioLabel);


                                    // azzero le variabili usate per il parsing delle label senza aggiungere
                                    _labelFound = false;
                                    _currentLabelLeft = 0;
                                    _currentLabel = "";
                                    _currentLabelAttribute = -1;


                                    // disegno il simbolo relativo al _currentChar
                                    SIOCharDraw(_formGraphics, _currentChar, _pp.Y, _pp.X);                                  
                                }
                            }
                            else
                            { // nuovo : sempre buono

                                // With no run open, an ordinary character starts one, while a
                                // graphic character is drawn straight away without touching the
                                // parse state.
                                if (!WinImage.AttributeIsGraphics(_currentAttribute, _currentChar))
                                {
                                    if (AddSIOChar(ref _currentLabel, _currentChar))
                                    {
                                        _labelFound = true;

                                        if (_currentLabel.Trim('\0').Equals(""))
                                        {
                                            _currentLabelAttribute = 0;
                                            _currentLabel = _currentLabel.Replace('\0', ' ');
                                        }
                                        else
                                        {
                                            _currentLabelAttribute = _currentAttribute;
                                        }

                                        if (_currentLabelLeft == 0)
                                        {
                                            _currentLabelLeft = _pp.X;
                                        }
                                    }
                                }
                                else
                                {
                                    SIOCharDraw(_formGraphics, _currentChar, _pp.Y, _pp.X);
                                }
                            }
                        }

                        // Se il carattere è un campo e non è un simbolo
                        // altrimenti controllo anche il fine campo
                        if ((WinImage.AttributeIsField(_currentAttribute) && (!WinImage.AttributeIsGraphics(_currentAttribute, _currentChar)
                                                                                || (_currentAttribute & 0x80) == 0x80))
                                || WinImage.AttributeIsGraphics(_currentAttribute, _currentChar))
                        {
                             // This bookkeeping runs for every non-graphic field cell, every
                             // field-end cell and every graphic cell. The first field cell seen
                             // after the last frame records where the field starts.
                             if (WinImage.AttributeIsField(_currentAttribute) && (!_fieldFound))
                             {
                                 _fieldFound = true;
                                 _currentFieldLeft = _pp.X; 
                             }

                            // A non-graphic field-end cell (bit 0x80) emits the run built so far.
                            // That run includes this cell's character whenever AddSIOChar accepted
                            // it.
                            if ((_currentAttribute & 0x80) == 0x80 && !WinImage.AttributeIsGraphics(_currentAttribute, _currentChar))
                            {
                                //Se il carattere corrente è di fine campo, chiudo la label
                                _sioLabel = ObjectManager.CreateSIOLabel(_pp.Y, _currentLabelLeft, 1, _currentLabel.Length, _currentLabel.ToString(), _currentLabelAttribute);

                                _winImage.SIOLabelArray.Add(_sioLabel);
                                SIOLabelDraw(_formGraphics, _sioLabel);
                            }                            

                            // On a field-end (0x80) or 0x40 cell with a field open, the cells from
                            // _currentFieldLeft to this column are framed according to the kind
                            // bits. Kinds 0x12 or 0x20 give a grayed text box (skipped when
                            // AttributeCharSimilar matches 0x40), 0x22 a check box, and 0x32 a
                            // combo box. Example: a field from column 10 to 14 gives a frame 5
                            // cells wide.
                            if ((_currentAttribute & 0x80) == 0x80 || (_currentAttribute & 0x40) == 0x40)
                            {
                                //Se il carattere corrente è un fine campo, valorizzo l'area di input
                                if (_fieldFound)
                                {
                                    // Chrome text workaround
                                    if (!WinImage.AttributeCharSimilar(_currentAttribute, 0x40))
                                    {
                                        if ((_currentAttribute & 0x32) == 0x12 || (_currentAttribute & 0x32) == 0x20)  // Text Field 
                                        {
                                            TextBoxDrawGrayed(_formGraphics, new Rectangle(_currentFieldLeft, _pp.Y, _pp.X - _currentFieldLeft + 1, 1));
                                        }
                                    }

                                    if ((_currentAttribute & 0x32) == 0x22)  // Check Box Field                                            
                                    {                                        
                                        CheckBoxDraw(_formGraphics, new Rectangle(_currentFieldLeft, _pp.Y, _pp.X - _currentFieldLeft + 1, 1), "S");
                                    }

                                    // Combo box
                                    if ((_currentAttribute & 0x32) == 0x32)  // Combo Field
                                    {       
                                        ComboBoxDraw(_formGraphics, new Rectangle(_currentFieldLeft, _pp.Y, _pp.X - _currentFieldLeft + 1, 1));                                        
                                    }

                                    // si resetta il flag bordo
                                    _fieldFound = false;

                                    // si resetta la posizione sx del campo
                                    _currentFieldLeft = -1;
                                }
                            }

                            // A field end always closes the label state, so text after the field
                            // starts a fresh run.
                            if ((_currentAttribute & 0x80) == 0x80)
                            {
                                // Resetto la label
                                _labelFound = false;
                                _currentLabelLeft = 0;
                                _currentLabel = "";
                                _currentLabelAttribute = -1;
                            }
                        }
                    }

                    // svuoto l'ultima label
                    if (_labelFound)
                    {
                        // Emits a run still open at the end of the row; it is never carried over
                        // to the next row.
                        _sioLabel = ObjectManager.CreateSIOLabel(_pp.Y, _currentLabelLeft, 1, _currentLabel.Length, _currentLabel.ToString(), _currentLabelAttribute);

                        _winImage.SIOLabelArray.Add(_sioLabel);
                        SIOLabelDraw(_formGraphics, _sioLabel);

                        _labelFound = false;
                        _currentLabelLeft = 0;
                        _currentLabel = "";
                        _currentLabelAttribute = -1;
                    }
                }
            }

            return 0;
        }


        /// <summary>
        /// Per-cell variant of WinPrint. Each accepted non-graphic character is drawn as its own
        /// one-cell label with its own attribute, and graphic characters go to SIOCharDraw. Bytes
        /// are cast straight to characters without the client encoding, and the image's label list
        /// is not touched. Like WinPrint it skips row 0 and returns 0. It needs _currentLabel to be
        /// empty on entry, since each character is appended to it, drawn, then cleared.
        /// </summary>
        public int WinPrint2009(ISIOControl pMainForm, Rectangle pPaintArea)
        {

            for (_i = pPaintArea.Y; _i < (pPaintArea.Y + pPaintArea.Height); _i++)
            {
                // Skip della prima linea, in quanto questa contiene le label di stato client e versioning
                if (_i != 0)
                {
                    for (_k = pPaintArea.X; _k < pPaintArea.X + pPaintArea.Width; _k++)
                    {

                        _currentAttribute = _winImage.GetAttributeAt(_i, _k);
                        _currentChar = (char)_winImage.GetCharAt(_i, _k);


                        _pp.X = _k + 1;
                        _pp.Y = _i + 1;

                        // Valida per il render polare

                        if (WinImage.AttributeIsGraphics(_currentAttribute, _currentChar))
                        {
                            SIOCharDraw(_formGraphics, _currentChar, _pp.Y, _pp.X);
                        }
                        else
                        {
                            // Render olografico
                            if (AddSIOChar(ref _currentLabel, _currentChar))
                            {
                                // gestione per campo alfanumerico nuovo (0x0)
                                if (_currentChar.Equals('\0'))
                                {
                                    // A NUL cell is drawn as a single space, just as an all-NUL
                                    // run is in WinPrint.
                                    _currentLabel = " ";
                                }

                                _sioLabel = ObjectManager.CreateSIOLabel(_pp.Y, _pp.X, 1, 1, _currentLabel, _currentAttribute);
                                SIOLabelDraw(_formGraphics, _sioLabel);
                                _currentLabel = String.Empty;
                                _sioLabel = null;
                            }
                        }
                    }
                }
            }


            return 0;
        }


        /// <summary>
        /// Setta l'attributo del campo
        /// </summary>
        /// <param name="pLayout"></param>
        /// <param name="pField"></param>
        public void UpdateFieldAttribute(SispacLayout pLayout, SispacField pField, byte pAttribute)
        {
            // Row -1 tells the other overload to work out the row from the layout and field
            // positions.
            UpdateFieldAttribute(pLayout, pField, -1, pAttribute);
        }


        /// <summary>
        /// Setta l'attributo del campo
        /// </summary>
        /// <param name="layoutId"></param>
        /// <param name="field"></param>
        public void UpdateFieldAttribute(SispacLayout pLayout, SispacField pField, int pRow, byte pAttribute)
        {
            // Gestisco la richiesta di attributoCampo PROT
            if (pAttribute == 0x02)
            {
                // A requested attribute of 0x02 is reduced to 0, so it adds nothing when OR-ed
                // into the kind bits below.
                pAttribute = 0x00;
            }


            // Posizionamento in colonna del primo carattere del campo
            int colPos = pLayout.Startcol - GetStartCol() + pField.Colonna + pField.TabCol;

            // Lunghezza video del campo
            int videoFieldSize;


            // The attribute is computed on the first cell and carried unchanged to the cells that
            // follow. The last cell also gets the field-end bit 0x80. Example: a 5-cell accept
            // text field with pAttribute 0 gets 0x12, 0x12, 0x12, 0x12, 0x92. A 1-cell field gets
            // 0x92 at once, and a field of size 0 writes nothing.
            byte currentAttribute = 0x00;


            // Leggo l'immagine WIN da renderizzare 
            _winImage = GetWinImage();


            videoFieldSize = pField.VideoFieldSize();


            int rowToUpdate;
            // The row is the layout's start line plus the field row, minus the render's start row;
            // an explicit pRow is used as given. Example: Startlin 5, field row 3, start row 2
            // gives row 6. The column always includes TabCol.
            if (pRow == -1)
            {
                rowToUpdate = pLayout.Startlin - GetStartRow() + pField.Riga;
            }
            else
            {
                rowToUpdate = pRow;
            }


            for (int counter = 0; counter < videoFieldSize; counter++)
            {
                // Se è il primo carattere valora la maschera corretta
                if (counter == 0)
                {
                    // Numeric fields other than dates get 0x20 when accepted and 0x10 otherwise.
                    // Other fields are classed by NuoveFunz: "1" check box 0x22, "3" combo box
                    // 0x32, "2" 0x30. Failing those, they get 0x12 when accepted or plain 0x02.
                    // WinPrint reads these back through the 0x32 mask to choose each frame.
                    if ((pField.IsNum() || pField.IsNumComp3() || pField.IsNumValuta() || pField.IsNumCarattere())
                        && !pField.IsNumData())
                    {
                        if (pField.IsAcceptField())
                        {
                            currentAttribute = 0x20; // campo accept
                        }
                        else
                        {
                            currentAttribute = 0x10; // campo protetto
                        }
                    }
                    else
                    {
                        if (pField.NuoveFunz != null && pField.NuoveFunz.Equals("1"))
                        {
                            currentAttribute = 0x22; // CheckBox
                        }
                        else if (pField.NuoveFunz != null && pField.NuoveFunz.Equals("3"))
                        {
                            currentAttribute = 0x32; // comboBox
                        }
                        else if (pField.NuoveFunz != null && pField.NuoveFunz.Equals("2"))
                        {
                            currentAttribute = 0x30; // campo protetto
                        }
                        else if (pField.IsAcceptField())  // 0x10
                        {
                            currentAttribute = 0x12; // campo accept
                        }
                        else
                        {
                            currentAttribute = 0x02; // campo normale
                        }
                    }

                    // The caller's bits are OR-ed onto the kind bits, so they are kept on every
                    // cell of the field, not only the first.
                    currentAttribute = (byte)(currentAttribute | pAttribute);
                }


                // Se è l'ultimo carattere lo valora come campo termina
                if (counter == videoFieldSize - 1)
                {
                    byte attributeToTransform = 0x80; // campo termina
                    currentAttribute = (byte)(currentAttribute | attributeToTransform);
                }

                _winImage.SetAttributeAt(rowToUpdate, colPos + counter, currentAttribute);
            }
        }


        /// <summary>
        /// Picks a font size close to the cell width so that label text fits the grid. The start
        /// size is matched against a fixed table of sizes, and the next larger table size is tried
        /// with checkFontSize. Only the family name of pSourceFont is used.
        /// </summary>
        protected Font CorrectFont(Font pSourceFont)
        {
            // The table holds the 19 sizes from 6 to 24. Multiples of 3 are exact; the others are
            // alternately 0.25 lower and higher: 6, 6.75, 8.25, 9, 9.75, 11.25, 12 and so on up to
            // 23.25, 24.
            float[] fontSizeRange = new float[19];
            float currentFontSize = 6.0f;
            bool changeFlag = true;


            // Valorizzo fontSizeRange
            int i;
            for (i = 0; i < fontSizeRange.Length; i++)
            {
                if (currentFontSize % 3 == 0)
                {
                    fontSizeRange[i] = currentFontSize;
                }
                else
                {
                    if (changeFlag)
                    {
                        fontSizeRange[i] = (currentFontSize - 0.25f);
                        changeFlag = false;
                    }
                    else
                    {
                        fontSizeRange[i] = (currentFontSize + 0.25f);
                        changeFlag = true;
                    }
                }
                currentFontSize++;
            }


            Font retValue = null;

            // The start size is the cell width in pixels minus 3. Width 12 gives 9, an exact
            // entry, so 9.75 is tried. Width 11 gives 8; 8.25 is within one point above, so 9 is
            // tried and 8.25 kept if 9 does not fit. Width 10 gives 7, with no entry in range, so
            // 7 is used as is.
            float retFontSize = _objCoordinateManager.RcWidth(1) - 3;   // Errore di 4 mm ogni 79 caratteri

            for (int j = 0; j < fontSizeRange.Length; j++)
            {
                // On an exact match the next larger size is tried and kept only if checkFontSize
                // accepts it; when the match is the last entry, 24, that size is kept.
                if ((fontSizeRange[j] - retFontSize) == 0)
                {
                    if (j + 1 >= fontSizeRange.Length)
                    {
                        break;
                    }
                    Font auxFont = new Font(pSourceFont.Name, fontSizeRange[j + 1]);                                        
                    if (!checkFontSize(auxFont))
                    {
                        break;
                    }
                    retFontSize = fontSizeRange[j + 1];
                    break;
                }
                else
                {
                    // A table entry less than one point above the start size is taken, or the
                    // entry after it when checkFontSize accepts that one. At the end of the table
                    // the entry itself is kept.
                    if ((fontSizeRange[j] - retFontSize) > 0 && (fontSizeRange[j] - retFontSize) < 1)
                    {
                        if (j + 1 >= fontSizeRange.Length)
                        {
                            retFontSize = fontSizeRange[j];
                            break;
                        }
                        Font auxFont = new Font(pSourceFont.Name, fontSizeRange[j + 1]);
                        if (checkFontSize(auxFont))
                        {
                            retFontSize = fontSizeRange[j + 1];
                            break;
                        }

                        retFontSize = fontSizeRange[j];
                        break;
                    }
                }
            }

            // A cell width of 3 pixels or less gives a size of zero or below, which the Font
            // constructor rejects with an exception. The new font has regular style, whatever the
            // style of pSourceFont.
            retValue = new Font(pSourceFont.Name, retFontSize);
            return retValue;

        }


        /// <summary>
        /// Testa le dimensioni del font in relazione all'area assegnata
        /// La prova  viene effettuata su una stringa di 12 caratteri.
        /// </summary>
        /// <param name="pSourceFont"></param>
        /// <returns>true se la stringa è in spazio nelle proprie dimensioni..false altrimenti</returns>
        protected bool checkFontSize(Font pSourceFont)
        {
            // Measures twelve 'O' characters with _formGraphics and accepts the font when they fit
            // in twelve times the cell pitch less 3 pixels. Example: cells 12 pixels apart allow 9
            // pixels each, 108 pixels in all.
            bool ret = false;

            string testString = "OOOOOOOOOOOO";

            // area reale per singolo carattere
            int areaForLabel = _objCoordinateManager.RcLeft(2) -
                               _objCoordinateManager.RcLeft(1);
            areaForLabel -= 3;
            int dimensioneStringaTest = testString.Length * areaForLabel;


            // Misuro la stringa di 12 caratteri
            if (_formGraphics.MeasureString(testString, pSourceFont).Width <= dimensioneStringaTest)
            {
                return true;
            }


            return ret;
        }


        /// <summary>
        /// ReadField
        /// </summary>
        /// <param name="pLayout"></param>
        /// <param name="pField"></param>
        /// <returns></returns>
        public byte[] ReadField(ILayout pLayout, IField pField)
        {
            // Returns null unless both arguments are Sispac types. Otherwise it reloads the image
            // and copies VideoFieldSize raw cell bytes starting at the field's first column.
            SispacLayout layout = pLayout as SispacLayout;
            SispacField field = pField as SispacField;
            byte[] retValue = null;

            if (layout != null && field != null)
            {
                retValue = new byte[field.VideoFieldSize()];
                int tabCol = 0;
                // TabCol is added only for numeric kinds that are not dates. ClearField and
                // UpdateFieldAttribute add it for every field.
                if (field.IsNum() || field.IsNumComp3() || field.IsNumValuta() || field.IsNumCarattere())
                {
                    // caso speciale date
                    if (!field.IsNumData())
                    {
                        tabCol = field.TabCol;
                    }
                }

                // Example: Startlin 4, field row 2, start row 1 reads image row 5. The column is
                // built the same way from Startcol, the field column and the optional TabCol.
                int rowToRead = layout.Startlin + field.Riga - GetStartRow();
                int colToRead = layout.Startcol + field.Colonna + tabCol - GetStartCol();



                _winImage = GetWinImage();

                for (int counter = 0; counter < field.VideoFieldSize(); counter++)
                {
                    retValue[counter] = _winImage.GetCharAt(rowToRead, colToRead + counter);
                }
            }
            else
            {
                return null;
            }

            return retValue;
        }


        public void ClearField(ILayout pLayout, IField pField)
        {
            // For XML layouts the field's control is looked up by field name and emptied: check
            // boxes are unchecked, text boxes and other controls lose their text, and nothing else
            // happens. For other layouts the field's cells in the image are overwritten and only
            // that region is repainted.
            SispacLayout layout = pLayout as SispacLayout;
            SispacField field = pField as SispacField;

            if (layout != null && field != null)
            {
                if (Utils.IsXmlLayout(layout.GetId()))
                {
                    Control currentControl = (Control)((SispacXmlLayout)pLayout).ControlsHashtable[field.Nome];
                    if (currentControl is TextBox)
                    {
                        currentControl.Text = string.Empty;
                    }
                    else
                    {
                        if (currentControl is CheckBox)
                        {
                            ((CheckBox)currentControl).Checked = false;
                        }
                        else
                        {
                            currentControl.Text = string.Empty;
                        }
                    }

                    return;
                }

                int rowToRead = layout.Startlin - GetStartRow() + field.Riga;
                int colToRead = layout.Startcol - GetStartCol() + field.Colonna;

                int tabCol = field.TabCol;
                colToRead = colToRead + tabCol;

                _winImage = GetWinImage();

                int fieldSize = field.VideoFieldSize();
                for (int counter = 0; counter < fieldSize; counter++)
                {
                    // Each cell of the field, starting after the TabCol offset, gets the space
                    // byte 0x20.
                    _winImage.SetCharAt(rowToRead, colToRead + counter, 0x20);
                }



                // The repaint rectangle, in cells, starts at the field column before TabCol and is
                // widened by TabCol so the gap is repainted too. Example: column 10, TabCol 2 and
                // size 5 clear columns 12 to 16 and repaint 7 cells from column 10.
                Rectangle rectangle = new Rectangle(colToRead - tabCol, rowToRead, fieldSize + tabCol, 1);

                SetInvalidateArea(rectangle);

                Show(null);
            }
        }


        /// <summary>
        /// Disposes the brush when one is given; null is ignored, so the lazily created static
        /// brushes can be passed whether or not they exist yet.
        /// </summary>
        protected void DisposeBrush(Brush pCurrentBrush)
        {
            if (pCurrentBrush != null)
            {
                pCurrentBrush.Dispose();
            }
        }


        /// <summary>
        /// Disposes the icon when one is given; null is ignored.
        /// </summary>
        protected void DisposeIcon(Icon pCurrentIcon)
        {
            if (pCurrentIcon != null)
            {
                pCurrentIcon.Dispose();
            }
        }


        /// <summary>
        /// Shows a modal information box with product, version, information and product lines. The
        /// brand is appended to the title only when GetBrand returns a non-empty string.
        /// </summary>
        protected void DisplayInfoMessage()
        {
            String mess = String.Empty;


            mess = "\n" + SIOParameter.ClientProduct + " - Rel. " + SIOParameter.ClientVersion + "\n\n";
            mess += SIOParameter.Informazioni + "\n\n";
            mess += SIOParameter.Prodotti;

            String tipo = SIOParameter.GetBrand();
            if (!tipo.Equals(String.Empty))
            {
                tipo = " - " + tipo;
            }

            SIOMessageBoxEx si = new SIOMessageBoxEx();
            si.SetText(mess);
            si.SetTitle("Informazioni - " + SIOParameter.ClientProduct + tipo);
            si.SetImage(SIOMessageBoxEx.SIOMessageBoxExIcons.INFORMATION);

            si.SetButton1("Ok");

            // Button 1, the only button, is set as both the accept and the cancel button, so
            // either kind of dismissal ends on it. ShowDialog blocks until the box closes.
            si.SetAcceptButton(1);
            si.SetCancelButton(1);
            si.ShowDialog();
            si = null;
        }


        /// <summary>
        /// Sets the wait or default cursor on the main form. Application.DoEvents then processes
        /// pending window messages so the change shows at once; this also lets other queued events
        /// run before the method returns.
        /// </summary>
        public void SetWaitCursor(bool pValue)
        {
            // Reset cursore
            if (pValue)
            {
                _mainForm.Cursor = Cursors.WaitCursor;
            }
            else
            {
                _mainForm.Cursor = Cursors.Default;
            }

            Application.DoEvents();
        }
    }
}
