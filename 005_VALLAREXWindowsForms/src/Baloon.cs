using System;
using System.Drawing;
using System.Windows.Forms;
using Drawing2D = System.Drawing.Drawing2D;

using VALLAREX.Windows.Common;
using VALLAREX.Windows.Win32;

namespace VALLAREX.Windows.Forms
{
	/// <summary>
	/// Borderless layered window. The shape, shadow, tail, text and close button are all rendered
	/// into one bitmap and pushed with UpdateLayeredWindow, so nothing relies on normal painting.
	/// </summary>
	public class Baloon : Form
	{
		#region  Construction
		/// <summary>
		/// Height of the tail in pixels: the vertical gap between the tip and the body edge.
		/// </summary>
		private const int		DEF_QUOTE	= 25;								//default point on the quote where the tail of the baloon begins
		/// <summary>
		/// Horizontal distance from the body's side to the tail tip.
		/// </summary>
		private const	int		DEF_OFFSET	= 25;								//default value for the offset of the tail
		private const int		ARCSIZE		= 10;								//default value for the corners of the baloon

		public Baloon()
		{
			//
			//--> setup the dimensions of the baloon
			//
			_showTail				= true;
			_quote					= DEF_QUOTE;							//the tail of the baloon
			_offset					= DEF_OFFSET;							//the appearence distance from the point which called the baloon
			_tailOrientation		= VALLAREX.Windows.Forms.Baloon.Orientation.BottomRight;							//default orientation of the tail
			// The body rectangle built below is the window size minus this shadow on both axes;
			// with DefaultSize 150x100 it starts as 145x95.
			_shadowWidth			= 5;									//the default width for the shadow of the baloon
			//
			//--> setup the form properties
			//

			ShowInTaskbar			= false;								//no buttons in the taskbar for this type of window is not nessecary
			StartPosition			= FormStartPosition.Manual;				//no automatic positioning is needed
			FormBorderStyle			= FormBorderStyle.None;					//there shouldn't ve an rectangular border around the baloon
			//
			//--> set up the rectangles
			//
			_baloonRect				= new Rectangle(0,						//calculate the rectangle for the normal baloon shape - it's width and height are gathered from the window (see "Form properties" above)
												0,
												Width-_shadowWidth, 
												Height-_shadowWidth);
			//
			//--> set up the visual properties
			//
			BackColor				= Color.FromArgb(255, 255, 225);		//as default the background color should be a soft yellow
			ForeColor				= Color.Black;							//and the foreground color is black
			_textFormat				= new StringFormat();					//the default descriptor for putting text on the baloon
			_textFormat.Alignment	= StringAlignment.Center;				//by default all text should be centered
			_textFormat.LineAlignment	= StringAlignment.Center;			//vertically as well
			_closeVisible			= true;									//always visible until stated differently by the programmer

			_mousePressed			= false;
		}
		#endregion
		#region SubClasses
		private enum CloseButtonState
		{
			Normal = 0,
			Highlighted = 1,
			Pressed = 2,
		}

		public enum Orientation
		{
			TopLeft = 0,
			TopRight = 1,
			BottomLeft = 2,
			BottomRight = 3,
			Top = TopLeft,
		}
		#endregion

		#region Members
		private Drawing2D.GraphicsPath	_shape;									//holds the shape of the baloon
		private Rectangle				_baloonRect;							//holds the dimensions of the graphical part of the baloon
		private Rectangle				_buttonRect;							//holds the rectangle of the close button
		private Rectangle				_textRect;								//holds the rectangle in which text can be displayed
		private int						_shadowWidth;							//holds the witdh of the shadow in pixels - no shadow means zero
		private	bool					_showTail;								//flag whether or not the tail should be displayed
		private Baloon.Orientation		_tailOrientation;						//contains the information about the orientation of the tail
		private Point					_location;								//contains the tail's location but not the window
		private int						_quote;									//the tail of the baloon
		private	int						_offset;								//the appearence distance from the point which called the baloon
		private int						_tailBase				= 16;			//the default base of the tail
		private StringFormat			_textFormat;							//contains the running text
		private bool					_closeVisible;							//if true, a button is visible to close the baloon
		private CloseButtonState		_buttonState;							//holds the status of the button
		private bool					_mousePressed;							//true, if the user dragged the baloon around
		private Point					_oldLocation;							//to find out how far the user moved the baloon by dragging
		private bool					_keyClosable;							//is it possible to close Window with Esc and Return?
		/// <summary>
		/// Shared by all balloons. Index 0 is highlighted, 1 normal and 2 pressed, each 13x13.
		/// </summary>
		private static	ImageList		_closeButton;							//holds the images for the close button
		#endregion

