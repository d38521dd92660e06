using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Microsoft.Win32;
using VALLAREX.Windows.Collections;
using VALLAREX.Windows.Common;

namespace VALLAREX.Windows.Forms
{
	/// <summary>
	/// A command bar that paints a strip of status panels with text and icons.
	/// </summary>
	[ToolboxBitmap(typeof(StateBar))]
	public class StateBar : CommandBar
	{
		#region Private Constants

		// Gap between panels when drawing
		private const int PANEL_GAP_HORIZ = 3;
		private const int PANEL_GAP_VERT = 2;

		// Message sent when the non-client area needs painting
		private const int WM_NCPAINT = 0x0085;

		#endregion
		
		#region Protected Members
		
		/// <summary>Holds the application defined set of panels</summary>
		protected StateBarPanelCollection _panels;
		private bool _rightToLeft;
		#endregion
		
		#region Construction

		/// <summary>
		/// Initialize a new instance of the StateBar class.
		/// </summary>
		public StateBar()
		{
			// Control is contrained to a docking position
			Dock = DockStyle.Bottom;
			
			// StateBars can never cause focus changes or tabbing between controls
			this.TabStop = false;
			
			// Default to standard font
			_defaultFont = true;

			// Create a default panel collection
			_panels = new StateBarPanelCollection(this);
			
			// Default layout is LTR
			_rightToLeft = false;

			// Need to hook into the collection
			_panels.Inserted += new CollectionChange(OnCollectionInserted);
		}		
		#endregion

		#region Public Properties
		/// <summary>
		/// Gets the collection of StateBarPanel objects that make up the strip.
		/// </summary>
		[Category("Behaviour")]
		[DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Content)]
		public StateBarPanelCollection Panels
		{
			// Content serialization makes the designer write out the panels themselves, since the
			// collection has no setter.
			get {return _panels; }
		}
		#endregion
		#region Public Methods
		/// <summary>
		/// Ask the control to recalculate its size and layout.
		/// </summary>
		protected override void Recalculate()
		{
		}
		#endregion

		#region Methods
		/// <summary>
		/// Change in the style of the control.
		/// </summary>
		protected override void StyleChange()
		{
		}

		/// <summary>
		/// Called when collection is changed.
		/// </summary>
		/// <param name="pIndex">Position of addition to collection.</param>
		/// <param name="pValue">Value added to collection.</param>
		protected void OnCollectionInserted(int pIndex, object pValue)
		{
			// Get access to the new member
			StateBarPanel pPanel = pValue as StateBarPanel;
			
			// Need to hook into the property changing events
			pPanel.PropertyChanged += new StateBarPanel.PropChangeHandler(OnPanelChanged);
		}

		/// <summary>
		/// Called when a panel in the collection is changed.
		/// </summary>
		/// <param name="pItem">Panel that has been changed.</param>
		/// <param name="pProp">Property that has been changed.</param>
		protected void OnPanelChanged(StateBarPanel pItem, StateBarPanel.Property pProp)
		{
			// This only repaints. Spring panel widths are recomputed by LayoutPanels on the next
			// layout pass.
			this.Invalidate();
		}

