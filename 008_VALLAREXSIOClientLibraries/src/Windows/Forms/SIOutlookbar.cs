/*
 * Implements a vertical navigation bar. A title strip sits at the top, above a content area that
 * shows the panel of the selected button. A draggable splitter comes next, then a stack of
 * full-width buttons, and a bottom strip of icon-only buttons. Dragging the splitter only records
 * a target position in `_splitterDistance` and invalidates. `OnPaint` then redoes the layout and
 * moves at most one button per paint between the stack and the bottom strip, so the two always
 * hold every button between them. `AddButton` must be called once for each button before the bar
 * is shown, since the first paint lays out `_numVisibleItem` stacked buttons.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using VALLAREX.SIO.Client.Libraries.Utilities;

namespace VALLAREX.SIO.Client.Libraries.Windows.Forms
{
    public class SIOutlookbar : Panel
    {
        /// <summary>
        /// Height in pixels of every stacked button, the title strip and the bottom strip, and the
        /// step by which the splitter moves.
        /// </summary>
        public const int SPLITTER_INCREMENT = 30;

        /// <summary>
        /// Point where the splitter was pressed, in the splitter's own client coordinates; drag
        /// steps are measured from it.
        /// </summary>
        protected int _clickX;
        protected int _clickY;
        /// <summary>
        /// Target top of the splitter in bar coordinates. The mouse handlers and `ShowFewerButtons`
        /// set it, and a non-first paint applies it.
        /// </summary>
        protected int _splitterDistance;
        /// <summary>
        /// Total number of buttons added, which is the stacked ones plus those in `_flp`.
        /// </summary>
        protected int _numItem;
        /// <summary>
        /// Number of buttons that fit in the stacked area, recomputed on each non-first paint as
        /// its height divided by `SPLITTER_INCREMENT`.
        /// </summary>
        protected int _numVisibleItem;
        protected Image[] _images;
        /// <summary>
        /// Every button, in the order it was added, whichever container it currently sits in;
        /// indices into this list decide which button moves next.
        /// </summary>
        protected ArrayList _buttons;

        /// <summary>
        /// Raised after a button click and after a splitter drag ends, with no arguments.
        /// </summary>
        public event CommandHandler ReturnFocus;

        protected MyPanel _panelTitolo = new MyPanel();
        protected Panel _panelBottom = new Panel();
        protected MyPanel _panel1 = new MyPanel();
        protected Panel _panel2 = new Panel();
        protected Panel _splitter = new Panel();
        protected MyFlowLayoutPanel _flp = new MyFlowLayoutPanel();

        /// <summary>
        /// Screen positions captured on splitter press: the top of the bar and the top of the
        /// bottom strip, which bound how far the splitter may be dragged.
        /// </summary>
        private Point _min = new Point(0, 0);
        private Point _max = new Point(0, 0);

        /// <summary>
        /// When true, the next paint lays everything out from scratch using `_numVisibleItem`;
        /// otherwise it uses `_splitterDistance`.
        /// </summary>
        protected bool _firstTime = true;
        protected int _splitterWidth = 6;
        protected Label _labelTitolo = new Label();

        public SIOutlookbar()
        {
            // The names let code that only holds a control reference tell the content area from
            // the button stack.
            _panel1.Name = "panel1";
            _panel2.Name = "panel2";

            BorderStyle = BorderStyle.FixedSingle;
            _panel1.ColorDark = Colors.GRADIENT_NORMAL_DARK;
            _panel1.ColorLight = Colors.GRADIENT_NORMAL_LIGHT;
            _panel2.BackColor = BackColor;
            _panelBottom.BackColor = BackColor;
            _splitter.BackColor = Color.Transparent;

            _splitter.MouseEnter += new EventHandler(_splitter_MouseEnter);
            _splitter.MouseLeave += new EventHandler(_splitter_MouseLeave);
            _splitter.MouseDown += new MouseEventHandler(_splitter_MouseDown);
            _splitter.MouseUp += new MouseEventHandler(_splitter_MouseUp);

            _labelTitolo.AutoSize = false;
            _labelTitolo.Dock = DockStyle.Fill;
            _labelTitolo.TextAlign = ContentAlignment.MiddleLeft;
            _labelTitolo.ForeColor = Color.White;
            _labelTitolo.BackColor = Color.Transparent;
            _labelTitolo.Font = new Font("Tahoma", 12, FontStyle.Bold);
            // Placeholder shown until the first button is added, because `AddButton` puts the
            // first button's text here.
            _labelTitolo.Text = "Titolo";
            _panelTitolo.Controls.Add(_labelTitolo);

            _buttons = new ArrayList();

            _flp.Dock = DockStyle.Fill;
            // With right-to-left set, the flow panel lines the overflow icons up from its right
            // edge.
            _flp.RightToLeft = RightToLeft.Yes;

            // The bottom strip contains only the flow panel, which fills it.
            _panelBottom.Controls.Add(_flp);

            Controls.Add(_panel1);
            Controls.Add(_panel2);
            Controls.Add(_splitter);
            Controls.Add(_panelTitolo);
            Controls.Add(_panelBottom);

            // `_numItem` is still zero here; `AddButton` sets both counts.
            _numVisibleItem = _numItem;

        }

        /// <summary>
        /// Buttons moved to the bottom strip have empty Text and keep their caption in
        /// `ToolTipText`, so the title falls back to it. The other panels are hidden before the
        /// clicked button's panel is shown and brought to front.
        /// </summary>
        private void b_Click(object sender, EventArgs e)
        {
            MyButton b = sender as MyButton;
            if (b.Text.Equals(string.Empty))
            {
                _labelTitolo.Text = b.ToolTipText;
            }
            else
            {
                _labelTitolo.Text = b.Text;
            }

            DeselectAll();
            b.IsSelected = true;

            if (b.Panel != null)
            {
                b.Panel.Visible = true;
                b.Panel.BringToFront();
            }

            if (ReturnFocus != null)
            {
                ReturnFocus();
            }
        }

        /// <summary>
        /// The casts assume every subscribed sender is a `MyButton`, which `AddButton` ensures
        /// through its own casts.
        /// </summary>
        private void b_MouseEnter(object sender, EventArgs e)
        {
            ((Button)sender).Cursor = Cursors.Hand;
            ((MyButton)sender).IsMouseOver = true;
        }

        private void b_MouseLeave(object sender, EventArgs e)
        {
            ((Button)sender).Cursor = Cursors.Default;
            ((MyButton)sender).IsMouseOver = false;
        }

        /// <summary>
        /// Handles one drag step only after the mouse has moved a full `SPLITTER_INCREMENT` from
        /// the press point. Because the splitter itself moves after the repaint, the next step
        /// needs a further 30 px. For example, pressing at Y=3 and dragging to Y=33 moves the
        /// target down by one step.
        /// </summary>
        private void _splitter_MouseMove(object sender, MouseEventArgs e)
        {
            _firstTime = false;
            // Both points go through the same conversion, so this comparison only decides the drag
            // direction.
            Point movementScreen = PointToScreen(new Point(e.X, e.Y));
            Point clickScreen = PointToScreen(new Point(_clickX, _clickY));
            Rectangle rect;

            if (movementScreen.Y > clickScreen.Y)
            {
                if (e.Y >= _clickY + SPLITTER_INCREMENT)
                {
                    Point newSplitter = PointToScreen(new Point(0, _splitterDistance));

                    // Stops the splitter once it is within one step of the bottom strip's top,
                    // captured in `_max`, so the stack cannot shrink into the bottom strip.
                    if (newSplitter.Y < (_max.Y - SPLITTER_INCREMENT))
                    {
                        _splitterDistance = _splitter.Top + SPLITTER_INCREMENT;
                        // Only the area between the title and the bottom strip is invalidated, and
                        // children are included so the moved panels repaint.
                        rect = new Rectangle(0, _panelTitolo.Height,
                             Width, Height - _panelTitolo.Height - _panelBottom.Height);
                        Invalidate(rect, true);
                        return;
                    }
                }
            }
            else if (movementScreen.Y <= clickScreen.Y)
            {
                // Moving up is allowed only while the mouse is below the bar's top and the stack
                // is still shorter than all buttons together, so it never grows past `_numItem`
                // rows.
                if (Control.MousePosition.Y > _min.Y && (_panel2.Height < _numItem * SPLITTER_INCREMENT) && e.Y <= _clickY - SPLITTER_INCREMENT)
                {
                    _splitterDistance = _splitter.Top - SPLITTER_INCREMENT;
                    rect = new Rectangle(0, _panelTitolo.Height,
                        Width, Height - _panelTitolo.Height - _panelBottom.Height);
                    Invalidate(rect, true);
                }
            }
        }

        /// <summary>
        /// Ends the drag by dropping the move handler and storing the resulting visible count in
        /// `SIOParameter.MenuXmlNumButtons`.
        /// </summary>
        private void _splitter_MouseUp(object sender, MouseEventArgs e)
        {
            _splitter.MouseMove -= new MouseEventHandler(_splitter_MouseMove);
            SIOParameter.MenuXmlNumButtons = _numVisibleItem;

            if (ReturnFocus != null)
            {
                ReturnFocus();
            }
        }

        private void _splitter_MouseDown(object sender, MouseEventArgs e)
        {
            // Captures the drag bounds and press point only for presses inside the splitter, and
            // subscribes the move handler so movement without a press is not tracked.
            if (_splitter.ClientRectangle.Contains(new Point(e.X, e.Y)))
            {
                // `Parent.PointToScreen` converts the bar's location in its parent into screen
                // coordinates, so the bar must already be parented.
                _min = Parent.PointToScreen(new Point(Left, Top));
                _max = Parent.PointToScreen(new Point(Left, Top + Height - _panelBottom.Height));
                
                _splitter.MouseMove += new MouseEventHandler(_splitter_MouseMove);
                _clickX = e.X;
                _clickY = e.Y;
                // Starts the target at the current position, so a release without a full step
                // changes nothing.
                _splitterDistance = _splitter.Top;
            }
        }

        private void _splitter_MouseEnter(object sender, EventArgs e)
        {
            _splitter.Cursor = Cursors.SizeNS;
        }

        private void _splitter_MouseLeave(object sender, EventArgs e)
        {
            _splitter.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Performs the layout and then draws the splitter grip. Between the start and the end of
        /// this method the move handler is detached.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            _splitter.MouseMove -= new MouseEventHandler(_splitter_MouseMove);

            _panelTitolo.Top = 0;
            _panelTitolo.Left = 0;
            _panelTitolo.Height = SPLITTER_INCREMENT;
            _panelTitolo.Width = Width;

            MyButton lButton;
            int i;
            MyButton lButtonDaRimuovere;
            ToolTip lToolTip;

            // Full layout from the bottom up. Take a bar 400 px high with 5 visible buttons: the
            // bottom strip starts at 370, the stack at 220, the splitter at 214, and the content
            // area spans 30 to 214.
            if (_firstTime)
            {
                _panelBottom.Height = SPLITTER_INCREMENT;
                _panelBottom.Width = Width;
                _panelBottom.Top = Height - _panelBottom.Height;
                _panelBottom.Left = -1;
                _panelBottom.BorderStyle = BorderStyle.FixedSingle;

                _panel2.Width = Width;
                _panel2.Height = SPLITTER_INCREMENT * _numVisibleItem;
                _panel2.Top = _panelBottom.Top - _panel2.Height;

                _splitter.Top = _panel2.Top - _splitterWidth;
                _splitter.Width = Width;
                _splitter.Height = _splitterWidth;

                _panel1.Top = _panelTitolo.Top + _panelTitolo.Height;
                _panel1.Width = Width;
                _panel1.Height = _splitter.Top - _panelTitolo.Height;
                _splitterDistance = _splitter.Top;

                // Exceptions thrown while sizing the buttons are discarded, so painting continues
                // even if `_numVisibleItem` exceeds the list.
                try
                {
                    for (i = 0; i < _numVisibleItem; i++)
                    {
                        lButton = (MyButton)_buttons[i];
                        lButton.Top = i * SPLITTER_INCREMENT;
                        lButton.Height = SPLITTER_INCREMENT;
                    }

                    foreach (MyButton b in _flp.Controls)
                    {
                        b.Height = _flp.Height;
                    }
                }
                catch 
                { 
                }
            }
            else
            {
                // Incremental layout. With a height of 400 and a target of 244, the stack gets
                // 400-30-244-6 = 120 px, which fits 4 buttons.
                _panel1.Height = _splitterDistance - _panelTitolo.Height;
                _splitter.Top = _splitterDistance;
                _panel2.Top = _splitterDistance + _splitter.Height;
                _panel2.Height = Height - _panelBottom.Height - _splitterDistance - _splitterWidth;
                int lNumPerdut = _panel2.Height / SPLITTER_INCREMENT;
                _numVisibleItem = lNumPerdut;

                // The stacked count plus the overflow count must equal `_numItem`; when it does
                // not, one button is moved per paint.
                if (_flp.Controls.Count + lNumPerdut != _numItem)
                {
                    // Too few in the bottom strip, so the first button that no longer fits, at
                    // index `lNumPerdut`, is moved there. Adding it to `_flp` takes it out of the
                    // stack, because a WinForms control has one parent. With 5 buttons and 4
                    // fitting, `_buttons[4]` moves.
                    if (_flp.Controls.Count < _numItem - lNumPerdut)
                    {
                        AddFlowButton((MyButton)_buttons[lNumPerdut]);
                    }
                    else if (_flp.Controls.Count > 0)
                    {
                        _panel2.SuspendLayout();
                        _flp.SuspendLayout();

                        // Buttons move to the strip from the end of the list backwards, so with 5
                        // buttons and 2 in the strip, `_buttons[3]` is the one added last. That
                        // same button is removed with `RemoveAt` below.
                        lButtonDaRimuovere = (MyButton)_buttons[_buttons.Count - _flp.Controls.Count];

                        // Restores the caption that `AddFlowButton` moved into `ToolTipText`, and
                        // disposes the tooltip that was created for the icon-only form.
                        lButtonDaRimuovere.Text = lButtonDaRimuovere.ToolTipText;
                        lToolTip = lButtonDaRimuovere.ToolTip;
                        if (lToolTip != null)
                        {
                            lToolTip.Dispose();                            
                        }

                        _flp.Controls.RemoveAt(_flp.Controls.Count - 1);

                        // Places the button one row below the last stacked control. With an empty
                        // stack it keeps the Top of 0 that `AddFlowButton` set.
                        if (_panel2.Controls.Count > 0)
                        {
                            lButtonDaRimuovere.Top = _panel2.Controls[_panel2.Controls.Count - 1].Top + SPLITTER_INCREMENT;
                        }
                        lButtonDaRimuovere.Left = 0;
                        lButtonDaRimuovere.Height = SPLITTER_INCREMENT;
                        lButtonDaRimuovere.Width = Width;

                        lButtonDaRimuovere.Border = true;
                        lButtonDaRimuovere.ImageAlign = ContentAlignment.MiddleLeft;
                        lButtonDaRimuovere.TextImageRelation = TextImageRelation.ImageBeforeText;
                        _panel2.Controls.Add(lButtonDaRimuovere);

                        _flp.ResumeLayout();
                        _panel2.ResumeLayout();
                    }
                }
            }

            // The splitter strip is painted on the bar's own surface with a vertical gradient,
            // because the splitter panel itself is transparent.
            Rectangle rectSplitter = new Rectangle(_splitter.Left, _splitter.Top,
                                     _splitter.Width, _splitter.Height);
            Brush splitterBrush =  new System.Drawing.Drawing2D.LinearGradientBrush(rectSplitter, 
                            Colors.SPLITTER_NORMAL_LIGHT, Colors.SPLITTER_NORMAL_DARK, 90);
            e.Graphics.FillRectangle(splitterBrush, rectSplitter);

            float top, left, width, height;

            // Grip dots are centred horizontally on the splitter. Each dot is a dark 2x2 square, a
            // light 2x2 square offset by one pixel, and a single mid-tone pixel.
            top = _splitter.Top;
            left = _splitter.Left + _splitter.Width / 2;
            width = 2;
            height = 2;

            Brush darkBrush = new SolidBrush(Color.FromArgb(40, 50, 71)); //40,50,71 | 97,116,152 | 249,249,251
            Brush midBrush = new SolidBrush(Color.FromArgb(97, 116, 152));
            Brush lightBrush = new SolidBrush(Color.FromArgb(249, 249, 251));

            // centrale
            e.Graphics.FillRectangle(darkBrush, left, top + 1, width, height);
            e.Graphics.FillRectangle(lightBrush, left + 1, top + 2, width, height);
            e.Graphics.FillRectangle(midBrush, left + 1, top + 2, 1, 1);


            // positive
            for (int p = 0; p < 5; p++)
            {
                e.Graphics.FillRectangle(darkBrush, left + p * 5, top + 1, width, height);
                e.Graphics.FillRectangle(lightBrush, left + 1 + p * 5, top + 2, width, height);
                e.Graphics.FillRectangle(midBrush, left + 1 + p * 5, top + 2, 1, 1);
            }

            // negative
            for (int n = 0; n < 5; n++)
            {
                e.Graphics.FillRectangle(darkBrush, left - n * 5, top + 1, width, height);
                e.Graphics.FillRectangle(lightBrush, left - n * 5 + 1, top + 2, width, height);
                e.Graphics.FillRectangle(midBrush, left - n * 5 + 1, top + 2, 1, 1);
            }

            _splitter.MouseMove += new MouseEventHandler(_splitter_MouseMove);
        }

        /// <summary>
        /// Any resize restores the from-scratch layout for the next paint, which uses the last
        /// computed `_numVisibleItem`.
        /// </summary>
        protected override void OnResize(EventArgs eventargs)
        {
            base.OnResize(eventargs);
            _firstTime = true;
        }

        /// <summary>
        /// Hides every button's content panel and clears selection both in the list and in the flow
        /// panel. The flow panel is indexed by the same `i` and checked only while `i` is below its
        /// count.
        /// </summary>
        public void DeselectAll()
        {
            for (int i = 0; i < _buttons.Count; i++)
            {
                if (((MyButton)_buttons[i]).Panel != null)
                {
                    ((MyButton)_buttons[i]).Panel.Visible = false;
                }
                if (i < _flp.Controls.Count && ((MyButton)(_flp.Controls[i])).IsSelected)
                {
                    ((MyButton)(_flp.Controls[i])).IsSelected = false;
                }
                if (((MyButton)_buttons[i]).IsSelected)
                {
                    ((MyButton)_buttons[i]).IsSelected = false;
                }
            }
        }

        /// <summary>
        /// Turns a stacked button into an icon-only one: the caption moves to `ToolTipText` and
        /// Text is cleared, and the width becomes the image width plus 10. The button must
        /// therefore have an Image. The new `ToolTip` stays up for 30 seconds and is kept on the
        /// button so it can be disposed when the button returns to the stack.
        /// </summary>
        protected void AddFlowButton(MyButton pButton)
        {
            pButton.ToolTipText = pButton.Text;
            pButton.Text = string.Empty;
            pButton.Top = 0;
            pButton.Margin = new Padding(0, 0, 0, 0);
            pButton.Height = _flp.Height;
            pButton.Width = pButton.Image.Width + 10;
            pButton.ImageAlign = ContentAlignment.MiddleCenter;
            pButton.TextImageRelation = TextImageRelation.Overlay;
            pButton.Border = false;

            ToolTip lToolTip = new ToolTip();
            lToolTip.AutoPopDelay = 30000;
            lToolTip.SetToolTip(pButton, pButton.ToolTipText);
            pButton.ToolTip = lToolTip;
            _flp.Controls.Add(pButton);
        }

        /// <summary>
        /// Da settare dopo che sono stati inseriti i bottoni
        /// </summary>
        public void SetColors(ColorTypes pType, Color pColor)
        {
            // Colors are written into the shared `Colors` fields, so they affect every reader of
            // `Colors`, not just this bar; `Invalidate(true)` then repaints this bar and its
            // children.
            int r, g, b;

            switch (pType)
            {
                case ColorTypes.DefaultFore:
                    Colors.DEFAULT_FORE = pColor;
                    this.ForeColor = pColor;
                    break;

                // Derives the other gradient colors from the background by fixed per-channel
                // offsets clamped to 0..255. For (100,100,100) the gradient light is
                // (177,155,127), the splitter light is (63,69,89) and the splitter dark is
                // (0,0,25).
                case ColorTypes.DefaultBack:
                    Colors.DEFAULT_BACK = pColor;
                    Colors.GRADIENT_NORMAL_DARK = pColor;
                    r = pColor.R;
                    g = pColor.G;
                    b = pColor.B;
                    r += 77;
                    r = Math.Min(r, 255);
                    g += 55;
                    g = Math.Min(g, 255);
                    b += 27;
                    b = Math.Min(b, 255);
                    Colors.GRADIENT_NORMAL_LIGHT = Color.FromArgb(r, g, b);
                    r = pColor.R;
                    g = pColor.G;
                    b = pColor.B;
                    r -= 37;
                    r = Math.Max(r, 0);
                    g -= 31;
                    g = Math.Max(g, 0);
                    b -= 11;
                    b = Math.Max(b, 0);
                    Colors.SPLITTER_NORMAL_LIGHT = Color.FromArgb(r, g, b);
                    r = pColor.R;
                    g = pColor.G;
                    b = pColor.B;
                    r -= 126;
                    r = Math.Max(r, 0);
                    g -= 121;
                    g = Math.Max(g, 0);
                    b -= 75;
                    b = Math.Max(b, 0);
                    Colors.SPLITTER_NORMAL_DARK = Color.FromArgb(r, g, b);
                    _labelTitolo.ForeColor = Colors.GRADIENT_NORMAL_LIGHT;

                    _panel1.ColorDark = Colors.GRADIENT_NORMAL_DARK;
                    _panel1.ColorLight = Colors.GRADIENT_NORMAL_LIGHT;

                    // Only `MyPanel` children of the content area are recoloured; other controls
                    // keep their colors.
                    foreach(Control c in _panel1.Controls)
                    {
                        if (c is MyPanel)
                        {
                            ((MyPanel)c).ColorDark = Colors.GRADIENT_NORMAL_DARK;
                            ((MyPanel)c).ColorLight = Colors.GRADIENT_NORMAL_LIGHT;
                        }
                    }

                    _panelTitolo.ColorDark = Colors.SPLITTER_NORMAL_DARK;
                    _panelTitolo.ColorLight = Colors.SPLITTER_NORMAL_LIGHT;

                    break;

                case ColorTypes.ReverseFore:
                    Colors.REVERSE_FORE = pColor;
                    break;

                // The same clamped-offset scheme applies here. For (100,100,100) the hover light
                // is (108,163,229), the selected dark is (92,58,30) and the selected light is
                // (104,138,157).
                case ColorTypes.ReverseBack:
                    Colors.REVERSE_BACK = pColor;
                    Colors.GRADIENT_HOVER_DARK = pColor;
                    r = pColor.R;
                    g = pColor.G;
                    b = pColor.B;
                    r += 8;
                    r = Math.Min(r, 255);
                    g += 63;
                    g = Math.Min(g, 255);
                    b += 129;
                    b = Math.Min(b, 255);
                    Colors.GRADIENT_HOVER_LIGHT = Color.FromArgb(r, g, b);
                    r = pColor.R;
                    g = pColor.G;
                    b = pColor.B;
                    r -= 8;
                    r = Math.Max(r, 0);
                    g -= 42;
                    g = Math.Max(g, 0);
                    b -= 70;
                    b = Math.Max(b, 0);
                    Colors.GRADIENT_SELECTED_DARK = Color.FromArgb(r, g, b);
                    r = pColor.R;
                    g = pColor.G;
                    b = pColor.B;
                    r += 4;
                    r = Math.Min(r, 255);
                    g += 38;
                    g = Math.Min(g, 255);
                    b += 57;
                    b = Math.Min(b, 255);
                    Colors.GRADIENT_SELECTED_LIGHT = Color.FromArgb(r, g, b);
                    break;

                case ColorTypes.HighlightFore:
                    Colors.HIGHLIGHT_FORE = pColor;
                    break;

                case ColorTypes.HighlightBack:
                    Colors.HIGHLIGHT_BACK = pColor;
                    break;
            }

            Invalidate(true);
        }

        /// <summary>
        /// The argument must be a `MyButton`, because the casts below throw otherwise. The first
        /// button added becomes selected and sets the title. Each button is stacked one row below
        /// the previous one and made 15 px narrower than the stack.
        /// </summary>
        public void AddButton(Button pButton)
        {
            if (_buttons.Count == 0)
            {
                ((MyButton)pButton).IsSelected = true;
                _labelTitolo.Text = pButton.Text;
            }

            pButton.Top = _buttons.Count * SPLITTER_INCREMENT;
            pButton.Left = 0;
            pButton.Width = _panel2.Width - 15;
            pButton.Height = SPLITTER_INCREMENT;
            pButton.FlatStyle = FlatStyle.Flat;
            pButton.ImageAlign = ContentAlignment.MiddleLeft;
            pButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            pButton.Font = new Font(Font.FontFamily, Font.Size, FontStyle.Bold);

            pButton.UseVisualStyleBackColor = true;
            pButton.MouseEnter += new EventHandler(b_MouseEnter);
            pButton.MouseLeave += new EventHandler(b_MouseLeave);
            pButton.Click += new EventHandler(b_Click);
            ((MyButton)pButton).Selected += new MyButton.CommandHandler(Button_Selected);
            _buttons.Add(pButton);

            _panel2.Controls.Add(pButton);
            // The button's content panel is hosted in the content area, where `b_Click` and
            // `DeselectAll` show and hide it.
            if (pButton is MyButton && ((MyButton)pButton).Panel != null)
            {
                _panel1.Controls.Add(((MyButton)pButton).Panel);
            }

            // Every added button starts as visible, so the first full layout sizes the stack for
            // all of them.
            _numItem = _buttons.Count;
            _numVisibleItem = _numItem;
            // The layout is done in OnPaint: a button added once the bar is shown needs a paint
            Invalidate();
        }

        /// <summary>
        /// Mirrors the title logic of `b_Click` for selection raised by the button itself.
        /// `Application.DoEvents` processes pending messages so the label repaints right away.
        /// </summary>
        private void Button_Selected(MyButton sender)
        {
            MyButton mb = sender;
            if (mb.Text.Equals(string.Empty))
            {
                _labelTitolo.Text = mb.ToolTipText;
            }
            else
            {
                _labelTitolo.Text = mb.Text;
            }
            Application.DoEvents();
        }

        /// <summary>
        /// Returns the first button whose Name matches exactly, or null if none does.
        /// </summary>
        public MyButton GetButton(string pName)
        {
            foreach (MyButton lButton in _buttons)
            {
                if (lButton.Name.Equals(pName))
                {
                    return lButton;
                }
            }

            return null;
        }

        /// <summary>
        /// Only buttons that have a content panel are affected.
        /// </summary>
        public void EnableAutoScroll()
        {
            foreach (MyButton lButton in _buttons)
            {
                if (lButton.Panel != null)
                {
                    lButton.Panel.AutoScroll = true;
                }
            }
        }

        /// <summary>
        /// Acts as if the splitter were dragged down one step, so the next paint moves one more
        /// button into the bottom strip. Clearing `_firstTime` makes that paint use the new target.
        /// </summary>
        public void ShowFewerButtons()
        {
            // go smaller
            Application.DoEvents();
            _firstTime = false;
            _splitterDistance = _splitter.Top + SPLITTER_INCREMENT;
            Rectangle rect = new Rectangle(0, _panelTitolo.Height,
                        Width, Height - _panelTitolo.Height - _panelBottom.Height);
            Invalidate(rect, true);
        }

        /// <summary>
        /// These property setters only store the value in `Colors`. Unlike `SetColors`, they derive
        /// no gradients and do not repaint.
        /// </summary>
        public Color DefaultBack
        {
            get
            {
                return Colors.DEFAULT_BACK;
            }
            set
            {
                Colors.DEFAULT_BACK = value;
            }
        }

        public Color DefaultFore
        {
            get
            {
                return Colors.DEFAULT_FORE;
            }
            set
            {
                Colors.DEFAULT_FORE = value;
            }
        }

        public Color ReverseBack
        {
            get
            {
                return Colors.REVERSE_BACK;
            }
            set
            {
                Colors.REVERSE_BACK = value;
            }
        }

        public Color ReverseFore
        {
            get
            {
                return Colors.REVERSE_FORE;
            }
            set
            {
                Colors.REVERSE_FORE = value;
            }
        }

        public Color HighlightBack
        {
            get
            {
                return Colors.HIGHLIGHT_BACK;
            }
            set
            {
                Colors.HIGHLIGHT_BACK = value;
            }
        }

        public Color HighlightFore
        {
            get
            {
                return Colors.HIGHLIGHT_FORE;
            }
            set
            {
                Colors.HIGHLIGHT_FORE = value;
            }
        }

        /// <summary>
        /// Returns the live button list, so changes made through it affect the indices used by the
        /// layout.
        /// </summary>
        public ArrayList Items
        {
            get
            {
                return _buttons;
            }
        }

        /// <summary>
        /// Value from the last layout, not recomputed on read.
        /// </summary>
        public int NumVisibleItem
        {
            get
            {
                return _numVisibleItem;
            }
        }

        /// <summary>
        /// The aliases share values with the six base members, so `SetColors` treats, for example,
        /// `SectionIn` and `IconTray` exactly like `DefaultBack`.
        /// </summary>
        public enum ColorTypes
        {
            DefaultBack,
            DefaultFore,
            ReverseBack,
            ReverseFore,
            HighlightBack,
            HighlightFore,
            // nomi usati dai formati XML (001) e dalla finestra principale (002)
            SectionOut = DefaultFore,
            SectionIn = DefaultBack,
            SectionOutHover = ReverseFore,
            SectionInHover = ReverseBack,
            SectionOutPressed = HighlightFore,
            SectionInPressed = HighlightBack,
            ButtonText = DefaultFore,
            IconTray = DefaultBack,
            ButtonFloatingTrayText = ReverseFore,
            ButtonFloatingTray = ReverseBack,
            SelectedTabBackNormal = HighlightFore,
            SelectedTabBack = HighlightBack
        };

        public delegate void CommandHandler();        
    }
}
