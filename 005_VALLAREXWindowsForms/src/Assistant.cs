/*
 * An abstract control filled by one PopupButton. Its setters pass back color, image and style
 * through to that button. A click on the button raises Activated, flips the shared _selected flag
 * and hands the new value to the subclass through OnSelected. Entering the control raises
 * Activated without changing the flag.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using VALLAREX.Windows.Common;

namespace VALLAREX.Windows.Forms
{
	public abstract class Assistant : Control
	{
		#region Construction
		public Assistant()
		{
			_button						= new PopupButton();
			_button.Style				= VisualStyle.Plain;
			_button.BorderWidth			= 1;
			_button.BackColor			= Color.FromKnownColor( KnownColor.Control );		//System color: Button face
			_button.ImageList			= new ImageList();
			_button.ImageList.TransparentColor	= Color.Magenta ;
			// The same bitmap is added twice so that slots 0 and 1 both exist, because the Image
			// property reads slot 0 and overwrites both slots.
			_button.ImageList.Images.Add( ResourceManager.LoadBitmap(this.GetType(), "VALLAREX.Windows.Resources.ImagesAssistant.bmp"), Color.Magenta );
			_button.ImageList.Images.Add( ResourceManager.LoadBitmap(this.GetType(), "VALLAREX.Windows.Resources.ImagesAssistant.bmp"), Color.Magenta );
			_button.ImageIndexEnabled	= 0;
			_button.ImageIndexDisabled	= -1;
			_button.Location			= new Point(0, 0);
			_button.Click				+= new EventHandler( OnClick );
			Controls.Add( _button );

			Enter						+= new EventHandler( OnEnter );
			_selected					= false;
		}
		#endregion

		#region Properties
		public override Color BackColor
		{
			get { return base.BackColor; }
			set	
			{
				base.BackColor = value;
				_button.BackColor = base.BackColor;
			}
		}

		public Image Image
		{
			get { return _button.ImageList.Images[0]; }
			set
			{
				_button.ImageList.Images[0] = value;
				_button.ImageList.Images[1] = value;
			}
		}

		public VisualStyle Style
		{
			get { return _button.Style; }
			set { _button.Style = value; }
		}
		#endregion

		#region Events
		public event	EventHandler			Activated;
		#endregion

		#region Overridables
		protected override void OnLayout(LayoutEventArgs pLevent)
		{
			// The button is resized to the control's Size on every layout, so it always covers the
			// whole control.
			_button.Size	= Size;

			base.OnLayout(pLevent);
		}
		protected abstract void OnSelected(bool pSelected);
		#endregion

		#region Eventhandler implementation
		protected void OnClick(object pSender, EventArgs pArgs)
		{
			// Activated is raised first, with null args, and the toggle follows it.
			if (Activated != null)
				Activated(this, null);
			// _selected starts false, so the first click passes true, the second false, and so on.
			_selected = !_selected;
			OnSelected(_selected);
		}

		private void OnEnter(object sender, System.EventArgs e)
		{
			// Focus entry only raises Activated and leaves _selected unchanged.
			if (Activated != null)
				Activated(this, null);
		}
		#endregion

		#region Members
		protected	PopupButton		_button;
		protected	bool			_selected;
		#endregion
	}
}
