/*
 * Shows a callout: a borderless layered form with per-pixel alpha, drawn as a rounded body with an
 * optional triangular tail, a drop shadow, text and a close button. Setters that change the shape,
 * text or button store the value, then call ResizeBaloon and then DrawBaloon. ResizeBaloon
 * rebuilds the outline path and the text and button rectangles. DrawBaloon renders everything into
 * a 32-bit bitmap and passes it to SetBitmap, which calls UpdateLayeredWindow. DrawBaloon reuses
 * the last path, so ResizeBaloon must run first. Mouse handlers track the button state, hide the
 * form when the button is released over it, and drag the form otherwise.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using VALLAREX.Utils.Windows.Common;
using VALLAREX.Utils.Windows.Win32;

namespace VALLAREX.Utils.Windows.Forms
{
	/// <summary>
	/// Ballon-shaped layered control.
	/// </summary>
	public class Baloon : System.Windows.Forms.Form
	{
		#region Constants

		/// <summary>
		/// Default tail height from tip to body, and default distance of the tail's vertical edge
		/// from the body's side, in pixels.
		/// </summary>
		private const int DEF_QUOTE = 25;
		private const int DEF_OFFSET = 25;
		/// <summary>
		/// Corner radius; each arc is drawn in a square of 2*ARCSIZE.
		/// </summary>
		private const int ARCSIZE = 10;

		#endregion

		#region Enumerations

		/// <summary> Tail orientation. </summary>
		public enum Orientation
		{
			/// <summary>
			/// Selects the corner the tail sits near. Top values put the tail above the body and
			/// Bottom values put it below, which also decides how Location turns the tail point
			/// into a form position.
			/// </summary>
			TopLeft = 0,
			TopRight = 1,
			BottomLeft = 2,
			BottomRight = 3,
		}

		/// <summary> Close button state. </summary>
		private enum CloseButtonState
		{
			Normal = 0,
			Highlighted	= 1,
			Pressed = 2,
		}

		#endregion

		#region Member Variables

		/// <summary>
		/// Width of the tail where it meets the body.
		/// </summary>
		private readonly int _tailBase = 16;
		/// <summary>
		/// Shared by all instances. DrawBaloon uses indices 0, 1 and 2 for the highlighted, normal
		/// and pressed states.
		/// </summary>
		private static ImageList _closeButton;

		/// <summary>
		/// Built by ResizeBaloon; DrawBaloon clones it for the shadow and fills the original.
		/// </summary>
		private System.Drawing.Drawing2D.GraphicsPath _shape;
		/// <summary>
		/// Body area inside the form. The form is _shadowWidth larger in both dimensions to leave
		/// room for the shadow.
		/// </summary>
		private Rectangle _baloonRect;
		private Rectangle _buttonRect;
		private Rectangle _textRect;
		private int _shadowWidth;
		private bool _showTail;
		private Orientation _tailOrientation = Orientation.BottomRight;
		/// <summary>
		/// The point the tail should touch, as given to Location. Dragging does not update it.
		/// </summary>
		private Point _location;
		/// <summary>
		/// _quote is the tail height and _offset is the tail's distance from the side; ShowTail
		/// changes both.
		/// </summary>
		private int _quote;
		private int _offset;
		private StringFormat _textFormat;
		private bool _closeVisible;
		private CloseButtonState _buttonState;
		/// <summary>
		/// Record a left-button press for dragging; _oldLocation is in client coordinates.
		/// </summary>
		private bool _mousePressed;
		private Point _oldLocation;
		private bool _keyClosable;

		#endregion

		#region Construction

		/// <summary>
		/// Runs once before the first use of the class. typeof(Foo) picks the assembly whose
		/// embedded resources hold the close-button strip.
		/// </summary>
		static Baloon()
		{
			// Load the bitmaps to use on the close button.
			_closeButton = ResourceManager.LoadBitmapStrip(typeof(Foo), "VALLAREX.Utils.Windows.Resources.BaloonClose.bmp", new Size(13, 13), new Point(0, 0));
		}

		public Baloon()
		{
			_showTail = true;
			_quote = DEF_QUOTE;
			_offset = DEF_OFFSET;
			_shadowWidth = 5;

			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
			FormBorderStyle = FormBorderStyle.None;

			// The body size comes from the current form size minus the shadow: a 150x100 form with
			// a 5-pixel shadow leaves 145x95.
			_baloonRect = new Rectangle(0, 0, this.Width - _shadowWidth, this.Height - _shadowWidth );
			this.BackColor = Color.FromArgb( 255, 255, 225 );
			this.ForeColor = Color.Black;

			_textFormat = new StringFormat();
			_textFormat.Alignment = StringAlignment.Center;
			_textFormat.LineAlignment = StringAlignment.Center;

			_closeVisible = true;
			_mousePressed = false;
		}

		#endregion

		#region Properties

		protected override Size DefaultSize
		{
			get { return new Size(150, 100); }
		}

		/// <summary>
		/// Hides Form.Size so that callers set the body size, and the window grows by the shadow:
		/// 200x80 with a 5-pixel shadow becomes a 205x85 form.
		/// </summary>
		public new Size Size
		{
			get { return _baloonRect.Size; }
			set
			{
				if (value != _baloonRect.Size)
				{
					_baloonRect.Size = value;
					base.Size = new Size(_baloonRect.Width + _shadowWidth, _baloonRect.Height + _shadowWidth );
					ResizeBaloon();
					DrawBaloon();
				}
			}
		}

		/// <summary>
		/// Treats the value as the tail's target point and offsets the form by the tail corner. For
		/// BottomRight, a 150x100 form and _offset 25, the point (500, 400) places the form at
		/// (375, 300). Setting the same point again is ignored. Later changes to TailOrientation,
		/// Size or ShowTail do not move the form until a different point is set.
		/// </summary>
		public new Point Location
		{
			get { return _location; }
			set
			{
				if (_location != value)
				{
					_location = value;

					Point newLocation = new Point(0,0);

					switch (_tailOrientation)
					{
						case Orientation.TopLeft:
							newLocation.X = _location.X - _offset;
							newLocation.Y = _location.Y;
							break;
						case Orientation.TopRight:
							newLocation.X = _location.X - (this.Width - _offset);
							newLocation.Y = _location.Y;
							break;
						case Orientation.BottomLeft:
							newLocation.X = _location.X - _offset;
							newLocation.Y = _location.Y - this.Height;
							break;
						case Orientation.BottomRight:
							newLocation.X = _location.X - (this.Width - _offset);
							newLocation.Y = _location.Y - this.Height;
							break;
					}
					base.Location = newLocation;
				}
			}
		}
		/// <summary>
		/// Gets/Sets the width of the shadow, if shadows are enabled.
		/// </summary>
		public int ShadowWidth
		{
			get { return _shadowWidth; }
			set
			{
				// Non-positive values are ignored, which also keeps the shadow loop in DrawBaloon
				// from dividing by zero. The form keeps its size and the body absorbs the change:
				// a 150x100 form with shadow 8 gets a 142x92 body.
				if (_shadowWidth != value && value > 0)
				{
					_shadowWidth = value;
					_baloonRect = new Rectangle(0, 0, this.Width - _shadowWidth, this.Height - _shadowWidth );
					ResizeBaloon();
					DrawBaloon();
				}
			}
		}
		/// <summary> Gets/Sets whether the tail should be visible. </summary>
		public bool ShowTail
		{
			get { return _showTail; }
			set
			{
				if (_showTail != value)
				{
					_showTail = value;
					// Without a tail, _quote is 0, so the body fills the full height. _offset
					// equals ARCSIZE, so the single straight edge starts where the corner arc
					// ends.
					if (_showTail)
					{
						_quote = DEF_QUOTE;
						_offset = DEF_OFFSET;
					}
					else
					{
						_quote = 0;
						_offset = ARCSIZE;
					}
					ResizeBaloon();
					DrawBaloon();
				}
			}
		}

		/// <summary> Gets/Sets the position of the tail. </summary>
		public Orientation TailOrientation
		{
			get{ return _tailOrientation; }
			set
			{
				if (_tailOrientation != value)
				{
					_tailOrientation = value;
					ResizeBaloon();
					DrawBaloon();
				}
			}
		}

		/// <summary> Gets/Sets the text that is shown inside the callout. </summary>
		public override string Text
		{
			get{ return base.Text; }
			set
			{
				if (base.Text != value)
				{
					base.Text = value;
					ResizeBaloon();
					DrawBaloon();
				}
			}
		}

		/// <summary> Gets/Sets the horizontal alignment of the text inside the callout. </summary>
		public StringAlignment TextAlignment
		{
			get { return _textFormat.Alignment; }
			set
			{
				if (_textFormat.Alignment != value)
				{
					_textFormat.Alignment = value;
					ResizeBaloon();
					DrawBaloon();
				}
			}
		}

		/// <summary> Gets/Sets whether the close button is visible. </summary>
		public bool CloseButton
		{
			get { return _closeVisible; }
			set
			{
				if (_closeVisible != value)
				{
					_closeVisible = value;
					ResizeBaloon();
					DrawBaloon();
				}
			}
		}

		/// <summary>
		/// When true, Escape or Enter closes the form; no redraw is needed.
		/// </summary>
		public bool KeyClosable
		{
			get { return _keyClosable; }
			set { _keyClosable = value; }
		}

		/// <summary>
		/// Gets/Sets the vertical alignment of the text inside the callout.
		/// </summary>
		public StringAlignment VerticalTextAlignment
		{
			get { return _textFormat.LineAlignment; }
			set
			{
				if (_textFormat.LineAlignment != value)
				{
					_textFormat.LineAlignment = value;
					ResizeBaloon();
					DrawBaloon();
				}
			}
		}

		#endregion

		#region Overrides

		/// <summary>
		/// The visible content comes from UpdateLayeredWindow in SetBitmap, not from painting here.
		/// </summary>
		protected override void OnPaint(PaintEventArgs pArgs)
		{
			// No graphics drawn on the form directly.  Just the bitmap.
			base.OnPaint(pArgs);
		}

		protected override void OnResize(EventArgs pArgs)
		{
			base.OnResize(pArgs);
		}

		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams cp = base.CreateParams;
				// Needed for UpdateLayeredWindow to supply the whole window image with per-pixel
				// alpha.
				cp.ExStyle = cp.ExStyle | 0x00080000; // WS_EX_LAYERED
				return cp;
			}
		}

		#endregion

		#region Event Handlers

		/// <summary>
		/// Any size change rebuilds the outline before drawing, because DrawBaloon only draws the
		/// existing path.
		/// </summary>
		protected override void OnSizeChanged(EventArgs pArgs)
		{
			this.ResizeBaloon();
			this.DrawBaloon();

			base.OnSizeChanged (pArgs);
		}

		protected override void OnMouseDown(MouseEventArgs pArgs)
		{
			if (pArgs.Button == MouseButtons.Left)
			{
				_mousePressed = true;
				_oldLocation = new Point(pArgs.X, pArgs.Y);
				HandleMouse(pArgs);
			}
			base.OnMouseDown (pArgs);
		}

		protected override void OnMouseUp(MouseEventArgs pArgs)
		{
			_mousePressed = false;
			_oldLocation = new Point(0,0);
			// A release inside the button rectangle hides the form rather than closing it.
			// HandleMouse then redraws the button as highlighted or normal, because _mousePressed
			// is already false.
			if (this._buttonRect.Contains(pArgs.X, pArgs.Y))
				this.Hide();
			this.HandleMouse(pArgs);
			base.OnMouseUp (pArgs);

			// Give back focus to owner.
			if (this.Owner != null)
				this.Owner.Focus();
		}

		protected override void OnMouseMove(MouseEventArgs pArgs)
		{
			// Each HandleMouse call redraws the whole bitmap.
			if (_closeVisible)
			{
				HandleMouse(pArgs);
			}

			// The form moves by the pointer's offset from the press point: pressed at (10, 10) and
			// moved to (14, 12), it shifts by (4, 2). base.Location is used so the position is not
			// read as a tail point.
			if (_mousePressed && !_buttonRect.Contains(pArgs.X, pArgs.Y))
				base.Location = new Point(this.Left +(pArgs.X - _oldLocation.X), this.Top +(pArgs.Y - _oldLocation.Y));

			base.OnMouseMove (pArgs);
		}

		protected override void OnVisibleChanged( EventArgs pArgs )
		{
			// Each show or hide resets the button to normal. Visibility does not change the
			// geometry, so only DrawBaloon runs.
			_buttonState = CloseButtonState.Normal;

			this.DrawBaloon();

			base.OnVisibleChanged (pArgs);
		}

		protected override bool ProcessCmdKey( ref Message msg, Keys keyData )
		{
			if (_keyClosable)
			{
				// Closes the form, yet still passes the key on to the base handler.
				if (keyData == Keys.Escape || keyData == Keys.Return)
				{
					Close();
				}
			}

			return base.ProcessCmdKey (ref msg, keyData);
		}

		#endregion

		#region PrivateMethods

		/// <summary>
		/// Determines the callout shape.
		/// </summary>
		private void ResizeBaloon()
		{
			// Builds a new path each time. The outline runs through the tail, the right edge, the
			// far horizontal edge and the left edge, with corner arcs between them. CloseFigure
			// then adds the last straight segment back to shapePts[0].
			this._shape = new GraphicsPath();

			// shapePts 0 to 2 are the tail's base, tip and base; 3 to 10 are the ends of the
			// straight edges. arcPts hold the top-left corners of the arcs' bounding squares.
			Point[] shapePts = new Point[11];
			Point[] arcPts = new Point[4];
			int[] startAngle = new int[4];
			int sweepAngle;

			Size arcSize = new Size(ARCSIZE * 2, ARCSIZE * 2);

			// Find the rectangular region for the bitmap..
			int h = _baloonRect.Height;
			int w = _baloonRect.Width;

			// Determine the orientation of the tail, and draw shape accordingly.
			switch (_tailOrientation)
			{
				// A left tail has its vertical edge at _offset, and a right tail has it at w -
				// _offset. For w 145 and _offset 25, TopRight runs from (104, 25) up to the tip
				// (120, 0) and back to (120, 25).
				case Orientation.TopLeft:
					shapePts[0].Y = _quote;
					shapePts[0].X = _offset;
					shapePts[1].Y = 0;
					shapePts[1].X = shapePts[0].X;
					shapePts[2].Y = shapePts[0].Y;
					shapePts[2].X = shapePts[0].X + _tailBase;
					break;
				case Orientation.TopRight:
					shapePts[0].Y = _quote;
					shapePts[0].X = w - _offset - _tailBase;
					shapePts[1].Y = 0;
					shapePts[1].X = w - _offset;
					shapePts[2].Y = shapePts[0].Y;
					shapePts[2].X = shapePts[1].X;
					break;
				case Orientation.BottomLeft:
					shapePts[0].Y = h - _quote;
					shapePts[0].X = _offset;
					shapePts[1].Y = h;
					shapePts[1].X = _offset;
					shapePts[2].Y = h - _quote;
					shapePts[2].X = _offset + _tailBase;
					break;
				case Orientation.BottomRight:
					shapePts[0].Y = h - _quote;
					shapePts[0].X = w - _offset - _tailBase;
					shapePts[1].Y = h;
					shapePts[1].X = w - _offset;
					shapePts[2].Y = h - _quote;
					shapePts[2].X = w - _offset;
					break;
			}


			// For top tails the body spans y = _quote to h, so the text and button start below the
			// tail.
			if (_tailOrientation == Orientation.TopLeft || _tailOrientation == Orientation.TopRight)
			{
				// The close button takes 12 more pixels of the text width.
				if (_closeVisible)
					_textRect = new Rectangle(ARCSIZE, _quote + 5, _baloonRect.Width - 32, _baloonRect.Height - _quote - ARCSIZE );
				else
					_textRect = new Rectangle(ARCSIZE, _quote + 5, _baloonRect.Width - 20, _baloonRect.Height - _quote - ARCSIZE );

				// The 13x13 square leaves 5 pixels to the body's right edge.
				_buttonRect = new Rectangle(_baloonRect.Right - 18, _baloonRect.Top + _quote + 6, 13, 13 );

				shapePts[3].Y = shapePts[2].Y;
				shapePts[3].X = w - ARCSIZE;
				shapePts[4].Y = _quote + ARCSIZE;
				shapePts[4].X = w;

				arcPts[0] = new Point(shapePts[4].X - arcSize.Width, shapePts[3].Y);

				shapePts[5].Y = h - ARCSIZE;
				shapePts[5].X = shapePts[4].X;
				shapePts[6].Y = h;
				shapePts[6].X = shapePts[3].X;

				arcPts[1] = new Point(shapePts[5].X - arcSize.Width, shapePts[6].Y - arcSize.Height);

				shapePts[7].Y = shapePts[6].Y;
				shapePts[7].X = ARCSIZE;
				shapePts[8].Y = shapePts[5].Y;
				shapePts[8].X = 0;

				arcPts[2] = new Point(shapePts[8].X, shapePts[7].Y - arcSize.Height);

				shapePts[9].Y = shapePts[4].Y;
				shapePts[9].X = shapePts[8].X;
				shapePts[10].Y = shapePts[2].Y;
				shapePts[10].X = shapePts[7].X;

				arcPts[3] = new Point(shapePts[9].X, shapePts[10].Y);

				// Clockwise arcs: top-right from 270 degrees, then bottom-right, bottom-left and
				// top-left, each continuing from the previous straight edge.
				startAngle = new int[] { 270, 0, 90, 180 };
				sweepAngle = 90;
			}
			else
			{
				// For bottom tails the body spans y = 0 to h - _quote, a vertical mirror of the
				// top case.
				if (_closeVisible)
					_textRect = new Rectangle(ARCSIZE, 5, _baloonRect.Width - 32, _baloonRect.Height - _quote - 12 );
				else
					_textRect = new Rectangle(ARCSIZE, 5, _baloonRect.Width - 20, _baloonRect.Height - _quote - 12 );

				_buttonRect = new Rectangle(_baloonRect.Right - 18, _baloonRect.Top + 6, 13, 13 );

				shapePts[3].Y = shapePts[2].Y;
				shapePts[3].X = w - ARCSIZE;
				shapePts[4].Y = h - (_quote + ARCSIZE);
				shapePts[4].X = w;

				arcPts[0] = new Point(shapePts[4].X - arcSize.Width, shapePts[3].Y - arcSize.Width);

				shapePts[5].Y = ARCSIZE;
				shapePts[5].X = shapePts[4].X;
				shapePts[6].Y = 0;
				shapePts[6].X = shapePts[3].X;

				arcPts[1] = new Point(shapePts[5].X - arcSize.Width, shapePts[6].Y);

				shapePts[7].Y = shapePts[6].Y;
				shapePts[7].X = ARCSIZE;
				shapePts[8].Y = shapePts[5].Y;
				shapePts[8].X = 0;

				arcPts[2] = new Point(shapePts[8].X, shapePts[7].Y);

				shapePts[9].Y = shapePts[4].Y;
				shapePts[9].X = shapePts[8].X;
				shapePts[10].Y = shapePts[2].Y;
				shapePts[10].X = shapePts[7].X;

				arcPts[3] = new Point(shapePts[9].X, shapePts[10].Y - arcSize.Height);

				startAngle = new int[] { 90, 0, 270, 180 };
				// Negative sweeps keep the mirrored arcs joined in path order. Arc 0 runs from 90
				// degrees at (w - 10, h - _quote) to 0 degrees at (w, h - _quote - 10), which is
				// shapePts[4].
				sweepAngle = -90;
			}

			// Corner Start
			if (_showTail)
			{
				this._shape.AddLine(shapePts[0], shapePts[1]);
				this._shape.AddLine(shapePts[1], shapePts[2]);
				this._shape.AddLine(shapePts[2], shapePts[3]);
			}
			else
			{
				this._shape.AddLine(shapePts[0], shapePts[3]);
			}

			this._shape.AddArc(new Rectangle(arcPts[0], arcSize), startAngle[0], sweepAngle);
			this._shape.AddLine(shapePts[4], shapePts[5]);

			this._shape.AddArc(new Rectangle(arcPts[1], arcSize), startAngle[1], sweepAngle);
			this._shape.AddLine(shapePts[6], shapePts[7]);

			this._shape.AddArc(new Rectangle(arcPts[2], arcSize), startAngle[2], sweepAngle);
			this._shape.AddLine(shapePts[8], shapePts[9]);

			this._shape.AddArc(new Rectangle(arcPts[3], arcSize), startAngle[3], sweepAngle);

			this._shape.CloseFigure();
		}

		/// <summary>
		/// Draws the shape onto a bitmap, and calls SetBitmap to display it.
		/// </summary>
		private void DrawBaloon()
		{
			Bitmap bmp;
			Graphics gFX ;

			// The loop below transforms the clone in place, while the untransformed _shape is
			// filled afterwards.
			GraphicsPath shape = (GraphicsPath)this._shape.Clone();

			// 
			// Draw the actual image on a bitmap, then use that bitmap for the layered window.
			// The image is drawn on a 32 bit bitmap with an alpha channel to make per-pixel transparency.
			//
			bmp = new Bitmap(this.Width, this.Height);
			// bmp starts fully transparent with an alpha channel, so pixels outside the outline
			// stay see-through; SetBitmap throws on any other format.
			gFX = Graphics.FromImage(bmp);
			gFX.SmoothingMode = SmoothingMode.AntiAlias;

			// Offset the shape from position (0,0) by one pixel so it's completely in view.
			Matrix mat = new Matrix();
			mat.Translate(1, 1);

			// Draw the shadow
			for (int x = 0; x < _shadowWidth; x++)
			{
				// Each pass shifts the clone one more pixel, from dark and strong to light and
				// faint. With a width of 5, pass 0 is gray 0 at alpha 80 and 1 pixel out; pass 4
				// is gray 120 at alpha 16 and 5 pixels out.
				byte color = (byte)((150 * x) / _shadowWidth);
				float diff = ((80 * (_shadowWidth - x) / _shadowWidth));
				Pen pn = new Pen(Color.FromArgb((byte)diff, color, color, color));
				shape.Transform(mat);
				gFX.DrawPath(pn, shape);
			}

			// Draw the callout, including the close button.
			gFX.FillPath(new SolidBrush(BackColor), _shape);
			gFX.DrawPath(new Pen(this.ForeColor), _shape);

			if (_closeVisible)
			{
				Image img = null;

				// The strip's order is highlighted, normal, pressed, so the indices differ from
				// the enum values.
				switch (_buttonState)
				{
					case CloseButtonState.Highlighted:
						img = _closeButton.Images[0];
						break;
					case CloseButtonState.Pressed:
						img = _closeButton.Images[2];
						break;
					case CloseButtonState.Normal:
						img = _closeButton.Images[1];
						break;
				}

				gFX.DrawImage(img, _buttonRect);
			}

			if (this.Text != null && this.Text != string.Empty)
				gFX.DrawString(this.Text, this.Font, new SolidBrush(this.ForeColor), _textRect, _textFormat);

			// Draw the bitmap on the layered window with 255 (completely opaque) alpha value.
			SetBitmap(bmp, 255);
			gFX.Dispose();
			bmp.Dispose();
		}

		/// <summary>
		/// Takes a 32-bit ARGB bitmap and draws it on the Baloon Form.
		/// </summary>
		private void SetBitmap(Bitmap bitmap, byte opacity)
		{
			// Per-pixel blending through UpdateLayeredWindow needs an alpha channel.
			if (bitmap.PixelFormat != System.Drawing.Imaging.PixelFormat.Format32bppArgb)
			{
				throw new ApplicationException("The bitmap must be 32ppp with alpha-channel.");
			}

			IntPtr screenDc = Win32.User32.GetDC(IntPtr.Zero);
			IntPtr memDc = Win32.Gdi32.CreateCompatibleDC(screenDc);
			IntPtr hBitmap = IntPtr.Zero;
			IntPtr hOldBitmap = IntPtr.Zero;

			try
			{
				// A background of ARGB 0 keeps transparent pixels transparent in the GDI bitmap.
				hBitmap = bitmap.GetHbitmap(Color.FromArgb(0));
				// Makes the bitmap the source for UpdateLayeredWindow; the previous object is kept
				// so it can be restored.
				hOldBitmap = Win32.Gdi32.SelectObject(memDc, hBitmap);

				Win32.SIZE newSize = new Win32.SIZE();
				newSize.cx = bitmap.Width;
				newSize.cy = bitmap.Height;

				Win32.POINT sourceLocation = new Win32.POINT();
				sourceLocation.x = 0;
				sourceLocation.y = 0;

				Win32.POINT newLocation = new Win32.POINT();
				newLocation.x = this.Left;
				// Uses the current Left and Top, so a position set through Location or by dragging
				// is kept.
				newLocation.y = this.Top;

				Win32.BLENDFUNCTION blend = new Win32.BLENDFUNCTION();
				blend.BlendOp = 0;//AC_SRC_OVER;
				blend.BlendFlags = 0;
				blend.SourceConstantAlpha = opacity;
				// With AC_SRC_ALPHA and ULW_ALPHA, each pixel's alpha is scaled by opacity; 255
				// leaves it unchanged.
				blend.AlphaFormat = 1;//AC_SRC_ALPHA;

				Win32.User32.UpdateLayeredWindow(this.Handle, screenDc, ref newLocation, ref newSize, memDc, ref sourceLocation, 0, ref blend, 2/*ULW_ALPHA*/);
			}
			finally
			{
				Win32.User32.ReleaseDC(IntPtr.Zero, screenDc);
				if (hBitmap != IntPtr.Zero)
				{
					// The original object is selected back before hBitmap is deleted, because a
					// GDI bitmap still selected into a DC is not deleted.
					Win32.Gdi32.SelectObject(memDc, hOldBitmap);
					Win32.Gdi32.DeleteObject(hBitmap);
				}
				Win32.Gdi32.DeleteDC(memDc);
			}
		}

		/// <summary>
		/// Determines the state of the close button.
		/// </summary>
		private void HandleMouse(MouseEventArgs pArgs)
		{
			// Shows Pressed only while the button is held inside the rectangle; leaving it while
			// held shows Normal.
			if (this._buttonRect.Contains(pArgs.X, pArgs.Y))
			{
				if (!_mousePressed)
					_buttonState = CloseButtonState.Highlighted;
				else
					_buttonState = CloseButtonState.Pressed;
			}
			else
				_buttonState = CloseButtonState.Normal;

			// Redraws on every call, including each mouse move while the button is visible.
			DrawBaloon();
		}

		#endregion
	}
}
