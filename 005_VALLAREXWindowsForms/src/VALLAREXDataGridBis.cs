/*
 * Extends the WinForms DataGridView with a style layer: a two-dimensional array of CellInfo
 * records, with one slot per row and column of the DataTable set as DataSource. SetColumnsBis
 * builds the columns from a column-description table. After each data binding, colors, images and
 * borders are read from an XML file and written both to the grid's cell styles and to that array.
 * The paint handlers read the array to keep custom colors on a selected row and to drop chosen
 * borders. Data edits set _bSkipDataBindingComplete around DataTable changes so the XML is not
 * reapplied, and AddRow and RemoveRow resize or shift the array to match the table.
 */
using Microsoft.Win32;
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using VALLAREX.Windows.Common;

namespace VALLAREX.Windows.Forms
{
    /// <summary>
    /// Nearly every method casts DataSource straight to DataTable, so a DataSource of any other
    /// type makes those calls throw InvalidCastException. All event handlers are attached in the
    /// constructor.
    /// </summary>
    public class VALLAREXDataGridBis : DataGridView, IWKIControl
    {
        /// <summary>
        /// Signature of the ExportCSVClick handlers; OnExportCSVClick passes this grid both as
        /// sender and as the control wrapped in the ControlEventArgs.
        /// </summary>
        public delegate void ControlEventHandler(object sender, ControlEventArgs e);
        #region "Dichiarazione Controlli"
		private Container components = null;
		/// <summary>
		/// Rectangle framed in blue by CellMouseEnter around the hovered image cell and drawn over
		/// in white by CellMouseLeave. It keeps the rectangle of the last entered cell, so the
		/// leave handler paints over the same spot the enter handler drew.
		/// </summary>
		protected Rectangle _Rect;
		/// <summary>
		/// Small popup button with the Excel bitmap. It starts hidden, its click raises
		/// ExportCSVClick, and Timer_Tick hides it once the pointer is no longer over it.
		/// </summary>
		protected System.Windows.Forms.Button _buttonExcel;
		/// <summary>
		/// Timer polled every half second by Timer_Tick to decide whether _buttonExcel stays
		/// visible.
		/// </summary>
		protected System.Windows.Forms.Timer _timer;
		/// <summary>
		/// While true, the DataBindingComplete handler does nothing. The data-edit methods set it
		/// just before changing the DataTable and clear it after, so a bound change does not reload
		/// the XML file and rebuild _cellInfo, which would replace the colors set in code with a
		/// fresh, empty array.
		/// </summary>
		private bool _bSkipDataBindingComplete = false;
        #endregion

        #region Campi propri di questa classe 
        private bool _bGestioneSpace = false;
        /// <summary>
        /// Folder placed before the file names read from the XML image entries; DataBindingComplete
        /// joins the two with a backslash.
        /// </summary>
        private string _pathImg;
        #endregion

        private void InitializeComponent()
        {
            components = new Container();
        }

        #region Proprietà di questa classe
        public bool GestioneSpace
        {
            get{return _bGestioneSpace;}
            set{_bGestioneSpace=value;}
        }
        public string PathImg
        {
            get{return _pathImg;}
            set{_pathImg = value;}
        }
        /// <summary>
        /// Header captions in the order SetColumnsBis added the columns; ExportToCsv writes them as
        /// the CSV's first line. The live list is returned, so changes made by a caller show up in
        /// the next export.
        /// </summary>
        public ArrayList HeaderTextList
        {
            get { return  _headerText; }
        }        
        #endregion

        #region Proprietà di VALLAREXDataGridView
        protected ArrayList _headerText = new ArrayList();		
		/// <summary>
		/// Two-digit column type codes read from field 0 of each column-description row.
		/// SetColumnsBis stores the code in the column's Tag, where IsNumColBis and the mouse
		/// handlers read it back.
		/// </summary>
		protected const string TEXTBOX = "01";
		protected const string COMBOBOX = "02";
		protected const string BUTTON = "03";
		protected const string DATETIME = "04";
		protected const string NUMBER = "05";
		protected const string DECIMAL = "06";
		protected const string IMAGE = "07";
		/// <summary>
		/// Image column whose filled cells get a hand cursor and a blue frame on hover, handled by
		/// CellMouseEnter and CellMouseLeave.
		/// </summary>
		protected const string IMAGEWITHCURSORHAND = "08";		
		/// <summary>
		/// Reset to false for each key that reaches ProcessCmdKey's switch and set true for Home,
		/// End, PageUp and PageDown; read through PremutoTastoFineHome.
		/// </summary>
		protected bool _bTastoFineHome = false;
		
		protected string n = "";
		/// <summary>
		/// Column count of the data table passed to SetColumnsBis, which uses it as the number of
		/// column-description rows to read.
		/// </summary>
		protected int _numCols;
		/// <summary>
		/// Read through ColPressed, whose getter returns the value and resets the field to -1, so
		/// each stored value is seen only once.
		/// </summary>
		protected int _colPressed = -1;
		/// <summary>
		/// Index of the last row whose selection state changed, also set by Home and End; -1 means
		/// none. OnGotFocus reselects it, because OnLostFocus clears the selection.
		/// </summary>
		protected int _rowPressed = -1;
		/// <summary>
		/// Per-cell style state, indexed [row, column] by DataTable position and sized to the table
		/// by InitializeCellInfo. Slots stay null until a setter needs one and creates a CellInfo
		/// there; the paint handlers check a slot for null before reading it.
		/// </summary>
		protected CellInfo[,] _cellInfo;
		protected int _columnHeaderHeight = 20;
		protected bool _autoResizeColumns = true;
		protected string _imgPath = String.Empty;	
		#endregion
        #region Proprietà di VALLAREXDataGridView
        /// <summary>
        /// Raised through OnExportCSVClick when _buttonExcel is clicked.
        /// </summary>
        public event VALLAREXDataGridBis.ControlEventHandler ExportCSVClick;
        #endregion

        #region Costruttori

        #endregion
        /// <summary>
        /// Wires every grid event to its handler and builds the hidden export button and its timer.
        /// Nothing here reads DataSource; the style array is first built in OnDataSourceChanged.
        /// </summary>
        public VALLAREXDataGridBis()
        {
            this.InitializeComponent();

            // Without the blank new-row line, the grid shows only rows bound to the DataTable, so
            // grid row indexes line up with the rows of _cellInfo.
            this.AllowUserToAddRows = false;

            this.CellClick += new DataGridViewCellEventHandler(this.VALLAREXDataGridBis_CellClick);                        
            this.SelectionChanged += new System.EventHandler(this.VALLAREXDataGridBis_SelectionChanged);            
            this.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(this.VALLAREXDataGridBis_ColumnHeaderMouseClick);            
            this.ColumnWidthChanged += new DataGridViewColumnEventHandler(this.VALLAREXDataGridBis_ColumnWidthChanged);
            // RowPrePaint and RowPostPaint together replace the standard selection look: the first
            // removes the selection background and copies custom colors into the selection style,
            // and the second draws a frame.
            this.RowPrePaint += new DataGridViewRowPrePaintEventHandler(this.VALLAREXDataGridBis_RowPrePaint);
            this.RowPostPaint += new DataGridViewRowPostPaintEventHandler(this.VALLAREXDataGridBis_RowPostPaint);
            this.CellStateChanged += new DataGridViewCellStateChangedEventHandler(this.VALLAREXDataGridBis_CellStateChanged);
            this.RowStateChanged += new DataGridViewRowStateChangedEventHandler(this.VALLAREXDataGridBis_RowStateChanged);
            this.KeyDown += new KeyEventHandler(this.VALLAREXDataGridBis_KeyDown);
            this.KeyUp += new KeyEventHandler(this.VALLAREXDataGridBis_KeyUp);
            this.DataBindingComplete += new DataGridViewBindingCompleteEventHandler(this.VALLAREXDataGridBis_DataBindingComplete);
            this.UserDeletingRow += new DataGridViewRowCancelEventHandler(this.VALLAREXDataGridBis_UserDeletingRow);
            this.CellMouseLeave += new DataGridViewCellEventHandler(this.VALLAREXDataGridBis_CellMouseLeave);
            this.CellMouseEnter += new DataGridViewCellEventHandler(this.VALLAREXDataGridBis_CellMouseEnter);
            // Turned off so header cells use the grid's own header styles rather than the system
            // visual style.
            this.EnableHeadersVisualStyles = false;
            this.CellPainting += new DataGridViewCellPaintingEventHandler(this.VALLAREXDataGridBis_CellPainting);

            // The timer is created but not started here; Timer_Tick restarts it only while the
            // pointer is over the button.
            this._timer = new Timer();
            this._timer.Interval = 500;
            this._timer.Tick += new EventHandler(this.Timer_Tick);
            this._buttonExcel = new Button();
            this._buttonExcel.Visible = false;
            this._buttonExcel.Width = 21;
            this._buttonExcel.Height = 21;

            this._buttonExcel.Image = ResourceManager.LoadBitmap(this.GetType(), "VALLAREX.Windows.Resources.Excel.bmp");
            
            this._buttonExcel.Click += new EventHandler(this.ButtonExcel_Click);
            this._buttonExcel.FlatStyle = FlatStyle.Popup;
        }

