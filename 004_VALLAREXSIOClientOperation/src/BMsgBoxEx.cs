/*
 * Shows an extended message box with up to four buttons, read from nine positional parameters at
 * indices 4 to 12. The dialog result is turned into a four-digit code and written back into slot 3
 * of the parameter array. The keyboard buffer is then emptied, and null is returned.
 */
using System;
using System.IO;
using System.Windows.Forms;
using VALLAREX.SIO.Client.Layout;
using VALLAREX.SIO.Client.Libraries.Utilities;
using VALLAREX.SIO.Client.Libraries.Windows.Forms;
using VALLAREX.SIO.Client.Render;

namespace VALLAREX.SIO.Client.Operation
{
	public class BMsgBoxEx : Operation
	{			
		protected IOperationResult _result;

		public BMsgBoxEx() : base() {}
		public override IOperationResult ExecuteCommand(IOperationMessage pMessage)
		{
			// SE HO IL TIMER, DEVO FERMARLO
			if (_displayTimer != null && _displayTimer.Enabled)
			{
				_displayTimer.Stop();
			}

			//Estrazione parametri
			Array parametri = (Array)pMessage.GetParameter("pParameter").Value;

			// i starts at 4 and is post-incremented, so title is at 4, the four buttons at 7 to
			// 10, the accept button at 11 and the cancel button at 12. The last read does not
			// increment.
			int i = 4;
			string title    = Utils.BAToString((byte[])parametri.GetValue(i++));
			string text		= Utils.BAToString((byte[])parametri.GetValue(i++));
			string img		= Utils.BAToString((byte[])parametri.GetValue(i++));
			string btn1		= Utils.BAToString((byte[])parametri.GetValue(i++));
			string btn2		= Utils.BAToString((byte[])parametri.GetValue(i++));
			string btn3		= Utils.BAToString((byte[])parametri.GetValue(i++));
			string btn4		= Utils.BAToString((byte[])parametri.GetValue(i++));
			string acceptBtn= Utils.BAToString((byte[])parametri.GetValue(i++));
			string cancelBtn= Utils.BAToString((byte[])parametri.GetValue(i));

			_layout = new SispacLayout(_project, "SispacRender", "",(Stream)null);
			_render = RenderFactory.GetRender(_layout);

			// LANCIO IL DIALOG
			SIOMessageBoxEx wim = new SIOMessageBoxEx();

			// IMPOSTO IL TITOLO
			wim.SetTitle(title);

			// IMPOSTO IL TESTO
			wim.SetText(text);

			// IMPOSTO L'IMMAGINE
			wim.SetImage(int.Parse(img));

			// IMPOSTO I 4 PULSANTI
			wim.SetButton1(btn1);
			// img, acceptBtn and cancelBtn must be numeric strings, or int.Parse throws before the
			// dialog is shown.
			wim.SetButton2(btn2);
			wim.SetButton3(btn3);
			wim.SetButton4(btn4);

			// IMPOSTO IL PULSANTE di DEFAULT
			wim.SetAcceptButton(int.Parse(acceptBtn));

			// IMPOSTO IL PULSANTE DI CHIUSURA (ESC)
			wim.SetCancelButton(int.Parse(cancelBtn));

			//LANCIO IL MESSAGGIO
			DialogResult diaRes;

			// The main form becomes the dialog's owner only when it is a Form; otherwise the
			// dialog opens without an owner.
			if (_render.MainForm is Form)
			{
				diaRes = wim.ShowDialog((Form)_render.MainForm);
			}
			else
			{
				diaRes = wim.ShowDialog();
			}

			// Azzero gli eventuali tasti funzione premuti nel
			// messaggio precedente (tipo messaggio di errore )
			string result = string.Empty;
			// Yes maps to "0001", No to "0002", Abort to "0003" and Cancel to "0004". Any other
			// result, such as OK, leaves result empty.
			if (diaRes == DialogResult.Yes)
			{
				result = "0001";
			}
			else if (diaRes == DialogResult.No)
			{
				result = "0002";
			}
			else if (diaRes == DialogResult.Abort)
			{
				result = "0003";
			}
			else if (diaRes == DialogResult.Cancel)
			{
				result = "0004";
			}
			parametri.SetValue(Utils.StringToBA(result),3);

			// 3.0 (692)
		    ((SispacMainRender) _render).EmptyKeyboardBuffer();

			// Unlike BMsgBox, this returns null, so callers read the answer only from slot 3.
			return null;
		}
	}
}
