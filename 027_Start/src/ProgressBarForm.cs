using System;
using System.Drawing;
using System.Windows.Forms;

namespace Start
{
    /// <summary>
    /// Finestra di avanzamento: una riga di stato sopra una barra.
    /// </summary>
    class ProgressBarForm : Form
    {
        private readonly Label _lblStato = new Label();
        private readonly ProgressBar _progressBar = new ProgressBar();

        public ProgressBarForm()
        {
            Text = "B.Point Sp";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(420, 70);
            _lblStato.SetBounds(12, 10, 396, 18);
            _lblStato.AutoEllipsis = true;
            _progressBar.SetBounds(12, 36, 396, 20);
            Controls.Add(_lblStato);
            Controls.Add(_progressBar);
        }

        public ProgressBar ProgressBar
        {
            get { return _progressBar; }
        }

        public void SetStatus(string sTesto)
        {
            _lblStato.Text = sTesto;
            _lblStato.Refresh();
        }

        public void SetProgress(int iValore)
        {
            _progressBar.Value = Math.Min(iValore, _progressBar.Maximum);
        }
    }
}
