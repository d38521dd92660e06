/*
 * Wraps a data grid in a panel with a summary strip docked under it, and keeps the strip, a
 * separate horizontal scroll bar and the grid height in step with the grid's columns and size.
 * EndInit does the re-parenting: the grid's place in its parent, including a table layout cell and
 * spans, goes to the panel, which then holds the grid filled and the strip docked at the bottom.
 * Column, resize and width events recompute the total column width, which sets the scroll bar's
 * range and visibility. Scrolling maps the bar position to a first displayed column past the
 * frozen ones. SetValueSummary pushes values, colours and images into the strip.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace VALLAREX.Windows.Forms
{
    /// <summary>
    /// Implements ISupportInitialize so that the designer's EndInit call, made after properties are
    /// set, triggers the panel re-parenting.
    /// </summary>
    public class VALLAREXDataGridBisSummary : VALLAREXDataGridBis, ISupportInitialize, IWKIControl
    {
        #region master/summary control code

        /// <summary>
        /// Gap in pixels between grid and summary strip; setting it does not relayout by itself, it
        /// is read on the next resize or visibility change.
        /// </summary>
        public int SummaryRowSpace
        {
            get
            {
                return summaryRowSpace;
            }
            set
            {
                summaryRowSpace = value;
            }
        }

        /// <summary>
        /// Also shows or hides the summary strip when it exists.
        /// </summary>
        public bool SummaryRowVisible
        {
            get
            {
                return summaryRowVisible;
            }
            set
            {
                summaryRowVisible = value;
                if (summaryControl != null)
                {
                    summaryControl.Visible = value;
                }
            }
        }
        private int summaryRowSpace;
        private bool summaryRowVisible;





        /// <summary>
        /// Raised by CreateSummaryRow with this grid as sender and empty arguments.
        /// </summary>
        public event System.EventHandler CreateSummary;

        public string[] SummaryRowSispacFormat
        {
            get
            {
                return summaryRowSispacFormat;
            }
            set
            {
                summaryRowSispacFormat = value;
            }
        }
        private string[] summaryRowSispacFormat;


        private HScrollBar hScrollBar;
        private SummaryBisControlContainer summaryControl;
        private Panel panel;
        /// <summary>
        /// Not added to any control; only its default height is read, as the strip's initial height
        /// and as the scroll bar's vertical offset.
        /// </summary>
        private TextBox refBox;
        /// <summary>
        /// Frozen column count, kept by add, remove and state-change events, and added to the
        /// scroll-derived index so scrolling starts after those columns.
        /// </summary>
        private int numberoffrozenColumn;
        /// <summary>
        /// Sum of visible column widths, with fill-mode columns counted at their minimum width.
        /// </summary>
        private int columnsWidth;
        private bool _gridVisible = true;
        /// <summary>
        /// Column add, remove and width changes and size changes all recompute widths; the
        /// VisibleChanged handler is attached later, in EndInit.
        /// </summary>
        public VALLAREXDataGridBisSummary()
        {
            InitializeComponent();
            refBox = new TextBox();
            panel = new Panel();
            hScrollBar = new HScrollBar();

            summaryControl = new SummaryBisControlContainer(this);
            summaryControl.VisibilityChanged += new EventHandler(summaryControl_VisibilityChanged);


            Resize += DataGridControlSum_Resize;
            RowHeadersWidthChanged += DataGridControlSum_Resize;
            ColumnWidthChanged += DataGridControlSum_ColumnWidthChanged;
            ColumnAdded += DataGridControlSum_ColumnAdded;
            ColumnRemoved += DataGridControlSum_ColumnRemoved;
            ColumnStateChanged += DataGridControlSum_ColumnStateChanged;
            hScrollBar.Scroll += hScrollBar_Scroll;
            hScrollBar.VisibleChanged += hScrollBar_VisibleChanged;
            hScrollBar.Top += summaryControl.Bottom;
            // The range starts empty; resizeHScrollBar sets Maximum to the real column width once
            // columns exist.
            hScrollBar.Minimum = 0;
            hScrollBar.Maximum = 0;
            hScrollBar.Value = 0;
            numberoffrozenColumn = 0;
        }

        /// <summary>
        /// Column numbers arrive as 1-based strings and are stored 0-based, so "2" and "5" become
        /// StartCol 1 and EndCol 4; a non-numeric string makes Convert.ToInt32 throw. The image
        /// path is normalised to end in a backslash, then RefreshSummary redraws the strip.
        /// </summary>
        public void SetValueSummary(string pStartRow, string pStartCol, string pEndRow, string pEndCol, string pPathImage, string[] pSetValue, string[] pImageValue, string[] pSetForeColor, string[] pSetBackGroundColor, string[] pSetTextAlign)
        {
            int startc = Convert.ToInt32(pStartCol) - 1;
            int endc = Convert.ToInt32(pEndCol) - 1;
            if (!pPathImage.EndsWith("\\"))
            {
                pPathImage += "\\";
            }
            summaryControl.SummaryValue = pSetValue;
            summaryControl.StartCol = startc;
            summaryControl.EndCol = endc;
            summaryControl.SummaryForeColor = pSetForeColor;
            summaryControl.SummaryBackColor = pSetBackGroundColor;
            summaryControl.ImmagePath = pPathImage;
            summaryControl.Immage = pImageValue;
            summaryControl.SummaryTextAlign = pSetTextAlign;

            summaryControl.RefreshSummary();
        }

        protected string _layoutContainer = "";
        public string GetLayoutContainer()
        {
            return _layoutContainer;
        }
        public void SetLayoutContainer(string pValue)
        {
            _layoutContainer = pValue;
        }

        /// <summary>
        /// A removed frozen column lowers the count so the scroll offset stays aligned with the
        /// remaining frozen columns.
        /// </summary>
        private void DataGridControlSum_ColumnRemoved(object sender, DataGridViewColumnEventArgs e)
        {

            calculateColumnsWidth();
            summaryControl.Width = columnsWidth;
            hScrollBar.Maximum = Convert.ToInt32(columnsWidth);
            resizeHScrollBar();
            if (e.Column.Frozen)
            {
                numberoffrozenColumn--;
            }
        }

        /// <summary>
        /// Same steps as removal; the Maximum set here is set again by resizeHScrollBar when
        /// columnsWidth is positive.
        /// </summary>
        private void DataGridControlSum_ColumnAdded(object sender, DataGridViewColumnEventArgs e)
        {
            calculateColumnsWidth();
            summaryControl.Width = columnsWidth;
            hScrollBar.Maximum = Convert.ToInt32(columnsWidth);
            resizeHScrollBar();
            if (e.Column.Frozen)
            {
                numberoffrozenColumn++;
            }
        }

        /// <summary>
        /// Covers columns frozen or unfrozen after being added, moving the count by one either way.
        /// </summary>
        private void DataGridControlSum_ColumnStateChanged(object sender, DataGridViewColumnStateChangedEventArgs e)
        {
            if (e.StateChanged == DataGridViewElementStates.Frozen)
            {
                numberoffrozenColumn += e.Column.Frozen ? 1 : -1;
            }
        }
        /// <summary>
        /// Example: visible columns of width 100 and 80 plus a fill column with MinimumWidth 5 give
        /// 185; hidden columns add nothing.
        /// </summary>
        private void calculateColumnsWidth()
        {
            columnsWidth = 0;
            for (int j = 0; j < ColumnCount; j++)
            {
                if (Columns[j].Visible)
                {
                    if (Columns[j].AutoSizeMode == DataGridViewAutoSizeColumnMode.Fill)
                    {
                        columnsWidth += Columns[j].MinimumWidth;
                    }
                    else
                    {
                        columnsWidth += Columns[j].Width;
                    }
                }
            }

        }

        private void hScrollBar_Scroll(object sender, ScrollEventArgs e)
        {

            // Treats all columns as equally wide: with Maximum 600 and 6 columns each spans 100,
            // so NewValue 250 gives 2.5, which Convert.ToInt32 rounds to 2; two frozen columns
            // shift it to 4.
            int newfirsscrollCol = Convert.ToInt32(Convert.ToDouble(e.NewValue) / (Convert.ToDouble(hScrollBar.Maximum) / Convert.ToDouble(Columns.Count)));
            newfirsscrollCol += numberoffrozenColumn;
            // The index is used only if it exists and is not frozen; otherwise the first column
            // stays put, and the grid is repainted either way.
            if (newfirsscrollCol < Columns.Count && !Columns[newfirsscrollCol].Frozen)
            {
                FirstDisplayedScrollingColumnIndex = newfirsscrollCol;
            }
            Invalidate();

        }
        public void CreateSummaryRow()
        {
            OnCreateSummary(this, EventArgs.Empty);
        }
        private void OnCreateSummary(object sender, EventArgs e)
        {
            if (CreateSummary != null)
            {
                CreateSummary(sender, e);
            }
        }
        /// <summary>
        /// Places the strip below the grid plus the gap and matches its left edge and width; does
        /// nothing before the grid has a parent.
        /// </summary>
        private void adjustSumControlToGrid()
        {
            if (summaryControl == null || Parent == null)
            {
                return;
            }
            summaryControl.Top = Height + summaryRowSpace;
            summaryControl.Left = Left;
            summaryControl.Width = Width;

        }
        /// <summary>
        /// Puts the bar inside the strip, two pixels below the reference text box height, then
        /// refreshes its range.
        /// </summary>
        private void adjustScrollbarToSummaryControl()
        {
            if (Parent != null)
            {
                hScrollBar.Top = refBox.Height + 2;
                hScrollBar.Width = Width;
                hScrollBar.Left = Left;
                resizeHScrollBar();
            }
        }
        private void resizeHScrollBar()
        {

            int scrollBarWidth = 0;
            if (VerticalScrollBar.Visible)
            {
                scrollBarWidth = VerticalScrollBar.Width;
            }
            int grdHeadSpace = RowHeadersVisible ? RowHeadersWidth : 0;
            if (columnsWidth > 0)
            {
                hScrollBar.Maximum = columnsWidth;
                // Share of the column width visible in the client area: client width 500, row
                // headers 40, vertical bar 17 and columns 886 give 443 / 8.86 = 50.
                int newPercentage = Convert.ToInt32(Convert.ToDouble(ClientSize.Width - RowHeadersWidth - scrollBarWidth) / (Convert.ToDouble(hScrollBar.Maximum) / 100.0));
                // The bar hides when everything fits, either by percentage or because columns plus
                // visible row headers are narrower than the client width.
                if (newPercentage > 100 || columnsWidth + grdHeadSpace < ClientSize.Width)
                {
                    if (hScrollBar.Visible)
                    {
                        hScrollBar.Visible = false;
                    }
                }
                else if (newPercentage > 0)
                {
                    // Reached only for a positive share; zero or less leaves the bar's visibility
                    // and steps unchanged.
                    if (!hScrollBar.Visible)
                    {
                        hScrollBar.Visible = true;
                    }
                    // Integer division comes first: Maximum 886 gives 8 * 50 = 400 for LargeChange
                    // and 20 for SmallChange.
                    hScrollBar.LargeChange = (hScrollBar.Maximum / 100) * newPercentage;
                    hScrollBar.SmallChange = hScrollBar.LargeChange / 20;
                }
            }
        }
        /// <summary>
        /// Width is recomputed first because resizeHScrollBar reads columnsWidth; nothing happens
        /// before the grid has a parent.
        /// </summary>
        private void DataGridControlSum_Resize(object sender, EventArgs e)
        {
            if (Parent != null)
            {
                calculateColumnsWidth();
                resizeHScrollBar();
                adjustSumControlToGrid();
                adjustScrollbarToSummaryControl();
            }
        }

        /// <summary>
        /// Runs the same sequence as a resize whenever a column's width changes.
        /// </summary>
        private void DataGridControlSum_ColumnWidthChanged(object sender, EventArgs e)
        {
            if (Parent != null)
            {
                calculateColumnsWidth();
                resizeHScrollBar();
                adjustSumControlToGrid();
                adjustScrollbarToSummaryControl();
            }
        }
        /// <summary>
        /// Grows the strip by the bar height when the bar appears and shrinks it when it hides,
        /// then gives the grid the rest of the panel: panel 400, strip 20 + 17 and gap 5 leave the
        /// grid 358.
        /// </summary>
        private void hScrollBar_VisibleChanged(object sender, EventArgs e)
        {
            if (Parent != null && Parent.Visible)
            {

                int newLevel;
                if (hScrollBar.Visible)
                {
                    newLevel = summaryControl.InitialHeight + hScrollBar.Height;
                }
                else
                {
                    newLevel = summaryControl.InitialHeight;
                }
                if (summaryControl.Height != newLevel && summaryControl.Visible)
                {
                    summaryControl.Height = newLevel;
                    Height = panel.Height - summaryControl.Height - summaryRowSpace;
                }
            }
        }
        /// <summary>
        /// Attached in EndInit; hiding the grid also hides the strip and the wrapping panel.
        /// </summary>
        private void VALLAREXDataGridBisSummary_VisibleChanged(object sender, EventArgs e)
        {
            if (Visible)
            {
                summaryControl.Visible = true;
                panel.Visible = true;
            }
            else
            {
                summaryControl.Visible = false;
                panel.Visible = false;
            }
        }
        /// <summary>
        /// With the strip hidden the grid takes the whole panel and shows its own horizontal bar;
        /// with it shown the grid leaves room for strip and gap and keeps only its vertical bar.
        /// </summary>
        private void summaryControl_VisibilityChanged(object sender, EventArgs e)
        {
            if (!summaryControl.Visible)
            {
                ScrollBars = ScrollBars.Both;
                Height = panel.Height;
            }
            else
            {
                Height = panel.Height - summaryControl.Height - summaryRowSpace;
                ScrollBars = ScrollBars.Vertical;
            }
        }
        /// <summary>
        /// Runs only at run time and once a parent exists; copies the grid's layout properties to
        /// the panel, resets the grid to fill it, and swaps the grid for the panel in the parent.
        /// </summary>
        private void changeParent()
        {
            if (!DesignMode && Parent != null)
            {
                summaryControl.InitialHeight = refBox.Height;
                summaryControl.Height = summaryControl.InitialHeight;
                summaryControl.BackColor = Color.White;
                summaryControl.ForeColor = Color.Transparent;
                summaryControl.RightToLeft = RightToLeft;
                panel.Bounds = Bounds;
                panel.BackColor = BackgroundColor;
                panel.Dock = Dock;
                panel.Anchor = Anchor;
                panel.Padding = Padding;
                panel.Margin = Margin;
                panel.Top = Top;
                panel.Left = Left;
                panel.BorderStyle = BorderStyle;
                Margin = new Padding(0);
                Padding = new Padding(0);
                Top = 0;
                Left = 0;
                summaryControl.Dock = DockStyle.Bottom;
                Dock = DockStyle.Fill;

                // The panel takes over the grid's cell and spans, which are read before the grid
                // is removed from the table.
                if (Parent is TableLayoutPanel)
                {
                    TableLayoutPanel gp = Parent as TableLayoutPanel;
                    TableLayoutPanelCellPosition position = gp.GetCellPosition(this);
                    int rowSpan = gp.GetRowSpan(this);
                    int colSpan = gp.GetColumnSpan(this);


                    gp.Controls.Remove(this);
                    gp.Controls.Add(panel, position.Column, position.Row);
                    gp.SetRowSpan(panel, rowSpan);
                    gp.SetColumnSpan(panel, colSpan);
                }
                else
                {
                    Control ctrl = Parent;
                    ctrl.Controls.Remove(this);
                    ctrl.Controls.Add(panel);
                }
                // The border is now drawn by the panel, which copied the style above.
                BorderStyle = BorderStyle.None;

                panel.BringToFront();
                hScrollBar.Top = refBox.Height + 2;
                hScrollBar.Width = Width;
                hScrollBar.Left = Left;
                // The bar is placed inside the strip, then the grid and the strip become the
                // panel's children.
                summaryControl.Controls.Add(hScrollBar);
                hScrollBar.BringToFront();
                panel.Controls.Add(this);
                panel.Controls.Add(summaryControl);

                resizeHScrollBar();
                adjustSumControlToGrid();
                adjustScrollbarToSummaryControl();
                resizeHScrollBar();

            }

        }
        #endregion
        #region ISupportInitialize Members

        public void BeginInit()
        {
        }

        /// <summary>
        /// Re-parenting here means properties set by the designer are already in place when copied
        /// to the panel; the visibility handler is attached only afterwards.
        /// </summary>
        public void EndInit()
        {
            changeParent();
            VisibleChanged += new EventHandler(VALLAREXDataGridBisSummary_VisibleChanged);
        }

        #endregion

        private IContainer components;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
}