		/// <summary>
		/// Raises the Paint event.
		/// </summary>
		/// <param name="pArgs">An EventArgs containing the event data.</param>
		protected override void OnPaint(PaintEventArgs pArgs)
		{
			// Work out the layout direction
			if (_direction == Direction.Horizontal)
			{
				// This must be set before base.OnPaint, which reads angle for the background
				// gradient.
				angle = -90;
			}
			else
			{
				angle = 0;
			}

			base.OnPaint(pArgs);
		
			// Layout for drawing starts at the top left
			int ptY;
			int ptX;
			int panelLength;
		
			// Where do we draw the next item, defaults to top left border
			ptY = this.ClientRectangle.Y + PANEL_GAP_VERT;
			// Panels sit side by side from a 2-pixel left margin. A panel crossing the client width
			// is cut short, and later ones are skipped without ending the loop; ptX still advances
			// by the full Width. Example: client width 300, ptX 250 and Width 100 draw 50 pixels.
			ptX = PANEL_GAP_VERT;
			
			foreach(StateBarPanel panel in _panels)
			{
				// Which part of the Panel do we need to draw
				panelLength = panel.Width;

				// Continue drawing until no more room
				if (ptX < this.ClientRectangle.Width)
				{
					// Do we draw the whole panel or a little section of the end
					if ((ptX + panelLength) > this.ClientRectangle.Width)
					{
						panelLength = this.ClientRectangle.Width - ptX;
					}

					// Work out the panel size based on layout direction
					Rectangle panelRect = new Rectangle(ptX, 
						ptY, 
						panelLength, 
						(this.ClientRectangle.Height - (PANEL_GAP_VERT * 2)));

					// Draw the current menu item
					DrawPanel(panel, 
							   panelRect, 
							   pArgs.Graphics);

					// Update starting point for the next item
					ptX += panel.Width;

					// Provide extra gap between panels
					if (_style != VisualStyle.XP)
					{
						// Under XP the panels touch, and the divider lines in DrawPanel mark the
						// boundary.
						ptX += PANEL_GAP_HORIZ;
					}
				}
			}

			// Make sure we are not a maximized window
			if ((this.FindForm() != null) && (this.FindForm().WindowState == FormWindowState.Maximized)) return;

			// We need to draw in the chevron for the form resize control
			switch(_style)
			{
				// The bottom-right IMAGE_SIZE square is cleared with BackColor so that panel
				// drawing does not show under the grip.
				case VisualStyle.Plain:
				case VisualStyle.IDE:
					// Use the backcolor to paint over the current area
					using (SolidBrush brush = new SolidBrush(this.BackColor))
					{
						pArgs.Graphics.FillRectangle(brush, new Rectangle(this.Width - IMAGE_SIZE, 
							this.Height - IMAGE_SIZE, 
							IMAGE_SIZE, 
							IMAGE_SIZE));
					}

					// Draw chevron
					using (Pen dark = new Pen(ControlPaint.Dark(this.BackColor), 2f))
					{
						using (Pen white = new Pen(ControlPaint.LightLight(this.BackColor), 1f))
						{
							using (Pen back = new Pen(this.BackColor, 1f))
							{
								// Draw the lines in the correct orientation
								for(int i=2;i<=4;i++)
								{
									// Three diagonals lie 8, 12 and 16 pixels from the corner; for
									// example, i = 2 runs from (Width - 8, Height) to (Width,
									// Height - 8). The white line sits one pixel further out.
									pArgs.Graphics.DrawLine(dark, this.Width - i*4, this.Height, this.Width, this.Height - i*4);
									pArgs.Graphics.DrawLine(white, this.Width - i*4 - 1, this.Height, this.Width, this.Height - i*4 - 1);
								}

								// Take care of the edges
								pArgs.Graphics.DrawLine(back, this.Width - IMAGE_SIZE, this.Height - 1, this.Width, this.Height - 1);
								pArgs.Graphics.DrawLine(back, this.Width - 1, this.Height - IMAGE_SIZE, this.Width - 1, this.Height);
							}
						}
					}
					
					
					break;
				case VisualStyle.XP:
					// Draw chevron
					using (SolidBrush lightBrush = new SolidBrush(_backColorLight))
					{
						using (SolidBrush darkBrush = new SolidBrush(_highlightBorderColor))
						{
							// Draw the lines in the correct orientation
							for(int i=1;i<=3;i++)
							{
								// Paint twice to get a more even appearance
								for(int j=1;j<=i;j++)
								{
									// Column i holds i dots, forming a triangle: i = 1 gives one
									// dot at Width - 12, and i = 3 gives three dots at Width - 4.
									// The light square is drawn first, and the dark one overlaps
									// it one pixel up and left, leaving a light edge at the bottom
									// right.
									pArgs.Graphics.FillRectangle(lightBrush, this.Width - ((4-i)*4) + 1, this.Height - (j*4) + 1, 2, 2);
									pArgs.Graphics.FillRectangle(darkBrush, this.Width - ((4-i)*4) , this.Height - (j*4), 2, 2);
								}
							}
						}
					}

					break;
			}
		}
		
