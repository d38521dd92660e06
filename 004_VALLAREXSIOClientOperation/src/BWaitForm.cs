/*
 * Toggles a wait indicator. When parameter 4 is "1", it shows a bouncing progress-bar wait form
 * with the text from parameter 5 and turns on the wait cursor. Any other value removes the wait
 * form and clears the cursor. Null is always returned.
 */
using System;
using VALLAREX.SIO.Client.Layout;
using VALLAREX.SIO.Client.Libraries.Utilities;
using VALLAREX.SIO.Client.Render;

namespace VALLAREX.SIO.Client.Operation
{
	public class BWaitForm: Operation
	{
		protected IOperationResult _result;

		public BWaitForm(): base() {}

		public override IOperationResult ExecuteCommand(IOperationMessage pMessage)
		{
			//Estrazione parametri
			Array parametri = (Array)pMessage.GetParameter("pParameter").Value;

			string state			= Utils.BAToString((byte[])parametri.GetValue(4));

			if(state.Equals("1"))
			{				
				string text = Utils.BAToString((byte[])parametri.GetValue(5));

				_layout = new SispacLayout(_project, "SispacRender", "",(System.IO.Stream)null);
				_render = RenderFactory.GetRender(_layout);
								
				//USO SEMPRE CWaitForm BOUNCING, invece di tenermi lo stile corrente sispac gif, che sulle reti lente NON FUNZIONA
				VALLAREX.Windows.Forms.CWaitForm.displayWaitFormBouncing(text,string.Empty,VALLAREX.Windows.Forms.waitFormStyle.waitFormProgressBarScrolling, SIOParameter.SIOLabelNormalBackColor);
				((SispacRender)_render).SetWaitCursor(true);
			}
			else
			{
				// This branch does not fetch a render, so it relies on the _render set by an
				// earlier show call.
				VALLAREX.Windows.Forms.CWaitForm.removeWaitForm();
				((SispacRender)_render).SetWaitCursor(false);
			}
			return null;
		}
	}
}
