/*
 * Shows a caught exception to the user in a modal dialog with its message, a formatted trace, the
 * time and an icon, after writing it to the trace log. The static Handle methods are the entry
 * points. An InteropException gets only a short message box, and any other exception builds this
 * form and calls ShowDialog. Construction runs as a chain: the parameterless constructor first,
 * then the exception constructor, then the optional message override, so each later step
 * overwrites text set by an earlier one. The form opens at its compact height, and the details
 * toggle flips it between two fixed heights.
 */
#region Using directives

using System;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using System.Security.Principal;

using VALLAREX.Utils.Exceptions;
using VALLAREX.Utils.Trace; 

using VALLAREX.WginpixWrapper;

#endregion

namespace VALLAREX.Cosmo.Components
{
	public class ExceptionHandler : System.Windows.Forms.Form
	{
		/// <summary>
		/// The exception being shown; it is set only by the exception constructor and read
		/// afterwards by the message-chain constructor.
		/// </summary>
		private Exception m_Exception;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel pnlCommand;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Panel pnlText;
		private System.Windows.Forms.TextBox txtStackTrace;
		private System.Windows.Forms.TextBox txtMessage;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label lblDetail;
		private System.Windows.Forms.Button btnCopy2Clipboard;
		private System.Windows.Forms.ImageList imglstMessageIcon;
		private System.Windows.Forms.Button btnDetails;
		private System.Windows.Forms.TextBox txtDate;
		private System.Windows.Forms.Label label_BLOCKINGERROR;
		private System.Windows.Forms.Label label_LOSTSESSIONINFO;
		private System.Windows.Forms.Label label_SENDINFO2;
		private System.Windows.Forms.Label label_SENDINFO1;
		private System.Windows.Forms.Label label_SENDINFO4;
		private System.Windows.Forms.Label label_SENDINFO3;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label IntegrationExceptionWarning;
		/// <summary>
		/// Starts true so that the toggle call in the parameterless constructor flips it to false
		/// and the form opens compact.
		/// </summary>
		private bool _showDetails = true;

		#region Constructor
		
		public ExceptionHandler()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			System.Windows.Forms.ToolTip myToolTip1=new System.Windows.Forms.ToolTip();

			myToolTip1.SetToolTip( btnCopy2Clipboard, Locale.EXCEPTIONHANDLER_TTT_COPYCLIPBOARD);

			btnDetails.Text=Locale.EXCEPTIONHANDLER_BUT_BTNDETAILSSHOW;
			txtDate.Text = Locale.EXCEPTIONHANDLER_TXT_DATE;
			// Because _showDetails starts true, this first call takes the collapse branch: the
			// height becomes 383+12 = 395 and the flag turns false.
			pfExpandReduceForm();
		}

