#region Using

using System.Windows.Forms;

using VALLAREX.SIO.Client.Libraries.Const;
using VALLAREX.SIO.Client.Layout;
using VALLAREX.SIO.Client.Render;
using VALLAREX.SIO.Client.Libraries.Windows.Forms;
#endregion


namespace VALLAREX.SIO.Client.Operation
{
	/// <summary>
	/// Operazione attiva in termini di richiesta dati a Mainframe.
	/// </summary>
	public class ReadScreen : Operation
	{



		#region Costruttore

		/// <summary>
		/// Costruttore
		/// </summary>
		public ReadScreen() : base()
		{
		}

		#endregion

		#region Proprieta'

		#endregion 

		#region Metodi

		/// <summary>
		/// Esegue il comando.
		/// </summary>
		/// <param name="pMessage">Messaggio contenuto nel comando.</param>
		/// <returns>Il risultato dell'esecuzione del comando.</returns>
		public override IOperationResult ExecuteCommand (IOperationMessage pMessage)
		{

			_render = RenderFactory.GetMainRender();
			this.b = new OperationResult();
			// The result is the main render's current video image; this works only while the main
			// render is a SispacRender.
			this.b.Result = ((SispacRender)this._render).GetWinImage().GetVideoImage();
			

			return this.b;
		}


		#endregion


	} // Classe
} // Namespace
