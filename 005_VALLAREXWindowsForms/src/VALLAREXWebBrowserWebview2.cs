/*
 * WebView2 control that receives JSON from the page, asks the page to print and lets the user
 * choose where to save downloads. The constructor starts asynchronous initialization and pumps
 * window messages until the initialization-completed handler, or an error, sets _bInitDone, so the
 * core is normally ready when construction returns. That handler then wires the message,
 * navigation, download and process-exit events. A page sends either the text that marks a finished
 * print, which sets _bPrinted, or a JSON message that is deserialized and raised as
 * ArrivatiDatiDaPagina; _bNavigationDone tracks whether the last navigation has finished.
 */
using System.Drawing;
using System.Security.Permissions;
using System.Windows.Forms;

using System.Runtime.InteropServices;
using Microsoft.Web.WebView2.WinForms;
using Microsoft.Web.WebView2.Core;

using Newtonsoft.Json;
using System;
using System.Runtime.CompilerServices;
using System.IO;
using System.Threading;

namespace VALLAREX.Windows.Forms
{
	public class VALLAREXWebBrowserWebview2 : WebView2 , IWKIControl
	{
		/// <summary>
		/// Set by ProcessWebMessage when the page reports that its print finished; StampaContenuto
		/// clears it.
		/// </summary>
		public bool _bPrinted;
		public bool _bNavigationDone;

		private bool _bInitDone;

		protected string _layoutContainer = "";
		protected string _nomefiledatiPaginaHtml = "";
		protected string _jsonDaWebDesk = "";

		/// <summary>
		/// One environment per thread: every control created on the same thread after the first
		/// reuses it, so the first instance's vbEdge and sSessione decide the runtime and the
		/// user-data folder for all of them.
		/// </summary>
		[ThreadStatic]
		private static CoreWebView2Environment _Env;

		public string GetLayoutContainer()
		{
			return _layoutContainer;
		}

		public void SetLayoutContainer(string pValue)
		{
			_layoutContainer = pValue;
		}

		public string GetNomeFileDatiPaginaHtml()
		{
			return _nomefiledatiPaginaHtml;
		}

		public void SetNomeFileDatiPaginaHtml(string sNomeFile)
		{
			 _nomefiledatiPaginaHtml = sNomeFile;
		}

		public event DatiDaPaginaEventHandler ArrivatiDatiDaPagina;

		protected virtual void OnDatiDaPagina(DatiDaPaginaEventArgs e)
		{
			DatiDaPaginaEventHandler _ArrivatiDatiDaPagina = ArrivatiDatiDaPagina;
			_ArrivatiDatiDaPagina?.Invoke(this, e);
		}

		public string GetJsonDaWebDesk()
		{
			return _jsonDaWebDesk;
		}

		public VALLAREXWebBrowserWebview2(bool vbEdge, string sSessione)
		{
			try
			{
				_bInitDone = false;
				
				// InitializeAsync returns to this constructor at its first await, so the loop
				// below keeps messages flowing for it. At 1000 ms per pass and 30 passes, the wait
				// lasts up to about 30 seconds when initialization never reports back.
				InitializeAsync(vbEdge, sSessione);

				// 13/09/2023 se non inserisco l'istruzione seguente poi non esegue  ExecuteScriptAsync
				for (int i = 0; _bInitDone==false && i < 30; i++)
				{
					Application.DoEvents();	// aggiungo in originale per poi compensare con i=0 e consentire di fare l'abort di seguito
					System.Threading.Thread.Sleep(1000);
				}
			}
            catch (Exception oEx)
            {
				MessageBox.Show(oEx.ToString());
            }
		}

