/*
 * Shows log text in a read-only RichTextBox inside a fixed dialog and searches it for the string
 * typed in the top box. The search range is kept in two static fields shared by every LogViewer
 * instance. Load resets the start to 0 and the end to the last character index, each hit moves the
 * start one past the match, and moving the selection sets the start to it, capped at the end.
 * Pressing Enter in the find box runs the same search as the button. OnLoad takes the button and
 * label texts from Locale_forms, and any failure there is swallowed, leaving the placeholder
 * texts.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


namespace VALLAREX.Windows.Forms
{
	public class LogViewer : Form
	{

		// Required designer variable.
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Panel panel1;
		public System.Windows.Forms.Button cmdFind;
		public System.Windows.Forms.TextBox editFind;
		public System.Windows.Forms.RichTextBox editLog;
		private static int _logTextSearchStart;
		private static int _logTextSearchEnd;
		private System.Windows.Forms.Button cmdExit;
		private System.Windows.Forms.Label label1;

		public LogViewer()
		{
			//
			// Richiesto per il supporto di Progettazione Windows Form
			//
			InitializeComponent();
			cmdFind.Click+=new EventHandler(cmdFind_Click);
			editFind.KeyPress +=new KeyPressEventHandler(editFind_KeyPress);
			this.Activated +=new EventHandler(_formLog_Activated);
			editLog.SelectionChanged +=new EventHandler(editLog_SelectionChanged);
		}

		#region Codice generato da Progettazione Windows Form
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

		/// <summary>
		/// Metodo necessario per il supporto della finestra di progettazione. Non modificare
		/// con l'editor di codice.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.cmdExit = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.cmdFind = new System.Windows.Forms.Button();
			this.editFind = new System.Windows.Forms.TextBox();
			this.editLog = new System.Windows.Forms.RichTextBox();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.cmdExit);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Controls.Add(this.cmdFind);
			this.panel1.Controls.Add(this.editFind);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(640, 40);
			this.panel1.TabIndex = 14;

			// 
			// cmdExit
			// 
			this.cmdExit.Location = new System.Drawing.Point(568, 8);
			this.cmdExit.Name = "cmdExit";
			this.cmdExit.Size = new System.Drawing.Size(64, 23);
			this.cmdExit.TabIndex = 16;
			this.cmdExit.Text = "LOGVIEWER_BTN_CMDEXIT";
			this.cmdExit.Click += new System.EventHandler(this.cmdExit_Click_1);

			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(100, 23);
			this.label1.TabIndex = 15;
			this.label1.Text = "LOGVIEWER_BTN_LABEL1";

			// 
			// cmdFind
			// 
			this.cmdFind.Location = new System.Drawing.Point(344, 8);
			this.cmdFind.Name = "cmdFind";
			this.cmdFind.Size = new System.Drawing.Size(216, 23);
			this.cmdFind.TabIndex = 14;
			this.cmdFind.Text = "LOGVIEWER_BTN_CMDFIND";
			// 
			// editFind
			// 
			this.editFind.Location = new System.Drawing.Point(120, 8);
			this.editFind.Name = "editFind";
			this.editFind.Size = new System.Drawing.Size(216, 20);
			this.editFind.TabIndex = 13;
			// 
			// editLog
			// 
			this.editLog.AutoWordSelection = true;
			this.editLog.Dock = System.Windows.Forms.DockStyle.Fill;
			this.editLog.HideSelection = false;
			this.editLog.Location = new System.Drawing.Point(0, 40);
			this.editLog.Name = "editLog";
			this.editLog.ReadOnly = true;
			this.editLog.Size = new System.Drawing.Size(640, 397);
			this.editLog.TabIndex = 15;
			this.editLog.Text = "";
			// 
			// LogViewer
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(640, 437);
			this.Controls.Add(this.editLog);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "LogViewer";
			this.Load += new System.EventHandler(this.LogViewer_Load);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);
        


		}

		#endregion
		protected override void OnLoad(System.EventArgs e )
		{
			try
			{
				base.OnLoad(e);
				cmdFind.Text = Locale_forms.LOGVIEWER_BTN_CMDFIND;
				cmdExit.Text = Locale_forms.LOGVIEWER_BTN_CMDEXIT;
				label1.Text = Locale_forms.LOGVIEWER_BTN_LABEL1;			
			}
			catch
			{
			}
		}
		private void cmdFind_Click(object sender,System.EventArgs e)
		{
			// Find returns the index of the match, or -1 if there is none.
			int iPosition = editLog.Find(editFind.Text ,
				_logTextSearchStart , _logTextSearchEnd ,
				RichTextBoxFinds.None);
			if (iPosition ==-1)
			{
				// When the user answers Yes, the start resets to 0 and the search runs again. A
				// further miss asks again, so the recursion continues only while the user keeps
				// answering Yes.
				if (MessageBox.Show(
					Locale_forms.LOGVIEWER_MBX_TXTNOTFOUND,
					string.Empty , System.Windows.Forms.MessageBoxButtons.YesNoCancel , System.Windows.Forms.MessageBoxIcon.Question ) == DialogResult.Yes)
				{
					_logTextSearchStart = 0;
					cmdFind_Click(sender,e);
				}
			}
				
			else
			{
				// Starting one past the hit lets the next click find the following occurrence: a
				// match at 10 makes the next search start at 11.
				_logTextSearchStart = iPosition + 1;
			}
		}

		private void editFind_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Char 13 is carriage return, which is Enter. The event argument goes as null, and
			// cmdFind_Click only forwards it to its own recursive call.
			if (e.KeyChar == (char)13)
				cmdFind_Click(sender , null );
		}

		private void _formLog_Activated(object sender, EventArgs e)
		{
			editFind.Focus();
		}

		private void editLog_SelectionChanged(object sender, EventArgs e)
		{
			_logTextSearchStart = editLog.SelectionStart;
			// This keeps the start inside the search range. For example, with end 499 a caret at
			// 500 gives start 499. An empty log sets the end to -1, and the >= 0 test then skips
			// the cap.
			if (_logTextSearchEnd >= 0 && _logTextSearchStart > _logTextSearchEnd)
				_logTextSearchStart = _logTextSearchEnd;
		}

		private void cmdExit_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void cmdExit_Click_1(object sender, EventArgs e)
		{
			Close();
		}

		private void LogViewer_Load(object sender, EventArgs e)
		{
			editFind.Text = "";
			StartPosition = FormStartPosition.CenterScreen; 
			editLog.SelectionStart = 0;
			editLog.SelectionLength = 0;
			MinimizeBox = false;

			_logTextSearchStart = 0;
			_logTextSearchEnd = editLog.Text.Length - 1;

		}
	}
}
