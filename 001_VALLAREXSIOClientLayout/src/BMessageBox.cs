/*
 * Wraps a Windows Forms message box behind one-letter string codes. The constructor turns the
 * codes for buttons, icon and default button into MessageBox enums, and Show displays the box and
 * turns the clicked result back into a letter. A code that matches no case leaves its field at the
 * enum's zero value, so an unknown button code gives OK, an unknown icon code gives no icon and
 * the default button is Button1.
 */
using System;
using System.Windows.Forms;


namespace VALLAREX.SIO.Client.Layout
{
	/// <summary>
	/// Summary description for BMessageBox.
	/// </summary>
	public class BMessageBox
	{
		protected string _text;
		protected string _caption;
		protected MessageBoxButtons _buttons;
		protected MessageBoxIcon _icon;
		protected MessageBoxDefaultButton _defaultButton;

		public BMessageBox()
		{
			
		}

		/// <summary>
		/// Passes an empty default-button code, so the default-button switch is skipped and Button1
		/// is used.
		/// </summary>
		public BMessageBox(string pText, string pCaption, string pButtons, string pIcon) : this(pText, pCaption, pButtons, pIcon, "")
		{
		}

		public BMessageBox(string pText, string pCaption, string pButtons, string pIcon, string pDefaultButton)
		{
			_text = pText;
			_caption = pCaption;

			switch (pButtons)
			{
			case "a":
				_buttons = MessageBoxButtons.OK;
				break;
			case "b":
				_buttons = MessageBoxButtons.OKCancel;
				break;
			case "c":
				_buttons = MessageBoxButtons.RetryCancel;
				break;
			case "d":
				_buttons = MessageBoxButtons.YesNo;
				break;
			case "e":
				_buttons = MessageBoxButtons.YesNoCancel;
				break;
			default:
				break;
			}

			switch (pIcon)
			{
			case "a":
				_icon = MessageBoxIcon.Exclamation;
				break;
			case "b":
				_icon = MessageBoxIcon.Asterisk;
				break;
			case "c":
				_icon = MessageBoxIcon.Question;
				break;
			case "d":
				_icon = MessageBoxIcon.Hand;
				break;
			default:
				break;
			}

			// pDefaultButton must not be null, because Equals is called on it.
			if (!pDefaultButton.Equals(""))
			{
				switch (pDefaultButton)
				{
				case "1":
					_defaultButton = MessageBoxDefaultButton.Button1;
					break;
				case "2":
					_defaultButton = MessageBoxDefaultButton.Button2;
					break;
				case "3":
					_defaultButton = MessageBoxDefaultButton.Button3;
					break;
				// Any code other than "2" or "3" selects Button1.
				case "4":
					_defaultButton = MessageBoxDefaultButton.Button1;
					break;
				default:
					_defaultButton = MessageBoxDefaultButton.Button1;
					break;
				}
			}

		}

		public string Show()
		{
			DialogResult res = MessageBox.Show(_text,_caption,_buttons,_icon,_defaultButton);
			// Processes the queued window messages before the result is translated.
			Application.DoEvents();

			// The result letters differ from the button codes: Retry a, OK b, Cancel c, Yes d, No
			// e. Any other result, such as Abort or Ignore, returns "".
			if (res == DialogResult.Retry)
				return "a";
			if (res == DialogResult.OK)
				return "b";
			if (res == DialogResult.Cancel)
				return "c";
			if (res == DialogResult.Yes)
				return "d";
			if (res == DialogResult.No)
				return "e";
			return "";
		}
	}
}
