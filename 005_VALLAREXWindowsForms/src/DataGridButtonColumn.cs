using System;
using System.Drawing;
using System.Windows.Forms;
namespace VALLAREX.Windows.Forms{
	public delegate void DataGridCellButtonClickEventHandler(object sender, 
	DataGridCellButtonClickEventArgs e);  
	
	public class DataGridButtonColumn : DataGridTextBoxColumn{
		public int _columnNum; // for each button column		
		public int _pressedRow; // for updating button
		private DataGridCellButtonClickEventHandler CellButtonClick;				
		private VALLAREXBitmap _button;
		private VALLAREXBitmap _buttonPressed;
		protected Rectangle _rect;		
		[System.Runtime.InteropServices.DllImport("user32.dll")]					
		static extern IntPtr LoadImage(int Hinstance, string name, int type, int width, int height, int load);
		// for some strange reason, i use a width and height of 0 and a load of 16
		// otherwise, it didn't work.

		public event DataGridCellButtonClickEventHandler CellButtonClicked {
			add {
				// Handlers are kept in a private delegate field so HandleMouseUp can invoke the
				// combined list directly.
				CellButtonClick = (DataGridCellButtonClickEventHandler)Delegate.Combine(CellButtonClick, value); 
			}
			remove {
				CellButtonClick = (DataGridCellButtonClickEventHandler)Delegate.Remove(CellButtonClick, value);
			}
		}
		public DataGridButtonColumn(int pColNum) {
			_columnNum = pColNum;
			// -1 means no row is drawn pressed; Paint compares it to every row number.
			_pressedRow = -1;
		}
		public void SetButton(Bitmap pButton, Bitmap pButtonPressed) {
			_button = new VALLAREXBitmap(pButton);
			_buttonPressed = new VALLAREXBitmap(pButtonPressed);
		}
		public VALLAREXBitmap GetButton() {
			return _button;
		}
		// override Edit with an empty body so the cell is never edited
		protected override void Edit(CurrencyManager source, int rowNum, 
			Rectangle bounds, bool readOnly, string instantText, bool cellIsVisible) {}
	
		// called from HandleMouseUp & HandleMouseDown. Because we need to redraw 
		// a button when it's pressed and in its default state (but not on Paint)
		private void DrawButton(Graphics g, Bitmap bm, Rectangle bounds, int row) {
				// A null brush makes DrawButton skip filling the background, so the press redraw
				// keeps the grid's existing background.
				DrawButton(g, bm, bounds, row, null);
		}
		private void DrawButton(Graphics g, Bitmap bm, Rectangle bounds, int row, Brush backBrush) {	
			if (bm == null) 
				return;		
			try {			
				DataGrid dg = this.DataGridTableStyle.DataGrid;
				// usually we'd just call dg.DrawString, but we need to do our own work for
				// measuring the string because it might not be taller than a button,
				// so we push the text a little down so it's centered:										
				string strText = dg[row, _columnNum].ToString();				
				SizeF size = g.MeasureString(strText, dg.Font, bounds.Width - 4, 
					StringFormat.GenericTypographic);
				// Centres the text horizontally; a string wider than the cell is clamped to the
				// left edge by Math.Max.
				int x = bounds.Left + Math.Max(0, (bounds.Width - (int)size.Width)/2);											
				
				try {																			
					// Centres the bitmap in the cell, e.g. a 16x16 image in a 100x20 cell at (0,0)
					// gives a rectangle at (42,2).
					_rect = new Rectangle(bounds.X + ((bounds.Width/2) - (bm.Width/2)), 					
						bounds.Y + ((bounds.Height/2) - (bm.Height/2)), bm.Width, bm.Height);
				}
				catch {
					// bm is disposed for some strange reason
					// this is the only function that use a local bm variable
					// the other functions only use _button.Bitmap.
					if (_button.Bitmap.Tag.ToString().EndsWith("bmp")) 	
						bm = new Bitmap(_button.Bitmap.Tag.ToString());					
					else if (_button.Bitmap.Tag.ToString().EndsWith("ico")) {
						// Type 1 loads an icon; a width and height of 0 with load flag 16 reads it
						// from the file named in the bitmap's Tag.
						IntPtr hIcon = LoadImage(0, _button.Bitmap.Tag.ToString(), 1, 0, 0, 16);
						bm = Bitmap.FromHicon(hIcon);						
					}
					bm.Tag = _button.Bitmap.Tag;
					_button = new VALLAREXBitmap(bm);
					_buttonPressed = new VALLAREXBitmap(bm);
					_rect = new Rectangle(bounds.X + ((bounds.Width/2) - (bm.Width/2)), 					
												bounds.Y + ((bounds.Height/2) - (bm.Height/2)), 
												bm.Width, bm.Height);		
				}																																
				// we need to paint our own background - otherwise we'll use the default bg brush
				if (backBrush != null) {									
					g.FillRectangle(backBrush, bounds);					
				}				
				// Stores the button's left edge so the mouse handlers can hit-test by X against
				// the last drawn cell.
				_button.X = bounds.X + ((bounds.Width/2) - (bm.Width/2));
				_button.Y = bounds.Y;
				g.DrawImage(bm, _rect, 0, 0, bm.Width, bm.Height, GraphicsUnit.Pixel);

				// Text is drawn only when it is shorter than the cell, vertically centred.
				if (size.Height < bounds.Height){																
					int y = bounds.Top + (bounds.Height - (int)size.Height)/2;
					
					// if we have a button known to be pressed, we need to offset the text
					if (_buttonPressed.Bitmap == bm) {
						// Shifts the text one pixel right while the pressed image is shown, to
						// match a pressed look.
						x++;						
					}
					g.DrawString(strText, dg.Font, new SolidBrush(dg.ForeColor), x, y);
				}				
			}
			catch {}
		}

