using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.IO;

namespace VALLAREX.Windows.Forms
{
    /// <summary>
    /// Control that will act as container for each
    /// summary box added to the VALLAREXDataGridView
    /// </summary>
    public class SummaryControlContainer : Control
    {
        #region Field Members
        /// <summary>
        /// Hashtable containing mapping between 
        /// VallarexDataGridView  columns and VallarexReadOnlyTextBox
        /// controls
        /// </summary>
        private Hashtable sumBoxHash;

        /// <summary>
        /// Reference of the VALLAREXDataGridViewSummary 
        /// </summary>
        private DataGridView dgvSum;

        /// <summary>
        /// Save initial height of the SummaryControlContainer
        /// </summary>
        private int initialHeight;

        /// <summary>
        /// Save Starting index of the Summary columns
        /// </summary>
        private int startCol;

        /// <summary>
        /// Save Ending index of the Summary columns
        /// </summary>
        private int endCol;

        /// <summary>
        /// Save the SummaryControlContainer visiblility status
        /// </summary>
        private bool lastVisibleState;

        /// <summary>
        /// Array of value to set in the summary box
        /// </summary>
        private string[] summaryValue;

        /// <summary>
        /// Array of foreColor to set in the summary box
        /// </summary>
        private string[] summaryForeColor;

        /// <summary>
        /// Array of BackColor to set in the summary box
        /// </summary>
        private string[] summaryBackColor;

        /// <summary>
        /// Array of image path to set in the summary box
        /// </summary>
        private string[] immage;

        /// <summary>
        /// Array of value which designate if the element
        /// must be left aligned or not
        /// </summary>
        private string[] summaryTextAlign;

        /// <summary>
        /// Path of the image to set in the summary box
        /// </summary>
        private string immagePath;
        #endregion
        #region Property Members
        /// <summary>
        /// Property necessary to save the initial Height of
        /// the SummaryControlContainer -
        /// It raiss when the VALLAREXDataGridViewSummary try to change the height
        /// of the SummaryControlContainer
        /// </summary>
        public int InitialHeight
        {
            get
            {
                return initialHeight;
            }
            set
            {
                this.initialHeight = value;
            }
        }

        /// <summary>
        /// Property necessary to save the startColumn index
        /// </summary>
	    public int StartCol
	    {
		    get { return startCol;}
		    set { startCol = value;}
	    }

        /// <summary>
        /// Property necessary to save the endColumn index
        /// </summary>
        public int EndCol
	    {
		    get { return endCol;}
		    set { endCol = value;}
	    }
        /// <summary>
        /// Property necessary to save the last visible state -
        /// used to check and raise the visiblityChanged event
        /// </summary>
        public bool LastVisibleState
	    {
		    get { return lastVisibleState;}
		    set { lastVisibleState = value;}
	    }

        /// <summary>
        /// Property necessary to save the array value to set in the summary box
        /// </summary>
	    public string[] SummaryValue
	    {
		    get { return summaryValue;}
		    set { summaryValue = value;}
	    }
        /// <summary>
        /// Property necessary to save the array foreColor to set 
        /// in the summary box
        /// </summary>
	public string[] SummaryForeColor
	{
		get { return summaryForeColor;}
		set { summaryForeColor = value;}
	}
        /// <summary>
        /// Property necessary to save the array backColor to set 
        /// in the summary box
        /// </summary>
	    public string[] SummaryBackColor
	    {
		    get { return summaryBackColor;}
		    set { summaryBackColor = value;}
	    }
        /// <summary>
        /// Property necessary to save the array of image path to set 
        /// in the summary box
        /// </summary>
	public string[] Immage
	{
		get { return immage;}
		set { immage = value;}
	}
        /// <summary>
        /// Property necessary to save the array of elements 
        /// which designate if the element
        /// must be left aligned or not
        /// </summary>
	public string[] SummaryTextAlign
	{
		get { return summaryTextAlign;}
		set { summaryTextAlign = value;}
	}
        /// <summary>
        /// Property necessary to save the path where images are stored
        /// </summary>
	public string ImmagePath
	{
		get { return immagePath;}
		set { immagePath = value;}
	}
        #endregion

