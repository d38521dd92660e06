using System;
using VALLAREX.ExceptionHandlers;
using VALLAREX.SIO.Client.Layout;
using VALLAREX.SIO.Client.Libraries.Utilities;
using Output = VALLAREX.SIO.Client.Layout.Layout;

namespace VALLAREX.SIO.Client.Layout
{
	/// <summary>
	/// FormatManager's summary description for SDFFormatManager.
	/// </summary>
	public class BarcHelpLayoutManager : SispacLayoutManager
	{
		#region METODI

		#region MANAGER
		/// <summary>
		/// Se l'identificativo del campo non fa parte dei formati in cache allora viene aperto un
		/// formato in memoria, altrimenti viene restituito il riferimento di quello corrente.
		/// Questo evita l'apertura di moltissimi file.
		/// </summary>
		/// <remarks>
		/// In questo caso il formato viene conservato come un formato globale per l'applicazione
		/// </remarks>
		public bool Open(ILayoutIdentifier pLayoutId)
		{
			string id = pLayoutId.GetId();
			// Creates each help form only once; after that the cached instance is kept.
			if (_openedFormats[id] == null)
			{
				try
				{
					// Formati sispac
					ILayout layout = null;
					if (pLayoutId.GetId().Equals("SispacBarcHelpRender"))
					{
						layout = new BarcHelpLayout(pLayoutId.GetProject(), id, "");
					}
					else if (pLayoutId.GetId().Equals("SispacBarcHelpEcpRender"))
					{
						layout = new BarcHelpEcpLayout(pLayoutId.GetProject(), id, "");
					}
					// An id other than the two known render ids caches null, and every later call
					// then tries to create it again.
					_openedFormats.Add(id, layout);
				}
				catch (Exception ex)
				{
					ExceptionDispatcher.Handle(ex);
				}
			}
			// Always returns true, even when creation failed.
			return true;
		}
		#endregion

		#endregion
	}
}
