/*
 * Reports exceptions by passing each one to handler objects. A static dispatcher first runs the
 * default handler, if one is set. It then runs every installed handler, unless the message
 * contains "Silent". Handlers share a base that builds a header (time, application, host, assembly
 * version) and a fixed footer, and they write the report to the console, a message box or a mail,
 * or end processes. The mail path talks to two dialogs only through MailHandler's public static
 * fields: one sets the send request and user comment, the other edits sender and SMTP server and
 * records OK or Cancel.
 */
using System;
using System.IO;
using System.Collections;
using System.Drawing;
using System.Web.Mail;
using System.Windows.Forms;
using System.Diagnostics;
using System.Text;
using System.Net;
using System.Text.RegularExpressions;

using VALLAREX.Configuration;
using VALLAREX.SIO.Client.Libraries.Utilities;
using VALLAREX.Windows.Win32;

namespace VALLAREX.ExceptionHandlers
{
	/// <summary>
	/// Messages built here start with "Silent - ", which ExceptionDispatcher.Handle detects so it
	/// runs only the default handler.
	/// </summary>
	public class SilentException: Exception
	{

		#region constructors 

		public SilentException()
		{	
		}


		/// <summary>
		/// The inner exception's message and stack trace are copied into this message, but it is
		/// not kept as InnerException; a null pExc throws here.
		/// </summary>
		public SilentException(Exception pExc):base("Silent - "+pExc.Message + "\n" + pExc.StackTrace)
		{	
		}

