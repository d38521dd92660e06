using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using VALLAREX.Windows.Forms;

namespace VALLAREX.SIO.Client.Libraries.Windows.Forms
{
	/// <summary>
	/// Superficie su cui i render disegnano il terminale: la finestra principale (SIOForm), il
	/// pannello dentro un contenitore MDI (SIOPanel) o un controllo dato dall'ospite. Aggiunge al
	/// form a rapporto d'aspetto fisso il ridimensionamento a passi e la coda dei tasti funzione
	/// premuti durante un'accettazione non sospensiva.
	/// </summary>
	public class ISIOControl : AspectRatioForm
	{
		/// <summary>Codici SIO dei tasti funzione (tasto Windows, shift) come in SIOMainToolbar.</summary>
		private static readonly int[,] SIO_KEYS = new int[,] {
			{ 13, 0, 271 }, { 27, 0, 287 }, { 112, 0, 280 }, { 113, 0, 281 }, { 114, 0, 282 }, { 115, 0, 290 },
			{ 116, 0, 292 }, { 117, 0, 291 }, { 118, 0, 301 }, { 119, 0, 302 }, { 120, 0, 303 },
			{ 112, 1, 299 }, { 113, 1, 298 }, { 114, 1, 294 }, { 115, 1, 288 }, { 116, 1, 293 }, { 117, 1, 289 },
			{ 118, 1, 296 }, { 119, 1, 297 }, { 120, 1, 295 } };

		private bool _discreteResize = true;
		private int _resizingStepNumber = 1;
		private int _step = 0;
		private Size _originalSize = Size.Empty;
		private bool _processMsg = false;
		private ArrayList _keyPressed = new ArrayList();

		public ISIOControl()
		{
			this.KeyPreview = true;
			this.KeyDown += new KeyEventHandler(ISIOControl_KeyDown);
		}

		/// <summary>Se vero la finestra cambia dimensione solo a passi (menu Ingrandisci/Riduci).</summary>
		public bool DiscreteResize
		{
			get { return _discreteResize; }
			set { _discreteResize = value; }
		}

		/// <summary>Numero di passi fra la dimensione originale e lo schermo intero.</summary>
		public int ResizingStepNumber
		{
			get { return _resizingStepNumber; }
			set { _resizingStepNumber = Math.Max(1, value); }
		}

		/// <summary>Original al primo passo, Maximized all'ultimo, Medium in mezzo.</summary>
		public new FormWindowSize WindowSize
		{
			get
			{
				if (_step <= 0)
					return FormWindowSize.Original;
				if (_step >= _resizingStepNumber)
					return FormWindowSize.Maximized;
				return FormWindowSize.Medium;
			}
		}

		public void NextFormSize()
		{
			if (_step < _resizingStepNumber)
				ApplyStep(_step + 1);
		}

		public void PreviousFormSize()
		{
			if (_step > 0)
				ApplyStep(_step - 1);
		}

		private void ApplyStep(int pStep)
		{
			if (_originalSize == Size.Empty)
				_originalSize = base.Size;
			Rectangle area = Screen.PrimaryScreen.WorkingArea;
			_step = pStep;
			int width = _originalSize.Width + (area.Width - _originalSize.Width) * _step / _resizingStepNumber;
			int height = _originalSize.Height + (area.Height - _originalSize.Height) * _step / _resizingStepNumber;
			base.Size = new Size(width, height);
		}

		/// <summary>Se vero i tasti funzione premuti vengono accodati in KeyPressed.</summary>
		public bool ProcessMsg
		{
			get { return _processMsg; }
			set { _processMsg = value; }
		}

		/// <summary>Codici SIO ("0271"...) dei tasti premuti, dal più vecchio.</summary>
		public ArrayList KeyPressed
		{
			get { return _keyPressed; }
		}

		public object GetKeyPressed(int pIndex)
		{
			return _keyPressed[pIndex];
		}

		private void ISIOControl_KeyDown(object sender, KeyEventArgs e)
		{
			if (!_processMsg || e.Control || e.Alt)
				return;
			for (int i = 0; i < SIO_KEYS.GetLength(0); i++)
			{
				if (SIO_KEYS[i, 0] == (int)e.KeyCode && (SIO_KEYS[i, 1] == 1) == e.Shift)
				{
					_keyPressed.Add(SIO_KEYS[i, 2].ToString("0000"));
					return;
				}
			}
		}
	}

	/// <summary>
	/// Finestra principale del terminale. Ha per proprietario una finestra nascosta sulla sua stessa area,
	/// proprietaria anche dei dialoghi del client (che vi si centrano) e il cui handle l'ospite chiede (60/20).
	/// </summary>
	public class SIOForm : ISIOControl
	{
		public SIOForm(int pTop, int pLeft, int pHeight, int pWidth)
		{
			this.StartPosition = FormStartPosition.Manual;
			this.Top = pTop;
			this.Left = pLeft;
			this.Height = pHeight;
			this.Width = pWidth;
			this.Owner = new Form { StartPosition = FormStartPosition.Manual, Bounds = this.Bounds };
		}
	}

	/// <summary>Terminale contenuto in un'altra finestra (resa MdiChild): un form non di primo livello e senza bordo.</summary>
	public class SIOPanel : ISIOControl
	{
		public SIOPanel(int pTop, int pLeft, int pHeight, int pWidth)
		{
			this.TopLevel = false;
			this.FormBorderStyle = FormBorderStyle.None;
			this.Top = pTop;
			this.Left = pLeft;
			this.Height = pHeight;
			this.Width = pWidth;
			this.Visible = true;
		}
	}
}
