/*
 * Shows a two-button message box built from positional byte-array parameters 4 to 8: title, text,
 * image and two button captions. The answer is not returned in the result. Instead, the string
 * from Show is written back into slot 3 of the same parameter array. The render is then redrawn,
 * and its keyboard buffer is emptied so that keys pressed in the box are not read as later input.
 * The returned OperationResult is always empty.
 */
using System;
using System.Windows.Forms;
using VALLAREX.SIO.Client.Layout;
using VALLAREX.SIO.Client.Libraries.Utilities;
using VALLAREX.SIO.Client.Render;

namespace VALLAREX.SIO.Client.Operation
{
	public class BMsgBox: Operation
	{
		protected IOperationResult _result;

		public BMsgBox(): base() {}

		public override IOperationResult ExecuteCommand(IOperationMessage pMessage)
		{
			// SE HO IL TIMER, DEVO FERMARLO
			if (_displayTimer != null && _displayTimer.Enabled)
			{
				_displayTimer.Stop();
			}

			_result = new OperationResult();

			//Estrazione parametri
			Array parametri = (Array)pMessage.GetParameter("pParameter").Value;
			string title    = Utils.BAToString((byte[])parametri.GetValue(4));
			string text  = Utils.BAToString((byte[])parametri.GetValue(5));
			string img   = Utils.BAToString((byte[])parametri.GetValue(6));
			string btn1  = Utils.BAToString((byte[])parametri.GetValue(7));
			string btn2  = Utils.BAToString((byte[])parametri.GetValue(8));

			_layout = new SispacLayout(_project, "SispacRender", "",(System.IO.Stream) null);
			_render = RenderFactory.GetRender(_layout);

			// 3.1.12 Evito che la message box arrivi prima della riga 24
			if( _render != null && !SIOParameter.SoldeBexLight)
                ((SispacMainRender) _render).DisplayLinea24Msg("");
            
			// The box is shown only after the line-24 message is cleared, when the mode is not
			// SoldeBexLight.
			BMessageBox tbmbox = new BMessageBox(title,
				text,
				img,
				btn1,
				btn2);

			// Azzero gli eventuali tasti funzione premuti nel 
			// messaggio precedente (tipo messaggio di errore )
			parametri.SetValue(Utils.StringToBA(tbmbox.Show()),3);
			// 3.0 (131) AFTER refresh sotto
			((SispacMainRender) _render).ResetInvalidateArea();

			// SoldeBexLight mode redraws through Show with no layout; otherwise the main render is
			// refreshed.
			if (SIOParameter.SoldeBexLight)
			{
				((SispacRender)_render).Show((ILayout)null);
			}
			else // 3.0 (131) convenzionale
			{
				((SispacMainRender)_render).Refresh();
			}

			// 3.0 (131) serve!
			((SispacMainRender)_render).EmptyKeyboardBuffer();

			return _result;
		}
	}
}
