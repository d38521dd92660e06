/*
 * Shows a three-tile support menu whose tiles send a new report, open the report website, or close
 * the window, with each tile's label and picture sharing one handler. Sending first makes sure the
 * user has accepted the privacy notice, which is remembered per user and studio in client
 * configuration. It then calls Consulta_Segnalazioni(false) only to confirm that a ticket URL can
 * be obtained before opening the webticket form. The user name, studio and optional exception
 * given to the constructor pass unchanged into that form, and the static okWEBTK lets callers
 * check the WEBTK module licence before showing the menu.
 */
using System;
using System.Windows.Forms;
using VALLAREX.Utils;
using VALLAREX.Utils.Trace;
using VALLAREX.Cosmo.Interop;
using System.Reflection;
using System.Drawing;
using System.Drawing.Imaging;
using System.Data.SqlClient;

namespace VALLAREX.Cosmo.Components
{
    public class webticketmenu : Form
    {

        /// <summary>
        /// Together with _studio, this builds the per-user privacy configuration key and is passed
        /// to the webticket form; it stays empty when the parameterless constructor is used.
        /// </summary>
        string _username = "";
        string _studio = "";
        /// <summary>
        /// Optional; when set, the report form is opened with this exception rather than with user
        /// name and studio alone.
        /// </summary>
        Exception m_exception;
        private Label label1;
        private Label label2;
        private Label label3;
        private PictureBox pictureBox1;
        private PictureBox pictureBox2;
        private PictureBox pictureBox3;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// InitializeComponent runs first so the picture boxes exist before their images are
        /// assigned; the icon loaded here replaces the one the designer set from resources.
        /// </summary>
        public webticketmenu()
        {
            InitializeComponent();
            this.Icon = ResourceData.extractIcon(Assembly.GetExecutingAssembly(), "Images", "main");
            this.pictureBox1.Image = ResourceData.extractImage(Assembly.GetExecutingAssembly(), "Images", "donnina");
            this.pictureBox2.Image = ResourceData.extractImage(Assembly.GetExecutingAssembly(), "Images", "rete");
            this.pictureBox3.Image = ResourceData.extractImage(Assembly.GetExecutingAssembly(), "Images", "uscita");
        }

        /// <summary>
        /// Chains to the parameterless constructor, so controls and images are ready before the
        /// context is stored.
        /// </summary>
        public webticketmenu(Exception ex, string username, string studio) : this()
        {
            _username = username;
            _studio = studio;
            m_exception = ex;
        }

        public webticketmenu(string username, string studio) : this()
        {
            _username = username;
            _studio = studio;
        }

        /// <summary>
        /// Returns true only when the key manager reports the WEBTK module as Enabled; any other
        /// result shows the message it filled in and returns false.
        /// </summary>
        public static bool okWEBTK()
        {

            string strMsg = "";
            VALLAREX.Cosmo.Runtime.KeyManager.CheckModuleResult canRunResult = VALLAREX.Cosmo.Runtime.KeyManager.CheckModule("WEBTK", ref strMsg);
            if (canRunResult != VALLAREX.Cosmo.Runtime.KeyManager.CheckModuleResult.Enabled)
            {
                VALLAREXMessageBox.ShowError(strMsg);
                return false;
            }
            return true;
        }


        private void webticketmenu_Load(object sender, EventArgs e)
        {

        }

        private void label1_Click(object sender, EventArgs e)
        {
            this.Invia_Segnalazione();
        }

        private void pictureBox1_Click(object sender, EventArgs e)
        {
            this.Invia_Segnalazione();
        }

        private void pictureBox2_Click(object sender, EventArgs e)
        {
            this.Consulta_Segnalazioni(true);
        }

        private void label2_Click(object sender, EventArgs e)
        {
            this.Consulta_Segnalazioni(true);
        }