		public SilentException(string pText, Exception pExc):base("Silent - "+ pText + "\n" + pExc.Message + "\n" + pExc.StackTrace)
		{	
		}
		#endregion

	}
}
namespace VALLAREX.ExceptionHandlers
{
	/// <summary>
	/// Dialog that collects the user's comment for the error report; its only outputs are
	/// MailHandler static fields.
	/// </summary>
	public class MailFormSend : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.RichTextBox richErrorComment;
		private System.Windows.Forms.Button button1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public MailFormSend()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            //
            // Disabilita button X in alto a destra
            //
            VALLAREX.Windows.Win32.User32.DisableCloseButton((int)this.Handle);


		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MailFormSend));
			this.label4 = new System.Windows.Forms.Label();
			this.richErrorComment = new System.Windows.Forms.RichTextBox();
			this.button1 = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 24);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(64, 24);
			this.label4.TabIndex = 14;
			this.label4.Text = "Commento";
			// 
			// richErrorComment
			// 
			this.richErrorComment.Location = new System.Drawing.Point(72, 24);
			this.richErrorComment.Name = "richErrorComment";
			this.richErrorComment.Size = new System.Drawing.Size(432, 104);
			this.richErrorComment.TabIndex = 13;
			this.richErrorComment.Text = "";
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(520, 104);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(104, 24);
			this.button1.TabIndex = 15;
			this.button1.Text = "Invio Report";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// MailFormSend
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(632, 141);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.richErrorComment);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MailFormSend";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Report errore";
			this.Load += new System.EventHandler(this.SendMailForm_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// TopMost keeps the dialog above other windows, and focus goes straight to the comment
		/// box.
		/// </summary>
		private void SendMailForm_Load(object sender, System.EventArgs e)
		{
            this.TopMost = true; 			
			richErrorComment.Focus();
		}

		/// <summary>
		/// MailHandler.Handle reads these two fields to decide whether to send and to build the
		/// mail body.
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e)
		{
			MailHandler._mailRequested = true;
			MailHandler._errorComment = richErrorComment.Text;
			this.Close();
		}

	}
}
namespace VALLAREX.ExceptionHandlers
{
	/// <summary>
	/// Dialog for the sender address and SMTP server; it loads from and saves to MailHandler static
	/// fields and reports the choice in MailHandlerDialogResult.
	/// </summary>
	public class MailFormSetup : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox txtFrom;
		private System.Windows.Forms.TextBox txtServer;
		private System.Windows.Forms.Button button2;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public MailFormSetup()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            //
            // Disabilita button X in alto a destra
            //
            VALLAREX.Windows.Win32.User32.DisableCloseButton((int)this.Handle);

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MailFormSetup));
			this.button1 = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.txtFrom = new System.Windows.Forms.TextBox();
			this.txtServer = new System.Windows.Forms.TextBox();
			this.button2 = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(528, 160);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(88, 24);
			this.button1.TabIndex = 15;
			this.button1.Text = "Ok";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.txtFrom);
			this.groupBox1.Controls.Add(this.txtServer);
			this.groupBox1.Location = new System.Drawing.Point(16, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(600, 136);
			this.groupBox1.TabIndex = 17;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Configurazione mail";
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(8, 40);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(584, 16);
			this.label1.TabIndex = 21;
			this.label1.Text = "Per inviare correttamente mail dall\'attuale postazione di lavoro occorre configur" +
				"are i seguenti parametri:";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 96);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(264, 32);
			this.label3.TabIndex = 20;
			this.label3.Text = "Mittente (account di posta elettronica da usare come mittente)";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 72);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(184, 24);
			this.label2.TabIndex = 19;
			this.label2.Text = "SMTP server (server per invio mail)";
			// 
			// txtFrom
			// 
			this.txtFrom.Location = new System.Drawing.Point(280, 96);
			this.txtFrom.Name = "txtFrom";
			this.txtFrom.Size = new System.Drawing.Size(304, 20);
			this.txtFrom.TabIndex = 18;
			// 
			// txtServer
			// 
			this.txtServer.Location = new System.Drawing.Point(280, 72);
			this.txtServer.Name = "txtServer";
			this.txtServer.Size = new System.Drawing.Size(304, 20);
			this.txtServer.TabIndex = 17;
			// 
			// button2
			// 
			this.button2.Location = new System.Drawing.Point(424, 160);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(88, 24);
			this.button2.TabIndex = 18;
			this.button2.Text = "Annulla";
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// MailFormSetup
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(632, 197);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.button1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MailFormSetup";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Setup mail";
			this.Load += new System.EventHandler(this.SetupMailForm_Load);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.SetupMailForm_Closing);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The dialog closes only when the sender passes IsValidEmailAddress; otherwise it warns,
		/// refocuses the field and leaves MailHandlerDialogResult unchanged.
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e)
		{
			if (MailHandler.IsValidEmailAddress(txtFrom.Text))
			{
				MailHandler.MailHandlerDialogResult =  DialogResult.OK;
				Close();	
			} else {
				MessageBox.Show(this, "Inserire un indirizzo di posta elettronica valido", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				txtFrom.Select();
			}
		}

		private void SetupMailForm_Load(object sender, System.EventArgs e)
		{
            this.TopMost = true; 					
			// The fields start from the current static values, so an empty sender set by
			// MailHandler opens as an empty box.
			txtFrom.Text = MailHandler._smtpFromField;
			txtServer.Text = MailHandler._smtpServer;
			button1.Focus();
		}

		/// <summary>
		/// This runs on every close, including Annulla, so text typed before cancelling is still
		/// copied back to the static fields.
		/// </summary>
		private void SetupMailForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
            this.TopMost = false; 
			MailHandler._smtpFromField = txtFrom.Text;
			MailHandler._smtpServer = txtServer.Text;
		}

		/// <summary>
		/// Cancel ends both the address prompt loop and the send retry loop in MailHandler.Handle.
		/// </summary>
		private void button2_Click(object sender, System.EventArgs e)
		{
			MailHandler.MailHandlerDialogResult =  DialogResult.Cancel;
			Close();
		}
	}
}
namespace VALLAREX.ExceptionHandlers
{
	/// <summary>
	/// Base for the handlers: it supplies the report header and footer, and subclasses implement
	/// Handle.
	/// </summary>
	[Serializable()]
	public abstract class GenericHandler : Handler
	{

		public GenericHandler()
		{}
				

