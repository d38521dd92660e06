using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace VALLAREX.Windows.Forms
{
    /// <summary>
    /// Conrol VALLAREXDataGridView plus Summary Grid attached below
    /// </summary>
    public class VALLAREXDataGridViewSummary : VALLAREXDataGridView, ISupportInitialize, IWKIControl
    {
        #region Field Members
        /// <summary>Private Member to store the space between the grid and the summary row</summary>
        int summaryRowSpace;

        /// <summary>Private Member to store if the summaryrows is visible or not"</summary>
        bool summaryRowVisible;

        /// <summary>Private Member to store the summary row Format myFormat[Col,Type] | myFormat[Col,Space]</summary>
        string[] summaryRowSispacFormat;

        /// <summary>Private Member to represent the HScrollBar used to mime the scroll of the wiki grid datgridview</summary>
        HScrollBar hScrollBar;

        /// <summary>Private Member to represent the summaryContainerControl</summary>
        SummaryControlContainer summaryControl = null;

        /// <summary>Private Member to represent the Panel that contains all VALLAREX DataGridView Summary</summary>
        System.Windows.Forms.Panel panel;

        /// <summary>Private Member to represent a control used as reference of the vallarex data grid view</summary>
        System.Windows.Forms.TextBox refBox;

        /// <summary>Count of the Frozen columns</summary>
        int numberoffrozenColumn;

        /// <summary>Count of the columns width</summary>
        int columnsWidth;
        #endregion
        #region Property Members

        /// <summary>Public member to get/set the space between the Grid and the summary row</summary>
        public int SummaryRowSpace
        {
            get { return summaryRowSpace; }
            set { summaryRowSpace = value; }
        }

        /// <summary>Public member to get/set if the SummaryRow is visible or not</summary>
        public bool SummaryRowVisible
        {
            get { return summaryRowVisible; }
            set
            {
                summaryRowVisible = value;
                // The container's VisibleChanged then leads to summaryControl_VisibilityChanged,
                // which resizes the grid and switches its scroll bars.
                if (this.summaryControl != null)
                {
                    this.summaryControl.Visible = value;
                }

            }
        }

        /// <summary>Public member to get/set the space between the Grid and the summary row format
        /// each format may contain Type(Number, String) and space between grids</summary>
        public string[] SummaryRowSispacFormat
        {
            get { return summaryRowSispacFormat; }
            set { summaryRowSispacFormat = value; }
        }
        #endregion
        #region Events
        /// <summary>
        /// Event raised when create a Summary Boxes
        /// </summary>
        public event EventHandler CreateSummary;

        private bool _gridVisible = true;
        protected string _layoutContainer = "";
        #endregion

        #region Constructor(s)


        /// <summary>
        /// Empty Constructor
        /// </summary>
        public VALLAREXDataGridViewSummary()
        {
            // refBox is never added to any control. Its default Height is the summary row height
            // and also places the scroll bar.
            InitializeComponent();
            // initialize the reference textBox 
            // the reference textBox is used to emulate
            // if the vallarexDGW has headerText or not
            this.refBox = new TextBox();
            this.panel = new System.Windows.Forms.Panel();

            // construct HScrollBar
            this.hScrollBar = new HScrollBar();
            // The container subscribes to this grid's column and width events in its constructor.
            // Because that happens before the handlers below are attached, its handlers run first
            // for the same events.
            this.summaryControl = new SummaryControlContainer(this);
            this.summaryControl.VisibilityChanged   += new EventHandler(summaryControl_VisibilityChanged);
            // Attach HScrollBar Event Handler
            this.VisibleChanged += new EventHandler(VALLAREXDataGridViewSummary_VisibleChanged);
            this.Resize    += new EventHandler(DataGridControlSum_Resize);
            this.RowHeadersWidthChanged += new EventHandler(DataGridControlSum_Resize);
            this.ColumnWidthChanged +=new DataGridViewColumnEventHandler(DataGridControlSum_ColumnWidthChanged);
            this.ColumnAdded        +=new DataGridViewColumnEventHandler(DataGridControlSum_ColumnAdded);
            this.ColumnRemoved      +=new DataGridViewColumnEventHandler(DataGridControlSum_ColumnRemoved);
            this.ColumnStateChanged +=new DataGridViewColumnStateChangedEventHandler(DataGridControlSum_ColumnStateChanged);


	        this.hScrollBar.Scroll += new ScrollEventHandler(hScrollBar_Scroll);
	        this.hScrollBar.VisibleChanged += new EventHandler(hScrollBar_VisibleChanged);

            this.hScrollBar.Top    += this.summaryControl.Bottom;
	        // A Maximum of 0 means the scroll range has not been computed yet; resizeHScrollBar
	        // fills it from columnsWidth when it finds 0.
	        this.hScrollBar.Minimum = 0;
	        this.hScrollBar.Maximum = 0;
	        this.hScrollBar.Value   = 0;

            // start by "0"
            this.numberoffrozenColumn   = 0;
        }
        #endregion

        #region set Method

        /// <summary>
        /// pStartCol and pEndCol are 1-based display positions passed as text, and Convert.ToInt32
        /// throws FormatException on non-numeric text. pPathImage and all the arrays must be
        /// non-null.
        /// </summary>
        public void SetValueSummary(string pStartRow   , string pStartCol  , string pEndRow        , string pEndCol,
                                     string pPathImage , string[] pSetValue, string[] pImageValue   , string[] pSetForeColor,
                                     string[] pSetBackGroundColor, string[] pSetTextAlign   )
        {
            // index the start col and the endCol in relation to the SummaryBoxHash
            int iniCol = Convert.ToInt32(pStartCol) - 1;
            // For example, "3" and "5" give StartCol 2 and EndCol 4.
            int endCol = Convert.ToInt32(pEndCol) - 1;
            // A trailing backslash is ensured because RefreshSummary joins the path and the image
            // name directly.
            if (!pPathImage.EndsWith(@"\"))
                pPathImage += @"\";
            // All arrays are stored first, because RefreshSummary reads them together at the end.
            this.summaryControl.SummaryValue = pSetValue;
            this.summaryControl.StartCol = iniCol;            
	        this.summaryControl.EndCol = endCol;
            this.summaryControl.SummaryForeColor = pSetForeColor;
            this.summaryControl.SummaryBackColor = pSetBackGroundColor;
            this.summaryControl.ImmagePath = pPathImage;
            this.summaryControl.Immage = pImageValue;
            this.summaryControl.SummaryTextAlign = pSetTextAlign;
            this.summaryControl.RefreshSummary();
        }

        #endregion
        #region Event Dispatcher(s)
        private void VALLAREXDataGridViewSummary_VisibleChanged(Object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Get the Name of the container
        /// </summary>
        public string GetLayoutContainer()
        {
            return (this._layoutContainer);
        }

        public void SetLayoutContainer(string pValue)
        {
            this._layoutContainer = pValue;
        }

        private void DataGridControlSum_ColumnRemoved(Object sender, DataGridViewColumnEventArgs e)
        {
            // The total width of the visible columns becomes the scroll range in pixels, so it is
            // recomputed on every column change.
            this.calculateColumnsWidth();
            this.summaryControl.Width = this.columnsWidth;
            this.hScrollBar.Maximum = Convert.ToInt32(this.columnsWidth);
            this.resizeHScrollBar();
            // if the column is frozen the 
            // numberoffrozenColumn is decreasxed by 1
            if (e.Column.Frozen)
                this.numberoffrozenColumn -= 1;
        }

        private void DataGridControlSum_ColumnAdded(Object sender, DataGridViewColumnEventArgs e)
        {
            // Same recalculation as on removal. The container's own ColumnAdded handler has
            // already rebuilt the boxes.
            this.calculateColumnsWidth();
            this.summaryControl.Width = this.columnsWidth;
            this.hScrollBar.Maximum = Convert.ToInt32(this.columnsWidth);
            this.resizeHScrollBar();
            // if the column is frozen the 
            // numberoffrozenColumn is increased by 1
            if (e.Column.Frozen)
                this.numberoffrozenColumn += 1;
        }

        private void DataGridControlSum_ColumnStateChanged(Object sender, DataGridViewColumnStateChangedEventArgs e)
        {
            if (e.StateChanged == DataGridViewElementStates.Frozen)
                this.numberoffrozenColumn += e.Column.Frozen ? 1 : -1;
        }

        private void calculateColumnsWidth()
        {
            // Fill columns count at MinimumWidth because their real width follows the client area,
            // and hidden columns add nothing. For example, a 100-pixel column plus a Fill column
            // with MinimumWidth 5 gives 105.
            columnsWidth = 0;
            for (int i = 0; i < this.ColumnCount; i++)
            {
                if (this.Columns[i].Visible)
                {
                    if (this.Columns[i].AutoSizeMode == DataGridViewAutoSizeColumnMode.Fill)
                    {
                        columnsWidth += this.Columns[i].MinimumWidth;
                    }
                    else
                    {
                        columnsWidth += this.Columns[i].Width;
                    }
                }
            }
        }

        private void hScrollBar_Scroll(Object sender, ScrollEventArgs e)
        {
            int newValue;
                // Turns the bar's pixel value into a column index by assuming equal widths,
                // Maximum / Columns.Count pixels per column. For example, Maximum 600, 6 columns
                // and NewValue 250 give 2.5, which Convert.ToInt32 rounds to 2.
                newValue = Convert.ToInt32(Convert.ToDouble(e.NewValue) / (Convert.ToDouble(this.hScrollBar.Maximum) / Convert.ToDouble(this.Columns.Count)));
                // the scroll must consider the number of frozen icolumns
                // and each columns arer scrolling "NOT" frozen - just adjust
                // the newValue by the number of frozen column!
                newValue += this.numberoffrozenColumn;
                // The bounds check stops indexing past the last column. Frozen targets are skipped
                // because FirstDisplayedScrollingColumnIndex must name a scrolling column.
                if (newValue < this.Columns.Count && !this.Columns[newValue].Frozen)
                {
                    this.FirstDisplayedScrollingColumnIndex = newValue;
                }
                // force to repaint the grid ==> this will cause
                // also the Summary Boxes to be refreshed!
                this.Invalidate();
        }
        #endregion
        #region Private Method(s)

        /// <summary>
        /// RaiseS the CreateSummary event when the sub classes 
        /// will finalize the creation of the Necessary SummaryBox in the actual
        /// VallarexDataGridViewSummary
        /// </summary>
        public void CreateSummaryRow()
        {
            this.OnCreateSummary(this, EventArgs.Empty);
        }

        /// <summary>
        /// On this Grid tell that a refresh of the Relative summaryboxes
        /// is necessary
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">argument</param>
        private void OnCreateSummary(Object sender, EventArgs e)
        {
            if (this.CreateSummary != null)
            {
                this.CreateSummary(sender, e);
            }
        }

        /// <summary>
        /// Every time a repaint or change of the VallarexDataGrid is
        /// performed , this method should ne called to adjust the Top
        /// Position of the SummaryControlContainer
        /// </summary>
        private void adjustSumControlToGrid()
        {
            if ((this.summaryControl == null) || 
                (this.Parent == null))
            {
                return;
            }
            
                // The container sits summaryRowSpace pixels below the grid and takes the grid's
                // left edge and width.
                this.summaryControl.Top = (this.Height + 
                                               this.summaryRowSpace); 
                this.summaryControl.Left = this.Left;
                this.summaryControl.Width = this.Width;
        }
        /// <summary>
        /// This is a variant of the adjustSumControl
        /// to the Grid  - This method should Adjust the 
        /// SummaryControlContainer height to actual size
        /// of the Horizontal Scroll bar
        /// </summary>
        private void adjustScrollbarToSummaryControl()
        {
            if (this.Parent != null)
            {
                // The bar sits 2 pixels below the summary row height, under the boxes inside the
                // container.
                this.hScrollBar.Top = this.refBox.Height + 2;
                this.hScrollBar.Width = this.Width;
                this.hScrollBar.Left = this.Left;
                this.resizeHScrollBar();
            }
        }
        /// <summary>
        /// Everytime a Change will cause the necessity to resize the Horizontal ScrollBar 
        /// The columnWidth Property must be already calculated!
        /// </summary>
        private void resizeHScrollBar()
        {


            // columnsWidth must already be current, because it decides both visibility and the
            // range.
            int VerticalScrollBarWith = 0;
            if (this.VerticalScrollBar.Visible)
            {
                VerticalScrollBarWith = this.VerticalScrollBar.Width;
            }
            int effRowHeadersWidth = this.RowHeadersVisible ? this.RowHeadersWidth : 0;
            if (this.columnsWidth > 0)
            {
                // should be only 1 or 2 times necessary to execute this
                // code statement in the application - so low probablity that 
                // this to generate overhead!
			    if (this.hScrollBar.Maximum == 0)
			    {
				    this.hScrollBar.Maximum = this.columnsWidth;
			    }
			    // This is the visible data width as a percentage of Maximum. For example, client
			    // 500, row headers 40 and vertical bar 17 give 443; with Maximum 886 that is 50.
			    int percentage = Convert.ToInt32(Convert.ToDouble(this.ClientSize.Width - this.RowHeadersWidth - VerticalScrollBarWith)
                                                                    / (Convert.ToDouble(this.hScrollBar.Maximum) / 100));
			    // The bar is hidden when all columns plus the row headers fit inside the client
			    // width.
			    if (percentage > 100 || (this.columnsWidth + effRowHeadersWidth) < this.ClientSize.Width)
			    {
				    // make the scroll invisible
				    if (this.hScrollBar.Visible)
				    {
					    this.hScrollBar.Visible = false;
				    }
			    }
			    else
			    {
				    if (percentage > 0 )
				    {
					    if (!this.hScrollBar.Visible)
					    {
						    this.hScrollBar.Visible = true;
					    }
					    // Maximum is divided by 100 first in integers. With Maximum 886 and 50
					    // percent that gives 8 * 50 = 400, and SmallChange becomes 20.
					    this.hScrollBar.LargeChange = this.hScrollBar.Maximum / 100 * percentage;
					    this.hScrollBar.SmallChange = this.hScrollBar.LargeChange / 20 ;
				    }
			    }
            }
        }       

        /// <summary>
        /// Event raised when the control VallarexDataGrid Summary
        /// is resized - Not the best approach - should be better to suspend
        /// the layout
        /// </summary>
        /// <param name="sender">
        /// sender of event
        /// </param>
        /// <param name="e">
        /// arguments
        /// </param>
        private void DataGridControlSum_Resize(Object sender, EventArgs e)
        {
			// Before changeParent has moved the grid into its panel there is no layout to adjust,
			// so nothing runs while Parent is null.
			if (this.Parent != null)
   			{
				this.calculateColumnsWidth();
				this.resizeHScrollBar();
				this.adjustSumControlToGrid();
				this.adjustScrollbarToSummaryControl();
			}
        }

        /// <summary>
        /// Event raised when the control VallarexDataGrid Summary Width
        /// is resized - Not the best approach - should be better to suspend
        /// the layout
        /// </summary>
        /// <param name="sender">
        /// sender of event
        /// </param>
        /// <param name="e">
        /// arguments
        /// </param>
        /// <remarks>
        /// This is not the best approach to adjust all
        /// the resize operations!! should be better to 
        /// suspend the layout of the control and perform
        /// only one time the corresponding layout operation!
        /// </remarks>
        private void DataGridControlSum_ColumnWidthChanged(Object sender, EventArgs e)
        {
			if (this.Parent != null)
			{
				// Same sequence as on resize, since a column width change alters both the scroll
				// range and the bar.
				this.calculateColumnsWidth();
				this.hScrollBar.Maximum = Convert.ToInt32(this.columnsWidth);
				this.resizeHScrollBar();
				this.adjustSumControlToGrid();
				this.adjustScrollbarToSummaryControl();
			}
        }

        private void hScrollBar_VisibleChanged(Object sender, EventArgs e)
        {
			// When the bar shows, the container's height is InitialHeight plus the bar's height,
			// and the grid takes what is left of the panel. For example, panel 300, initial 20,
			// bar 17 and space 2 give a container of 37 and a grid of 261.
			if (this.Parent != null && this.Parent.Visible)
			{
				int actSummaryControlHeight;
				if (this.hScrollBar.Visible)
				{
					actSummaryControlHeight = this.summaryControl.InitialHeight +
											   this.hScrollBar.Height;
				}
				else
				{
					actSummaryControlHeight = this.summaryControl.InitialHeight;
				}
				// Se l'altezza di sumControl è cambiata aggiorna l'oggetto
				// Se la summaryRow è visible
				if (this.summaryControl.Height != actSummaryControlHeight && this.summaryControl.Visible)
				{
					this.summaryControl.Height = actSummaryControlHeight;
					this.Height = this.panel.Height - this.summaryControl.Height - this.summaryRowSpace;
				}
			}
        }
        /// <summary>
        /// When the summaryControlContainer raise the VisibiltyChanged event accordingly 
        /// we will changed the other properties to emulate the 
        /// "BINDING" between between the two controls
        /// </summary>
        /// <param name="sender">
        /// sender of the event
        /// </param>
        /// <param name="e">
        /// Argument of the event
        /// </param>
        private void summaryControl_VisibilityChanged(Object sender, EventArgs e)
        {

            // When the row is hidden the grid fills the panel and uses its own horizontal bar.
            // When shown, the grid keeps only its vertical bar because horizontal scrolling moves
            // to hScrollBar.
            if (!this.summaryControl.Visible)
            {
                // set the grid height to the height of 
                // the panel container
                // set the grid scroll bars to the value
                // used when the StickyGrid is invisible
                this.ScrollBars = ScrollBars.Both;
                this.Height = this.panel.Height;

            }
            else
            {
                // resize the grid height to the height of 
                // the panel container
                this.Height = this.panel.Height -
                              this.summaryControl.Height -
                              this.summaryRowSpace;
                // set the grid scroll bars to the value
                // used when the StickyGrid is visible
                this.ScrollBars = ScrollBars.Vertical;

            }
        }
        /// <summary>
        /// Method to add all necessary scaffold 
        /// acording to the design paradigm "SummaryBox"
        /// </summary>
        /// <remarks>
        /// Here there's the right container to move?
        /// the summaryControl to or the datatable to move by ?
        /// the summary control 
        /// </remarks>
        private void changeParent()
        {
            // this is a quickly changeparent that will
            // work well will the bounds and fixed properties
            // setted at design time .. maybe it should not be sufficient
            if (!this.DesignMode && this.Parent != null)
            {
                // set the initial height of the control
                this.summaryControl.InitialHeight = this.refBox.Height;
                // InitialHeight is the base height that hScrollBar_VisibleChanged adds the bar's
                // height to.
                this.summaryControl.Height = this.summaryControl.InitialHeight;
                // set the summaryControl backcolor to the WHITE (that will appear as
                // transparent at end and "none" foreColor
                this.summaryControl.BackColor = Color.White;
                this.summaryControl.ForeColor = Color.Transparent;
                this.summaryControl.RightToLeft = this.RightToLeft;

                // panel initial size and margin
                this.panel.Bounds = this.Bounds;
                // The panel takes over the grid's bounds, docking, anchoring, spacing and border,
                // so the pair fills the place the grid had. The grid is then reset to the panel's
                // origin with no margin or padding.
                this.panel.BackColor = this.BackgroundColor;
                this.panel.Dock = this.Dock;
                this.panel.Anchor = this.Anchor;
                this.panel.Padding = this.Padding;
                this.panel.Margin = this.Margin;
                this.panel.Top = this.Top;
                this.panel.Left = this.Left;
                this.panel.BorderStyle = this.BorderStyle;
                this.Margin = new Padding(0);
                this.Padding = new Padding(0);
                this.Top = 0;
                this.Left = 0;
                
                // the panel become the main container
                // of the sticky grid and the summaryControl

                // the summaryControl will be "docked" to the bottom 
                this.summaryControl.Dock = DockStyle.Bottom;

                // the datagrid view will be placed on the "FIll" mode
                this.Dock = DockStyle.Fill;

                // take the parent ( or container)
                Control parent;
                // Inside a TableLayoutPanel the panel must take the grid's cell and spans. These
                // are read before the grid is removed, because removing it drops them.
                if (this.Parent is TableLayoutPanel)
                {
                    TableLayoutPanel parentType = this.Parent as TableLayoutPanel;
                    int rowSpan, colSpan;
                    TableLayoutPanelCellPosition position = parentType.GetCellPosition(this);
                    rowSpan = parentType.GetRowSpan(this);
                    colSpan = parentType.GetColumnSpan(this);
                    parentType.Controls.Remove(this);
                    parentType.Controls.Add(this.panel, position.Column, position.Row);
                    parentType.SetRowSpan(this.panel, rowSpan);
                    parentType.SetColumnSpan(this.panel, colSpan);
                }
                else
                {
                    // For any other parent the panel is added with the bounds copied from the grid
                    // above.
                    parent = this.Parent;
                    parent.Controls.Remove(this);
                    parent.Controls.Add(this.panel);
                }
                // set the borderStyle to none
                // the border Style will be managed by
                // the containg panel
                this.BorderStyle = BorderStyle.None;

                // panel will be controlled by the container
                this.panel.BringToFront();
                // put the hScrollBar in the appropriate postion
                // inside the summaryControl
                this.hScrollBar.Top = this.refBox.Height + 2;
                this.hScrollBar.Width = this.Width;
                this.hScrollBar.Left = this.Left;
                // The scroll bar belongs to the summary container, so it docks to the bottom
                // together with the boxes.
                this.summaryControl.Controls.Add(this.hScrollBar);
                this.hScrollBar.BringToFront();

                // add the grid to the panel
                this.panel.Controls.Add(this);
                // add the summaryControl to the panel
                this.panel.Controls.Add(this.summaryControl);

                // perform all necessary adjust for activing a layout
                this.resizeHScrollBar();
                // Final layout pass once everything is parented. resizeHScrollBar runs again
                // afterwards, so the bar uses the sizes these calls set.
                this.adjustSumControlToGrid();
                this.adjustScrollbarToSummaryControl();
                this.resizeHScrollBar();
            }
        }

        #endregion
        #region "IWKIControl Impl.
        /// <summary>
        /// Standard Impl. of the ISupportInitialized interface
        /// </summary>
        public void  BeginInit()
        {
           
        }
        /// <summary>
        /// ISupportInitlialized interface  impl.
        /// </summary>
        public void EndInit()
        {
            // By EndInit the designer code has set Parent and bounds, so the panel can take over
            // the grid's slot. If there is no Parent, changeParent does nothing.
            if (!this.DesignMode)
            {
                changeParent();

            }
        }

        #endregion
        #region IDisposable Impl.
        /// <summary>
        /// Dispose of the wiki impl.
        /// </summary>
        /// <param name="disposing">
        /// true to release the managed resources
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        #region Windows Designer Impl.
        /// <summary>
        /// Windows form designer IComponent
        /// </summary>

        private System.ComponentModel.IContainer components;
        #endregion

        /// <summary>
        /// Components initializzation
        /// (aka the init method of the designer
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
