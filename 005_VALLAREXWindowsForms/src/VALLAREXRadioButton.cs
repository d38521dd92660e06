/*
 * Stores a layout-container string for IWKIControl and rewrites key messages before normal
 * processing. A Tab pressed without Control is turned into Enter. Control presses are tracked in a
 * flag that key-up clears.
 */
using System;
using System.Windows.Forms;



namespace VALLAREX.Windows.Forms
{
	public class VALLAREXRadioButton : RadioButton , IWKIControl 
	{
		#region IWKIControl Membri di

		private bool _ctrl;
		protected string _layoutContainer="";

		public VALLAREXRadioButton	()
		{
			

		}
		public string GetLayoutContainer()
		{
			return _layoutContainer;
		}
		public void SetLayoutContainer( string pValue )
		{
			_layoutContainer = pValue;
		}

		public override bool PreProcessMessage(ref System.Windows.Forms.Message msg) 
		{
			// 0x100 is WM_KEYDOWN; 17, 9 and 13 are the virtual-key codes of Control, Tab and
			// Return.
			if (msg.Msg == 0x100)
			{
                
				if(msg.WParam.ToInt32() == 17) 
					_ctrl = true;
				else if((msg.WParam.ToInt32() == 9)	&& (ModifierKeys & Keys.Control) == 0)  
					msg.WParam = new System.IntPtr(13);
			}
			return base.PreProcessMessage(ref msg);
		}
		
		protected override void OnKeyUp(System.Windows.Forms.KeyEventArgs kevent)
		{
			
			// The flag stays set after a key-up only while Control, alone or with Shift, is still
			// held.
			if (kevent.Modifiers != Keys.Control && kevent.Modifiers != (Keys.Shift | Keys.Control)) {
				_ctrl = false;
			}
			base.OnKeyUp (kevent);
		}
		#endregion
	}
}