		public string getStartString()
		{

			StringBuilder vTmp = new StringBuilder();

			DateTime vDateTime = DateTime.Now;
			int vDay   = vDateTime.Day;
			int vMonth = vDateTime.Month;
			int vYear  = vDateTime.Year;
			int vHour  = vDateTime.Hour;
			int vMinute= vDateTime.Minute;
			// The parts are not zero-padded, so 9:05 prints as "9:5".
			string vDate = vDay + "/" + vMonth + "/" + vYear + " " + vHour + ":" + vMinute;

			vTmp.Append("--- WKISIO EXC: "+vDate+" ---\n");
			vTmp.Append("Application ID: "+SIOParameter.ClientApplication+"\n");
			// With framework code "8884" the release and environment lines are left out; any code
			// not matched below prints an empty environment name.
			if (SIOParameter.Framework != "8884")
			{
				vTmp.Append("Rel. "+SIOParameter.ClientVersion + "\n");
				String vFramework = String.Empty;
				if (SIOParameter.Framework == "8880")
				{
					vFramework = "SISPAC";
				}
				else if (SIOParameter.Framework == "8881")
				{
					vFramework = "COSMO";
				}
				else if (SIOParameter.Framework == "8882")
				{
					vFramework = "MITOS";
				}
				else if (SIOParameter.Framework == "8885")
				{
					vFramework = "COSMO C#";
				}
				else if (SIOParameter.Framework == "8886")
				{
					vFramework = "SISPAC WIN";
				}

				vTmp.Append("Ambiente: "+vFramework +"\n");
			}
            vTmp.Append("Host name: " + Dns.GetHostByName(Dns.GetHostName()).HostName + "\n");
			
			// If reading the first property throws, the operator line is skipped too, but the
			// header continues.
			try
			{
				vTmp.Append("Studio: "+SIOParameter.ClientTrademark +"\n");
				vTmp.Append("Operatore: "+SIOParameter.ClientOperatore +"\n");
			}
			catch{}

			try
			{
				// If the variable is unset, GetEnvironmentVariable returns null and the line ends
				// right after the label.
				string vXDomain = System.Environment.GetEnvironmentVariable("IS_TERMINAL_SERVER");
				vTmp.Append("Terminal server: " + vXDomain + "\n");
			}
			catch{}		
	
			// The version is that of the assembly containing this code; if it cannot be read, a
			// fixed notice line is written instead.
			try 
			{
				// DLL
				String vDLLToCheck = System.Reflection.Assembly.GetExecutingAssembly().Location;
				FileVersionInfo vDllVersion = FileVersionInfo.GetVersionInfo(vDLLToCheck);
				String vProductVersion = vDllVersion.ProductVersion;

				vTmp.Append("Dll ver. " + vProductVersion +"\n");

			}
			catch
			{
				vTmp.Append("Impossibile leggere Dll ver\n");
			}

			return vTmp.ToString();
		}
		
		public string getEndString()
		{
			return "--- WKISIO EXC: END ---";
		}

		public abstract void Handle(ExceptionEvent anEvent);
	}
}
namespace VALLAREX.ExceptionHandlers
{
	[Serializable()]
	public class ConsoleHandler : GenericHandler, Handler
	{

		public ConsoleHandler():base()
		{}


       /// <summary>
       /// Info() is the exception's ToString, which already has the stack trace, so the trace
       /// appears twice in the output.
       /// </summary>
       public override void Handle(ExceptionEvent anEvent)
		{
            System.Exception vException = anEvent.GetException();
			System.Console.WriteLine(getStartString());
			System.Console.WriteLine(anEvent.Info());
			System.Console.WriteLine(vException.StackTrace);
			System.Console.WriteLine(getEndString());
		}

	}
}
namespace VALLAREX.ExceptionHandlers
{
    public class MailHandler : GenericHandler, Handler
	{

        #region smtp costanti

        //************************************************
        private const string SMTP_TO_FIELD = "helpdesk@vendor.example";

        //************************************************
        // Lunghezza del titolo errore
        //
        private const int ERROR_TITLE_LEN = 70;
        
        //************************************************

        #endregion

        #region smtp configurazione
        public static String _smtpServer;
        /// <summary>
        /// These statics are shared by every MailHandler instance and by both dialogs, which use
        /// them to pass values back to Handle.
        /// </summary>
        public static String _smtpFromField;
        public static String _smtpToField;

        /// <summary>
        /// Handle divides by this value to decide when to rebuild the message, and compares
        /// failures against it to decide when to reopen the setup dialog, so it must not be zero.
        /// </summary>
        public static int _smtpSendRetry;
        public static string _errorComment;
        public static bool _mailRequested;
        /// <summary>
        /// Set only by the setup dialog's buttons and reset to OK in Handle before prompting.
        /// </summary>
        public static DialogResult MailHandlerDialogResult;
        #endregion

