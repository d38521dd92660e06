#region Using

using System;
using System.Windows.Forms;

using VALLAREX.ExceptionHandlers;

using VALLAREX.SIO.Client.Libraries.Utilities;
using VALLAREX.SIO.Client.Libraries.Const;
using VALLAREX.SIO.Client.Layout;
using VALLAREX.SIO.Client.Render;
using VALLAREX.SIO.Client.Libraries.Windows.Forms;
#endregion

namespace VALLAREX.SIO.Client.Operation
{
	/// <summary>
	/// Descrizione della classe 'Grid'.
	/// </summary>
	public class Grid : Operation
	{

		protected IOperationResult _result = null;

		/// <summary>
		/// Costruttore
		/// </summary>
		public Grid()
		{
		}


		/// <summary>
		/// Esegue il comando.
		/// </summary>
		/// <param name="pMessage">Messaggio contenuto nel comando.</param>
		/// <returns>Il risultato dell'esecuzione del comando.</returns>
		public override IOperationResult ExecuteCommand (IOperationMessage pMessage)
		{
			// The command does nothing except return a new empty result.
			_result = new OperationResult();
			return _result;
		}




		/// <summary>
		/// Carica un nuovo render e rende le sue risorse
		/// utilizzabili.
		/// </summary>
		/// <param name="pParametri">Dati per la costruzione del layout associato al render /</param>
		private void LoadRender(System.Array pParametri)
		{
			// Seleziono il triple a cui associare il layout
			_render =  RenderFactory.GetRender(_layout);

			// Avvio il triple
			_render.Show(_layout);
		}


	} // Classe
} // Namespace
