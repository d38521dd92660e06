/*
 * A FlowLayoutPanel that draws its own frame onto its parent's surface, outside its client area.
 * After each paint, and on gaining focus, it fills a band PAD pixels wide around its bounds with
 * its back color. It then draws a border with cut corners over that band. A scroll sets a flag so
 * that the next paint skips the frame, and every paint clears the flag. When the panel is removed
 * from its parent, it erases the frame using the remembered parent and back color.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace VALLAREX.SIO.Client.Libraries.Windows.Forms
{
    public class SIOQuadriPanel : FlowLayoutPanel
    {
        /// <summary>
        /// Gap in pixels between the panel's edges and the frame lines drawn on the parent.
        /// </summary>
        public const int PAD = 2;
        protected Color _borderColor = Color.FromArgb(165, 172, 178);

        protected int _startlin;
        protected int _startcol;
        protected int _numlin;
        protected int _numcol;
        /// <summary>
        /// Copy of BackColor taken in OnBackColorChanged, so the frame can still be erased once
        /// Parent is already null.
        /// </summary>
        protected Color _backColor;
        protected Control _parent;
        /// <summary>
        /// Set by OnScroll and cleared by the next OnPaint, so that the next paint skips
        /// DrawBorder.
        /// </summary>
        protected bool _scroll;


        public SIOQuadriPanel()
        {
            SetStyle(System.Windows.Forms.ControlStyles.DoubleBuffer, true);
            SetStyle(System.Windows.Forms.ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(System.Windows.Forms.ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(System.Windows.Forms.ControlStyles.UserPaint, true);
            SetStyle(System.Windows.Forms.ControlStyles.SupportsTransparentBackColor, true);
            _scroll = false;
        }

        public int Startlin
        {
            get { return _startlin; }
            set { _startlin = value; }
        }
        public int Startcol
        {
            get { return _startcol; }
            set { _startcol = value; }
        }
        public int Numlin
        {
            get { return _numlin; }
            set { _numlin = value; }
        }
        public int Numcol
        {
            get { return _numcol; }
            set { _numcol = value; }
        }

        public Color BorderColor
        {
            get { return _borderColor; }
            set { _borderColor = value; }
        }
        
        #region <Scroll handling>        
        protected override void OnScroll(ScrollEventArgs se)
        {
            // The flag must be set before Invalidate so that the paint this triggers skips
            // redrawing the frame.
            _scroll = true;
            base.OnScroll(se);            
            Invalidate();
        }
        #endregion
        #region <Paint handling>        
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!_scroll)
                DrawBorder();
            _scroll = false;
        }
        protected override void OnParentChanged(EventArgs e)
        {

            // Only the first parent is stored; later parents never replace it.
            if (_parent == null)
                _parent = this.Parent;

            if (this.Parent == null)
            {
                Graphics g1 = _parent.CreateGraphics();
                Brush b1 = null;
                // One pixel wider and taller than DrawBorder's fill, so the right and bottom lines
                // are also covered. With Left=10, Width=100 and PAD=2, DrawBorder fills x 8 to 111
                // but draws the right line at x=112; this width of 105 reaches 112.
                Rectangle rect = new Rectangle(Left - PAD, Top - PAD, Width + 2 * PAD + 1, Height + 2 * PAD + 1);
                b1 = new SolidBrush(_backColor);
                g1.FillRectangle(b1, rect);
                b1.Dispose();
            }
            base.OnParentChanged(e);
        }

        #endregion
        #region <GotFocus,BackColorChanged,VisibleChanged event handling>

        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            _backColor = this.BackColor;
        }
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            DrawBorder();
        }
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
        }
        #endregion
        #region <Various drawing functions>
        public void DrawBorder()
        {
            if (this.Parent == null)
                return;

            int pad = PAD;
            Pen p1 = new Pen(_borderColor);
            Graphics g1 = this.Parent.CreateGraphics();
            Brush b1 = null;
            // Filling the band first clears any earlier frame before the lines are redrawn.
            Rectangle rect = new Rectangle(this.Left - pad, this.Top - pad, this.Width + 2 * pad, this.Height + 2 * pad);
            b1 = new SolidBrush(this.BackColor);
            g1.FillRectangle(b1, rect);
            b1.Dispose();

            // The four straight edges sit PAD pixels outside the panel and span only its own width
            // or height, leaving the corners open.
            g1.DrawLine(p1, new Point(Left, Top - pad), new Point(Right, Top - pad));
            g1.DrawLine(p1, new Point(Left - pad, Top), new Point(Left - pad, Bottom));
            g1.DrawLine(p1, new Point(Left, Bottom + pad), new Point(Right, Bottom + pad));
            g1.DrawLine(p1, new Point(Right + pad, Top), new Point(Right + pad, Bottom));

            // Four short diagonals join the straight edges, which gives the frame its cut corners.
            g1.DrawLine(p1, new Point(Left, Top - pad), new Point(Left - pad, Top));
            g1.DrawLine(p1, new Point(Left - pad, Bottom), new Point(Left, Bottom + pad));
            g1.DrawLine(p1, new Point(Right, Bottom + pad), new Point(Right + pad, Bottom));
            g1.DrawLine(p1, new Point(Right, Top - pad), new Point(Right + pad, Top));
            p1.Dispose();
            g1.Dispose();
          
        }
        #endregion
    }
}
