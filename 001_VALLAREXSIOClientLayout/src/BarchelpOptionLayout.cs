/*
 * Dialog that asks for a from/to code range and for booking or unbooking. OK copies the text boxes
 * and the action radio buttons into public fields, sets _confirm and closes the form. Cancel, or
 * Esc, clears _confirm and closes it. The caller reads _confirm and then the fields after the
 * dialog is gone. In the type group only "Gruppo" is enabled, and it is not copied out.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace VALLAREX.SIO.Client.Layout
{
	/// <summary>
	/// Descrizione di riepilogo per BarchelpOptionLayout.
	/// </summary>
	public class BarchelpOptionLayout : System.Windows.Forms.Form
	{
		protected System.Windows.Forms.GroupBox groupBox1;
		protected System.Windows.Forms.Button buttonOk;
		protected System.Windows.Forms.Button buttonCancel;
		protected System.Windows.Forms.Label label1;
		protected System.Windows.Forms.Label label2;
		protected System.Windows.Forms.TextBox daCod;
		protected System.Windows.Forms.TextBox aCod;
		protected System.Windows.Forms.GroupBox groupBox2;
		protected System.Windows.Forms.GroupBox groupBox3;
		protected System.Windows.Forms.RadioButton rbPrenotare;
		protected System.Windows.Forms.RadioButton rbSprenotare;
		protected System.Windows.Forms.RadioButton radioButton3;
		protected System.Windows.Forms.RadioButton rbGruppo;
		protected System.Windows.Forms.RadioButton radioButton5;

		/// <summary>
		/// Becomes true only through OK, so callers should check it before they use the other
		/// public fields.
		/// </summary>
		public bool _confirm;
		public string _daCod = "";
		public string _aCod = "";
		public bool _pren;
		public bool _spren;


		protected string _bitmapNS = "VALLAREX.SIO.Client.Render.Images.";
		/// <summary>
		/// Variabile di progettazione necessaria.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public BarchelpOptionLayout()
		{
			//
			// Necessario per il supporto del designer
			//
			InitializeComponent();

			Top = 150;
			Left = 150;

			// Runs after InitializeComponent, which sets Manual, so the centred position wins over
			// Top/Left.
			StartPosition = FormStartPosition.CenterScreen;

			// Esc raises buttonCancel's Click, which runs Cancel.
			CancelButton = buttonCancel;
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

		#region Codice generato da Progettazione applicazione Windows Form
		/// <summary>
		/// Metodo necessario per il supporto della finestra di progettazione. Non modificare
		/// il contenuto del metodo con l'editor di codice.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(BarchelpOptionLayout));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.aCod = new System.Windows.Forms.TextBox();
			this.daCod = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.buttonOk = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.rbSprenotare = new System.Windows.Forms.RadioButton();
			this.rbPrenotare = new System.Windows.Forms.RadioButton();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.radioButton5 = new System.Windows.Forms.RadioButton();
			this.rbGruppo = new System.Windows.Forms.RadioButton();
			this.radioButton3 = new System.Windows.Forms.RadioButton();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.aCod);
			this.groupBox1.Controls.Add(this.daCod);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Location = new System.Drawing.Point(16, 16);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(248, 112);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Codici";
			// 
			// aCod
			// 
			this.aCod.Location = new System.Drawing.Point(72, 64);
			this.aCod.Name = "aCod";
			this.aCod.Size = new System.Drawing.Size(160, 20);
			this.aCod.TabIndex = 3;
			this.aCod.Text = "";
			// 
			// daCod
			// 
			this.daCod.Location = new System.Drawing.Point(72, 24);
			this.daCod.Name = "daCod";
			this.daCod.Size = new System.Drawing.Size(160, 20);
			this.daCod.TabIndex = 2;
			this.daCod.Text = "";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 64);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(72, 24);
			this.label2.TabIndex = 1;
			this.label2.Text = "a Codice";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(72, 24);
			this.label1.TabIndex = 0;
			this.label1.Text = "Da Codice";
			// 
			// buttonOk
			// 
			this.buttonOk.Location = new System.Drawing.Point(280, 24);
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.Size = new System.Drawing.Size(72, 24);
			this.buttonOk.TabIndex = 1;
			this.buttonOk.Text = "OK";
			this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Location = new System.Drawing.Point(280, 56);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(72, 24);
			this.buttonCancel.TabIndex = 2;
			this.buttonCancel.Text = "Annulla";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.rbSprenotare);
			this.groupBox2.Controls.Add(this.rbPrenotare);
			this.groupBox2.Location = new System.Drawing.Point(16, 144);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(120, 104);
			this.groupBox2.TabIndex = 3;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Azione";
			// 
			// rbSprenotare
			// 
			this.rbSprenotare.Location = new System.Drawing.Point(8, 48);
			this.rbSprenotare.Name = "rbSprenotare";
			this.rbSprenotare.TabIndex = 1;
			this.rbSprenotare.Text = "Sprenotare";
			// 
			// rbPrenotare
			// 
			this.rbPrenotare.Checked = true;
			this.rbPrenotare.Location = new System.Drawing.Point(8, 24);
			this.rbPrenotare.Name = "rbPrenotare";
			this.rbPrenotare.TabIndex = 0;
			this.rbPrenotare.TabStop = true;
			this.rbPrenotare.Text = "Prenotare";
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.radioButton5);
			this.groupBox3.Controls.Add(this.rbGruppo);
			this.groupBox3.Controls.Add(this.radioButton3);
			this.groupBox3.Location = new System.Drawing.Point(144, 144);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(120, 104);
			this.groupBox3.TabIndex = 4;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Tipo";
			// 
			// radioButton5
			// 
			this.radioButton5.Enabled = false;
			this.radioButton5.Location = new System.Drawing.Point(8, 72);
			this.radioButton5.Name = "radioButton5";
			this.radioButton5.TabIndex = 2;
			this.radioButton5.Text = "Tutto";
			// 
			// rbGruppo
			// 
			this.rbGruppo.Checked = true;
			this.rbGruppo.Location = new System.Drawing.Point(8, 48);
			this.rbGruppo.Name = "rbGruppo";
			this.rbGruppo.TabIndex = 1;
			this.rbGruppo.TabStop = true;
			this.rbGruppo.Text = "Gruppo";
			// 
			// radioButton3
			// 
			this.radioButton3.Enabled = false;
			this.radioButton3.Location = new System.Drawing.Point(8, 24);
			this.radioButton3.Name = "radioButton3";
			this.radioButton3.TabIndex = 0;
			this.radioButton3.Text = "Singolo";
			// 
			// BarchelpOptionLayout
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(368, 266);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOk);
			this.Controls.Add(this.groupBox1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "BarchelpOptionLayout";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Opzioni selezione";
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.ResumeLayout(false);

			this.FormBorderStyle = FormBorderStyle.FixedSingle;

		}
		#endregion

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			Cancel();
		}

		/// <summary>
		/// The code and action fields keep whatever they held before, "" and false on a fresh form.
		/// </summary>
		protected void Cancel()
		{
			_confirm = false;
			Close();
			Dispose(true);
		}

		private void buttonOk_Click(object sender, System.EventArgs e)
		{
			// The values are copied before Dispose so that they stay readable once the controls
			// are released.
			_daCod = daCod.Text;
			_aCod = aCod.Text;
			_confirm = true;
			// The two action buttons share groupBox2, and rbPrenotare starts checked, so one of
			// the two flags is normally true.
			_pren = rbPrenotare.Checked;
			_spren = rbSprenotare.Checked;
			Close();
			Dispose(true);
		}
	}
}
