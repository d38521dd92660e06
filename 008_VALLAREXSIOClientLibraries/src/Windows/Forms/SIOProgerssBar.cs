/*
 * Shows a small progress dialog built in code: one or two progress bars under 0%/50%/100% labels,
 * a message line and an optional button that raises Abort. The seven-argument and parameterless
 * constructors include the second bar; the five-argument one leaves it out. Callers call Show,
 * then PerformStep and SetMessage while the work runs, and Close at the end.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using VALLAREX.SIO.Client.Libraries.Utilities;

namespace VALLAREX.SIO.Client.Libraries.Windows.Forms
{
	public class SIOProgerssBar
	{
		#region Eventi
		public delegate void CommandHandler();

		public event CommandHandler Abort;

		protected virtual void OnAbort()
		{
			if(Abort != null)
			{
				Abort();
			}
		}
		#endregion Eventi

		/// <summary>
		/// Appended to every message by labelMsg_TextChanged; SetMessage compares against it.
		/// </summary>
		protected const string PAD = "\n\n";
		protected Form _form = new Form();
		protected Form _owner;
		private ProgressBar _progressBar1;
		private ProgressBar _progressBar2;
		private Label _labelMin;
		private Label _labelMid;
		private Label _labelMax;
		private Label _labelMsg;
		private Button _btn1;
		private bool _btn1Visible = true;
		private bool _progressBar2Visible = true;
		protected bool _ok = true;

		public SIOProgerssBar()
		{
			InitializeComponent();
			_btn1.Focus();
		}		

		public SIOProgerssBar(string pTitle, string pButton, string pMessage, int pMaximum, int pStep)
		{
			// Empty or blank button text hides the button; pButton must not be null. Both flags
			// are set before InitializeComponent because it reads them for layout.
			if(pButton.Trim().Equals(string.Empty))	_btn1Visible = false;
			else _btn1Visible = true;
			_progressBar2Visible = false;
			
			InitializeComponent();

			_labelMsg.Text = pMessage;

			_progressBar1.Maximum = pMaximum;
			_progressBar1.Step = pStep;

			_btn1.Text = pButton;
			_btn1.Left = (_form.Width - _btn1.Width)/2;
			_form.BackColor = SIOParameter.SIOMainformBackColor;
			_btn1.Focus();			

			_form.Text = pTitle;
		}

		public SIOProgerssBar(string pTitle, string pButton, string pMessage, int pMaximum1, int pStep1, int pMaximum2, int pStep2)
		{
			if(pButton.Trim().Equals(string.Empty)) _btn1Visible = false;
			else _btn1Visible = true;

			InitializeComponent();

			_labelMsg.Text = pMessage;

			_progressBar1.Maximum = pMaximum1;
			_progressBar1.Step = pStep1;

			_progressBar2.Maximum = pMaximum2;
			_progressBar2.Step = pStep2;

			_btn1.Text = pButton;
			_btn1.Left = (_form.Width - _btn1.Width)/2;
			_form.BackColor = SIOParameter.SIOMainformBackColor;
			_btn1.Focus();
			_form.Text = pTitle;
		}

		/// <summary>
		/// Builds the layout. Without the button the message moves up from y 126 to 91 and the
		/// client height shrinks from 150 to 103; with the second bar the form grows by that bar's
		/// height. The second bar and the button are added only when their flags are set.
		/// </summary>
		private void InitializeComponent()
		{
			this._progressBar1 = new System.Windows.Forms.ProgressBar();
			this._progressBar2 = new System.Windows.Forms.ProgressBar();
			this._labelMin = new System.Windows.Forms.Label();
			this._labelMid = new System.Windows.Forms.Label();
			this._labelMax = new System.Windows.Forms.Label();
			this._labelMsg = new System.Windows.Forms.Label();
			this._btn1 = new System.Windows.Forms.Button();
			this._form.SuspendLayout();
			// 
			// progressBar1
			// 
			this._progressBar1.Location = new System.Drawing.Point(12, 40);
			this._progressBar1.Name = "_progressBar1";
			this._progressBar1.Size = new System.Drawing.Size(260, 23);
			this._progressBar1.TabIndex = 0;
			// 
			// progressBar2
			// 
			this._progressBar2.Location = new System.Drawing.Point(12, 68);
			this._progressBar2.Name = "_progressBar2";
			this._progressBar2.Size = new System.Drawing.Size(260, 23);
			this._progressBar2.TabIndex = 0;
			// 
			// labelMin
			// 
			this._labelMin.AutoSize = true;
			this._labelMin.Location = new System.Drawing.Point(13, 22);
			this._labelMin.Name = "labelMin";
			this._labelMin.Size = new System.Drawing.Size(21, 13);
			this._labelMin.TabIndex = 1;
			this._labelMin.Text = "0%";
			// 
			// labelMid
			// 
			this._labelMid.AutoSize = true;
			this._labelMid.Location = new System.Drawing.Point(129, 22);
			this._labelMid.Name = "labelMid";
			this._labelMid.Size = new System.Drawing.Size(27, 13);
			this._labelMid.TabIndex = 1;
			this._labelMid.Text = "50%";
			// 
			// labelMax
			// 
			this._labelMax.AutoSize = true;
			this._labelMax.Location = new System.Drawing.Point(239, 22);
			this._labelMax.Name = "labelMax";
			this._labelMax.Size = new System.Drawing.Size(33, 13);
			this._labelMax.TabIndex = 1;
			this._labelMax.Text = "100%";
			// 
			// labelMsg
			// 
			this._labelMsg.AutoSize = true;
			if(_btn1Visible) this._labelMsg.Location = new System.Drawing.Point(13, 126);
			else this._labelMsg.Location = new System.Drawing.Point(13, 91);
			this._labelMsg.MaximumSize = new System.Drawing.Size(260, 0);
			this._labelMsg.Name = "labelMsg";
			this._labelMsg.Size = new System.Drawing.Size(143, 13);
			this._labelMsg.TabIndex = 2;
			this._labelMsg.Text = "Elaborazione in corso";
			this._labelMsg.TextChanged +=new System.EventHandler(this.labelMsg_TextChanged);			
			this._btn1.AutoSize = true;
			this._btn1.Location = new System.Drawing.Point(12, 96);
			this._btn1.Name = "btn1";
			this._btn1.Text = "Annulla";
			this._btn1.Click += new System.EventHandler(this.btn1_Click);
			// 
			// FormPB
			// 
			this._form.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this._form.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this._form.AutoSize = true;
			this._form.BackColor = System.Drawing.SystemColors.Control;
			if(_btn1Visible) this._form.ClientSize = new System.Drawing.Size(284, 150);
			else this._form.ClientSize = new System.Drawing.Size(284, 103);
			if(_progressBar2Visible) _form.Height = _form.Height + _progressBar2.Height;

			this._form.Controls.Add(this._labelMsg);
			this._form.Controls.Add(this._labelMax);
			this._form.Controls.Add(this._labelMid);
			this._form.Controls.Add(this._labelMin);
			this._form.Controls.Add(this._progressBar1);
			if(_progressBar2Visible) this._form.Controls.Add(this._progressBar2);
			if(_btn1Visible) this._form.Controls.Add(this._btn1);
			this._form.Name = "FormPB";
			this._form.ShowInTaskbar = false;
			this._form.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this._form.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;

			this._form.ControlBox = false;
			this._form.MinimizeBox = false;
			this._form.MaximizeBox = false;
			this._form.ShowIcon = false;
			
			this._form.ResumeLayout(false);
			this._form.PerformLayout();

		}

		private void btn1_Click(object sender, EventArgs e)
		{
			//si ferma elaborazione
			_labelMsg.Text = "Interruzione elaborazione in corso...";
			System.Windows.Forms.Application.DoEvents();
			OnAbort();			
		}

		private void labelMsg_TextChanged(object sender, EventArgs e)
		{
			// Detaches itself while appending PAD so the assignment does not re-enter this
			// handler, then reattaches.
			this._labelMsg.TextChanged -= new System.EventHandler(this.labelMsg_TextChanged);
			_labelMsg.Text = _labelMsg.Text + PAD;
			this._labelMsg.TextChanged +=new System.EventHandler(this.labelMsg_TextChanged);
			System.Windows.Forms.Application.DoEvents();
		}

		public void SetMessage(string pValue)
		{
			// Skips a message already shown, since the label holds it with PAD appended.
			if((pValue + PAD).Equals(_labelMsg.Text))  return;
			_labelMsg.Text = pValue;
		}

		public void Show()
		{
			if(_owner != null) _form.Owner = _owner;
			// Example: an owner at X 100 and 800 wide, with a form 300 wide, places the form at X
			// 100 + (800 - 300) / 2 = 350.
			_form.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			// Centres on Owner. Without SetOwner and with no owner set earlier, the form is centred
			// on the screen.
			if(_form.Owner != null) _form.Location = new Point(_form.Owner.Location.X + (_form.Owner.Width - _form.Width) / 2, _form.Owner.Location.Y + (_form.Owner.Height - _form.Height) / 2);
			else _form.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			_form.Show();
			System.Windows.Forms.Application.DoEvents();
		}

		public void SetOwner(Form pFormOwner)
		{
			_owner = pFormOwner;
		}

		/// <summary>
		/// For each bar, a negative step shows it full, resets it to 0 and applies the new maximum;
		/// a positive step advances by the bar's Step; 0 leaves it unchanged. The second bar's
		/// steps act on it even when it is not on the form.
		/// </summary>
		public void PerformStep(int pStep1, int pMaximum1, int pStep2, int pMaximum2)
		{
			if(pStep1 < 0)
			{
				_progressBar1.Value = _progressBar1.Maximum;
				_progressBar1.Update();
				_progressBar1.Value = 0;
				_progressBar1.Update();
				_progressBar1.Maximum = pMaximum1;
			}
			else if(pStep1 > 0)
			{
				_progressBar1.PerformStep();
			}

			if(pStep2 < 0)
			{
				_progressBar2.Value = _progressBar2.Maximum;
				_progressBar2.Update();
				_progressBar2.Value = 0;
				_progressBar2.Update();
				_progressBar2.Maximum = pMaximum2;
			}
			else if(pStep2 > 0)
			{
				_progressBar2.PerformStep();
			}
		}

		public void Close()
		{
			_form.Close();
		}
	}
}
