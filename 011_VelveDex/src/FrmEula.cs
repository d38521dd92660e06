using System;
using System.Windows.Forms;

namespace VelveDex
{
	// Contratto di licenza (file RTF ricevuto dal servizio di aggiornamento): si accetta o si rifiuta.
	public class FrmEula : System.Windows.Forms.Form
	{
		private RichTextBox richTextBox1;
		private Button btnAccetto;
		private Button btnNonAccetto;

		public FrmEula()
		{
			InitializeComponent();
		}

		public void SetPathFileLicenza(String sPathFileLicenza)
		{
			richTextBox1.LoadFile(sPathFileLicenza, RichTextBoxStreamType.RichText);
		}

		public bool GetEsito()
		{
			return this.DialogResult == DialogResult.Yes;
		}

		private void InitializeComponent()
		{
			this.richTextBox1 = new System.Windows.Forms.RichTextBox();
			this.btnAccetto = new System.Windows.Forms.Button();
			this.btnNonAccetto = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// richTextBox1
			// 
			this.richTextBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.richTextBox1.Location = new System.Drawing.Point(12, 12);
			this.richTextBox1.Name = "richTextBox1";
			this.richTextBox1.ReadOnly = true;
			this.richTextBox1.Size = new System.Drawing.Size(460, 300);
			this.richTextBox1.TabIndex = 0;
			// 
			// btnAccetto
			// 
			this.btnAccetto.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnAccetto.DialogResult = System.Windows.Forms.DialogResult.Yes;
			this.btnAccetto.Location = new System.Drawing.Point(286, 326);
			this.btnAccetto.Name = "btnAccetto";
			this.btnAccetto.Size = new System.Drawing.Size(90, 23);
			this.btnAccetto.TabIndex = 1;
			this.btnAccetto.Text = "&Accetto";
			// 
			// btnNonAccetto
			// 
			this.btnNonAccetto.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnNonAccetto.DialogResult = System.Windows.Forms.DialogResult.No;
			this.btnNonAccetto.Location = new System.Drawing.Point(382, 326);
			this.btnNonAccetto.Name = "btnNonAccetto";
			this.btnNonAccetto.Size = new System.Drawing.Size(90, 23);
			this.btnNonAccetto.TabIndex = 2;
			this.btnNonAccetto.Text = "&Non accetto";
			// 
			// FrmEula
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnNonAccetto;
			this.ClientSize = new System.Drawing.Size(484, 361);
			this.Controls.Add(this.richTextBox1);
			this.Controls.Add(this.btnAccetto);
			this.Controls.Add(this.btnNonAccetto);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FrmEula";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Contratto di licenza";
			this.TopMost = true;
			this.ResumeLayout(false);

		}
	}
}
