using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Xml;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace VALLAREX.Windows.Forms
{
	public class VALLAREXDataGrid : DataGrid, IWKIControl
	{

		public delegate void KeyHandler(KeyEventArgs e);
		public delegate void keyPressHandler(KeyPressEventArgs e);
		public delegate void CommandHandler();
		protected int _colPressed = -1;
		protected int _rowPressed = -1;

		protected const string TEXTBOX = "01";
		protected const string COMBOBOX = "02";
		protected const string BUTTON = "03";
		protected const string DATETIME = "04";
		protected const string NUMBER = "05";
		protected const string DECIMAL = "06";
		protected const string CHECKBOX = "07";

		protected Brush _backBrush;
		protected Brush _foreBrush;
		protected Pen _background;
		protected Pen _border;
		protected Brush _headerBack;
		protected Pen _headerLine1;
		protected Pen _headerLine2;
		protected Pen _headerLine3;
		protected ArrayList _fields = new ArrayList();
		
		protected bool _autoResizeColumns = true;
		protected ArrayList _headerText = new ArrayList();
		protected string _imgPath = string.Empty;
		protected int _numCols;
		protected Control _inputObject;
		protected string _layoutContainer = "";
		protected Color[,] _backColorMatrix;

		public VALLAREXDataGrid()
		{
			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			_border = new Pen(Color.FromArgb(127, 157, 185));
			_headerBack = new SolidBrush(Color.FromArgb(235, 234, 219));
			_headerLine1 = new Pen(Color.FromArgb(226, 222, 205));
			_headerLine2 = new Pen(Color.FromArgb(214, 210, 194));
			_headerLine3 = new Pen(Color.FromArgb(203, 199, 184));
		}

		private CommandHandler s;

		[DllImport("user32.dll")]
		private static extern IntPtr LoadImage(int Hinstance,
											 string name,
											 int type,
											 int width,
											 int height,
											 int load);

		[DllImport("user32.dll")]
		private static extern bool DestroyIcon(IntPtr hIcon);

		public event CommandHandler ColumnWidthChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				s += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				s -= value;
			}
		}

		/// <summary>
		/// Reading this property resets it to -1, so each button press can be read only once; a
		/// second read returns -1 until another button is clicked.
		/// </summary>
		public int ColPressed
		{
			get
			{
				int c = _colPressed;
				_colPressed = -1;
				return c;
			}
			set
			{
				_colPressed = value;
			}
		}

		/// <summary>
		/// Same read-once rule as ColPressed: the getter returns the stored row and resets it to
		/// -1.
		/// </summary>
		public int RowPressed
		{
			get
			{
				int c = _rowPressed;
				_rowPressed = -1;
				return c;
			}
			set
			{
				_rowPressed = value;
			}
		}

		public Control InputObject
		{
			get
			{
				return _inputObject;
			}			
		}
  
        /**
		* 
        * Property: Fields
        * 
        * @param : <ArrayList>
        * 
        * This property sets the DataGrid Fields
        * Fields values are the names of columns to show in DataGrid
        * 
        */
		public ArrayList Fields
		{
			get
			{
				return _fields;
			}

			set
			{
				_fields = value;
			}
		}

        /**
        * 
        * Property: AutoResizeColumns
        * 
        * @param : <boolean>
        * 
        * This property sets if the columns must be resized after the datagrid size is changed
        * 
        */  
		public bool AutoResizeColumns
		{
			get
			{
				return this._autoResizeColumns;
			}

			set
			{
				this._autoResizeColumns = value;
			}
		}


		public Color[,] BackColorMatrix
		{
			get
			{
				return _backColorMatrix;
			}
		}

		// ************************************
		// Imposta il percorso delle immagini
		// ************************************
		public string ImgPath
		{
			set
			{
				_imgPath = value;
			}
		}
		
		// ********************************
		// Ritorna layoutcontainer
		// ********************************
		public string GetLayoutContainer()
		{
			return _layoutContainer;
		}

		// ************************************
		// Imposta il valore layout container
		// ************************************
		public void SetLayoutContainer(string pValue)
		{
			_layoutContainer = pValue;
		}

		public DataSet XmlFileConnect(string pPathName)
		{
			DataSet objTempDataSet = new DataSet();
			Stream objStream = new FileStream(pPathName, FileMode.Open, FileAccess.Read);
			XmlReaderSettings objSettings = new XmlReaderSettings();
			objSettings.DtdProcessing = DtdProcessing.Prohibit;
			objSettings.XmlResolver = null;
			objTempDataSet.ReadXml(XmlReader.Create(objStream, objSettings), XmlReadMode.InferSchema);
			objStream.Close();

			return objTempDataSet;
		}


        /// <summary>
        ///     Metodo per l'inserimento delle colonne nella grid
        /// </summary>
        /// <param name="pFontSize"> Serve per calcolare la larghezza delle colonne di tipo textbox,numeriche e decimali
        /// moltiplicando la dimensione inserita nella xml x la dim del font, in modo di avere un datagrid ottimizzato </param>
        public void SetColumns(DataSet pDataSet, string pDataTableName, string pColumnsInfoTableName, float pFontSize)
		{
			DataGridTableStyle _styleDataGrid = new DataGridTableStyle();
			_styleDataGrid.MappingName = pDataTableName;
			_numCols = pDataSet.Tables[pDataTableName].Columns.Count;
		    		
			DataGridComboBoxColumn _comboColumnStyle = null;
			DataGridVALLAREXTextBoxColumn _textBoxColumnStyle = null;
			DataGridTimePickerColumn _dateBoxColumnStyle = null;
			DataGridButtonColumn _buttonColumnStyle = null;
			DataGridNumericColumn _numBoxColumnStyle = null;
			DataGridDecimalColumn _decBoxColumnStyle = null;
			
			string _colType;
			string _headText;
			int _colWidth;
			string _buttonFileName;
      int _totalWidth = 0;
			_headerText.Clear();
			int _infoPosition = 4;
			// The column-info table must have at least as many rows as the data table has columns;
			// row i describes data column i, with type code in field 0, header in field 1 and
			// width in field 2.
			for (int i=0 ; i < _numCols ; i++ )
			{
				_colType = pDataSet.Tables[pColumnsInfoTableName].Rows[i].ItemArray[0].ToString();
				_headText = pDataSet.Tables[pColumnsInfoTableName].Rows[i].ItemArray[1].ToString();
			    _colWidth = int.Parse(pDataSet.Tables[pColumnsInfoTableName].Rows[i].ItemArray[2].ToString());
				// An optional image file name for button columns comes from field 3 when the row
				// has exactly four fields and that column's caption is "info", from field 4 when
				// the row is longer, and is empty otherwise.
				if(pDataSet.Tables[pColumnsInfoTableName].Rows[i].ItemArray.Length == _infoPosition)
				{
					if(pDataSet.Tables[pColumnsInfoTableName].Columns[_infoPosition - 1].Caption.Equals("info"))
					{
						_buttonFileName = pDataSet.Tables[pColumnsInfoTableName].Rows[i].ItemArray[_infoPosition - 1].ToString();
					}
					else{
						_buttonFileName = string.Empty;
					}
				}
				else if(pDataSet.Tables[pColumnsInfoTableName].Rows[i].ItemArray.Length > _infoPosition)
				{
					_buttonFileName = pDataSet.Tables[pColumnsInfoTableName].Rows[i].ItemArray[_infoPosition].ToString();
				}
				else{
					_buttonFileName = string.Empty;
				}
				// Check colonne di tipo COMBOBOX
				if(_colType.Equals(COMBOBOX))
				{
					// Crea una colonna di tipo Combo
					_comboColumnStyle = new DataGridComboBoxColumn();
					_headerText.Add(_headText);
					_comboColumnStyle.MappingName = pDataSet.Tables[pDataTableName].Columns[i].ColumnName;
					_comboColumnStyle.Width = _colWidth;
					
					//if current column is last in the grid and _autoResizeColumns is checked we resize column to fit grid
					if(i == _numCols-1 && _autoResizeColumns && (_totalWidth + _comboColumnStyle.Width) != this.Width)
						_comboColumnStyle.Width = this.Width -_totalWidth;
					
					_comboColumnStyle.WidthChanged += new EventHandler(ColStyle_WidthChanged);

					_styleDataGrid.GridColumnStyles.Add(_comboColumnStyle);
					_totalWidth+=_comboColumnStyle.Width;

				}
				// Check colonne di tipo DATETIME
				else if(_colType.Equals(DATETIME))
				{
					// Crea una colonna di tipo DATETIME
					_dateBoxColumnStyle = new DataGridTimePickerColumn();
					_headerText.Add(_headText);
					_dateBoxColumnStyle.MappingName = pDataSet.Tables[pDataTableName].Columns[i].ColumnName;
					_dateBoxColumnStyle.Width = _colWidth;
					_dateBoxColumnStyle.NullText = string.Empty;
					//if current column is last in the grid and _autoResizeColumns is checked we resize column to fit grid
					if(i == _numCols-1 && _autoResizeColumns && (_totalWidth + _dateBoxColumnStyle.Width) != this.Width)
						_dateBoxColumnStyle.Width = this.Width -_totalWidth;
					
					_dateBoxColumnStyle.WidthChanged += new EventHandler(ColStyle_WidthChanged);

					_styleDataGrid.GridColumnStyles.Add(_dateBoxColumnStyle);
					_totalWidth+=_dateBoxColumnStyle.Width;
				}
				// Check colonne di tipo button
				else if (_colType.Equals(BUTTON))
				{
					_buttonColumnStyle = new DataGridButtonColumn(i);
					// A bare file name is resolved against ImgPath; a name with a backslash is
					// used as it is.
					if (!_buttonFileName.Contains("\\"))
						_buttonFileName = _imgPath + @"\" + _buttonFileName;
					Bitmap temp, tempMask;
					// Only names ending in "bmp" or "ico" are accepted; any other extension throws
					// before the column is added.
					if (_buttonFileName.EndsWith("bmp"))
					{
						temp= new Bitmap(_buttonFileName);
						tempMask= new Bitmap(_buttonFileName);
					}
					else if (_buttonFileName.EndsWith("ico"))
					{
						// The flag 0x0010 loads the image from a file, and type 1 is an icon. The
						// Tag keeps the path so OnPaint can reload the image later.
						IntPtr objIconHandler = LoadImage(0, _buttonFileName, 1, 0, 0, 0x0010 );
						temp = Bitmap.FromHicon(objIconHandler);
						temp.Tag = _buttonFileName;
						tempMask = Bitmap.FromHicon(objIconHandler); 
					}
					else 
						throw new Exception("Impossibile trovare l'mmagine " + _buttonFileName);

					// White is treated as the transparent color in both the image and its mask.
					temp.MakeTransparent(Color.White);
					tempMask.MakeTransparent(Color.White);
					_buttonColumnStyle.SetButton(temp, tempMask);

					_headerText.Add(_headText);
					_buttonColumnStyle.MappingName = pDataSet.Tables[pDataTableName].Columns[i].ColumnName;
					_buttonColumnStyle.CellButtonClicked += new DataGridCellButtonClickEventHandler(buttonColStyle_CellButtonClicked);
					_buttonColumnStyle.Width = _colWidth;
					
					//if current column is last in the grid and _autoResizeColumns is checked we resize column to fit grid
					if(i == _numCols-1 && _autoResizeColumns && (_totalWidth + _buttonColumnStyle.Width) != this.Width)
						_buttonColumnStyle.Width = this.Width - _totalWidth;
					
					_buttonColumnStyle.WidthChanged += new EventHandler(ColStyle_WidthChanged);

					_styleDataGrid.GridColumnStyles.Add(_buttonColumnStyle);
					// Each button column hooks the grid's mouse events. Calling SetColumns again
					// adds more handlers without removing the earlier ones.
					this.MouseDown += new MouseEventHandler(_buttonColumnStyle.HandleMouseDown); 
					this.MouseUp +=new MouseEventHandler(_buttonColumnStyle.HandleMouseUp);


					_totalWidth+=_buttonColumnStyle.Width; 

				}
				else if(_colType.Equals(TEXTBOX))
				{
					// Crea una colonna di tipo TEXTBOX
					_textBoxColumnStyle = new DataGridVALLAREXTextBoxColumn();
					_headerText.Add(_headText);
					_textBoxColumnStyle.MappingName = pDataSet.Tables[pDataTableName].Columns[i].ColumnName;
					// Text, number and decimal widths are the XML width times the rounded font
					// size. For example, a width of 10 with font size 8.25 gives 80 pixels.
					_textBoxColumnStyle.Width = _colWidth * System.Convert.ToInt32(pFontSize);
					_textBoxColumnStyle.KeyDown+=new DataGridVALLAREXTextBoxColumn.KeyHandler(textboxColStyle_KeyDown);
					_textBoxColumnStyle.KeyPress+=new DataGridVALLAREXTextBoxColumn.keyPressHandler(textboxColStyle_KeyPress);
					_textBoxColumnStyle.TextChanged+=new DataGridVALLAREXTextBoxColumn.TextHandler(textboxColStyle_TextChanged);
					_textBoxColumnStyle.NullText = string.Empty;
					_textBoxColumnStyle.DataGrid = this;
					_textBoxColumnStyle.ColIndex = i;
					//if current column is last in the grid and _autoResizeColumns is checked we resize column to fit grid
					if(i == _numCols-1 && _autoResizeColumns && (_totalWidth + _textBoxColumnStyle.Width) != this.Width)
						_textBoxColumnStyle.Width = this.Width - _totalWidth;
					_textBoxColumnStyle.WidthChanged += new EventHandler(ColStyle_WidthChanged);

					_styleDataGrid.GridColumnStyles.Add(_textBoxColumnStyle);			
					_totalWidth+=_textBoxColumnStyle.Width;
				}
				else if(_colType.Equals(NUMBER))
				{
					// Crea una colonna di tipo NUMBER
					_numBoxColumnStyle = new DataGridNumericColumn();
					_headerText.Add(_headText);
					_numBoxColumnStyle.MappingName = pDataSet.Tables[pDataTableName].Columns[i].ColumnName;
					_numBoxColumnStyle.Width = _colWidth * System.Convert.ToInt32(pFontSize);
					_numBoxColumnStyle.Alignment = HorizontalAlignment.Right;
					_numBoxColumnStyle.NullText = string.Empty;
					//if current column is last in the grid and _autoResizeColumns is checked we resize column to fit grid
					if(i == _numCols-1 && _autoResizeColumns && (_totalWidth + _numBoxColumnStyle.Width) != this.Width)
						_numBoxColumnStyle.Width = this.Width - _totalWidth;
					
					_numBoxColumnStyle.WidthChanged += new EventHandler(ColStyle_WidthChanged);
					
					_styleDataGrid.GridColumnStyles.Add(_numBoxColumnStyle);
					_totalWidth+=_numBoxColumnStyle.Width;					
				}
				else if(_colType.Equals(DECIMAL))
				{				
					// Crea una colonna di tipo DECIMAL
					_decBoxColumnStyle = new DataGridDecimalColumn();
					_headerText.Add(_headText);
					_decBoxColumnStyle.MappingName = pDataSet.Tables[pDataTableName].Columns[i].ColumnName;
					_decBoxColumnStyle.Width = _colWidth * System.Convert.ToInt32(pFontSize);
					_decBoxColumnStyle.Alignment = HorizontalAlignment.Right;
					//if current column is last in the grid and _autoResizeColumns is checked we resize column to fit grid
					if(i == _numCols-1 && _autoResizeColumns && (_totalWidth + _decBoxColumnStyle.Width) != this.Width)
						_decBoxColumnStyle.Width = this.Width -_totalWidth;
					
					_decBoxColumnStyle.WidthChanged += new EventHandler(ColStyle_WidthChanged);
					
					_styleDataGrid.GridColumnStyles.Add(_decBoxColumnStyle);
					_totalWidth+=_decBoxColumnStyle.Width;					
				}
				else
				{
					// The check box code, or any other, still gets a column, so that the styles
					// and header texts stay one per data column.
					DataGridTextBoxColumn _otherColumnStyle = _colType.Equals(CHECKBOX) ? new DataGridCheckBoxColumn() : new DataGridTextBoxColumn();
					_headerText.Add(_headText);
					_otherColumnStyle.MappingName = pDataSet.Tables[pDataTableName].Columns[i].ColumnName;
					_otherColumnStyle.Width = _colWidth;
					_otherColumnStyle.NullText = string.Empty;
					//if current column is last in the grid and _autoResizeColumns is checked we resize column to fit grid
					if(i == _numCols-1 && _autoResizeColumns && (_totalWidth + _otherColumnStyle.Width) != this.Width)
						_otherColumnStyle.Width = this.Width - _totalWidth;

					_otherColumnStyle.WidthChanged += new EventHandler(ColStyle_WidthChanged);

					_styleDataGrid.GridColumnStyles.Add(_otherColumnStyle);
					_totalWidth+=_otherColumnStyle.Width;
				}
			}
			// These settings are copied from the grid at this moment, so later changes to the
			// grid's properties do not reach this table style.
			_styleDataGrid.AlternatingBackColor = this.AlternatingBackColor;
			_styleDataGrid.RowHeadersVisible = RowHeadersVisible;
			_styleDataGrid.AllowSorting = AllowSorting;
			_styleDataGrid.RowHeadersVisible = RowHeadersVisible;
			VertScrollBar.Width = 20;
			HorizScrollBar.Height = 20;
			// Only one table style is kept. Other members always read TableStyles[0].
			TableStyles.Clear();
			this.TableStyles.Add(_styleDataGrid);
		}

		/// <summary>
		/// Width changes are forwarded to ColumnWidthChanged subscribers only when automatic
		/// resizing is off, so the grid's own refitting never raises the event.
		/// </summary>
		private void ColStyle_WidthChanged(object sender, EventArgs e)
		{
			if (this._autoResizeColumns)
				return;
			OnColumnWidthChanged();
		}

		#region DataGridTextBoxColumnEvents
    
    // Gestisce il textchanged
    private void textboxColStyle_TextChanged(object sender, EventArgs e)
    {
      if(sender != this._inputObject)
        _inputObject = (Control) sender;
    }

		private void textboxColStyle_KeyPress(KeyPressEventArgs e)
		{
		  OnKeyPress(e);
		}
		
    private void textboxColStyle_KeyDown(KeyEventArgs e)
    {
      OnKeyDown(e);
    }
		#endregion

		#region DataGridButtonColumnEvents

		// Evento che viene scatenato quando viene premuto un bottone all'interno della grid
		private void buttonColStyle_CellButtonClicked(object sender, DataGridCellButtonClickEventArgs e)
		{
			// Stores the pressed cell for ColPressed and RowPressed to hand out once.
			_rowPressed = ((DataGridButtonColumn)sender)._pressedRow;
			_colPressed = ((DataGridButtonColumn)sender)._columnNum;
		}
		#endregion

        public void ResizeWithScrollbar()
		{			
			ResizeWithScrollbar(false);
		}


        public void ResizeWithScrollbar(bool pResizeEvent)
		{			
			// Se la scrollbar e' visibile oppure viene richiesto di aggiornare la grid viene fatto il resize
			if (this.VertScrollBar.Visible || pResizeEvent)
			{
				// Take the current width of the scroll bar.
				DataGridTableStyle tStyle = this.TableStyles[0];
				DataGridColumnStyle dgCs = null;
				int _actualWidth = 0;
				int _subtractedWidth = 0;
				// Calcolo la percentuale che puo' essere sottratta ad ogni colonna
				_subtractedWidth = this.VertScrollBar.Width / _numCols + 1;

				// Se la grid ha il bordo allora viene aumentata la dimensione dell'ultima colonna per 
				// evitare che il bordo copra il testo
				if(this.BorderStyle != BorderStyle.None)
					_actualWidth = 5;

				for(int i=0; i< _numCols; i++)
				{
					// Set each column width to maximum width
					dgCs = tStyle.GridColumnStyles[i];
					if(i == _numCols-1)
					{
						dgCs.Width = this.Width - VertScrollBar.Width-_actualWidth;
					}
					else
					{
						dgCs.Width -= _subtractedWidth;
						_actualWidth += dgCs.Width;							
					}
				}
			}
		}

        /// <summary>
        /// Only the first column wider than the row header is narrowed, by the row header's width;
        /// if no column is wider, nothing changes.
        /// </summary>
        public void ResizeWithRowHeader()
		{			
			DataGridTableStyle tStyle = this.TableStyles[0];
			DataGridColumnStyle dgCs = null;

			// Se il rowheader e' visibile viene ridotta la dimensione della prima
			// colonna di un valore pari a quella del rowheader
			for(int i = 0 ; i< _numCols ; i++)
			{
				dgCs = tStyle.GridColumnStyles[i];
				// Se la colonna e' piu' grande del rowheader
                if (dgCs.Width > RowHeaderWidth)
                {
                    // La colonna viene ridotta della dimensione del rowheader
                    dgCs.Width -= RowHeaderWidth;
                    // Esce dal ciclo
                    break;
                }
			}
		}

        /// <summary>
        /// Ritorna true se la colonna e' di tipo bottone
        /// </summary>
        public bool IsButtonCol(int pColIndex)
		{
			// A negative index returns false; an index past the last column style throws.
			if(pColIndex >= 0)
			{
				DataGridTableStyle tStyle = this.TableStyles[0];
				DataGridColumnStyle dgCs = null;

				dgCs = tStyle.GridColumnStyles[pColIndex];
				if(dgCs is DataGridButtonColumn)
					return true;
				else
					return false;
			}
			return false;
		}

        /// <summary>
        /// Ritorna true se la colonna e' di tipo numerica
        /// </summary>
        public bool IsNumCol(int pColIndex)
		{
			if(pColIndex >= 0)
			{
				DataGridTableStyle tStyle = this.TableStyles[0];
				DataGridColumnStyle dgCs = null;

				dgCs = tStyle.GridColumnStyles[pColIndex];
				if(dgCs is DataGridNumericColumn)
					return true;
				else
					return false;
			}
			return false;
		}

		/// <summary>
		/// Refitting happens only for read-only grids with AutoResizeColumns on. The gap between
		/// the grid width and the column total is split evenly: for example, a 500-pixel grid with
		/// 440 pixels of columns over 4 columns adds 15 pixels to each. When the grid shrinks, one
		/// extra pixel per column is removed to absorb rounding.
		/// </summary>
		public void datagridResize(object sender, EventArgs e)
		{
			// Evento che riadatta le dimensioni delle colonne quando la dimensione della grid viene modificata
			if(this.ReadOnly && _autoResizeColumns)
			{
				// Viene presa la dimensione attuale della grid
				DataGridTableStyle tStyle = this.TableStyles[0];
				DataGridColumnStyle dgCs = null;
				
				
				// Variabile che calcola la larghezza di tutte le colonne
				int _actualWidth = 0;
				// Variabile che calcola la percentuale per la ridimensione delle colonne
				int _subtractedWidth = 0;
				int i;

				// Viene calcolata la larghezza attuale
				for(i=0; i< _numCols; i++)
				{
					dgCs = tStyle.GridColumnStyles[i];
					_actualWidth += dgCs.Width;
				}

				// Se la grid ha il bordo allora viene aumentata la dimensione dell'ultima colonna per 
				// evitare che il bordo copra il testo
				if(this.BorderStyle != BorderStyle.None)
					_actualWidth += 3;

				// Calcolo la percentuale che deve essere aggiunta o tolta ad ogni colonna
				_subtractedWidth = Math.Abs(this.Width - _actualWidth) / _numCols;
				
				// Se la larghezza totale della grid e' piu' piccola di questa
				if(_actualWidth < this.Width )
				{
					for(i=0; i< _numCols; i++)
					{
						dgCs = tStyle.GridColumnStyles[i];
						// La larghezza e' incrementata di una percentuale
						dgCs.Width += _subtractedWidth; 
					}
				}
				else // Altrimenti viene ridotta
					if(_actualWidth > this.Width )
				{
					for(i=0; i< _numCols; i++)
					{
						dgCs = tStyle.GridColumnStyles[i];
						// La larghezza e' diminuita di una percentuale
						dgCs.Width -= (_subtractedWidth+1); 
					}
				} 

				DataTable _dt = (DataTable)DataSource;
				try
				{
					Rectangle _cellBounds = GetCurrentCellBounds();
					// Estimates the height of all rows plus the header, one pixel of gridline
					// each, to decide whether the vertical scrollbar is showing. If the data
					// source is not a table or there is no current cell, the catch still applies
					// the row-header adjustment.
					int _totHeight = (( _dt.Rows.Count + 1) * (_cellBounds.Height + 1));
						// Controlla se la scroll bar è visibile
					if (this.Height < _totHeight + 1)							
					{
						this.ResizeWithScrollbar(true);				
					}
					// Se la rowheader è visibile
					if (this.RowHeadersVisible)
					{
						ResizeWithRowHeader();
					}
				}
				catch
				{
					// Se la rowheader è visibile
					if(this.RowHeadersVisible)
					{
						ResizeWithRowHeader();
					}
				}
				
			}
		}

		protected override void OnDataSourceChanged(EventArgs e)
		{
			base.OnDataSourceChanged (e);
			if(_autoResizeColumns)
			{
				try
				{
					// Any exception from refitting is swallowed, so binding never fails because of
					// column sizing.
					this.datagridResize(this, null);
				}
				catch{}
			}
			DataTable _dt = (DataTable)DataSource;
		}

		protected override void Dispose(bool disposing)
		{
			// Unbinding comes before disposing the pens and brush so no repaint can use them after
			// they are disposed.
			this.DataSource = null;
			this._border.Dispose();
            
            this._headerBack.Dispose();
            this._headerLine1.Dispose();
            this._headerLine2.Dispose();
            this._headerLine3.Dispose();

			base.Dispose(disposing);
		}

		protected override void OnPaint(PaintEventArgs pe)
		{
			base.OnPaint (pe);
			// New brushes and a pen are created on every paint. The focused style uses the
			// selection colors; the unfocused style uses the parent's back color, so the grid must
			// have a parent.
			if(this.Focused)
			{
				_foreBrush = new SolidBrush(SelectionForeColor);
				_backBrush = new SolidBrush(SelectionBackColor);
				_background = new Pen(Color.FromArgb(241, 202, 127));
			}
			else
			{
				_foreBrush = new SolidBrush(this.ForeColor);
				_backBrush = Brushes.White;
				_background = new Pen(this.Parent.BackColor);
			}

			try
			{			
				string _cellValue = string.Empty ;
				Rectangle _rect;
				StringFormat _sF = new StringFormat();
				_sF.Alignment = StringAlignment.Near;
				HorizontalAlignment _colAlignment;
				VALLAREXBitmap _vallarexBitmap = null;
				Bitmap _buttonImage = null;
				int _imgMovement=0;
				Rectangle _rectH;
				int _tweak = 0;

                // The border is drawn before and after the cells so that the header painting
                // cannot cover it.
                if (this.BorderStyle == BorderStyle.FixedSingle)
                {
						
					pe.Graphics.DrawLine(_background,new Point(0, 0),new Point(this.Width, 0));
					pe.Graphics.DrawLine(_background,new Point(0, 0),new Point(0, this.Height));
					pe.Graphics.DrawLine(_background,new Point(0, this.Height - 1),new Point(this.Width, this.Height - 1));
					pe.Graphics.DrawLine(_background,new Point(this.Width - 1, 0),new Point(this.Width - 1, this.Height - 1));
                    pe.Graphics.DrawLine(_border, new Point(1, 1), new Point(this.Width - 2, 1));
                    pe.Graphics.DrawLine(_border, new Point(1, 1), new Point(1, this.Height - 2));
                    pe.Graphics.DrawLine(_border, new Point(1, this.Height - 2), new Point(this.Width - 2, this.Height - 2));
                    pe.Graphics.DrawLine(_border, new Point(this.Width - 2, 1), new Point(this.Width - 2, this.Height - 2));
                }
				
				// colonne
				for(int i=0;i<((DataTable)DataSource).Columns.Count;i++)					
				{
					//' determina il rettangolo di una cella per una data riga e colonna
					_rect = GetCellBounds(CurrentCell.RowNumber,i);

					if(ReadOnly)
					{
						//' questo è il solo metodo che ho trovato per colorare tutta la cella
						pe.Graphics.FillRectangle(_backBrush,_rect);
					}

					// Headers are drawn from y = 3 using the current row cell's width and height,
					// and three shaded lines are drawn under each. The last column's lines are cut
					// back by one pixel so they stay inside the border.
					_rectH = new Rectangle(_rect.X,3,_rect.Width,_rect.Height);
					pe.Graphics.FillRectangle(_headerBack,_rectH);
					if(i == ((DataTable)DataSource).Columns.Count - 1)
					{
						_tweak = 1;
					}
					pe.Graphics.DrawLine(_headerLine1,_rectH.X,_rect.Height+1,_rect.Right-_tweak,_rect.Height+1);
					pe.Graphics.DrawLine(_headerLine2,_rectH.X,_rect.Height+2,_rect.Right-_tweak,_rect.Height+2);
					pe.Graphics.DrawLine(_headerLine3,_rectH.X,_rect.Height+3,_rect.Right-_tweak,_rect.Height+3);

					if (IsButtonCol(i))
					{
						try
						{
							// Prendo l'immagine del bottone
							_vallarexBitmap = ((DataGridButtonColumn)TableStyles[0].GridColumnStyles[i]).GetButton();
							_buttonImage = _vallarexBitmap.Bitmap;
							try
							{
								// quando l'immagine non e' piu' valida, gestisco l'eccezione
								_imgMovement = _rect.Width / 2 - _buttonImage.Width / 2;
							}
							catch
							{
								if (_vallarexBitmap.Bitmap.Tag.ToString().EndsWith("bmp"))
								{
									_buttonImage = new Bitmap(_vallarexBitmap.Bitmap.Tag.ToString());
								}
								else if (_vallarexBitmap.Bitmap.Tag.ToString().EndsWith("ico"))
								{
									IntPtr objIconHandler = LoadImage(0, _vallarexBitmap.Bitmap.Tag.ToString(), 1, 0, 0, 0x0010 );
									_buttonImage = Bitmap.FromHicon(objIconHandler); 
									DestroyIcon(objIconHandler);
								}
								_imgMovement = _rect.Width / 2 - _buttonImage.Width / 2;
							}
							// il bottone viene posto !!
							pe.Graphics.DrawImage(_buttonImage,new Point(_rect.X + _imgMovement, _rect.Y));
						}
						catch{}
					}
					else if (this.ReadOnly)
					{
						// viene estratto il valore dalla grid
					
						_cellValue = ((DataTable)DataSource).Rows[CurrentCell.RowNumber][i].ToString();

						//' allineamento delle colonne.
						_rect.Y += 2;;
						_colAlignment = TableStyles[0].GridColumnStyles[i].Alignment;
					    if(_colAlignment == HorizontalAlignment.Left)
							_sF.Alignment = StringAlignment.Near;
						else if(_colAlignment == HorizontalAlignment.Center)
							_sF.Alignment = StringAlignment.Center;
						else if(_colAlignment == HorizontalAlignment.Right)
							_sF.Alignment = StringAlignment.Far;

						_sF.FormatFlags = StringFormatFlags.NoWrap;
						pe.Graphics.DrawString( _cellValue, Font, _foreBrush, _rect, _sF);
                }

					_sF.Alignment = StringAlignment.Center;
					pe.Graphics.DrawString(_headerText[i].ToString(),Font,Brushes.Black,_rectH,_sF);
				}
                if (this.BorderStyle == BorderStyle.FixedSingle)
                {
						
					pe.Graphics.DrawLine(_background,new Point(0, 0),new Point(this.Width, 0));
					pe.Graphics.DrawLine(_background,new Point(0, 0),new Point(0, this.Height));
					pe.Graphics.DrawLine(_background,new Point(0, this.Height - 1),new Point(this.Width, this.Height - 1));
					pe.Graphics.DrawLine(_background,new Point(this.Width - 1, 0),new Point(this.Width - 1, this.Height - 1));
                    pe.Graphics.DrawLine(_border, new Point(1, 1), new Point(this.Width - 2, 1));
                    pe.Graphics.DrawLine(_border, new Point(1, 1), new Point(1, this.Height - 2));
                    pe.Graphics.DrawLine(_border, new Point(1, this.Height - 2), new Point(this.Width - 2, this.Height - 2));
                    pe.Graphics.DrawLine(_border, new Point(this.Width - 2, 1), new Point(this.Width - 2, this.Height - 2));
                }
				// Only an image reloaded for the last button column drawn is disposed at the end of
				// the paint; the column's own bitmap is kept.
				if(_buttonImage != null && _vallarexBitmap != null && _buttonImage != _vallarexBitmap.Bitmap)
					_buttonImage.Dispose();
				
				_vallarexBitmap =null;
			}
			catch{}

		}
		
		protected override void OnLostFocus(EventArgs e)
		{
            base.OnLostFocus(e);
            this.Invalidate();
		}

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            this.Invalidate();
        }
		/// <summary>
		/// Intercepts key-down (0x100), system key-down (0x104) and key-up (0x101) messages, so a
		/// Tab press raises OnKeyDown on both down and up. Tab and Shift+Tab return true so the
		/// grid does not move focus itself; the Control variants fall through to the base handling
		/// after raising OnKeyDown.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (msg.Msg==(0x100) || (msg.Msg==(0x104)) || (msg.Msg==(0x101)))
			{
				switch(keyData) 
				{
					case Keys.Tab:
					{
						KeyEventArgs e = new KeyEventArgs(Keys.Tab);
						this.OnKeyDown(e);
						e.Handled = true;
						return true;
					}
					case Keys.Home:
					{
						// Home and End move the current row, then still pass the key on to the
						// base handling.
						CurrentRowIndex = 0;
						break;
					}
					case Keys.End:
					{
						DataTable _dt = (DataTable)DataSource;
						CurrentRowIndex = (_dt.Rows.Count - 1);
						break;
					}
					case Keys.Tab|Keys.Control:
					{
						KeyEventArgs e = new KeyEventArgs(Keys.Tab|Keys.Control);
						this.OnKeyDown(e);
						break;
					}
					case Keys.Tab|Keys.Shift:
					{
						KeyEventArgs e = new KeyEventArgs(Keys.Tab|Keys.Shift);
						this.OnKeyDown(e);
						e.Handled = true;
						return true;
					}
					case Keys.Tab|Keys.Shift|Keys.Control:
					{
						KeyEventArgs e = new KeyEventArgs(Keys.Tab|Keys.Shift|Keys.Control);
						this.OnKeyDown(e);
						break;
					}
				}
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}
		public void RefreshScrollbar()
		{
			if(this.VertScrollBar.Visible == true)
			{
				this.VertScrollBar.Visible = false;
				this.VertScrollBar.Visible = true;
			}
			if(this.HorizScrollBar.Visible == true)
			{
				this.HorizScrollBar.Visible = false;
				this.HorizScrollBar.Visible = true;
			}
		}
		public string GetCellValue(int pRow, int pCol)
		{
			string _retVal = string.Empty;
			try
			{
				DataTable _dt = (DataTable)DataSource;
				_retVal = _dt.Rows[pRow][pCol].ToString();
			}
			catch{}
			return _retVal;
		}
		public void SetCellValue(int pRow, int pCol, string pValue)
		{
			try
			{
				DataTable _dt = (DataTable)DataSource;
				_dt.Rows[pRow][pCol] = pValue;
			}
			catch{}
		}
		public void AddRow(string[] pRowValues)
		{
			DataTable _dt = (DataTable)DataSource;
			for(int i=0; i < pRowValues.Length; i++)
			{
				// Values are trimmed in place, so the caller's array is changed too.
				pRowValues[i] = pRowValues[i].Trim();
			}
			_dt.Rows.Add(pRowValues);
			try
			{
				// Se nella grid ci sono dei dati imposta la riga corrente alla fine della grid
				CurrentRowIndex = (_dt.Rows.Count - 1);
			}
			catch{}
		}
		public void RemoveRow(int pRow)
		{
			try
			{
				DataTable _dt = (DataTable)DataSource;
				_dt.Rows.RemoveAt(pRow);
			}
			catch{}
		}
		public void UpdateRow(int pRow, string[] pRowValues)
		{
			try
			{
				DataTable _dt = (DataTable)DataSource;
				for(int i= 0; i < pRowValues.Length ; i++)
				{
					if(i >= _dt.Columns.Count)
						break;
					_dt.Rows[pRow][i] = pRowValues[i];                         
				}
				// Moves the selection to the updated row. Extra values past the column count are
				// ignored.
				this.UnSelect(this.CurrentRowIndex);
				this.CurrentRowIndex = pRow;
			}
			catch{}
		}
		public void Reset()
		{
			try
			{
				DataTable _dt = (DataTable)DataSource;
				// Elimina tutte le righe
				_dt.Clear();
				// Elimina tute le colonne
				DataGridTableStyle _tStyle = this.TableStyles[0];
				_tStyle.GridColumnStyles.Clear();
			}
			catch{}
		}
		public void ExportToCsv(string pFileName)
		{
			StreamWriter _sw = null;
			// A companion file in the same folder is always recreated. It lists NUMERO for
			// right-aligned columns and TESTO for the others, one entry per column, separated by
			// semicolons.
			StreamWriter _sw1 = File.CreateText(Path.Combine(Path.GetDirectoryName(pFileName), "format_excel.txt"));
			try
			{				
				// Se il file di path FileName esiste, esso viene cancellato.
				if (File.Exists(pFileName))
				{
					File.Delete(pFileName);
				}
				// Viene creato un file di path FileName
				_sw = File.AppendText(pFileName);
				DataTable _dT = (DataTable) DataSource;
				string _field;
				// Every field, including the last, ends with a semicolon. The header row comes
				// from _headerText, while data rows cover every table column.
				for (int j=0; j < _headerText.Count; j++)
				{
					_sw.Write(_headerText[j] + ";");
				}
				_sw.WriteLine("");	
				for (int i = 0; i < _dT.Rows.Count; i++)
				{
					for (int j=0; j < _dT.Columns.Count; j++)
					{
						// Each cell is written as its text form, so a DBNull cell gives an empty
						// field.
						_field = _dT.Rows[i][j].ToString().Trim();
						_sw.Write(_field + ";");
					}
					_sw.WriteLine("");
				}
				for (int j=0; j < _dT.Columns.Count; j++)
				{
					if(TableStyles[0].GridColumnStyles[j].Alignment == HorizontalAlignment.Right)
						_sw1.Write("NUMERO;");
					else
						_sw1.Write("TESTO;");
				}
			}
			catch
			{
			}
			finally
			{
				if(_sw != null)
				{
					_sw.Flush();
					_sw.Close();
				}
				_sw1.Flush();
				_sw1.Close();
			}
		}
		/// <summary>
		/// Raises ColumnWidthChanged. The add and remove accessors are synchronized, but this read
		/// of the delegate is not.
		/// </summary>
		public virtual void OnColumnWidthChanged()
		{
			if(s != null)
				s();
		}
	}
}
