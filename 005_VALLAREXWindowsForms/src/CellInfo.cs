/*
 * Holds the display settings for one cell as plain get/set properties: back and fore colours,
 * font, image, tooltip text and four per-side border flags. None of the setters validate their
 * values or raise a change notification.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;


namespace VALLAREX.Windows.Forms
{
	/// 
	/// <summary>
	/// Class to encapsulate CellInfo infos
	/// </summary>
	public class CellInfo
	{
		protected Color _backColor;
		protected Color _foreColor;
		protected Font _cellFont;
		protected Image _cellImage;
		protected string _cellToolTip;
		public Color BackColor
		{
			get{return _backColor;}
			set{_backColor = value;}
		}
		public Color ForeColor
		{
			get{return _foreColor;}
			set{_foreColor = value;}
		}
		public Font CellFont
		{
			get{return _cellFont;}
			set{_cellFont = value;}
		}
		public Image CellImage
		{
			get{return _cellImage;}
			set{_cellImage = value;}
		}
		public string CellToolTip
		{
			get{return _cellToolTip;}
			set{_cellToolTip = value;}
		}
		//Imposta il da dsiegnare il bordo della cella
		protected bool _cellBorderStyleRight = true;
		/// <summary>
		/// All four border flags start as true, so a caller clears a flag to turn that side off
		/// rather than setting one to turn it on.
		/// </summary>
		public bool CellBorderStyleRight
		{
			get{return _cellBorderStyleRight;}
			set{_cellBorderStyleRight = value;}
		}
		//Imposta il da dsiegnare il bordo della cella
		protected bool _cellBorderStyleLeft = true;
		public bool CellBorderStyleLeft
		{
			get{return _cellBorderStyleLeft;}
			set{_cellBorderStyleLeft = value;}
		}
		//Imposta il da dsiegnare il bordo della cella
		protected bool _cellBorderStyleBottom = true;
		public bool CellBorderStyleBottom
		{
			get{return _cellBorderStyleBottom;}
			set{_cellBorderStyleBottom = value;}
		}
		protected bool _cellBorderStyleTop = true;
		public bool CellBorderStyleTop
		{
			get{return _cellBorderStyleTop;}
			set{_cellBorderStyleTop = value;}
		}
		

		/// <summary>
		/// Font and image stay null until assigned. The back colour starts transparent, the fore
		/// colour black, and the tooltip an empty string rather than null.
		/// </summary>
		public CellInfo()
		{
			_backColor = Color.Transparent;
			_foreColor = Color.Black;
			_cellToolTip = "";
		}
	}
}