		/// <summary>
		/// Raises the Layout event.
		/// </summary>
		/// <param name="pLytEvent">A LayoutEventArgs that contains the event data.</param>
		protected override void OnLayout(LayoutEventArgs pLytEvent)
		{
			// We need to calculate size and position of our panels
			LayoutPanels();
			base.OnLayout(pLytEvent);
		}

		/// <summary>
		/// Lay out the panel of items.
		/// </summary>
		private void LayoutPanels()
		{
			// Create a set of panels that need to autosize
			StateBarPanel[] autosize = new StateBarPanel[_panels.Count];
			
			int numResizable = 0;
			int panelFixedLength = 0;

			// Find fixed from sizable panels
			for(int i=0; i<_panels.Count;i++)
			{
				// Is this a sizable panel
				if (_panels[i].AutoSize == StateBarPanelAutoSize.Spring)
				{
					autosize[numResizable] = _panels[i];
					numResizable++;
				}
				else
				{
					// Determined by its Width property
					panelFixedLength += _panels[i].Width;
				}
			}

			// Anything to autosize?
			if (numResizable > 0)
			{
				// Work out how much space remains after taking into
				// account the fixed portions of any sizable panels
				int remaining = this.ClientSize.Width - panelFixedLength;

				// Take account of the gap between panels
				if (_style != VisualStyle.XP)
				{
					// Outside XP a gap is reserved for every panel plus one pixel; XP reserves two
					// gaps in total.
					remaining -= (_panels.Count * PANEL_GAP_HORIZ) + 1;
				}
				else
				{
					remaining -= PANEL_GAP_HORIZ * 2;
				}

				bool fullyProcessed = false;

				// Each pass gives every remaining spring panel remaining / numResizable. The first
				// panel whose MinWidth exceeds that share is fixed at MinWidth, its width is
				// subtracted and it leaves the list, and the pass restarts. A pass that reaches
				// the end is final, so there is at most one more pass than spring panels. Example:
				// 200 left, springs with MinWidth 120 and 10: the share of 100 sets the first to
				// 120 and leaves 80, which the second gets. Integer division can leave up to
				// numResizable - 1 pixels unused.
				while(!fullyProcessed)
				{
					// Work out normal spread width
					int equalWidth = remaining / numResizable;

					int index = 0;

					// Does everyone have enough space?
					for(index=0; index<autosize.Length; index++)
					{
						if (autosize[index] != null)
						{
							// When the fixed panels already take more than the client width,
							// remaining starts negative and the spring panels collapse to 0.
							if (equalWidth < autosize[index].MinWidth)
							{
								// Do we have anything left to distribute
								if (remaining > 0)
									autosize[index].Width = autosize[index].MinWidth;
								else
									autosize[index].Width = 0;

								// Remove width from the what is left over
								remaining -= autosize[index].MinWidth;
								
								// Stop it being negative
								if (remaining < 0)
									remaining = 0;

								// Remove item from the list of sizable items
								autosize[index] = null;

								// Reduce number of items needed sizing
								numResizable--;
								// Restarting means shares already handed out in this pass are
								// recomputed from the smaller remainder.
								break;
							}
							else
							{
								// Give this item its equal share
								autosize[index].Width = equalWidth;
							}
						}
					}

					// Finished processing all panels?
					if (index == autosize.Length)
						fullyProcessed = true;
					else if (numResizable == 0)
						// Or did we run out of panels to resize?
						fullyProcessed = true;
				}
			}
		}

