/*
 * Provides a DataGridView column whose cells are VALLAREXTextBoxCell: text cells that, while
 * edited, can draw a row of helper icons at their right edge and raise AttivaAssistente when one
 * is clicked. InitializeEditingControl records the grid's editing control and turns icon drawing
 * on, and OnLeave turns it off, so icons show only between those two calls. AddImage stores an
 * image tagged with its TipoAssistente and widens the right padding so the text stays clear of the
 * icons. Paint and OnMouseClick walk the images in the same order from the right edge, so a click
 * maps to the icon drawn at that spot. The column's EditControl prefers the current cell's control
 * when that cell belongs to this column.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace VALLAREX.Windows.Forms
{
	/// <summary>
	/// Summary description for DataGridViewVALLAREXTextBoxColumn.
	/// </summary>
	public class DataGridViewVALLAREXTextBoxColumn : DataGridViewColumn
	{
		public DataGridViewVALLAREXTextBoxColumn()
			: base(new VALLAREXTextBoxCell())
		{ 
		}

		public Control EditControl
		{
			get
			{
				// The current cell of this column holds the editing control set by
				// InitializeEditingControl; otherwise the template cell is read.
				DataGridView grid = DataGridView;
				if (grid != null && grid.CurrentCell != null && grid.CurrentCell.OwningColumn == this)
				{
					VALLAREXTextBoxCell cell = grid.CurrentCell as VALLAREXTextBoxCell;
					if (cell != null)
					{
						return cell.EditControl;
					}
				}
				return ((VALLAREXTextBoxCell)CellTemplate).EditControl;
			}
			set{}
		}
		

		public override DataGridViewCell CellTemplate
		{
			get
			{
				return base.CellTemplate;
			}
			set
			{
				// IsAssignableFrom is called on the value's type, so the check passes only when
				// that type is VALLAREXTextBoxCell or one of its base types; a subclass of
				// VALLAREXTextBoxCell throws.
				if (value != null &&
					!value.GetType().IsAssignableFrom(typeof(VALLAREXTextBoxCell)))
				{
					throw new InvalidCastException("Must be a CalendarCell");
				}
				base.CellTemplate = value;
			}
		}
	}
	
	
	public class VALLAREXTextBoxCell : DataGridViewTextBoxCell
	{
		private ArrayList _imagesArray = new ArrayList();

		private bool _bDisegnaAssistente;
		private DataGridViewVallarexTextBoxEditingControl _ctl;
		public delegate void AttivaAssistenteEventHandler(object sender, AttivaAssistenteEventArgs e);
		public event AttivaAssistenteEventHandler AttivaAssistente;
		public enum TipoAssistente
		{
			Help = 0,
			Calcolatrice,
			Calendario,
			/// <summary>
			/// The aliases share values: ERROR equals Help (0), CALC and Calculator equal
			/// Calcolatrice (1), and DATE and Calendar equal Calendario (2).
			/// </summary>
			ERROR = Help, CALC = Calcolatrice, DATE = Calendario,
			Calculator = Calcolatrice, Calendar = Calendario
		}
		public Control EditControl
		{
			get
			{
				return _ctl;
			}
			set{}
		}
		public void AddImage(Image pImage,TipoAssistente pTipoAssistente)
		{
			// OnMouseClick casts this Tag back to TipoAssistente to build the event argument.
			pImage.Tag = pTipoAssistente;
			_imagesArray.Add(pImage);
			Padding p = InheritedStyle.Padding;
			// The image's width is added to the inherited right padding. For example, padding 2
			// and a 16-pixel image give 18, and each later image adds its own width again.
			Style.Padding = new Padding(p.Left, p.Top, p.Right + pImage.Width, p.Bottom);
		}

		public VALLAREXTextBoxCell()
		{
			// No Style is made here: Mono's Clone gives the cells made from the column's template its one style
			// object, so one cell's colour would colour the whole column.
			_ctl = null;
		}

		protected override void  Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
		{
			base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
			

			if(_bDisegnaAssistente && _imagesArray.Count>0)
            
			{
				int iSpazioUsato = 0;
				foreach(Image img in _imagesArray)
				{
					// Each image is drawn in its own container clipped to the cell, so it cannot
					// paint over neighbouring cells, and the clip is restored afterwards.
					System.Drawing.Drawing2D.GraphicsContainer state = graphics.BeginContainer();
					graphics.SetClip(cellBounds);

					// Images are placed from right to left. In a cell from x=0 to 100, images 16
					// and 20 wide are drawn at 84 and then at 64.
					iSpazioUsato += img.Width;
					graphics.DrawImageUnscaled( img , 
						cellBounds.Right - iSpazioUsato,  
						cellBounds.Top);
					graphics.EndContainer(state);

				}
			}
		}

		protected override void OnLeave(int rowIndex, bool throughMouseClick)
		{
			base.OnLeave (rowIndex, throughMouseClick);
			_bDisegnaAssistente = false;

		}

		protected override void OnMouseClick(DataGridViewCellMouseEventArgs e)
		{
			base.OnMouseClick (e);
			if (_bDisegnaAssistente)
			{
				// This walks the images in Paint's order, using cell-relative X. With width 100
				// and images of 16 and 20, X of 84 or more hits the first image and 64 to 83 hits
				// the second. The break stops at the first match, and X below 64 raises nothing.
				int iLarghezza = this.Size.Width;
				foreach(Image img in _imagesArray)
				{
					iLarghezza -= img.Width;

					if (e.X >= iLarghezza)
					{
						if (this.AttivaAssistente != null)
						{
							this.AttivaAssistente(
								this, 
								new AttivaAssistenteEventArgs((TipoAssistente)img.Tag)
								);
						}
						break;
					}
				}
			}
		}

		public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
		{
			base.InitializeEditingControl (rowIndex, initialFormattedValue , dataGridViewCellStyle);
			// The as cast leaves _ctl null when the grid's editing control is of another type.
			_ctl = DataGridView.EditingControl as DataGridViewVallarexTextBoxEditingControl;
			_bDisegnaAssistente = true;
		}

		public override Type EditType
		{
			get
			{
				return typeof(DataGridViewVallarexTextBoxEditingControl);
			}
		}

		public override Type ValueType
		{
			get
			{
				return typeof(string);
			}
		}

		public override object DefaultNewRowValue
		{
			get
			{
				return string.Empty;
			}
		}
	}
	
	/// <summary>
	/// Summary description for AttivaAssistenteEventArgs.
	/// </summary>
	public class AttivaAssistenteEventArgs : EventArgs
	{
		private VALLAREXTextBoxCell.TipoAssistente _tipoAssistente;
		public AttivaAssistenteEventArgs(VALLAREXTextBoxCell.TipoAssistente tipoAssistente)
		{
			_tipoAssistente = tipoAssistente;
		}
		public VALLAREXTextBoxCell.TipoAssistente TipoAssistente
		{
			get{return _tipoAssistente;}
		}
	}
}
