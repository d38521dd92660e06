using System;
using System.Drawing;
using System.Windows.Forms;

namespace VALLAREX.SIO.Client.Libraries.Windows.Forms
{
	/// <summary>
	/// Converte le coordinate a caratteri del terminale (righe e colonne da 1) in pixel dell'area
	/// libera del controllo, cioè l'area client meno le barre ancorate in alto e in basso.
	/// </summary>
	public class CoordinateManager
	{
		private Size _gridSize;
		private Control _control;
		private SizeF _charSize;
		private int _topOffset;
		private float _lastResizeFactor = 1f;

		public CoordinateManager(Size pGridSize, ISIOControl pControl)
		{
			_gridSize = pGridSize;
			_control = pControl;
			Recalculate();
			_lastResizeFactor = 1f;
		}

		/// <summary>Dimensione in pixel di una cella.</summary>
		public SizeF CharSize
		{
			get { return _charSize; }
		}

		/// <summary>Rapporto fra l'altezza di cella attuale e quella prima dell'ultimo Recalculate.</summary>
		public float LastResizeFactor
		{
			get { return _lastResizeFactor; }
		}

		/// <summary>Ricalcola le celle dopo un ridimensionamento o un cambio delle barre.</summary>
		public void Recalculate()
		{
			int top = 0, bottom = 0;
			foreach (Control c in _control.Controls)
			{
				if (!c.Visible)
					continue;
				if (c.Dock == DockStyle.Top)
					top += c.Height;
				else if (c.Dock == DockStyle.Bottom)
					bottom += c.Height;
			}
			Size client = _control.ClientSize;
			SizeF charSize = new SizeF(Math.Max(1f, (float)client.Width / _gridSize.Width),
				Math.Max(1f, (float)(client.Height - top - bottom) / _gridSize.Height));
			_lastResizeFactor = _charSize.Height > 0 ? charSize.Height / _charSize.Height : 1f;
			_charSize = charSize;
			_topOffset = top;
		}

		public int RcLeft(int pCol)
		{
			return (int)((pCol - 1) * _charSize.Width);
		}

		public int RcTop(int pRow)
		{
			return _topOffset + (int)((pRow - 1) * _charSize.Height);
		}

		public int RcWidth(int pCols)
		{
			return (int)(pCols * _charSize.Width);
		}

		/// <summary>Larghezza di pCols colonne da pStartCol, senza errori di arrotondamento fra celle vicine.</summary>
		public int RcWidth(int pCols, int pStartCol)
		{
			return RcLeft(pStartCol + pCols) - RcLeft(pStartCol);
		}

		public int RcHeight(int pRows)
		{
			return (int)(pRows * _charSize.Height);
		}

		public int RcHeight(int pRows, int pStartRow)
		{
			return RcTop(pStartRow + pRows) - RcTop(pStartRow);
		}
	}
}
