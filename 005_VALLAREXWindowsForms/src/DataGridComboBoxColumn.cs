using System;
using System.Drawing;
using System.Windows.Forms;

namespace VALLAREX.Windows.Forms
{
	/// <summary>
	/// Choice column of VALLAREXDataGrid: a cell is edited in a ComboBox placed over it (its Items
	/// are the choices, and any text may be typed), written back to the row when it loses focus.
	/// </summary>
	public class DataGridComboBoxColumn : DataGridTextBoxColumn
	{
		private ComboBox _comboBox;
		private CurrencyManager _source;
		private int _row;

		public DataGridComboBoxColumn() : base()
		{
			_comboBox = new ComboBox();
			_comboBox.Leave += new EventHandler(ComboBox_Leave);
		}

		public ComboBox ComboBox
		{
			get { return _comboBox; }
		}

		protected override void Edit(CurrencyManager source, int rowNum, Rectangle bounds, bool readOnly, string instantText, bool cellIsVisible)
		{
			if (readOnly || !cellIsVisible)
				return;
			base.Edit(source, rowNum, bounds, readOnly, instantText, cellIsVisible);
			_source = source;
			_row = rowNum;
			_comboBox.Text = TextBox.Text;
			_comboBox.Parent = TextBox.Parent;
			_comboBox.Bounds = DataGridTableStyle.DataGrid.GetCurrentCellBounds();
			_comboBox.Show();
			_comboBox.BringToFront();
			_comboBox.Focus();
		}

		private void ComboBox_Leave(object sender, EventArgs e)
		{
			SetColumnValueAtRow(_source, _row, _comboBox.Text);
			Invalidate();
			_comboBox.Hide();
		}
	}
}
