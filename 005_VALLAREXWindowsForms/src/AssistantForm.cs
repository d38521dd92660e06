/*
 * A borderless form kept out of the taskbar, paired with a ShadowForm that sits _shadowLength
 * pixels down and to the right. Visible shows or hides both forms together, and each layout moves
 * the shadow. Enter calls the subclass's OnSelected, and Escape goes through OnDeactivate to raise
 * Deactivated.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using VALLAREX.Windows.Common;

namespace VALLAREX.Windows.Forms
{
	internal abstract class AssistantForm : Form
	{
		public AssistantForm()
		{
			ShowInTaskbar	= false;
			FormBorderStyle = FormBorderStyle.None;
			_shadowForm		= new ShadowForm(_shadowLength);
		}

		#region Properties
		public new bool		Visible
		{
			get { return base.Visible; }
			set
			{
				_shadowForm.Visible = value;
				base.Visible = value;
			}
		}
		#endregion

		#region Events
		public event EventHandler	Deactivated;
		#endregion

		#region Overridables
		protected override void OnLayout(LayoutEventArgs pLevent)
		{
			Application.DoEvents();
			_shadowForm.Size			= Size;
			// A form at (100, 50) with the length of 4 puts its shadow at (104, 54).
			_shadowForm.Location		= new Point(Location.X + _shadowLength, Location.Y + _shadowLength);

			base.OnLayout(pLevent);
		}
		
		protected override void OnPaint(PaintEventArgs pArgs)
		{
			Rectangle client	= new Rectangle(0, 0, ClientRectangle.Width, ClientRectangle.Height);

			Pen blackPen		= new Pen(Color.Black);
			try
			{
				// DrawRectangle covers width+1 by height+1 pixels, so one is taken off to keep the
				// right and bottom edges visible.
				client.Width	-= 1;
				client.Height	-= 1;
				pArgs.Graphics.DrawRectangle(blackPen, client);
			}
			finally
			{
				blackPen.Dispose();
			}

			base.OnPaint(pArgs);
		}

		protected virtual void OnKeyPress(object pSender, KeyPressEventArgs pArgs)
		{
			switch (pArgs.KeyChar)
			{
				// Character 13 is Enter and 27 is Escape.
				case (char)13 :
					OnSelected(this, null);
					break;
				case (char)27 :
					OnDeactivate(pArgs);
					break;
			}

			base.OnKeyPress(pArgs);
		}

		protected override void OnDeactivate(EventArgs pArgs)
		{
			// The base method is not called here; only Deactivated is raised, with null args.
			if (Deactivated != null)
				Deactivated(this, null);
		}
		#endregion

		#region EventHandler implementation
		protected abstract void OnSelected(object pSender, EventArgs pArgs);
		#endregion

		#region Members
		protected	ShadowForm				_shadowForm;
		/// <summary>
		/// Static, so every instance shares one shadow offset.
		/// </summary>
		protected	static	int				_shadowLength = 4;
		#endregion
	}
}