        #region Events
        /// <summary>
        /// Event raised each time the visible property 
        /// changes of the SummaryControlContainer
        /// </summary>
        public event EventHandler VisibilityChanged;
        
        #endregion
        #region Constructor(s)
        /// <summary>
        /// Main constructor -
        /// Attach all necessary event handlers to the 
        /// associate VallarexDataGridViewSummary
        /// </summary>
        /// <param name="dgvSum">
        /// The VallarexDataGridViewSummary that use and handle 
        /// the SummaryControlContainer
        /// </param>
        public SummaryControlContainer(VALLAREXDataGridViewSummary dgvSum) : this((DataGridView)dgvSum)
        {
            dgvSum.CreateSummary += new EventHandler(dgvSum_CreateSummary);
        }

        /// <summary>Attaches to any grid; the caller hooks the grid's CreateSummary event.</summary>
        protected SummaryControlContainer(DataGridView dgvSum)
        {
            // Fails at construction because every handler below reads dgvSum, and this container
            // has no other way to learn about the grid's columns.
            if (dgvSum == null)
            {
                throw (new Exception("VallarexDataGridViewSummary is null!"));
            }
            this.dgvSum = dgvSum;
            sumBoxHash = new Hashtable();
            // Column add, remove, reorder and CreateSummary rebuild every box, while scroll, width
            // and row-header changes only move the existing boxes.

            this.dgvSum.RowsAdded        += new DataGridViewRowsAddedEventHandler(dgvSum_RowsAdded);
            this.dgvSum.RowsRemoved      += new DataGridViewRowsRemovedEventHandler(dgvSum_RowsRemoved);
            this.dgvSum.CellValueChanged += new DataGridViewCellEventHandler(dgvSum_CellValueChanged);

            this.dgvSum.Scroll           += new ScrollEventHandler(dgvSum_Scroll);           
            this.dgvSum.ColumnWidthChanged+=new DataGridViewColumnEventHandler(dgvSum_ColumnWidthChanged);
            this.dgvSum.RowHeadersWidthChanged += new EventHandler(dgvSum_RowHeadersWidthChanged);

            // The container's own VisibleChanged is passed on as VisibilityChanged, which the grid
            // uses to resize itself.
            this.VisibleChanged += new EventHandler(SummaryControlContainer_VisibleChanged);

            this.dgvSum.ColumnAdded          += new DataGridViewColumnEventHandler(dgvSum_ColumnAdded);
            this.dgvSum.ColumnRemoved        += new DataGridViewColumnEventHandler(dgvSum_ColumnRemoved);
            this.dgvSum.ColumnStateChanged   += new DataGridViewColumnStateChangedEventHandler(dgvSum_ColumnStateChanged);
            this.dgvSum.ColumnDisplayIndexChanged += new DataGridViewColumnEventHandler(dgvSum_ColumnDisplayIndexChanged);
        }        
        #endregion
        #region Event Handlers



        /// <summary>
        /// Event raised when the displayed column change
        /// binded to the WDGS.
        /// the necessary operation is only a 
        /// recreation of all Summary box - This will resort
        /// the Summary box omdel to match the new displayed index
        /// column order NEEDED TO SAVE REMEMBER THAT ORDER.
        /// </summary>
        /// <param name="sender">
        /// sender of the event
        /// </param>
        /// <param name="e">
        /// Argument of the event
        /// </param>
        private void dgvSum_ColumnDisplayIndexChanged(Object sender, DataGridViewColumnEventArgs e)
        {
            // Boxes are created in display order, so a reorder needs a full rebuild and not just a
            // resize.
            this.reCreateSumBoxes();
        }

