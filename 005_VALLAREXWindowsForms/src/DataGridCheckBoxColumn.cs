/*
 * Extends the grid's text-box column with one CheckBox, created in the constructor and returned
 * through a read-only property.
 */
using System.Windows.Forms;

namespace VALLAREX.Windows.Forms
{
	/// <summary>
	/// Summary description for DataGridCheckBoxColumn.
	/// </summary>
	public class DataGridCheckBoxColumn : DataGridTextBoxColumn
	{
		private CheckBox _checkBox;

		public DataGridCheckBoxColumn() : base()
		{
			_checkBox = new CheckBox();
		}

		public CheckBox CheckBox
		{
			get{return _checkBox;}
		}
	}
}
