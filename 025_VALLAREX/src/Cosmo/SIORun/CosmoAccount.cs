/*
 * Starts and drives a COSMO session through native entry points in two unmanaged libraries,
 * picking the plain entry points or the "X" variants according to _AccessModeFromClient.
 * StartCosmoSingleThread is the driver: it calls SessionStart, then repeatedly reads a parameter
 * array with SessionRead and inspects its tag. It answers some requests directly and passes the
 * rest to SessionParse, writing each result back with SessionWrite until the tag is "88". The
 * public fields hold the inputs that SessionStart marshals, so callers must fill them before
 * starting. In Service mode a nested credentials form lets the user correct host, login, password
 * and port after a failed start.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using VALLAREX.SIO.Client.Libraries.Utilities;
using VALLAREX.SIO.SAP.SoldeBex;
using VALLAREX.Cosmo.Interop;
using VALLAREX.SIO.Client.Libraries.Windows.Forms;
using VALLAREX.Utils.Trace;

namespace VALLAREX.Cosmo.SIORun
{
    // Utils alone would name the namespace VALLAREX.Cosmo.Utils (vallarex.utils)
    using Utils = VALLAREX.SIO.Client.Libraries.Utilities.Utils;

    /// <summary>
    /// There is no constructor logic: every input is a public field, and _cosmoParametri serves
    /// both as the message currently being handled and as the buffer written back to the native
    /// side.
    /// </summary>
    public class CosmoAccount
	{
        #region members
        public string _cosmoCode;
        public string _ChiaveProdottoBpoint = "";
        /// <summary>
        /// Receives SessionStart's result: UInt64.MaxValue when the start failed, 0 when it
        /// succeeded.
        /// </summary>
        public UInt64 _cosmoProcessID;
        /// <summary>
        /// Set by reference by leggiParamSIOX on each Service-mode read; SessionParse reads it.
        /// </summary>
        public Boolean _wkisioManaged;
        public AccessModeFromClient _AccessModeFromClient;
        public Thread _cosmoTh;
        /// <summary>
        /// Layout as used by the loop: element 0 is an array whose first item is the request tag;
        /// elements 1 and 2 are byte arrays holding numeric text; element 3 receives a 4-byte
        /// reply.
        /// </summary>
        public Array _cosmoParametri;
        /// <summary>
        /// Must be non-null before any message reaches SessionParse, which calls SIOParseEx on it
        /// in every mode.
        /// </summary>
        public SIONET _cosmoSIONet;
        public ISIOControl _cosmoSIOControl;

        /// <summary>
        /// Passed only to startCOSMOX2, as its last argument, so it matters only in Service mode.
        /// </summary>
        public StringBuilder _Pathsys;
        /// <summary>
        /// Used only by startCOSMO, as its product argument, in the non-Service path.
        /// </summary>
        public StringBuilder _tipo;
        public StringBuilder _trademark;
        public StringBuilder _operatore;
        public StringBuilder _password;
        public StringBuilder _modulo;
        public StringBuilder _programma;
        public StringBuilder _opzionali;
        /// <summary>
        /// Passed to startCOSMOX2 as its path argument.
        /// </summary>
        public StringBuilder _pathAmbDup;
        public Int32 _anno;

        internal UserSession mUserSession;

        //Parametri per Accesso Service
        public StringBuilder _linuxHost;
        public StringBuilder _linuxLogin;
        public StringBuilder _linuxPassword;
        /// <summary>
        /// Initial Service credentials; SessionStart overwrites these four fields with the values
        /// edited in the form unless the user cancels.
        /// </summary>
        public Int32 _linuxPort;

        #endregion members

        #region interop
        /// <summary>
        /// Each StringBuilder is marshaled as an ANSI character buffer; SessionStart treats a true
        /// return as a successful start.
        /// </summary>
        [DllImport("wkiginpo.dll", EntryPoint = "startCOSMO")]
		public static extern Boolean startCOSMO(
			[MarshalAs(UnmanagedType.LPStr)] StringBuilder prodotto,
			[MarshalAs(UnmanagedType.LPStr)] StringBuilder trademark,
			[MarshalAs(UnmanagedType.LPStr)] StringBuilder operatore,
			[MarshalAs(UnmanagedType.LPStr)] StringBuilder modulo,
			[MarshalAs(UnmanagedType.LPStr)] StringBuilder nomeProgramma,
			[MarshalAs(UnmanagedType.LPStr)] StringBuilder parametriPassati);

        [DllImport("wkiginpo.dll", EntryPoint = "stopCOSMO")]
		public static extern void stopCOSMO();
		

		/// <summary>
		/// The native SafeArray of VARIANT comes back as a managed Array; a null result makes
		/// StartCosmoSingleThread return at once.
		/// </summary>
		[DllImport("wkiginpo.dll", EntryPoint = "leggiParamSIO")]
		[return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_VARIANT)]
		public static extern Array leggiParamSIO();
		
		/// <summary>
		/// Counterpart of leggiParamSIO, used by SessionWrite outside Service mode.
		/// </summary>
		[DllImport("wkiginpo.dll", EntryPoint = "scriviParamSIO")]
		public static extern void scriviParamSIO([MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_VARIANT)] Array objArray);


        /// <summary>
        /// SessionStart calls this with _ChiaveProdottoBpoint before every startCOSMOX2 attempt.
        /// </summary>
        [DllImport("wkiginpx.dll", EntryPoint = "ChiaveProdottoBpoint")]
        public static extern void ChiaveProdottoBpoint(
                [MarshalAs(UnmanagedType.LPStr)] StringBuilder prodottoBpoint);

        //La login e la password servono per accedere alla sezione che
        //gestisce la porta.
        //La porta e il sistema unix sono quelli richiesti dal progetto.

        [DllImport("wkiginpx.dll", EntryPoint = "startCOSMOX")]
		public static extern Boolean startCOSMOX2(int portaSocket,
			[MarshalAs(UnmanagedType.LPStr)] StringBuilder sistemaUnix,
			[MarshalAs(UnmanagedType.LPStr)] StringBuilder login,
			[MarshalAs(UnmanagedType.LPStr)] StringBuilder password,
			[MarshalAs(UnmanagedType.LPStr)] StringBuilder studio,
			[MarshalAs(UnmanagedType.LPStr)] StringBuilder operatore,
			[MarshalAs(UnmanagedType.LPStr)] StringBuilder modulo,
			[MarshalAs(UnmanagedType.LPStr)] StringBuilder programma,
			[MarshalAs(UnmanagedType.LPStr)] StringBuilder parametri,
			int anno,
			[MarshalAs(UnmanagedType.LPStr)] StringBuilder path,
			[MarshalAs(UnmanagedType.LPStr)] StringBuilder patharcsis);

        /// <summary>
        /// startCOSMOX1 and startCOSMOX2 bind the same native entry point, startCOSMOX, with 11 and
        /// 12 arguments; this class calls only startCOSMOX2.
        /// </summary>
        [DllImport("wkiginpx.dll", EntryPoint = "startCOSMOX")]
        public static extern Boolean startCOSMOX1(int portaSocket,
			[MarshalAs(UnmanagedType.LPStr)] StringBuilder sistemaUnix,
			[MarshalAs(UnmanagedType.LPStr)] StringBuilder login,
			[MarshalAs(UnmanagedType.LPStr)] StringBuilder password,
			[MarshalAs(UnmanagedType.LPStr)] StringBuilder studio,
			[MarshalAs(UnmanagedType.LPStr)] StringBuilder operatore,
			[MarshalAs(UnmanagedType.LPStr)] StringBuilder modulo,
			[MarshalAs(UnmanagedType.LPStr)] StringBuilder programma,
			[MarshalAs(UnmanagedType.LPStr)] StringBuilder parametri,
			int anno,
			[MarshalAs(UnmanagedType.LPStr)] StringBuilder path);

        //Questo metodo serve per inserire in apposite strutture il nome
        //e la spec del terminale utilizzato da COSMOX.
        //Nome e Spec li inserisce _VALLAREX.SIO_, quindi l'utente non si
        //deve sbattere a richiedergli nulla di diverso dal tipo di
        //interfaccia, sistema UNIX che vuole utilizzare.

        [DllImport("wkiginpx.dll", EntryPoint = "leggiParamSIOX")]
		[return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_VARIANT)]
		public static extern Array leggiParamSIOX(ref Boolean flagVallarexSIO);
		
		/// <summary>
		/// Counterpart of leggiParamSIOX, used by SessionWrite in Service mode.
		/// </summary>
		[DllImport("wkiginpx.dll", EntryPoint = "scriviParamSIOX")]
		public static extern void scriviParamSIOX([MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_VARIANT)] Array objArray);
        #endregion interop

        /// <summary>
        /// Static, so a handler attached once is notified for every instance; SessionStop raises it
        /// with the account as sender.
        /// </summary>
        public static event EventHandler CosmoSessionStopped;

        /// <summary>Avvia una sessione di COSMO. In modalità Service richiede le credenziali del server Unix
        /// finché l'avvio non riesce o l'utente annulla.</summary>
        public UInt64 SessionStart()
        {
            using (var trace = new TraceContext())
            {
                bool flagLaunchOK = false;
                var dialogResult = DialogResult.None;
                var formCredentials = new FormCredentials();

                // Locals hold the credentials during retries so the fields change only once the
                // loop ends without a cancel.
                StringBuilder linuxHost = _linuxHost;
                StringBuilder linuxLogin = _linuxLogin;
                StringBuilder linuxPassword = _linuxPassword;
                Int32 linuxPort = _linuxPort;

                // The password is masked in the trace, while every other input is written as is,
                // with null builders printed as empty.
                trace.TraceMessage("AccessModeFromClient=" + _AccessModeFromClient.ToString()
                    + " linuxHost=" + linuxHost?.ToString()
                    + " linuxLogin=" + linuxLogin?.ToString()
                    + " linuxPassword=***"
                    + " _trademark=" + _trademark?.ToString()
                    + " _operatore=" + _operatore?.ToString()
                    + " _modulo=" + _modulo?.ToString()
                    + " _programma=" + _programma?.ToString()
                    + " _opzionali=" + _opzionali?.ToString()
                    + " _anno=" + _anno.ToString()
                    + " _path=" + _pathAmbDup?.ToString()
                    + " _tipo=" + _tipo?.ToString()
                    + " _Pathsys=" + _Pathsys?.ToString()
                );

                if (_AccessModeFromClient == AccessModeFromClient.Service)
                {
                    // dialogResult starts as None, so the first attempt runs without prompting;
                    // each failure shows the form filled with the last values, and the loop ends
                    // on success or when the user presses Annulla.
                    while (!flagLaunchOK && dialogResult != DialogResult.Cancel)
                    {
                        trace.TraceMessage("Calling ChiaveProdottoBpoint with " + _ChiaveProdottoBpoint);
                        // A fresh StringBuilder is built from the key on each attempt; an
                        // exception from the native call is only traced, so the start is still
                        // attempted.
                        var dummy = new StringBuilder(_ChiaveProdottoBpoint);
                        try
                        {
                            ChiaveProdottoBpoint(dummy);
                        }
                        catch (Exception ex)
                        {
                          trace.TraceMessage("Errore chiamando wginpix.ChiaveProdottoBpoint. Error is " + ex.ToString());
                        }
                        flagLaunchOK = startCOSMOX2(linuxPort,
                                                    linuxHost,
                                                    linuxLogin,
                                                    linuxPassword,
                                                    _trademark,
                                                    _operatore,
                                                    _modulo,
                                                    _programma,
                                                    _opzionali,
                                                    _anno,
                                                    _pathAmbDup,
                                                    _Pathsys
                                                    );

                        if (!flagLaunchOK)
                        {
                            formCredentials.SetValues(linuxHost, linuxLogin, linuxPassword, linuxPort);
                            dialogResult = formCredentials.ShowDialog();
                            // Runs even after Cancel, but the loop then exits and the edited
                            // locals are discarded by the check below.
                            formCredentials.GetValues(ref linuxHost, ref linuxLogin, ref linuxPassword, ref linuxPort);
                        }

                    }
                    // After a first-try success dialogResult is still None, so the fields are
                    // reassigned their own values.
                    if (dialogResult != DialogResult.Cancel)
                    {
                       _linuxHost = linuxHost;
                       _linuxLogin = linuxLogin;
                       _linuxPassword = linuxPassword;
                       _linuxPort = linuxPort;
                    }

                }
                else
                {
                    // Non-Service mode gets a single attempt with no credential prompt.
                    flagLaunchOK = startCOSMO(_tipo, _trademark, _operatore, _modulo, _programma, _opzionali);
                }

                // Maps the boolean outcome to UInt64.MaxValue on failure and 0 on success;
                // StartCosmoSingleThread tests for MaxValue.
                if (!flagLaunchOK)
                {
                    return UInt64.MaxValue;  //Invalid Value
                }
                return 0;

            }
        }

		public Array SessionRead()
		{
		  // In Service mode _wkisioManaged is passed by ref, so every read refreshes it from the
		  // native side.
		  if (_AccessModeFromClient == AccessModeFromClient.Service)
			{
			  _cosmoParametri = leggiParamSIOX(ref _wkisioManaged);
			}
			else
			{
			  _cosmoParametri = leggiParamSIO();
			}
		  return _cosmoParametri;
		}

		/// <summary>
		/// Writes through the same library that SessionRead used, so _AccessModeFromClient must not
		/// change between a read and its write.
		/// </summary>
		public void SessionWrite(Array pSessionParameters)
		{
   		  if (_AccessModeFromClient == AccessModeFromClient.Service)
			{
			  scriviParamSIOX(pSessionParameters);
			}
			else
			{
			  scriviParamSIO(pSessionParameters);
			}
		}

		/// <summary>
		/// SIOParseEx receives the array by ref and may replace it; callers then write
		/// _cosmoParametri, which is the field they passed, back to the native side.
		/// </summary>
		public void SessionParse(ref Array pSessionParameters, ISIOControl pCosmoSIOControl)
		{
		  if (_AccessModeFromClient == AccessModeFromClient.Service)
			{
			  if (_wkisioManaged)
			  {
                _cosmoSIONet.SIOParseEx(ref pSessionParameters, pCosmoSIOControl);
			  }
			  else
			  {
                _cosmoSIONet.SIOParseEx(ref pSessionParameters, pCosmoSIOControl);
			  }
			} 
			else
			{
				_cosmoSIONet.SIOParseEx(ref pSessionParameters, pCosmoSIOControl);
			}
		}

		/// <summary>
		/// Only raises CosmoSessionStopped; it makes no native stop call.
		/// </summary>
		public void SessionStop()
		{
   		  CosmoSessionStopped?.Invoke(this, new EventArgs());
		}

		/// <summary>
		/// Runs the whole session on the calling thread and blocks until a message tagged "88" has
		/// been handled or an exception escapes.
		/// </summary>
		public void StartCosmoSingleThread()
		{
            using (var trace = new TraceContext())
            {
                // The current directory and PATH are traced because both are searched when the
                // native DLLs are loaded.
                trace.TraceMessage("Directory.GetCurrentDirectory=" + Directory.GetCurrentDirectory());
                trace.TraceMessage("PATH=" + Environment.GetEnvironmentVariable("PATH"));


                int cosmoOutcome, cosmoId;
                cosmoOutcome = -1;

                // A failed start shows an error box and returns without reading any message or
                // raising CosmoSessionStopped.
                _cosmoProcessID = SessionStart();
                if (_cosmoProcessID == UInt64.MaxValue)
                {
                    MessageBox.Show("Impossibile avviare una sessione di lavoro (parametri di configurazione non presenti o errati).",
                      "Errore", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // The loop body runs at least once, and the message tagged "88" is itself parsed
                // and written back before the loop ends.
                do
                {
                    _cosmoParametri = SessionRead();
                    // A null read ends the session without calling SessionStop.
                    if (_cosmoParametri == null)
                    {
                        return;
                    }
                    // The tag is the first item of the nested array in element 0, compared as
                    // text.
                    if (((System.Array)(_cosmoParametri.GetValue(0))).GetValue(0).ToString()
                        == "73")
                    { // UPDATE
                        // Both values come from byte arrays turned into text by Utils.BAToString;
                        // int.Parse throws on non-numeric text, and that exception leaves the
                        // loop.
                        cosmoOutcome = int.Parse(Utils.BAToString((byte[])_cosmoParametri.GetValue(1)));
                        cosmoId = int.Parse(Utils.BAToString((byte[])_cosmoParametri.GetValue(2)));
                        // Example: outcome 80 with id 4 stores 0 as a 4-byte value in slot 3 and
                        // writes the array back without calling SessionParse.
                        switch (cosmoOutcome)
                        {
                            case 80:
                                {
                                    switch (cosmoId)
                                    {
                                        case 1: // SISTEMA 
                                        case 4:
                                            cosmoOutcome = 0;
                                            _cosmoParametri.SetValue(Utils.IntToBA(cosmoOutcome, 4), 3);
                                            SessionWrite(_cosmoParametri);
                                            break;
                                        // No reply is written for an unknown id; the loop goes
                                        // straight on to the next read.
                                        default:
                                            MessageBox.Show("Servizio \"" + cosmoId.ToString() + "\" in fase di aggiornamento non previsto.",
                                                "Errore!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                            break;
                                    }
                                    break;
                                }
                            case 40:
                                {
                                    // Both branches end in the same SessionParse and SessionWrite
                                    // calls; only the id 7 branch adds a precondition on
                                    // _cosmoSIOControl.
                                    if (cosmoId == 7)       //Help
                                    {
                                        if (_cosmoSIOControl != null)
                                        {
                                            throw new Exception("_cosmoSIOControl must be null");
                                        }
                                        SessionParse(ref _cosmoParametri, _cosmoSIOControl);
                                        SessionWrite(_cosmoParametri);
                                        break;
                                    }
                                    SessionParse(ref _cosmoParametri, _cosmoSIOControl);
                                    SessionWrite(_cosmoParametri);
                                    break;
                                }
                            case 90:
                                {
                                    // Ids 1, 2, 10, 30 and 80 throw, which ends the loop without
                                    // SessionStop; id 20 answers 0 directly and any other id is
                                    // parsed.
                                    switch (cosmoId)
                                    {
                                        case 1: // SISTEMA
                                        case 2:
                                            {
                                                throw new Exception("CASE STORM");
                                            }
                                        case 10: // VALLAREX.DmsView
                                            {
                                                throw new Exception("CASE STORM");
                                            }
                                        case 20: // VISUALIZZA LOG
                                            {
                                                MessageBox.Show("Funzionalità non implementata", "");
                                                
                                                // The reply is the same 4-byte zero written into
                                                // slot 3 as in the outcome 80 branch.
                                                cosmoOutcome = 0;
                                                _cosmoParametri.SetValue(Utils.IntToBA(cosmoOutcome, 4), 3);
                                                SessionWrite(_cosmoParametri);
                                                break;
                                            }
                                        case 30:
                                            {
                                                throw new Exception("CASE PROXY");
                                            }
                                        case 80: // Duplicazione ambiente
                                            {
                                                throw new Exception("CASE DUPLICAZIONE AMBIENTE");
                                            }
                                        default:
                                            {
                                                SessionParse(ref _cosmoParametri, _cosmoSIOControl);
                                                SessionWrite(_cosmoParametri);
                                                break;
                                            }
                                    } //switch cosmoId
                                    break;
                                }
                            // Any other outcome code is handed to SIOParseEx unchanged.
                            default: // DEFAULT
                                {
                                    SessionParse(ref _cosmoParametri, _cosmoSIOControl);
                                    SessionWrite(_cosmoParametri);
                                    break;
                                }
                        } // switch cosmoOutcome
                    }
                    else
                    {
                        // Messages with any tag other than "73" skip the outcome switch and always
                        // go through SessionParse and SessionWrite.
                        SessionParse(ref _cosmoParametri, _cosmoSIOControl);
                        SessionWrite(_cosmoParametri);
                    }
                } while (((System.Array)(_cosmoParametri.GetValue(0))).GetValue(0).ToString()
                  != "88");

                // Handlers run after the "88" message has been written back and before the process
                // lookup below.
                SessionStop();
                try
                {
                    if (_cosmoProcessID != 0)
                    {
                        var p = System.Diagnostics.Process.GetProcessById((int) _cosmoProcessID);
                        p.Kill();
                    }
                }
                catch (System.ArgumentException)
                {

                }
                catch (Exception)
                {

                }
            }
        }
		#region Form per introdurre I.P. server, login e password

		/// <summary>
		/// Modal dialog; setting DialogResult in a button handler closes it and becomes the value
		/// returned by ShowDialog in SessionStart.
		/// </summary>
		private class FormCredentials : System.Windows.Forms.Form
		{

		/// <summary>
		/// Variabile di progettazione necessaria.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private  Label lblHost;
		private TextBox txtHost;
		private Label lblLogin;
		private TextBox txtLogin;
		private Label lblPwd;
		private Label lblPort;
		private TextBox txtPwd;
		private TextBox txtPort;
		private Button cmdButtonOk;
		private Button cmdCancel;

		public FormCredentials()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Pulire le risorse in uso.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Codice generato da Progettazione Windows Form
		/// <summary>
		/// Metodo necessario per il supporto della finestra di progettazione. Non modificare
		/// il contenuto del metodo con l'editor di codice.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblHost = new System.Windows.Forms.Label();
			this.txtHost = new System.Windows.Forms.TextBox();
			this.lblLogin = new System.Windows.Forms.Label();
			this.txtLogin = new System.Windows.Forms.TextBox();
			this.lblPwd = new System.Windows.Forms.Label();
			this.lblPort = new System.Windows.Forms.Label();
			this.txtPwd = new System.Windows.Forms.TextBox();
			this.txtPort = new System.Windows.Forms.TextBox();
			this.cmdButtonOk = new System.Windows.Forms.Button();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblHost
			// 
			this.lblHost.Location = new System.Drawing.Point(16, 24);
			this.lblHost.Name = "lblHost";
			this.lblHost.Size = new System.Drawing.Size(64, 24);
			this.lblHost.TabIndex = 0;
			this.lblHost.Text = "Host:";
			// 
			// txtHost
			// 
			this.txtHost.Location = new System.Drawing.Point(96, 24);
			this.txtHost.Name = "txtHost";
			this.txtHost.Size = new System.Drawing.Size(152, 20);
			this.txtHost.TabIndex = 1;
			this.txtHost.Text = "";
			// 
			// lblLogin
			// 
			this.lblLogin.Location = new System.Drawing.Point(16, 64);
			this.lblLogin.Name = "lblLogin";
			this.lblLogin.Size = new System.Drawing.Size(64, 16);
			this.lblLogin.TabIndex = 2;
			this.lblLogin.Text = "Login:";
			// 
			// txtLogin
			// 
			this.txtLogin.Location = new System.Drawing.Point(96, 64);
			this.txtLogin.Name = "txtLogin";
			this.txtLogin.Size = new System.Drawing.Size(152, 20);
			this.txtLogin.TabIndex = 3;
			this.txtLogin.Text = "";
			// 
			// lblPwd
			// 
			this.lblPwd.Location = new System.Drawing.Point(16, 104);
			this.lblPwd.Name = "lblPwd";
			this.lblPwd.Size = new System.Drawing.Size(64, 16);
			this.lblPwd.TabIndex = 4;
			this.lblPwd.Text = "Password:";
			// 
			// lblPort
			// 
			this.lblPort.Location = new System.Drawing.Point(16, 144);
			this.lblPort.Name = "lblPort";
			this.lblPort.Size = new System.Drawing.Size(64, 16);
			this.lblPort.TabIndex = 5;
			this.lblPort.Text = "Porta:";
			// 
			// txtPwd
			// 
			this.txtPwd.Location = new System.Drawing.Point(96, 104);
			this.txtPwd.Name = "txtPwd";
			this.txtPwd.PasswordChar = '*';
			this.txtPwd.Size = new System.Drawing.Size(152, 20);
			this.txtPwd.TabIndex = 6;
			this.txtPwd.Text = "";
			// 
			// txtPort
			// 
			this.txtPort.Location = new System.Drawing.Point(96, 144);
			this.txtPort.Name = "txtPort";
			this.txtPort.Size = new System.Drawing.Size(152, 20);
			this.txtPort.TabIndex = 7;
			this.txtPort.Text = "";
			// 
			// cmdButtonOk
			// 
			this.cmdButtonOk.Location = new System.Drawing.Point(56, 208);
			this.cmdButtonOk.Name = "cmdButtonOk";
			this.cmdButtonOk.Size = new System.Drawing.Size(88, 24);
			this.cmdButtonOk.TabIndex = 8;
			this.cmdButtonOk.Text = "Ok";
			this.cmdButtonOk.Click += new System.EventHandler(this.cmdButtonOk_Click);
			// 
			// cmdCancel
			// 
			this.cmdCancel.Location = new System.Drawing.Point(160, 208);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size(88, 24);
			this.cmdCancel.TabIndex = 9;
			this.cmdCancel.Text = "Annulla";
			this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
			// 
			// FormCredentials
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(266, 247);
			this.Controls.Add(this.cmdCancel);
			this.Controls.Add(this.cmdButtonOk);
			this.Controls.Add(this.txtPort);
			this.Controls.Add(this.txtPwd);
			this.Controls.Add(this.lblPort);
			this.Controls.Add(this.lblPwd);
			this.Controls.Add(this.txtLogin);
			this.Controls.Add(this.lblLogin);
			this.Controls.Add(this.txtHost);
			this.Controls.Add(this.lblHost);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormCredentials";
			this.Text = "Modifica credenziali";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.ResumeLayout(false);

		}
		#endregion Codice generato da Progettazione Windows Form

		#region Metodi di gestione delle variabili di classe

		/// <summary>
		/// Da form a variabili di classe
		/// </summary>
		public void GetValues(
			ref StringBuilder pHost, 
			ref StringBuilder pLogin,
			ref StringBuilder pPassword,
			ref Int32 pPort)
		{
			// The caller's references are replaced with new builders holding the typed text, so
			// the builders passed to SetValues are not modified.
			pHost = new StringBuilder(txtHost.Text);
			pLogin = new StringBuilder(txtLogin.Text);
			pPassword = new StringBuilder(txtPwd.Text);
			Int32 port;
			// When the text does not parse, the caller's port is left unchanged; OK cannot close
			// the form with such text, so this path is reached only after Cancel.
			if (Int32.TryParse(txtPort.Text, out port))
			{
				pPort = port;
			}
		}

		/// <summary>
		/// Da variabili di classe a form
		/// </summary>
		public void SetValues(
			StringBuilder pHost, 
			StringBuilder pLogin,
			StringBuilder pPassword,
			Int32 pPort)
		{
			// Calls ToString on each builder, so the Service credential fields must be non-null
			// before a retry shows the form.
			txtHost.Text = pHost.ToString();
			txtLogin.Text = pLogin.ToString();
			txtPort.Text = pPort.ToString();
			txtPwd.Text = pPassword.ToString();

		}
	
		#endregion Metodi di gestione delle variabili di classe

		/// <summary>
		/// Only the port is validated; empty host, login or password are accepted.
		/// </summary>
		private void cmdButtonOk_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The parsed value is discarded: the call serves only to check that the text is
				// numeric, and GetValues parses it again later.
				Int32.Parse(txtPort.Text);
			} 
			catch
			{
				MessageBox.Show("Il campo inserito richiede un valore numerico.","Errore",MessageBoxButtons.OK, MessageBoxIcon.Error);
				// Focus goes back to the port box and DialogResult stays unset, so the dialog
				// remains open.
				txtPort.Focus();
				return;
			}

			//CREDENZIALI CORRETTE
			this.DialogResult = DialogResult.OK;
        }

		private void cmdCancel_Click(object sender, System.EventArgs e)
		{
			// Cancel ends SessionStart's retry loop, and the start then reports failure.
			this.DialogResult = DialogResult.Cancel;
		}

		}
		#endregion Form
    }
}
