/*
 * Column that edits cells through its own borderless yellow TextBox laid over the current cell.
 * Edit places and focuses that box, and scrolling the grid hides it. Leaving the box writes its
 * text back to the row recorded at Edit time and removes the scroll handler.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
 
namespace VALLAREX.Windows.Forms {
  public class DataGridNumericColumn : DataGridTextBoxColumn {
 
    private TextBox tb;
    private int iCurrentRow;
    private CurrencyManager cmanager = null;
 
    public DataGridNumericColumn() {
      tb = new TextBox();
      tb.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      tb.Leave += new EventHandler(textBox_Leave);
    }
 
    protected override void Edit(  CurrencyManager source, int rowNum, 
      Rectangle bounds, bool readOnly, string instantText, bool cellIsVisible)  {
      
      // Read-only or off-screen cells get no overlay and are not passed to base.Edit either.
      if (!readOnly) {
        if (cellIsVisible) {
          base.Edit(source, rowNum, bounds, readOnly, instantText, cellIsVisible);
          iCurrentRow = rowNum;
          cmanager = source;
          this.DataGridTableStyle.DataGrid.Scroll +=new EventHandler(DataGrid_Scroll);
          tb.Parent = this.TextBox.Parent;
          Rectangle rect = this.DataGridTableStyle.DataGrid.GetCurrentCellBounds();
          // Placed one pixel inside the cell bounds.
          tb.Location = new Point(rect.X+1, rect.Y+1);
          tb.Size = new Size(this.TextBox.Size.Width, this.TextBox.Size.Height);
          tb.BorderStyle = System.Windows.Forms.BorderStyle.None;
          tb.BackColor = System.Drawing.Color.Yellow;
          tb.Text = this.TextBox.Text;
          tb.SelectAll();
          tb.Show();
          tb.BringToFront();
          tb.Focus();
        }
      }
    }
 
    private void DataGrid_Scroll(object sender, EventArgs e) {
      tb.Hide();
    }
 
    private void textBox_Leave(object sender, EventArgs e) {
      String strWorking = tb.Text;
      // Uses the manager and row saved by the last Edit, so the value goes to that row even if the
      // current cell has moved since.
      this.SetColumnValueAtRow(cmanager, iCurrentRow, strWorking);
 
      Invalidate();
      tb.Text = "";
      tb.Hide();
      this.DataGridTableStyle.DataGrid.Scroll -= new EventHandler(DataGrid_Scroll);
    }
  }
}
