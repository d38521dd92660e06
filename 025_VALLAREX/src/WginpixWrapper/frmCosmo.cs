/*
 * Shows a fixed-size, centered dialog for typing the same thirteen launch values that runCosmo
 * otherwise reads from the command line, and passes them to runCosmo.StartMe once Execute is
 * confirmed. Captions first show placeholder keys and are replaced with Locale strings when the
 * form loads. A Load handler resets the year to "0" and puts focus on the operator box. Each
 * Execute click builds its own runCosmo, while Exit simply closes the form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using VALLAREX.Utils.Trace;
using VALLAREX.Utils.Configuration;
using VALLAREX.Configuration;
using VALLAREX.Configuration.Win32;

using VALLAREX.WginpixWrapper.Properties;

namespace VALLAREX.WginpixWrapper
{
	/// <summary>
	/// runCosmo.StartMe() shows this form through Application.Run when it receives fewer than 13
	/// arguments, so closing the form ends that message loop.
	/// </summary>
	public class frmCosmo : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btnEsegui;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox txtTrademark;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox txtOperatore;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox txtModulo;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox txtProgramma;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox txtOpzionali;
        private System.Windows.Forms.Button btnEsci;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox txtAnno;
        private System.Windows.Forms.Label label9;
        private TextBox txtPathSis;
        private Label label10;
        private TextBox textBox_server;
        private Label label11;
        private TextBox textBox_port;
        private Label label12;
        private TextBox textBox_Login;
        private Label label13;
        private TextBox textBox_pwd;
        private Label pwd;
        private TextBox textBox_chiaveprodottobpoint;
        private Label label1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Only builds the controls; the localized captions are applied later in OnLoad, so
		/// designer text such as runCosmo_LBL_label2 shows until then.
		/// </summary>
		public frmCosmo()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Owned components are released only on an explicit Dispose; on the finalizer path
			// just the base form cleans up.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCosmo));
            this.btnEsegui = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.txtTrademark = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtOperatore = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtModulo = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtProgramma = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.txtOpzionali = new System.Windows.Forms.TextBox();
            this.btnEsci = new System.Windows.Forms.Button();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.txtAnno = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.txtPathSis = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.textBox_server = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.textBox_port = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.textBox_Login = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.textBox_pwd = new System.Windows.Forms.TextBox();
            this.pwd = new System.Windows.Forms.Label();
            this.textBox_chiaveprodottobpoint = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnEsegui
            // 
            this.btnEsegui.Location = new System.Drawing.Point(393, 386);
            this.btnEsegui.Name = "btnEsegui";
            this.btnEsegui.Size = new System.Drawing.Size(96, 24);
            this.btnEsegui.TabIndex = 10;
            this.btnEsegui.Text = "runCosmo_BUT_btnEsegui";
            this.btnEsegui.Click += new System.EventHandler(this.btnEsegui_Click);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(24, 187);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(48, 16);
            this.label2.TabIndex = 4;
            this.label2.Text = "runCosmo_LBL_label2";
            // 
            // txtTrademark
            // 
            this.txtTrademark.Location = new System.Drawing.Point(128, 187);
            this.txtTrademark.Name = "txtTrademark";
            this.txtTrademark.Size = new System.Drawing.Size(248, 20);
            this.txtTrademark.TabIndex = 6;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(24, 122);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(64, 16);
            this.label3.TabIndex = 6;
            this.label3.Text = "runCosmo_LBL_label3";
            // 
            // txtOperatore
            // 
            this.txtOperatore.Location = new System.Drawing.Point(128, 122);
            this.txtOperatore.Name = "txtOperatore";
            this.txtOperatore.Size = new System.Drawing.Size(248, 20);
            this.txtOperatore.TabIndex = 4;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(24, 243);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(64, 16);
            this.label4.TabIndex = 8;
            this.label4.Text = "runCosmo_LBL_label4";
            // 
            // txtModulo
            // 
            this.txtModulo.Location = new System.Drawing.Point(125, 243);
            this.txtModulo.Name = "txtModulo";
            this.txtModulo.Size = new System.Drawing.Size(248, 20);
            this.txtModulo.TabIndex = 7;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(24, 275);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(64, 16);
            this.label5.TabIndex = 10;
            this.label5.Text = "runCosmo_LBL_label5";
            // 
            // txtProgramma
            // 
            this.txtProgramma.Location = new System.Drawing.Point(125, 275);
            this.txtProgramma.Name = "txtProgramma";
            this.txtProgramma.Size = new System.Drawing.Size(248, 20);
            this.txtProgramma.TabIndex = 8;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(24, 311);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(64, 16);
            this.label6.TabIndex = 12;
            this.label6.Text = "runCosmo_LBL_label6";
            // 
            // txtOpzionali
            // 
            this.txtOpzionali.Location = new System.Drawing.Point(125, 307);
            this.txtOpzionali.Name = "txtOpzionali";
            this.txtOpzionali.Size = new System.Drawing.Size(248, 20);
            this.txtOpzionali.TabIndex = 9;
            // 
            // btnEsci
            // 
            this.btnEsci.Location = new System.Drawing.Point(393, 417);
            this.btnEsci.Name = "btnEsci";
            this.btnEsci.Size = new System.Drawing.Size(96, 24);
            this.btnEsci.TabIndex = 11;
            this.btnEsci.Text = "runCosmo_BUT_btnEsci";
            this.btnEsci.Click += new System.EventHandler(this.btnEsci_Click);
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(128, 154);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(248, 20);
            this.txtPassword.TabIndex = 5;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(24, 154);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(64, 16);
            this.label8.TabIndex = 16;
            this.label8.Text = "runCosmo_LBL_label8";
            // 
            // txtAnno
            // 
            this.txtAnno.Location = new System.Drawing.Point(128, 87);
            this.txtAnno.Name = "txtAnno";
            this.txtAnno.Size = new System.Drawing.Size(248, 20);
            this.txtAnno.TabIndex = 3;
            this.txtAnno.Text = "0";
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(24, 87);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(64, 16);
            this.label9.TabIndex = 17;
            this.label9.Text = "runCosmo_LBL_label9";
            // 
            // txtPathSis
            // 
            this.txtPathSis.Location = new System.Drawing.Point(128, 217);
            this.txtPathSis.Name = "txtPathSis";
            this.txtPathSis.Size = new System.Drawing.Size(248, 20);
            this.txtPathSis.TabIndex = 19;
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(24, 217);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(48, 16);
            this.label10.TabIndex = 18;
            this.label10.Text = "PathSis";
            // 
            // textBox_server
            // 
            this.textBox_server.Location = new System.Drawing.Point(125, 342);
            this.textBox_server.Name = "textBox_server";
            this.textBox_server.Size = new System.Drawing.Size(248, 20);
            this.textBox_server.TabIndex = 21;
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(24, 342);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(48, 16);
            this.label11.TabIndex = 20;
            this.label11.Text = "Server";
            // 
            // textBox_port
            // 
            this.textBox_port.Location = new System.Drawing.Point(125, 368);
            this.textBox_port.Name = "textBox_port";
            this.textBox_port.Size = new System.Drawing.Size(248, 20);
            this.textBox_port.TabIndex = 23;
            this.textBox_port.Text = "2000";
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(24, 368);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(48, 16);
            this.label12.TabIndex = 22;
            this.label12.Text = "Port";
            // 
            // textBox_Login
            // 
            this.textBox_Login.Location = new System.Drawing.Point(125, 394);
            this.textBox_Login.Name = "textBox_Login";
            this.textBox_Login.Size = new System.Drawing.Size(248, 20);
            this.textBox_Login.TabIndex = 25;
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(24, 392);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(48, 16);
            this.label13.TabIndex = 24;
            this.label13.Text = "Login";
            // 
            // textBox_pwd
            // 
            this.textBox_pwd.Location = new System.Drawing.Point(125, 420);
            this.textBox_pwd.Name = "textBox_pwd";
            this.textBox_pwd.Size = new System.Drawing.Size(248, 20);
            this.textBox_pwd.TabIndex = 27;
            // 
            // pwd
            // 
            this.pwd.Location = new System.Drawing.Point(24, 420);
            this.pwd.Name = "pwd";
            this.pwd.Size = new System.Drawing.Size(48, 16);
            this.pwd.TabIndex = 26;
            this.pwd.Text = "pwd";
            // 
            // textBox_chiaveprodottobpoint
            // 
            this.textBox_chiaveprodottobpoint.Location = new System.Drawing.Point(152, 48);
            this.textBox_chiaveprodottobpoint.Name = "textBox_chiaveprodottobpoint";
            this.textBox_chiaveprodottobpoint.Size = new System.Drawing.Size(221, 20);
            this.textBox_chiaveprodottobpoint.TabIndex = 28;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(24, 51);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(145, 16);
            this.label1.TabIndex = 29;
            this.label1.Text = "chiave prodotto BPOINT";
            // 
            // frmCosmo
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(510, 463);
            this.Controls.Add(this.textBox_chiaveprodottobpoint);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBox_pwd);
            this.Controls.Add(this.pwd);
            this.Controls.Add(this.textBox_Login);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.textBox_port);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.textBox_server);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.txtPathSis);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.txtAnno);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.btnEsci);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.txtOpzionali);
            this.Controls.Add(this.txtProgramma);
            this.Controls.Add(this.txtModulo);
            this.Controls.Add(this.txtOperatore);
            this.Controls.Add(this.txtTrademark);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnEsegui);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCosmo";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "runCosmo_FRM_text";
            this.Load += new System.EventHandler(this.frmCosmo_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

        /// <summary>
        /// OnLoad
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(System.EventArgs e)
        {
            // base.OnLoad raises Load first, so frmCosmo_Load resets the year and focus before
            // these captions change. Only the controls listed here are localized; Server, Port,
            // Login, pwd, PathSis and the product-key label keep their designer text.
            base.OnLoad(e);
            label2.Text = Locale.RUNCOSMO_LBL_LABEL2;
            label3.Text = Locale.RUNCOSMO_LBL_LABEL3;
            label4.Text = Locale.RUNCOSMO_LBL_LABEL4;
            label5.Text = Locale.RUNCOSMO_LBL_LABEL5;
            label6.Text = Locale.RUNCOSMO_LBL_LABEL6;
            label8.Text = Locale.RUNCOSMO_LBL_LABEL8;
            label9.Text = Locale.RUNCOSMO_LBL_LABEL9;
            btnEsci.Text = Locale.RUNCOSMO_BUT_BTNESCI;
            btnEsegui.Text = Locale.RUNCOSMO_BUT_BTNESEGUI;
            this.Text = Locale.RUNCOSMO_FRM_TEXT;
            
        }

        /// <summary>
        /// After confirmation the fields are handed over as typed, with only the year checked here; a
        /// non-numeric year shows a warning instead of running, and a non-numeric port throws inside StartMe.
        /// </summary>
        private void btnEsegui_Click(object sender, System.EventArgs e)
        {
            if (MessageBox.Show(
                "Eseguire il programma selezionato?"
                , "Esecuzione"
                , MessageBoxButtons.YesNo
                , MessageBoxIcon.Question
                ) == DialogResult.Yes)
            {
                // A new runCosmo is created for each confirmed click, before the year is checked,
                // and is not kept after the click.
                runCosmo Cosmo = new runCosmo();
                short anno;
                // short.TryParse rejects both text and values outside -32768..32767, e.g. "12"
                // passes while "40000" or "abc" shows the warning.
                if (!short.TryParse(this.txtAnno.Text, out anno))
                {
                    MessageBox.Show("Anno non valido", "Esecuzione", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                Cosmo.StartMe(new System.Text.StringBuilder(textBox_chiaveprodottobpoint.Text), anno, new System.Text.StringBuilder(this.txtOperatore.Text), new System.Text.StringBuilder(this.txtPassword.Text), new System.Text.StringBuilder(this.txtTrademark.Text), new System.Text.StringBuilder(this.txtPathSis.Text), new System.Text.StringBuilder(textBox_server.Text), new System.Text.StringBuilder(textBox_port.Text), new System.Text.StringBuilder(textBox_Login.Text), new System.Text.StringBuilder(textBox_pwd.Text), new System.Text.StringBuilder(this.txtModulo.Text), new System.Text.StringBuilder(this.txtProgramma.Text), new System.Text.StringBuilder(this.txtOpzionali.Text));
            }
            // Focus returns to the operator box after a No answer, a rejected year, or a StartMe
            // call that returns normally.
            txtOperatore.Focus();
        }


        private void btnEsci_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Runs during base.OnLoad; the designer already sets txtAnno to "0", so this restores that
        /// default each time the form loads.
        /// </summary>
        private void frmCosmo_Load(object sender, System.EventArgs e)
        {
            this.txtAnno.Text = "0";
            this.txtOperatore.Focus();
        }

	}
}