        /// <summary>
        /// Event raised when the column state changed
        /// binded to the WDGS.
        /// in this method we check if the col are frozen  and 
        /// resize the summarbox.
        /// </summary>
        /// <param name="sender">
        /// sender of the event
        /// </param>
        /// <param name="e">
        /// Argument of the event
        /// </param>
        private void dgvSum_ColumnStateChanged(Object sender, DataGridViewColumnStateChangedEventArgs e)
        {
            // This relies on reCreateSumBoxes having made a box for every column. For an unknown
            // key the Hashtable indexer returns null.
            if (e.StateChanged == DataGridViewElementStates.Frozen)
            {
                ((VALLAREXReadOnlyTextBox)sumBoxHash[e.Column]).IsFrozen = true;
            }
            // Frozen boxes ignore the horizontal offset in resizeSumBoxes, so positions are
            // recomputed right after the flag is set.
            this.resizeSumBoxes();
        }
        /// <summary>
        /// Event raised when a column   binded to the WDGS
        /// is removed
        /// In this method we recreate the sum box
        /// </summary>
        /// <param name="sender">
        /// sender of the event
        /// </param>
        /// <param name="e">
        /// Argument of the event
        /// </param>
        private void dgvSum_ColumnRemoved(Object sender, DataGridViewColumnEventArgs e)
        {
            this.reCreateSumBoxes();
        }

        /// <summary>
        /// Event raised when a column   binded to the WDGS
        /// is added
        /// In this method we recreate the sum box
        /// </summary>
        /// <param name="sender">
        /// sender of the event
        /// </param>
        /// <param name="e">
        /// Argument of the event
        /// </param>
        private void dgvSum_ColumnAdded(Object sender, DataGridViewColumnEventArgs e)
        {           
            this.reCreateSumBoxes();          
        }
        /// <summary>
        /// Event raised when a cell value changes
        /// </summary>
        /// <param name="sender">
        /// sender of the event
        /// </param>
        /// <param name="e">
        /// Argument of the event
        /// </param>
        private void dgvSum_CellValueChanged(Object sender, DataGridViewCellEventArgs e)
        {
        }
        /// <summary>
        /// Event raised when a row is added
        /// </summary>
        /// <param name="sender">
        /// sender of the event
        /// </param>
        /// <param name="e">
        /// Argument of the event
        /// </param>
        private void dgvSum_RowsAdded(Object sender, DataGridViewRowsAddedEventArgs e)
        {

        }
        /// <summary>
        /// Event raised when a row is removed
        /// </summary>
        /// <param name="sender">
        /// sender of the event
        /// </param>
        /// <param name="e">
        /// Argument of the event
        /// </param>
        private void dgvSum_RowsRemoved(Object sender, DataGridViewRowsRemovedEventArgs e)
        {

        }
        /// <summary>
        /// This is an handler that raise an other event - 
        /// "event chain" to manage the visibility change of the 
        /// SummaryControlContainer to the WDGS
        /// </summary>
        /// <param name="sender">
        /// sender of the event
        /// </param>
        /// <param name="e">
        /// Argument of the event
        /// </param>
        /// <remarks>
        /// If the lastVisibleState flag is  different from 
        /// the current visible flag then the 
        /// VisibleChanged will be raised!
        /// </remarks>
        private void SummaryControlContainer_VisibleChanged(Object sender, EventArgs e)
        {
            // Raises VisibilityChanged only when Visible differs from the state recorded at the
            // last raise. Repeated events with the same state are dropped.
            if (this.lastVisibleState != this.Visible)
            {
                this.OnVisiblityChanged(sender, e);
            }
        }

