/*
 * Manages one button panel through three calls that must come in order. CreaPuls builds the panel
 * from a list string and a partner count, and links it to the main form's owner. AddPuls then adds
 * one trimmed partner name per call. VisualizzaPuls shows the panel, writes the chosen answer back
 * into parameter slot 4 as a two-byte value, and redraws the 80 by 24 main screen. The panel is
 * held in a static field, so calling AddPuls or VisualizzaPuls before CreaPuls fails.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.XPath;
using System.Xml.Xsl;

using VALLAREX.SIO.Client.Layout;
using VALLAREX.SIO.Client.Libraries.Windows.Forms;
using VALLAREX.SIO.Client.Render;
using VALLAREX.SIO.Client.Operation;

namespace VALLAREX.SIO.Client.Operation {
	/// <summary>
	/// Descrizione di riepilogo per BPulsant.
	/// </summary>
	public class BPulsant : Operation {
		#region Variabili protette
		/// <summary>
		/// Shared by every instance, so a panel made by CreaPuls on one instance is the one the
		/// other calls use.
		/// </summary>
		protected static SIOPulsanti _sioPulsanti;
		protected IOperationResult _result;
		#endregion

		public BPulsant() { }
		#region Metodi ereditati dalla classe astratta Operation
		/// <summary>
		/// The generic entry point does no work; the real work is in the three named methods.
		/// </summary>
		public override IOperationResult ExecuteCommand(IOperationMessage pMessage) { return new OperationResult(); }
		#endregion

		public IOperationResult CreaPuls(IOperationMessage pMessage) {
			_result = new OperationResult();
			Array par = (Array) pMessage.GetParameter("pParameter").Value;
		
			Int32 numPartner	= Client.Libraries.Utilities.Utils.BAToInt((byte[]) par.GetValue(4), true);
			String lista		= Client.Libraries.Utilities.Utils.BAToString((byte[]) par.GetValue(5));

			_layout = new SispacLayout(_project, "SispacRender", "", null);
			_render = RenderFactory.GetRender(_layout);

			_sioPulsanti = new SIOPulsanti(lista, numPartner);

			if (_render != null) {
				// The status-line message is cleared only when the SoldeBexLight setting is off.
				if (!Client.Libraries.Utilities.SIOParameter.SoldeBexLight) {
					(((SispacMainRender) _render)).DisplayLinea24Msg("");
				}
				_sioPulsanti.SetOwner(((SispacRender) (((SispacMainRender) _render)))._mainForm.Owner);
			}
			return _result;
		}

		public IOperationResult AddPuls(IOperationMessage pMessage) {
			_result = new OperationResult();
			Array par = (Array) pMessage.GetParameter("pParameter").Value;
			
			String partner = Client.Libraries.Utilities.Utils.BAToString((byte[]) par.GetValue(4)).Trim();

			_sioPulsanti.AddPuls(partner);

			return _result;
		}

		public IOperationResult VisualizzaPuls(IOperationMessage pMessage) {
			_result = new OperationResult();
			Array par = (Array) pMessage.GetParameter("pParameter").Value;
			
			int respPuls = _sioPulsanti.VisualizzaPuls();

			// The answer goes back to the caller in slot 4 as two bytes.
			par.SetValue (Client.Libraries.Utilities.Utils.IntToBA(respPuls,2), 4);

			// A fresh main layout and render are fetched so the whole screen area can be marked
			// invalid and redrawn after the panel closes.
			_layout = new SispacLayout(_project, "SispacRender", "", null);
			_render = RenderFactory.GetRender(_layout);

			( ((SispacRender) ((SispacMainRender) _render)) ).SetInvalidateArea(new Rectangle(0, 0, 80, 24));
			(((SispacMainRender) _render)).Show(null);

			return _result;
			}

	}
}
