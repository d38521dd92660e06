/*
 * Shows a title row over up to 14 menu rows and tracks which row is highlighted, by mouse or by
 * stepping from code. The constructor builds every row in advance and stores each child control in
 * a hashtable under its name. SetRow later fills a row by parsing its number and looking those
 * controls up by name. The highlight is the back color of each row's background panel. _currVoce
 * and _precVoce hold the 1-based current and previous row numbers; the mouse handlers, SelNextPos,
 * ModifySelection and CheckSelection all read and update them. Each highlight change made by a
 * mouse enter or SelNextPos restarts the optional timer, and SetRow attaches mouse handlers only
 * when a timer was given.
 */
namespace VALLAREX.SIO.Client.Libraries.Windows.Forms
{
	using System;
	using System.Collections;
	using VALLAREX.SIO.Client.Libraries.Utilities;
	using System.Windows.Forms;
	using System.Drawing;

	public class SIOMenuPanel : Panel
	{
        /// <summary>
        /// Counts the table rows including the title: row 0 holds the title and rows 1 to 14 hold
        /// entries, so loops from 1 to NUM_ROW cover every entry row. The constructor also reuses
        /// the value as a 15 percent factor for the x offset.
        /// </summary>
        public const int NUM_ROW = 15;
        /// <summary>
        /// Takes no arguments, so a handler can learn the chosen row only through CurrVoce.
        /// </summary>
        public delegate void CommandHandler();

		/// <summary>
		/// Holds the SIOMenuRow entries of the displayed menu. Entry i-1 describes row i for
		/// SelNextPos, SelEnabled and HasSubmenu, and its Count bounds the stepping in SelNextPos.
		/// </summary>
		protected ArrayList _current; 
		/// <summary>
		/// These are the lists GetSubMenu returns for rows 1 to 14; the constructor creates them
		/// empty.
		/// </summary>
		protected ArrayList _sub01;		
		protected ArrayList _sub02;
		protected ArrayList _sub03;
		protected ArrayList _sub04;
		protected ArrayList _sub05;
		protected ArrayList _sub06;
		protected ArrayList _sub07;
		protected ArrayList _sub08;
		protected ArrayList _sub09;
		protected ArrayList _sub10;
		protected ArrayList _sub11;
		protected ArrayList _sub12;
		protected ArrayList _sub13;
		protected ArrayList _sub14;

        /// <summary>
        /// Scratch references used while building and filling rows. After the constructor or SetRow
        /// they point at the last row touched; later lookups go through _ht by name.
        /// </summary>
        protected Panel _backGround;
        /// <summary>
        /// Optional. When it is null, SetRow attaches no mouse handlers and
        /// BackGround_BackColorChanged does nothing.
        /// </summary>
        protected Timer _timer;
        protected TextBox _textbox;
        /// <summary>
        /// Previous highlighted row number, 0 until the first highlight. SelNextPos falls back to
        /// it when _currVoce is not positive.
        /// </summary>
        protected int _precVoce = 0;
        /// <summary>
        /// Row panel whose highlight the next mouse enter clears. It is set on leave, by SelNextPos
        /// and by ModifySelection.
        /// </summary>
        protected Control _precRow;
        public const double PERC_ROW_HEIGHT = 6.7;


        protected TableLayoutPanel _tlpRow;
        protected int _rowHeight;
        /// <summary>
        /// Computed once in the constructor from the width at that moment, so it does not follow
        /// later resizes.
        /// </summary>
        protected int _xOffset;

		protected MyLabel _lbTitle;
		protected Label _lb_numScelta;
		protected Label _lb_voce;
		protected PictureBox _pb;

		protected string _titolo = String.Empty;

        /// <summary>
        /// Whether the pointer is over the panel. It is set on enter and recomputed from the
        /// pointer position on leave.
        /// </summary>
        protected bool _mouseOver = false;
        /// <summary>
        /// Last recorded cursor screen position. The enter logic acts only after the cursor has
        /// moved away from it, so a pointer sitting still over a row does not take the highlight.
        /// </summary>
        protected int _mouseX;
        protected int _mouseY;
		
		protected TableLayoutPanel _tlp = new TableLayoutPanel();

		public ArrayList Current
		{
			get { return _current;}
			set {_current = value; }
		}