        /// <summary>
        /// Reads retry count, server and sender from configuration, with defaults "3", "mail" and
        /// empty; because the fields are static, each new instance overwrites the previous values.
        /// </summary>
        public MailHandler()
		{

			String vFileIni_SmtpSendRetry = String.Empty;

			VALLAREXConfigStorage.GetParameter(SIOParameter.ProductName, "System", "smtpsendretry", "default", "3", VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, ref vFileIni_SmtpSendRetry);
			VALLAREXConfigStorage.GetParameter(SIOParameter.ProductName, "System", "smtpserver", "default", "mail", VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, ref _smtpServer);
			VALLAREXConfigStorage.GetParameter(SIOParameter.ProductName, "System", "smtpfromfield", "default", "", VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, ref _smtpFromField);

            //************************************************
			_smtpToField = SMTP_TO_FIELD;
            //************************************************


			_smtpSendRetry = VALLAREX.SIO.Client.Libraries.Utilities.Utils.intParse(vFileIni_SmtpSendRetry , "[1-9]+[0-9]*|0", 1, 10, 3);



		}

		#region "Handler Implementation"
        public override void Handle(ExceptionEvent anEvent)
        {
			System.Exception vException = anEvent.GetException();
            
			int vRetry = 0;

			const String vBrLine = "\n";
			String vErrMessage = "errore generico";

			String vFullEventInfo;
			String vEventinfo = anEvent.Info();

			String vSubject;
            // Example: a 100-character Info becomes its first 70 characters plus "..", 72 in
            // total; shorter text is used whole.
            if (vEventinfo.Length >= ERROR_TITLE_LEN)
            {
                vSubject = vEventinfo.Substring(0, ERROR_TITLE_LEN) + "..";
            }
            else
            {
                vSubject = vEventinfo;
            }

			// The full report is header, exception text, the SIOParameter.LastCobolCall value and
			// footer; the same text goes into the mail body.
			vFullEventInfo = getStartString() + vEventinfo + vBrLine + SIOParameter.LastCobolCall + vBrLine + getEndString();
		
			MailFormHandler mailFormHandler = new MailFormHandler(vSubject, vFullEventInfo);
			// The settings are saved after the dialog whether or not a mail was requested.
			mailFormHandler.ShowDialog();


			// Salvataggio su INI dei parametri di configurazione
			VALLAREXConfigStorage.SetParameter(SIOParameter.ProductName,"System", "smtpfromfield", null, VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, _smtpFromField);
            VALLAREXConfigStorage.SetParameter(SIOParameter.ProductName, "System", "smtpserver", null, VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, _smtpServer);


			if (_mailRequested)
			{
				String vErrorComment = "Commento utente: " +_errorComment;
				MailMessage m = null;

				vRetry = 0;
                // Resetting to OK keeps a Cancel left from an earlier run from skipping the prompt
                // and send loops.
                MailHandlerDialogResult = DialogResult.OK;

				// The setup dialog reopens while the sender equals the destination constant or is
				// not valid; clearing it first makes the dialog open with an empty sender.
				while ((_smtpFromField.Equals(SMTP_TO_FIELD) || (!IsValidEmailAddress(_smtpFromField))) 
                    && (MailHandlerDialogResult != DialogResult.Cancel))
				{
					MessageBox.Show("Inserire un indirizzo di posta elettronica valido", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					_smtpFromField = "";
					MailFormSetup dlg = new MailFormSetup();
					dlg.ShowDialog();
				}

				do
                {
		
					try
					{
						// The message is rebuilt, with current sender and server, on the first try
						// and after every _smtpSendRetry failures. Example with 3: attempts 1 to 3
						// reuse one message, the third failure opens setup, and attempt 4 rebuilds
						// with any new settings.
						if (vRetry % _smtpSendRetry == 0)
						{
							m = new MailMessage ();
							m.Subject ="Exception WKISIO: " + vSubject;
							m.Body = vFullEventInfo + vBrLine + vBrLine + vErrorComment;
							m.To = _smtpToField;
							m.From = _smtpFromField;

							// If Error.jpg exists in the folder named by DIR_TEMP_CLI_GRAF, it is
							// sent as an attachment.
							String vWorkDir = System.Environment.GetEnvironmentVariable("DIR_TEMP_CLI_GRAF");
							String vFileException = Path.Combine(vWorkDir, "Error.jpg"  );

							if (File.Exists(vFileException))
							{
								m.Attachments.Add(new MailAttachment(vFileException));
							}

							SmtpMail.SmtpServer = _smtpServer;
						}

						SmtpMail.Send (m);
						// A successful send sets vRetry to 0, which ends the loop.
						vRetry = 0;
					} 
					catch (Exception e)
					{
						vRetry ++;

						// The innermost-first message is kept for the final failure notice.
						vErrMessage = e.InnerException != null ? e.InnerException.Message : e.Message;

						// Because the test is >=, once the limit is reached every further failure
						// reopens the setup dialog until a send succeeds or the user cancels.
						if (vRetry >= _smtpSendRetry)
						{
							MessageBox.Show("Invio mail non riuscito.\nVerificare che i dati della configurazione siano corretti.", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Error);
							MailFormSetup dlg = new MailFormSetup();
							dlg.ShowDialog();
						}
					}
				} while (vRetry > 0 && MailHandlerDialogResult != DialogResult.Cancel);

				// Mostro messaggio solo al termine dell'elaborazione
				if (MailHandlerDialogResult == DialogResult.Cancel)
				{
					// If Cancel came from the address prompt before any send, vErrMessage still
					// holds its initial text.
					MessageBox.Show("Invio report fallito: \"" + vErrMessage + "\"\n\nPremere OK per continurare.", 
						"Errore", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				} 
				else 
				{
					// Settings are saved again only after a successful send, so any corrections
					// made during retries are kept.
					MessageBox.Show("Invio report terminato correttamente.\n\nPremere OK per continurare.", 
						"Informazione", MessageBoxButtons.OK, MessageBoxIcon.Information);
					// Salvataggio su INI dei parametri di configurazione
					VALLAREXConfigStorage.SetParameter(SIOParameter.ProductName,"System", "smtpfromfield", null, VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, _smtpFromField);
					VALLAREXConfigStorage.SetParameter(SIOParameter.ProductName, "System", "smtpserver", null, VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, _smtpServer);
				}
			}		


			//Store delle variabili statiche di configurazione
			SIOParameter.Store();
			// Configuration is stored and the caller process is killed every time, whether the
			// mail was sent, cancelled or never requested.
			System.Diagnostics.Process.GetProcessById(SIOParameter.CallerID).Kill();
		}
        #endregion

		#region Utility
		public static bool IsValidEmailAddress(string pEmail)
		{
			if (pEmail == null) return false;

			//Controllo semplice di validazione della mail
			//
			int vFirstOccurance = pEmail.IndexOf('@');
			int vLastOccurance = pEmail.LastIndexOf('@');

			if ((vFirstOccurance > 0) && (vLastOccurance == vFirstOccurance) && (vFirstOccurance < pEmail.Length - 1))
			{
				//pattern di validazione mail
				string vPattern = @"(\w+)@(\w+)\.(\w+)";
				return Regex.IsMatch(pEmail, vPattern);
			}
			return false;
		}
		#endregion
	}
}
namespace VALLAREX.ExceptionHandlers
{
	[Serializable()]
	public class KillerHandler : GenericHandler, Handler
	{