        /// <summary>
        /// Raise the VisibilityChanged event
        /// </summary>
        /// <param name="sender">
        /// sender of the event
        /// </param>
        /// <param name="e">
        /// Argument of the event
        /// </param>
        protected void OnVisiblityChanged(Object sender, EventArgs e)
        {
            // With no subscribers the event is skipped, but lastVisibleState is still updated
            // below.
            if (this.VisibilityChanged != null)
            {
                this.VisibilityChanged(sender, e);
            }
            // after the raising the lastVisiblestate is the current visible state 
            this.lastVisibleState = this.Visible;
        }
        /// <summary>
        /// Event raised from the WDGSdgvSum when a 
        /// Summary row is created/recreated/...
        /// Currently only a recreation of the box is 
        /// performed
        /// </summary>
        /// <param name="sender">
        /// sender of the event
        /// </param>
        /// <param name="e">
        /// Argument of the event
        /// </param>
        protected void dgvSum_CreateSummary(Object sender, EventArgs e)
        {
            this.reCreateSumBoxes();
        }
        /// <summary>
        /// Event raised when the scroll bar scrool 
        /// binded to the WDGS.
        /// we resize the summarybox.
        /// </summary>
        /// <param name="sender">
        /// sender of the event
        /// </param>
        /// <param name="e">
        /// Argument of the event
        /// </param>
        private void dgvSum_Scroll(Object sender, ScrollEventArgs e)
        {
            this.resizeSumBoxes();
        }
        /// <summary>
        /// Event raised when the column width change 
        /// binded to the WDGS.
        /// we resize the summarybox.
        /// </summary>
        /// <param name="sender">
        /// sender of the event
        /// </param>
        /// <param name="e">
        /// Argument of the event
        /// </param>
        private void dgvSum_ColumnWidthChanged(Object sender, DataGridViewColumnEventArgs e)
        {
          this.resizeSumBoxes();
        }
        /// <summary>
        /// Event raised when the  dataGridViewSum row header changed 
        /// binded to the WDGS.
        /// we resize the summarybox.
        /// </summary>
        /// <param name="sender">
        /// sender of the event
        /// </param>
        /// <param name="e">
        /// Argument of the event
        /// </param>
        private void dgvSum_RowHeadersWidthChanged(Object sender, EventArgs e)
        {
            this.resizeSumBoxes();
        }

