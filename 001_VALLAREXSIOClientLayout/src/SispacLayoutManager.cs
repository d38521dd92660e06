using System;
using System.Collections;
using System.IO;
using VALLAREX.ExceptionHandlers;
using VALLAREX.SIO.Client.Layout;
using VALLAREX.SIO.Client.Libraries.Utilities;
using Output = VALLAREX.SIO.Client.Layout.Layout;

namespace VALLAREX.SIO.Client.Layout
{
	/// <summary>
	/// FormatManager's summary description for SDFFormatManager.
	/// </summary>
	public class SispacLayoutManager : ILayoutManager
	{
		#region ATTRIBUTI INTERNI

		/// <summary>
		/// Hashtable contenenti i formati aperti presso il client, indicizzati per
		/// il loro nome. Possono essere trattati come dei formati globali.
		/// </summary>
		protected static Hashtable _openedFormats = new Hashtable();

		/// <summary>
		/// Boolean che discrimina il funzionamento o meno del formato in modalita'
		/// cache-mode, comunicatagli in fase di inizializzazione.
		/// </summary>
		protected bool _cacheMode = false;

		protected static ILayout _layout;
		#endregion

		#region METODI

		#region STATICI
		/// <summary>
		/// Metodo di inizializzazione del modulo statico
		/// </summary>
		public static void Initialize()
		{
			// Replaces the shared table, which drops every cached form.
			_openedFormats = new Hashtable();
		}

		/// <summary>
		/// Consente l'accesso ai formati aperti presso il client
		/// </summary>
		/// <returns>Mappa di formati</returns>
		public ILayout GetLayout(ILayoutIdentifier pLayoutId)
		{
			string layoutId = pLayoutId.GetId();
			ILayout layout = (ILayout)_openedFormats[layoutId];
			return layout;
		}
		#endregion

		#region MANAGER
		/// <summary>
		/// Chiusura del formato
		/// </summary>
		public void Close(ILayoutIdentifier pLayoutId)
		{
			string layoutId = pLayoutId.GetId();
			// In cache mode, XML forms stay cached after Close.
			if (_cacheMode && Utils.IsXmlLayout(layoutId))
				return;
			_openedFormats.Remove(layoutId);
		}
		
		/// <summary>
		/// Se l'identificativo del campo non fa parte dei formati in cache allora viene aperto un
		/// formato in memoria, altrimenti viene restituito il riferimento di quello corrente.
		/// Questo evita l'apertura di moltissimi file.
		/// </summary>
		/// <remarks>
		/// In questo caso il formato viene conservato come un formato globale per l'applicazione
		/// </remarks>
		public bool Open(ILayoutIdentifier pLayoutId, Stream pStream)
		{
			string id = pLayoutId.GetId();
			try
			{
				// Formati xml
				if (Utils.IsXmlLayout(id))
				{
					// Only XML forms are reused from the cache. Binary forms are parsed again
					// every time.
					if (_cacheMode)
						if (_openedFormats[id] != null)
							return true;
					_layout = new SispacXmlLayout(pLayoutId.GetProject(), id, String.Empty, pStream);
				}
				// Formati sispac
				else
				{
					// The stream is corrected before parsing and may be replaced.
					SispacLayoutCorrector.CorrectLayout(id, ref pStream);
					_layout = new SispacLayout(pLayoutId.GetProject(), id, String.Empty, pStream);
				}
				// Hashtable.Add throws on a duplicate id. The dispatcher handles it, and Open
				// returns false.
				_openedFormats.Add(id, _layout);
			}
			catch (Exception ex)
			{
				ExceptionDispatcher.Handle(ex);
				return false;
			}
			// Returns true on success; failures go to the exception dispatcher and return false.
			return true;
		}

		public static Hashtable GetOpenLayouts()
		{
			return _openedFormats;
		}

		public static ILayout GetLayout(string pId)
		{
			return (ILayout)_openedFormats[pId];
		}
		#endregion

		#endregion
    }
}
