/*
 * Login dialog that asks for a user and a password, with its captions taken from Locale. OK copies
 * the trimmed text into the public PgAdmin and PgPassword fields and sets DialogResult to OK,
 * which closes a dialog shown with ShowDialog. Cancel sets DialogResult to Cancel and leaves the
 * fields as they were. Pressing Enter triggers OK through AcceptButton.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace VALLAREX.Utils
{
    public class frmLoginDB : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txbUser;
        private System.Windows.Forms.TextBox txbPwd;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label label2;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Empty until OK is pressed; callers read them after the dialog closes.
        /// </summary>
        public string PgAdmin = string.Empty;
        public string PgPassword = string.Empty;

        public frmLoginDB()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // Runs after InitializeComponent because it sets text on controls that
            // InitializeComponent creates.
            InitializeCustomComponent();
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

        private void InitializeCustomComponent()
        {
            label2.Text = Locale.FRMLOGIN_MSG_PASSPG;
            btnOk.Text = Locale.FRMLOGIN_MSG_OK;
            btnCancel.Text = Locale.FRMLOGIN_MSG_ANNULLA;
            label1.Text = Locale.FRMLOGIN_MSG_ADMIN;
            this.Text = Locale.FRMLOGIN_MSG_LOGIN;
        }


        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.txbUser = new System.Windows.Forms.TextBox();
            this.txbPwd = new System.Windows.Forms.TextBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(16, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(112, 16);
            this.label1.TabIndex = 0;
            // 
            // txbUser
            // 
            this.txbUser.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.txbUser.Location = new System.Drawing.Point(120, 24);
            this.txbUser.Name = "txbUser";
            this.txbUser.Size = new System.Drawing.Size(160, 21);
            this.txbUser.TabIndex = 1;
            this.txbUser.Text = "";
            // 
            // txbPwd
            // 
            this.txbPwd.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.txbPwd.Location = new System.Drawing.Point(120, 56);
            this.txbPwd.Name = "txbPwd";
            this.txbPwd.PasswordChar = '*';
            this.txbPwd.Size = new System.Drawing.Size(160, 21);
            this.txbPwd.TabIndex = 2;
            this.txbPwd.Text = "";
            // 
            // btnOk
            // 
            this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnOk.Location = new System.Drawing.Point(160, 88);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(56, 24);
            this.btnOk.TabIndex = 3;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnCancel.Location = new System.Drawing.Point(224, 88);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(56, 24);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(16, 56);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(104, 16);
            this.label2.TabIndex = 5;
            // 
            // frmLoginDB
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(296, 124);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.txbPwd);
            this.Controls.Add(this.txbUser);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmLoginDB";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.Load += new System.EventHandler(this.frmLoginDB_Load);
            this.ResumeLayout(false);

        }
        #endregion

        private void btnOk_Click(object sender, System.EventArgs e)
        {
            PgAdmin = txbUser.Text.Trim();
            // The password is trimmed as well, so leading or trailing spaces typed in it are
            // dropped.
            PgPassword = txbPwd.Text.Trim();
            DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void frmLoginDB_Load(object sender, System.EventArgs e)
        {
            // Clears any password each time the form loads and puts the focus on the user box.
            txbPwd.Text = string.Empty;
            txbUser.Focus();
        }
    }
}
