using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace VALLAREX.Windows.Forms
{
	/// <summary>
	/// One cell of the summary row under a grid: read-only text drawn in the grid's pattern (its
	/// border colour, font and alignment), a number written with the column's FormatString, and
	/// an optional image file at the left.
	/// </summary>
	public class VALLAREXReadOnlyTextBox : Control
	{
		private Color _borderColor = SystemColors.ControlDark;
		private HorizontalAlignment _textAlign = HorizontalAlignment.Left;
		private string _formatString = "";
		private string _imgPath;
		private bool _isFrozen;
		private bool _isLastColumn;

		public VALLAREXReadOnlyTextBox()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw, true);
			SetStyle(ControlStyles.Selectable, false);
		}

		public Color BorderColor { get { return _borderColor; } set { _borderColor = value; Invalidate(); } }
		public HorizontalAlignment TextAlign { get { return _textAlign; } set { _textAlign = value; Invalidate(); } }
		/// <summary>.NET format of a numeric text, e.g. "N2"; empty writes the text as it is.</summary>
		public string FormatString { get { return _formatString; } set { _formatString = value ?? ""; Invalidate(); } }
		/// <summary>Image file drawn at the left; null for none.</summary>
		public string ImgPath { get { return _imgPath; } set { _imgPath = value; Invalidate(); } }
		/// <summary>Belongs to a frozen grid column, so it does not scroll.</summary>
		public bool IsFrozen { get { return _isFrozen; } set { _isFrozen = value; } }
		/// <summary>Belongs to the last column, so it closes the row with its right border.</summary>
		public bool IsLastColumn { get { return _isLastColumn; } set { _isLastColumn = value; Invalidate(); } }

		/// <summary>The text as shown: a number is written with FormatString.</summary>
		private string DisplayText
		{
			get
			{
				decimal number;
				if (_formatString.Length > 0 && decimal.TryParse(Text, out number))
					return number.ToString(_formatString);
				return Text;
			}
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Rectangle area = ClientRectangle;
			using (Brush back = new SolidBrush(BackColor))
				e.Graphics.FillRectangle(back, area);
			if (!string.IsNullOrEmpty(_imgPath) && File.Exists(_imgPath))
			{
				using (Image image = Image.FromFile(_imgPath))
				{
					int side = Math.Min(image.Height, area.Height - 2);
					e.Graphics.DrawImage(image, 1, (area.Height - side) / 2, side, side);
					area.X += side + 2;
					area.Width -= side + 2;
				}
			}
			TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis;
			if (_textAlign == HorizontalAlignment.Right) flags |= TextFormatFlags.Right;
			else if (_textAlign == HorizontalAlignment.Center) flags |= TextFormatFlags.HorizontalCenter;
			TextRenderer.DrawText(e.Graphics, DisplayText, Font, area, ForeColor, flags);
			using (Pen pen = new Pen(_borderColor))
			{
				e.Graphics.DrawLine(pen, 0, 0, Width - 1, 0);
				e.Graphics.DrawLine(pen, 0, Height - 1, Width - 1, Height - 1);
				e.Graphics.DrawLine(pen, 0, 0, 0, Height - 1);
				if (_isLastColumn)
					e.Graphics.DrawLine(pen, Width - 1, 0, Width - 1, Height - 1);
			}
			base.OnPaint(e);
		}
	}
}
