using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using VALLAREX.SIO.Client.Libraries.Utilities;

namespace VALLAREX.SIO.Client.Libraries.Windows.Forms
{
	/// <summary>Scelta dei colori del terminale: normale, reverse ed evidenziato (testo e sfondo) più due colori liberi.</summary>
	public class SIOColorPanel : Form
	{
		private static readonly string[] NAMES = { "Testo normale", "Sfondo normale", "Testo reverse", "Sfondo reverse",
			"Testo evidenziato", "Sfondo evidenziato", "Colore 1", "Colore 2" };
		private Button[] _swatches = new Button[8];

		public SIOColorPanel(Color pDefaultFore, Color pDefaultBack, Color pReverseFore, Color pReverseBack,
			Color pHighlightFore, Color pHighlightBack, Color pColor1, Color pColor2)
		{
			Color[] colors = { pDefaultFore, pDefaultBack, pReverseFore, pReverseBack, pHighlightFore, pHighlightBack, pColor1, pColor2 };
			Text = "Colori";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(300, 8 * 28 + 50);
			for (int i = 0; i < 8; i++)
			{
				Label l = new Label();
				l.Text = NAMES[i];
				l.SetBounds(10, 12 + i * 28, 170, 20);
				_swatches[i] = new Button();
				_swatches[i].BackColor = colors[i];
				_swatches[i].FlatStyle = FlatStyle.Flat;
				_swatches[i].SetBounds(190, 8 + i * 28, 90, 24);
				_swatches[i].Click += new EventHandler(Swatch_Click);
				Controls.Add(l);
				Controls.Add(_swatches[i]);
			}
			AddButtons(this, 8 * 28 + 14);
		}

		internal static void AddButtons(Form pForm, int pTop)
		{
			Button ok = new Button();
			ok.Text = "Ok";
			ok.DialogResult = DialogResult.OK;
			ok.SetBounds(pForm.ClientSize.Width - 180, pTop, 80, 26);
			Button cancel = new Button();
			cancel.Text = "Annulla";
			cancel.DialogResult = DialogResult.Cancel;
			cancel.SetBounds(pForm.ClientSize.Width - 90, pTop, 80, 26);
			pForm.Controls.Add(ok);
			pForm.Controls.Add(cancel);
			pForm.AcceptButton = ok;
			pForm.CancelButton = cancel;
		}

		private void Swatch_Click(object sender, EventArgs e)
		{
			using (ColorDialog dialog = new ColorDialog())
			{
				dialog.Color = ((Button)sender).BackColor;
				if (dialog.ShowDialog(this) == DialogResult.OK)
					((Button)sender).BackColor = dialog.Color;
			}
		}

		public Color DefaultFore { get { return _swatches[0].BackColor; } }
		public Color DefaultBack { get { return _swatches[1].BackColor; } }
		public Color ReverseFore { get { return _swatches[2].BackColor; } }
		public Color ReverseBack { get { return _swatches[3].BackColor; } }
		public Color HighlightFore { get { return _swatches[4].BackColor; } }
		public Color HighlightBack { get { return _swatches[5].BackColor; } }
		public Color Color1 { get { return _swatches[6].BackColor; } }
		public Color Color2 { get { return _swatches[7].BackColor; } }
	}

	/// <summary>Dimensione del carattere delle griglie.</summary>
	public class SIOGridFontSizeDialog : Form
	{
		private NumericUpDown _size = new NumericUpDown();

		public SIOGridFontSizeDialog()
		{
			Text = "Carattere griglie";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(260, 90);
			Label l = new Label();
			l.Text = "Dimensione";
			l.SetBounds(10, 14, 100, 20);
			_size.Minimum = 6;
			_size.Maximum = 36;
			_size.Value = 8;
			_size.SetBounds(120, 10, 80, 24);
			Controls.Add(l);
			Controls.Add(_size);
			SIOColorPanel.AddButtons(this, 52);
		}

		public int FontSize
		{
			get { return (int)_size.Value; }
			set { _size.Value = Math.Max(_size.Minimum, Math.Min(_size.Maximum, value)); }
		}
	}