        /// <summary>
        /// Event raised when the WDGS control is resized
        /// ove ridden by the parent de facto
        /// Here we only resize the controls inside it
        /// </summary>
        /// <param name="e">
        /// Argument of the event
        /// </param>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            this.resizeSumBoxes();
        }
        /// <summary>
        /// Event raised when the dataGridViewSummary is resized
        /// Here we resize the column and show eventualy some hidden box 
        /// and resize the last visible summary box
        /// </summary>
        /// <param name="sender">
        /// sender of the event
        /// </param>
        /// <param name="e">
        /// Argument of the event
        /// </param>
        private void dgvSum_Resize(Object sender, EventArgs e)
        {
            this.resizeSumBoxes();
        }
        #endregion
        #region Public Method
        /// <summary>
        /// This method refresh the value of all sum Boxes - 
        /// the information are taken from different array that
        /// are setted sequentially from the external class 
        /// </summary>
        /// <remarks>
        /// For syncronization purpose the value are setted 
        /// if and only if the ArrayElement.lenght > summaryIndex    
        /// that is: if the array don't contains value for that "Box" 
        /// no Changes are made.
        /// </remarks>
        public void RefreshSummary()
        {
            // summaryIndex counts only the columns inside startCol..endCol, so element 0 of each
            // array belongs to display position startCol. For example, startCol 2 and endCol 4 map
            // display positions 2, 3 and 4 to elements 0, 1 and 2.
            int      summaryIndex = 0;
            int columnBox = 0;
            // Walks all columns in display order, hidden ones included, so startCol and endCol
            // count hidden columns as well.
            foreach (DataGridViewColumn dgvCol in this.SortedColumns)
            {
                VALLAREXReadOnlyTextBox txtBox = (VALLAREXReadOnlyTextBox)this.sumBoxHash[dgvCol];
                if (columnBox >= this.startCol && columnBox <= this.endCol)
                {
                    // Every array must be non-null because its Length is read. A shorter array
                    // leaves the remaining boxes unchanged instead of failing.
                    int elementSize = this.summaryValue.Length;
                    // The value "<<NULL>>", compared ignoring case, means keep this box's current
                    // text.
                    if (summaryIndex < elementSize &&
                                     String.Compare(this.summaryValue[summaryIndex], "<<NULL>>",true) != 0 )
                    {
                        txtBox.Text = this.summaryValue[summaryIndex];
                        // The alignment array is read at summaryIndex + startCol, that is by
                        // absolute display position, so it needs at least endCol + 1 entries. Only
                        // "1" forces left alignment; any other value keeps the alignment taken
                        // from the column.
                        if (String.Compare(this.SummaryTextAlign[summaryIndex + this.startCol], "1",true) ==  0)
                        {
                            txtBox.TextAlign = HorizontalAlignment.Left;
                        }
                    }
                    // An empty string or "<<NULL>>" keeps the current colour. Any other text is
                    // resolved as a colour name by Color.FromName.
                    elementSize = this.summaryForeColor.Length;
                    if (summaryIndex < elementSize
                        && this.summaryForeColor[summaryIndex] != ""
                        && String.Compare(this.summaryForeColor[summaryIndex],"<<NULL>>",true) != 0)
                    {
                        txtBox.ForeColor = Color.FromName(this.summaryForeColor[summaryIndex]);
                    }
                    elementSize = this.summaryBackColor.Length;
                    if (summaryIndex < elementSize
                        && this.summaryBackColor[summaryIndex] != ""
                        && String.Compare(this.summaryBackColor[summaryIndex], "<<NULL>>",true) != 0)
                    {
                        txtBox.BackColor = Color.FromName(this.summaryBackColor[summaryIndex]);
                    }
                    // An empty string clears the image and "<<NULL>>" keeps it. A name is appended
                    // to immagePath with no separator added, and the image is cleared when that
                    // file does not exist.
                    elementSize = this.immage.Length;
                    if ( summaryIndex < elementSize)
                    {
                        if (this.immage[summaryIndex] != "")
                        {
                            if (String.Compare(this.immage[summaryIndex],"<<NULL>>", true) != 0)
                            {
                                if (File.Exists(this.immagePath + this.immage[summaryIndex]) )
                                {
                                    txtBox.ImgPath = this.immagePath + 
                                                     this.immage[summaryIndex];
                                }
                                else
                                    txtBox.ImgPath = null;
                            }
                        }
                        else
                            txtBox.ImgPath = null;
                    }

                    // Every box in the range is repainted, whether or not any of its values
                    // changed.
                    txtBox.Invalidate();
                    summaryIndex += 1;
                }
                columnBox += 1;
            }
        }
        #endregion
        #region Private Member
        /// <summary>
        /// Every time a "regeneration" of summaryBox
        /// is neccessary this method go steping all Grid Columns
        /// and recreate all sum Boxes - Needed when columns
        /// change positions (order) or the Width of the Grid
        /// is increased and so the subsequent controls of
        /// the summary should be visible!
        /// </summary>
        private void reCreateSumBoxes()
        {
            // Old boxes are taken out of Controls before the hash is cleared. Clearing first would
            // lose the references and leave the old boxes on screen.
            VALLAREXReadOnlyTextBox txtBox;
            // remove all control previous added before recreating all!
            foreach (Control c in this.sumBoxHash.Values)
            {
                this.Controls.Remove(c);
            }
            // clear all reference to the controls!
            this.sumBoxHash.Clear();
            int col = 0;
            // inizializzata una variabile contatore utilizzata come indice 
            // nella creazione dei totali
            foreach (DataGridViewColumn dgvCol in this.SortedColumns)
            {
                
                txtBox = new VALLAREXReadOnlyTextBox();
                // The column object is the key, so later lookups still find the right box after a
                // reorder.
                this.sumBoxHash.Add(dgvCol, txtBox);
                txtBox.Top = 0;
                // Only Top and Height are set here. X and Width are assigned by resizeSumBoxes at
                // the end.
                txtBox.Height = this.dgvSum.RowTemplate.Height;
                // copy the pattern of  the Grid 
                txtBox.BorderColor = this.dgvSum.GridColor;
                txtBox.Font        = this.dgvSum.Font;
                txtBox.BackColor   = this.dgvSum.DefaultCellStyle.BackColor;
                txtBox.ForeColor   = this.dgvSum.DefaultCellStyle.ForeColor;
                // The number format comes from the column's cell template style, and the alignment
                // from the column's default cell style.
                txtBox.FormatString = dgvCol.CellTemplate.Style.Format;
                txtBox.TextAlign   = TranslateGridColumnAligment(dgvCol.DefaultCellStyle.Alignment);            
                if (dgvCol.Frozen == true)
                {
                    txtBox.IsFrozen    = true;
                }
                // This is true only for the box of the column at the last display position, hidden
                // columns included.
                if (this.dgvSum.ColumnCount - col == 1)
                {
                    txtBox.IsLastColumn = true;
                }
                txtBox.BringToFront();
                this.Controls.Add(txtBox);
                col = col + 1;
            }
            // Positions can only be computed once every column has its box.
            this.resizeSumBoxes();
        }

