/*
 * Drives one progress-bar window shared by all instances through a status code read from the
 * parameter array. Status 0 creates the window, status 1 updates its message and step, and status
 * 2 closes it and clears the static reference. Calls with status 1 or 2 therefore need an earlier
 * status 0 call, or they throw. After a status 0 call, and after any status outside 0 to 2 while a
 * window exists, a main layout and render are built, the window is attached to the main form's
 * owner and shown, and the main render is redrawn. An abort from the window changes the result
 * code to 9.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Xml.XPath;
using System.Xml.Xsl;

using VALLAREX.SIO.Client.Layout;
using VALLAREX.SIO.Client.Render;
using VALLAREX.SIO.Client.Libraries.Windows.Forms;
using VALLAREX.SIO.Client.Operation;

namespace VALLAREX.SIO.Client.Operation {
	public class BProgressBar : Operation {
		#region Costanti
		/// <summary>
		/// Result code written into the pending result when the window raises Abort.
		/// </summary>
		public const int ABORT_CODE = 9;
		#endregion
		
		#region Variabili protected
		/// <summary>
		/// Static, so the window created by a status 0 call outlives this instance and is reused by
		/// later status 1 and 2 calls.
		/// </summary>
		protected static SIOProgerssBar		_progressBarForm;
		protected IOperationResult			_result;
		#endregion
		
		public BProgressBar() {	}

		#region Metodi ereditati dalla classe IOperation
		public override IOperationResult ExecuteCommand(IOperationMessage pMessage) {
			// Stops the inherited display timer, if it is running, before the window is changed.
			if (_displayTimer != null && _displayTimer.Enabled == true) {
				_displayTimer.Stop();
			}

			this._result = new OperationResult ();
			// The default code is 1; the Abort handler may later overwrite it on this same object.
			this._result.ResultCode = 1;
	
			Array		par			= (Array) pMessage.GetParameter("pParameter").Value;
			// Values are read in a fixed order from slot 3: status, title, text, message, maximum,
			// initial value, step and step interval, so slots 3 to 10 must all be present.
			int			iPar		= 3;
			Int32		status		= Client.Libraries.Utilities.Utils.BAToInt((byte[]) par.GetValue(iPar++), true);
			String		progTitle	= Client.Libraries.Utilities.Utils.BAToString((byte[]) par.GetValue(iPar++));
			String		progTxt		= Client.Libraries.Utilities.Utils.BAToString((byte[]) par.GetValue(iPar++));
			String		progMsg		= Client.Libraries.Utilities.Utils.BAToString((byte[]) par.GetValue(iPar++));
			Int32		maxVal		= Client.Libraries.Utilities.Utils.BAToInt((byte[]) par.GetValue(iPar++), true);
			Int32		iniVal		= Client.Libraries.Utilities.Utils.BAToInt((byte[]) par.GetValue(iPar++), true);
			Int32		step		= Client.Libraries.Utilities.Utils.BAToInt((byte[]) par.GetValue(iPar++), true);
			Int32		stepInt		= Client.Libraries.Utilities.Utils.BAToInt((byte[]) par.GetValue(iPar++), true);

			if (status == 0) {
				// Automatic stepping is used only when both the step and the interval are
				// positive; for example step 5 with interval 0 takes the four-argument
				// constructor.
				if (stepInt > 0 && step > 0) {
					_progressBarForm = new SIOProgerssBar (progTitle, progTxt, progMsg, maxVal, iniVal, step, stepInt);
				}
				else {
					_progressBarForm = new SIOProgerssBar (progTitle, progTxt, progMsg, maxVal, iniVal);
				}
				// The handler writes into whatever result object is current on this instance when
				// the abort fires.
				_progressBarForm.Abort += new SIOProgerssBar.CommandHandler(ProgressBarForm_Abort);
			}

			if (status == 1) {
				if (_progressBarForm == null) {
					throw new Exception ("progressBarForm null; non è stata fatta la chiamata con Status = 0\n");
				}
				else {
					// Pending window messages are processed first so the window is current before
					// it is updated or closed.
					Application.DoEvents();
					_progressBarForm.SetMessage (progMsg);
					_progressBarForm.PerformStep (iniVal, maxVal, stepInt, step);
				}
				return this._result;
			}

			if (status == 2) {
				if (_progressBarForm == null) {
					throw new Exception ("progressBarForm null; non è stata fatta la chiamata con Status = 0\n");
				}
				else {
					Application.DoEvents();
					_progressBarForm.Close();
					_progressBarForm = null;
				}
				return this._result;
			}

			// A status outside 0 to 2 with no window does nothing but return the default result.
			if (_progressBarForm == null) {
				return this._result;
			}

			_layout = new SispacLayout(_project, "SispacRender", "", null);
			_render = RenderFactory.GetRender(_layout);
			if (_render != null)
			{
				// The progress window takes the main form's owner, so it belongs to the same
				// window as the main screen.
				_progressBarForm.SetOwner(((SispacMainRender)_render)._mainForm.Owner);
			}
			_progressBarForm.Show();
			((SispacMainRender) _render).ResetInvalidateArea();
		
			((SispacMainRender)_render).Show(null);
			((SispacMainRender)_render).EmptyKeyboardBuffer();
			return this._result;
		}
		#endregion

		#region Methods

		private void ProgressBarForm_Abort()
		{
			this._result.ResultCode = ABORT_CODE;
		}
		#endregion

	}
}