		public KillerHandler()
		{}


 		/// <summary>
 		/// Kills every process with that name whose parent is the caller, then the caller itself;
 		/// DoEvents after each kill lets queued window messages run.
 		/// </summary>
 		public override void Handle(ExceptionEvent anEvent)
		{
			Process[] vCobolProcess = Process.GetProcessesByName("wginpo2");
			foreach (Process vProc in vCobolProcess)
			{
				Process vMotherProc =  Utils.FindParentProcess(vProc.Id);

				if (vMotherProc != null)
				{
					if (vMotherProc.Id == SIOParameter.CallerID)
					{
						vProc.Kill();
						System.Windows.Forms.Application.DoEvents();
					}
				}
			}
			// Process.GetProcessById throws if the caller is no longer running.
			Process.GetProcessById(SIOParameter.CallerID).Kill();
		}

	}

}
namespace VALLAREX.ExceptionHandlers
{


	/// <summary>
	/// Static registry: one default handler plus installed handlers keyed by type name.
	/// </summary>
	[Serializable()]
	public class ExceptionDispatcher
	{
		private static Hashtable _handlers = new Hashtable();

		/// <summary>
		/// Static initializers run in order, so _handlers exists first; InstallDefault sees a null
		/// default, stores the new MailHandler and returns it. Its constructor reads mail
		/// configuration when this type is first used.
		/// </summary>
		private static Handler _defaultHandler = InstallDefault(new MailHandler());
		