		#region Construction
		static Baloon()
		{
			_closeButton = ResourceManager.LoadBitmapStrip(Type.GetType("VALLAREX.Windows.Foo"), "VALLAREX.Windows.Resources.BaloonClose.bmp", new Size(13, 13), new Point(0, 0));
		}
		#endregion

		#region Properties
		protected override Size DefaultSize
		{
			get { return new Size(150, 100); }
		}

		//--> - run time size property: to get sure that the window is always the right size
		public new Size	Size
		{
			// Refers to the body, not the window. Setting 200x120 with a 5-pixel shadow makes the
			// window 205x125.
			get { return _baloonRect.Size; }
			set
			{
				if (value != _baloonRect.Size)
				{
					_baloonRect.Size		= value;
					base.Size				= new Size(_baloonRect.Width + _shadowWidth, _baloonRect.Height + _shadowWidth);
					ResizeBaloon();
					DrawBaloon();
				}
			}
		}
		//--> - location property: public getter to gather location of tail, not window
		public new Point	Location
		{
			get { return _location; }
			set
			{
				if (_location != value)
				{
					_location			= value;

					Point location		= new Point(0 ,0);
					switch (_tailOrientation)
					{
						case Baloon.Orientation.TopLeft:
							location.X	= _location.X -			_offset;
							location.Y	= _location.Y;
							break;
						case Baloon.Orientation.TopRight:
							location.X	= _location.X -		   (Width - _offset);
							location.Y	= _location.Y;
							break;
						case Baloon.Orientation.BottomLeft:
							location.X	= _location.X -	 _offset;
							location.Y	= _location.Y -		Height;
							break;
						case Baloon.Orientation.BottomRight:
							location.X	= _location.X - (Width - _offset);
							location.Y	= _location.Y -		Height; 
							break;
					}

					base.Location		= location;
				}
			}
		}

		//--> - ShadowWidth property - default = 5 pixels
		public int		ShadowWidth
		{
			get { return _shadowWidth; }
			set
			{
				// Zero or negative widths are ignored. The window keeps its size and the body
				// shrinks instead, unlike Size, which grows the window.
				if (_shadowWidth != value && value > 0)
				{
					_shadowWidth		= value;
					_baloonRect			= new Rectangle(0, 0, Width-_shadowWidth, Height-_shadowWidth);	//the shape of the baloon is one shadow-width smaller than the window
					ResizeBaloon();
					DrawBaloon();
				}
			}
		}

		//--> - ShowTail property - if false, no tail of the baloon is drawn
		public bool		ShowTail
		{
			get { return _showTail; }
			set 
			{ 
				if (_showTail != value)
				{
					_showTail			= value;
					// Without a tail, _quote 0 puts the body flush with the window edge, and
					// _offset is reset to the corner radius. Showing the tail again restores the
					// defaults, not earlier values.
					if (_showTail)
					{
						_quote			= DEF_QUOTE;
						_offset			= DEF_OFFSET;
					}
					else
					{
						_quote			= 0;
						_offset			= ARCSIZE;
					}

					ResizeBaloon();
					DrawBaloon();
				}
			}
		}

		//--> - TailOrientation Property, default is "BottomRight"
		public Baloon.Orientation		TailOrientation
		{
			get { return _tailOrientation; }
			set
			{ 
				if (_tailOrientation != value)
				{
					_tailOrientation	= value;

					ResizeBaloon();
					DrawBaloon();
				}
			}
		}
		//--> - text property: redraws the baloon when the text changes
		public override string Text
		{
			get { return base.Text;}
			set
			{
				if (base.Text != value)
				{
					base.Text			= value;
					ResizeBaloon();
					DrawBaloon();
				}
			}
		}

		public StringAlignment		TextAlignment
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

		public bool					CloseButton
		{
			get { return _closeVisible; }
			set
			{
				if (_closeVisible != value)
				{
					_closeVisible		= value;
					ResizeBaloon();
					DrawBaloon();
				}
			}
		}

