using System;

namespace VALLAREX.UpdateGraf
{
	partial class FrmUpdGraf
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmUpdGraf));
			this.btnavanti = new System.Windows.Forms.Button();
			this.DialogDir = new System.Windows.Forms.FolderBrowserDialog();
			this.btnesci = new System.Windows.Forms.Button();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.txtStatus = new System.Windows.Forms.TextBox();
			this.pnlA = new System.Windows.Forms.Panel();
			this.checkBox_ImportAnag = new System.Windows.Forms.CheckBox();
			this.txtDstPath = new System.Windows.Forms.TextBox();
			this.txtSrcPath = new System.Windows.Forms.TextBox();
			this.btnDstPath = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.btnSrcPath = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.txtPass = new System.Windows.Forms.TextBox();
			this.txtTrademark = new System.Windows.Forms.TextBox();
			this.txtUser = new System.Windows.Forms.TextBox();
			this.labeltrademarkOStudio = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.label5 = new System.Windows.Forms.Label();
			this.textBoxServer = new System.Windows.Forms.TextBox();
			this.label10 = new System.Windows.Forms.Label();
			this.textBoxInstPathserver = new System.Windows.Forms.TextBox();
			this.label9 = new System.Windows.Forms.Label();
			this.textBoxPathConf = new System.Windows.Forms.TextBox();
			this.label8 = new System.Windows.Forms.Label();
			this.textBoxPort = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.textBoxLoginPwd = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.textBoxLogin = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.chksoc = new System.Windows.Forms.CheckBox();
			this.chkanag = new System.Windows.Forms.CheckBox();
			this.rbyes = new System.Windows.Forms.RadioButton();
			this.rbno = new System.Windows.Forms.RadioButton();
			this.lblDati = new System.Windows.Forms.Label();
			this.pnlA.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnavanti
			// 
			this.btnavanti.Location = new System.Drawing.Point(451, 293);
			this.btnavanti.Name = "btnavanti";
			this.btnavanti.Size = new System.Drawing.Size(52, 43);
			this.btnavanti.TabIndex = 4;
			this.btnavanti.Text = "Esegui";
			this.btnavanti.UseVisualStyleBackColor = true;
			this.btnavanti.Click += new System.EventHandler(this.btnavanti_Click);
			// 
			// DialogDir
			// 
			this.DialogDir.RootFolder = System.Environment.SpecialFolder.MyComputer;
			this.DialogDir.ShowNewFolderButton = false;
			// 
			// btnesci
			// 
			this.btnesci.Location = new System.Drawing.Point(520, 293);
			this.btnesci.Name = "btnesci";
			this.btnesci.Size = new System.Drawing.Size(52, 43);
			this.btnesci.TabIndex = 11;
			this.btnesci.Text = "Esci";
			this.btnesci.UseVisualStyleBackColor = true;
			this.btnesci.Click += new System.EventHandler(this.btnesci_Click);
			// 
			// progressBar1
			// 
			this.progressBar1.Location = new System.Drawing.Point(10, 319);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(415, 17);
			this.progressBar1.TabIndex = 15;
			// 
			// txtStatus
			// 
			this.txtStatus.BackColor = System.Drawing.SystemColors.ButtonFace;
			this.txtStatus.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtStatus.Location = new System.Drawing.Point(10, 289);
			this.txtStatus.Multiline = true;
			this.txtStatus.Name = "txtStatus";
			this.txtStatus.Size = new System.Drawing.Size(415, 22);
			this.txtStatus.TabIndex = 16;
			// 
			// pnlA
			// 
			this.pnlA.Controls.Add(this.checkBox_ImportAnag);
			this.pnlA.Controls.Add(this.txtDstPath);
			this.pnlA.Controls.Add(this.txtSrcPath);
			this.pnlA.Controls.Add(this.btnDstPath);
			this.pnlA.Controls.Add(this.label1);
			this.pnlA.Controls.Add(this.btnSrcPath);
			this.pnlA.Controls.Add(this.groupBox1);
			this.pnlA.Controls.Add(this.lblDati);
			this.pnlA.Location = new System.Drawing.Point(10, 1);
			this.pnlA.Name = "pnlA";
			this.pnlA.Size = new System.Drawing.Size(594, 286);
			this.pnlA.TabIndex = 20;
			// 
			// checkBox_ImportAnag
			// 
			this.checkBox_ImportAnag.AutoSize = true;
			this.checkBox_ImportAnag.Location = new System.Drawing.Point(9, 66);
			this.checkBox_ImportAnag.Name = "checkBox_ImportAnag";
			this.checkBox_ImportAnag.Size = new System.Drawing.Size(211, 17);
			this.checkBox_ImportAnag.TabIndex = 27;
			this.checkBox_ImportAnag.Text = "Esegui Import Anagrafiche in Bpoint SP";
			this.checkBox_ImportAnag.UseVisualStyleBackColor = true;
			this.checkBox_ImportAnag.CheckedChanged += new System.EventHandler(this.checkBox_ImportAnag_CheckedChanged);
			// 
			// txtDstPath
			// 
			this.txtDstPath.Location = new System.Drawing.Point(158, 42);
			this.txtDstPath.Name = "txtDstPath";
			this.txtDstPath.Size = new System.Drawing.Size(374, 20);
			this.txtDstPath.TabIndex = 26;
			this.txtDstPath.Validating += new System.ComponentModel.CancelEventHandler(this.txtDstPath_Validating);
			// 
			// txtSrcPath
			// 
			this.txtSrcPath.Location = new System.Drawing.Point(158, 16);
			this.txtSrcPath.Name = "txtSrcPath";
			this.txtSrcPath.Size = new System.Drawing.Size(374, 20);
			this.txtSrcPath.TabIndex = 25;
			// 
			// btnDstPath
			// 
			this.btnDstPath.Enabled = false;
			this.btnDstPath.Location = new System.Drawing.Point(538, 42);
			this.btnDstPath.Name = "btnDstPath";
			this.btnDstPath.Size = new System.Drawing.Size(25, 21);
			this.btnDstPath.TabIndex = 24;
			this.btnDstPath.Text = "...";
			this.btnDstPath.UseVisualStyleBackColor = true;
			this.btnDstPath.Click += new System.EventHandler(this.btnDstPath_Click);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(0, 42);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(125, 13);
			this.label1.TabIndex = 23;
			this.label1.Text = "Path destinazione archivi";
			// 
			// btnSrcPath
			// 
			this.btnSrcPath.Location = new System.Drawing.Point(538, 15);
			this.btnSrcPath.Name = "btnSrcPath";
			this.btnSrcPath.Size = new System.Drawing.Size(25, 21);
			this.btnSrcPath.TabIndex = 22;
			this.btnSrcPath.Text = "...";
			this.btnSrcPath.UseVisualStyleBackColor = true;
			this.btnSrcPath.Click += new System.EventHandler(this.btnSrcPath_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.groupBox3);
			this.groupBox1.Controls.Add(this.groupBox2);
			this.groupBox1.Controls.Add(this.chksoc);
			this.groupBox1.Controls.Add(this.chkanag);
			this.groupBox1.Controls.Add(this.rbyes);
			this.groupBox1.Controls.Add(this.rbno);
			this.groupBox1.Enabled = false;
			this.groupBox1.Location = new System.Drawing.Point(3, 86);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(588, 204);
			this.groupBox1.TabIndex = 21;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Criterio di aggiornamento anagrafiche";
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.txtPass);
			this.groupBox3.Controls.Add(this.txtTrademark);
			this.groupBox3.Controls.Add(this.txtUser);
			this.groupBox3.Controls.Add(this.labeltrademarkOStudio);
			this.groupBox3.Controls.Add(this.label4);
			this.groupBox3.Controls.Add(this.label3);
			this.groupBox3.Location = new System.Drawing.Point(6, 66);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(156, 124);
			this.groupBox3.TabIndex = 24;
			this.groupBox3.TabStop = false;
			this.groupBox3.Visible = false;
			// 
			// txtPass
			// 
			this.txtPass.Location = new System.Drawing.Point(64, 42);
			this.txtPass.Name = "txtPass";
			this.txtPass.Size = new System.Drawing.Size(81, 20);
			this.txtPass.TabIndex = 27;
			// 
			// txtTrademark
			// 
			this.txtTrademark.Location = new System.Drawing.Point(64, 68);
			this.txtTrademark.Name = "txtTrademark";
			this.txtTrademark.Size = new System.Drawing.Size(81, 20);
			this.txtTrademark.TabIndex = 28;
			// 
			// txtUser
			// 
			this.txtUser.Location = new System.Drawing.Point(64, 16);
			this.txtUser.Name = "txtUser";
			this.txtUser.Size = new System.Drawing.Size(81, 20);
			this.txtUser.TabIndex = 26;
			// 
			// labeltrademarkOStudio
			// 
			this.labeltrademarkOStudio.AutoSize = true;
			this.labeltrademarkOStudio.Location = new System.Drawing.Point(6, 68);
			this.labeltrademarkOStudio.Name = "labeltrademarkOStudio";
			this.labeltrademarkOStudio.Size = new System.Drawing.Size(58, 13);
			this.labeltrademarkOStudio.TabIndex = 25;
			this.labeltrademarkOStudio.Text = "Trademark";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(6, 42);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(53, 13);
			this.label4.TabIndex = 24;
			this.label4.Text = "Password";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(6, 18);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(54, 13);
			this.label3.TabIndex = 23;
			this.label3.Text = "Operatore";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.label5);
			this.groupBox2.Controls.Add(this.textBoxServer);
			this.groupBox2.Controls.Add(this.label10);
			this.groupBox2.Controls.Add(this.textBoxInstPathserver);
			this.groupBox2.Controls.Add(this.label9);
			this.groupBox2.Controls.Add(this.textBoxPathConf);
			this.groupBox2.Controls.Add(this.label8);
			this.groupBox2.Controls.Add(this.textBoxPort);
			this.groupBox2.Controls.Add(this.label7);
			this.groupBox2.Controls.Add(this.textBoxLoginPwd);
			this.groupBox2.Controls.Add(this.label6);
			this.groupBox2.Controls.Add(this.textBoxLogin);
			this.groupBox2.Controls.Add(this.label2);
			this.groupBox2.Location = new System.Drawing.Point(168, 66);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(414, 124);
			this.groupBox2.TabIndex = 23;
			this.groupBox2.TabStop = false;
			this.groupBox2.Visible = false;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(163, 68);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(249, 13);
			this.label5.TabIndex = 38;
			this.label5.Text = "es. /u/vallarex/bpointsp (llinux) ; k:\\bpointsp (Windows)";
			// 
			// textBoxServer
			// 
			this.textBoxServer.Location = new System.Drawing.Point(76, 15);
			this.textBoxServer.Name = "textBoxServer";
			this.textBoxServer.Size = new System.Drawing.Size(81, 20);
			this.textBoxServer.TabIndex = 37;
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(16, 18);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(38, 13);
			this.label10.TabIndex = 36;
			this.label10.Text = "Server";
			// 
			// textBoxInstPathserver
			// 
			this.textBoxInstPathserver.Location = new System.Drawing.Point(165, 89);
			this.textBoxInstPathserver.Name = "textBoxInstPathserver";
			this.textBoxInstPathserver.Size = new System.Drawing.Size(215, 20);
			this.textBoxInstPathserver.TabIndex = 35;
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(162, 48);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(158, 13);
			this.label9.TabIndex = 34;
			this.label9.Text = "Path Installaz. (percorso server) ";
			// 
			// textBoxPathConf
			// 
			this.textBoxPathConf.Location = new System.Drawing.Point(271, 16);
			this.textBoxPathConf.Name = "textBoxPathConf";
			this.textBoxPathConf.Size = new System.Drawing.Size(110, 20);
			this.textBoxPathConf.TabIndex = 33;
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(163, 16);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(102, 13);
			this.label8.TabIndex = 32;
			this.label8.Text = "Path Configurazione";
			// 
			// textBoxPort
			// 
			this.textBoxPort.Location = new System.Drawing.Point(76, 93);
			this.textBoxPort.Name = "textBoxPort";
			this.textBoxPort.Size = new System.Drawing.Size(81, 20);
			this.textBoxPort.TabIndex = 31;
			this.textBoxPort.Text = "2000";
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(16, 96);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(26, 13);
			this.label7.TabIndex = 30;
			this.label7.Text = "Port";
			// 
			// textBoxLoginPwd
			// 
			this.textBoxLoginPwd.Location = new System.Drawing.Point(76, 67);
			this.textBoxLoginPwd.Name = "textBoxLoginPwd";
			this.textBoxLoginPwd.Size = new System.Drawing.Size(81, 20);
			this.textBoxLoginPwd.TabIndex = 29;
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(16, 68);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(57, 13);
			this.label6.TabIndex = 28;
			this.label6.Text = "Login Pwd";
			// 
			// textBoxLogin
			// 
			this.textBoxLogin.Location = new System.Drawing.Point(76, 41);
			this.textBoxLogin.Name = "textBoxLogin";
			this.textBoxLogin.Size = new System.Drawing.Size(81, 20);
			this.textBoxLogin.TabIndex = 27;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(16, 42);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(33, 13);
			this.label2.TabIndex = 26;
			this.label2.Text = "Login";
			// 
			// chksoc
			// 
			this.chksoc.AutoSize = true;
			this.chksoc.Checked = true;
			this.chksoc.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chksoc.Enabled = false;
			this.chksoc.Location = new System.Drawing.Point(381, 19);
			this.chksoc.Name = "chksoc";
			this.chksoc.Size = new System.Drawing.Size(136, 17);
			this.chksoc.TabIndex = 7;
			this.chksoc.Text = "Dati compagine sociale";
			this.chksoc.UseVisualStyleBackColor = true;
			this.chksoc.CheckedChanged += new System.EventHandler(this.chksoc_CheckedChanged);
			// 
			// chkanag
			// 
			this.chkanag.AutoSize = true;
			this.chkanag.Checked = true;
			this.chkanag.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkanag.Enabled = false;
			this.chkanag.Location = new System.Drawing.Point(381, 41);
			this.chkanag.Name = "chkanag";
			this.chkanag.Size = new System.Drawing.Size(94, 17);
			this.chkanag.TabIndex = 6;
			this.chkanag.Text = "Dati anagrafici";
			this.chkanag.UseVisualStyleBackColor = true;
			this.chkanag.CheckedChanged += new System.EventHandler(this.chkanag_CheckedChanged);
			// 
			// rbyes
			// 
			this.rbyes.AutoSize = true;
			this.rbyes.Location = new System.Drawing.Point(15, 43);
			this.rbyes.Name = "rbyes";
			this.rbyes.Size = new System.Drawing.Size(339, 17);
			this.rbyes.TabIndex = 5;
			this.rbyes.Text = "Sovrascrivere le anagrafiche già presenti nello schedario di B.Point";
			this.rbyes.UseVisualStyleBackColor = true;
			this.rbyes.CheckedChanged += new System.EventHandler(this.rbyes_CheckedChanged);
			// 
			// rbno
			// 
			this.rbno.AutoSize = true;
			this.rbno.Checked = true;
			this.rbno.Location = new System.Drawing.Point(15, 20);
			this.rbno.Name = "rbno";
			this.rbno.Size = new System.Drawing.Size(360, 17);
			this.rbno.TabIndex = 4;
			this.rbno.TabStop = true;
			this.rbno.Text = "Non sovrascrivere le anagrafiche già presenti nello schedario di B.Point";
			this.rbno.UseVisualStyleBackColor = true;
			this.rbno.CheckedChanged += new System.EventHandler(this.rbno_CheckedChanged);
			// 
			// lblDati
			// 
			this.lblDati.AutoSize = true;
			this.lblDati.Location = new System.Drawing.Point(0, 16);
			this.lblDati.Name = "lblDati";
			this.lblDati.Size = new System.Drawing.Size(97, 13);
			this.lblDati.TabIndex = 20;
			this.lblDati.Text = "Path origine archivi";
			// 
			// FrmUpdGraf
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.ButtonFace;
			this.ClientSize = new System.Drawing.Size(616, 354);
			this.Controls.Add(this.pnlA);
			this.Controls.Add(this.txtStatus);
			this.Controls.Add(this.progressBar1);
			this.Controls.Add(this.btnesci);
			this.Controls.Add(this.btnavanti);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Location = new System.Drawing.Point(100, 100);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FrmUpdGraf";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Trasferimento archivi prodotti complementari";
			this.Activated += new System.EventHandler(this.FrmUpdGraf_Activated);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmUpdGraf_FormClosing);
			this.Load += new System.EventHandler(this.FrmUpdGraf_Load);
			this.Shown += new System.EventHandler(this.FrmUpdGraf_Shown);
			this.pnlA.ResumeLayout(false);
			this.pnlA.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
		private string pathInstSrc = String.Empty;
		private string pathDst = String.Empty;
		private string user = String.Empty;
		private string pwd = String.Empty;
		private string studio = String.Empty;
		private string NameLogFile = String.Empty;
		private string NameStatusFile = String.Empty;
		private string returnState =  "0";

		private const int NUMPRODGRAF = 5;
		private ClsCopyDir ClsCopy;
		internal static LogWriter _logfile;
		private LogWriter _statusfile;

		private bool ExecutionDone = false;

    private const string VALLAREX_SUITE_JALDAREL = @"Software\Solritia Dalnovik Italia\SuiteJaldarel";
    private const string CONFIG_FILE_NAME = "WKICONFIG";


		private System.Windows.Forms.Button btnavanti;
		private System.Windows.Forms.FolderBrowserDialog DialogDir;
		private System.Windows.Forms.Button btnesci;
		private System.Windows.Forms.ProgressBar progressBar1;
		private System.Windows.Forms.TextBox txtStatus;
		private System.Windows.Forms.Panel pnlA;
		private System.Windows.Forms.TextBox txtDstPath;
		private System.Windows.Forms.TextBox txtSrcPath;
		private System.Windows.Forms.Button btnDstPath;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button btnSrcPath;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.CheckBox chksoc;
		private System.Windows.Forms.CheckBox chkanag;
		private System.Windows.Forms.RadioButton rbyes;
		private System.Windows.Forms.RadioButton rbno;
		private System.Windows.Forms.Label lblDati;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.TextBox textBoxLogin;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox textBoxInstPathserver;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.TextBox textBoxPathConf;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.TextBox textBoxPort;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.TextBox textBoxLoginPwd;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.TextBox txtPass;
		private System.Windows.Forms.TextBox txtTrademark;
		private System.Windows.Forms.TextBox txtUser;
		private System.Windows.Forms.Label labeltrademarkOStudio;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox textBoxServer;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.CheckBox checkBox_ImportAnag;
	}
}