		public ExceptionDispatcher()
		{
		}

		/// <summary>
		/// The extra text is appended directly to the original message with no separator, then a
		/// newline and the stack trace; the original exception is not kept as InnerException.
		/// </summary>
		public static void Handle(Exception pException, string pErrorMessage)
		{
			Exception vNewException = new Exception(pException.Message + pErrorMessage + "\n" + pException.StackTrace);
			Handle(vNewException);
		}

		/// <summary>
		/// The default handler always runs first, even for silent exceptions; installed handlers
		/// run only when the message has no "Silent".
		/// </summary>
		public static void Handle(Exception exception)
		{
			ExceptionEvent vExcEvent = new ExceptionEvent(exception);

			if (_defaultHandler != null )
			{
				_defaultHandler.Handle(vExcEvent);
			}

			bool IsSilentException = false;

			// vedo se la stringa si riferisce ad una silent exception
			string vMessage = exception.Message;
			string vSample = "";

			// This loop amounts to a case-sensitive search for "Silent" anywhere, so "Silent - x"
			// and "NonSilent" both count.
			for ( int vCounter=0; vCounter < vMessage.Length; vCounter ++)
			{
				vSample = vMessage.Substring(vCounter);
				if ( vSample.StartsWith("Silent") )
				{
					IsSilentException = true;
					break;
				}
			}

			if ( !IsSilentException )
			{
				// Hashtable enumeration order is not insertion order, so installed handlers run in
				// no fixed sequence.
				foreach ( Object vObj in _handlers.Keys )
				{
					Handler vH = (Handler)_handlers[vObj];
					vH.Handle(vExcEvent);
				}
			}
		}

		private static Handler InstallDefault(Handler aHandler)
		{
			if ( _defaultHandler == null )
			{
				_defaultHandler = aHandler;
			}
			
			return _defaultHandler;
		}

		/// <summary>
		/// Keyed by type name, so a second instance of an already installed type is ignored even if
		/// it is set up differently.
		/// </summary>
		public static void Install(Handler aHandler)
		{
			if ( !_handlers.ContainsKey(aHandler.GetType().Name)){
				_handlers.Add(aHandler.GetType().Name, aHandler);
			}
		}

		/// <summary>
		/// Replaces the default unconditionally; setting null disables it, since Handle checks for
		/// null.
		/// </summary>
		public static void SetDefaultHandler(Handler aHandler)
		{
			_defaultHandler = aHandler;
		}

	}

}
namespace VALLAREX.ExceptionHandlers
{
	[Serializable()]
	public class MessageBoxHandler : GenericHandler, Handler
	{

		public MessageBoxHandler() : base()
		{}


		/// <summary>
		/// Shows header, exception text, stack trace and footer in one message box.
		/// </summary>
		public override void Handle(ExceptionEvent anEvent)
		{
			System.Exception vException = anEvent.GetException();
			
			const String vBrLine = "\n";
			string vTestoFinale = getStartString() +
									anEvent.Info() + vBrLine + 
									vException.StackTrace + vBrLine +
									getEndString();

			System.Windows.Forms.MessageBox.Show(vTestoFinale);
		}
	}
}
namespace VALLAREX.ExceptionHandlers
{
	/// <summary>
	/// Wraps the exception handed to handlers; Exception() and GetException() return the same
	/// field.
	/// </summary>
	[Serializable()]
    public class ExceptionEvent
	{
        private System.Exception exception = null;
		private string stack;
		private DateTime date = new DateTime();

        public ExceptionEvent(System.Exception e) {
			SetException(e);
			SetDate(new DateTime());
		}

        public void SetException(System.Exception e)
		{
			this.exception = e;
		}

		public void SetDate(DateTime aDate)
		{
			this.date = aDate;
		}

        public System.Exception Exception()
		{
			return this.exception;
		}

		public DateTime getDate()
		{
			return this.date;
		}

		public System.Exception GetException()
		{
			return this.exception;
		}

        /// <summary>
        /// ToString gives the type, message, inner exceptions and stack trace, which is what
        /// handlers use as the report body.
        /// </summary>
        public String Info()
        {
            String vStrException = this.GetException().ToString();

            return vStrException;

        }

	}
}
