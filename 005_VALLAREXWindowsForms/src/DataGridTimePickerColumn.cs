using System;
using System.Drawing;
using System.Windows.Forms;

namespace VALLAREX.Windows.Forms
{
	/// <summary>
	/// Date column of VALLAREXDataGrid: a cell is edited in a DateTimePicker placed over it, and
	/// the chosen date is written back to the row as a short date when the picker loses focus.
	/// </summary>
	public class DataGridTimePickerColumn : DataGridTextBoxColumn
	{
		private DateTimePicker _picker;
		private CurrencyManager _source;
		private int _row;

		public DataGridTimePickerColumn() : base()
		{
			_picker = new DateTimePicker();
			_picker.Format = DateTimePickerFormat.Short;
			_picker.Leave += new EventHandler(Picker_Leave);
		}

		protected override void Edit(CurrencyManager source, int rowNum, Rectangle bounds, bool readOnly, string instantText, bool cellIsVisible)
		{
			if (readOnly || !cellIsVisible)
				return;
			base.Edit(source, rowNum, bounds, readOnly, instantText, cellIsVisible);
			_source = source;
			_row = rowNum;
			DateTime date;
			_picker.Value = DateTime.TryParse(TextBox.Text, out date) ? date : DateTime.Today;
			_picker.Parent = TextBox.Parent;
			_picker.Bounds = DataGridTableStyle.DataGrid.GetCurrentCellBounds();
			_picker.Show();
			_picker.BringToFront();
			_picker.Focus();
		}

		private void Picker_Leave(object sender, EventArgs e)
		{
			SetColumnValueAtRow(_source, _row, _picker.Value.ToShortDateString());
			Invalidate();
			_picker.Hide();
		}
	}
}
