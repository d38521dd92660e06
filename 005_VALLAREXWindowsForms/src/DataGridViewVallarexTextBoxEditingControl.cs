/*
 * Adapts VALLAREXTextBox to work as a DataGridView cell editor by implementing
 * IDataGridViewEditingControl. The grid assigns EditingControlDataGridView and
 * EditingControlRowIndex. It reads and writes the cell text through EditingControlFormattedValue
 * and asks EditingControlWantsInputKey which keys stay in the box. Each text change sets
 * valueChanged and marks the grid's current cell dirty, so the grid knows an uncommitted edit
 * exists.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace VALLAREX.Windows.Forms
{
	public class DataGridViewVallarexTextBoxEditingControl:VALLAREXTextBox, IDataGridViewEditingControl
	{
		/// <summary>
		/// The owning grid, set by the grid through EditingControlDataGridView; DataGridViewOwner
		/// returns this same reference.
		/// </summary>
		protected DataGridView dataGridView;
		
        	/// <summary>
        	/// Set on every text change; the grid reads and resets it through
        	/// EditingControlValueChanged.
        	/// </summary>
        	private bool valueChanged = false;
        	private  int  rowIndex;

		public DataGridView DataGridViewOwner
		{
			get
			{
				return dataGridView;
			}
		}

		public DataGridViewVallarexTextBoxEditingControl() : base()
        	{
        	}

		public  object EditingControlFormattedValue
        	{
	            get
	            {
	                return this.Text;
	            }

	            set
	            {
	                // Values that are not strings, including null, are ignored and the text stays
	                // unchanged.
	                if (value is String)
	                {
	                    this.Text = (string)value;
	                }
	            }
	        }

		// Implements the IDataGridViewEditingControl.GetEditingControlFormattedValue method.
        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            // The error context is not used; the current text is returned in every case.
            return EditingControlFormattedValue;
        }

        // Implements the IDataGridViewEditingControl.ApplyCellStyleToEditingControl method.
        public  void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            // Only the font and fore colour come from the cell style; back colour and alignment
            // keep the text box's own settings.
            this.Font = dataGridViewCellStyle.Font;
            this.ForeColor = dataGridViewCellStyle.ForeColor;
        }

		// Implements the IDataGridViewEditingControl.EditingControlRowIndex property.
        public int EditingControlRowIndex
        {
            get
            {
                return rowIndex;
            }
            set
            {
                rowIndex = value;
            }
        }

 
		
		// Implements the IDataGridViewEditingControl.EditingControlWantsInputKey method.
		public bool EditingControlWantsInputKey(Keys key, bool dataGridViewWantsInputKey)
        {
	            // Let the text box handle the keys listed.
	            switch (key & Keys.KeyCode)
	            {
	                // Returning true keeps these keys in the text box instead of letting the grid
	                // act on them, Tab, Return and Escape included.
	                case Keys.Left:
	                case Keys.Up:
	                case Keys.Down:
			case Keys.Right:
	                case Keys.Home:
	                case Keys.End:
	                case Keys.PageDown:
	                case Keys.PageUp:
			case Keys.Tab:
		        case Keys.Return:
		        case Keys.Escape:
				return true;
				default:
					// For any other key the box takes it only when the grid does not want it.
					return !dataGridViewWantsInputKey;
				}
        }

		 // Implements the IDataGridViewEditingControl.PrepareEditingControlForEdit method.
        public void PrepareEditingControlForEdit(bool selectAll)
        {
            // No preparation needs to be done.
        }
 
 		// Implements the IDataGridViewEditingControl.RepositionEditingControlOnValueChange property.
        public bool RepositionEditingControlOnValueChange
        {
            get {
                // False means the grid does not move or resize the editor when its value changes.
                return false;
            }
        }

		// Implements the IDataGridViewEditingControl.EditingControlDataGridView property.
        public DataGridView EditingControlDataGridView
        {
            get
            {
                return dataGridView;
            }
            set
            {
                dataGridView = value;
            }
        }
 
		  // Implements the IDataGridViewEditingControl.EditingControlValueChanged property.
        public bool EditingControlValueChanged
        {
            get
            {
               return valueChanged;
             }
            set
            {
                valueChanged = value;
            }
        }

		 // Implements the IDataGridViewEditingControl.EditingPanelCursor property.
       public Cursor EditingPanelCursor
        {
            get {
                // The cursor over the editing panel is the text box's own cursor.
                return base.Cursor;
            }
        }

		// Override the OnTextChanged method.
        protected override void OnTextChanged(EventArgs eventargs)
        {
            base.OnTextChanged(eventargs);
            // Notify the DataGridView that the contents of the cell have changed
            valueChanged = true;
            // Marking the cell dirty tells the grid there is an edit it has not yet committed.
            this.EditingControlDataGridView.NotifyCurrentCellDirty(true);
        }
	}
}
