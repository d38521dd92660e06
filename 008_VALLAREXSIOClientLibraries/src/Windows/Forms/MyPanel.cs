using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace VALLAREX.SIO.Client.Libraries.Windows.Forms
{
	/// <summary>Colori della barra a sezioni (SIOutlookbar), modificati da SetColors.</summary>
	public class Colors
	{
		public static Color DEFAULT_FORE = Color.Black;
		public static Color DEFAULT_BACK = Color.FromArgb(196, 218, 250);
		public static Color REVERSE_FORE = Color.White;
		public static Color REVERSE_BACK = Color.FromArgb(49, 106, 197);
		public static Color HIGHLIGHT_FORE = Color.Black;
		public static Color HIGHLIGHT_BACK = Color.FromArgb(255, 213, 140);
		public static Color GRADIENT_NORMAL_LIGHT = Color.FromArgb(227, 239, 255);
		public static Color GRADIENT_NORMAL_DARK = Color.FromArgb(196, 218, 250);
		public static Color GRADIENT_HOVER_LIGHT = Color.FromArgb(255, 255, 220);
		public static Color GRADIENT_HOVER_DARK = Color.FromArgb(247, 192, 91);
		public static Color GRADIENT_SELECTED_LIGHT = Color.FromArgb(251, 230, 148);
		public static Color GRADIENT_SELECTED_DARK = Color.FromArgb(238, 149, 21);
		public static Color SPLITTER_NORMAL_LIGHT = Color.FromArgb(89, 135, 214);
		public static Color SPLITTER_NORMAL_DARK = Color.FromArgb(0, 45, 150);
	}

	/// <summary>Pannello con sfondo a gradiente verticale; ParentItem è il pulsante di sezione che lo mostra.</summary>
	public class MyPanel : Panel
	{
		public Color ColorLight = Colors.GRADIENT_NORMAL_LIGHT;
		public Color ColorDark = Colors.GRADIENT_NORMAL_DARK;
		public MyButton ParentItem;

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			if (Width <= 0 || Height <= 0)
				return;
			using (Brush brush = new LinearGradientBrush(ClientRectangle, ColorLight, ColorDark, 90F))
				e.Graphics.FillRectangle(brush, ClientRectangle);
		}
	}

	/// <summary>Riga dei pulsanti ridotti della barra a sezioni, con lo sfondo della barra.</summary>
	public class MyFlowLayoutPanel : FlowLayoutPanel
	{
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			if (Width <= 0 || Height <= 0)
				return;
			using (Brush brush = new LinearGradientBrush(ClientRectangle, Colors.GRADIENT_NORMAL_LIGHT, Colors.GRADIENT_NORMAL_DARK, 90F))
				e.Graphics.FillRectangle(brush, ClientRectangle);
		}
	}

	/// <summary>
	/// Pulsante di sezione della barra: il gradiente segue lo stato (normale, sotto il mouse,
	/// selezionato) e Panel è il pannello con le voci della sezione.
	/// </summary>
	public class MyButton : Button
	{
		public delegate void CommandHandler(MyButton sender);
		public event CommandHandler Selected;

		private bool _isSelected = false;
		private bool _isMouseOver = false;
		public bool Border = false;
		public ToolTip ToolTip;
		public string ToolTipText = string.Empty;
		public MyPanel Panel;

		public MyButton()
		{
			Panel = new MyPanel();
			Panel.ParentItem = this;
			Panel.Dock = DockStyle.Fill;
			Panel.Visible = false;
		}

		public bool IsSelected
		{
			get { return _isSelected; }
			set
			{
				_isSelected = value;
				// la sezione selezionata mostra le sue voci
				if (value)
					Panel.Visible = true;
				Invalidate();
				if (value && Selected != null)
					Selected(this);
			}
		}

		public bool IsMouseOver
		{
			get { return _isMouseOver; }
			set { _isMouseOver = value; Invalidate(); }
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Color light = _isSelected ? Colors.GRADIENT_SELECTED_LIGHT : _isMouseOver ? Colors.GRADIENT_HOVER_LIGHT : Colors.GRADIENT_NORMAL_LIGHT;
			Color dark = _isSelected ? Colors.GRADIENT_SELECTED_DARK : _isMouseOver ? Colors.GRADIENT_HOVER_DARK : Colors.GRADIENT_NORMAL_DARK;
			Rectangle r = ClientRectangle;
			if (r.Width <= 0 || r.Height <= 0)
				return;
			using (Brush brush = new LinearGradientBrush(r, light, dark, 90F))
				e.Graphics.FillRectangle(brush, r);
			int x = 4;
			if (Image != null)
			{
				e.Graphics.DrawImage(Image, x, (r.Height - Image.Height) / 2);
				x += Image.Width + 4;
			}
			TextRenderer.DrawText(e.Graphics, Text, Font, new Rectangle(x, 0, r.Width - x, r.Height), Colors.DEFAULT_FORE, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
			if (Border)
				using (Pen pen = new Pen(Colors.SPLITTER_NORMAL_DARK))
					e.Graphics.DrawRectangle(pen, 0, 0, r.Width - 1, r.Height - 1);
		}
	}

	/// <summary>Pannello di raggruppamento dei formati XML.</summary>
	public class SepPanel : Panel
	{
	}

	/// <summary>Pannello con cornice ad angoli arrotondati, posto sulla griglia a caratteri del formato.</summary>
	public class SIORoundPanel : Panel
	{
		private const int RADIUS = 8;
		public int Startlin;
		public int Startcol;
		public int Numlin;
		public int Numcol;
		public Color BorderColor = Color.FromArgb(165, 172, 178);

		/// <summary>Il colore scurito di pPercent punti percentuali.</summary>
		public Color DarkenBy(Color pColor, int pPercent)
		{
			float f = 1f - pPercent / 100f;
			return Color.FromArgb(pColor.A, (int)(pColor.R * f), (int)(pColor.G * f), (int)(pColor.B * f));
		}

		public void SetBackgroundColor(Color pColor)
		{
			BackColor = pColor;
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (Width <= RADIUS || Height <= RADIUS)
				return;
			using (GraphicsPath path = new GraphicsPath())
			using (Pen pen = new Pen(BorderColor))
			{
				int w = Width - 1, h = Height - 1, d = RADIUS * 2;
				path.AddArc(0, 0, d, d, 180, 90);
				path.AddArc(w - d, 0, d, d, 270, 90);
				path.AddArc(w - d, h - d, d, d, 0, 90);
				path.AddArc(0, h - d, d, d, 90, 90);
				path.CloseFigure();
				e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
				e.Graphics.DrawPath(pen, path);
			}
		}
	}

	/// <summary>Finestra popup dei formati XML; EnableCloseButton dice se l'utente può chiuderla dal bordo.</summary>
	public class PopupForm : Form
	{
		public bool EnableCloseButton = true;
	}
}