		public ExceptionHandler(Exception ex) : this() 
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceError(ex, TraceEventType.Error);
				m_Exception = ex;
				// Local time of construction, replacing the placeholder date text that the
				// parameterless constructor set.
				txtDate.Text = System.DateTime.Now.ToString();
				txtMessage.Text = m_Exception.Message;
				txtStackTrace.Text = VALLAREX.Utils.Exceptions.ExceptionManager.FormatException(m_Exception);
                // Index 3 is the fourth of the five images the designer loaded into the list.
                pictureBox1.Image = imglstMessageIcon.Images[3];
                // Clearing this hides the red designer text, which would otherwise appear on every
                // dialog.
                IntegrationExceptionWarning.Text = "";
			}
		}

		public ExceptionHandler( Exception ex , bool showInnerExceptionsInMessage) : this(ex)
		{
			if (showInnerExceptionsInMessage)
			{
				// Replaces the single message written by the exception constructor with the text
				// of the whole exception chain; the else branch keeps just the outer message.
				txtMessage.Text = ExceptionUtils.ExtractMessagesOfExceptionChain(m_Exception);
			}
			else
			{
				txtMessage.Text = m_Exception.Message;
			}
		}
		#endregion

		#region Dispose

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExceptionHandler));
			this.pnlCommand = new System.Windows.Forms.Panel();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnDetails = new System.Windows.Forms.Button();
			this.pnlText = new System.Windows.Forms.Panel();
			this.IntegrationExceptionWarning = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.label_SENDINFO4 = new System.Windows.Forms.Label();
			this.label_SENDINFO3 = new System.Windows.Forms.Label();
			this.label_SENDINFO2 = new System.Windows.Forms.Label();
			this.label_SENDINFO1 = new System.Windows.Forms.Label();
			this.label_LOSTSESSIONINFO = new System.Windows.Forms.Label();
			this.label_BLOCKINGERROR = new System.Windows.Forms.Label();
			this.txtDate = new System.Windows.Forms.TextBox();
			this.btnCopy2Clipboard = new System.Windows.Forms.Button();
			this.lblDetail = new System.Windows.Forms.Label();
			this.txtStackTrace = new System.Windows.Forms.TextBox();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.txtMessage = new System.Windows.Forms.TextBox();
			this.imglstMessageIcon = new System.Windows.Forms.ImageList(this.components);
			this.pnlCommand.SuspendLayout();
			this.pnlText.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// pnlCommand
			// 
			this.pnlCommand.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
			this.pnlCommand.Controls.Add(this.btnOk);
			this.pnlCommand.Controls.Add(this.btnDetails);
			this.pnlCommand.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlCommand.Location = new System.Drawing.Point(0, 467);
			this.pnlCommand.Name = "pnlCommand";
			this.pnlCommand.Size = new System.Drawing.Size(580, 40);
			this.pnlCommand.TabIndex = 2;
			// 
			// btnOk
			// 
			this.btnOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.btnOk.Location = new System.Drawing.Point(470, 6);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(86, 22);
			this.btnOk.TabIndex = 0;
			this.btnOk.Text = "EXCEPTIONHANDLER_BUT_BTNOK";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnDetails
			// 
			this.btnDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnDetails.Location = new System.Drawing.Point(336, 3);
			this.btnDetails.Name = "btnDetails";
			this.btnDetails.Size = new System.Drawing.Size(86, 22);
			this.btnDetails.TabIndex = 15;
			this.btnDetails.Text = "EXCEPTIONHANDLER_BUT_BTNDETAILS";
			this.btnDetails.UseVisualStyleBackColor = true;
			this.btnDetails.Visible = false;
			this.btnDetails.Click += new System.EventHandler(this.btnDetails_Click);
			// 
			// pnlText
			// 
			this.pnlText.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
			this.pnlText.Controls.Add(this.IntegrationExceptionWarning);
			this.pnlText.Controls.Add(this.panel1);
			this.pnlText.Controls.Add(this.label_SENDINFO4);
			this.pnlText.Controls.Add(this.label_SENDINFO3);
			this.pnlText.Controls.Add(this.label_SENDINFO2);
			this.pnlText.Controls.Add(this.label_SENDINFO1);
			this.pnlText.Controls.Add(this.label_LOSTSESSIONINFO);
			this.pnlText.Controls.Add(this.label_BLOCKINGERROR);
			this.pnlText.Controls.Add(this.txtDate);
			this.pnlText.Controls.Add(this.btnCopy2Clipboard);
			this.pnlText.Controls.Add(this.lblDetail);
			this.pnlText.Controls.Add(this.txtStackTrace);
			this.pnlText.Controls.Add(this.pictureBox1);
			this.pnlText.Controls.Add(this.txtMessage);
			this.pnlText.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlText.Location = new System.Drawing.Point(0, 0);
			this.pnlText.Name = "pnlText";
			this.pnlText.Size = new System.Drawing.Size(580, 467);
			this.pnlText.TabIndex = 3;
			// 
			// IntegrationExceptionWarning
			// 
			this.IntegrationExceptionWarning.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.IntegrationExceptionWarning.ForeColor = System.Drawing.Color.Red;
			this.IntegrationExceptionWarning.Location = new System.Drawing.Point(348, 17);
			this.IntegrationExceptionWarning.Name = "IntegrationExceptionWarning";
			this.IntegrationExceptionWarning.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.IntegrationExceptionWarning.Size = new System.Drawing.Size(208, 13);
			this.IntegrationExceptionWarning.TabIndex = 26;
			this.IntegrationExceptionWarning.Text = "Integration Exception Warning";
			// 
			// panel1
			// 
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel1.Location = new System.Drawing.Point(56, 142);
			this.panel1.Margin = new System.Windows.Forms.Padding(1);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(510, 4);
			this.panel1.TabIndex = 25;
			// 
			// label_SENDINFO4
			// 
			this.label_SENDINFO4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label_SENDINFO4.Location = new System.Drawing.Point(123, 302);
			this.label_SENDINFO4.Name = "label_SENDINFO4";
			this.label_SENDINFO4.Size = new System.Drawing.Size(433, 20);
			this.label_SENDINFO4.TabIndex = 24;
			this.label_SENDINFO4.Text = "EXCEPTIONHANDLER_LBL_SENDINFO4";
			// 
			// label_SENDINFO3
			// 
			this.label_SENDINFO3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label_SENDINFO3.Location = new System.Drawing.Point(56, 227);
			this.label_SENDINFO3.Name = "label_SENDINFO3";
			this.label_SENDINFO3.Size = new System.Drawing.Size(510, 36);
			this.label_SENDINFO3.TabIndex = 23;
			this.label_SENDINFO3.Text = "EXCEPTIONHANDLER_LBL_SENDINFO3";
			// 
			// label_SENDINFO2
			// 
			this.label_SENDINFO2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label_SENDINFO2.Location = new System.Drawing.Point(56, 186);
			this.label_SENDINFO2.Name = "label_SENDINFO2";
			this.label_SENDINFO2.Size = new System.Drawing.Size(510, 31);
			this.label_SENDINFO2.TabIndex = 22;
			this.label_SENDINFO2.Text = "EXCEPTIONHANDLER_LBL_SENDINFO2";
			// 
			// label_SENDINFO1
			// 
			this.label_SENDINFO1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label_SENDINFO1.Location = new System.Drawing.Point(56, 156);
			this.label_SENDINFO1.Name = "label_SENDINFO1";
			this.label_SENDINFO1.Size = new System.Drawing.Size(500, 20);
			this.label_SENDINFO1.TabIndex = 21;
			this.label_SENDINFO1.Text = "EXCEPTIONHANDLER_LBL_SENDINFO1";
			// 
			// label_LOSTSESSIONINFO
			// 
			this.label_LOSTSESSIONINFO.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label_LOSTSESSIONINFO.Location = new System.Drawing.Point(56, 107);
			this.label_LOSTSESSIONINFO.Name = "label_LOSTSESSIONINFO";
			this.label_LOSTSESSIONINFO.Size = new System.Drawing.Size(500, 31);
			this.label_LOSTSESSIONINFO.TabIndex = 20;
			this.label_LOSTSESSIONINFO.Text = "EXCEPTIONHANDLER_LBL_LOSTSESSIONINFO";
			// 
			// label_BLOCKINGERROR
			// 
			this.label_BLOCKINGERROR.AutoSize = true;
			this.label_BLOCKINGERROR.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label_BLOCKINGERROR.Location = new System.Drawing.Point(56, 16);
			this.label_BLOCKINGERROR.Name = "label_BLOCKINGERROR";
			this.label_BLOCKINGERROR.Size = new System.Drawing.Size(278, 13);
			this.label_BLOCKINGERROR.TabIndex = 19;
			this.label_BLOCKINGERROR.Text = "EXCEPTIONHANDLER_LBL_BLOCKINGERROR";
			// 
			// txtDate
			// 
			this.txtDate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.txtDate.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
			this.txtDate.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtDate.Location = new System.Drawing.Point(59, 2);
			this.txtDate.Name = "txtDate";
			this.txtDate.ReadOnly = true;
			this.txtDate.Size = new System.Drawing.Size(497, 13);
			this.txtDate.TabIndex = 17;
			this.txtDate.Text = "EXCEPTIONHANDLER_TXT_DATE";
			// 
			// btnCopy2Clipboard
			// 
			this.btnCopy2Clipboard.Location = new System.Drawing.Point(13, 385);
			this.btnCopy2Clipboard.Name = "btnCopy2Clipboard";
			this.btnCopy2Clipboard.Size = new System.Drawing.Size(40, 44);
			this.btnCopy2Clipboard.TabIndex = 10;
			this.btnCopy2Clipboard.UseVisualStyleBackColor = true;
			this.btnCopy2Clipboard.Visible = false;
			this.btnCopy2Clipboard.Click += new System.EventHandler(this.btnCopy2Clipboard_Click);
			// 
			// lblDetail
			// 
			this.lblDetail.AutoSize = true;
			this.lblDetail.Location = new System.Drawing.Point(58, 336);
			this.lblDetail.Name = "lblDetail";
			this.lblDetail.Size = new System.Drawing.Size(208, 13);
			this.lblDetail.TabIndex = 9;
			this.lblDetail.Text = "EXCEPTIONHANDLER_LBL_LBLDETAIL";
			// 
			// txtStackTrace
			// 
			this.txtStackTrace.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.txtStackTrace.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
			this.txtStackTrace.Location = new System.Drawing.Point(59, 353);
			this.txtStackTrace.Multiline = true;
			this.txtStackTrace.Name = "txtStackTrace";
			this.txtStackTrace.ReadOnly = true;
			this.txtStackTrace.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.txtStackTrace.Size = new System.Drawing.Size(500, 108);
			this.txtStackTrace.TabIndex = 3;
			// 
			// pictureBox1
			// 
			this.pictureBox1.Location = new System.Drawing.Point(5, 1);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(48, 48);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox1.TabIndex = 5;
			this.pictureBox1.TabStop = false;
			// 
			// txtMessage
			// 
			this.txtMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.txtMessage.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
			this.txtMessage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtMessage.ForeColor = System.Drawing.Color.Red;
			this.txtMessage.Location = new System.Drawing.Point(59, 33);
			this.txtMessage.Multiline = true;
			this.txtMessage.Name = "txtMessage";
			this.txtMessage.ReadOnly = true;
			this.txtMessage.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtMessage.Size = new System.Drawing.Size(500, 68);
			this.txtMessage.TabIndex = 2;
			// 
			// imglstMessageIcon
			// 
			this.imglstMessageIcon.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imglstMessageIcon.ImageStream")));
			this.imglstMessageIcon.TransparentColor = System.Drawing.Color.Transparent;
			this.imglstMessageIcon.Images.SetKeyName(0, "error.ico");
			this.imglstMessageIcon.Images.SetKeyName(1, "warning.ico");
			this.imglstMessageIcon.Images.SetKeyName(2, "about.ico");
			this.imglstMessageIcon.Images.SetKeyName(3, "BPoint_48_2.ico");
			this.imglstMessageIcon.Images.SetKeyName(4, "WK_48.ico");
			// 
			// ExceptionHandler
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(580, 507);
			this.Controls.Add(this.pnlText);
			this.Controls.Add(this.pnlCommand);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ExceptionHandler";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "EXCEPTIONHANDLER_FRM_TEXT";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ExceptionHandler_KeyDown);
			this.pnlCommand.ResumeLayout(false);
			this.pnlText.ResumeLayout(false);
			this.pnlText.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion

		#region Form Events
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);
			// Designer texts are placeholder keys, and they are swapped for localized strings here
			// while the form loads.
			btnOk.Text = Locale.EXCEPTIONHANDLER_BUT_BTNOK;
			lblDetail.Text = Locale.EXCEPTIONHANDLER_LBL_LBLDETAIL;
            label_BLOCKINGERROR.Text = Locale.EXCEPTIONHANDLER_LBL_BLOCKINGERROR;
            label_LOSTSESSIONINFO.Text = Locale.EXCEPTIONHANDLER_LBL_LOSTSESSIONINFO;
            label_SENDINFO1.Text = Locale.EXCEPTIONHANDLER_LBL_SENDINFO1;
            label_SENDINFO2.Text = Locale.EXCEPTIONHANDLER_LBL_SENDINFO2;
            label_SENDINFO3.Text = Locale.EXCEPTIONHANDLER_LBL_SENDINFO3;
            label_SENDINFO4.Text = Locale.EXCEPTIONHANDLER_LBL_SENDINFO4;
            // The title is a fixed prefix plus the machine name, overriding the designer title.
            this.Text = "BPOINT - " + System.Environment.MachineName;
		}
		#endregion

		#region Form Event Handler

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			// Setting DialogResult on a modal form closes it and makes ShowDialog return OK.
			this.DialogResult = System.Windows.Forms.DialogResult.OK;
		}

		private void btnCopy2Clipboard_Click(object sender, System.EventArgs e)
		{
			// Copies the formatted trace, not the short message.
			Clipboard.SetText(txtStackTrace.Text);
			MessageBox.Show(Locale.EXCEPTIONHANDLER_MBX_DATICOPIATICLIPBOARD, "BPOINT", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		private void btnDetails_Click(object sender, System.EventArgs e)
		{
			pfExpandReduceForm();
		}

		/// <summary>
		/// Switches between two fixed heights and relabels the details button to offer the opposite
		/// action. From compact (flag false) the form goes to 520+12 = 532 and shows the hide
		/// label, and from expanded it goes back to 395.
		/// </summary>
		private void pfExpandReduceForm()
		{
			if (_showDetails == false)
			{
				btnDetails.Text = Locale.EXCEPTIONHANDLER_BUT_BTNDETAILSHIDE;
				this.Height = 520+12;
				_showDetails = true;
			}
			else
			{
				btnDetails.Text = Locale.EXCEPTIONHANDLER_BUT_BTNDETAILSSHOW;
				this.Height = 383+12;
				_showDetails = false;
			}
		}

		#endregion

		#region Static Members
		
		public static void Handle(Exception ex)
		{
			Handle(ex, true);
		}

		/// <summary>
		/// The exception is traced first, so it is logged even if showing it fails.
		/// </summary>
		public static void Handle(Exception ex, bool showInnerExceptionsInMessage)
		{
			using (TraceContext tc = new TraceContext())
			{
				tc.TraceError(ex, TraceEventType.Error);
                if (ex is VALLAREX.Cosmo.Interop.InteropException)
                {
                    // A code of -1 is left out of the box, and any other code is shown in
                    // parentheses. For example, code 7 gives the message, a new line, "(7) " and
                    // then the time as yyyy-MM-dd HH:mm:ss.
                    if (((VALLAREX.Cosmo.Interop.InteropException)ex).Code != -1)
                    {
                        MessageBox.Show(ex.Message + Environment.NewLine + "("+ ((VALLAREX.Cosmo.Interop.InteropException) ex).Code.ToString() + ") " + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), "BPOINT", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    else
                    {
                        MessageBox.Show(ex.Message + Environment.NewLine + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), "BPOINT", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    // Interop exceptions never reach the dialog.
                    return;
                }
				ExceptionHandler eh = new ExceptionHandler(ex, showInnerExceptionsInMessage);
				eh.ShowDialog();
			}
		}
		#endregion

		
		/// <summary>
		/// The designer sets KeyPreview, so these shortcuts reach the form even when a text box has
		/// focus. Alt+Ctrl+C copies the trace even while the copy button is hidden.
		/// </summary>
		private void ExceptionHandler_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			//ALT+CTRL+C
			if (e.Alt && e.Control && e.KeyCode == Keys.C)
			{
				// Both arguments are null, and the click handler does not read them.
				btnCopy2Clipboard_Click(null, null);
			}
			//ALT+CTRL+D
			if (e.Alt && e.Control && e.KeyCode == Keys.D)
			{
				pfExpandReduceForm();
			}
		}
	}
}
