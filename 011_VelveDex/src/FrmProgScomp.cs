/*
 * Runs the client side of an update session over TCP while showing a small progress dialog.
 * Callers fill in the settings through the Set methods and then show the form. Load sets the
 * caption and image, and Shown starts StartClient on a worker thread. StartClient connects, sends
 * the product name and the two paths as length-prefixed fields, sends a start command, then reads
 * <EOF>-terminated messages and passes each to ProcessMessage. ProcessMessage drives message
 * boxes, the EULA and in-use-file dialogs and the two progress bars, and answers the server. The
 * outcome is kept in _CodiceDiRitorno for GetCodiceDiRitorno.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
namespace VelveDex
{
	public class FrmProgScomp : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private PictureBox pictureBox1;
		private ProgressBar progressBar1;
		private Label label1;
		private ProgressBar progressBar2;
		private Log _Registratore;
		/// <summary>
		/// Result of the session: it stays -1 unless a handler stores one of the negative error
		/// codes below, or 0 when UPDATE_COMPLETE arrives for an AGGIO update; a later value
		/// overwrites an earlier one.
		/// </summary>
		private int _CodiceDiRitorno = -1;
		private String _Caption;
		private String _NomeDelServer;
		private String _NomeProdotto;
		private String _PathProdotto;
		private String _PathPaccoDiAggiornamento;
		private String _TipoAggiornamento;
		private bool   _MostraMessaggioTermineAgg;
		/// <summary>
		/// Zero means no port was set, which makes StartClient read it from the configuration file.
		/// </summary>
		private int _NumeroPortaSocket;


		/// <summary>
		/// Negative result codes stored in _CodiceDiRitorno, each set by the step or server command
		/// that failed; -101 covers any socket error during the session.
		/// </summary>
		const int ERR_COMUNICAZIONE_VIA_SOCKET = -101;
		const int ERR_AGGIORNAMENTO_SERVIZIO = -110;
		const int ERR_RIFIUTO_LICENZA = -111;
		const int ERR_FILE_IN_USO = -112;
		const int ERR_VERSIONE_PROGRAMMA_NON_PREVISTA = -113;
		const int ERR_DETERMINAZIONE_PACCHI_DA_SCARICARE = -114;
		const int ERR_CONTENUTO_PACCO_AGGIORNAMENTO = -115;
		const int ERR_LICENZA_NON_ABILITATA = -116;
		const int ERR_AGGIORNAMENTO_INTERROTTO = -117;
		const int ERR_ARRESTO_SERVIZI = -118;
		/// <summary>
		/// Values compared with _TipoAggiornamento: LIVE_PATCH and COMPLEMENTARI both send
		/// START_LIVE_PATCH, any other type sends START_UPDATE_SERVER, and only AGGIO can end with
		/// code 0 and the completion message.
		/// </summary>
		const string STR_LIVE_PATCH = "LIVE_PATCH";
		const string STR_AGGIORNAMENTO = "AGGIO";
		const string STR_SCARICA_GRAFICI = "COMPLEMENTARI";

		/// <summary>
		/// Zero-length field that marks the end of the parameter list sent to the server.
		/// </summary>
		const string STR_FINE_PARAMETRI = "00000";
		const int DEFAULT_PORTA_SOCKET = 11000;
		/// <summary>
		/// Width of the zero-padded length placed before each parameter; PadLeft only pads, so this
		/// width holds for lengths up to 99999.
		/// </summary>
		const int DIM_BYTE_PARAMETRO = 5;
		/// <summary>
		/// Width of a zero-padded length header, used both before the whole parameter block and
		/// before the EULA file received in VisualizzaFormEula.
		/// </summary>
		const int DIM_STR_BYTE_FILE = 10;
		public FrmProgScomp()
		{
			InitializeComponent();
		}

		public void SetLog(Log registratore)
		{
			this._Registratore = registratore;
		}
		public void SetNomeDelServer(String sNomeDelServer)
		{
			this._NomeDelServer = sNomeDelServer;
		}

		public void SetNomeProdotto(String sNomeProdotto)
		{
			this._NomeProdotto = sNomeProdotto;
		}

		public void SetPathProdotto(String sPathProdotto)
		{
			this._PathProdotto = sPathProdotto;
		}
		public void SetPathPaccoAggio(String sPathPaccoAggio)
		{
			this._PathPaccoDiAggiornamento = sPathPaccoAggio;
		}
		public void SetTipoAggio(String sTipoAggiornamento)
		{
			this._TipoAggiornamento = sTipoAggiornamento;
		}
		public void SetMostraMessFineAgg(bool bMostraMessaggioTermineAgg)
		{
			this._MostraMessaggioTermineAgg = bMostraMessaggioTermineAgg;
		}
		public void SetCaption(String sFormCaption)
		{
			this._Caption = sFormCaption;
		}

		/// <summary>
		/// Logs and returns the session result; SetLog must have been called first, since
		/// _Registratore is used here directly.
		/// </summary>
		public int GetCodiceDiRitorno()
		{
			_Registratore.Write(String.Format("Ritorno il valore {0}", _CodiceDiRitorno.ToString()));

			return _CodiceDiRitorno;

		}
		//delegate per il corretto funzionamento del controllo progress bar
		public void InitProgressBar(int value)
		{
			// This runs on the socket worker thread, so the call is re-queued on the UI thread
			// with BeginInvoke, which returns at once without waiting for the bar to change.
			if (this.InvokeRequired)
			{
				InitProgressBarDelegate del = new InitProgressBarDelegate(InitProgressBar);
				this.BeginInvoke(del, new Object[] { value });
				return;
			}
			this.progressBar2.Visible = false;
			this.progressBar1.Visible = true;

			// The reset plus one step (Step is 1) counts the init as the first unit: with value 5
			// the bar shows 1 of 5 before any UPDATE_PROGRESSBAR arrives.
			progressBar1.Value = 0;
			progressBar1.Maximum = value;
			progressBar1.PerformStep();
			this.Update();
		}
		//delegate per il corretto funzionamento del controllo progress bar
		public void InitProgressBarFine(int value)
		{
			if (this.InvokeRequired)
			{
				InitProgressBarFineDelegate del = new InitProgressBarFineDelegate(InitProgressBarFine);
				this.BeginInvoke(del, new Object[] { value });
				return;
			}
			// The two bars occupy the same spot, so showing one hides the other.
			this.progressBar1.Visible = false;
			this.progressBar2.Visible = true;

			progressBar2.Value = 0;
			progressBar2.Maximum = value;
			progressBar2.PerformStep();
			this.Update();
		}
		//delegate per il corretto funzionamento del controllo progress bar
		public void UpdateProgressBar(String filename)
		{
			if (this.InvokeRequired)
			{
				UpdateProgressBarDelegate del = new UpdateProgressBarDelegate(UpdateProgressBar);
				this.BeginInvoke(del, new Object[] { filename });
				return;
			}
			label1.Text = filename;
			progressBar1.PerformStep();
			this.Update();
		}
		//delegate per il corretto funzionamento del controllo progress bar
		public void UpdateProgressBarFine()
		{
			if (this.InvokeRequired)
			{
				UpdateProgressBarFineDelegate del = new UpdateProgressBarFineDelegate(UpdateProgressBarFine);
				this.BeginInvoke(del);
				return;
			}
			// Each server step advances the second bar, and when it fills the first bar takes its
			// place again. With Maximum 3, init leaves it at 1, and two calls reach 3 and swap.
			progressBar2.PerformStep();
			if (progressBar2.Value == progressBar2.Maximum)
			{
				this.progressBar2.Visible = false;
				this.progressBar1.Visible = true;
			}
			this.Update();
		}

		public void SetPortNumber(String sValue)
		{
			// Convert.ToInt32 turns a null string into 0, so null or "0" leaves the port to be
			// read from the file in StartClient; non-numeric text throws to the caller.
			_NumeroPortaSocket = Convert.ToInt32(sValue);
		}

		/// <summary>
		/// Reads the port from prg\etc\srvagg.cfg under the product path, falling back to 11000
		/// when the file is missing or has no SOCKET= line.
		/// </summary>
		private int GetPortNumber()
		{
			int portNumber = DEFAULT_PORTA_SOCKET;
			const string FILE_NAME = "\\prg\\etc\\srvagg.cfg";
			string path = this._PathProdotto + FILE_NAME;
			if (File.Exists(path))
			{
				foreach (String line in File.ReadAllLines(path))
				{
					// A '#' anywhere in the line skips it, not only at its start, so "SOCKET=12000
					// # x" is ignored.
					if (line.Contains("#"))
					{
						continue;
					}
					else if (line.Contains("SOCKET="))
					{
						// Takes everything after the first '=', so "SOCKET=12000" gives 12000; the
						// first matching line wins, and text that is not a number throws, which
						// StartClient's outer catch turns into closing the form.
						portNumber = Convert.ToInt32(line.Substring(line.IndexOf('=') + 1));
						break;
					}
				}
			}
			return portNumber;
		}
		private void NascondiFormScomp()
		{
			if (this.InvokeRequired)
			{
				NascondiFormScompDelegate del = new NascondiFormScompDelegate(NascondiFormScomp);
				this.BeginInvoke(del);
				return;
			}
			this.Hide();
		}
		private void ChiudiFormScomp()
		{
			if (this.InvokeRequired)
			{
				ChiudiFormScompDelegate del = new ChiudiFormScompDelegate(ChiudiFormScomp);
				this.BeginInvoke(del);
				return;
			}
			// Closes and disposes the form on the UI thread; StartClient and ProcessMessage call
			// this on errors and at the end of the session.
			Close();
			this.Dispose();
		}
		private void MostraFormScomp()
		{
			if (this.InvokeRequired)
			{
				MostraFormScompDelegate del = new MostraFormScompDelegate(MostraFormScomp);
				this.BeginInvoke(del);
				return;
			}
			// Brings the form back after CMD_NASCONDI_FORM_PROGRESSIONE hid it and keeps it above
			// other windows.
			this.Visible = true;
			this.WindowState = FormWindowState.Normal;
			this.BringToFront();
			this.TopMost = true;
		}

		private void FrmProgScomp_Load(object sender, EventArgs e)
		{
			this.Text = this._Caption;
			label1.Text = "Preparazione aggiornamento";

			// Only one product name, compared in lower case, picks the other image; a null name
			// throws here, so SetNomeProdotto must run before the form is shown.
			if (_NomeProdotto.ToLower().Equals("quatevio"))
			{
				pictureBox1.Image = VelveDex.Properties.Resources.prova;
			}
			else
			{
				pictureBox1.Image = VelveDex.Properties.Resources.bpointsp_update;
			}
		}

		private void FrmProgScomp_Shown(object sender, EventArgs e)
		{
			// The session runs on its own thread so the dialog stays responsive; every later UI
			// change from it goes through BeginInvoke.
			Thread client = new Thread(StartClient);
			client.Start();
		}

		public void StartClient()
		{
			// Data buffer for incoming data.  
			byte[] bytes = new byte[1024];

			try
			{

				// Senza SetPortNumber vale la porta di srvagg.cfg (default 11000)
				if (_NumeroPortaSocket == 0) _NumeroPortaSocket = GetPortNumber();
				// Connect to a remote device.  
				IPEndPoint remoteEP = new IPEndPoint(Dns.Resolve(_NomeDelServer).AddressList[0], _NumeroPortaSocket);

				// Create a TCP/IP socket.  
				Socket sender = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

				// Connect to the remote endpoint.  

				try
				{
					// Connect, Receive and Send block this worker thread; any socket failure from
					// here on lands in the SocketException handler with code -101.
					sender.Connect(remoteEP);
					this._Registratore.Write(String.Format("Socket connected to {0}", sender.RemoteEndPoint.ToString()));
					String strMessaggio = "";
					// The first message from the server is checked only for the busy notice; any
					// other greeting is read and dropped.
					int bytesRec = sender.Receive(bytes);
					strMessaggio = Encoding.ASCII.GetString(bytes, 0, bytesRec);
					// The match is exact, so the notice must arrive whole in this single receive
					// to abort with -110.
					if (strMessaggio == "AGGIORNAMENTO_SERVIZIO_IN_CORSO<EOF>")
					{
						sender.Shutdown(SocketShutdown.Both);
						sender.Close();
						_CodiceDiRitorno = ERR_AGGIORNAMENTO_SERVIZIO;
						TopMostMessageBox.Show("E' in corso l'aggiornamento del servizio, attendere alcuni istanti e rieseguire.", "Aggiornamento",
							MessageBoxButtons.OK, MessageBoxIcon.Information);
						ChiudiFormScomp();
						return;
					}

					// Dimensioni dei byte da usare in caso di invio di parametri: 5 bytes per dimensione
					// Dimensioni da utilizzare per l'invio della dimensione della stringa del file di licenza: 10 bytes
					int tmpPrimoByteDisp;
					tmpPrimoByteDisp = _NomeProdotto.Length;
					// Each field is its length padded to five digits, followed by its text: a
					// product name of 3 letters becomes 00003 followed by the name.
					string strNomeProdotto = tmpPrimoByteDisp.ToString().PadLeft(DIM_BYTE_PARAMETRO, '0') + _NomeProdotto;
					tmpPrimoByteDisp = _PathProdotto.Length;
					string strPathProdotto = tmpPrimoByteDisp.ToString().PadLeft(DIM_BYTE_PARAMETRO, '0') + _PathProdotto;
					tmpPrimoByteDisp = _PathPaccoDiAggiornamento.Length;
					string strPaccoAggio = tmpPrimoByteDisp.ToString().PadLeft(DIM_BYTE_PARAMETRO, '0') + _PathPaccoDiAggiornamento;

					// The block ends with the empty field 00000; with fields of 3, 4 and 5
					// characters it is 8 + 9 + 10 + 5 = 32 characters long.
					string strParametri = strNomeProdotto + strPathProdotto + strPaccoAggio + STR_FINE_PARAMETRI;

					//Invio attraverso Socket la dimensione delle stringa dei parametri
					tmpPrimoByteDisp = strParametri.Length;
					// The block's own length goes in front as ten digits, so the 32-character
					// block is sent as 0000000032 followed by the block.
					strParametri = tmpPrimoByteDisp.ToString().PadLeft(DIM_STR_BYTE_FILE, '0') + strParametri;
					byte[] msgParametri = Encoding.ASCII.GetBytes(strParametri);
					sender.Send(msgParametri);

					strMessaggio = "";
					// The server's reply to the parameters is only logged; nothing in it changes
					// the flow.
					bytesRec = sender.Receive(bytes);
					strMessaggio = Encoding.ASCII.GetString(bytes, 0, bytesRec);
					this._Registratore.Write(String.Format("<<<<< Text received = {0}", strMessaggio));

					byte[] msg;
					if (this._TipoAggiornamento.Equals(STR_LIVE_PATCH) || this._TipoAggiornamento.Equals(STR_SCARICA_GRAFICI))
					{
						msg = Encoding.ASCII.GetBytes("START_LIVE_PATCH<EOF>");
					}
					else
					{
						msg = Encoding.ASCII.GetBytes("START_UPDATE_SERVER<EOF>");
					}

					sender.Send(msg);

					String strData = "";
					string[] delimitatore = { "<EOF>" };
					// Set when UPDATE_COMPLETE or UPDATE_BREAK is read, which is the only way out
					// of the loop apart from an exception.
					bool finita = false;

					do
					{
						bytesRec = sender.Receive(bytes);
						// A zero-byte read means the server closed the connection; raising a
						// SocketException sends it to the handler that sets -101.
						if (bytesRec == 0)
						{
							throw new SocketException((int)SocketError.ConnectionReset);
						}
						strMessaggio = Encoding.ASCII.GetString(bytes, 0, bytesRec);
						strMessaggio = strData + strMessaggio;
						// Everything up to the last <EOF> is split into whole messages, and the
						// tail is kept for the next read: for A<EOF>B<EOF>C the messages A and B
						// are handled and C is carried over in strData.
						int indice = strMessaggio.LastIndexOf("<EOF>");
						if (indice >= 0)
						{
							String sMessaggio = strMessaggio.Substring(0, indice);
							strData = strMessaggio.Substring(indice + 5);
							String[] sMessaggi = sMessaggio.Split(delimitatore, StringSplitOptions.RemoveEmptyEntries);
							foreach (String message in sMessaggi)
							{
								this._Registratore.Write(String.Format("messaggio = {0}", message));
								if ((message == "UPDATE_COMPLETE") || (message == "UPDATE_BREAK"))
								{
									finita = true;
									// Code 0 is set before ProcessMessage runs and overwrites any
									// earlier error code; for other types, completion leaves the
									// code as it was.
									if ((message == "UPDATE_COMPLETE") && (this._TipoAggiornamento.Equals(STR_AGGIORNAMENTO)))
									{
										_CodiceDiRitorno = 0;
									}
								}
								// Every message, the final one included, is passed on so the
								// server gets its reply, which is FINISH_OK or FINISH_KO_KO for
								// the final ones.
								ProcessMessage(sender, message);
								Application.DoEvents();                                  
							}
						}
					} while (!finita);

					// This checks only the last chunk read; the completion notice is shown only
					// for AGGIO with SetMostraMessFineAgg(true).
					if (strMessaggio.LastIndexOf("UPDATE_COMPLETE<EOF>") != -1)
					{
						if ((this._TipoAggiornamento.Equals(STR_AGGIORNAMENTO)) && (this._MostraMessaggioTermineAgg))
						{
							Thread.Sleep(10);
							TopMostMessageBox.Show("Aggiornamento terminato.", "Avviso",
											     MessageBoxButtons.OK, MessageBoxIcon.Information);
						}
						else
						{
							Thread.Sleep(100);
						}
					}
					sender.Shutdown(SocketShutdown.Both);
					sender.Close();

				}
				catch (ArgumentNullException ane)
				{
					this._Registratore.Write(String.Format("ArgumentNullException : {0}", ane.ToString()));
					ChiudiFormScomp();
				}
				catch (SocketException se)
				{
					// -101 replaces any code a handler set earlier in the session.
					this._Registratore.Write(String.Format("SocketException : {0}", se.ToString()));
					_CodiceDiRitorno = ERR_COMUNICAZIONE_VIA_SOCKET;
					ChiudiFormScomp();
				}
				catch (Exception e)
				{
					// Other failures, such as int.Parse on a malformed argument or a missing
					// argument index, keep the current code, so it stays -1 unless a handler had
					// already set one.
					this._Registratore.Write(String.Format("Unexpected exception : {0}", e.ToString()));
					ChiudiFormScomp();
					// Release the socket.  
					sender.Shutdown(SocketShutdown.Both);
					sender.Close();

				}

			}
			catch (Exception e)
			{
				// Catches failures before the socket exists, such as name resolution or reading
				// the port file; the result code is left untouched.
				this._Registratore.Write(e.ToString());
				ChiudiFormScomp();
			}
		}
		//------------------------------------------------------
		private void ProcessMessage(Socket handler, String sMessaggio)
		{
			bool bSendMessage = true;
			String sMessaggioResponse = "";
			String sResponse = "";
			// Fields are split on '$': the first is the command and the rest are its arguments, so
			// word[1] is the first argument.
			String[] word = sMessaggio.Split('$');
			if (sMessaggio.Contains("$"))
			{
				sResponse = sMessaggio.Substring(0, sMessaggio.IndexOf('$'));
			}
			else
			{
				sResponse = sMessaggio.Substring(0, sMessaggio.Length); // prendo tutta la stringa
			}
			// Each command maps to a reply made of a response name and, for dialogs, the user's
			// answer; the error commands store their code whatever the user answers.
			switch (sResponse)
			{
				case "START_UPDATE_CMD_VISUALIZZA_MSGBOX":
					sMessaggioResponse = "START_UPDATE_RESPONSE$";
					sMessaggioResponse += VisualizzaMsgBox(word);
					break;

				case "CMD_VISUALIZZA_FORM_EULA":
					sMessaggioResponse = "CMD_VISUALIZZA_FORM_EULA_RESPONSE$";
					sMessaggioResponse += VisualizzaFormEula(handler, word);
					break;

				case "BAD_RELEASE_CMD_VISUALIZZA_MSGBOX":
					sMessaggioResponse = "BAD_RELEASE_RESPONSE$";
					sMessaggioResponse += VisualizzaMsgBox(word);
					_CodiceDiRitorno = ERR_VERSIONE_PROGRAMMA_NON_PREVISTA;
					break;

				case "PACK_ERROR_CMD_VISUALIZZA_MSGBOX":
					sMessaggioResponse = "PACK_ERROR_RESPONSE$";
					sMessaggioResponse += VisualizzaMsgBox(word);
					_CodiceDiRitorno = ERR_DETERMINAZIONE_PACCHI_DA_SCARICARE;
					break;

				case "SETUPZIP_NOTFOUND_CMD_VISUALIZZA_MSGBOX":
					sMessaggioResponse = "SETUPZIP_NOTFOUND_ERROR_RESPONSE$";
					sMessaggioResponse += VisualizzaMsgBox(word);
					_CodiceDiRitorno = ERR_CONTENUTO_PACCO_AGGIORNAMENTO;
					break;

				case "WARNING_SCARICAMENTO_FILE_CMD_VISUALIZZA_MSGBOX":
					sMessaggioResponse = "WARNING_SCARICAMENTO_FILE_RESPONSE$";
					sMessaggioResponse += VisualizzaMsgBox(word);
					break;

				case "BAD_LICENSE_CMD_VISUALIZZA_MSGBOX":
					sMessaggioResponse = "BAD_LICENSE_RESPONSE$";
					sMessaggioResponse += VisualizzaMsgBox(word);
					_CodiceDiRitorno = ERR_LICENZA_NON_ABILITATA;
					break;

				case "ERROR_STOP_BPOINTWEB_CMD_VISUALIZZA_MSGBOX":
					sMessaggioResponse = "ERROR_STOP_SERVICE_RESPONSE$";
					sMessaggioResponse += VisualizzaMsgBox(word);
					_CodiceDiRitorno = ERR_ARRESTO_SERVIZI;
					break;

				case "ERROR_STOP_BPOINTXDBC_CMD_VISUALIZZA_MSGBOX":
					sMessaggioResponse = "ERROR_STOP_SERVICE_RESPONSE$";
					sMessaggioResponse += VisualizzaMsgBox(word);
					_CodiceDiRitorno = ERR_ARRESTO_SERVIZI;
					break;

				case "CMD_VISUALIZZA_FORM_PROGRESSIONE":
					sMessaggioResponse = "FORM_PROGRESSIONE_RESPONSE$";
					sMessaggioResponse += VisualizzaFormScomp(word);
					break;

				case "CMD_VISUALIZZA_FORM_FILE_IN_USO":
					sMessaggioResponse = "CMD_VISUALIZZA_FORM_FILE_IN_USO_RESPONSE$";
					sMessaggioResponse += VisualizzaFormFileInUso(word);
					break;

				case "CMD_INIT_PROGRESSBAR":
					InizializzaProgressBar(word);
					sMessaggioResponse = "INIT_PROGRESSBAR_RESPONSE";
					break;

				case "CMD_INIT_PROGRESSBAR_FINE":
					InizializzaProgressBarFine(word);
					sMessaggioResponse = "INIT_PROGRESSBAR_FINE_RESPONSE";
					break;

				case "UPDATE_PROGRESSBAR":
					AggiornaProgressBar(word);
					sMessaggioResponse = "UPDATE_PROGRESSBAR_RESPONSE";
					bSendMessage = false;
					break;

				case "UPDATE_PROGRESSBAR_FINE":
					AggiornaProgressBarFine();
					sMessaggioResponse = "UPDATE_PROGRESSBAR_FINE_RESPONSE";
					bSendMessage = false;
					break;

				// Hiding sends nothing back, as with the progress updates.
				case "CMD_NASCONDI_FORM_PROGRESSIONE":
					NascondiFormScomp();
					bSendMessage = false;
					break;

				// The form is closed through BeginInvoke, so the reply below is still sent on the
				// open socket.
				case "UPDATE_BREAK":
					ChiudiFormScomp();
					sMessaggioResponse = "FINISH_KO_KO";
					break;

				case "UPDATE_COMPLETE":
					ChiudiFormScomp();
					sMessaggioResponse = "FINISH_OK";
					break;

				// An unknown command still gets a reply: the empty response plus <EOF>.
				default:
					break;
			}
			if (bSendMessage)
			{
				// Every reply is framed with <EOF>, which matches how the server's messages are
				// split.
				sMessaggioResponse += "<EOF>";
				handler.Send(Encoding.ASCII.GetBytes(sMessaggioResponse));
				_Registratore.Write(String.Format(">>>> Text sent : {0}", sMessaggioResponse));
			}
		}


		/// <summary>
		/// Shows a message box built from arguments 1 to 5 (title, text, buttons, icon, default
		/// button) and returns YES, NO, OK or ERRORE; fewer than five arguments throws an index
		/// error.
		/// </summary>
		String VisualizzaMsgBox(String[] word)
		{
			String text;
			String title;
			String buttons;
			String icon;
			String defaultButton;

			title = "";
			text = "";
			buttons = "";
			icon = "";
			defaultButton = "";
			MessageBoxButtons enumButtons;
			MessageBoxIcon enumIcon;
			MessageBoxDefaultButton enumDefaultButton;
			// These defaults apply when an argument is blank or holds an unknown value: Yes/No
			// buttons, a question icon and the first button as default.
			enumButtons = MessageBoxButtons.YesNo;
			enumIcon = MessageBoxIcon.Question;
			enumDefaultButton = MessageBoxDefaultButton.Button1;


			// Each argument keeps the text after its first '<', with '>' blanked and the result
			// trimmed: TITLE<Aggiornamento> gives Aggiornamento, and text with no '<' is kept
			// whole.
			if (word[1].Trim() != "")
			{
				title = word[1];
				title = title.Substring(title.IndexOf('<') + 1);
				title = title.Replace('>', ' ');
				title = title.Trim();
			}
			if (word[2].Trim() != "")
			{
				text = word[2];
				text = text.Substring(text.IndexOf('<') + 1);
				text = text.Replace('>', ' ');
				text = text.Trim();
			}
			if (word[3].Trim() != "")
			{
				buttons = word[3];
				buttons = buttons.Substring(buttons.IndexOf('<') + 1);
				buttons = buttons.Replace('>', ' ');
				buttons = buttons.Trim();
				switch (buttons)
				{
					case "YESNO":
						enumButtons = MessageBoxButtons.YesNo;
						break;
					case "OK":
						enumButtons = MessageBoxButtons.OK;
						break;
				}
			}
			if (word[4].Trim() != "")
			{
				icon = word[4];
				icon = icon.Substring(icon.IndexOf('<') + 1);
				icon = icon.Replace('>', ' ');
				icon = icon.Trim();
				switch (icon)
				{
					case "QUESTION":
						enumIcon = MessageBoxIcon.Question;
						break;
					case "INFORMATION":
						enumIcon = MessageBoxIcon.Information;
						break;
					case "WARNING":
						enumIcon = MessageBoxIcon.Warning;
						break;
					case "ERROR":
						enumIcon = MessageBoxIcon.Error;
						break;
				}
			}
			if (word[5].Trim() != "")
			{
				defaultButton = word[5];
				defaultButton = defaultButton.Substring(defaultButton.IndexOf('<') + 1);
				defaultButton = defaultButton.Replace('>', ' ');
				defaultButton = defaultButton.Trim();
				if (defaultButton == "YES")
				{
					enumDefaultButton = MessageBoxDefaultButton.Button1;
				}
			}
			DialogResult messageResult;
			// The box is shown on the worker thread and blocks it, so no more server messages are
			// read until the user answers.
			messageResult = MessageBox.Show(text, title, enumButtons, enumIcon, enumDefaultButton);
			if (messageResult == DialogResult.Yes)
			{
				return "YES";
			}
			else if (messageResult == DialogResult.No)
			{
				return "NO";
			}
			else if (messageResult == DialogResult.OK)
			{
				return "OK";
			}
			return "ERRORE";
		}

		/// <summary>
		/// Shows the form again and always answers OK.
		/// </summary>
		String VisualizzaFormScomp(String[] word)
		{

			String timeData;
			timeData = "";
			if (word[1].Trim() != "")
			{
				timeData = word[1];
				timeData = timeData.Substring(timeData.IndexOf('<') + 1);
				timeData = timeData.Replace('>', ' ');
				timeData = timeData.Trim();
			}
			MostraFormScomp();
			return "OK";
		}

		void InizializzaProgressBar(String[] word)
		{

			String timeData;
			timeData = "";
			if (word[1].Trim() != "")
			{
				timeData = word[1];
				timeData = timeData.Substring(timeData.IndexOf('<') + 1);
				timeData = timeData.Replace('>', ' ');
				timeData = timeData.Trim();
			}
			// A blank or non-numeric count makes int.Parse throw, which ends the session through
			// StartClient's generic handler.
			InitProgressBar(int.Parse(timeData));
		}

		void InizializzaProgressBarFine(String[] word)
		{
			String timeData;
			timeData = "";
			if (word[1].Trim() != "")
			{
				timeData = word[1];
				timeData = timeData.Substring(timeData.IndexOf('<') + 1);
				timeData = timeData.Replace('>', ' ');
				timeData = timeData.Trim();
			}
			InitProgressBarFine(int.Parse(timeData));
		}

		void AggiornaProgressBar(String[] word)
		{
			String fileName;
			fileName = "";
			if (word[1].Trim() != "")
			{
				fileName = word[1];
				fileName = fileName.Substring(fileName.IndexOf('<') + 1);
				fileName = fileName.Replace('>', ' ');
				fileName = fileName.Trim();
			}
			// The file name goes on the label and the first bar moves one step.
			UpdateProgressBar(fileName);
		}

		void AggiornaProgressBarFine()
		{
			UpdateProgressBarFine();
		}

		/// <summary>
		/// Fetches the EULA over the same socket and asks the user to accept it. It requests the
		/// file, stores it as eula.rtf in the temp folder, acknowledges receipt and shows FrmEula;
		/// a refusal sets -111 and answers INTERROMPI.
		/// </summary>
		String VisualizzaFormEula(Socket handler, String[] word)
		{
			byte[] bytes = new byte[1024];
			String strMessaggio;
			int numReceived = 0;
			long numRead = 0;
			long dimFile = 0;
			bool bPrimo = true;

			//Invio il messaggio di richiesta file eula
			String response = "DAMMI_FILE_EULA$" + "<EOF>";
			handler.Send(Encoding.ASCII.GetBytes(response));
			this._Registratore.Write(String.Format(">>>> Text sent : {0}", response));
			//Path del file di licenza
			string licensePath = System.IO.Path.GetTempPath();
			//Se è già esistente come path lo cancello
			if (File.Exists(licensePath + "\\eula.rtf"))
			{
				File.Delete(licensePath + "\\eula.rtf");
			}
			using (FileStream localFileStream = new FileStream(licensePath + "\\eula.rtf", FileMode.Create))
			{
				using (BinaryWriter localFile = new BinaryWriter(localFileStream))
				{
					do
					{
						// numRead counts only file bytes, without the ten-digit header; the loop
						// stops once it reaches the announced size.
						numReceived = handler.Receive(bytes);
						if (numReceived == 0)
						{
							throw new SocketException((int)SocketError.ConnectionReset);
						}
						numRead += numReceived;
						if (bPrimo)
						{
							bPrimo = false;

							// The first read must hold the whole ten-digit length header, so
							// reading continues into the same buffer until at least ten bytes have
							// arrived.
							while (numReceived < DIM_STR_BYTE_FILE)
							{
								int numAltri = handler.Receive(bytes, numReceived, bytes.Length - numReceived, SocketFlags.None);
								if (numAltri == 0)
								{
									throw new SocketException((int)SocketError.ConnectionReset);
								}
								numReceived += numAltri;
							}
							numRead = numReceived;
							strMessaggio = Encoding.ASCII.GetString(bytes, 0, numReceived);
							// Example: a first read of 1024 bytes starting with 0000002000 sets
							// dimFile to 2000 and writes the other 1014 bytes; a next read of 986
							// brings numRead to 2000 and ends the loop.
							dimFile = Convert.ToInt64(strMessaggio.Substring(0, DIM_STR_BYTE_FILE));
							numRead -= DIM_STR_BYTE_FILE;
							if (numRead > 0)
							{
								strMessaggio = strMessaggio.Substring(DIM_STR_BYTE_FILE, (int)numRead);
								localFile.Write(bytes, DIM_STR_BYTE_FILE, (int)numRead);
							}

						}
						else
						{
							localFile.Write(bytes, 0, numReceived);
						}
					} while (numRead < dimFile);
					localFile.Flush();
					localFile.Close();
				}
			}
			//Invio il messaggio di receivedDone
			response = "MessaggioRicevuto" + "<EOF>";
			// Tells the server the file arrived before the modal dialog blocks this thread.
			handler.Send(Encoding.ASCII.GetBytes(response));
			this._Registratore.Write(String.Format(">>>> Text sent : {0}", response));

			FrmEula f = new FrmEula();
			f.SetPathFileLicenza(licensePath + "\\eula.rtf");
			f.ShowDialog();
			if (f.GetEsito())
			{
				return "CONTINUA";
			}
			else
			{
				//CREA ERRORE DI LICENZA
				_CodiceDiRitorno = ERR_RIFIUTO_LICENZA;
				return "INTERROMPI";
			}
		}

		String VisualizzaFormFileInUso(String[] word)
		{
			bool bDaRemoto = false;
			String sTipoClient;
			sTipoClient = "";
			if (word[1].Trim() != "")
			{
				sTipoClient = word[1];
				sTipoClient = sTipoClient.Substring(sTipoClient.IndexOf('<') + 1);
				sTipoClient = sTipoClient.Replace('>', ' ');
				sTipoClient = sTipoClient.Trim();
			}
			// RETE marks a client working over the network; the flag is passed to the in-use-file
			// dialog.
			if (sTipoClient.CompareTo("RETE") == 0)
			{
				bDaRemoto = true;
			}

			String tmp;
			tmp = "";
			if (word[2].Trim() != "")
			{
				tmp = word[2];
				tmp = tmp.Substring(tmp.IndexOf('<') + 1);
				tmp = tmp.Replace('>', ' ');
				tmp = tmp.Trim();
			}
			int numFileInuso;
			// Argument 2 holds how many file names follow; they are read from word[3] onwards, so
			// a count larger than the names supplied throws.
			numFileInuso = int.Parse(tmp);

			System.Collections.ArrayList filesInuso;
			filesInuso = new ArrayList();
			for (int i = 0; i < numFileInuso; i++)
			{
				String nameFile;
				nameFile = word[(3 + i)];
				nameFile = nameFile.Substring(nameFile.IndexOf('<') + 1);
				nameFile = nameFile.Replace('>', ' ');
				nameFile = nameFile.Trim();
				filesInuso.Add(nameFile);
			}
			var formFileInUso = new FrmElencoFileInUso(filesInuso, bDaRemoto);
			formFileInUso.ShowDialog();
			// Choosing to continue answers CONTINUA; any other close stores -112 and answers
			// INTERROMPI.
			if (formFileInUso._bProsegui == true)
			{
				return "CONTINUA";
			}
			_CodiceDiRitorno = ERR_FILE_IN_USO;
			return "INTERROMPI";

		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Both progress bars share the same location and size and step by 1, which the swap logic
		/// in the progress methods relies on.
		/// </summary>
		private void InitializeComponent()
		{
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.label1 = new System.Windows.Forms.Label();
			this.progressBar2 = new System.Windows.Forms.ProgressBar();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
			this.pictureBox1.Location = new System.Drawing.Point(12, 12);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(61, 63);
			this.pictureBox1.TabIndex = 5;
			this.pictureBox1.TabStop = false;
			// 
			// progressBar1
			// 
			this.progressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.progressBar1.Location = new System.Drawing.Point(12, 115);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(422, 23);
			this.progressBar1.Step = 1;
			this.progressBar1.TabIndex = 4;
			// 
			// label1
			// 
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.label1.AutoEllipsis = true;
			this.label1.Location = new System.Drawing.Point(12, 78);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(422, 13);
			this.label1.TabIndex = 3;
			this.label1.Text = "label1";
			// 
			// progressBar2
			// 
			this.progressBar2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.progressBar2.Location = new System.Drawing.Point(12, 115);
			this.progressBar2.Name = "progressBar2";
			this.progressBar2.Size = new System.Drawing.Size(422, 23);
			this.progressBar2.Step = 1;
			this.progressBar2.TabIndex = 6;
			// 
			// FrmProgScomp
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(449, 150);
			this.ControlBox = false;
			this.Controls.Add(this.progressBar2);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.progressBar1);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "FrmProgScomp";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "FrmProgScomp";
			this.Load += new System.EventHandler(this.FrmProgScomp_Load);
			this.Shown += new System.EventHandler(this.FrmProgScomp_Shown);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);

		}
	}
}