	/// <summary>
	/// Messaggio con fino a quattro pulsanti: i pulsanti 1-4 chiudono con Yes, No, Abort e Cancel;
	/// un pulsante senza testo non è mostrato.
	/// </summary>
	public class SIOMessageBoxEx : Form
	{
		public enum SIOMessageBoxExIcons { NONE = 0, INFORMATION = 1, QUESTION = 2, WARNING = 3, ERROR = 4 }
		private static readonly DialogResult[] RESULTS = { DialogResult.Yes, DialogResult.No, DialogResult.Abort, DialogResult.Cancel };

		private PictureBox _image = new PictureBox();
		private Label _text = new Label();
		private Button[] _buttons = new Button[4];

		public SIOMessageBoxEx()
		{
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(460, 170);
			_image.SetBounds(12, 16, 32, 32);
			_text.SetBounds(56, 16, 392, 100);
			Controls.Add(_image);
			Controls.Add(_text);
			for (int i = 0; i < 4; i++)
			{
				_buttons[i] = new Button();
				_buttons[i].DialogResult = RESULTS[i];
				_buttons[i].SetBounds(12 + i * 112, 128, 104, 28);
				_buttons[i].Visible = false;
				Controls.Add(_buttons[i]);
			}
		}

		public void SetTitle(string pTitle) { Text = pTitle; }
		public void SetText(string pText) { _text.Text = pText; }
		public void SetImage(SIOMessageBoxExIcons pIcon) { SetImage((int)pIcon); }

		public void SetImage(int pIcon)
		{
			Icon icon = null;
			switch ((SIOMessageBoxExIcons)pIcon)
			{
				case SIOMessageBoxExIcons.INFORMATION: icon = SystemIcons.Information; break;
				case SIOMessageBoxExIcons.QUESTION: icon = SystemIcons.Question; break;
				case SIOMessageBoxExIcons.WARNING: icon = SystemIcons.Warning; break;
				case SIOMessageBoxExIcons.ERROR: icon = SystemIcons.Error; break;
			}
			_image.Image = icon == null ? null : icon.ToBitmap();
		}

		public void SetButton1(string pText) { SetButton(0, pText); }
		public void SetButton2(string pText) { SetButton(1, pText); }
		public void SetButton3(string pText) { SetButton(2, pText); }
		public void SetButton4(string pText) { SetButton(3, pText); }

		private void SetButton(int pIndex, string pText)
		{
			_buttons[pIndex].Text = pText;
			_buttons[pIndex].Visible = pText != null && pText.Trim().Length > 0;
		}

		/// <summary>Pulsante (1-4) attivato da Invio.</summary>
		public void SetAcceptButton(int pButton)
		{
			if (pButton >= 1 && pButton <= 4)
				AcceptButton = _buttons[pButton - 1];
		}

		/// <summary>Pulsante (1-4) attivato da Esc.</summary>
		public void SetCancelButton(int pButton)
		{
			if (pButton >= 1 && pButton <= 4)
				CancelButton = _buttons[pButton - 1];
		}
	}

	/// <summary>Scelta fra più pulsanti (uno per partner); VisualizzaPuls restituisce il numero del pulsante, 0 con Esc.</summary>
	public class SIOPulsanti
	{
		private Form _form = new Form();
		private FlowLayoutPanel _panel = new FlowLayoutPanel();
		private Form _owner;
		private int _pressed = 0;

		public SIOPulsanti(string pTitle, int pNumPuls)
		{
			_form.Text = pTitle;
			_form.FormBorderStyle = FormBorderStyle.FixedDialog;
			_form.MaximizeBox = _form.MinimizeBox = false;
			_form.StartPosition = FormStartPosition.CenterScreen;
			_form.KeyPreview = true;
			_form.KeyDown += new KeyEventHandler(Form_KeyDown);
			_panel.Dock = DockStyle.Fill;
			_panel.FlowDirection = FlowDirection.TopDown;
			_panel.Padding = new Padding(8);
			_form.Controls.Add(_panel);
			_form.ClientSize = new Size(260, Math.Max(1, pNumPuls) * 34 + 20);
		}

		public void SetOwner(Form pOwner) { _owner = pOwner; }

		public void AddPuls(string pText)
		{
			Button b = new Button();
			b.Text = pText;
			b.Tag = _panel.Controls.Count + 1;
			b.Size = new Size(236, 28);
			b.Click += new EventHandler(Puls_Click);
			_panel.Controls.Add(b);
		}