		/// <summary>
		/// Stops the timer, then restarts it only if the pointer is still inside the button. The
		/// button's client rectangle is converted to screen coordinates because
		/// Control.MousePosition is in screen coordinates. Otherwise the button is hidden. Any
		/// exception is swallowed and leaves the timer stopped.
		/// </summary>
		private void Timer_Tick(object sender,EventArgs e)
		{
			try
			{
				this._timer.Stop();
				Rectangle rect = this._buttonExcel.RectangleToScreen(this._buttonExcel.ClientRectangle);
				if(rect.Contains(new Point(Control.MousePosition.X,Control.MousePosition.Y)))
					this._timer.Start();
				else
					this._buttonExcel.Visible = false;
			}
			catch
			{}
		}
		/// <summary>
		/// Raises the export event, then gives focus back to the grid so its keyboard handling and
		/// the row reselection in OnGotFocus apply again.
		/// </summary>
		private void ButtonExcel_Click(object sender,System.EventArgs e)
		{
			this.OnExportCSVClick();

			this.Select();
			this.Focus();
		}

        /// <summary>
        /// Runs before normal key handling. The Tab cases are written as LButton|Back because those
        /// two flags together equal the Tab key code (1 | 8 = 9), so the first case is
        /// Ctrl+Shift+Tab. Each case is forwarded to OnKeyDown. Plain Tab and Shift+Tab then return
        /// true, so base processing does not move between cells; the Ctrl cases still fall through
        /// to base processing.
        /// </summary>
        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
        {
            _bTastoFineHome = false;
            // Se Code #256 (KEY_DOWN), #260 (SYS_KEY_DOWN), #257 (KEY_UP)
            if (msg.Msg == 0x100 || msg.Msg == 0x104 || msg.Msg == 0x101)
            {
                switch (keyData)
                {
                    case Keys.LButton | Keys.Back | Keys.Shift | Keys.Control:
                        KeyEventArgs ctrlShiftTabArgs = new KeyEventArgs(Keys.LButton | Keys.Back | Keys.Shift | Keys.Control);
                        this.OnKeyDown(ctrlShiftTabArgs);
                        break;

                    case Keys.LButton | Keys.Back | Keys.Control:
                        KeyEventArgs ctrlTabArgs = new KeyEventArgs(Keys.LButton | Keys.Back | Keys.Control);
                        this.OnKeyDown(ctrlTabArgs);
                        break;
                    case Keys.Tab: //Tab da gestire anche come forward tab
                        KeyEventArgs tabArgs = new KeyEventArgs(Keys.Tab);
                        this.OnKeyDown(tabArgs);
                        tabArgs.Handled = true;
                        return true;
                    case Keys.LButton | Keys.Back | Keys.Shift: //Shift+Tab from last input control of the page
                        KeyEventArgs shiftTabArgs = new KeyEventArgs(Keys.LButton | Keys.Back | Keys.Shift);
                        this.OnKeyDown(shiftTabArgs);
                        shiftTabArgs.Handled = true;
                        return true;
                    // Selects the first row and makes its first cell current. The RowCount check
                    // avoids indexing an empty grid, and base processing still runs after the
                    // break.
                    case Keys.Home:
                        if (this.RowCount == 0)
                            break;
                        this.Rows[0].Selected = true;
                        this.CurrentCell = this.Rows[0].Cells[0];
                        this._rowPressed = 0;
                        _bTastoFineHome = true;
                        break;
                    // Same as Home for the last row: with 5 rows, index 4 becomes selected and
                    // current, and _rowPressed becomes 4.
                    case Keys.End:
                        if (this.RowCount == 0)
                            break;
                        this.Rows[this.RowCount - 1].Selected = true;
                        this.CurrentCell = this.Rows[this.RowCount - 1].Cells[0];
                        this._rowPressed = this.RowCount - 1;
                        _bTastoFineHome = true;
                        break;
                    // Only the flag is raised here; the paging itself is left to base processing.
                    case Keys.PageUp:
                    case Keys.PageDown:
                        _bTastoFineHome = true;
                        break;
                } // End Switch
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
        #region "Metodi propri"_bSkipDataBindingComplete
        /// <summary>
        /// Rebuilds the style array after each binding and reapplies the styles in an XML file
        /// named after this control. Each RowsInfo element is walked in order: a colnum or rownum
        /// child picks a whole column or row, later backcolor or forecolor children apply to that
        /// pick, and cell children address single cells of the current row. ReadXml throws if the
        /// file is absent, and that exception is not caught here.
        /// </summary>
        private void VALLAREXDataGridBis_DataBindingComplete(object sender, System.Windows.Forms.DataGridViewBindingCompleteEventArgs e)
        {
            if (!_bSkipDataBindingComplete)
            {
                // With Name "grid1" and DIR_TEMP_CLI_GRAF set to C:\tmp, the path is
                // C:\tmp\grid1.xml. If the variable is unset, it adds nothing, so the path starts
                // with the backslash.
                string cFileConfigName = Environment.GetEnvironmentVariable("DIR_TEMP_CLI_GRAF") + "\\" + this.Name + ".xml";
                // Message templates filled with the property being set, the one-based index that
                // failed the range check, and the grid's row or column count.
                string msgErrorRiga = "Si cerca di modificare {0} del rigo {1}. Numero righi {2}.";
                string msgErrorColonna = "Si cerca di modificare {0} della colonna {1}. Numero colonne {2}.";
                string msgErrorcella = "Si cerca di modificare {0} della cella della riga {1} e colonna {2}. Numero righi {3}. Numero colonne {4}.";

                XmlDataDocument xmlDocument = new XmlDataDocument();
                // The DataSet infers its schema from the file, and the synchronized
                // XmlDataDocument is then searched by tag name.
                xmlDocument.DataSet.ReadXml(cFileConfigName);

                // A fresh, all-null array sized to the current DataTable replaces the old one, so
                // styles stored in the array before this binding are dropped.
                this.InitializeCellInfo();
                XmlNodeList nodeList = xmlDocument.GetElementsByTagName("RowsInfo");
                // Reset for every RowsInfo element; -1 fails the range checks, so a color entry
                // that comes before its colnum or rownum throws.
                int row = -1;
                int col = -1;
                Color oForeColor;
                Color oBackColor;
                string cImgPathFin;
                Image oImage = null;
                bool bControlloCella = false;
                bool bIsColonna = false;
                foreach (XmlNode node in nodeList)
                {
                    row = -1;
                    col = -1;
                    foreach (XmlNode valori in node.ChildNodes)
                    {
                        switch (valori.Name)
                        {
                            // Numbers in the file are one-based; subtracting one gives the grid
                            // index, so colnum 3 selects column index 2. The flag makes later
                            // color entries in this element apply to the column.
                            case "colnum":
                                bIsColonna = true;
                                col = System.Int32.Parse(valori.InnerText) - 1;
                                break;

                            // Switches later color entries to row mode; cell entries also use this
                            // row.
                            case "rownum":
                                bIsColonna = false;
                                row = System.Int32.Parse(valori.InnerText) - 1;
                                break;

                            case "backcolor":
                                // FromName takes a known color name such as Red. An unknown name
                                // gives a color whose components are all zero, without an error.
                                oBackColor = Color.FromName(valori.InnerText);
                                if (bIsColonna)
                                {
                                    if (!ControllaColonnaGriglia(col))
                                        throw new Exception(String.Format(msgErrorColonna, "il colore di sfondo", (col + 1).ToString(), this.Columns.Count.ToString()));
                                    // The column's default style colors the grid, and the loop
                                    // copies the color into every row's slot so RowPrePaint can
                                    // keep it when a row is selected.
                                    this.Columns[col].DefaultCellStyle.BackColor = oBackColor;
                                    for (int nCellaR = ((DataTable)this.DataSource).Rows.Count, k = 0; k < nCellaR; k++)
                                    {
                                        if (this._cellInfo[k, col] == null)
                                            this._cellInfo[k, col] = new CellInfo();
                                        this._cellInfo[k, col].BackColor = oBackColor;
                                    }
                                }
                                else
                                {
                                    if (!ControllaRigaGriglia(row))
                                        throw new Exception(String.Format(msgErrorRiga, "il colore di sfondo", (row + 1).ToString(), this.Rows.Count.ToString()));
                                    // Row mode does the same across every DataTable column of the
                                    // row, through the row's default style.
                                    this.Rows[row].DefaultCellStyle.BackColor = oBackColor;
                                    for (int nCellaC = ((DataTable)this.DataSource).Columns.Count, k = 0; k < nCellaC; k++)
                                    {
                                        if (this._cellInfo[row, k] == null)
                                            this._cellInfo[row, k] = new CellInfo();
                                        this._cellInfo[row, k].BackColor = oBackColor;
                                    }
                                }
                                break;

                            case "forecolor":
                                // Fore color follows the same column-or-row logic as the back
                                // color above.
                                oForeColor = Color.FromName(valori.InnerText);
                                if (bIsColonna)
                                {
                                    if (!ControllaColonnaGriglia(col))
                                        throw new Exception(String.Format(msgErrorColonna, "il colore del testo", (col + 1).ToString(), this.Columns.Count.ToString()));
                                    this.Columns[col].DefaultCellStyle.ForeColor = oForeColor;
                                    for (int nCellaR = ((DataTable)this.DataSource).Rows.Count, k = 0; k < nCellaR; k++)
                                    {
                                        if (this._cellInfo[k, col] == null)
                                            this._cellInfo[k, col] = new CellInfo();
                                        this._cellInfo[k, col].ForeColor = oForeColor;
                                    }
                                }
                                else
                                {
                                    if (!ControllaRigaGriglia(row))
                                        throw new Exception(String.Format(msgErrorRiga, "il colore del testo", (row + 1).ToString(), this.Rows.Count.ToString()));
                                    this.Rows[row].DefaultCellStyle.ForeColor = oForeColor;
                                    for (int nCellaC = ((DataTable)this.DataSource).Columns.Count, k = 0; k < nCellaC; k++)
                                    {
                                        if (this._cellInfo[row, k] == null)
                                            this._cellInfo[row, k] = new CellInfo();
                                        this._cellInfo[row, k].ForeColor = oForeColor;
                                    }
                                }

                                break;

                            // A cell element addresses one cell of the row picked by the last
                            // rownum. col is reset here, so a color that comes before cellnum
                            // fails the range check and throws.
                            case "cell":
                                col = -1;
                                //Ciclo dei sottonodi di "cell"
                                foreach (XmlNode childNode in valori.ChildNodes)
                                {
                                    switch (childNode.Name)
                                    {
                                        case "cellnum":
                                            col = System.Int32.Parse(childNode.InnerText) - 1;
                                            break;
                                        case "backcolor":
                                            // A value starting with # is parsed as a decimal
                                            // integer, not hex, and passed to FromArgb as a packed
                                            // ARGB value: #-65536 gives opaque red (0xFFFF0000),
                                            // while hex letters make Parse throw.
                                            if (childNode.InnerText.StartsWith("#"))
                                                oBackColor = Color.FromArgb(System.Int32.Parse(childNode.InnerText.Substring(1)));
                                            else
                                                oBackColor = Color.FromName(childNode.InnerText);
                                            if (!ControllaRigaGriglia(row) || !ControllaColonnaGriglia(col))
                                                throw new Exception(String.Format(msgErrorcella, "il colore di sfondo", (row + 1).ToString(), (col + 1).ToString(), this.Rows.Count.ToString(), this.Columns.Count.ToString()));
                                            this.Rows[row].Cells[col].Style.BackColor = oBackColor;
                                            if (this._cellInfo[row, col] == null)
                                                this._cellInfo[row, col] = new CellInfo();
                                            this._cellInfo[row, col].BackColor = oBackColor;
                                            break;

                                        case "forecolor":
                                            oForeColor = Color.FromName(childNode.InnerText);
                                            if (!ControllaRigaGriglia(row) || !ControllaColonnaGriglia(col))
                                                throw new Exception(String.Format(msgErrorcella, "il colore del testo", (row + 1).ToString(), (col + 1).ToString(), this.Rows.Count.ToString(), this.Columns.Count.ToString()));
                                            this.Rows[row].Cells[col].Style.ForeColor = oForeColor;
                                            if (this._cellInfo[row, col] == null)
                                                this._cellInfo[row, col] = new CellInfo();
                                            this._cellInfo[row, col].ForeColor = oForeColor;
                                            break;

                                        // The file name is joined to _pathImg with a backslash. A
                                        // missing file is skipped without error. An existing file
                                        // is loaded before the range check and placed by
                                        // SetCellImage, which throws if the column is not an image
                                        // column.
                                        case "image":
                                            cImgPathFin = this._pathImg;
                                            cImgPathFin += "\\" + childNode.InnerText;
                                            if (System.IO.File.Exists(cImgPathFin))
                                            {
                                                oImage = System.Drawing.Image.FromFile(cImgPathFin);
                                                if (!ControllaRigaGriglia(row) || !ControllaColonnaGriglia(col))
                                                    throw new Exception(String.Format(msgErrorcella, "l'immagine", (row + 1).ToString(), (col + 1).ToString(), this.Rows.Count.ToString(), this.Columns.Count.ToString()));
                                                this.SetCellImage(row, col, oImage);
                                            }

                                            break;
                                    } //End switch
                                } // End foreach
                                break;
                        }//End switch
                    }//End foreach interno
                }//End foreach esterno

                // Invalidate repaints with the new styles, and ClearSelection drops any selection
                // made during binding, so no row appears selected after a load.
                this.Invalidate();
                this.ClearSelection();
            } // End if

        }// End Event handler

        /// <summary>
        /// Accepts 0 through Rows.Count - 1; the -1 left by a missing rownum fails here.
        /// </summary>
        private bool ControllaRigaGriglia(int row)
        {
            bool bListaRighe = true;
            if (row < 0 || row >= this.Rows.Count)
            {
                bListaRighe = false;
            }
            return bListaRighe;
        }

        /// <summary>
        /// Column counterpart, bounded by Columns.Count: with 4 columns, colnum 5 gives index 4 and
        /// fails.
        /// </summary>
        private bool ControllaColonnaGriglia(int col)
        {
            bool bListaColonne = true;
            if (col < 0 || col >= this.Columns.Count)
            {
                bListaColonne = false;
            }
            return bListaColonne;
        }
        #endregion

        #region "Gestione eventi da VALLAREX"
        /// <summary>
        /// Cancels every delete the user starts, so rows leave the table only through RemoveRow,
        /// which also shifts _cellInfo.
        /// </summary>
        private void VALLAREXDataGridBis_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            e.Cancel = true;
        }
        private void VALLAREXDataGridBis_KeyDown(object sender, KeyEventArgs e)
        {
        } // End Method

        private void VALLAREXDataGridBis_KeyUp(object sender, KeyEventArgs e)
        {
        } // End Method

        private void VALLAREXDataGridBis_CellStateChanged(object sender, DataGridViewCellStateChangedEventArgs e)
        {
        }

        /// <summary>
        /// Logs each state change to the debug output. Only the changed state is tested, so the
        /// index is stored when a row is selected and also when it is deselected.
        /// </summary>
        private void VALLAREXDataGridBis_RowStateChanged(object sender, DataGridViewRowStateChangedEventArgs e)
        {
            string s = string.Format("RowStateChanged Row {0}, StateChanged {1}", e.Row.ToString(), e.StateChanged.ToString());
            Debug.WriteLine(s);
            if (e.StateChanged == DataGridViewElementStates.Selected)
                this._rowPressed = e.Row.Index;
        }  // End Method

        /// <summary>
        /// Draws a one-pixel frame around a selected row, in place of the selection background that
        /// RowPrePaint removes. The width is the total of the visible columns minus the horizontal
        /// scroll offset, so the frame ends at the last column. Example: columns 300 pixels wide
        /// scrolled by 50 give a frame 300 - 50 - 4 = 246 wide, starting one pixel inside the row.
        /// </summary>
        private void VALLAREXDataGridBis_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            string s = string.Format("RowPostPaint Row {0}, State {1}", e.RowIndex.ToString(), e.State.ToString());

            if (this.Rows[e.RowIndex].Selected)
            {
                Rectangle rect = new Rectangle(e.RowBounds.Left + 1,
                        e.RowBounds.Top + 1,
                        this.Columns.GetColumnsWidth(DataGridViewElementStates.Visible)
                        - this.HorizontalScrollingOffset - 4, 
                        e.RowBounds.Height - 4);

                using (Pen pen = new Pen(Color.FromArgb(45, 42, 144), 1.0f))
                {
                    e.Graphics.DrawRectangle(pen, rect);
                }
            }
        }  // End Method

