using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

using VALLAREX.Windows.Collections;
using VALLAREX.Windows.Common;

namespace VALLAREX.Windows.Forms
{
	/// <summary>
	/// Menu that pops up beside a bar (the ToolsBar overflow chevron), on a WinForms
	/// ContextMenuStrip. TrackPopup shows it and returns once it is closed.
	/// </summary>
	public class PopupMenu
	{
		private VisualStyle _style = VisualStyle.XP;
		private bool _rememberExpansion = true;
		private bool _highlightInfrequent = true;
		private Color _backColor = SystemColors.Menu;
		private Color _textColor = SystemColors.MenuText;
		private Color _highlightTextColor = SystemColors.HighlightText;
		private Color _highlightColor = SystemColors.Highlight;
		private Font _font = SystemInformation.MenuFont;
		private Animate _animate = Animate.System;
		private Animation _animateStyle = Animation.System;
		private int _animateTime = 100;

		public VisualStyle Style { get { return _style; } set { _style = value; } }
		public bool RememberExpansion { get { return _rememberExpansion; } set { _rememberExpansion = value; } }
		public bool HighlightInfrequent { get { return _highlightInfrequent; } set { _highlightInfrequent = value; } }
		public Color BackColor { get { return _backColor; } set { _backColor = value; } }
		public Color TextColor { get { return _textColor; } set { _textColor = value; } }
		public Color HighlightTextColor { get { return _highlightTextColor; } set { _highlightTextColor = value; } }
		public Color HighlightColor { get { return _highlightColor; } set { _highlightColor = value; } }
		public Font Font { get { return _font; } set { _font = value; } }
		public Animate Animate { get { return _animate; } set { _animate = value; } }
		public Animation AnimateStyle { get { return _animateStyle; } set { _animateStyle = value; } }
		public int AnimateTime { get { return _animateTime; } set { _animateTime = value; } }

		/// <summary>
		/// Shows pMenuItems at pScreenPos (beside a vertical bar) or under pAlignPos (below a
		/// horizontal bar) and waits until the menu closes. The chosen entry has already run its
		/// Click; pResult is its position from 1, or 0 when nothing was chosen.
		/// </summary>
		public MenuBarItem TrackPopup(Point pScreenPos, Point pAlignPos, Direction pDirection, MenuItemCollection pMenuItems,
			int pBorderGap, bool pSelectFirst, MenuBarItem pParentMenu, bool pAnimateFirst, ref int pResult)
		{
			pResult = 0;
			ToolStripItem chosen = null;
			bool open = true;
			using (ContextMenuStrip strip = new ContextMenuStrip())
			{
				strip.RenderMode = _style == VisualStyle.Plain ? ToolStripRenderMode.System : ToolStripRenderMode.Professional;
				strip.BackColor = _backColor;
				strip.ForeColor = _textColor;
				strip.Font = _font;
				foreach (MenuBarItem item in pMenuItems)
					strip.Items.Add(item.StripItem);
				strip.ItemClicked += delegate(object pSender, ToolStripItemClickedEventArgs pArgs) { chosen = pArgs.ClickedItem; };
				strip.Closed += delegate(object pSender, ToolStripDropDownClosedEventArgs pArgs) { open = false; };
				if (pDirection == Direction.VerticalLeft)
					strip.Show(pScreenPos, ToolStripDropDownDirection.Right);
				else
					strip.Show(pAlignPos, ToolStripDropDownDirection.BelowLeft);
				if (pSelectFirst && strip.Items.Count > 0)
					strip.Items[0].Select();
				while (open)
				{
					Application.DoEvents();
					Thread.Sleep(10);
				}
				strip.Items.Clear();
			}
			for (int i = 0; i < pMenuItems.Count; i++)
			{
				if (pMenuItems[i] == chosen)
				{
					pResult = i + 1;
					return pMenuItems[i];
				}
			}
			return null;
		}
	}
}