		private async void InitializeAsync(bool vbEdge,string sSessione)
		{
			try
			{
				string _AppPath = Directory.GetCurrentDirectory();
				string _Directory = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
				var options = new CoreWebView2EnvironmentOptions(additionalBrowserArguments: "--disable-web-security --allow-file-access-from-files --allow-file-access");

				try
				{
					if (_Env == null)
					{
						// The runtime folder is looked up under the parent of the current
						// directory, found by cutting the path at its last backslash.
						_AppPath = _AppPath.Substring(0, _AppPath.LastIndexOf('\\'));
						_Directory = Path.Combine(_Directory, "wkicosimi");
						if (!Directory.Exists(_Directory))
						{
							Directory.CreateDirectory(_Directory);
						}

						// The session subfolder is added only when the user-data folder already
						// existed; on the run that creates it, the shared user-data folder itself
						// is used.
						_Directory = Path.Combine(_Directory, "webview2userdata");
						if (!Directory.Exists(_Directory))
						{
							Directory.CreateDirectory(_Directory);
						}
						else
						{
							// 2023-09-09 aggiungo sessione perchè se apro 2 account contemporaneamente se non cambio nome cartella web non funziona 
							_Directory = Path.Combine(_Directory, sSessione);
						}
						if (!Directory.Exists(_Directory))
						{
							Directory.CreateDirectory(_Directory);
						}

						if (vbEdge) // se il parametro Alternative.ExeWindows.vbUseEdge=True carichiamo webview da edge di sistema
						{
							// A null browser folder selects the installed WebView2 runtime;
							// CreateAsync is waited on synchronously, before the awaited
							// EnsureCoreWebView2Async below.
							_Env = CoreWebView2Environment.CreateAsync(null, _Directory, options).GetAwaiter().GetResult();
						}
						else
						{
							_Env = CoreWebView2Environment.CreateAsync(_AppPath + @"\\webview2", _Directory, options).GetAwaiter().GetResult();
						}
					}
					// The handler is attached before EnsureCoreWebView2Async so its completion
					// event cannot be missed.
					CoreWebView2InitializationCompleted += Webview_CoreWebView2InitializationCompleted;
					await EnsureCoreWebView2Async(_Env);
				}
				catch(WebView2RuntimeNotFoundException)
				{
                    MessageBox.Show("Il componente di sistema WebView2 non è stato trovato!" +
                        "\nPer utilizzare questa funzionalità, è necessario installare il componente WebView2 dal sito Microsoft." +
                        "\nQuesto messaggio verrà visualizzato ad ogni accesso finché il componente non sarà installato" +
                        "\no finché l'opzione 'Utilizza Edge di sistema'\u00A0non sarà disabilitata nella configurazione del client di B.Point."
						, "Errore di accesso a B.Point."
						, MessageBoxButtons.OK, MessageBoxIcon.Hand
						);

                    // Without an installed runtime, the message is shown and initialization is
                    // retried with the runtime folder beside the application.
                    _Env = CoreWebView2Environment.CreateAsync(_AppPath + @"\\webview2", _Directory, options).GetAwaiter().GetResult();
					CoreWebView2InitializationCompleted += Webview_CoreWebView2InitializationCompleted;
					await EnsureCoreWebView2Async(_Env);
                }
 				catch(Exception oEx)
				{
					MessageBox.Show(oEx.ToString());
					// Setting the flag on failure ends the constructor's wait early instead of
					// letting it run all 30 passes.
					_bInitDone=true;
					// non faccio niente
				}
			}
			catch (Exception oEx)
			{
				MessageBox.Show(oEx.ToString());
			}
		}

		private void Webview_CoreWebView2InitializationCompleted(object sender, CoreWebView2InitializationCompletedEventArgs e)
		{
			if (e.IsSuccess)
			{
				// Handlers are wired only when initialization succeeds; on failure _bInitDone
				// stays false here, and the constructor waits out its full loop.
				CoreWebView2.WebMessageReceived += ProcessWebMessage;
				NavigationCompleted += VALLAREXWebBrowserWebview2_NavigationCompleted;
				CoreWebView2.DownloadStarting += CoreWebView2_DownloadStarting;
				CoreWebView2.Environment.BrowserProcessExited += CoreWebView2_Environment_BrowserProcessExited;

				string ua = CoreWebView2.Settings.UserAgent;	// di default è del tipo --> user-agent: "Mozilla/5.0 <system information> AppleWebKit/537.36 (KHTML, like Gecko) Chrome/100.0.4890.0 Safari/537.36 b.point"

				// Appends a fixed suffix to the default user agent, and it applies to every
				// request this control makes.
				CoreWebView2.Settings.UserAgent = ua + " b.point";

				_bInitDone = true;
			}
		}

		private void CoreWebView2_Environment_BrowserProcessExited(object sender, CoreWebView2BrowserProcessExitedEventArgs e)
		{
        }

		private void VALLAREXWebBrowserWebview2_NavigationCompleted(object sender, CoreWebView2NavigationCompletedEventArgs e)
		{
			// Set when any navigation finishes, including the blank page loaded by StopAndClear,
			// which clears the flag first.
			_bNavigationDone = true;
		}