        /// <summary>
        /// Removes the selection background from the parts to paint, then sets each cell's
        /// selection colors from _cellInfo so a selected cell keeps its custom colors. The checks
        /// against the DataTable's row and column counts keep both indexes inside the array.
        /// </summary>
        private void VALLAREXDataGridBis_RowPrePaint(object sender, DataGridViewRowPrePaintEventArgs e)
        {
            string s = string.Format("RowPrePaint Row {0}, State {1} ", e.RowIndex.ToString(), e.State.ToString());
            e.PaintParts &= ~DataGridViewPaintParts.SelectionBackground;
            int i = 0;
            foreach (DataGridViewCell cell in this.Rows[e.RowIndex].Cells)
            {
                if (e.RowIndex < ((DataTable)this.DataSource).Rows.Count)
                {
                    if (i < ((DataTable)this.DataSource).Columns.Count && this._cellInfo[e.RowIndex, i] != null)
                    {
                        // Transparent back color and Black fore color count as no custom color and
                        // are not copied, so a cell colored Black keeps the grid's own selection
                        // fore color.
                        if (this._cellInfo[e.RowIndex, i].BackColor != Color.Transparent)
                        {
                            cell.Style.SelectionBackColor = this._cellInfo[e.RowIndex, i].BackColor;
                        }
                        if (this._cellInfo[e.RowIndex, i].ForeColor != Color.Black)
                        {
                            cell.Style.SelectionForeColor = this._cellInfo[e.RowIndex, i].ForeColor;
                        }
                    }
                    // The index stops at the DataTable's column count; cells from there on have
                    // no _cellInfo entry and are not read.
                    if (i < ((DataTable)this.DataSource).Columns.Count)
                        i++;
                }
            }
        }

