using System;
using System.Windows.Forms;
using VALLAREX.SIO.Client.Layout;
using VALLAREX.SIO.Client.Render;
using VALLAREX.SIO.Client.Libraries.Const;
using VALLAREX.SIO.Client.Libraries.Utilities;
using VALLAREX.Windows;

namespace VALLAREX.SIO.Client.Operation
{
	/// <summary>
	/// Description résumée de GestPopup.
	/// </summary>
	public class GestPopup : Operation
	{
		protected IOperationResult _result;
		protected Array _parametri;
		protected string _layoutId;
		protected SispacXmlLayout _lyt;

		/// <summary>
		/// Costruttore
		/// </summary>
		public GestPopup()
		{
		}

		/// <summary>
		/// Esegui operazione secondo il tipo ricevuto in ingresso
		/// </summary>
		/// <param name="pMessage">Messaggio di operazione</param>
		/// <returns>Risultato dell'operazione</returns>
		public override IOperationResult ExecuteCommand(IOperationMessage pMessage)
		{
			// Parameters are read in order: 4 is the layout id, 5 the window title, 6 the
			// close-button flag.
			int lIndice = 4;
			_parametri = (Array)pMessage.GetParameter("pParameter").Value;
			
			_layoutId = Utils.BAToString((byte[])_parametri.GetValue(lIndice++), new bool[0]);;
			string lTestata = Utils.BAToString((byte[])_parametri.GetValue(lIndice++), new bool[0]);;
		
			_lyt = (SispacXmlLayout)SispacLayoutManager.GetLayout(_layoutId);
			// The title is set before the close-button handling, so it stays even if that fails.
			_lyt.MainContainer.Text = lTestata;

			//Provvedo ad intercettare la richiesta di ESC per abilitare o meno il pulsante "X"
			string lPin1 = Utils.BAToString((byte[])_parametri.GetValue(lIndice), new bool[0]);;
			// Any failure in the close-button handling is swallowed.
			try
			{
				//Permetto la disattivazione del tasto [X]
				if(!(lPin1.Equals("<<NULL>>")))
				{
					if(lPin1.Equals("S"))
					{
						IntPtr lHandle = (((Form)_lyt.MainContainer).Handle);
						Windows.Win32.User32.EnableCloseButton(lHandle.ToInt32(), true);
					}
					else if(lPin1.Equals("N"))
					{
						Windows.Win32.User32.EnableCloseButton(((Form)_lyt.MainContainer).Handle.ToInt32(), false);
					}
				}
			}
			catch
			{
				
			}
			return null;
		}
	}
}
