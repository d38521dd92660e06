using System;
using System.Collections;
using System.Windows.Forms;
using VALLAREX.SIO.Client.Layout;

namespace VALLAREX.SIO.Client.Input
{
	/// <summary>
	/// Class used to implements sorting column click on ListView
	/// </summary>
	public class ListViewItemComparer : IComparer
	{
		protected ILayout _layout = null;

		private int _col;
		private SortOrder _sortOrder;


		public int SortColumn
		{
			get {return _col;}
			set {_col = value;}
		}


		public SortOrder Order
		{
			get {return _sortOrder;}
			set {_sortOrder = value;}
		}

		/// <summary>
		/// Constructor for ListViewItemComparer class
		/// </summary>
		public ListViewItemComparer()
		{
			// -1 means no sort column, and Compare then returns 0, keeping the list order.
			_col = -1;
		}


		/// <summary>
		/// Constructor for ListViewItemComparer class with the layot as param
		/// </summary>
		public ListViewItemComparer(ILayout pLayout)
		{
			_layout = pLayout;
			_col = -1;
		}


		/// <summary>
		/// Constructor for ListViewItemComparer class with the column to sort as param
		/// </summary>
		/// <param name="column">Column to sort</param>
		public ListViewItemComparer(int column)
		{
			_col = column;
		}


		/// <summary>
		/// Implementation of IComparer interface
		/// </summary>
		/// <param name="x">Object1</param>
		/// <param name="y">Object2</param>
		/// <returns>Compare result</returns>
		public int Compare(object x, object y) 
		{
			ArrayList aMask;

			if (_layout != null)
			{
				// With a layout, the column's alignment picks the comparison: right-aligned
				// columns are compared as numbers, all others as ordinal text.
				aMask = ((BarcHelpLayout)_layout).GetAlignment();


				// idx>=0 --> Column is known
				if (_col >= 0)
				{
					HorizontalAlignment align = (HorizontalAlignment)aMask[_col];
					if (align == HorizontalAlignment.Right)
					{
						// numeric comparing

						int cfr1;
						int cfr2;

						try
						{
							string a1 = ((System.Windows.Forms.ListViewItem)x).SubItems[_col].Text.Trim();
							string a2 = ((System.Windows.Forms.ListViewItem)y).SubItems[_col].Text.Trim();
							// Only the first value is checked for the dd/mm/yy shape; the second
							// is cut at the same positions, so a shorter one throws and drops to
							// the text comparison.
							if (a1.Length == 8 && a1.Substring(2,1).Equals("/") && a1.Substring(5,1).Equals("/"))
							{
								// Valori nel formato dd/mm/yy, li trasformo in yymmdd per confronto
								string d1 = a1.Substring(0, 2);
								string m1 = a1.Substring(3, 2);
								string y1 = a1.Substring(6, 2);
								string d2 = a2.Substring(0, 2);
								string m2 = a2.Substring(3, 2);
								string y2 = a2.Substring(6, 2);
								// Reordering to yymmdd makes the integer order match date order,
								// e.g. 25/12/23 becomes 231225 and 03/01/24 becomes 240103, so the
								// earlier date sorts first.
								a1 = y1 + m1 + d1;
								a2 = y2 + m2 + d2;
							}
							// A value that is not a whole number throws here and the catch falls
							// back to an ordinal comparison of the untrimmed text.
							cfr1 = Convert.ToInt32(a1);
							cfr2 = Convert.ToInt32(a2);
							int ctt = 0;

							if (cfr1 < cfr2)
							{
								ctt = -1;
							}
							else if (cfr1 == cfr2)
							{
								ctt = 0;
							}
							else
							{
								ctt = 1;
							}
							if (_sortOrder == SortOrder.Ascending)
							{
								return (ctt);
							}
							else
							{
								// Descending just negates the ascending result.
								return (-ctt);
							}
						}
						catch
						{
							// Error in converting a string to int
							int ctt2 = String.CompareOrdinal(((System.Windows.Forms.ListViewItem)x).SubItems[_col].Text, ((System.Windows.Forms.ListViewItem)y).SubItems[_col].Text);
							if (_sortOrder == SortOrder.Ascending)
							{
								return (ctt2);
							}
							else
							{
								return (-ctt2);
							}
						}
					}
					else
					{
						int ctt = 0;
						try
						{
							// Any exception, such as an item with fewer subitems, leaves the
							// result 0, so the pair counts as equal.
							ctt = String.CompareOrdinal(((System.Windows.Forms.ListViewItem)x).SubItems[_col].Text, ((System.Windows.Forms.ListViewItem)y).SubItems[_col].Text);
						}
						catch 
						{
						}

						if (_sortOrder == SortOrder.Ascending)
						{
							return (ctt);
						}
						else
						{
							return (-ctt);
						}

					}
				}
				else
				{
					return (0);
				}
			}
			else
			{
				// Without a layout every column is compared as ordinal text, and nothing catches a
				// missing subitem.
				if (_col >= 0)
				{
					int ctt = String.CompareOrdinal(((System.Windows.Forms.ListViewItem)x).SubItems[_col].Text,((System.Windows.Forms.ListViewItem)y).SubItems[_col].Text);
					if (_sortOrder == SortOrder.Ascending)
					{
						return (ctt);
					}
					else
					{
						return (-ctt);
					}
				}

				return (0);
			}
		}
	}
}
