/*
 * Relays key and text events from the column's own VALLAREXTextBox to the column's subscribers,
 * and writes the box's text back into the bound data when the box is left. Key handlers are
 * attached only while the box has focus: GotFocus removes and then re-adds them, and LostFocus
 * removes them. TextChanged is relayed at all times, with the text box as sender. On leave, the
 * text is stored through SetColumnValueAtRow with the kept currency manager and row index. The
 * column is then repainted, the box is cleared and hidden, and the scroll handler is detached from
 * the owning grid.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace VALLAREX.Windows.Forms
{
	/// <summary>
	/// Summary description for DataGridVALLAREXTextBoxColumn.
	/// </summary>
	public class DataGridVALLAREXTextBoxColumn : DataGridTextBoxColumn
	{
		/// <summary>
		/// The column's events relay keys and text from its own VALLAREXTextBox. The key events
		/// carry no sender.
		/// </summary>
		public delegate void KeyHandler(KeyEventArgs e);
		public delegate void TextHandler(object sender, System.EventArgs e);
		public delegate void keyPressHandler(KeyPressEventArgs e);
		public event KeyHandler KeyDown;
		public event keyPressHandler KeyPress;
		public event TextHandler TextChanged;

		private CurrencyManager cmanager;
		protected VALLAREXTextBox tb;
		private int iCurrentRow;
		protected int _colIndex;
		/// <summary>
		/// Static, so one value is shared by every column of this type.
		/// </summary>
		protected static bool _editing;
		protected VALLAREXDataGrid _dataGrid;

		public VALLAREXDataGrid DataGrid
		{
			get{return _dataGrid;}
			set{_dataGrid = value;}
		}
		public int ColIndex
		{
			set{_colIndex = value;}
		}

		public DataGridVALLAREXTextBoxColumn()
		{
			cmanager = null;
			tb = new VALLAREXTextBox();
			tb.GotFocus += new System.EventHandler(this.tb_GotFocus);
			tb.LostFocus += new System.EventHandler(this.tb_LostFocus);
			tb.TextChanged += new System.EventHandler(this.tb_TextChanged);
			tb.Leave += new System.EventHandler(this.textBox_Leave);
		}

		private void tb_GotFocus(object sender, System.EventArgs e)
		{
            
			// Removing first keeps one handler per event: -= on a delegate that is not attached
			// does nothing, so a second GotFocus does not make KeyDown fire twice.
			this.tb.KeyDown -= new KeyEventHandler(tb_KeyDown);
			this.tb.KeyDown += new KeyEventHandler(tb_KeyDown);
			this.tb.KeyPress -= new KeyPressEventHandler(tb_KeyPress);
			this.tb.KeyPress += new KeyPressEventHandler(tb_KeyPress);
		}
		private void tb_LostFocus(object sender, System.EventArgs e)
		{
			this.tb.KeyDown -= new KeyEventHandler(tb_KeyDown);
			this.tb.KeyPress -= new KeyPressEventHandler(tb_KeyPress);
		}
		private void tb_TextChanged(object sender, System.EventArgs e)
		{
			OnTextChanged(e);
			
		}

		private void OnTextChanged(System.EventArgs e)
		{
			if (TextChanged != null)
			{
				// The sender is the text box, not the column, so subscribers can read its Text.
				TextChanged(tb, e);
			}
		}


		private void tb_KeyPress(object sender, KeyPressEventArgs e)
		{
			OnKeyPress(e);
		}
		private void OnKeyPress(KeyPressEventArgs e)
		{
			if (KeyPress != null)
			{
				KeyPress(e);
			}
		}
		private void tb_KeyDown(object sender, KeyEventArgs e)
		{
			OnKeyDown(e);
		}
		private void OnKeyDown(KeyEventArgs e)
		{
			if (KeyDown != null)
			{
				KeyDown(e);
			}
		}
	
		protected override void Edit(CurrencyManager source, int rowNum , Rectangle bounds, bool readOnly, string instantText, bool cellIsVisible)
		{
				if (!readOnly)
				{

				}
		}

		private void DataGrid_Scroll( object sender, EventArgs e )
		{
			tb.Hide();
		}

		private void textBox_Leave( object sender, EventArgs e )
		{
			string user_input = tb.Text;
			this.SetColumnValueAtRow(this.cmanager, this.iCurrentRow, user_input);
			this.Invalidate();
			tb.Text = "";
			tb.Hide();
			// A new delegate can unsubscribe the old one because delegate equality compares target
			// and method.
			DataGridTableStyle.DataGrid.Scroll -= new
				EventHandler( DataGrid_Scroll );
		}
	}
}