		public ArrayList Sub01
		{
			get { return _sub01;}
			set {_sub01 = value; }
		}

		public ArrayList Sub02
		{
			get { return _sub02;}
			set {_sub02 = value; }
		}

		public ArrayList Sub03
		{
			get { return _sub03;}
			set {_sub03 = value; }
		}

		public ArrayList Sub04
		{
			get { return _sub04;}
			set {_sub04 = value; }
		}

		public ArrayList Sub05
		{
			get { return _sub05;}
			set {_sub05 = value; }
		}

		public ArrayList Sub06
		{
			get { return _sub06;}
			set {_sub06 = value; }
		}

		public ArrayList Sub07
		{
			get { return _sub07;}
			set {_sub07 = value; }
		}

		public ArrayList Sub08
		{
			get { return _sub08;}
			set {_sub08 = value; }
		}

		public ArrayList Sub09
		{
			get { return _sub09;}
			set {_sub09 = value; }
		}
		public ArrayList Sub10
		{
			get { return _sub10;}
			set {_sub10 = value; }
		}

		public ArrayList Sub11
		{
			get { return _sub11;}
			set {_sub11 = value; }
		}

		public ArrayList Sub12
		{
			get { return _sub12;}
			set {_sub12 = value; }
		}

		public ArrayList Sub13
		{
			get { return _sub13;}
			set {_sub13 = value; }
		}

		public ArrayList Sub14
		{
			get { return _sub14;}
			set {_sub14 = value; }
		}

        /// <summary>
        /// 1-based number of the highlighted row, starting at 1. Setting it here does not move the
        /// visible highlight, unlike ModifySelection.
        /// </summary>
        public int CurrVoce
		{
			get { return _currVoce;}
			set { _currVoce = value; }
		}

        public int PrecVoce
        {
            get { return _precVoce;}
            set { _precVoce = value; }
        }

        /// <summary>
        /// Only the first non-null assignment takes effect; later sets, including null, are
        /// ignored. RowClick writes the clicked row number into this box.
        /// </summary>
        public TextBox TextBox
        {
            get { return _textbox; }
            set
            {
                if (_textbox == null)
                {
                    _textbox = value;
                }
            }
        }

        public int RowHeight
        {
            get { return _rowHeight;}
            set { _rowHeight = value; }
        }

        public int XOffset
        {
            get { return _xOffset; }
        }

        public bool MouseOver
        {
            get { return _mouseOver; }
        }

        public string Titolo
        {
            get
            {
                return _titolo;
            }
        }

		protected int _currVoce = 1;
		/// <summary>
		/// Maps names to controls: "lb_title", plus "pn_row_i", "lb_numScelta_i", "lb_descr_i" and
		/// "pb_i" for each row i from 1 to 14. A lookup with any other name returns null.
		/// </summary>
		protected Hashtable _ht = new Hashtable();

        public event CommandHandler SelectionClick;
        public event CommandHandler SelectionRightClick;

        /// <summary>
        /// Raised by RowClick for a left click, after the text box has received CurrVoce.
        /// </summary>
        protected virtual void OnSelectionClick()
        {
            if (SelectionClick != null)
            {
                SelectionClick();
            }
        }

        protected virtual void OnSelectionRightClick()
        {
            if (SelectionRightClick != null)
            {
                SelectionRightClick();
            }
        }

        /// <summary>
        /// Without a timer the rows are display only, because SetRow wires no mouse handlers.
        /// </summary>
        public SIOMenuPanel() : this(null)
		{
		}

