using System;
using System.Windows.Forms ;
using System.Drawing ;

namespace VALLAREX.SIO.Client.Libraries.Windows.Forms
{
	/// <summary>
	/// Panel that paints its own border on the parent's surface, PAD pixels outside its bounds, and
	/// stacks note sub-panels one under another.
	/// </summary>
	public class SIOQuadriFixedPanel : Panel
	{
		public const int PAD = 2;

		protected Color _borderColor = Color.FromArgb(165,172,178);

		#region Properties
		// Linea di partenza della panel
    	protected int _startlin;
		public int Startlin
		{
			get { return _startlin; }
			set { _startlin = value; }
		}

		// Colonna di partenza della panel
		protected int _startcol;
		public int Startcol
		{
			get { return _startcol;	}
			set { _startcol = value; }
		}

		// Numero di linee del contenitore
		protected int _numlin;
		public int Numlin
		{
			get { return _numlin; }
			set { _numlin = value; }
		}

		// Numero di colonne del contenitore
		protected int _numcol;
		public int Numcol
		{
			get { return _numcol; }
			set { _numcol = value; }
		}

		protected Color _backColor;
		protected Control _parent;

		protected int _childTop;
		public int ChildTop
		{
			get { return _childTop ; }
			set { _childTop = value; }
		}

		public Color BorderColor
		{
			get { return _borderColor; }
			set { _borderColor = value; }
		}
		#endregion
		public SIOQuadriFixedPanel()
		{
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			DrawBorder();
		}

		/// <summary>
		/// _parent keeps only the first parent ever assigned. When the panel is detached (Parent is
		/// null), the old border area on that parent is filled with the last known back color. The
		/// rectangle is one pixel wider and taller than in DrawBorder so the right and bottom edge
		/// lines get covered too.
		/// </summary>
		protected override void OnParentChanged(EventArgs e)
		{
			if ( _parent == null )
			{
				_parent=this.Parent;
			}
			if ( this.Parent == null)
			{
				Graphics parentGraphics=_parent.CreateGraphics();
				Brush parentBrush=null;
				Rectangle parentRectangle=new Rectangle(this.Left - PAD,this.Top - PAD,this.Width+PAD*2+1,this.Height+PAD*2+1);

				parentBrush = new SolidBrush(_backColor);
				parentGraphics.FillRectangle(parentBrush, parentRectangle);
				parentBrush.Dispose();
			}
			base.OnParentChanged(e);
		}
		protected override void  OnBackColorChanged(EventArgs e)
		{
			base.OnBackColorChanged(e);
			// Cached so OnParentChanged can still erase with this color after the panel has been
			// detached.
			_backColor = this.BackColor;
		}
		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			DrawBorder();
		}
		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded (e);
			RicalcolaPosizioni();
		}

		/// <summary>
		/// Stacks child panels named pn_letfac or pn_xletfac, starting from the Top of the first
		/// such panel. A hidden panel gets the current Top but adds no height. For example, a first
		/// panel at Top 10 with Height 30 places the next visible one at Top 40.
		/// </summary>
		public void RicalcolaPosizioni()
		{
			Control ctrAnn;
			bool primo = true;
			for(int i=0;i<this.Controls.Count;i++)
			{
				ctrAnn = this.Controls[i];
				if (ctrAnn is Panel)
				{
					// sono un panel di una annotazione meglio faccio i ricacoli
					if (ctrAnn.Name.StartsWith("pn_letfac") || ctrAnn.Name.StartsWith("pn_xletfac"))
					{
						// The start point is reset at the first note panel, wherever it stands
						// among the controls.
						if(primo)
						{
							_childTop = ctrAnn.Top;
							primo = false;
						}
						ctrAnn.Top = _childTop;
						if (ctrAnn.Visible)
						{
							_childTop += ctrAnn.Height;
							// A MaximumSize width of 0 means no maximum has been set.
							if (ctrAnn.MaximumSize.Width == 0)
							{
								// se non profilarizzato recupera come dinamico minimum
								ctrAnn.MaximumSize = ctrAnn.MinimumSize;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Draws on the parent's Graphics, so the border lies outside the panel's own client area.
		/// It first fills the PAD band with BackColor, then draws four edges that stop short of the
		/// corners.
		/// </summary>
		public void DrawBorder()
		{
			int PAD=2;
			Pen pen = new Pen(_borderColor);
			Graphics parentGraphics=this.Parent.CreateGraphics();
			Brush parentBrush=null;
			Rectangle parentRectangle=new Rectangle(this.Left - PAD,this.Top - PAD,this.Width+PAD*2,this.Height+PAD*2);

			parentBrush = new SolidBrush(this.BackColor);
			parentGraphics.FillRectangle(parentBrush, parentRectangle);
			parentBrush.Dispose();

			parentGraphics.DrawLine(pen,new Point(this.Left,this.Top - PAD),new Point(this.Right,this.Top - PAD));
			parentGraphics.DrawLine(pen,new Point(this.Left - PAD, this.Top), new Point(this.Left - PAD, this.Bottom));
			parentGraphics.DrawLine(pen,new Point(this.Left,this.Bottom+PAD),new Point(this.Right,this.Bottom+PAD));
			parentGraphics.DrawLine(pen,new Point(this.Right+PAD, this.Top),new Point(this.Right+PAD,this.Bottom));

			// Four diagonals join the edge ends, giving the border cut corners.
			parentGraphics.DrawLine(pen,new Point(this.Left,this.Top-PAD),new Point(this.Left-PAD, this.Top));
			parentGraphics.DrawLine(pen,new Point(this.Left-PAD,this.Bottom),new Point(this.Left,this.Bottom+PAD));
			parentGraphics.DrawLine(pen,new Point(this.Right,this.Bottom+PAD),new Point(this.Right+PAD,this.Bottom));
			parentGraphics.DrawLine(pen,new Point(this.Right,this.Top-PAD),new Point(this.Right+PAD, this.Top));
			pen.Dispose();
			parentGraphics.Dispose();
		}
	}
}
