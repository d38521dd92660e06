/*
 * Handles four scroll commands on a named panel. It reads the operation code from element 3, the
 * layout id from element 4 and the panel name from element 5, then looks the panel up in the
 * layout's ControlsHashtable. Each code maps to a Direction, and ScrollPanel moves the panel's
 * vertical scroll position. A missing or non-panel control is ignored, and an empty result is
 * still returned.
 */
#region Using

using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;

using VALLAREX.SIO.Client.Libraries.Utilities;
using VALLAREX.SIO.Client.Libraries.Const;
using VALLAREX.SIO.Client.Layout;
using VALLAREX.SIO.Client.Render;
using VALLAREX.SIO.Client.Libraries.Windows.Forms;
#endregion

namespace VALLAREX.SIO.Client.Operation
{
	/// <summary>
	/// Descrizione della classe 'ScrollDown'.
	/// </summary>
	public class ScrollDown : Operation
	{
		#region membri
		protected IOperationResult _result = null;

		protected enum Direction
		{
			Home,
			Up,
			Down,
			End
		}
		#endregion

		#region costruttori e distruttori
		/// <summary>
		/// Costruttore
		/// </summary>
		public ScrollDown() : base()
		{
		}
		#endregion


		#region interfaccia pubblica
		/// <summary>
		/// Esegue il comando.
		/// </summary>
		/// <param name="pMessage">Messaggio contenuto nel comando.</param>
		/// <returns>Il risultato dell'esecuzione del comando.</returns>
		public override IOperationResult ExecuteCommand (IOperationMessage pMessage)
		{
			System.Array parametri = (System.Array)pMessage.GetParameter("pParameter").Value;
             string opType = Utils.BAToString((byte[])parametri.GetValue(3));
             string blockName = Utils.BAToString((byte[])parametri.GetValue(4));
             string panelName = Utils.BAToString((byte[])parametri.GetValue(5));


             SispacXmlLayout sxl = (SispacXmlLayout)SispacLayoutManager.GetLayout(blockName);

             Hashtable controls = sxl.ControlsHashtable;
             Control ctrl = (Control)controls[panelName];
             // The is test is also false for a null lookup, so an unknown panel name does nothing.
             if (ctrl is System.Windows.Forms.Panel)
             {
                 if (opType.Equals("0002"))
                 {	//home
                     ScrollPanel((Panel)ctrl, Direction.Home);
                 }
                 else if (opType.Equals("0003"))
                 {	//pageup
                     ScrollPanel((Panel)ctrl, Direction.Up);
                 }
                 else if (opType.Equals("0004"))
                 {	//pagedown
                     ScrollPanel((Panel)ctrl, Direction.Down);
                 }
                 else
                 {	//end ("0005")
                     ScrollPanel((Panel)ctrl, Direction.End);
                 }
                 Application.DoEvents();
             }
			
			return new OperationResult();
		}

		/// <summary>
		/// Scorre il pannello nella direzione indicata.
		/// </summary>
		/// <param name="pPanel">Pannello da scorrere.</param>
		/// <param name="pDirection">Direzione dello scorrimento.</param>
		protected void ScrollPanel(Panel pPanel, Direction pDirection)
		{
			// ExecuteCommand only passes non-null panels, so this check covers other callers of
			// this protected method.
			Panel vertPan = pPanel;
			if(vertPan!=null)
			{
				if(pDirection==Direction.Home)
				{
					vertPan.AutoScrollPosition = new System.Drawing.Point(0,0);
				}
				else if (pDirection==Direction.Up)
				{
					// The AutoScrollPosition getter reports negative offsets while the setter
					// takes positive ones, hence Math.Abs. For example, scrolled 300 px with a 200
					// px tall panel, Y reads -300 and is set to 300 - 200 = 100. X is always reset
					// to 0, so each command also returns horizontal scrolling to the left.
					vertPan.AutoScrollPosition = new System.Drawing.Point(0,Math.Abs(vertPan.AutoScrollPosition.Y)-(vertPan.Height));
				}
				else if (pDirection==Direction.Down)
				{
					vertPan.AutoScrollPosition = new System.Drawing.Point(0,Math.Abs(vertPan.AutoScrollPosition.Y)+(vertPan.Height));
				}
				else if (pDirection==Direction.End)
				{
					// DisplayRectangle.Height is past the largest offset, and the control limits
					// the position to the furthest one it can reach.
					vertPan.AutoScrollPosition = new System.Drawing.Point(0,vertPan.DisplayRectangle.Height);
				}
				Application.DoEvents();
			}
		}
		#endregion

	} // classe
} // namespace