		private void CoreWebView2_DownloadStarting(object sender, CoreWebView2DownloadStartingEventArgs e)
		{
			string sPathFile = e.ResultFilePath;

			string sDirectoryPath = Path.GetDirectoryName(sPathFile);
			string sEstensione = Path.GetExtension(sPathFile);
			string sNomeFile = Path.GetFileNameWithoutExtension(sPathFile);

			// Scegliere l'indice di partenza corrispondente in base al formato del/dei file
			int nIndiceFiltro = 8; // tutti i tipi

			if (sEstensione.ToLower().Equals(".zip")) // zip
			{
				nIndiceFiltro = 2;
			}
			else if (sEstensione.ToLower().Equals(".pdf")) // pdf
			{
				nIndiceFiltro = 1;
			}
			else if (sEstensione.ToLower().Equals(".xlsx")) // xlsx
			{
				nIndiceFiltro = 3;
			}
			else if (sEstensione.ToLower().Equals(".xls")) // xls
			{
				nIndiceFiltro = 4;
			}
			else if (sEstensione.ToLower().Equals(".docx")) // docx
			{
				nIndiceFiltro = 5;
			}
			else if (sEstensione.ToLower().Equals(".doc")) // doc
			{
				nIndiceFiltro = 6;
			}
			else if (sEstensione.ToLower().Equals(".txt")) // txt
			{
				nIndiceFiltro = 7;
			}

			// The deferral holds the download while the dialog runs after this handler has
			// returned. Disposing it at the end of the posted callback lets the download continue
			// with the chosen path or with the cancellation.
			var deferral = e.GetDeferral();
			SynchronizationContext.Current.Post((_) => // forma standard suggerita nella doc di microsoft 
			{
				using (deferral)
				{
					SaveFileDialog sd = new SaveFileDialog();
					sd.InitialDirectory = sDirectoryPath;
					sd.Title = "Seleziona File";
					sd.CheckFileExists = false;
					sd.CheckPathExists = true;
					sd.FileName = sNomeFile;
					sd.DefaultExt = sEstensione.Length > 0 ? sEstensione.Substring(1) : string.Empty; // per la documentazione di Microsoft il valore passato a questa proprietà non prevede il punto come estensione
					sd.Filter = "pdf files (*.pdf)|*.pdf|" +
						"zip files (*.zip)|*.zip|" +
						"xlsx files (*.xlsx)|*.xlsx|" +
						"xls files (*.xls)|*.xls|" +
						"docx files (*.docx)|*.docx|" +
						"doc files (*.doc)|*.doc|" +
						"txt files (*.txt)|*.txt|" +
						"all files (*.*)|*.*";
					sd.FilterIndex = nIndiceFiltro;
					sd.RestoreDirectory = true;

					// Any dialog result other than OK cancels the download.
					if (sd.ShowDialog() != DialogResult.OK)
					{
						e.Cancel = true;
						return;
					}
					e.ResultFilePath = sd.FileName;
					UpdateProgress(e.DownloadOperation);
				}
			}, null);
		}

		// Caso d'uso nessuno : https://learn.microsoft.com/it-it/microsoft-edge/webview2/how-to/file-system-access
		private void UpdateProgress(CoreWebView2DownloadOperation download)
		{
			download.BytesReceivedChanged += (s, e) =>
			{
			};

			download.StateChanged += (s, e) =>
			{
				switch (download.State)
				{
					case CoreWebView2DownloadState.Completed:
						break;
					case CoreWebView2DownloadState.InProgress:
						break;
					case CoreWebView2DownloadState.Interrupted:
						break;
				}
			};
		}

		private void ProcessWebMessage(object sender, CoreWebView2WebMessageReceivedEventArgs args)
        {
			string sDatiDaPagina = args.TryGetWebMessageAsString();
			// A finished print is recognised without regard to case and only sets _bPrinted; no
			// event is raised for it.
			if (sDatiDaPagina.ToLower().CompareTo("stampa terminata") == 0)
            {
				_bPrinted = true;
                return;
            }
			
			// Any other text is treated as JSON: it is kept raw for GetJsonDaWebDesk, deserialized
			// and raised as ArrivatiDatiDaPagina.
			_jsonDaWebDesk = sDatiDaPagina;
			DatiMessaggioWebDesk oJson = new DatiMessaggioWebDesk();
			oJson = JsonConvert.DeserializeObject<DatiMessaggioWebDesk>(_jsonDaWebDesk);
			DatiDaPaginaEventArgs e = new DatiDaPaginaEventArgs(oJson); 
			OnDatiDaPagina(e);
		}

		public async void StampaContenuto()
		{
			try
			{
				if (this != null && this.CoreWebView2 != null)      // Aggiunto se per i casi in cui si ha la stampa di un vuoto 
				{
					// Rimando il messaggio alla chiamata, se no' la generazione del messaggio di stampa causa una "close" di talune form (ad es. l'anteprima di stampa dei modelli ndo' c'e' il campo di selezione del tipo file da generare)
					_bPrinted=false;
					// The script registers an afterprint listener that posts the completion text
					// back through the WebView2 message channel, then opens the print dialog.
					// Because the method is async void, the caller resumes at this await and
					// learns that printing ended only through _bPrinted.
					await ExecuteScriptAsync("window.addEventListener(\"afterprint\", function onPrintEndEvent(event) {window.chrome.webview.postMessage(\"stampa terminata\");});window.print();");	// Faccio in modo di avere un feedback
					Application.DoEvents();		// evento di sincronizzazione WebView2 e codice di stampa.
				}
			}
			catch (Exception oEx)
			{
				MessageBox.Show(oEx.ToString());
			}
		}

		public void StopAndClear()
		{
			try
			{
				if (this.CoreWebView2 != null)      // Aggiunto se per i casi in cui si ha la stampa di un vuoto 
				{
					// Stopping, loading about:blank and clearing _bNavigationDone lets a caller
					// wait for NavigationCompleted to know that the blank page has replaced the
					// previous one.
					this.CoreWebView2.Stop();
					this.CoreWebView2.Navigate("about:blank"); // troncato il processo di navigazione ne inizio uno semplice che libera il webBrowser precedente, evidenziato dal caricamento della pagina vuota 
					_bNavigationDone = false;
				}
			}
			catch (Exception )
			{
			}
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}
	}
}
