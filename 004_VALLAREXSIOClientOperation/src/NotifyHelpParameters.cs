/*
 * Decodes a help window's title, column, line, horizontal and vertical size and content from
 * elements 4 to 9 of the parameter array. It builds a fresh "HelpRender" layout for the current
 * project and hands the values to the help render it gets for that layout. Then it shows the
 * render and returns an empty result.
 */
#region Using

using System;
using System.Windows.Forms;

using VALLAREX.SIO.Client.Libraries.Utilities;
using VALLAREX.SIO.Client.Layout;
using VALLAREX.SIO.Client.Render;
#endregion

namespace VALLAREX.SIO.Client.Operation
{

	/// <summary>
	/// Riceve i parametri dell'help e lo visualizza.
	/// </summary>
	public class NotifyHelpParameters : Operation
	{



		/// <summary>
		/// Costruttore.
		/// </summary>
		public NotifyHelpParameters()
		{
		}

		/// <summary>
		/// Esegue il comando.
		/// </summary>
		/// <param name="pMessage">Messaggio contenuto nel comando.</param>
		/// <returns>Il risultato dell'esecuzione del comando.</returns>
		public override IOperationResult ExecuteCommand (IOperationMessage pMessage)
		{

			System.Array parametri = (System.Array)pMessage.GetParameter("pParameter").Value;
			string title = Utils.BAToStringRaw((byte[])parametri.GetValue(4));
			// int.Parse accepts surrounding spaces but throws FormatException on empty or
			// non-numeric text, so a bad coordinate aborts before any layout is built.
			int column = int.Parse(Utils.BAToString((byte[])parametri.GetValue(5)));
			int line = int.Parse(Utils.BAToString((byte[])parametri.GetValue(6)));
			int hSize = int.Parse(Utils.BAToString((byte[])parametri.GetValue(7)));
			int vSize = int.Parse(Utils.BAToString((byte[])parametri.GetValue(8)));
			string content = Utils.BAToStringRaw((byte[])parametri.GetValue(9));

			_layout = new SispacLayout(_project, "HelpRender", "");
			_render = (SispacNewHelpRender)RenderFactory.GetRender(this._layout);
			((SispacNewHelpRender)this._render).SetHelpParameters(title, column, line, hSize, vSize, content);
			this._render.Show(this._layout);


			this.b = new OperationResult();
			return this.b;
		
		}

      

	}// classe
}// Namespace