		/// <summary>
		/// This draws the border for the current style, then the icon, then the text. Icon and text
		/// are skipped when null, hidden or empty.
		/// </summary>
		internal void DrawPanel(StateBarPanel pPanel,
								 Rectangle pRect,
								 Graphics  pGraph)
		{
			if (_style == VisualStyle.XP)
			{
				// The brush spans ClientRectangle, not pRect, so each panel continues the bar's
				// gradient.
				using(Brush brush = new LinearGradientBrush(this.ClientRectangle, 
															 _backColorDark, 
															 _backColorLight, 
															 -90f, 
															 true))
				{
					pGraph.FillRectangle(brush, pRect);
				}

				// Draw a pair of vertical lines to provide a "dividing" line
				if (pRect.X > PANEL_GAP_HORIZ)
				{
					// Panels starting at or before x = 3, such as the first one at x = 2, get no
					// divider.
					using(Pen lightPen = new Pen(Color.White))
					{
						using(Pen darkPen = new Pen(ColorManager.CalculateColor(this.BackColor, Color.White, 150)))
						{
							pGraph.DrawLine(darkPen, 
											 pRect.Left, 
											 pRect.Top + PANEL_GAP_VERT, 
											 pRect.Left, 
											 pRect.Top + pRect.Height - PANEL_GAP_VERT);
							pGraph.DrawLine(lightPen, 
								pRect.Left + 1, 
								pRect.Top + PANEL_GAP_VERT + 1, 
								pRect.Left + 1, 
								pRect.Top + 1 + pRect.Height - PANEL_GAP_VERT);
						}
					}
				}
			}
			else if (_style == VisualStyle.IDE)
			{
				// Determine border color for the panel
				using(Pen pen = new Pen(_selectedBorderColor))
				{
					// DrawRectangle includes the right and bottom edges, so the border reaches one
					// pixel past pRect's width and height.
					pGraph.DrawRectangle(pen, 
										  pRect);
				}
			}
			else if (_style == VisualStyle.Plain)
			{
				// Different border depending on Border style
				using(Pen darkPen = new Pen(ControlPaint.Dark(this.BackColor), 1f))
				{
					using(Pen lightPen = new Pen(ControlPaint.LightLight(this.BackColor), 1f))
					{
						// Sunken draws dark top and left edges with light bottom and right ones,
						// and Raised reverses them. Any other border style draws no border.
						switch(pPanel.BorderStyle)
						{
							case StateBarPanelBorderStyle.Sunken:
								pGraph.DrawLine(darkPen, pRect.X, pRect.Y, pRect.X + pRect.Width, pRect.Y);
								pGraph.DrawLine(darkPen, pRect.X, pRect.Y, pRect.X, pRect.Y + pRect.Height);
								pGraph.DrawLine(lightPen, pRect.X, pRect.Y + pRect.Height, pRect.X + pRect.Width, pRect.Y + pRect.Height);
								pGraph.DrawLine(lightPen, pRect.X + pRect.Width, pRect.Y, pRect.X + pRect.Width, pRect.Y + pRect.Height);
								break;
							case StateBarPanelBorderStyle.Raised:			
								pGraph.DrawLine(lightPen, pRect.X, pRect.Y, pRect.X + pRect.Width, pRect.Y);
								pGraph.DrawLine(lightPen, pRect.X, pRect.Y, pRect.X, pRect.Y + pRect.Height);
								pGraph.DrawLine(darkPen, pRect.X, pRect.Y + pRect.Height, pRect.X + pRect.Width, pRect.Y + pRect.Height);
								pGraph.DrawLine(darkPen, pRect.X + pRect.Width, pRect.Y, pRect.X + pRect.Width, pRect.Y + pRect.Height);
								break;
						}
					}
				}
			}

			// Draw panel icon
			if ((pPanel.Icon!=null) && pPanel.ShowIcon)
				DrawIcon(pGraph, pRect, pPanel);
			
			// Draw panel text
			if ((pPanel.Text!=null) && (pPanel.Text!=String.Empty))
				DrawText(pGraph, pRect, pPanel);
		}