        private void label3_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void pictureBox3_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Acceptance is looked up under a key of the form privacy_accepted|user|studio; the
        /// sentinel default separates a missing entry from a stored one, and a stored value that
        /// TryParse can't read leaves the flag false.
        /// </summary>
        private void Invia_Segnalazione()
        {

            bool blnPrivacyAccepted = false;
            string strValue = "__default_value__";
            VALLAREX.Configuration.VALLAREXConfigStorage.GetParameter(
                    VALLAREX.Cosmo.Runtime.ConfigManager.ProductConfig,
                    "Client",
                    "Settings",
                    "privacy_accepted|" + this._username + "|" + this._studio,
                    "__default_value__",
                    VALLAREX.Configuration.VALLAREXConfigStorage.PARAMETER_TYPE.CLIENT,
                    ref strValue);
            if (!(strValue == "__default_value__"))
            {
                Boolean.TryParse(strValue, out blnPrivacyAccepted);
            }

            // Only an acceptance is written back, so declining brings the notice up again on the
            // next attempt.
            if (blnPrivacyAccepted == false)
            {
                //show privacy notice window
                webticketprivacy askprivacy = new webticketprivacy();
                askprivacy.ShowDialog();
                blnPrivacyAccepted = askprivacy.acceptedprivacy;
                if (blnPrivacyAccepted == true)
                {
                    VALLAREX.Configuration.VALLAREXConfigStorage.SetParameter(
                       VALLAREX.Cosmo.Runtime.ConfigManager.ProductConfig,
                       "Client",
                       "Settings",
                       "privacy_accepted|" + this._username + "|" + this._studio,
                       VALLAREX.Configuration.VALLAREXConfigStorage.PARAMETER_TYPE.CLIENT,
                       "true");
                }
            }

            // The URL check runs without opening a browser; if no URL is available it has already
            // shown an error, and no report form opens.
            if (blnPrivacyAccepted == true && this.Consulta_Segnalazioni(false))
            {
                if (m_exception != null)
                {
                    webticket k = new webticket(m_exception, this._username, this._studio);
                    // The menu is hidden while the modal report form is open and shown again once
                    // it closes.
                    this.Visible = false;
                    k.ShowDialog();
                    this.Visible = true;
                    return;
                }
                else
                {
                    webticket webticket_ = new webticket(this._username, this._studio);
                    this.Visible = false;
                    webticket_.ShowDialog();
                    this.Visible = true;
                    return;
                }
            }

        }

        private bool Consulta_Segnalazioni(bool gotourl)
        {

            bool blnOk = true;

            using (TraceContext context = new TraceContext())
            {
                context.TraceMessage("webticketmenu::Consulta_Segnalazioni(" + gotourl.ToString() + ")");

                string strErrorMsg = "Errore in caricamento url PZ";

                string strURLtoRun = "";
                try
                {
                    IWebServices w = (IWebServices)VALLAREX.Cosmo.Runtime.DynaCaller.Invoke(typeof(IWebServices));
                    strURLtoRun = w.GetWebTicketURL();
                }
                catch { }
                if (strURLtoRun.Length > 0)
                {
                    context.TraceMessage("webticketmenu::Consulta_Segnalazioni(" + gotourl.ToString() + "):url = w.GetWebTicketURL():url=" + strURLtoRun + ")");
                    if (gotourl)
                    {
                        if (!strURLtoRun.Contains("http://") && !strURLtoRun.Contains("https://"))
                            strURLtoRun = "http://" + strURLtoRun;
                        System.Diagnostics.Process.Start(strURLtoRun);
                    }
                }
                else
                {
                    blnOk = false;
                    VALLAREXMessageBox.ShowError(strErrorMsg);
                }

            }//end using

            return blnOk;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each label is a 126 by 138 white tile with its caption at the bottom and a picture
        /// placed over it; the picture boxes are added to Controls first so they sit in front of
        /// the labels.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(webticketmenu));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.White;
            this.label1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label1.Location = new System.Drawing.Point(35, 28);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(126, 138);
            this.label1.TabIndex = 0;
            this.label1.Text = "Invia segnalazione";
            this.label1.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.label1.Click += new System.EventHandler(this.label1_Click);
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.White;
            this.label2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label2.Location = new System.Drawing.Point(201, 28);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(126, 138);
            this.label2.TabIndex = 1;
            this.label2.Text = "Consulta segnalazioni";
            this.label2.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.label2.Click += new System.EventHandler(this.label2_Click);
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.White;
            this.label3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label3.Location = new System.Drawing.Point(367, 28);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(126, 138);
            this.label3.TabIndex = 2;
            this.label3.Text = "Uscita";
            this.label3.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.label3.Click += new System.EventHandler(this.label3_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.White;
            this.pictureBox1.Location = new System.Drawing.Point(77, 71);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(44, 51);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 3;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackColor = System.Drawing.Color.White;
            this.pictureBox2.Location = new System.Drawing.Point(243, 71);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(52, 51);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox2.TabIndex = 4;
            this.pictureBox2.TabStop = false;
            this.pictureBox2.Click += new System.EventHandler(this.pictureBox2_Click);
            // 
            // pictureBox3
            // 
            this.pictureBox3.BackColor = System.Drawing.Color.White;
            this.pictureBox3.Location = new System.Drawing.Point(407, 71);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(45, 51);
            this.pictureBox3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox3.TabIndex = 5;
            this.pictureBox3.TabStop = false;
            this.pictureBox3.Click += new System.EventHandler(this.pictureBox3_Click);
            // 
            // webticketmenu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(522, 200);
            this.Controls.Add(this.pictureBox3);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "webticketmenu";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Servizio di Assistenza";
            this.Load += new System.EventHandler(this.webticketmenu_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }




    }
}
