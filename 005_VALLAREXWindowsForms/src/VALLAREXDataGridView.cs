/*
 * A DataGridView that a caller builds column by column with AddColumn, using the type codes below.
 * SetValueCellRange then fills it by rectangular ranges, spreading parallel arrays of text, image
 * file names and color names over the cells row by row. The cell, row and column style and image
 * setters can also be called on their own. The image setters require an image column and throw
 * otherwise. Whenever the selection changes, the current cell is deselected. Row height follows
 * the font, and users cannot add rows.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace VALLAREX.Windows.Forms
{
	/// <summary>
	/// DataGridView
	/// </summary>
	public class VALLAREXDataGridView : System.Windows.Forms.DataGridView, IWKIControl
	{
		#region Constants
		/// <summary>
		/// Column type codes that AddColumn switches on. Only WKITEXTBOX and IMAGE build a column,
		/// and any other code adds nothing.
		/// </summary>
		public	const	string	WKITEXTBOX = "01";
		public	const	string	COMBOBOX = "02";
		public	const	string	BUTTON = "03";
		public	const	string	DATETIME = "04";
		public	const	string	NUMBER = "05";
		public	const	string	DECIMAL = "06";
		public	const	string	IMAGE	= "07";
		#endregion Constants
		private System.ComponentModel.IContainer components;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Codice generato da Progettazione Windows Form
		/// <summary>
		/// Metodo necessario per il supporto della finestra di progettazione. Non modificare
		/// il contenuto del metodo con l'editor di codice.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion
		#region Variables
		/// <summary>
		/// Only stored and returned through GetLayoutContainer and SetLayoutContainer; nothing else
		/// in this class reads it.
		/// </summary>
		protected	string			_layoutContainer	=	"";
		protected	ArrayList		_fields				=	new ArrayList();
		#endregion Variables
		#region Public Methods
		/// <summary>
		/// Metodo VALLAREXDataGridView Constructor
		/// </summary>
		public	VALLAREXDataGridView()
		{
			InitializeComponent();

			// With no placeholder new row, Rows.Count counts only real rows, and
			// SetValueCellRange's loop covers just those.
			AllowUserToAddRows = false;

			CellClick += new DataGridViewCellEventHandler(VALLAREXDataGridView_CellClick);
			SelectionChanged += new System.EventHandler(VALLAREXDataGridView_SelectionChanged);
			ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(VALLAREXDataGridView_ColumnHeaderMouseClick);
			ColumnWidthChanged += new DataGridViewColumnEventHandler(VALLAREXDataGridView_ColumnWidthChanged);
		}

		private void VALLAREXDataGridView_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
		{
		}

		private void VALLAREXDataGridView_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
		{
		}

		private void VALLAREXDataGridView_CellClick(object sender, DataGridViewCellEventArgs e)
		{
		}

		private void VALLAREXDataGridView_SelectionChanged(object sender, System.EventArgs e)
		{
			// Clearing Selected on the current cell after each change keeps it from showing as
			// highlighted.
			if (CurrentCell != null)
			{
				CurrentCell.Selected = false;
			}
		}

		/// <summary>
		/// Metodo GetLayoutContainer
		/// </summary>
		public	string	GetLayoutContainer()
		{
			return	_layoutContainer;
		}//GetLayoutContainer

		/// <summary>
		/// Metodo SetLayoutContainer
		/// </summary>
		public	void	SetLayoutContainer(string pValue)
		{
			_layoutContainer = pValue;
		}//SetLayoutContainer

		/// <summary>
		/// Metodo XmlFileConnect
		/// </summary>
		public	DataSet		XmlFileConnect(String pPathName)
		{
			DataSet	ds = new DataSet();
			// FileMode.Open throws when the file does not exist. The DataSet is returned to the
			// caller and is not bound to this grid.
			Stream	Quitdoc = new FileStream(pPathName,  FileMode.Open, FileAccess.Read	);
			ds.ReadXml(Quitdoc, XmlReadMode.InferSchema);
			Quitdoc.Close();
			return ds;
		}//XmlFileConnect

		#region Properties
		/// <summary>
		/// Metodo Fields
		/// </summary>
		public ArrayList	Fields
		{
			get {return(_fields);}
			set	{_fields = value;}
		}//Fields
		#endregion Prperties

		/// <summary>
		/// Metodo AddColumn
		/// </summary>
		public	void	AddColumn(String pColumnType, String pMaxLen, String pName,
		                          String pHeader,		String pFrozen,	String	pReadOnly,
								  bool	pCellRightAlignment	)
		{
			DataGridViewImageColumn		gridImageCol = null;
			DataGridViewVALLAREXTextBoxColumn	gridVallarexTextBoxCol = null;

			// pMaxLen is the width in pixels, and pFrozen and pReadOnly must be "true" or "false"
			// in any case; otherwise Convert.ToInt32 or Boolean.Parse throws a FormatException.
			switch (pColumnType)
			{
				case WKITEXTBOX:
					gridVallarexTextBoxCol = new DataGridViewVALLAREXTextBoxColumn();
					gridVallarexTextBoxCol.Name		= pName;
					gridVallarexTextBoxCol.HeaderText	= pHeader;
					gridVallarexTextBoxCol.Width		= Convert.ToInt32(pMaxLen);
			        if (pCellRightAlignment)
			        {
				        gridVallarexTextBoxCol.DefaultCellStyle.Alignment =
				        				System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			        }
			        // Header sempre centrati
			        gridVallarexTextBoxCol.HeaderCell.Style.Alignment =
			        					System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;

					Columns.Add(gridVallarexTextBoxCol);
					gridVallarexTextBoxCol.Frozen	= Boolean.Parse(pFrozen);
					// A frozen text column also cannot be resized.
					if (Boolean.Parse(pFrozen))
					{
						gridVallarexTextBoxCol.Resizable =
											System.Windows.Forms.DataGridViewTriState.False;
					}
					gridVallarexTextBoxCol.ReadOnly	= Boolean.Parse(pReadOnly);
					break;

				case	IMAGE:
					gridImageCol = new DataGridViewImageColumn();
					gridImageCol.Name = pName;
					gridImageCol.HeaderText = pHeader;
					gridImageCol.Width = Convert.ToInt32(pMaxLen);
					gridImageCol.Frozen = Boolean.Parse(pFrozen);
					gridImageCol.ReadOnly = Boolean.Parse(pReadOnly);
			        gridImageCol.DefaultCellStyle.Alignment =
										System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			        gridImageCol.HeaderCell.Style.Alignment =
										System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;

					// Image columns keep the width given and cannot be resized or auto-sized.
					gridImageCol.AutoSizeMode	=	System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
					gridImageCol.Resizable = System.Windows.Forms.DataGridViewTriState.False;
					// With a null NullValue, a cell holding no image draws nothing instead of the
					// column's default placeholder image.
					gridImageCol.DefaultCellStyle.NullValue = null;
					Columns.Add(gridImageCol);
					break;
			}
		}//AddColumn

		/// <summary>
		/// Metodo SetValueCellRange
		/// </summary>
		public  void    SetValueCellRange  (    String      pStartRow,
		                                        String      pStartCol,
		                                        String      pEndRow,
		                                        String      pEndCol,
		                                        String      pPathImage,
		                                        String[]    pSetValue,
		                                        String[]    pImageValue,
		                                        String[]    pSetForeColor,
		                                        String[]    pSetBackGroundColor)
	    {
		    int			indexText    =   0;
		    // The range arrives as 1-based, inclusive strings and is turned into 0-based indexes.
		    // For example, start "2","1" and end "3","2" covers rows 1 to 2 and columns 0 to 1.
		    // indexText walks the arrays row by row, so entries 0 and 1 fill row 1 and entries 2
		    // and 3 fill row 2.
		    Int32		row = System.Convert.ToInt32(pStartRow) - 1 ;
		    Int32		col = System.Convert.ToInt32(pStartCol) - 1 ;
		    Int32		maxrow = System.Convert.ToInt32(pEndRow) - 1;
		    Int32		maxcol = System.Convert.ToInt32(pEndCol)  - 1;

		    // Image names are appended straight to this folder, so it must end with a backslash.
		    if (!pPathImage.EndsWith("\\"))
		    {
			    pPathImage += "\\";
		    }

		    // Only a start past the end is rejected. Rows or columns past the grid's size are
		    // simply not visited.
		    if (row > maxrow)
		    {
			    throw new Exception("Impostazione ERRATA del range delle celle riga iniziale " + (row+1) + " riga finale " + (maxrow+1));
		    }
		    if (col > maxcol)
		    {
			    throw new Exception("Impostazione ERRATA del range delle celle colonna iniziale " + (col+1) + " colonna finale " + (maxcol+1));
		    }

		    for (int i = 0; i < Rows.Count; i++)
		    {
			    if ((i >= row) && (i <= maxrow))
			    {
				    for (int j=0; j < Columns.Count; j++)
				    {
					    if ((j >= col) && (j <= maxcol))
					    {
						    int		dimValue = pSetValue.Length;
						    // Each array is checked on its own, so a shorter array just stops
						    // applying its attribute while the others go on.
						    if (indexText < dimValue)
						    {
							    // For text, an empty entry leaves the cell as it is, and
							    // "<<NULL>>" in any case empties it.
							    if (pSetValue[indexText] != "")
							    {
								    if (String.Compare(pSetValue[indexText], "<<NULL>>", true) != 0)
								    {
									    Rows[i].Cells[j].Value = pSetValue[indexText];
									    // se la cella è attiva devo agire anche il contenuto della casella di edit
									    // in caso contrario il dato nella cella viene riportato a
									    // fine editing con il valore della casella di edit
									    if (CurrentCell != null && CurrentCell.RowIndex == i && CurrentCell.ColumnIndex == j && EditingControl != null)
									    {
										    EditingControl.Text = pSetValue[indexText];
									    }
								   } 
								    else
								    {
									    Rows[i].Cells[j].Value = "";
								    }
							    }
						    }

						    dimValue = pImageValue.Length;
						    if (indexText < dimValue)
						    {
							    // For images the rules are reversed: an empty entry or a missing
							    // file clears the image, and "<<NULL>>" leaves it. Any entry other
							    // than "<<NULL>>" that falls on a cell of a non-image column
							    // throws from SetCellImage or ResetCellImage.
							    if (pImageValue[indexText] != "")
							    {
								    if (String.Compare(pImageValue[indexText], "<<NULL>>", true) != 0)
								    {
									    if (File.Exists(pPathImage + pImageValue[indexText]))
									    {
										    SetCellImage(i, j, Image.FromFile(pPathImage + pImageValue[indexText]));
									    } 
									    else
									    {
									      ResetCellImage(i, j);
									    }
								    }
							    }
							    else
							    {
								    ResetCellImage(i, j);
							    } 
						    }

						    dimValue = pSetForeColor.Length;
						    if (indexText < dimValue)
						    {
							    // An empty color entry resets the cell to the grid's color,
							    // "<<NULL>>" leaves it, and any other entry is read as a color
							    // name.
							    if (pSetForeColor[indexText] != "")
							    {
								    if (String.Compare(pSetForeColor[indexText], "<<NULL>>", true) != 0)
								    {
									    SetCellForeGround(i, j, Color.FromName(pSetForeColor[indexText]));
								    }
							    }
							    else 
							    {
		                      // The reset writes an explicit cell color, and a cell's own Style
		                      // outranks row and column defaults. After this, SetRowForeGround or
		                      // SetColumnForeGround no longer shows on that cell.
		                      SetCellForeGround(i, j, this.ForeColor);
							    }
						    } 

						    dimValue = pSetBackGroundColor.Length;
						    if (indexText < dimValue)
						    {
							    if (pSetBackGroundColor[indexText] != "")
							    {
								    if (String.Compare(pSetBackGroundColor[indexText], "<<NULL>>", true) != 0)
								    {
									    SetCellBackGround(i, j, Color.FromName(pSetBackGroundColor[indexText]));
								    }
							    }
							    else 
							    {
		                      SetCellBackGround(i, j, this.DefaultCellStyle.BackColor);
							    }
						    } 
						    // The index advances once per cell in the range, whether or not any
						    // array had an entry for it.
						    indexText++;
					    }
					    else
					    {
						    // Columns past maxcol cannot be in range, so the inner loop stops
						    // there; the row loop below does the same past maxrow.
						    if (j > maxcol) break;
					    }
				    }
			    }
			    else
			    {
				    if (i > maxrow) break;
			    }
		    }
		    // Repaints once after the whole range, so new colors and images show together.
		    this.Invalidate();
	    }//SetValueCellRange

		/// <summary>
		/// Metodo SetCellBackGround
		/// </summary>
		public  void    SetCellBackGround  (Int32 pRow, Int32 pCol, Color pColor)
	    {
		    // The cell's own Style takes precedence over the row and column defaults set by the
		    // methods below.
		    Rows[pRow].Cells[pCol].Style.BackColor = pColor;
	    }//SetCellBackGround

		/// <summary>
		/// Metodo SetCellForeGround
		/// </summary>
	    public  void    SetCellForeGround  (Int32 pRow, Int32 pCol, Color pColor)
	    {
		    Rows[pRow].Cells[pCol].Style.ForeColor = pColor;
	    }//SetCellForeGround

		/// <summary>
		/// Metodo SetRowBackGround
		/// </summary>
	    public  void    SetRowBackGround   (Int32 pRow, Color pColor)
	    {
		    // Row defaults outrank column defaults but not a cell's own Style.
		    Rows[pRow].DefaultCellStyle.BackColor = pColor;
	    }//SetRowBackGround

		/// <summary>
		/// Metodo SetRowForeGround
		/// </summary>
	    public  void    SetRowForeGround   (Int32 pRow, Color pColor)
	    {
		    Rows[pRow].DefaultCellStyle.ForeColor = pColor;
	    }//SetRowForeGround
	    
		/// <summary>
		/// Metodo SetColumnForeGround
		/// </summary>
	    public  void    SetColumnForeGround(Int32 pColumn, Color pColor)
	    {
		    Columns[pColumn].DefaultCellStyle.ForeColor = pColor;
	    }//SetColumnForeGround

		/// <summary>
		/// Metodo SetColumnBackGround
		/// </summary>
	    public  void    SetColumnBackGround(Int32 pColumn, Color pColor)
	    {
		    Columns[pColumn].DefaultCellStyle.BackColor = pColor;
	    }//SetColumnBackGround

		/// <summary>
		/// Metodo SetCellImage
		/// </summary>
	    public  void    SetCellImage       (int pRow, int pColumn, Image pImage)
	    {
		    // The column type is checked rather than the cell. The error message gives 1-based
		    // positions, matching SetValueCellRange's input.
		    if (!(Columns[pColumn] is DataGridViewImageColumn))
		    {
			    throw new	Exception("Impossibile visualizzare l'immagine: riga " + (pRow + 1) + " colonna " + (pColumn+1) + " non di tipo image (" + VALLAREXDataGridView.IMAGE + ")");
		    }
		    Rows[pRow].Cells[pColumn].Value = pImage;
	    }//SetCellImage
	    
		/// <summary>
		/// Metodo ResetCellImage
		/// </summary>
	    public  void    ResetCellImage	(int pRow, int pColumn)
	    {
		    if (!(Columns[pColumn] is DataGridViewImageColumn))
		    {
			    throw new	Exception("Impossibile eliminare l'immagine: riga " + (pRow + 1) + " colonna " + (pColumn+1) + " non di tipo image (" + VALLAREXDataGridView.IMAGE + ")");
		    }
		    // In columns built by AddColumn, a null value draws as empty because of the null
		    // NullValue set there.
		    DataGridViewImageCell	cell = (DataGridViewImageCell)Rows[pRow].Cells[pColumn];
		    cell.Value =  null;
	    }//ResetCellImage    
	    
		/// <summary>
		/// Metodo SetColumnImage
		/// CAMPO DataGridViewColumn image
		/// </summary>
	    public  void    SetColumnImage     (int pColumn, Image pImage)
	    {
		    if (!(Columns[pColumn] is DataGridViewImageColumn))
		    {
			    throw new	Exception("Impossibile visualizzare l'immagine: colonna " + (pColumn + 1) + " non di tipo image (" + VALLAREXDataGridView.IMAGE + ")");
		    }
		    DataGridViewImageColumn	col = (DataGridViewImageColumn)Columns[pColumn];
		    // This changes the column-level Image, not the Value of any existing cell.
		    col.Image = pImage;
	    }//SetColumnImage
	    
		/// <summary>
		/// Metodo ResetColumnImage
		/// </summary>
	    public  void    ResetColumnImage	(int pColumn)
	    {
		    if (!(Columns[pColumn] is DataGridViewImageColumn))
		    {
			    throw new	Exception("Impossibile eliminare l'immagine: colonna " + (pColumn + 1) + " non di tipo image (" + VALLAREXDataGridView.IMAGE + ")");
		    }
		    DataGridViewImageColumn	col = (DataGridViewImageColumn)Columns[pColumn];
		    col.Image = null;
	    }//ResetColumnImage    

		/// <summary>
		/// Metodo OnPaint
		/// </summary>
		protected override void OnPaint(PaintEventArgs pe)
		{
			base.OnPaint (pe);
		}//OnPaint

		/// <summary>
		/// Metodo OnFontChanged
		/// modifica dell'altezza dinamica delle righe
		/// </summary>
		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);

			// imposto le dimensioni delle righe in base al font impostato
			// 4 per avere 2 pixel sopra e 2 sotto
		 	DataGridViewRow	row = this.RowTemplate;
		 	// The cast truncates the font height, and 4 is added. For example, a height of 14.7
		 	// gives 14 + 4 = 18 pixels.
		 	row.Height = (int) this.Font.GetHeight() + 4;
			// The template sets the height of rows added later. The loop below resizes the rows
			// that already exist.
			RowTemplate = row;
		 	for (int	i=0; i < Rows.Count; i++)
		 	{
			 	Rows[i].Height = row.Height;
		 	}
		}//OnFontChanged
		#endregion Public Methods
	}//VALLAREXDataGridView
}
