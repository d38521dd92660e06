using System;

namespace VALLAREX.SIO.Client.Libraries.Windows.Forms
{
	/// <summary>
	/// Tratto di testo del terminale con un solo attributo, in coordinate a caratteri (da 1).
	/// FieldAttribute è la parte di campo dell'attributo (bit alti).
	/// </summary>
	public class SIOLabel
	{
		private int _top, _left, _height, _width, _labelAttribute;
		private string _text;

		public SIOLabel(int pTop, int pLeft, int pHeight, int pWidth, string pText, int pAttribute)
		{
			_top = pTop;
			_left = pLeft;
			_height = pHeight;
			_width = pWidth;
			_text = pText;
			_labelAttribute = pAttribute;
		}

		public int Top { get { return _top; } }
		public int Left { get { return _left; } }
		public int Height { get { return _height; } }
		public int Width { get { return _width; } }
		public int TopRC { get { return _top; } }
		public int LeftRC { get { return _left; } }
		public int HeightRC { get { return _height; } }
		public int WidthRC { get { return _width; } }
		public string Text { get { return _text; } }
		public int LabelAttribute { get { return _labelAttribute; } }
		public int FieldAttribute { get { return _labelAttribute < 0 ? 0 : _labelAttribute & 0xF0; } }
	}

	public class ObjectManager
	{
		public static SIOLabel CreateSIOLabel(int pTop, int pLeft, int pHeight, int pWidth, string pText, int pAttribute)
		{
			return new SIOLabel(pTop, pLeft, pHeight, pWidth, pText, pAttribute);
		}
	}

	/// <summary>Cella del terminale (colonna X, riga Y).</summary>
	public class SIOPoint
	{
		public int X;
		public int Y;

		public SIOPoint(int pX, int pY)
		{
			X = pX;
			Y = pY;
		}
	}

	/// <summary>Linea di cornice fra due celle.</summary>
	public class SIOLine
	{
		public int _startX;
		public int _startY;
		public int _endX;
		public int _endY;
		public bool _isVertical;
	}
}