		/// <summary>
		/// Esc and Return close the form, while the close button only hides it.
		/// </summary>
		public bool					KeyClosable
		{
			get { return _keyClosable; }
			set { _keyClosable				= value; }
		}

		public StringAlignment			VerticalTextAlignment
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

		#region Methods and EventHandler
		/// <summary>
		/// Has no drawing of its own; the visible content comes from DrawBaloon via SetBitmap.
		/// </summary>
		protected override void OnPaint(PaintEventArgs pArgs)
		{
			base.OnPaint(pArgs);
		}

		protected override void	OnResize(EventArgs pArgs)
		{
			base.OnResize(pArgs);
		}

		//--Set ExStyle with WS_EX_LAYERED so that the window can be drawn with per-pixel alpha.
		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams cp		= base.CreateParams;
				cp.ExStyle			= cp.ExStyle | 0x00080000;

				return cp;
			}
		}
		
		/// <summary>
		/// ResizeBaloon must run before DrawBaloon, because DrawBaloon clones the _shape built
		/// there.
		/// </summary>
		protected override void OnSizeChanged(EventArgs pArgs)
		{
			ResizeBaloon();
			DrawBaloon();

			base.OnSizeChanged(pArgs);
		}

		protected override void OnMouseDown(MouseEventArgs pArgs)
		{
			//
			//--> What to do?
			//
			//1.)	find out if the close button was used
			//
			//2.)	if there are more features on the baloon,
			//		active them (similar to 1.)
			//
			//3.)	else --> drag around the baloon
			//
			if (pArgs.Button == MouseButtons.Left)
			{
				// Set before HandleMouse so that a press on the close button shows the Pressed
				// image. _oldLocation is the grab point in client coordinates.
				_mousePressed			= true;
				_oldLocation			= new Point(pArgs.X, pArgs.Y);

				HandleMouse(pArgs);
			}
			base.OnMouseDown(pArgs);
		}

		protected override void OnMouseUp(MouseEventArgs pArgs)
		{
			_mousePressed				= false;
			_oldLocation				= new Point(0, 0);

			// Closing happens only when the release is inside the button; Hide keeps the form
			// reusable.
			if (_closeVisible && _buttonRect.Contains(pArgs.X, pArgs.Y))
			{
				Hide();
			}

			// With _mousePressed already false, a release still over the button shows Highlighted.
			HandleMouse(pArgs);

			base.OnMouseUp(pArgs);
			// Focus returns to the owner after every release, including after a drag.
			if (Owner != null)
				Owner.Focus();
		}
    
		protected override void OnMouseMove(MouseEventArgs pArgs)
		{
			// Hover state is only tracked while the close button is shown.
			if (_closeVisible)
				HandleMouse(pArgs);
			// Because the window moves with the pointer, the grab point stays at the same client
			// offset and the delta stays relative to it. Moves starting over the button do not
			// drag.
			if (_mousePressed && !_buttonRect.Contains(pArgs.X, pArgs.Y))										//user drags the baloon around? 
			{
				_location.Offset(pArgs.X - _oldLocation.X, pArgs.Y - _oldLocation.Y);
				base.Location			= new Point(Left + (pArgs.X - _oldLocation.X), Top + (pArgs.Y - _oldLocation.Y));
			}
			base.OnMouseMove(pArgs);
		}

		protected override void OnVisibleChanged(EventArgs pArgs)
		{
			// Each show or hide starts the button in the Normal state.
			_buttonState				= CloseButtonState.Normal;
			DrawBaloon();
			base.OnVisibleChanged(pArgs);
		}
		#endregion

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData){
			if ( _keyClosable ){
				// The key is still passed to the base handler after Close.
				if (keyData == Keys.Escape || keyData == Keys.Return){
					this.Close();
				}
			}
			return base.ProcessCmdKey (ref msg, keyData);
		}

		//--> Methods
		//---> recalculates the shape of the baloon
		private void ResizeBaloon()
		{
			//--> calculate the 4 corners of the baloon rendering them as an array or "Points"
			//--> calculate the 4 intersections of these lines
			//--> calculate the Rectangle in which the text can be written
			_shape						= new Drawing2D.GraphicsPath();

			// sPoints trace the outline: 0-2 are the tail (base start, tip, base end) and 3-10 are
			// the ends of the straight edges. iPoints are the top-left corners of the squares
			// holding the corner arcs.
			Point[]	sPoints				= new Point[11];
			Point[] iPoints				= new Point[4];
			int[]	startAngles			= new int[4];
			int		drawDir;

			// 20x20 square, giving corner arcs of radius ARCSIZE (10).
			Size corner					= new Size(2 * ARCSIZE, 2 * ARCSIZE);

			int height					= _baloonRect.Height;
			int width					= _baloonRect.Width;

			switch (_tailOrientation)
			{
				case Orientation.TopLeft :

							sPoints[0].Y				= _quote;
							sPoints[0].X				= _offset;

							sPoints[1].Y				= 0;
							sPoints[1].X				= sPoints[0].X;

							sPoints[2].Y				= sPoints[0].Y;
							sPoints[2].X				= sPoints[0].X + _tailBase;

							break;

				case Orientation.TopRight :

							sPoints[0].Y				= _quote;
							sPoints[0].X				= width - _offset - _tailBase;

							sPoints[1].Y				= 0;
							sPoints[1].X				= width - _offset;

							sPoints[2].Y				= sPoints[0].Y;
							sPoints[2].X				= sPoints[1].X;

							break;

				case Orientation.BottomLeft :

							sPoints[0].Y				= height - _quote;
							sPoints[0].X				= _offset;

							sPoints[1].Y				= height;
							sPoints[1].X				= _offset;

							sPoints[2].Y				= height - _quote;
							sPoints[2].X				= _offset + _tailBase;

							break;

				case Orientation.BottomRight :

							sPoints[0].Y				= height - _quote;
							sPoints[0].X				= width - _offset - _tailBase;

							sPoints[1].Y				= height;
							sPoints[1].X				= width - _offset;

							sPoints[2].Y				= height - _quote;
							sPoints[2].X				= width - _offset;

							break;
			}

			if (_tailOrientation == Orientation.TopLeft || _tailOrientation == Orientation.TopRight)
			{
				// The top _quote pixels belong to the tail. With the close button, the text loses
				// 12 more pixels on the right: a 145-wide body gives 113 instead of 125.
				if (_closeVisible)
					_textRect					= new Rectangle(ARCSIZE, _quote + 5, _baloonRect.Width - (ARCSIZE + 12 + ARCSIZE), _baloonRect.Height - _quote -  ARCSIZE);
				else
					_textRect					= new Rectangle(ARCSIZE, _quote + 5, _baloonRect.Width - (ARCSIZE + ARCSIZE), _baloonRect.Height - _quote -  ARCSIZE);
				
				// 13x13 button, 5 pixels in from the body's right edge and 6 below its top.
				_buttonRect					= new Rectangle(_baloonRect.Right - 18, _baloonRect.Top + _quote + 6, 13, 13);

				sPoints[3].Y				= sPoints[2].Y;
				sPoints[3].X				= width - ARCSIZE;

				sPoints[4].Y				= _quote + ARCSIZE;
				sPoints[4].X				= width;

				iPoints[0]					= new Point(sPoints[4].X - corner.Width, sPoints[3].Y);

				sPoints[5].Y				= height - ARCSIZE;
				sPoints[5].X				= sPoints[4].X;												

				sPoints[6].Y				= height;
				sPoints[6].X				= sPoints[3].X;

				iPoints[1]					= new Point(sPoints[5].X - corner.Width, sPoints[6].Y - corner.Height);

				sPoints[7].Y				= sPoints[6].Y;
				sPoints[7].X				= ARCSIZE;

				sPoints[8].Y				= sPoints[5].Y;
				sPoints[8].X				= 0;

				iPoints[2]					= new Point(sPoints[8].X, sPoints[7].Y - corner.Height);											

				sPoints[9].Y				= sPoints[4].Y;
				sPoints[9].X				= sPoints[8].X;												

				sPoints[10].Y				= sPoints[2].Y;
				sPoints[10].X				= sPoints[7].X;

				iPoints[3]					= new Point(sPoints[9].X, sPoints[10].Y);												

				// The outline runs clockwise here (each arc sweeps +90); the bottom-tail branch
				// runs counterclockwise with -90.
				startAngles					= new int[] {270, 0, 90, 180};

				drawDir						= 90;
			}
			else
			{
				if (_closeVisible)
					_textRect					= new Rectangle(ARCSIZE, 5, _baloonRect.Width - (ARCSIZE + 12 + ARCSIZE), _baloonRect.Height - _quote - 12);
				else
					_textRect					= new Rectangle(ARCSIZE, 5, _baloonRect.Width - (ARCSIZE + ARCSIZE), _baloonRect.Height - _quote - 12);
				// The tail takes the bottom _quote pixels, so the button sits at the body's top.
				_buttonRect					= new Rectangle(_baloonRect.Right - 18, _baloonRect.Top + 6, 13, 13);

				sPoints[3].Y				= sPoints[2].Y;											
				sPoints[3].X				= width - ARCSIZE;											

				sPoints[4].Y				= height - (_quote + ARCSIZE);											
				sPoints[4].X				= width;																

				iPoints[0]					= new Point(sPoints[4].X - corner.Width, sPoints[3].Y - corner.Width);											

				sPoints[5].Y				= ARCSIZE;
				sPoints[5].X				= sPoints[4].X;												

				sPoints[6].Y				= 0;
				sPoints[6].X				= sPoints[3].X;

				iPoints[1]					= new Point(sPoints[5].X - corner.Width, sPoints[6].Y);											

				sPoints[7].Y				= sPoints[6].Y;
				sPoints[7].X				= ARCSIZE;

				sPoints[8].Y				= sPoints[5].Y;
				sPoints[8].X				= 0;

				iPoints[2]					= new Point(sPoints[8].X, sPoints[7].Y);											

				sPoints[9].Y				= sPoints[4].Y;
				sPoints[9].X				= sPoints[8].X;												

				sPoints[10].Y				= sPoints[2].Y;
				sPoints[10].X				= sPoints[7].X;

				iPoints[3]					= new Point(sPoints[9].X, sPoints[10].Y - corner.Height);										

				startAngles					= new int[] {90, 0, 270, 180};

				drawDir						= -90;
			}

			// Without a tail, one straight line replaces the three tail segments.
			if (_showTail)
			{
				_shape.AddLine(sPoints[0], sPoints[1]);
				_shape.AddLine(sPoints[1], sPoints[2]);
				_shape.AddLine(sPoints[2], sPoints[3]);
			}
			else
				_shape.AddLine(sPoints[0], sPoints[3]);

			_shape.AddArc(new Rectangle(iPoints[0], corner), startAngles[0], drawDir);
			_shape.AddLine(sPoints[4], sPoints[5]);

			_shape.AddArc(new Rectangle(iPoints[1], corner), startAngles[1], drawDir);
			_shape.AddLine(sPoints[6], sPoints[7]);											

			_shape.AddArc(new Rectangle(iPoints[2], corner), startAngles[2], drawDir);
			_shape.AddLine(sPoints[8], sPoints[9]);											

			_shape.AddArc(new Rectangle(iPoints[3], corner), startAngles[3], drawDir);

			// Closes the path from the last arc back to sPoints[0].
			_shape.CloseFigure();
		}

		//---> analyzes what to paint on the baloon - redraws the frame and whatsoever depending on the shape and decorations the baloon should have
		//---> draw the baloon with shadow on the form
		private void DrawBaloon()
		{
			Bitmap						newBitmap;						//object that will hold the new that has been draw and calculated
			Graphics					gDC;							//object that holds the graphics device
			byte						shade;							//for shadow color composition
			float						ghost;							//alpha value of the current shadow line

			// The shadow loop transforms the path in place; the clone keeps _shape unshifted for
			// the fill and outline.
			Drawing2D.GraphicsPath  shapeClone	= (Drawing2D.GraphicsPath)_shape.Clone();

			// Window size, including the shadow margin. A new Bitmap is 32bpp ARGB as SetBitmap
			// requires, and unpainted pixels stay transparent.
			newBitmap					= new Bitmap(Width, Height);
			gDC							= Graphics.FromImage(newBitmap);
			gDC.SmoothingMode			= Drawing2D.SmoothingMode.AntiAlias;
			Drawing2D.Matrix matrix		= new Drawing2D.Matrix();
			// Each pass shifts the clone one more pixel down-right, so pass i draws at offset i+1.
			matrix.Translate(1, 1);

			//
			//--> create shadow
			//
			for (int i=0; i<_shadowWidth; i++)
			{
				// Darkest and most opaque next to the body, fading outward. With width 5: i=0
				// gives shade 0 and alpha 80; i=4 gives shade 120 and alpha 16.
				shade					= (byte)((150 * i) / _shadowWidth);
				ghost					= (80 * (_shadowWidth - i)) / _shadowWidth;
	       
				Pen	shadowPen			= new Pen(Color.FromArgb((byte)ghost, shade, shade, shade));

				shapeClone.Transform(matrix);
				gDC.DrawPath(shadowPen, shapeClone);
			}
     
			//
			//--> set the background color and draw the outline
			//
			gDC.FillPath(new SolidBrush(BackColor), _shape);
			gDC.DrawPath(new Pen(ForeColor), _shape);
     
			//
			//--> draw the close button when it's demanded 
			//
			if (_closeVisible)
			{
				Image		curImg		= null;
				switch (_buttonState)
				{
					case CloseButtonState.Highlighted :

								curImg	= _closeButton.Images[0];
								break;

					case CloseButtonState.Pressed :

								curImg	= _closeButton.Images[2];
								break;

					case CloseButtonState.Normal :

								curImg	= _closeButton.Images[1];
								break;
				}

				gDC.DrawImage(curImg, _buttonRect);
			}

			//
			//--> draw the text
			//
			if ((Text != null) && (Text != string.Empty))
				gDC.DrawString(Text, Font, new SolidBrush(ForeColor), _textRect, _textFormat);

			SetBitmap(newBitmap, 255);
			gDC.Dispose();
			newBitmap.Dispose();
		}


		//---> paints the created baloon on the layered window
		private void SetBitmap(Bitmap bitmap, Byte opacity)
		{
			if (bitmap.PixelFormat != System.Drawing.Imaging.PixelFormat.Format32bppArgb)
			{
				throw new ApplicationException("The bitmap must be 32ppp with alpha-channel.");
			}
			IntPtr hdcScreen;
			try
			{
				hdcScreen		= User32.GetDC(IntPtr.Zero);
			}
			catch (EntryPointNotFoundException)
			{
				// Mono has no layered windows: there the balloon is the window's background.
				BackgroundImage	= new Bitmap(bitmap);
				return;
			}
			IntPtr hDC			= Gdi32.CreateCompatibleDC(hdcScreen);
			IntPtr hBitmap		= IntPtr.Zero;
			IntPtr	hOldBitmap	= IntPtr.Zero;

			try
			{
				// A new GDI bitmap. It is deselected and deleted in finally, because a bitmap
				// cannot be deleted while selected into a DC.
				hBitmap			= bitmap.GetHbitmap(Color.FromArgb(0));
				hOldBitmap		= Gdi32.SelectObject( hDC, hBitmap);

				SIZE	size;
				size.cx			= bitmap.Width;
				size.cy			= bitmap.Height;

				POINT	pPoint;
				pPoint.x		= 0;
				pPoint.y		= 0;

				POINT	pPos;
				// The current window position is passed, so the update redraws without moving the
				// window.
				pPos.x			= this.Left;
				pPos.y			= this.Top;

				BLENDFUNCTION	blend;
				blend.BlendOp				= VALLAREX.Windows.Win32.Constants.AC_SRC_OVER;
				blend.BlendFlags			= 0;
				blend.SourceConstantAlpha	= opacity;
				blend.AlphaFormat			= VALLAREX.Windows.Win32.Constants.AC_SRC_ALPHA;

				User32.UpdateLayeredWindow(this.Handle, hdcScreen, ref pPos, ref size, hDC, ref pPoint, 0, ref blend, VALLAREX.Windows.Win32.Constants.ULW_ALPHA);
			}
			finally
			{
				// The screen DC and memory DC are released even if the update throws.
				User32.ReleaseDC(IntPtr.Zero, hdcScreen);
				if (hBitmap != IntPtr.Zero)
				{
					Gdi32.SelectObject(hDC, hOldBitmap);
					Gdi32.DeleteObject(hBitmap);
				}
				Gdi32.DeleteDC(hDC);
			}
		}

		/// <summary>
		/// Redraws the whole bitmap on every call, including every mouse move while the close
		/// button is shown.
		/// </summary>
		private void HandleMouse(MouseEventArgs pArgs)
		{
			if (_buttonRect.Contains(pArgs.X, pArgs.Y))
			{
				if (!_mousePressed)
					_buttonState	= CloseButtonState.Highlighted;
				else
					_buttonState	= CloseButtonState.Pressed;
			}
			else
				_buttonState		= CloseButtonState.Normal;

			DrawBaloon();
		}
	}
}