        private void VALLAREXDataGridBis_CellClick(object sender, DataGridViewCellEventArgs e)
        {
        } // End Event Handler  

        private void VALLAREXDataGridBis_SelectionChanged(object sender, System.EventArgs e)
        {
        } // End Event Handler

        private void VALLAREXDataGridBis_ColumnHeaderMouseClick(object sender, System.Windows.Forms.DataGridViewCellMouseEventArgs e)
        {
            /* 
             * 26-10-2009 
             * tolta accodatura di space per non tagliare i campi
             * rimossa ma lasciata gestione GestioneSpace e proprietà in VALLAREXDataGridView
             * causava effetti indesiderati tipo cancellazione e doppia visualizzazione di valori presenti 
             * Equivaleva a fare una Substring con automatismo da 0 a lunghezza massima colonna */

        } // End Event Handler

        private void VALLAREXDataGridBis_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            /*
             * 26/10/2005 
             * tolta accodatura di space per non tagliare i campi
             * rimossa ma lasciata la proprietà GestioneSpace in VALLAREXDataGridView
             * causava effetti indesiderati */
        }

        /// <summary>
        /// Undoes the hover frame of an IMAGEWITHCURSORHAND column: restores the default cursor and
        /// draws over _Rect in white. The frame is drawn straight onto the control, so the next
        /// repaint of the grid also replaces it.
        /// </summary>
        private void VALLAREXDataGridBis_CellMouseLeave(object sender, DataGridViewCellEventArgs e)
        {
            //Quando metto il mouse ccon cursore fuori da bordiare la cella con un bordo
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0 && ((Columns[e.ColumnIndex] as DataGridViewImageColumn) != null) && Columns[e.ColumnIndex].Tag.Equals(IMAGEWITHCURSORHAND))
            {
                this.Cursor = Cursors.Default;
                using (Pen oPen = new Pen(Color.White))
                {

                    this.CreateGraphics().DrawRectangle(oPen, _Rect);
                }
            }
        }

        /// <summary>
        /// Only a data cell of an image column that holds a value and whose Tag is the hand-cursor
        /// code gets the hand cursor and frame. DrawRectangle covers width plus one pixels, so
        /// moving in by one and narrowing by three puts the frame one pixel inside the cell: a cell
        /// at x 100 with width 50 spans 100..149, and the frame spans 101..148.
        /// </summary>
        private void VALLAREXDataGridBis_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            //Quando si ha il mouse con cursore dentro
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0 && ((Columns[e.ColumnIndex] as DataGridViewImageColumn) != null) && Rows[e.RowIndex].Cells[e.ColumnIndex].Value != null && Columns[e.ColumnIndex].Tag.Equals(IMAGEWITHCURSORHAND))
            {
                this.Cursor = Cursors.Hand;
                _Rect = GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, true);
                using (Pen oPen = new Pen(Color.Blue))
                {
                    _Rect.X += 1;
                    _Rect.Y += 1;
                    _Rect.Width -= 3;
                    _Rect.Height -= 3;
                    this.CreateGraphics().DrawRectangle(oPen, _Rect);
                }
            }
        }

        /// <summary>
        /// Before each cell is painted, any side whose flag in _cellInfo is false is set to None; a
        /// true flag leaves the grid's border. Header cells (row -1) use the flags of the first
        /// data row, so vertical lines removed by SetColCellBorder also disappear in the header.
        /// </summary>
        private void VALLAREXDataGridBis_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0)
            {
                // Only the column index is bounded against the array. The row index is taken to
                // fit, which holds while grid rows match the DataTable rows one to one.
                if (e.ColumnIndex < this._cellInfo.GetLength(1) && this._cellInfo[e.RowIndex, e.ColumnIndex] != null)
                {
                    if (!this._cellInfo[e.RowIndex, e.ColumnIndex].CellBorderStyleRight)
                        e.AdvancedBorderStyle.Right = DataGridViewAdvancedCellBorderStyle.None;
                    if (!this._cellInfo[e.RowIndex, e.ColumnIndex].CellBorderStyleLeft)
                        e.AdvancedBorderStyle.Left = DataGridViewAdvancedCellBorderStyle.None;
                    if (!this._cellInfo[e.RowIndex, e.ColumnIndex].CellBorderStyleBottom)
                        e.AdvancedBorderStyle.Bottom = DataGridViewAdvancedCellBorderStyle.None;
                    if (!this._cellInfo[e.RowIndex, e.ColumnIndex].CellBorderStyleTop)
                        e.AdvancedBorderStyle.Top = DataGridViewAdvancedCellBorderStyle.None;
                }
            }
            else
            {
                // The header reads array row 0 through RowIndex + 1, so the array needs at least
                // one row.
                if (e.RowIndex == -1 && e.ColumnIndex >= 0 && this._cellInfo != null
                    && this._cellInfo.GetLength(0) > 0 && e.ColumnIndex < this._cellInfo.GetLength(1))
                {
                    if (this._cellInfo[(e.RowIndex + 1), e.ColumnIndex] != null)
                    {
                        if (!this._cellInfo[(e.RowIndex + 1), e.ColumnIndex].CellBorderStyleRight)
                            e.AdvancedBorderStyle.Right = DataGridViewAdvancedCellBorderStyle.None;
                        if (!this._cellInfo[(e.RowIndex + 1), e.ColumnIndex].CellBorderStyleLeft)
                            e.AdvancedBorderStyle.Left = DataGridViewAdvancedCellBorderStyle.None;
                        if (!this._cellInfo[(e.RowIndex + 1), e.ColumnIndex].CellBorderStyleBottom)
                            e.AdvancedBorderStyle.Bottom = DataGridViewAdvancedCellBorderStyle.None;
                        if (!this._cellInfo[(e.RowIndex + 1), e.ColumnIndex].CellBorderStyleTop)
                            e.AdvancedBorderStyle.Top = DataGridViewAdvancedCellBorderStyle.None;
                    }

                }
            }
        }
        #endregion

        #region "Movimentazioni Controllo"
        /// <summary>
        /// Public and virtual, so it can also be called or overridden directly; with no handler
        /// attached it does nothing.
        /// </summary>
        public virtual void OnExportCSVClick()
        {
            if (this.ExportCSVClick != null)
                this.ExportCSVClick(this, new ControlEventArgs(this));
        }
        #endregion
        #region "Impostazioni e Get altri componenti VALLAREX"
        public string GetLayoutContainer()
        {
            return n;
        }

        public void SetLayoutContainer(string pValue)
        {
            n = pValue;
        }

        #endregion
        #region "Get Set Delle propietà di VALLAREXDataGridView"
        /// <summary>
        /// True right after Home, End, PageUp or PageDown went through ProcessCmdKey; the next key
        /// processed there resets it.
        /// </summary>
        public bool PremutoTastoFineHome
        {
            get { return _bTastoFineHome; }
        }

        /// <summary>
        /// Reading consumes the value: a get returns it and resets the field to -1, so a second
        /// read without a new set returns -1.
        /// </summary>
        public int ColPressed
        {
            get
            {
                int x = _colPressed;
                _colPressed = -1;
                return x;
            }
            set { _colPressed = value; }
        }

        public int RowPressed
        {
            get { return _rowPressed; }
            set { _rowPressed = value; }
        }

        public bool AutoResizeColumns
        {
            get { return _autoResizeColumns; }
            set { _autoResizeColumns = value; }
        }

        public string ImgPath
        {
            set { _imgPath = value; }
        }
        #endregion
        #region "BIS"
        /// <summary>
        /// Exposes the live array, not a copy, so writes through it change what the paint handlers
        /// draw. InitializeCellInfo and UpdateCellInfo replace the reference, so a reference held
        /// from before those calls no longer matches the grid.
        /// </summary>
        public CellInfo[,] CellInfo
        {
            get { return this._cellInfo; }
        }
        /// <summary>
        /// Allocates an array matching the DataTable's current size, with every slot null: a table
        /// of 10 rows and 4 columns gives 40 slots.
        /// </summary>
        public void InitializeCellInfo()
        {
            int numRow = ((DataTable)this.DataSource).Rows.Count;
            int numCol = ((DataTable)this.DataSource).Columns.Count;
            this._cellInfo = new CellInfo[numRow, numCol];
            this._cellInfo.Initialize();
        }
        protected bool _HasMouseUpHandler;
        public bool HasMouseUpHandler
        {
            get { return this._HasMouseUpHandler; }
            set { this._HasMouseUpHandler = value; }
        }
        protected bool _isSet;
        /// <summary>
        /// True for any non-null DataSource, whatever its type.
        /// </summary>
        public bool IsSet
        {
            get { if (this.DataSource != null) { return true; } return false; }
        }
        /// <summary>
        /// Carica il dataset dal file passato come parametro
        /// </summary>
        /// <param name="pPathName"></param>
        /// <returns></returns>
        public DataSet XmlFileConnect(string pPathName)
        {
            // With InferSchema, the table layout comes from the XML elements, and inferred columns
            // are typed as strings.
            DataSet ds = new DataSet();
            Stream xmlstream = new FileStream(pPathName, FileMode.Open, FileAccess.Read);
            ds.ReadXml(xmlstream, XmlReadMode.InferSchema);
            xmlstream.Close();
            return ds;
        }

        /// <summary>
        /// Adds one grid column per column of the data table, described by the info-table row at
        /// the same index: field 0 holds the type code, field 1 the header caption, field 2 the
        /// width, and field 4, when present, the tooltip. Widths are stretched to fill gridWidth
        /// when their sum is smaller. Combo box and unknown codes add neither a column nor a
        /// header. New columns are appended to the existing ones, while the header list is cleared
        /// first.
        /// </summary>
        public void SetColumnsBis(DataSet pDataSet, string pDataTableName, string pColumnsInfoTableName, float pScaleFactor, int gridWidth)
        {
            DataGridViewImageColumn d = null;
            DataGridViewVALLAREXTextBoxColumn dColumn = null;
            string currColType;
            string currColHeaderCaption;
            int currColWidth;
            int width = 0;
            this._headerText.Clear();
            this._numCols = pDataSet.Tables[pDataTableName].Columns.Count;
            for (int i = 0; i < this._numCols; i++)
            {
                // The info table needs at least as many rows as the data table has columns, and
                // each width field must parse as an integer.
                width += int.Parse(pDataSet.Tables[pColumnsInfoTableName].Rows[i].ItemArray[2].ToString());
            }

            int diffAttenzione = 0;
            // The factor is fixed at 1 here, whatever the caller passes, so widths are used as
            // given apart from the stretching below.
            pScaleFactor = 1.0f;

            diffAttenzione = 0;
            // Spare room is the unused width minus 20, then minus the column count plus 2.
            // Example: widths 100 and 200 in a 400 grid give 400 - 300 - 20 = 80, minus 4 = 76.
            // Column 1 grows by 100/300 * 76 = 25.33, rounded to 25, and column 2 by 50.67,
            // rounded to 51.
            if (width < gridWidth)
            {
                diffAttenzione = gridWidth - width - 20;
                if (diffAttenzione > 0)
                    diffAttenzione -= this._numCols + 2;
            }

            int nlonghezzaRigaInfo = 4;
            for (int i = 0; i < this._numCols; i++)
            {
                currColType = pDataSet.Tables[pColumnsInfoTableName].Rows[i].ItemArray[0].ToString();
                currColHeaderCaption = pDataSet.Tables[pColumnsInfoTableName].Rows[i].ItemArray[1].ToString();
                currColWidth = int.Parse(pDataSet.Tables[pColumnsInfoTableName].Rows[i].ItemArray[2].ToString());
                if (diffAttenzione > 0)
                {
                    float quota = (Convert.ToSingle(currColWidth) / Convert.ToSingle(width));
                    currColWidth += Convert.ToInt32(quota * diffAttenzione);
                }

                string cPosizione;
                if (pDataSet.Tables[pColumnsInfoTableName].Rows[i].ItemArray.Length == nlonghezzaRigaInfo)
                {
                    if (pDataSet.Tables[pColumnsInfoTableName].Columns[nlonghezzaRigaInfo - 1].Caption.Equals("info"))
                    {
                        cPosizione = pDataSet.Tables[pColumnsInfoTableName].Rows[i].ItemArray[nlonghezzaRigaInfo - 1].ToString();
                    }
                    else
                    {
                        cPosizione = string.Empty;
                    }
                }
                else if (pDataSet.Tables[pColumnsInfoTableName].Rows[i].ItemArray.Length > nlonghezzaRigaInfo)
                {
                    cPosizione = pDataSet.Tables[pColumnsInfoTableName].Rows[i].ItemArray[nlonghezzaRigaInfo].ToString();
                }
                else
                {
                    cPosizione = string.Empty;
                }
                // A combo box code skips both branches below and adds no column.
                if (!currColType.Equals(COMBOBOX))
                {
                    // Image columns get no DataPropertyName, so they are not bound to a data field
                    // and their cells are filled only through SetCellImage. The type code goes to
                    // Tag for the hover handlers.
                    if (currColType.Equals(IMAGE) || currColType.Equals(IMAGEWITHCURSORHAND))
                    {
                        d = new DataGridViewImageColumn();
                        d.Name = pDataSet.Tables[pDataTableName].Columns[i].ColumnName;
                        d.HeaderText = currColHeaderCaption;
                        this._headerText.Add(currColHeaderCaption);
                        d.Width = Convert.ToInt32(currColWidth * pScaleFactor);
                        d.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                        d.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                        d.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                        d.Tag = currColType;
                        if (pDataSet.Tables[pColumnsInfoTableName].Rows[i].ItemArray.Length > 4)
                        {
                            d.ToolTipText = pDataSet.Tables[pColumnsInfoTableName].Rows[i].ItemArray[4].ToString();
                        }
                        this.Columns.Add(d);
                        // Set after Add; with a null NullValue, an empty image cell draws nothing
                        // instead of the standard missing-image icon.
                        d.DefaultCellStyle.NullValue = null;
                    }
                    else if (currColType.Equals(TEXTBOX) || currColType.Equals(NUMBER))
                    {
                        // Text and number columns bind to the data field of the same name. NUMBER
                        // is right-aligned, and ExportToCsv uses that alignment to spot numeric
                        // fields.
                        dColumn = new DataGridViewVALLAREXTextBoxColumn();
                        dColumn.Name = pDataSet.Tables[pDataTableName].Columns[i].ColumnName;
                        dColumn.HeaderText = currColHeaderCaption;
                        this._headerText.Add(currColHeaderCaption);
                        dColumn.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                        dColumn.DataPropertyName = dColumn.Name;
                        dColumn.Tag = currColType;
                        dColumn.Width = Convert.ToInt32(currColWidth * pScaleFactor);
                        if (currColType.Equals(TEXTBOX))
                            dColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                        else if (currColType.Equals(NUMBER))
                            dColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                        if (pDataSet.Tables[pColumnsInfoTableName].Rows[i].ItemArray.Length > 4)
                        {
                            dColumn.ToolTipText = pDataSet.Tables[pColumnsInfoTableName].Rows[i].ItemArray[4].ToString();
                        }
                        this.Columns.Add(dColumn);
                    }
                }
            }
        }

        /// <summary>
        /// Applies the same stretching as SetColumnsBis to the current column widths and the
        /// control's Width: columns of 100 and 200 in a 400-pixel grid grow by their shares of 76.
        /// Nothing changes when the columns already fill the width. When less than 20 pixels are
        /// spare, the spare value is negative and each column shrinks by its share.
        /// </summary>
        public void ResizeColumnsWidth()
        {
            int gridColumnWidth = 0;
            for (int i = 0; i < this.Columns.Count; i++)
            {
                gridColumnWidth += this.Columns[i].Width;
            }

            int diffAttenzione = 0;
            diffAttenzione = 0;
            if (gridColumnWidth < this.Width)
            {
                diffAttenzione = this.Width - gridColumnWidth - 20;
                if (diffAttenzione > 0)
                    diffAttenzione -= this.Columns.Count + 2;
                for (int i = 0; i < this.Columns.Count; i++)
                {
                    float quota = (Convert.ToSingle(this.Columns[i].Width) / Convert.ToSingle(gridColumnWidth));
                    this.Columns[i].Width += Convert.ToInt32(quota * diffAttenzione);
                }
            }

        }

        /// <summary>
        /// True only for a column whose Tag is the NUMBER code; a negative index returns false.
        /// </summary>
        public bool IsNumColBis(int pColIndex)
        {
            if(pColIndex >= 0)
            {
                if(this.Columns[pColIndex].Tag.Equals(NUMBER))
                {
                    return true;
                }
                else  
                {
                    return false;
                } // En d else
            } // End if               
            
            return false;
        } // End Method

        #endregion

        #region "Override Metodi"
        /// <summary>
        /// Builds the style array only when none exists yet, so a later table keeps the old array
        /// until DataBindingComplete rebuilds it.
        /// </summary>
        protected override void OnDataSourceChanged(EventArgs e)
        {
            base.OnDataSourceChanged(e);
            if (this.DataSource == null)
                return;
            if (this._cellInfo == null)
            {
                this.InitializeCellInfo();
            }
        }  // End Method

        /// <summary>
        /// Reselects the remembered row, since OnLostFocus cleared the selection; the bound check
        /// skips an index that no longer exists after rows were removed.
        /// </summary>
        protected override void OnGotFocus(System.EventArgs e)
        {
            base.OnGotFocus(e);
            Debug.WriteLine("OnGotFocus");
            if (this._rowPressed != -1 && this._rowPressed < this.Rows.Count)
            {
                Rows[this._rowPressed].Selected = true;
            }
        }  // End Method

        protected override void OnLostFocus(System.EventArgs e)
        {
            base.OnLostFocus(e);
            Debug.WriteLine("OnLostFocus");
            ClearSelection();
        }  // End Method
        #endregion

        #region "Modifica dei DataSet"
        /// <summary>
        /// Imposta il valore nella cella della griglia
        /// </summary>
        /// <param name="pRow"></param>
        /// <param name="pCol"></param>
        /// <param name="pValue"></param>
        public void SetCellValue(int pRow, int pCol, string pValue)
        {
            // The flag keeps the binding handler from reloading the XML during the write. pValue
            // is stored as given, so the DataTable column must accept a string. Any failure, such
            // as a bad index, is swallowed after the flag is cleared.
            try
            {
                this._bSkipDataBindingComplete = true;
                ((DataTable)this.DataSource).Rows[pRow][pCol] = pValue;
                this._bSkipDataBindingComplete = false;
            }
            catch
            {
                this._bSkipDataBindingComplete = false;
            }
        }

        /// <summary>
        /// Indexes are DataTable positions; the text is kept in _cellInfo and also set on the grid
        /// cell so it shows on hover.
        /// </summary>
        public void SetCellToolTip(int pRow, int pCol, string pValue)
        {
            if (this._cellInfo[pRow, pCol] == null)
                this._cellInfo[pRow, pCol] = new CellInfo();
            this._cellInfo[pRow, pCol].CellToolTip = pValue;
            this.Rows[pRow].Cells[pCol].ToolTipText = pValue;
        }

        /// <summary>
        /// Aggiunge la riga al dataset passato come parametro
        /// </summary>
        /// <param name="pRowValues"></param>
        public void AddRow(string[] pRowValues)
        {
            DataTable dTable = (DataTable)this.DataSource;
            string sMsgError = string.Empty;

            for (int i = 0; i < pRowValues.Length; i++)
            {
                // Values are trimmed in place, so the caller's array changes too; a null element
                // throws here before any row is added.
                pRowValues[i] = pRowValues[i].Trim();
            }

            // Rows.Add fills columns in order from the string array and throws if there are more
            // values than columns.
            this._bSkipDataBindingComplete = true;
            // Add the row to the DataTable
            dTable.Rows.Add(pRowValues);
            this._bSkipDataBindingComplete = false;
            // Grows _cellInfo by one row and keeps the existing slots; the new row's slots are
            // null.
            UpdateCellInfo();
            {
                try
                {
                    // seleziona l' ultima riga inserita
                    this.Rows[this.Rows.Count - 1].Selected = true;
                    // Selects the new last row and scrolls it into view; a failure here is
                    // ignored, since the row is already added.
                    this.FirstDisplayedScrollingRowIndex = this.Rows.Count - 1;
                    this._bSkipDataBindingComplete = false;
                }
                catch
                { }
            }
        } // End Method

        /// <summary>
        /// Rimuove la riga dallo specifico DataSet
        /// </summary>
        /// <param name="pRow"></param>
        public void RemoveRow(int pRow)
        {
            // After the table row is removed, each later row of _cellInfo is copied one place up,
            // so styles stay with their rows: removing row 1 of 4 moves rows 2 and 3 to 1 and 2.
            // UpdateCellInfo then trims the array to the new row count, dropping the repeated last
            // row.
            try
            {
                DataTable dTable = (DataTable)this.DataSource;
                this._bSkipDataBindingComplete = true;
                dTable.Rows.RemoveAt(pRow);
                this._bSkipDataBindingComplete = false;
                for (int i = pRow; i < this._cellInfo.GetLength(0) - 1; i++)
                    for (int j = 0; j < this._cellInfo.GetLength(1); j++)
                        this._cellInfo[i, j] = this._cellInfo[i + 1, j];
            }
            catch
            {
                this._bSkipDataBindingComplete = false;
            }
            UpdateCellInfo();
        }  // End Method


        /// <summary>
        /// aggiorna la riga
        /// </summary>
        /// <param name="pRow"></param>
        /// <param name="pRowValues"></param>
        public void UpdateRow(int pRow, string[] pRowValues)
        {
            // Writes values by position and stops at the table's column count, so extra values are
            // ignored and missing ones leave the rest of the row unchanged. Then it selects the
            // row and makes its first cell current; errors are swallowed.
            try
            {
                DataTable dTable = (DataTable)this.DataSource;
                for (int i = 0; i < pRowValues.Length; i++)
                {
                    if (i >= dTable.Columns.Count)
                        break;
                    this._bSkipDataBindingComplete = true;
                    dTable.Rows[pRow][i] = pRowValues[i];
                    this._bSkipDataBindingComplete = false;
                }

                this.ClearSelection();
                this.Rows[pRow].Selected = true;
                this.CurrentCell = this.Rows[pRow].Cells[0];
            }
            catch
            {
                this._bSkipDataBindingComplete = false;
            }
        } // End Method

        /// <summary>
        /// Copies the old array into a new one sized to the table's current rows, keeping as many
        /// rows as both have; added rows start null. Example: with an old array of 5 by 3 and a
        /// table now of 6 rows, rows 0-4 are copied and row 5 is null.
        /// </summary>
        protected void UpdateCellInfo()
        {
            int nCellaR = ((DataTable)this.DataSource).Rows.Count;
            int nCellaC = ((DataTable)this.DataSource).Columns.Count;

            if (this._cellInfo.GetLength(0) < nCellaR)
                nCellaR = this._cellInfo.GetLength(0);
            CellInfo[,] cellInfo = new CellInfo[((DataTable)this.DataSource).Rows.Count, nCellaC];
            for (int i = 0; i < nCellaR; i++)
            {
                for (int j = 0; j < nCellaC; j++)
                {
                    cellInfo[i, j] = this._cellInfo[i, j];
                }
            }
            this._cellInfo = cellInfo;
            cellInfo = null;
        }
        #endregion

        #region Altri metodi par il DataSet
        /// <summary>
        /// Clears the table's rows and leaves _cellInfo at its old size; errors, such as a missing
        /// DataSource, are ignored.
        /// </summary>
        public void Reset()
        {
            try
            {
                ((DataTable)this.DataSource).Clear();
            }
            catch
            { }
        }

        /// <summary>
        /// Esporta il DataSet nel DataGrid su file CSV path del file da creare
        /// </summary>
        /// <param name="pFileName"></param>
        public void ExportToCsv(string pFileName)
        {
            DataTable dTable;

            StreamWriter outstream = null;
            // The companion format file is created next to the CSV, before the try, so a bad
            // folder throws out of the method. It gets one type entry per exported column, in CSV
            // column order.
            StreamWriter outstreamFE = File.CreateText(Path.Combine(Path.GetDirectoryName(pFileName), "format_excel.txt"));
        try
            {
                // Deleting first and then appending gives a fresh file.
                if (System.IO.File.Exists(pFileName))
                    System.IO.File.Delete(pFileName);
                outstream = System.IO.File.AppendText(pFileName);
                dTable = (DataTable)this.DataSource;

                /* Inserimento intestazione del csv */
                for (int i = 0; i < this._headerText.Count; i++)
                    outstream.Write(this._headerText[i].ToString().Replace("\r\n", " ") + ";");
                outstream.WriteLine("");

                string cRecord;
                DataGridViewColumn column;
                for (int i = 0; i < dTable.Rows.Count; i++)
                { /* salvo riga */
                    for (int j = 0; j < dTable.Columns.Count; j++)
                    {
                        // The grid column is found by the data column's name. SetColumnsBis makes
                        // none, and no header text, for a combo box column or another type it does
                        // not show (the grid's own column for it has no type code), so its field is
                        // left out as its header is.
                        column = this.Columns[dTable.Columns[j].ColumnName];
                        if (column == null || column.Tag == null)
                            continue;
                        // Every field is written as its text form, so a DBNull cell gives an
                        // empty field.
                        cRecord = dTable.Rows[i][j].ToString().Trim();
                        // A right-aligned (numeric) field may carry a trailing sign, which is
                        // moved to the front: "12,50-" becomes "-12,50" and "7+" becomes "7".
                        if (column.DefaultCellStyle.Alignment == DataGridViewContentAlignment.MiddleRight)
                        {
                            if (cRecord.EndsWith("+"))
                                cRecord = cRecord.Substring(0, cRecord.Length - 1);
                            else if (cRecord.EndsWith("-"))
                                cRecord = "-" + cRecord.Substring(0, cRecord.Length - 1);

                        }
                        outstream.Write(cRecord + ";");
                    } // End j - for dei campi della riga
                    outstream.WriteLine(""); //scrivo spazio dopo fine riga
                } // End i - for delle righe della griglia

                // Uses the same skip rule as the data loop, so each NUMERO or TESTO entry matches
                // a CSV column.
                for (int i = 0; i < dTable.Columns.Count; i++)
                {
                    column = this.Columns[dTable.Columns[i].ColumnName];
                    if (column == null || column.Tag == null)
                        continue;
                    if (column.DefaultCellStyle.Alignment == DataGridViewContentAlignment.MiddleRight)
                        outstreamFE.Write("NUMERO;");
                    else
                        outstreamFE.Write("TESTO;");
                }

            }
            catch
            {
            }
            finally
            {
                // Both writers are closed even after an error, so a failed export can leave a
                // partial CSV and format file.
                if (outstream != null)
                {
                    outstream.Flush();
                    outstream.Close();
                }
                outstreamFE.Flush();
                outstreamFE.Close();
            }
        }
        #endregion
        #region "Impostazione del DataSet tramite archivio di comandi esportati da DyBox"

        /// <summary>
        /// Applies four parallel command arrays to a rectangle of cells given as one-based strings.
        /// Cells are visited row by row, left to right, and nCmd picks the same entry from each
        /// array for each cell; an array shorter than the cell count stops affecting later cells.
        /// Example: rows 2-3 and columns 1-2 visit (1,0), (1,1), (2,0) and (2,1) with nCmd 0 to 3.
        /// </summary>
        public void SetValueCellRange(string pStartRow, string pStartCol, string pEndRow, string pEndCol, string pPathImage,
            string[] pSetValue, string[] pImageValue, string[] pSetForeColor, string[] pSetBackGroundColor)
        {
            int nCmd = 0;
            int startRow = Convert.ToInt32(pStartRow) - 1;
            int startCol = Convert.ToInt32(pStartCol) - 1;
            int endRow = Convert.ToInt32(pEndRow) - 1;
            int endCol = Convert.ToInt32(pEndCol) - 1;
            DataTable dTable;

            try
            {
                dTable = (DataTable)this.DataSource;
            }
            catch
            {
                return;
            }
            // Ensures a trailing backslash so image names can be appended directly.
            if (!pPathImage.EndsWith(@"\"))
                pPathImage += @"\";

            // A reversed range throws before any cell changes; Convert.ToInt32 also throws on text
            // that is not a number.
            if (startRow > endRow)
                throw new Exception("Impostazione ERRATA del range delle celle riga iniziale " + (startRow + 1).ToString() + " riga finale " + (endRow + 1).ToString());
            if (startCol > endCol)
                throw new Exception("Impostazione ERRATA del range delle celle colonna iniziale " + (startCol + 1).ToString() + " colonna finale " + (endCol + 1).ToString());

            try
            {
                // Set once around the whole range, so the binding handler stays idle for every
                // write in the loop.
                this._bSkipDataBindingComplete = true;
                //Ciclo le righe del Datagrid
                for (int i = 0; i < dTable.Rows.Count; i++)
                {
                    // Rows before startRow are skipped, and the loop breaks once it passes endRow;
                    // columns are handled the same way.
                    if (i >= startRow && i <= endRow)
                    {
                        //Ciclo le colonne del Datagrid
                        for (int j = 0; j < dTable.Columns.Count; j++)
                        {
                            if (j >= startCol && j <= endCol)
                            {
                                int len = pSetValue.Length;
                                // <<NULL>>, compared ignoring case, means leave the value
                                // unchanged; an empty string is written as it is.
                                if (nCmd < len && string.Compare(pSetValue[nCmd], "<<NULL>>", true) != 0)
                                {
                                    dTable.Rows[i][j] = pSetValue[nCmd];
                                }
                                // For images and colors, an empty entry resets the cell to no
                                // image, the grid's ForeColor or the grid's BackgroundColor, and
                                // <<NULL>> leaves the cell unchanged. Any other entry is applied;
                                // an image file that does not exist clears the image.
                                len = pImageValue.Length;
                                if (nCmd < len)
                                {
                                    if (pImageValue[nCmd] != string.Empty)
                                    {
                                        if (string.Compare(pImageValue[nCmd], "<<NULL>>", true) != 0)
                                        {
                                            if (System.IO.File.Exists(pPathImage + pImageValue[nCmd]))
                                                SetCellImage(i, j, System.Drawing.Image.FromFile(pPathImage + pImageValue[nCmd]));
                                            else
                                                ResetCellImage(i, j);
                                        }
                                    }
                                    else
                                        ResetCellImage(i, j);
                                }
                                len = pSetForeColor.Length;
                                if (nCmd < len)
                                {
                                    if (pSetForeColor[nCmd] != string.Empty)
                                    {
                                        if (string.Compare(pSetForeColor[nCmd], "<<NULL>>", true) != 0)
                                        {
                                            SetCellForeGround(i, j, Color.FromName(pSetForeColor[nCmd]));
                                        }
                                    }
                                    else
                                        SetCellForeGround(i, j, this.ForeColor);
                                }
                                len = pSetBackGroundColor.Length;
                                if (nCmd < len)
                                {
                                    if (pSetBackGroundColor[nCmd] != string.Empty)
                                    {
                                        if (string.Compare(pSetBackGroundColor[nCmd], "<<NULL>>", true) != 0)
                                        {
                                            if (pSetBackGroundColor[nCmd].StartsWith("#"))
                                            {
                                                // A # value is a decimal packed ARGB number, as in
                                                // the XML cell entries.
                                                int argb = System.Int32.Parse(pSetBackGroundColor[nCmd].Substring(1));
                                                SetCellBackGround(i, j, Color.FromArgb(argb));
                                            }
                                            else
                                                SetCellBackGround(i, j, Color.FromName(pSetBackGroundColor[nCmd]));
                                        }
                                    }
                                    else
                                        SetCellBackGround(i, j, this.BackgroundColor);
                                }
                                // Advances only for cells inside the rectangle, so entry k always
                                // belongs to the k-th cell visited.
                                nCmd++;
                            } // End if colonne
                            else if (j > endCol)
                                break;
                        } // End For J
                    } // End if riga
                    else if (i > endRow)
                        break;
                } // End For i;
                this._bSkipDataBindingComplete = false;
            }
            catch
            {
                // A failure, such as an image aimed at a non-image column, stops the loop with
                // earlier cells already changed; the flag is cleared either way.
                this._bSkipDataBindingComplete = false;
            }
        } // End Method

        /// <summary>
        /// Same range walk and validation as SetValueCellRange, with one text for every cell;
        /// &lt;&lt;NULL&gt;&gt; leaves the tooltips unchanged.
        /// </summary>
        public void SetToolTipCellRange(string pStartRow, string pStartCol, string pEndRow, string pEndCol, string pToolTipText)
        {
            int nCmd = 0;
            int startRow = Convert.ToInt32(pStartRow) - 1;
            int startCol = Convert.ToInt32(pStartCol) - 1;
            int endRow = Convert.ToInt32(pEndRow) - 1;
            int endCol = Convert.ToInt32(pEndCol) - 1;
            DataTable dTable;

            try
            {
                dTable = (DataTable)this.DataSource;
            }
            catch
            {
                return;
            }

            if (startRow > endRow)
                throw new Exception("Impostazione ERRATA del range delle celle riga iniziale " + (startRow + 1).ToString() + " riga finale " + (endRow + 1).ToString());
            if (startCol > endCol)
                throw new Exception("Impostazione ERRATA del range delle celle colonna iniziale " + (startCol + 1).ToString() + " colonna finale " + (endCol + 1).ToString());

            try
            {
                this._bSkipDataBindingComplete = true;
                //Ciclo le righe del Datagrid
                for (int i = 0; i < dTable.Rows.Count; i++)
                {
                    if (i >= startRow && i <= endRow)
                    {
                        //Ciclo le colonne del Datagrid
                        for (int j = 0; j < dTable.Columns.Count; j++)
                        {
                            if (j >= startCol && j <= endCol)
                            {
                                if (string.Compare(pToolTipText, "<<NULL>>", true) != 0)
                                {
                                    SetCellToolTip(i, j, pToolTipText);
                                }
                                nCmd++;
                            } // End if colonne
                            else if (j > endCol)
                                break;
                        } // End For J
                    } // End if riga
                    else if (i > endRow)
                        break;
                } // End For i;
                this._bSkipDataBindingComplete = false;
            }
            catch
            {
                this._bSkipDataBindingComplete = false;
            }
        } // End Method
        #endregion

        #region "Impostazioni delle immagini"
        /// <summary>
        /// Imposta l'immagine nella colonna di tipo Image
        /// </summary>
        /// <param name="pRow"></param>
        /// <param name="pColumn"></param>
        /// <param name="pImage"></param>
        public void SetCellImage(int pRow, int pColumn, System.Drawing.Image pImage)
        {
            // Indexes are grid positions. A null image leaves the current value in place;
            // ResetCellImage clears it.
            if ((Columns[pColumn] as DataGridViewImageColumn) == null)
            {
                throw(new Exception("Impossibile visualizzare l'immagine: riga " +(pRow + 1).ToString() +
                    " colonna " + (pColumn + 1).ToString() + " non di tipo image "));
            }
            if(pImage != null)
                this.Rows[pRow].Cells[pColumn].Value = pImage;
        }

        /// <summary>
        /// Annulla l'immagine nella colonna di tipo Image
        /// </summary>
        /// <param name="pRow"></param>
        /// <param name="pColumn"></param>

        public void ResetCellImage(int pRow, int pColumn)
        {
            // Setting the value to null makes cells of the columns built by SetColumnsBis draw
            // empty, since their NullValue is null.
            if ((Columns[pColumn] as DataGridViewImageColumn) == null)
            {
                throw (new Exception("Impossibile eliminare l'immagine: riga " + (pRow + 1).ToString() +
                    " colonna " + (pColumn + 1).ToString() + " non di tipo image "));
            }
            ((DataGridViewImageCell)this.Rows[pRow].Cells[pColumn]).Value = null;

        }
        #endregion

        #region "Impostazioni dello sfondo e del testo di una cella in tutta la griglia"
        /// <summary>
        /// The color goes into _cellInfo, for RowPrePaint's selection colors, and into the cell's
        /// style, for normal painting, so the cell shows it whether selected or not.
        /// </summary>
        public void SetCellBackGround(int pRow, int pCol, Color pColor)
        {
            if (this._cellInfo[pRow, pCol] == null)
                this._cellInfo[pRow, pCol] = new CellInfo();
            this._cellInfo[pRow, pCol].BackColor = pColor;
            this.Rows[pRow].Cells[pCol].Style.BackColor = pColor;
        }
        /// <summary>
        /// Row version: every slot of the row gets the color, and the row's default style carries
        /// it; a cell's own style still overrides the row style.
        /// </summary>
        public void SetRowBackGround(int pRow, Color pColor)
        {
            for (int nCell = ((DataTable)this.DataSource).Columns.Count, k = 0; k < nCell; k++)
            {
                if (this._cellInfo[pRow, k] == null)
                    this._cellInfo[pRow, k] = new CellInfo();
                this._cellInfo[pRow, k].BackColor = pColor;
            }
            this.Rows[pRow].DefaultCellStyle.BackColor = pColor;
        }

        /// <summary>
        /// Column version: a row's default style overrides a column's, so a row color wins over a
        /// column color in normal painting.
        /// </summary>
        public void SetColBackGround(int pCol, Color pColor)
        {
            for (int nCell = ((DataTable)this.DataSource).Rows.Count, k = 0; k < nCell; k++)
            {
                if (this._cellInfo[k, pCol] == null)
                    this._cellInfo[k, pCol] = new CellInfo();
                this._cellInfo[k, pCol].BackColor = pColor;
            }
            this.Columns[pCol].DefaultCellStyle.BackColor = pColor;
        }

        /// <summary>
        /// Fore color counterpart of SetCellBackGround; RowPrePaint copies it as the selection fore
        /// color unless it is Black.
        /// </summary>
        public void SetCellForeGround(int pRow, int pCol, Color pColor)
        {
            if (this._cellInfo[pRow, pCol] == null)
                this._cellInfo[pRow, pCol] = new CellInfo();
            this._cellInfo[pRow, pCol].ForeColor = pColor;
            this.Rows[pRow].Cells[pCol].Style.ForeColor = pColor;
        }
        public void SetRowForeGround(int pRow, Color pColor)
        {
            for (int nCell = ((DataTable)this.DataSource).Columns.Count, k = 0; k < nCell; k++)
            {
                if (this._cellInfo[pRow, k] == null)
                    this._cellInfo[pRow, k] = new CellInfo();
                this._cellInfo[pRow, k].ForeColor = pColor;
            }
            this.Rows[pRow].DefaultCellStyle.ForeColor = pColor;
        }

        public void SetColForeGround(int pCol, Color pColor)
        {
            for (int nCell = ((DataTable)this.DataSource).Rows.Count, k = 0; k < nCell; k++)
            {
                if (this._cellInfo[k, pCol] == null)
                    this._cellInfo[k, pCol] = new CellInfo();
                this._cellInfo[k, pCol].ForeColor = pColor;
            }
            this.Columns[pCol].DefaultCellStyle.ForeColor = pColor;
        }
        #endregion

        #region "Impostazioni dei bordi di una cella, di una riga e di un colonna"
        /// <summary>
        /// Removes a vertical line along a whole column. "l", in any case, clears the column's left
        /// flag and the right flag of the column to its left; "r" clears the right flag and the
        /// next column's left flag. The shared line goes whichever of the two cells draws it. Any
        /// other letter only creates empty slots, and pCol must not be negative.
        /// </summary>
        public void SetColCellBorder(int pCol, string pBorderStyle)
        {
            int nCol = ((DataTable)this.DataSource).Columns.Count;
            int nRighe = ((DataTable)this.DataSource).Rows.Count;
            if (pCol < nCol)
            {
                for (int k = 0; k < nRighe; k++)
                {
                    if (this._cellInfo[k, pCol] == null)
                        this._cellInfo[k, pCol] = new CellInfo();
                    //CellInfo.  Right, Left, Bottom, Top
                    if (pBorderStyle.ToLower().Equals("l"))
                    {
                        this._cellInfo[k, pCol].CellBorderStyleLeft = false;
                        if (pCol - 1 >= 0)
                        {
                            if (this._cellInfo[k, pCol - 1] == null)
                                this._cellInfo[k, pCol - 1] = new CellInfo();
                            this._cellInfo[k, pCol - 1].CellBorderStyleRight = false;
                        }
                    }
                    else if (pBorderStyle.ToLower().Equals("r"))
                    {
                        this._cellInfo[k, pCol].CellBorderStyleRight = false;
                        if (pCol + 1 < nCol)
                        {
                            if (this._cellInfo[k, pCol + 1] == null)
                                this._cellInfo[k, pCol + 1] = new CellInfo();
                            this._cellInfo[k, pCol + 1].CellBorderStyleLeft = false;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Does the same for horizontal lines across a row: "b" on row 2 clears row 2's bottom
        /// flags and row 3's top flags, while "t" clears the top flags and the row above's bottom
        /// flags.
        /// </summary>
        public void SetRowCellBorder(int pRow, string pBorderStyle)
        {
            int nRowCount = ((DataTable)this.DataSource).Rows.Count;
            int nCol = ((DataTable)this.DataSource).Columns.Count;
            if (pRow < nRowCount)
            {
                for (int k = 0; k < nCol; k++)
                {
                    if (this._cellInfo[pRow, k] == null)
                        this._cellInfo[pRow, k] = new CellInfo();
                    //CellInfo.  Right, Left, Bottom, Top
                    if (pBorderStyle.ToLower().Equals("t"))
                    {
                        this._cellInfo[pRow, k].CellBorderStyleTop = false;
                        if (pRow - 1 >= 0)
                        {
                            if (this._cellInfo[pRow - 1, k] == null)
                                this._cellInfo[pRow - 1, k] = new CellInfo();
                            this._cellInfo[pRow - 1, k].CellBorderStyleBottom = false;
                        }
                    }
                    else if (pBorderStyle.ToLower().Equals("b"))
                    {
                        this._cellInfo[pRow, k].CellBorderStyleBottom = false;
                        if (pRow + 1 < nRowCount)
                        {
                            if (this._cellInfo[pRow + 1, k] == null)
                                this._cellInfo[pRow + 1, k] = new CellInfo();
                            this._cellInfo[pRow + 1, k].CellBorderStyleTop = false;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Clears only this cell's flag; unlike the row and column versions, it leaves the
        /// neighbouring cell's matching flag set.
        /// </summary>
        public void SetCellBorder(int pRow, int pCol, string pBorderStyle)
        {
            int nRowCount = ((DataTable)this.DataSource).Rows.Count;
            int nCol = ((DataTable)this.DataSource).Columns.Count;
            if (pRow < nRowCount && pCol < nCol)
            {
                if (this._cellInfo[pRow, pCol] == null)
                    this._cellInfo[pRow, pCol] = new CellInfo();
                //CellInfo.  Right, Left, Bottom, Top
                if (pBorderStyle.ToLower().Equals("t"))
                {
                    this._cellInfo[pRow, pCol].CellBorderStyleTop = false;
                }
                else if (pBorderStyle.ToLower().Equals("b"))
                {
                    this._cellInfo[pRow, pCol].CellBorderStyleBottom = false;
                }
                else if (pBorderStyle.ToLower().Equals("l"))
                {
                    this._cellInfo[pRow, pCol].CellBorderStyleLeft = false;
                }
                else if (pBorderStyle.ToLower().Equals("r"))
                {
                    this._cellInfo[pRow, pCol].CellBorderStyleRight = false;
                }
            }
        }
        #endregion   //End Region "Impostazioni dei bordi di una cella, di una riga e di un colonna"
    }//End class    
}//  End Namespace
