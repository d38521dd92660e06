/*
 * A fixed-size dialog that shows log text in a read-only rich text box with a search bar above it.
 * Searches run forward from a remembered position, wrap around on request and follow the caret.
 */
using System;

using System.Windows.Forms;
using System.Drawing;

namespace VALLAREX.Utils.Windows.Forms
{
	public class LogViewer : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button cmdExit;
		private System.Windows.Forms.Label label1;
		public System.Windows.Forms.Button cmdFind;
		public System.Windows.Forms.TextBox editFind;
		public System.Windows.Forms.RichTextBox editLog;

		/// <summary>
		/// Static, so the search position is shared by every open LogViewer, not kept per window.
		/// </summary>
		private static int _logTextSearchStart;
		private static int _logTextSearchEnd;
		private System.ComponentModel.Container components;

		public LogViewer()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			cmdFind.Click += new EventHandler(this.cmdFind_Click);
			this.editFind.KeyPress +=new KeyPressEventHandler(editFind_KeyPress);
			this.Activated += new EventHandler(_formLog_Activated);
			this.editLog.SelectionChanged +=new EventHandler(editLog_SelectionChanged);
			
		}

		protected override void Dispose( bool disposing )
		{
			
			if( disposing && components != null )
			{
				components.Dispose();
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
			this.panel1 = new System.Windows.Forms.Panel();
			this.cmdExit = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.cmdFind = new System.Windows.Forms.Button();
			this.editFind = new System.Windows.Forms.TextBox();
			this.editLog = new System.Windows.Forms.RichTextBox();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			this.panel1.Controls.Add(this.cmdExit);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Controls.Add(this.cmdFind);
			this.panel1.Controls.Add(this.editFind);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(640, 40);
			this.panel1.TabIndex = 14;
			this.cmdExit.Location = new System.Drawing.Point(568, 8);
			this.cmdExit.Name = "cmdExit";
			this.cmdExit.Size = new System.Drawing.Size(64, 23);
			this.cmdExit.TabIndex = 16;
            this.cmdExit.Text = "LOGVIEWER_BTN_CMDEXIT";
			this.cmdExit.Click += new System.EventHandler(this.cmdExit_Click_1);
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(100, 23);
			this.label1.TabIndex = 15;
            this.label1.Text = "LOGVIEWER_BTN_LABEL1";
			this.cmdFind.Location = new System.Drawing.Point(344, 8);
			this.cmdFind.Name = "cmdFind";
			this.cmdFind.Size = new System.Drawing.Size(216, 23);
			this.cmdFind.TabIndex = 14;
            this.cmdFind.Text = "LOGVIEWER_BTN_CMDFIND";
			this.editFind.Location = new System.Drawing.Point(120, 8);
			this.editFind.Name = "editFind";
			this.editFind.Size = new System.Drawing.Size(216, 20);
			this.editFind.TabIndex = 13;
			this.editLog.AutoWordSelection = true;
			this.editLog.Dock = System.Windows.Forms.DockStyle.Fill;
			this.editLog.HideSelection = false;
			this.editLog.Location = new System.Drawing.Point(0, 40);
			this.editLog.Name = "editLog";
			this.editLog.ReadOnly = true;
			this.editLog.Size = new System.Drawing.Size(640, 397);
			this.editLog.TabIndex = 15;
			this.editLog.Text = "";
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

		/// <summary>
		/// Replaces the key-named placeholder captions with localized text after base.OnLoad raises
		/// Load. Any exception is swallowed, leaving whatever captions were already set.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			try
			{
				base.OnLoad (e);
				this.cmdFind.Text = Locale_forms.LOGVIEWER_BTN_CMDFIND;
				this.cmdExit.Text = Locale_forms.LOGVIEWER_BTN_CMDEXIT;
				this.label1.Text = Locale_forms.LOGVIEWER_BTN_LABEL1;
			}
			catch{}

		}

		private void cmdFind_Click(object sender, EventArgs e)
		{
			// Searches from the remembered start to the end of the text. A match selects the text,
			// which moves the start to it through SelectionChanged; the start is then set one past
			// it, so a match at 10 makes the next search begin at 11.
			_logTextSearchEnd = editLog.TextLength;
			int l_indexOf = editLog.Find(editFind.Text,_logTextSearchStart,_logTextSearchEnd,RichTextBoxFinds.None);
			if (l_indexOf == -1)
			{
				// Yes restarts from 0 by calling this handler again; if the text occurs nowhere,
				// the user is asked again until answering No or Cancel.
				if (MessageBox.Show(Locale_forms.LOGVIEWER_MBX_TXTNOTFOUND,string.Empty, MessageBoxButtons.YesNoCancel,MessageBoxIcon.Question) == DialogResult.Yes)
				{
					_logTextSearchStart = 0;
					this.cmdFind_Click(sender,e);
				}
			}
			else _logTextSearchStart = l_indexOf + 1;
		}

		private void editFind_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Enter in the search box runs the same search as the button.
			if (e.KeyChar =='\r') this.cmdFind_Click(sender,null);

		}

		private void _formLog_Activated(object sender, EventArgs e)
		{
			this.editFind.Focus ();
		}

		private void editLog_SelectionChanged(object sender, EventArgs e)
		{
			// Clicking in the log moves the next search's start to the caret.
			_logTextSearchStart = editLog.SelectionStart;
		}

		private void cmdExit_Click(object sender, EventArgs e)
		{
			this.Close ();
		}

		private void cmdExit_Click_1(object sender, EventArgs e)
		{
			this.Close ();
		}

		private void LogViewer_Load(object sender, EventArgs e)
		{
			this.editFind.Text = "";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.editLog.SelectionStart = 0; 
			this.editLog.SelectionLength=0;
			this.MinimizeBox = false;
			_logTextSearchStart = 0;
			_logTextSearchEnd = editLog.Text.Length-1;
		}
	}
}
