/*
 * Overlays editable, visible cells of this DataGrid column with a separate yellow, borderless
 * TextBox that starts with the base edit box's text, all selected. When that box loses focus, its
 * text is written back through the CurrencyManager and row number saved at edit time. Then the
 * column repaints and the box hides. Grid scrolling hides the box while editing; the scroll
 * handler is added in each edit and removed on leave.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace VALLAREX.Windows.Forms
{
  public class DataGridDecimalColumn : System.Windows.Forms.DataGridTextBoxColumn
  {
    private TextBox tb;
    private int iCurrentRow;
    private CurrencyManager cmanager;

    public DataGridDecimalColumn () : base()
    {
      cmanager = null;
      tb = new TextBox();
      tb.BorderStyle = BorderStyle.FixedSingle;
      tb.Leave += new EventHandler(textBox_Leave);
    }

    protected override void Edit (CurrencyManager source,
                        int rowNum,
                        Rectangle bounds,
                        bool readOnly,
                        string instantText,
                        bool cellIsVisible)
    {
      if (!readOnly) 
      {
        if (cellIsVisible) 
        {
          base.Edit( source, rowNum, bounds, readOnly, instantText, cellIsVisible );
  
          // textBox_Leave reads these two fields later, so they are set before the overlay can
          // take focus.
          iCurrentRow = rowNum;
          cmanager = source;
          // Get notification when the Dategrid scrolls
          this.DataGridTableStyle.DataGrid.Scroll += new EventHandler(DataGrid_Scroll);
          // Sharing the base edit box's parent puts tb in the grid's coordinate space, matching
          // GetCurrentCellBounds below.
          tb.Parent = this.TextBox.Parent;
          Rectangle cellBounds = DataGridTableStyle.DataGrid.GetCurrentCellBounds();
          tb.Location = new Point(cellBounds.X +1, cellBounds.Y + 1);
          tb.Size = new Size(this.TextBox.Size.Width,this.TextBox.Size.Height);
          tb.BorderStyle = BorderStyle.None;
          tb.BackColor = Color.Yellow;
          tb.Text = this.TextBox.Text;
          tb.SelectAll();
          tb.Show();
          tb.BringToFront();
          tb.Focus();
        }
      }
    }
 
    private void DataGrid_Scroll (object sender, EventArgs e)
    {
      // During Scrolling; hide the TextBox control
      tb.Hide();
    }

    private void textBox_Leave(object sender, EventArgs e)
    {
      string strText = tb.Text;
      // The saved row is used, not the grid's current row, which may have moved when focus left.
      this.SetColumnValueAtRow(cmanager,iCurrentRow,strText);
 
      this.Invalidate();
      tb.Text = "";
      tb.Hide();
      this.DataGridTableStyle.DataGrid.Scroll -= new EventHandler(DataGrid_Scroll);
    }
  }
}