		// where we fire off the CellButtonClicked event
		public void HandleMouseUp(object sender, System.Windows.Forms.MouseEventArgs e) {
			DataGrid dg = this.DataGridTableStyle.DataGrid;
			DataGrid.HitTestInfo hti = dg.HitTest(new Point(e.X, e.Y));			
			// first determine if we are clicked on this button column				
			bool bColumn = hti.Column == _columnNum && hti.Row > -1 ;
			// if it's the right column, test to see if we're in a button
			Rectangle bounds = new Rectangle(0, 0, 0, 0);
			if (bColumn) {
				bounds = dg.GetCellBounds(hti.Row, hti.Column);
				try {
					// Only the X range is tested; _button.X comes from the most recent draw, and a
					// null button makes the test throw and count as a miss.
					bColumn = (e.X >= (_button.X)) && (e.X <= (_button.X + _button.Width));
				} catch {
					bColumn = false;
				}
			}
			if (bColumn) {
				Graphics g = System.Drawing.Graphics.FromHwnd(dg.Handle);
				DrawButton(g, _button.Bitmap, bounds, hti.Row);
				g.Dispose();
				// fire off the event
				if (CellButtonClick != null) {
					CellButtonClick(this, new DataGridCellButtonClickEventArgs(hti.Row, hti.Column));					
				}
			}			
		}
		public void HandleMouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
			DataGrid dg = this.DataGridTableStyle.DataGrid;
			DataGrid.HitTestInfo hti = dg.HitTest(new Point(e.X, e.Y));			
			// first determine if we are clicked on this button column				
			bool bColumn = hti.Column == _columnNum && hti.Row > -1 ;
			// if it's the right column, test to see if we're in a button
			Rectangle bounds = new Rectangle(0, 0, 0, 0);
			if (bColumn) {
				bounds = dg.GetCellBounds(hti.Row, hti.Column);
				try {
					bColumn = (e.X >= (_button.X)) && (e.X <= (_button.X + _button.Width));
				}
				catch {
					bColumn = false;
				}
			}
			if (bColumn) {
				Graphics g = System.Drawing.Graphics.FromHwnd(dg.Handle);
				DrawButton(g, _buttonPressed.Bitmap, bounds, hti.Row);				
				g.Dispose();
				// Remembered so later Paint calls keep drawing this row with the pressed image.
				_pressedRow = hti.Row;				
			}
		}

		// override the PaintCell option from the base to draw our button
		protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, 
			int rowNum, Brush backBrush, Brush foreBrush, bool alignToRight){			
			// Exactly one row, the last one pressed, is painted with the pressed bitmap.
			Bitmap bmToShow = _pressedRow == rowNum ? _buttonPressed.Bitmap : _button.Bitmap;
			DrawButton(g, bmToShow, bounds, rowNum, backBrush);
		}
		public void HandleCellButtonClick(object sender, DataGridCellButtonClickEventArgs e) {
			MessageBox.Show("HandleCellButtonClick");
		}
	}	
	public class DataGridCellButtonClickEventArgs : EventArgs {
		private int _row;
		private int _col;

		public DataGridCellButtonClickEventArgs(int row, int col) {			
			_row = row;
			_col = col;
		}
		public int RowIndex {
			get { return _row; }
		}
		public int ColIndex {
			get { return _col; }
		}
	} // class DataGridCellButtonClickEventArgs
} //namespace