		private void DrawText(Graphics	pGraph,
							  Rectangle	pRect,
							  StateBarPanel pPanel)
		{			
			// Create string format object
			StringFormat strFormat = new StringFormat();
			strFormat.Trimming = StringTrimming.EllipsisWord;

			// Calculate position to draw string
			int x = 0;
			int adjust = 0;
			int iconWidth = 0;

			if ((pPanel.Icon != null) && pPanel.ShowIcon)
				iconWidth = pPanel.Icon.Width;
			
			int textLength = (int)pGraph.MeasureString(pPanel.Text, this.Font).Width;
			
			// Center sets x = (Width - (icon + text)) / 2 + icon; for example, Width 100, icon 16
			// and text 40 give x = 38, just right of where DrawIcon puts the icon. Right aligns
			// the text Far in a rectangle narrowed by the icon width, which leaves room for the
			// icon at the right edge.
			switch(pPanel.Alignment)
			{
				case HorizontalAlignment.Left:
					x += iconWidth;
					adjust = x;
					strFormat.Alignment = StringAlignment.Near;
					break;
				case HorizontalAlignment.Center:
					x += (pPanel.Width - (iconWidth + textLength)) / 2;
					x += iconWidth;
					adjust = x;
					strFormat.Alignment = StringAlignment.Near;
					break;
				case HorizontalAlignment.Right:
					adjust = iconWidth;
					strFormat.Alignment = StringAlignment.Far;
					break;
			}
			
			if (_rightToLeft)
				strFormat.FormatFlags = StringFormatFlags.DirectionRightToLeft;
						
			// The rectangle is Font.Height tall and centred vertically in pRect.
			Rectangle textRect = new Rectangle(pRect.X + x, 
				pRect.Y + (pRect.Height - this.Font.Height) / 2,
				pRect.Width - adjust,
				(pRect.Height - (pRect.Height - this.Font.Height)));
						
			pGraph.DrawString(pPanel.Text, 
							Font, 
							SystemBrushes.ControlText,
							textRect,
							strFormat);
		}

		private void DrawIcon(Graphics pGraph,
							  Rectangle pRect,
							  StateBarPanel pPanel)
		{
			Point pt = new Point(pRect.X, pRect.Y + ((pRect.Height - pPanel.Icon.Height) / 2));

			switch(pPanel.Alignment)
			{
				case HorizontalAlignment.Left:
					pt.X = pRect.X;
					break;
				case HorizontalAlignment.Center:
					// The icon goes at the start of the centred icon-plus-text group that DrawText
					// lays out.
					if ((pPanel.Text != null) && (pPanel.Text != ""))
						pt.X = pRect.X + ((pRect.Width - pPanel.Icon.Width) - (int)pGraph.MeasureString(pPanel.Text, this.Font).Width) / 2;
					else
						pt.X = pRect.X + (pRect.Width - pPanel.Icon.Width) / 2;
					break;
				case HorizontalAlignment.Right:
					pt.X = pRect.X + (pRect.Width - pPanel.Icon.Width);
					break;
			}

			Rectangle imgRect = new Rectangle(pt, pPanel.Icon.Size);
			pGraph.DrawIcon(pPanel.Icon, imgRect);
		}

		/// <summary>
		/// Someone is changing a system setting.
		/// </summary>
		/// <param name="pSender">Source of the event.</param>
		/// <param name="pArgs">Event data.</param>
		protected override void OnPreferenceChanged(object pSender, UserPreferenceChangedEventArgs pArgs)
		{
		
		}

		/// <summary>
		/// Responds to control messages.
		/// </summary>
		/// <param name="m">Windows Message to be processed.</param>
		protected override void WndProc(ref Message m)
		{
			// Always allow base class to see messages as well: first, so that a frame's paint is
			// over when the client is invalidated (under Mono an invalidation made while the frame's
			// paint is pending is never painted, nor is any later one)
			base.WndProc (ref m);

			switch (m.Msg)
			{
				// Repainting the client whenever the frame repaints keeps the grip, which depends
				// on the form's window state, up to date.
				case WM_NCPAINT:
					this.Invalidate();
					break;
			}
		}
		#endregion
	}
}
