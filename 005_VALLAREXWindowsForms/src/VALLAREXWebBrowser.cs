/*
 * WebBrowser control exposed to COM so page script can pass JSON messages into postMessage. That
 * method keeps the raw text, deserializes it into DatiMessaggioWebDesk and raises
 * ArrivatiDatiDaPagina. The control also opens the print dialog and can block the caller for a
 * bounded time while it waits for a print-completion signal.
 */
using System.Security.Permissions;
using System.Windows.Forms;

using System.Runtime.InteropServices;

using Newtonsoft.Json;
using System;

namespace VALLAREX.Windows.Forms
{
	#region classe VALLAREX.Control.VALLAREXWebBrowser
	[PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
	[ComVisible(true)]
	public class VALLAREXWebBrowser : WebBrowser, IWKIControl
	{
		#region attributi e proprietà
		protected string _layoutContainer = "";

		public string GetLayoutContainer()
		{
			return _layoutContainer;
		}
		
		public void SetLayoutContainer(string pValue)
		{
			_layoutContainer = pValue;
		}

		protected string _nomefiledatiPaginaHtml = "";

		public string GetNomeFileDatiPaginaHtml()
		{
			return _nomefiledatiPaginaHtml;
		}

		public void SetNomeFileDatiPaginaHtml(string sNomeFile)
		{
			 _nomefiledatiPaginaHtml = sNomeFile;
		}

		protected string _jsonDaWebDesk = "";
		public string GetJsonDaWebDesk()
		{
			return _jsonDaWebDesk;
		}
		#endregion

		public event DatiDaPaginaEventHandler ArrivatiDatiDaPagina;

		protected virtual void OnDatiDaPagina(DatiDaPaginaEventArgs e)
		{
			// Copying the delegate first means a handler removed between the null test and the
			// call cannot cause a null invocation.
			DatiDaPaginaEventHandler _ArrivatiDatiDaPagina = ArrivatiDatiDaPagina;
			_ArrivatiDatiDaPagina?.Invoke(this, e);
		}

		/// <summary>
		/// Starts unsignalled; StampaContenuto resets it and PrintDone sets it.
		/// </summary>
		System.Threading.ManualResetEvent oSignalEvent = new System.Threading.ManualResetEvent(false);        // Solo per framework compatibili (NET >= ver. 3.0)

		// Con questo metodo chiamiamo il metodo C# dal JavaScript
		public void postMessage(object jsonMessage)
		{
			try
			{
				// The raw text is stored before parsing, so GetJsonDaWebDesk returns it even when
				// deserialization then fails and the error is shown in a message box.
				_jsonDaWebDesk = jsonMessage.ToString();
				DatiMessaggioWebDesk oJson = new DatiMessaggioWebDesk();
				oJson = JsonConvert.DeserializeObject<DatiMessaggioWebDesk>(jsonMessage.ToString());
				DatiDaPaginaEventArgs e = new DatiDaPaginaEventArgs(oJson);
				OnDatiDaPagina(e);
			}
			catch (Exception oEx )
            {
				MessageBox.Show(oEx.ToString(), "postMessage");
            }
		}

		public void StampaContenutoOLd()
		{
			try
			{
				ShowPrintDialog();
			}
			catch (Exception )
			{
				// non faccio nulla
			}
		}

		public void StampaContenuto()
		{
			try
			{
				// Resetting first makes the wait below depend only on a signal raised after this
				// dialog; the DoEvents calls let pending window messages run before and after the
				// dialog.
				oSignalEvent.Reset();       // Solo per framework compatibili (NET >= ver. 3.0)

				Application.DoEvents();

				ShowPrintDialog();

				Application.DoEvents();
				// Returns after at most 15 seconds, or sooner once PrintDone sets the event; any
				// exception in this sequence is swallowed.
				oSignalEvent.WaitOne(15000);            // Solo per framework compatibili (NET >= ver. 3.0)
			}
			catch (Exception )
			{
			}
		}

		private void VALLAREXWebBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
		{
			for (int i = 0; i < Document.Links.Count; i++)
			{
				Document.Links[i].Click += new HtmlElementEventHandler(LinkClick);
			}
		}

		private void LinkClick(Object sender, System.EventArgs e)
		{
			HtmlElement HE = (HtmlElement)sender;

			string ID = HE.Id;
			string action = HE.GetAttribute("href");
		}

		private void PrintDone(object sender)
		{
			Application.DoEvents();
			oSignalEvent.Set();							 // Solo per framework compatibili (NET >= ver. 3.0)
		}
	}
	#endregion 
}
