using System;
using System.Drawing;
using System.Windows.Forms;

namespace VALLAREX.ExceptionHandlers
{
	/// <summary>
	/// Mostra l'errore all'utente; "Invia report" apre MailFormSend per il commento e la richiesta
	/// di invio (MailHandler._mailRequested), "Chiudi" chiude senza inviare.
	/// </summary>
	public class MailFormHandler : Form
	{
		private TextBox _details = new TextBox();

		public MailFormHandler(string pSubject, string pFullText)
		{
			MailHandler._mailRequested = false;
			MailHandler._errorComment = string.Empty;

			Text = "Errore";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = false;
			StartPosition = FormStartPosition.CenterScreen;
			TopMost = true;
			ClientSize = new Size(632, 340);

			Label subject = new Label();
			subject.Text = pSubject;
			subject.Font = new Font(Font, FontStyle.Bold);
			subject.SetBounds(8, 8, 616, 36);
			_details.Multiline = true;
			_details.ReadOnly = true;
			_details.ScrollBars = ScrollBars.Both;
			_details.WordWrap = false;
			_details.Text = pFullText.Replace("\r\n", "\n").Replace("\n", "\r\n");
			_details.SetBounds(8, 48, 616, 240);

			Button send = new Button();
			send.Text = "Invia report";
			send.SetBounds(408, 300, 104, 28);
			send.Click += new EventHandler(Send_Click);
			Button close = new Button();
			close.Text = "Chiudi";
			close.DialogResult = DialogResult.Cancel;
			close.SetBounds(520, 300, 104, 28);

			Controls.Add(subject);
			Controls.Add(_details);
			Controls.Add(send);
			Controls.Add(close);
			AcceptButton = send;
			CancelButton = close;
		}

		private void Send_Click(object sender, EventArgs e)
		{
			using (MailFormSend form = new MailFormSend())
				form.ShowDialog(this);
			if (MailHandler._mailRequested)
				Close();
		}
	}
}