		public int VisualizzaPuls()
		{
			_pressed = 0;
			_form.ShowDialog(_owner);
			return _pressed;
		}

		private void Puls_Click(object sender, EventArgs e)
		{
			_pressed = (int)((Button)sender).Tag;
			_form.Close();
		}

		private void Form_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
				_form.Close();
		}
	}

	/// <summary>
	/// Lista di scelta: le righe sono separate da '#'; Show restituisce il numero della riga
	/// scelta (da 1), 0 se annullata.
	/// </summary>
	public class SIOListBox
	{
		private Form _form = new Form();
		private ListBox _list = new ListBox();
		private Form _owner;

		public SIOListBox(string pTitle, byte[] pRows, int pVisibleRows, Font pFont)
		{
			_form.Text = pTitle;
			_form.FormBorderStyle = FormBorderStyle.FixedDialog;
			_form.MaximizeBox = _form.MinimizeBox = false;
			_form.StartPosition = FormStartPosition.CenterScreen;
			_list.Font = pFont;
			_list.Dock = DockStyle.Fill;
			foreach (string row in Utils.BAToString(pRows).Split('#'))
				if (row.Trim().Length > 0)
					_list.Items.Add(row.TrimEnd());
			if (_list.Items.Count > 0)
				_list.SelectedIndex = 0;
			_list.DoubleClick += new EventHandler(List_Choose);
			_list.KeyDown += new KeyEventHandler(List_KeyDown);
			_form.Controls.Add(_list);
			_form.ClientSize = new Size(420, _list.ItemHeight * Math.Max(1, pVisibleRows) + 8);
		}

		public void SetOwner(Form pOwner) { _owner = pOwner; }

		public int Show()
		{
			return _form.ShowDialog(_owner) == DialogResult.OK ? _list.SelectedIndex + 1 : 0;
		}

		private void List_Choose(object sender, EventArgs e)
		{
			if (_list.SelectedIndex >= 0)
				_form.DialogResult = DialogResult.OK;
		}

		private void List_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
				List_Choose(sender, e);
			else if (e.KeyCode == Keys.Escape)
				_form.DialogResult = DialogResult.Cancel;
		}
	}

	/// <summary>
	/// Mostra un file di testo, modificabile in modalità edit; Show restituisce "S" se il testo è
	/// stato salvato, "" altrimenti.
	/// </summary>
	public class SIOTesto
	{
		private Form _form = new Form();
		private TextBox _text = new TextBox();
		private string _path;
		private bool _edit;
		private Form _owner;

		public SIOTesto(string pName, string pPath, bool pEdit)
		{
			_path = pPath;
			_edit = pEdit;
			_form.Text = pName;
			_form.StartPosition = FormStartPosition.CenterScreen;
			_form.ClientSize = new Size(640, 480);
			_text.Multiline = true;
			_text.ScrollBars = ScrollBars.Both;
			_text.WordWrap = false;
			_text.ReadOnly = !pEdit;
			_text.Dock = DockStyle.Fill;
			if (File.Exists(pPath))
				_text.Text = File.ReadAllText(pPath, Utils.GetEncoding());
			_form.Controls.Add(_text);
			if (pEdit)
			{
				Panel buttons = new Panel();
				buttons.Dock = DockStyle.Bottom;
				buttons.Height = 40;
				_form.Controls.Add(buttons);
				Button save = new Button();
				save.Text = "Salva";
				save.DialogResult = DialogResult.OK;
				save.SetBounds(460, 7, 80, 26);
				Button cancel = new Button();
				cancel.Text = "Annulla";
				cancel.DialogResult = DialogResult.Cancel;
				cancel.SetBounds(550, 7, 80, 26);
				buttons.Controls.Add(save);
				buttons.Controls.Add(cancel);
				_form.CancelButton = cancel;
			}
		}

		public void SetOwner(Form pOwner) { _owner = pOwner; }
		public void SetFont(Font pFont) { _text.Font = pFont; }

		public string Show()
		{
			if (_form.ShowDialog(_owner) == DialogResult.OK && _edit)
			{
				File.WriteAllText(_path, _text.Text, Utils.GetEncoding());
				return "S";
			}
			return string.Empty;
		}
	}
}
