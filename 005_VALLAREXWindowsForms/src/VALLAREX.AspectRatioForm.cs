/*
 * Form that keeps its width-to-height ratio while the user drags its edges. It takes the ratio
 * from its own size. In WndProc it rewrites the drag rectangle and the system min/max limits so
 * the window scales only along that ratio, with the limits taken from the primary screen's working
 * area. The screen size is read once, when message 24 arrives, and until then the min/max limits
 * are left alone. Setting LockedWindow turns all of this off: every message goes straight to the
 * base form and the stored ratio stays fixed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Permissions;

using VALLAREX.Windows.Win32;

namespace VALLAREX.Windows.Forms
{
	public class AspectRatioForm : System.Windows.Forms.Form
	{

		#region Public Memembers
		#region Properties
		/// <summary>
		/// While true, WndProc adds nothing and CalculateAspectRatio leaves the stored ratio as it
		/// is, so the form resizes freely.
		/// </summary>
		public bool LockedWindow
		{
			get
			{
				return _lockedWindow;
			}
			set
			{
				_lockedWindow = value;
			}
		}
		public float FormAspectRatio
		{
			get { 
				return _formAspectRatio;
			}
		}
		/// <summary>
		/// Returns the same field as FormAspectRatio.
		/// </summary>
		public float AspectRatio
		{
			get { 
				return _formAspectRatio;
			}
		}
		/// <summary>
		/// Hides Form.Height, so the ratio is recomputed only when the size is set through an
		/// AspectRatioForm reference. Setting it through a plain Form reference changes the size
		/// without updating the ratio; the same holds for Width, Size and ClientSize.
		/// </summary>
		new public int Height
		{
			get{ 
				return base.Height;
			}
			set{ 
				base.Height = value;
				if ( _lockedWindow == true )
					return;
				CalculateAspectRatio();
			}
		}
		new public int Width
		{
			get{ 
				return base.Width;
			}
			set{ 
				base.Width = value;
				if ( _lockedWindow == true )
					return;
				CalculateAspectRatio();
			}
		}
		new public System.Drawing.Size Size
		{
			get{ 
				return base.Size;
			}
			set{ 
				base.Size = value;
				if ( _lockedWindow == true )
					return;
				CalculateAspectRatio();
			}
		}
		/// <summary>
		/// Unlike the other setters there is no lock check here, but CalculateAspectRatio returns
		/// early on its own when locked, so the effect is the same.
		/// </summary>
		new public System.Drawing.Size ClientSize
		{
			get{ 
				return base.ClientSize;
			}
			set{ 
				base.ClientSize = value;
				CalculateAspectRatio();
			}
		}
		/// <summary>
		/// Exposed as 1..100 and stored as a fraction. Values outside (0, 100] are ignored, so
		/// setting 25 stores 0.25 and setting 0 keeps the previous value.
		/// </summary>
		public float MinFormSizeInScreenPercent
		{
			get{ return _minFormSizeInVideoPercent * 100.0f;}
			set{
				if( value > 0 && value <= 100 )
					_minFormSizeInVideoPercent = value / 100.0f;
			}
		}
		/// <summary>
		/// The form is measured along the dimension that limits it on screen: width when its ratio
		/// is at least the screen's, otherwise height. Example: a 1920x1040 working area (ratio
		/// about 1.85) and an 800x600 form (ratio 1.33) use height. With the default 10% the
		/// minimal threshold is 104, so a height of 600 gives Normal.
		/// </summary>
		public FormWindowSize WindowSize
		{
			get
			{
				if ( _formAspectRatio >= _screenAspectRatio )
				{
					if( Width >= _screenWidth)
						return FormWindowSize.Maximal;
					if( Width <= (int) ( _screenWidth * _minFormSizeInVideoPercent) )
						return FormWindowSize.Minimal;
					return FormWindowSize.Normal;
				}
				else
				{
					if ( Height >= _screenHeight)
						return FormWindowSize.Maximal;
					if( Height <= (int) ( _screenHeight * _minFormSizeInVideoPercent))
						return FormWindowSize.Minimal;
					return FormWindowSize.Normal;
				}
			}
		}
		#endregion
		#region Methods

		/// <summary>
		/// Takes the initial ratio from the default size set by the base constructor.
		/// </summary>
		public AspectRatioForm() : base()
		{
			CalculateAspectRatio();
		}
		#endregion
		[PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
		protected override void WndProc( ref Message pMsg )
		{
			if (_lockedWindow)
			{
				base.WndProc(ref pMsg);
				return;
			}
			{
				// Every case breaks out to the base call at the end, so the handling here only
				// adjusts the message data before default processing.
				switch (pMsg.Msg )
				{
					case 24:
						// Initialize all members 
						InitalizeFormSettings();
						break;
					// Resize message 
					case (int)Win32.WindowsMessage.WM_SIZING:
						Win32.RECT rect = new Win32.RECT();
						rect = (Win32.RECT)System.Runtime.InteropServices.Marshal.PtrToStructure( pMsg.LParam , typeof( Win32.RECT ) );
						// The wParam picks which edge is recomputed: cases 1, 2, 7 and 8 set
						// bottom from the width, cases 3, 5 and 6 set right from the height, and
						// case 4 moves left so the width follows the height. Example: with ratio
						// 1.5, a drag rectangle 300 wide gives bottom = top + 200.
						switch( pMsg.WParam.ToInt32() )
						{
							case 1:
								rect.bottom = (int)( ( (float)( ( rect.right - rect.left ) ) / _formAspectRatio) + rect.top );
								break;;
							case 2:
								rect.bottom = (int)( ( (float)( ( rect.right - rect.left ) ) / _formAspectRatio) + rect.top );
								break;;
							case 3:
								rect.right = (int)( ( (float)( ( rect.bottom - rect.top ) ) * _formAspectRatio ) + rect.left );
								break;;
							case 6:
								rect.right = (int)( ( (float)( ( rect.bottom - rect.top ) ) * _formAspectRatio ) + rect.left );							
								break;;
							case 4:
								// top - bottom is the negative height, so this is right - height *
								// ratio, which keeps the right edge fixed.
								rect.left = (int)( ( (float)( ( rect.top - rect.bottom ) ) * ( _formAspectRatio) ) + rect.right );
								break;;
							case 5:
								rect.right = (int)( ( (float)( ( rect.bottom - rect.top ) ) * _formAspectRatio )  + rect.left );							
								break;;
							case 7:
								rect.bottom = (int)( ( (float)( ( rect.right - rect.left ) ) / _formAspectRatio) + rect.top );
								break;;
							case 8:
								rect.bottom = (int)( ( (float)( ( rect.right - rect.left ) ) / _formAspectRatio) + rect.top );
								break;
							default:
								break;
						}	
						// Writes the adjusted rectangle back into the message's memory so the drag
						// uses it.
						System.Runtime.InteropServices.Marshal.StructureToPtr( rect , pMsg.LParam , true );
						break;
					// Size message 
					case 5:
						this.Invalidate();
						break;
					// Message sent at starttime and when resizing to set min/ max values
					case (int)Win32.WindowsMessage.WM_GETMINMAXINFO:
						// Skipped until the screen size has been read, because the limits below
						// are built from those screen fields.
						if ( _lockedWindow == false && _isInitalSize == false )
						{
							Win32.MINMAXINFO minmaxinfo = new Win32.MINMAXINFO();
							IntPtr pointer = pMsg.LParam;
							// Transforms pointer to MINMAXINFO struct 
							minmaxinfo = (Win32.MINMAXINFO)System.Runtime.InteropServices.Marshal.PtrToStructure( pointer , typeof( Win32.MINMAXINFO ) );
							minmaxinfo.ptMaxPosition.x = 0;	
							minmaxinfo.ptMaxPosition.y = 0;
							// Example: a 1600x900 working area (ratio 1.78) and a form ratio of
							// 2.0 take the landscape branch. That gives a maximum of 1600x800 and,
							// with the default 10%, a minimum track size of 160x80.
							if ( _formAspectRatio >= _screenAspectRatio )
							{
								// Landscape mode 
								minmaxinfo.ptMaxSize.x = _screenWidth;
								minmaxinfo.ptMaxSize.y = (int)( minmaxinfo.ptMaxSize.x / _formAspectRatio );
								minmaxinfo.ptMinTrackSize.x = (int)( _screenWidth * _minFormSizeInVideoPercent );
								minmaxinfo.ptMinTrackSize.y = (int)( minmaxinfo.ptMinTrackSize.x / _formAspectRatio );
								minmaxinfo.ptMaxTrackSize.x = _screenWidth;
								minmaxinfo.ptMaxTrackSize.y = (int)( _screenWidth / _formAspectRatio );
							}
							else
							{
								// Portait mode 
								minmaxinfo.ptMaxSize.y = _screenHeight;
								minmaxinfo.ptMaxSize.x = (int)( minmaxinfo.ptMaxSize.y * _formAspectRatio );
								minmaxinfo.ptMinTrackSize.y = (int)( _screenHeight * _minFormSizeInVideoPercent );
								minmaxinfo.ptMinTrackSize.x = (int)( minmaxinfo.ptMinTrackSize.y * _formAspectRatio );
								minmaxinfo.ptMaxTrackSize.y = _screenHeight;
								minmaxinfo.ptMaxTrackSize.x = (int)( _screenHeight * _formAspectRatio );
							}
							System.Runtime.InteropServices.Marshal.StructureToPtr( minmaxinfo , pMsg.LParam , true );
						}
						break;
					default:
						break;
				}
				base.WndProc(ref pMsg);
			}
		}
		#region Protected Methods
		/// <summary>
		/// Reads the working area only on the first call. After that _isInitalSize stays false and
		/// later calls change nothing.
		/// </summary>
		protected virtual void InitalizeFormSettings()
		{
			if ( LockedWindow )
				return;

			if ( _isInitalSize == true )
			{				
				_screenWidth = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width;
				_screenHeight = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height;
				_screenAspectRatio = ( (float) _screenWidth / (float)_screenHeight );
				_isInitalSize  = false;
			}
		}
		/// <summary>
		/// A zero height leaves the previous ratio in place instead of dividing by zero. Before the
		/// first successful call the ratio is 0.
		/// </summary>
		protected virtual void CalculateAspectRatio()
		{
			if ( LockedWindow )
				return;
			if( this.Height != 0 )
				_formAspectRatio = (float)this.Width / (float)this.Height;
		}
		#endregion 
		#endregion
		#region Private Members
		#region Member Variables
		private float _minFormSizeInVideoPercent = DEF_FORMSIZE_SCREEN_PCT;
		private bool _isInitalSize = true;
		public  bool _lockedWindow = false;
		private float _formAspectRatio;
		protected float _screenAspectRatio;
		protected int _screenWidth;
		protected int _screenHeight;
		/// <summary>
		/// 10% of the screen dimension, stored as a fraction in the same form
		/// MinFormSizeInScreenPercent uses.
		/// </summary>
		protected const float DEF_FORMSIZE_SCREEN_PCT = 0.1f;
		#endregion 
		#region Private Methods
		/// <summary>
		/// Moves the form to screen coordinates 0,0.
		/// </summary>
		public void ResertPosition()
		{			
			this.Top = 0;
			this.Left = 0;
		}
		#endregion
		#endregion
	}
}