        /// <summary>
        /// Translate the DataGridView Content Aligment in the 
        /// horizontal aligment
        /// </summary>
        /// <param name="aligment">
        /// DataGridView Content Aligment
        /// </param>
        /// <returns>
        /// The horizontal Aligment
        /// </returns>
        /// <remarks>
        /// I need only to discriminate if the DataGridView content
        /// is Left aligned or all other case
        /// </remarks>
        private static HorizontalAlignment TranslateGridColumnAligment(DataGridViewContentAlignment aligment)
        {
            // Center and NotSet alignments fall through to Left; only the three Right values map
            // to Right.
            if (aligment == DataGridViewContentAlignment.BottomLeft ||
			   aligment == DataGridViewContentAlignment.MiddleLeft ||
			   aligment == DataGridViewContentAlignment.TopLeft)
            {
               return HorizontalAlignment.Left;
            }
            if (aligment == DataGridViewContentAlignment.BottomRight ||
			   aligment == DataGridViewContentAlignment.MiddleRight ||
			   aligment == DataGridViewContentAlignment.TopRight)
            {
               return HorizontalAlignment.Right;
            }
            return HorizontalAlignment.Left;
        }
        /// <summary>
        /// Property to set and get all columns ordered to DisplayValue
        /// </summary>
        private List<DataGridViewColumn> SortedColumns
        {
            get
            {
                List<DataGridViewColumn> ret = new List<DataGridViewColumn>();
                // GetFirstColumn and GetNextColumn with the None filter visit every column in
                // DisplayIndex order. A grid with no columns yields an empty list.
                DataGridViewColumn col = this.dgvSum.Columns.GetFirstColumn(DataGridViewElementStates.None);
                if (col == null)
                {
                    return ret;
                }
                ret.Add(col);
                while ((col = this.dgvSum.Columns.
                                   GetNextColumn(col, DataGridViewElementStates.None,
                                                 DataGridViewElementStates.None)) != null)
                {
                    ret.Add(col);
                }
                return ret;
            }
        }
        /// <summary>
        /// resize al summaryBoxes from the 
        /// VALLAREXDataGridViewSummary -- When a scroll
        /// is performed it will be not resized
        /// and several controls may be hided
        /// </summary>
        private void resizeSumBoxes()
        {
            // suspend the layaut
            this.SuspendLayout();
            int initialSummaryStartingX;
            // if the relative hascollection is void
            // then noting should go down - only resumelayaut
            // will be executed by the finally block
            if (this.sumBoxHash.Count > 0)
            {
                try
                {
                    // evaluate the starting Position of the First
                    // Summary Box
                    if (this.dgvSum.RowHeadersVisible)
                    {
                        // (-1) is necessary when RowHeadersVisible
                        // is true
                        initialSummaryStartingX = this.dgvSum.RowHeadersWidth - 1;
                    }
                    else
                    {
                        initialSummaryStartingX = 0;
                    }
                    // initialSummaryStartingX stays fixed as the left edge of the data area.
                    // iniSummaryStartingX advances as the unscrolled X of each visible column.
                    int iniSummaryStartingX = initialSummaryStartingX;
                    int index = 0;
                    Rectangle oldRect;
                    foreach (DataGridViewColumn dgvCol in this.SortedColumns)
                    {
                        // Take the Summary Box relative to
                        // the column processed
                        VALLAREXReadOnlyTextBox sumBox = (VALLAREXReadOnlyTextBox)this.sumBoxHash[dgvCol];
                        // Perform only if the Summary Box is
                        // Not null --> i.e. effectively created
                        if (sumBox != null)
                        {
                            oldRect = sumBox.Bounds;
                            // A hidden column is skipped before the running X advances, because it
                            // takes no space in the grid.
                            if (dgvCol.Visible == false)
                            {
                                sumBox.Visible = false;
                                continue;
                            }
                            int startSummaryBoxX;
                            // Frozen boxes ignore HorizontalScrollingOffset, the same way frozen
                            // grid columns stay in place while the grid scrolls.
                            if (sumBox.IsFrozen == true)
                            {
                                startSummaryBoxX = iniSummaryStartingX;
                            }
                            else
                            {
                                startSummaryBoxX = iniSummaryStartingX -
                                    this.dgvSum.HorizontalScrollingOffset;
                            }
                            int summaryWidth = dgvCol.Width + (index == 0 ? 0 : 0);
                            // A box scrolled partly under the row headers is clipped at their
                            // edge. For example, edge 40, start 10 and width 100 give start 40 and
                            // width 70.
                            if (startSummaryBoxX < initialSummaryStartingX)
                            {
                                summaryWidth -= (initialSummaryStartingX - startSummaryBoxX);
                                startSummaryBoxX = initialSummaryStartingX;
                            }
                            // if we are going out the Summary Box
                            // correct the width of the box
                            if (startSummaryBoxX + summaryWidth > this.Width)
                            {
                                summaryWidth = this.Width - startSummaryBoxX;
                            }
                            // if the Width go under the threshold
                            // 2 * 2 (margin) + 1 visible Ok
                            // than is better to hide it
                            if (summaryWidth < 4)
                            {
                                if (sumBox.Visible == true)
                                {
                                    sumBox.Visible = false;
                                }
                            }
                            else
                            {
                                // SetBounds is called only on a real change, and only X and Width
                                // are passed, so Top and Height stay as set at creation.
                                if (sumBox.Left != startSummaryBoxX || sumBox.Width != summaryWidth)
                                {
                                    sumBox.SetBounds(startSummaryBoxX, 0, summaryWidth, 0,
                                                     BoundsSpecified.X | BoundsSpecified.Width);
                                }
                                // set if neccesary the summary Box visible
                                if (sumBox.Visible == false)
                                {
                                    sumBox.Visible = true;
                                }
                            }
                            // evaluate the starting position of the next summary 
                            // control...
                            // added each time a column is shown
                            iniSummaryStartingX += dgvCol.Width +
                                                   (index == 0 ? 0 : 0);
                            // A box is repainted here only when its bounds moved or changed size.
                            if (oldRect != sumBox.Bounds)
                            {
                                sumBox.Invalidate();
                            }
                        }
                        index += 1;
                    }
                    return;
                }
                // in any case (exception thrown or not ) a resume
                // of the "layout" must be performed!
                finally
                {
                    // resume the layaut
                    this.ResumeLayout();
                }
            }
        }
        #endregion
    }
}
