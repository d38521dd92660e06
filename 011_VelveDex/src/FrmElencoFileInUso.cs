using System;
using System.Collections;
using System.Windows.Forms;

namespace VelveDex
{
	// Elenco dei file da aggiornare che sono in uso: si prosegue o si interrompe l'aggiornamento.
	public class FrmElencoFileInUso : System.Windows.Forms.Form
	{
		private Label label1;
		private ListBox listBox1;
		private Button btnProsegui;
		private Button btnInterrompi;
		public bool _bProsegui = false;

		public FrmElencoFileInUso(ArrayList filesInUso, bool bDaRemoto)
		{
			InitializeComponent();
			label1.Text = bDaRemoto ? "I seguenti file sono in uso su altre postazioni della rete." : "I seguenti file sono in uso su questo computer.";
			label1.Text += " Chiuderli e proseguire, oppure interrompere l'aggiornamento.";
			listBox1.Items.AddRange(filesInUso.ToArray());
		}

		private void btnProsegui_Click(object sender, EventArgs e)
		{
			_bProsegui = true;
			Close();
		}

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.listBox1 = new System.Windows.Forms.ListBox();
			this.btnProsegui = new System.Windows.Forms.Button();
			this.btnInterrompi = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(12, 9);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(460, 32);
			this.label1.TabIndex = 0;
			// 
			// listBox1
			// 
			this.listBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.listBox1.HorizontalScrollbar = true;
			this.listBox1.Location = new System.Drawing.Point(12, 44);
			this.listBox1.Name = "listBox1";
			this.listBox1.Size = new System.Drawing.Size(460, 160);
			this.listBox1.TabIndex = 1;
			// 
			// btnProsegui
			// 
			this.btnProsegui.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnProsegui.Location = new System.Drawing.Point(286, 216);
			this.btnProsegui.Name = "btnProsegui";
			this.btnProsegui.Size = new System.Drawing.Size(90, 23);
			this.btnProsegui.TabIndex = 2;
			this.btnProsegui.Text = "&Prosegui";
			this.btnProsegui.Click += new System.EventHandler(this.btnProsegui_Click);
			// 
			// btnInterrompi
			// 
			this.btnInterrompi.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnInterrompi.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnInterrompi.Location = new System.Drawing.Point(382, 216);
			this.btnInterrompi.Name = "btnInterrompi";
			this.btnInterrompi.Size = new System.Drawing.Size(90, 23);
			this.btnInterrompi.TabIndex = 3;
			this.btnInterrompi.Text = "&Interrompi";
			// 
			// FrmElencoFileInUso
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnInterrompi;
			this.ClientSize = new System.Drawing.Size(484, 251);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.listBox1);
			this.Controls.Add(this.btnProsegui);
			this.Controls.Add(this.btnInterrompi);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FrmElencoFileInUso";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "File in uso";
			this.TopMost = true;
			this.ResumeLayout(false);

		}
	}
}
