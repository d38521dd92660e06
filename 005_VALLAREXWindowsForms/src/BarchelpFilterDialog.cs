/*
 * Edits a filter of up to two conditions on one grid column, and reports the result through a
 * Hashtable the caller passes in. A caller can preload an earlier filter string with setFilterInfo
 * and the column title with SetColTitle before showing the dialog. OK adds "Column" and a
 * ';'-separated "Filter" string to the table and closes with DialogResult.OK. Remove adds only
 * "Column" and closes with DialogResult.No, and Cancel adds nothing. bt_ok_Click writes the filter
 * format that setFilterInfo parses, so the two must change together.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace VALLAREX.Windows.Forms
{
	/// <summary>
	/// Descrizione di riepilogo per BarchelpFilterDialog.
	/// </summary>
	public class BarchelpFilterDialog : System.Windows.Forms.Form
	{
		/// <summary>
		/// The caller's table, filled in place. Hashtable.Add throws when the key is already
		/// present, so the table must not already hold "Column" or "Filter".
		/// </summary>
		protected System.Collections.Hashtable _result;
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.TextBox tb_cond2;
		private System.Windows.Forms.TextBox tb_cond1;
		private System.Windows.Forms.RadioButton rb_or;
		private System.Windows.Forms.RadioButton rb_and;
		private System.Windows.Forms.ComboBox cb_cond2;
		private System.Windows.Forms.ComboBox cb_cond1;
		private System.Windows.Forms.Button bt_remove;
		private System.Windows.Forms.Button bt_esc;
		private System.Windows.Forms.Button bt_ok;

		public			BarchelpFilterDialog()
		{
			//
			// Necessario per il supporto della finestra di progettazione
			//
			InitializeComponent();
		}

		/// <summary>
		/// Only this constructor sets _result, which OK and Remove add to, so the dialog needs a
		/// table from here before either button is used.
		/// </summary>
		public			BarchelpFilterDialog(ref Hashtable retValue)
		{
			_result = retValue;

			//
			// Necessario per il supporto della finestra di progettazione
			//
			InitializeComponent();
		}

		public	void	setFilterInfo(String pValue)
		{
			if (pValue != null && !pValue.Equals(String.Empty))
			{
				// The string OK builds splits as follows: "Uguale;x;" gives three parts, so one
				// condition. "Uguale;x;and;Contiene;y;" gives six, so the join and the second
				// condition come from parts 2 to 4.
				String[] aInfo = pValue.Split(';');
			
				cb_cond1.Text = aInfo[0];
				tb_cond1.Text = FilterValue(aInfo[1]);
				if (aInfo.Length > 3)
				{
					// Any join text other than "and" selects Or.
					if (aInfo[2].Equals("and"))
					{
						rb_and.Checked = true;
					}
					else
					{
						rb_or.Checked = true;
					}
					cb_cond2.Text = aInfo[3];
					tb_cond2.Text = FilterValue(aInfo[4]);
				}
			}
		}

		/// <summary>
		/// A value of a filter that OK builds, as it was typed: OK writes a value's own ';' as
		/// "%3B" and '%' as "%25", so that splitting the filter on ';' keeps each value whole.
		/// </summary>
		public	static	String	FilterValue(String pValue)
		{
			// %3B is decoded before %25. Typed "a;b%3B" is written as "a%3Bb%253B" and reads back
			// as "a;b%253B", then "a;b%3B".
			return pValue.Replace("%3B", ";").Replace("%25", "%");
		}

		public	void	SetColTitle(String pLabel)
		{
			groupBox1.Text = pLabel;
		}
		private void bt_esc_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void bt_ok_Click(object sender, System.EventArgs e)
		{
			// Each field ends with ';', so the parser in setFilterInfo gets an empty last element;
			// the values' own ';' and '%' are written as FilterValue reads them back. The second
			// condition and its and/or join are written only when a second operator is chosen.
			String	filtro = cb_cond1.Text + ";" + tb_cond1.Text.Replace("%", "%25").Replace(";", "%3B") + ";";
			if (cb_cond2.Text != String.Empty)
			{
				if (rb_and.Checked)
				{
					filtro += "and;";
				}
				else
				{
					filtro += "or;";
				}
				filtro += cb_cond2.Text + ";" + tb_cond2.Text.Replace("%", "%25").Replace(";", "%3B") + ";";
			}
			_result.Add("Column", groupBox1.Text);
			_result.Add("Filter", filtro);
			DialogResult = DialogResult.OK;
			Close();
		}

		public void	SetBackColor(Color pValue)
		{
			this.BackColor = pValue;
		}

		private void bt_remove_Click(object sender, System.EventArgs e)
		{
			// Having no "Filter" key and DialogResult.No lets the caller tell a removal apart from
			// Cancel, which adds no key at all.
			_result.Add("Column", groupBox1.Text);
			DialogResult = DialogResult.No;
			Close();
		}

		private void cb_cond1_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Every typed character is swallowed, so the operator text stays one of the list's
			// entries.
			e.Handled = true;
		}

		private void cb_cond2_KeyPress(object sender, KeyPressEventArgs e)
		{
			e.Handled = true;
		}
		/// <summary>
		/// Pulire le risorse in uso.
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

		#region Codice generato da Progettazione Windows Form
		/// <summary>
		/// Metodo necessario per il supporto della finestra di progettazione. Non modificare
		/// il contenuto del metodo con l'editor di codice.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.tb_cond2 = new System.Windows.Forms.TextBox();
			this.tb_cond1 = new System.Windows.Forms.TextBox();
			this.rb_or = new System.Windows.Forms.RadioButton();
			this.rb_and = new System.Windows.Forms.RadioButton();
			this.cb_cond2 = new System.Windows.Forms.ComboBox();
			this.cb_cond1 = new System.Windows.Forms.ComboBox();
			this.bt_remove = new System.Windows.Forms.Button();
			this.bt_esc = new System.Windows.Forms.Button();
			this.bt_ok = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 11);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(94, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Mostra le voci che";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.tb_cond2);
			this.groupBox1.Controls.Add(this.tb_cond1);
			this.groupBox1.Controls.Add(this.rb_or);
			this.groupBox1.Controls.Add(this.rb_and);
			this.groupBox1.Controls.Add(this.cb_cond2);
			this.groupBox1.Controls.Add(this.cb_cond1);
			this.groupBox1.Location = new System.Drawing.Point(15, 34);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(402, 110);
			this.groupBox1.TabIndex = 9;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "titolo colonna";
			// 
			// tb_cond2
			// 
			this.tb_cond2.Location = new System.Drawing.Point(217, 74);
			this.tb_cond2.Name = "tb_cond2";
			this.tb_cond2.Size = new System.Drawing.Size(167, 20);
			this.tb_cond2.TabIndex = 11;
			// 
			// tb_cond1
			// 
			this.tb_cond1.Location = new System.Drawing.Point(217, 24);
			this.tb_cond1.Name = "tb_cond1";
			this.tb_cond1.Size = new System.Drawing.Size(167, 20);
			this.tb_cond1.TabIndex = 7;
			// 
			// rb_or
			// 
			this.rb_or.AutoSize = true;
			this.rb_or.Location = new System.Drawing.Point(113, 51);
			this.rb_or.Name = "rb_or";
			this.rb_or.Size = new System.Drawing.Size(36, 17);
			this.rb_or.TabIndex = 9;
			this.rb_or.TabStop = true;
			this.rb_or.Text = "Or";
			this.rb_or.UseVisualStyleBackColor = true;
			// 
			// rb_and
			// 
			this.rb_and.AutoSize = true;
			this.rb_and.Checked = true;
			this.rb_and.Location = new System.Drawing.Point(53, 51);
			this.rb_and.Name = "rb_and";
			this.rb_and.Size = new System.Drawing.Size(44, 17);
			this.rb_and.TabIndex = 8;
			this.rb_and.TabStop = true;
			this.rb_and.Text = "And";
			this.rb_and.UseVisualStyleBackColor = true;
			// 
			// cb_cond2
			// 
			this.cb_cond2.FormattingEnabled = true;
			this.cb_cond2.Items.AddRange(new object[] {
            "Uguale",
            "Diverso",
            "Maggiore di",
            "Maggiore o uguale a",
            "Minore di",
            "Minore o uguale a",
            "Inizia con",
            "Non inizia con",
            "Finisce con",
            "Non finisce con",
            "Contiene",
            "Non contiene"});
			this.cb_cond2.Location = new System.Drawing.Point(18, 74);
			this.cb_cond2.Name = "cb_cond2";
			this.cb_cond2.Size = new System.Drawing.Size(179, 21);
			this.cb_cond2.TabIndex = 10;
			this.cb_cond2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cb_cond2_KeyPress);
			// 
			// cb_cond1
			// 
			this.cb_cond1.FormattingEnabled = true;
			this.cb_cond1.Items.AddRange(new object[] {
            "Uguale",
            "Diverso",
            "Maggiore di",
            "Maggiore o uguale a",
            "Minore di",
            "Minore o uguale a",
            "Inizia con",
            "Non inizia con",
            "Finisce con",
            "Non finisce con",
            "Contiene",
            "Non contiene"});
			this.cb_cond1.Location = new System.Drawing.Point(18, 24);
			this.cb_cond1.Name = "cb_cond1";
			this.cb_cond1.Size = new System.Drawing.Size(179, 21);
			this.cb_cond1.TabIndex = 6;
			this.cb_cond1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cb_cond1_KeyPress);
			// 
			// bt_remove
			// 
			this.bt_remove.Location = new System.Drawing.Point(352, 150);
			this.bt_remove.Name = "bt_remove";
			this.bt_remove.Size = new System.Drawing.Size(65, 23);
			this.bt_remove.TabIndex = 12;
			this.bt_remove.Text = "Rimuovi";
			this.bt_remove.UseVisualStyleBackColor = true;
			this.bt_remove.Click += new System.EventHandler(this.bt_remove_Click);
			// 
			// bt_esc
			// 
			this.bt_esc.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bt_esc.Location = new System.Drawing.Point(281, 150);
			this.bt_esc.Name = "bt_esc";
			this.bt_esc.Size = new System.Drawing.Size(65, 24);
			this.bt_esc.TabIndex = 11;
			this.bt_esc.Text = "Annulla";
			this.bt_esc.UseVisualStyleBackColor = true;
			this.bt_esc.Click += new System.EventHandler(this.bt_esc_Click);
			// 
			// bt_ok
			// 
			this.bt_ok.Location = new System.Drawing.Point(210, 150);
			this.bt_ok.Name = "bt_ok";
			this.bt_ok.Size = new System.Drawing.Size(65, 24);
			this.bt_ok.TabIndex = 10;
			this.bt_ok.Text = "Ok";
			this.bt_ok.UseVisualStyleBackColor = true;
			this.bt_ok.Click += new System.EventHandler(this.bt_ok_Click);
			// 
			// BarchelpFilterDialog
			// 
			this.AcceptButton = this.bt_ok;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.bt_esc;
			this.ClientSize = new System.Drawing.Size(431, 182);
			this.Controls.Add(this.bt_remove);
			this.Controls.Add(this.bt_esc);
			this.Controls.Add(this.bt_ok);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.label1);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "BarchelpFilterDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