        public SIOMenuPanel(Timer pTimer)
		{
            // Records the cursor position so that a pointer already over the new panel does not
            // highlight a row until it moves.
            this._mouseX = System.Windows.Forms.Cursor.Position.X;
            this._mouseY = System.Windows.Forms.Cursor.Position.Y;
            this._timer = pTimer;
            this._current = new ArrayList();
			this._sub01 = new ArrayList();		
			this._sub02 = new ArrayList();
			this._sub03 = new ArrayList();
			this._sub04 = new ArrayList();
			this._sub05 = new ArrayList();
			this._sub06 = new ArrayList();
			this._sub07 = new ArrayList();
			this._sub08 = new ArrayList();
			this._sub09 = new ArrayList();
			this._sub10 = new ArrayList();
			this._sub11 = new ArrayList();
			this._sub12 = new ArrayList();
			this._sub13 = new ArrayList();
			this._sub14 = new ArrayList();

            this._tlp.Margin = new Padding(0);
            this._tlp.ColumnCount = 1;
            this._tlp.RowCount = SIOMenuPanel.NUM_ROW;
            this._tlp.Dock = System.Windows.Forms.DockStyle.Fill;

            this.Controls.Add(this._tlp);
            this.EnabledChanged += new EventHandler(SIOMenuPanel_EnabledChanged);

            // Percent row styles act as weights, so fifteen equal 6 percent rows each get a
            // fifteenth of the height.
            for (int i = 0; i < NUM_ROW; i++)
            {
                this._tlp.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
                this._tlp.RowStyles.Add(new RowStyle(SizeType.Percent, 6f));
            }

            this._lbTitle = new MyLabel();
            this._lbTitle.AutoSize = false;
            this._lbTitle.Dock = System.Windows.Forms.DockStyle.Fill;
            this._lbTitle.Text = string.Empty;
            this._lbTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this._lbTitle.Margin = new Padding(0);            
            this._lbTitle.Name = "lb_title";
            this._tlp.Controls.Add(this._lbTitle);
            this._ht.Add(this._lbTitle.Name, this._lbTitle);

            // Builds rows 1 to 14. Each is a panel holding a three-column table: number (15%),
            // description (75%) and submenu icon (10%). That panel carries the highlight and is
            // the grandparent of all three controls, which the mouse handlers rely on through
            // Parent.Parent.
            for (int i = 1; i < NUM_ROW; i++)
            {                
                this._backGround = new Panel();
                this._backGround.Name = "pn_row_" + i;
                this._backGround.Dock = DockStyle.Fill;
                this._backGround.Margin = new Padding(0); 
                this._ht.Add(this._backGround.Name, this._backGround);

                this._tlpRow = new TableLayoutPanel();
                this._tlpRow.Dock = DockStyle.Fill;
                this._tlpRow.ColumnCount = 3;
                this._tlpRow.RowCount = 1;
                this._tlpRow.Margin = new Padding(0);
                this._tlpRow.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 15f));
                this._tlpRow.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 75f));
                this._tlpRow.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 10f));
                this._tlpRow.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));

                // The percent reuses NUM_ROW (15), or 20 for a locked window. For a width of 200
                // this gives 200*15/100+8 = 38, or 48 when locked. Every pass computes the same
                // value.
                int perc = SIOMenuPanel.NUM_ROW;
                if (SIOParameter.LockedWindow)
                {
                    perc = 20;
                }
                this._xOffset = (this.Width * perc / 100) + 8;
                this._backGround.Controls.Add(this._tlpRow);
                this._tlp.Controls.Add(this._backGround);

                this._lb_numScelta = new Label();
                this._lb_numScelta.Name = "lb_numScelta_" + i;
                this._lb_numScelta.AutoSize = false;
                this._lb_numScelta.Dock = DockStyle.Fill;
                this._lb_numScelta.Margin = new Padding(0);
                this._lb_numScelta.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
                this._lb_numScelta.ForeColor = SIOParameter.SIOLabelHighlightForeColor;
                this._tlpRow.Controls.Add(this._lb_numScelta, 0, 0);
                this._ht.Add(this._lb_numScelta.Name, this._lb_numScelta);

                this._lb_voce = new Label();
                this._lb_voce.AutoSize = false;
                this._lb_voce.Dock = DockStyle.Fill;
                this._lb_voce.Margin = new Padding(0);
                this._lb_voce.Name = "lb_descr_" + i;
				this._lb_voce.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                this._lb_voce.ForeColor = SIOParameter.SIOLabelHighlightForeColor; 
                // Every description label paints through lb_Paint. Empty text, including a row
                // SetRow never filled, therefore draws the separator line.
                this._lb_voce.Paint += new PaintEventHandler(lb_Paint);
                this._tlpRow.Controls.Add(this._lb_voce, 1, 0);
                this._ht.Add(this._lb_voce.Name, this._lb_voce);

                this._pb = new PictureBox();
                this._pb.Dock = DockStyle.Fill;
                this._pb.Name = "pb_" + i;                
                this._pb.SizeMode = PictureBoxSizeMode.CenterImage;
                this._pb.Margin = new Padding(0);
                this._tlpRow.Controls.Add(this._pb, 2, 0);
                this._ht.Add(this._pb.Name, this._pb);                   
            }

		}

        /// <summary>
        /// On re-enable, stores the cursor position so a pointer left still over a row is not taken
        /// for a fresh enter.
        /// </summary>
        void SIOMenuPanel_EnabledChanged(object sender, EventArgs e)
        {
            SIOMenuPanel p = (SIOMenuPanel)sender;
            if (p.Enabled)
            {
                this._mouseX = System.Windows.Forms.Cursor.Position.X;
                this._mouseY = System.Windows.Forms.Cursor.Position.Y;
            }
        }

        /// <summary>
        /// Restarts the timer so its interval counts from the latest highlight change. Stopping
        /// first matters because Start on a running timer would not reset its countdown.
        /// </summary>
        private void BackGround_BackColorChanged(object sender, EventArgs e)
        {
            if (this._timer != null)
            {
                if (this._timer.Enabled)
                {
                    this._timer.Stop();
                }
                this._timer.Start();
            }
        }

        /// <summary>
        /// Keeps the text before the first space as the title code, or "0" when there is no space
        /// or it is the first character. For example "12 Main" gives "12", while "Main" and " Main"
        /// give "0".
        /// </summary>
        public void SetTitle(string pTitle)
        {
            this._lbTitle.Text = pTitle;
            if (pTitle.IndexOf(" ") > 0)
            {
                this._titolo = pTitle.Substring(0, pTitle.IndexOf(" "));
            }
            else
            {
                this._titolo = "0";
            }
        }

        /// <summary>
        /// Fills one row from an SIOMenuRow: Tipo "-" marks a disabled separator and "M" a row with
        /// a submenu icon. An empty NumScelta fills the title instead. Calling it again for the
        /// same row rewrites its text and state without stacking handlers.
        /// </summary>
        public void SetRow(SIOMenuRow pRow)
        {
            string num = pRow.NumScelta;
            string descr = pRow.Descr;
            string tipo = pRow.Tipo;

            if (num.Equals(string.Empty))
            {
                SetTitle(descr);
            }
            else
            {
                // NumScelta must be the row number, one character, then a dash. "7 - Print" has
                // its dash at index 2, so the number is "7". The number must be 1 to 14 with no
                // leading zero: "07" names no control, the lookup returns null, and the next line
                // throws. A missing dash makes Substring throw.
                num = num.Substring(0, num.IndexOf("-") - 1);

                string lbname = "lb_numScelta_" + num;
                _lb_numScelta = (Label)_ht[lbname];
                this._lb_numScelta.Text = pRow.NumScelta;
                // Without a timer the number label keeps its enabled state for separators. The
                // description label below is disabled either way.
                if (tipo.Equals("-"))
                {
                    if (this._timer != null)
                    {
                        this._lb_numScelta.Enabled = false;
                    }
                }                
                else
                {
                    if (this._timer != null)
                    {
                        this._lb_numScelta.Enabled = true;
                        // Handlers from an earlier SetRow on the same row are removed first, so
                        // each is attached once and one click raises one event.
                        this._lb_numScelta.MouseEnter -= new EventHandler(backGround_MouseEnter);
                        this._lb_numScelta.MouseLeave -= new EventHandler(backGround_MouseLeave);
                        this._lb_numScelta.MouseMove -= new MouseEventHandler(backGround_MouseMove);
                        this._lb_numScelta.Click -= new EventHandler(RowClick);
                        this._lb_numScelta.MouseEnter += new EventHandler(backGround_MouseEnter);
                        this._lb_numScelta.MouseLeave += new EventHandler(backGround_MouseLeave);
                        this._lb_numScelta.MouseMove += new MouseEventHandler(backGround_MouseMove);
                        this._lb_numScelta.Click += new EventHandler(RowClick);
                    }
                }

                if (tipo.Equals("M"))
                {
                    if (this._timer != null)
                    {
                        this._lb_numScelta.MouseEnter -= new EventHandler(EnableSubMenu);
                        this._lb_numScelta.MouseEnter += new EventHandler(EnableSubMenu);
                    }
                }
                // A row refilled while highlighted loses its highlight; the grandparent is the row
                // panel.
                if (this._lb_numScelta.Parent.Parent.BackColor != Color.Transparent)
                {
                    this._lb_numScelta.Parent.Parent.BackColor = Color.Transparent;
                }

                string lbDescrName = "lb_descr_" + num;
                _lb_voce = (Label)_ht[lbDescrName];
                // A description starting with "---" is shown as empty text, which lb_Paint then
                // draws as a separator line.
                if (descr.Trim().StartsWith("---"))
                {
                    this._lb_voce.Text = string.Empty;
                }
                else
                {
                    this._lb_voce.Text = descr;
                }

                if (tipo.Equals("-"))
                {
                    this._lb_voce.Enabled = false;
                }
                else
                {
                    this._lb_voce.Enabled = true;
                    if (this._timer != null)
                    {
                        // Detaches and reattaches, like the number label, so refilling the row
                        // keeps one handler per event.
                        this._lb_voce.MouseEnter -= new EventHandler(backGround_MouseEnter);
                        this._lb_voce.MouseLeave -= new EventHandler(backGround_MouseLeave);
                        this._lb_voce.MouseMove -= new MouseEventHandler(backGround_MouseMove);
                        this._lb_voce.Click -= new EventHandler(RowClick);
                        this._lb_voce.MouseEnter += new EventHandler(backGround_MouseEnter);
                        this._lb_voce.MouseLeave += new EventHandler(backGround_MouseLeave);
                        this._lb_voce.MouseMove += new MouseEventHandler(backGround_MouseMove);
                        this._lb_voce.Click += new EventHandler(RowClick);
                    }
                }

                if (tipo.Equals("M"))
                {
                    if (this._timer != null)
                    {
                        this._lb_voce.MouseEnter -= new EventHandler(EnableSubMenu);
                        this._lb_voce.MouseEnter += new EventHandler(EnableSubMenu);
                    }
                }

                string pbName = "pb_" + num;
                _pb = (PictureBox)_ht[pbName];
                if (tipo.Equals("-"))
                {
                    if (this._timer != null)
                    {
                        this._pb.Enabled = false;
                    }
                }
                else
                {
                    if (this._timer != null)
                    {
                        this._pb.Enabled = true;
                        this._pb.MouseEnter -= new EventHandler(backGround_MouseEnter);
                        this._pb.MouseLeave -= new EventHandler(backGround_MouseLeave);
                        this._pb.MouseMove -= new MouseEventHandler(backGround_MouseMove);
                        this._pb.Click -= new EventHandler(RowClick);
                        this._pb.MouseEnter += new EventHandler(backGround_MouseEnter);
                        this._pb.MouseLeave += new EventHandler(backGround_MouseLeave);
                        this._pb.MouseMove += new MouseEventHandler(backGround_MouseMove);
                        this._pb.Click += new EventHandler(RowClick);
                    }
                }

                if (tipo.Equals("M"))
                {
                    if (this._timer != null)
                    {
                        this._pb.MouseEnter -= new EventHandler(EnableSubMenu);
                        this._pb.MouseEnter += new EventHandler(EnableSubMenu);
                    }
                }

                // The icon is loaded from SIOParameter.PathImg each time an "M" row is set. Other
                // rows clear any icon left by an earlier fill.
                string path = SIOParameter.PathImg;
                string img = "submenu.ico";
                img = path + "\\" + img;

                if (tipo.Equals("M"))
                {
                    this._pb.Image = System.Drawing.Image.FromFile(img);
                }
                else
                {
                    this._pb.Image = null;
                }
            }
        }

        /// <summary>
        /// MouseEnter fires only once when the pointer comes in. This handler lets a row the
        /// pointer is already inside take the highlight again, for example after code moved it
        /// elsewhere. It runs only when the sender reports a transparent back color and the cursor
        /// has actually moved; otherwise it just records the position.
        /// </summary>
        private void backGround_MouseMove(object sender, MouseEventArgs e)
        {
            if (((Control)sender).BackColor == Color.Transparent)
            {
                if (System.Windows.Forms.Cursor.Position.X != this._mouseX ||
                    System.Windows.Forms.Cursor.Position.Y != this._mouseY)
                {
                    backGround_MouseEnter(sender, e);
                    // Processes pending window messages, such as the repaint after the highlight
                    // change, before the new position is stored.
                    System.Windows.Forms.Application.DoEvents();
                    this._mouseX = System.Windows.Forms.Cursor.Position.X;
                    this._mouseY = System.Windows.Forms.Cursor.Position.Y;
                }
            }
            else
            {
                this._mouseX = System.Windows.Forms.Cursor.Position.X;
                this._mouseY = System.Windows.Forms.Cursor.Position.Y;
            }
        }

        /// <summary>
        /// Makes sure the clicked row is highlighted and current, then reports it through the text
        /// box and the click events.
        /// </summary>
        private void RowClick(object sender, EventArgs e)
        {
            if (((Control)sender).BackColor == Color.Transparent)
            {
                // Shifts the stored X by one so it differs from the cursor and the enter logic's
                // movement check passes. For example, a stored X of 300 becomes 299; a stored X of
                // 0 becomes 1 instead of -1.
                if (this._mouseX - 1 >= 0)
                {
                    this._mouseX--;    
                }
                else
                {
                    this._mouseX++;    
                }
                backGround_MouseEnter(sender, e);
            }
            if (this._textbox != null)
            {
                this._textbox.Text = this._currVoce.ToString();
                this._textbox.SelectAll();                
            }
            // The Click arguments are cast to MouseEventArgs. Buttons other than left and right
            // raise nothing.
            if (((MouseEventArgs)e).Button == MouseButtons.Left)
            {
                OnSelectionClick();
            }
            else if (((MouseEventArgs)e).Button == MouseButtons.Right)
            {
                OnSelectionRightClick();
            }        
        }

        /// <summary>
        /// Highlights the row under the pointer once the cursor has moved. It clears the previously
        /// left row, makes this row current and restarts the timer.
        /// </summary>
        private void backGround_MouseEnter(object sender, EventArgs e)
        {
            ((Control)sender).Cursor = Cursors.Hand;
            if (System.Windows.Forms.Cursor.Position.X != this._mouseX ||
                System.Windows.Forms.Cursor.Position.Y != this._mouseY)
            {
                if (!sender.Equals(this._precRow))
                {
                    this._mouseOver = true;
                    if (this._precRow != null)
                    {
                        this._precRow.BackColor = Color.Transparent;
                        this._precRow = null;
                    }
                    // Reads the row number from the suffix of the row panel's name: "pn_row_12"
                    // has its last underscore at index 6, so the suffix "12" parses to 12.
                    string cv = ((Control)sender).Parent.Parent.Name;
                    int pos = cv.LastIndexOf("_") + 1;
                    cv = cv.Substring(pos, cv.Length - pos);
                    int rr = int.Parse(cv);
                    this._currVoce = rr;
                    // Seeds the previous row on the first highlight so it does not stay at 0.
                    if (this._precVoce == 0)
                    {
                        this._precVoce = this._currVoce;
                    }
                    ((Control)sender).Parent.Parent.BackColor = SIOParameter.SIOLabelReverseBackColor;
                    // After restarting the timer, CheckSelection clears any other row still
                    // highlighted, such as one set by SelNextPos.
                    BackGround_BackColorChanged(((Control)sender).Parent.Parent, new EventArgs());
                    CheckSelection(this._currVoce);
                }                
            }
        }

        /// <summary>
        /// Records the row being left as the previous one. It stays highlighted until the next
        /// enter clears it through _precRow.
        /// </summary>
        private void backGround_MouseLeave(object sender, EventArgs e)
        {
            ((Control)sender).Cursor = Cursors.Default;
            this._precVoce = this._currVoce;
            this._precRow = ((Control)sender).Parent.Parent;

            int X = MousePosition.X;
            int Y = MousePosition.Y;
            Point p = new Point(X,Y);
            // Builds a rectangle of the panel's size at the screen point PointToScreen gives for
            // the panel's Left and Top. _mouseOver then reflects whether the pointer lies inside
            // it.
            Point parentPoint = this.PointToScreen(new Point(this.Left, this.Top));
            Size s = new Size(this.Width, this.Height);
            Rectangle rect = new Rectangle(parentPoint, s);
            bool inside = rect.Contains(p);
            
            if (inside)
            {
                this._mouseOver = true;
            }
            else
            {
                this._mouseOver = false;
            }
        }

        //***************************************************************************************************
        private void lb_Paint(object sender, PaintEventArgs e)
        {
            // For a separator or empty label, draws a black horizontal line at half the label's
            // height, from 80 pixels left of its left edge to its right edge.
            int left = 0; int centerY = 0; int right = 0;
            Label lb = (Label)sender;
            if (lb != null)
            {
                if (lb.Text.StartsWith("---") || lb.Text.Equals(string.Empty))
                {
                    left = lb.Left - 80;
                    centerY = lb.Top + lb.Height / 2;
                    right = lb.Right;
                    Graphics g = e.Graphics;
                    g.DrawLine(Pens.Black, new Point(left, centerY), new Point(right, centerY));
                }
            }
        }

        private void EnableSubMenu(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Pads numbers below 10 to two digits and maps "00" to _current and "01" to "14" to the
        /// submenu lists. For example 7 gives "07" and _sub07; 15 or a negative number matches no
        /// case and returns null.
        /// </summary>
        public ArrayList GetSubMenu(int pRow)
        {
            ArrayList res = null;
            string r = pRow.ToString();
            if (pRow < 10)
            {
                r = "0" + pRow;
            }
            switch (r)
            {
                case "00":
                    res = this._current;
                    break;
                case "01":
                    res = this._sub01;
                    break;
                case "02":
                    res = this._sub02;
                    break;
                case "03":
                    res = this._sub03;
                    break;
                case "04":
                    res = this._sub04;
                    break;
                case "05":
                    res = this._sub05;
                    break;
                case "06":
                    res = this._sub06;
                    break;
                case "07":
                    res = this._sub07;
                    break;
                case "08":
                    res = this._sub08;
                    break;
                case "09":
                    res = this._sub09;
                    break;
                case "10":
                    res = this._sub10;
                    break;
                case "11":
                    res = this._sub11;
                    break;
                case "12":
                    res = this._sub12;
                    break;
                case "13":
                    res = this._sub13;
                    break;
                case "14":
                    res = this._sub14;
                    break;
            }
            return res;
        }

        /// <summary>
        /// NEXT is an alias of Down, so it steps downward.
        /// </summary>
        public enum Direction
        {
            Up,
            Down,
            NEXT = Down
        }

        /// <summary>
        /// Steps away from the current row, unlike the first-time variant, which may keep it.
        /// </summary>
        public void SelNextPos(Direction pDirection)
        {
            SelNextPos(pDirection, false);
        }

        /// <summary>
        /// Moves the highlight to the next non-separator entry, wrapping between 1 and the last
        /// entry. With pFirstTime set, Down keeps the current entry unless it is a separator.
        /// </summary>
        public void SelNextPos(Direction pDirection, bool pFirstTime)
        {
            // Starts from the current row, else the previous one, else row 1.
            int next = 1;
            bool trovato = false;
            if (this._currVoce > 0)
            {
                next = this._currVoce;
            }
            else if (this._precVoce > 0)
            {
                next = this._precVoce;
            }
            int startPos = next;

            SIOMenuRow sv = null;
            while(true)
	        {
                if (pDirection.Equals(Direction.Down))
                {
                    // Each ordinary Down pass moves one row and marks the move. Landing back on
                    // the start row then ends the scan there instead of skipping it.
                    if (!pFirstTime)
                    {
                        ++next;
                        trovato = true;
                    }

                    // With 5 entries, Down from row 5 reaches 6, which is past the list while the
                    // start lies in it, so it wraps to 1. If the start was row 1, the scan came
                    // full circle and stops there.
                    if(next >= SIOMenuPanel.NUM_ROW ||
                        (next > this._current.Count && startPos <= this._current.Count))
                    {
                        next = 1;
                        trovato = true;
                        if (startPos == next)
                        {
                            break;			
                        }
                    }                    
                }
                else if (pDirection.Equals(Direction.Up))
                {
                    trovato = true;
                    --next;
                    if (next <= 0)
                    {
                        // Up wraps to the last entry when the start lies in the list, else to 14,
                        // where the range check below then stops.
                        next = 14;
                        if (startPos <= this._current.Count)
                        {
                            next = this._current.Count;
                        }
                    }
                }
			

                // A row past the end of the list stops the scan; after the wraps above this happens
                // only when the start itself lies past the list.
                if(next > 0 && (next - 1) < this._current.Count)
		        {
                    try
                    {
                        sv = (SIOMenuRow)this._current[next - 1];
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("scan " + next + " count " + _current.Count, ex);
                    }
                    // A separator is skipped unless it is the start row reached again by moving.
                    // For example, with 5 entries and row 3 a separator, Down from 2 visits 3,
                    // skips it and stops on 4.
                    if (sv.Tipo.Equals("-") && //Separator
                        (!(next == startPos && trovato == true)))
			        {
                        if (pDirection.Equals(Direction.Down))
                        {
                            // The first-time pass does not increment at the top of the loop, so it
                            // steps here past a leading separator.
                            if (pFirstTime)
                            {
                                next++;
                            }
                        }
			        }
					else
					{
                        break;
					}
				}
				else
				{
                    break;
				}
            }

	        Panel p = null;

            // Clears the old highlight, found from the current row or else the previous one.
            if (this._currVoce > 0)
            {
                p = (Panel)this._ht["pn_row_" + this._currVoce];
            }
            else if (this._precVoce > 0)
            {
                p = (Panel)this._ht["pn_row_" + this._precVoce];
            }
            if (p != null)
            {
                p.BackColor = Color.Transparent;
            }
            p = (Panel)this._ht["pn_row_" + next];
            p.BackColor = SIOParameter.SIOLabelReverseBackColor;
            // A first call requires a timer. It is stopped and set to 1 ms, so the restart below
            // makes it tick almost at once.
            if (pFirstTime)
            {
                this._timer.Stop();
                this._timer.Interval = 1;
            }
            BackGround_BackColorChanged(p, new EventArgs());
            // Current, previous and _precRow all point at the new row, so the next mouse enter
            // clears this highlight.
            this._currVoce = next;
            this._precVoce = next;
            this._precRow = p;
        }

        /// <summary>
        /// Controlla se il menu è utilizzabile
        /// </summary>
        /// <param name="pSel">Riga</param>
        /// <returns>Vero: Il menù è abilitato Falso: Non è gestito</returns>
        public bool SelEnabled(int pSel)
        {
            bool res = false;

            // pSel is 1-based and must lie in 1 to _current.Count, or the ArrayList index throws.
            // Only separators report false.
            SIOMenuRow sv = (SIOMenuRow)this._current[pSel - 1];
            if (!sv.Tipo.Equals("-"))
            {
                return true;
            }

            return res;
        }

        /// <summary>
        /// Controlla se voce di menu possiede sottomenu
        /// </summary>
        /// <param name="pSel"></param>
        /// <returns></returns>
        public bool HasSubmenu(int pSel)
        {
            bool res = false;

            // Only Tipo "M" counts; pSel follows the same 1-based range rule as SelEnabled.
            SIOMenuRow sv = (SIOMenuRow)this._current[pSel - 1];
            if (sv.Tipo.Equals("M"))
            {
                return true;
            }

            return res;
        }

        /// <summary>
        /// Switching on highlights the row and makes it current and previous. Switching off only
        /// clears its color and leaves CurrVoce unchanged. pSel outside 1 to 14 finds no panel and
        /// throws.
        /// </summary>
        public void ModifySelection(int pSel, bool pOn)
        {
            Panel p = (Panel)this._ht["pn_row_" + pSel];
            if (pOn)
            {
                p.BackColor = SIOParameter.SIOLabelReverseBackColor;
                this._currVoce = pSel;
                this._precVoce = pSel;
                this._precRow = p;
            }
            else
            {
                p.BackColor = Color.Transparent;
            }
        }

        /// <summary>
        /// Clears the highlight of every row except pSel without highlighting pSel itself. A pSel
        /// outside 1 to 14, such as 0, clears all rows.
        /// </summary>
        public void CheckSelection(int pSel)
        {
            Panel p = null;
            for (int i = 1; i < NUM_ROW; i++)
            {
                p = (Panel)this._ht["pn_row_" + i];
                if (i != pSel)
                {
                    if (p.BackColor != Color.Transparent)
                    {
                        p.BackColor = Color.Transparent;
                    }
                }
            }
        }

	}
}
