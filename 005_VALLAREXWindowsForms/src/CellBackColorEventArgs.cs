/*
 * Event arguments that pass a grid cell's row and column to a handler, which may set BackColor; it
 * starts as Color.Empty, so an unchanged value means no colour was chosen.
 */
using System;

namespace VALLAREX.Windows.Forms
{
	/// <summary>
	/// Summary description for CellbackcolorArgs.
	/// </summary>
	public class CellBackColorEventArgs : EventArgs
	{
		int m_RowIndex;
		int m_ColIndex;
		System.Drawing.Color m_BackColor = System.Drawing.Color.Empty;

		public CellBackColorEventArgs(int row, int col)
		{
			m_RowIndex = row;
			m_ColIndex = col;
		}

		public int RowIndex
		{
			get { return m_RowIndex; }
		}

		public int ColIndex
		{
			get { return m_ColIndex; }
		}

		public System.Drawing.Color BackColor
		{
			get { return m_BackColor; }
			set { m_BackColor = value; }
		}
	}
}
