/*
 * Drives a keyboard- and timer-driven cascading menu in two modes. While no panel exists (_main is
 * null), Up and Down keys move a highlight through the Label list in _menuLeftObj and raise
 * ExplodeSelection when the highlight moves into a Label with a different parent. Once Initialize
 * has created a SIOMenuPanel, the keys move that panel's selection instead, and each Timer_Tick
 * opens or hides a right-hand panel with the submenu of the selected row. Push stacks the current
 * panel, disabled, and opens a new one offset below it for the chosen row; SaliLivello pops back,
 * and Clear removes every panel. The panel stack and the container are static, so all instances
 * share them.
 */
using System;
using System.Windows.Forms;
using VALLAREX.SIO.Client.Libraries.Utilities;

namespace VALLAREX.SIO.Client.Libraries.Windows.Forms
{
	public class SIOMenuXml
	{
		/// <summary>
		/// Timer_Tick restores this interval after SaliLivello shortens it to 1 ms for a single
		/// immediate tick.
		/// </summary>
		protected const int INTEVAL_TIME = 500;

		#region Eventi
		public delegate void CommandHandler();
		public delegate void ArrowHandler(Keys pKey);

		public event CommandHandler ExplodeSelection;
		public event CommandHandler SelectionClick;
		public event CommandHandler SelectionRightClick;
		public event ArrowHandler ArrowPressed;

		protected virtual void OnExplode()
		{
			if(ExplodeSelection != null)
			{
				ExplodeSelection();
			}
		}

		protected virtual void OnSelectionClick()
		{
			if(SelectionClick != null)
			{
				SelectionClick();
			}
		}

		protected virtual void OnSelectionRightClick()
		{
			if(SelectionRightClick != null)
			{
				SelectionRightClick();
			}
		}

		protected virtual void OnArrowPressed(Keys pKey)
		{
			if(ArrowPressed != null)
			{
				ArrowPressed(pKey);
			}
		}
		#endregion Eventi

		protected Timer _timer;

		protected SIOMenuPanel _main;
		protected SIOMenuPanel _right;
		/// <summary>
		/// Holds Labels only: every reader casts entries to Label, and the key navigation needs at
		/// least one entry.
		/// </summary>
		protected System.Collections.ArrayList _menuLeftObj;
		protected int _menuLeftPointer;
		protected int _menuLeftPrecPointer;
		protected System.Windows.Forms.TextBox _textbox;
		/// <summary>
		/// Row of _main last handled by Timer_Tick: 0 after Clear or SaliLivello, so the next tick
		/// treats any selection as new, and -1 to force the right panel to be rebuilt on the
		/// following tick.
		/// </summary>
		protected int _currVoce;
		protected bool _selRight;
		/// <summary>
		/// Static: the stack and the container below are shared by every instance, so
		/// ResetTextboxObject or Clear on one instance empties the stack for all of them.
		/// </summary>
		protected static System.Collections.Stack _stack = new System.Collections.Stack();
		protected static Control _container = null;
		protected enum Focus {Right, Left}
		protected string _titolo =string.Empty;
		protected Focus _currentFocus = Focus.Left;

		#region Proprietà
		public SIOMenuPanel Main
		{
			get{ return _main;}
		}

		public string Titolo
		{
			get{ return _titolo;}
			set{ _titolo = value;}
		}

		public System.Windows.Forms.Control Container
		{
			get{ return _container;}
			set{ _container = value;}
		}

		public System.Collections.ArrayList MenuLeftObj
		{
			get{ return _menuLeftObj;}
		}

		public int MenuLeftPointer
		{
			get{ return _menuLeftPointer;}
			set
			{
				// Keeps the previous value only when set through this property; FindSel and the
				// key handlers write the field directly and leave it unchanged.
				_menuLeftPrecPointer = _menuLeftPointer;
				_menuLeftPointer = value;
			}
		}

		public bool SelRight
		{
			get{ return _selRight;}
			set{ _selRight = value;}
		}

		private SIOMenuPanelDisplayOptions m_SIOMenuPanelDisplayOptions = null;
		#endregion Proprietà

		/// <summary>
		/// Chains to the parameterless constructor for the timer and the list, then keeps the
		/// options that make Initialize use fixed panel dimensions instead of ones derived from the
		/// container.
		/// </summary>
		public SIOMenuXml(SIOMenuPanelDisplayOptions pSIOMenuPanelDisplayOptions)
			: this()
		{
			m_SIOMenuPanelDisplayOptions = pSIOMenuPanelDisplayOptions;
		}

		public SIOMenuXml()
		{
			_timer = new Timer();
			_timer.Interval = INTEVAL_TIME;
			_timer.Tick +=new System.EventHandler(Timer_Tick);

			_menuLeftObj = new System.Collections.ArrayList();
		}

		/// <summary>
		/// Creates a new top-level panel and adds it to the container; a null argument reuses the
		/// container kept from an earlier call, which is how Push opens a deeper level. Each call
		/// builds a fresh panel and rebinds the click events, so the caller must keep the previous
		/// panel if it is still needed (Push stacks it).
		/// </summary>
		public void Initialize(Control pContainer)
		{
			if(pContainer == null && _container == null)
			{
				throw new Exception("Inizializzazione menu xml fallita");
			}

			Label _lb;
			if(pContainer != null) 
			{
				_container = pContainer;
				// The container must hold Labels named "lb_jaldarel" and "lb_cliente"; these lines
				// throw if either is absent.
				_lb = (Label)_container.Controls["lb_jaldarel"];
				_lb.Text = string.Empty;

				_lb = (Label)_container.Controls["lb_cliente"];
				_lb.Text = string.Empty;
			}
			
			// Width as a percentage of height. Example: a 600-pixel container gives Height
			// 600*70/100 = 420 and Width 420*85/100 = 357, or 420*73/100 = 306 with LockedWindow.
			int pF = 85;
			if(SIOParameter.LockedWindow)
				pF = 73;

			_main = new SIOMenuPanel(_timer);
			if(m_SIOMenuPanelDisplayOptions != null)
			{
				_main.Width = m_SIOMenuPanelDisplayOptions.Width;
				_main.Height = m_SIOMenuPanelDisplayOptions.Height;
			}
			else
			{
				_main.Height = _container.Height * 70 / 100;	// 70% dell'altezza massima
				_main.Width = _main.Height * pF/100;		// 70% dell'altezza massima * (85 o 73)% 
			}
			_main.BorderStyle = BorderStyle.FixedSingle;
			_main.SetTitle(_titolo);
			// Computed from the final Height even when display options set it; for Height 420,
			// (int)(420*6.7/100) + 1 = 28 + 1 = 29.
			_main.RowHeight = (int)((double)_main.Height * 6.7/100) + 1;	// 6.7% dell'altezza data dal 70% dell'altezza massima
			_main.Visible = false;
			_main.SelectionClick += new VALLAREX.SIO.Client.Libraries.Windows.Forms.SIOMenuPanel.CommandHandler(_main_SelectionClick);
			_main.SelectionRightClick += new VALLAREX.SIO.Client.Libraries.Windows.Forms.SIOMenuPanel.CommandHandler(_main_SelectionRightClick);
			_container.Controls.Add(_main);
		}

		private void _main_SelectionRightClick()
		{
			OnSelectionRightClick();
		}

		private void _main_SelectionClick()
		{
			OnSelectionClick();
		}

		public void AddRow(SIOMenuRow pMenuRow, string pLevel)
		{
			while(_main == null) this.Initialize(_container);
			// pLevel must parse as an integer; it selects which submenu list of the panel receives
			// the row.
			_main.GetSubMenu(int.Parse(pLevel)).Add(pMenuRow);
		}


		/// <summary>
		/// Fills the freshly created _main with the submenu of row pRow of the panel on top of the
		/// stack, so the stack must not be empty; Push calls this right after pushing. An empty
		/// submenu leaves the new panel untouched.
		/// </summary>
		public void UpdateMenuMain(int pRow)
		{
			System.Collections.ArrayList voci = ((SIOMenuPanel)_stack.Peek()).GetSubMenu(pRow);
			
			if(voci.Count > 0) {
				// Current gets every entry after the first, while UpdateMenu below passes all
				// entries, including the first, to SetRow.
				_main.Current = voci.GetRange(1, voci.Count -1);
				this.UpdateMenu(ref _main, voci);
			}
		}

		/// <summary>
		/// voci must hold at least one entry: GetRange(1, Count - 1) throws on an empty list, and
		/// Timer_Tick calls this only after checking Count &gt; 0.
		/// </summary>
		public void UpdateMenuRight(int pRow)
		{
			System.Collections.ArrayList voci = _main.GetSubMenu(pRow);
			
			// The first call creates and places the right panel. Every call sets Current; later
			// calls also move it back beside _main when _main has shifted vertically.
			if(_right == null)
			{
				_right = new SIOMenuPanel();
				_right.Location = new System.Drawing.Point(_main.Right + 5, _main.Top);
				_right.Height = _main.Height;
				_right.Width = _main.Width;
				_right.BorderStyle = BorderStyle.FixedSingle;
				_right.Visible = false;
				Control pContainer = _main.Parent;
				pContainer.Controls.Add(_right);
				_right.Current = voci.GetRange(1, voci.Count -1);
			}
			else
			{
				_right.Current = voci.GetRange(1, voci.Count -1);
				if(_right.Top != _main.Top) _right.Location = new System.Drawing.Point(_main.Right + 5, _main.Top);
			}

			this.UpdateMenu(ref _right, voci);
			// Opens the right panel with no row chosen; Timer_Tick and Push read CurrVoce == 0 as
			// nothing picked on the right.
			_right.CurrVoce = 0;
			_right.PrecVoce = 0;

			_right.BringToFront();
			if(!_right.Visible) _right.Visible = true;
		}

		/// <summary>
		/// Writes each entry into the panel with SetRow inside a suspended layout, shows the panel
		/// when there is at least one entry and hides it for a null or empty list.
		/// </summary>
		public void UpdateMenu(ref SIOMenuPanel pPanel, System.Collections.ArrayList pVoci)
		{
			pPanel.SuspendLayout();

			if(pVoci != null && pVoci.Count > 0)
			{
				for(int i = 0; i < pVoci.Count; i++)
				{
					pPanel.SetRow((SIOMenuRow)pVoci[i]);				
				}
				if(!pPanel.Visible) pPanel.Visible = true;
			}
			else
			{
				pPanel.Visible = false;
			}
			
			pPanel.ResumeLayout();
		}

		/// <summary>
		/// Hooks Textbox_KeyDown to the given box. With a panel that has no box yet, it unhooks the
		/// stored _textbox, selects the first row downward if none is chosen and hands the box to
		/// the panel; with no panel and no stored box, it stores and hooks it. Removing with a new
		/// delegate works because delegates compare equal by target and method.
		/// </summary>
		public void SetTextboxObject(TextBox pTextbox)
		{
			if(_main != null && _main.TextBox == null)
			{
				if(_textbox != null) _textbox.KeyDown -= new System.Windows.Forms.KeyEventHandler(this.Textbox_KeyDown);
 
				if(_main.CurrVoce <= 0) _main.SelNextPos(SIOMenuPanel.Direction.Down, true);

				if(_main.TextBox == null)
				{
					_main.TextBox = pTextbox;
					pTextbox.KeyDown +=new System.Windows.Forms.KeyEventHandler(this.Textbox_KeyDown);
				}
			}
			else if(_main == null && _textbox == null)
			{
				_textbox = pTextbox;
				pTextbox.KeyDown +=new System.Windows.Forms.KeyEventHandler(this.Textbox_KeyDown);
			}
			
			if(_textbox == null) _textbox = pTextbox;
		}

		/// <summary>
		/// Detaches the key handler and resets the left-menu position, the processed row and the
		/// shared stack; panels already in the container stay there until Clear.
		/// </summary>
		public void ResetTextboxObject()
		{
			try
			{
				if(_textbox != null) _textbox.KeyDown -= new System.Windows.Forms.KeyEventHandler(this.Textbox_KeyDown);
			}
			catch(Exception)
			{
			}
			_textbox = null;
			_menuLeftPointer = 0;
			_menuLeftPrecPointer = 0;

			_currVoce = 0;
			_stack.Clear();
		}

		private void Textbox_KeyDown(object sender, KeyEventArgs e)
		{			
			if(e.KeyCode == Keys.Home)
			{				
				// Home drops every panel and returns to left-list navigation.
				this.Clear();
				_currentFocus = Focus.Left;
			}
			else if(e.KeyCode == Keys.Down)
			{
				if(_main == null)
				{
					System.Windows.Forms.Label lb, lbPrec;

					lb = (System.Windows.Forms.Label)_menuLeftObj[_menuLeftPointer];
					lb.BackColor = System.Drawing.Color.Transparent;
					lbPrec = lb;
					// Steps forward with wrap-around, skipping disabled Labels; the loop ends only
					// on an Enabled Label. Example: 4 Labels, pointer 3 goes to 0, and on to 1 if
					// Label 0 is disabled.
					do
					{
						_menuLeftPointer++;
						if(_menuLeftPointer >= _menuLeftObj.Count) _menuLeftPointer = 0;
						
						lb = (System.Windows.Forms.Label)_menuLeftObj[_menuLeftPointer];
					}while(!(lb.Enabled));

					lb.BackColor =  SIOParameter.SIOLabelReverseBackColor;

					// Moving into a Label with a different parent raises ExplodeSelection.
					if(lbPrec.Parent != lb.Parent) OnExplode();
				}
				else
				{
					_main.SelNextPos(SIOMenuPanel.Direction.Down);
				}

				// The typed code is cleared after every move.
				if(_textbox != null) _textbox.Text = string.Empty;
			}
			else if(e.KeyCode == Keys.Up)
			{
				if(_main == null)
				{
					System.Windows.Forms.Label lb, lbNext;

					lb = (System.Windows.Forms.Label)_menuLeftObj[_menuLeftPointer];
					lb.BackColor = System.Drawing.Color.Transparent;
					lbNext = lb;
					// Same walk backwards: below 0 the pointer wraps to the last index.
					do
					{
                        
						_menuLeftPointer--;
						if(_menuLeftPointer < 0) _menuLeftPointer = _menuLeftObj.Count - 1;

						lb = (System.Windows.Forms.Label)_menuLeftObj[_menuLeftPointer];
					}while(!(lb.Enabled));

					lb.BackColor =  SIOParameter.SIOLabelReverseBackColor;

					if(lbNext.Parent != lb.Parent) OnExplode();
				}
				else
				{
					_main.SelNextPos(SIOMenuPanel.Direction.Up);
				}

				if(_textbox != null) _textbox.Text = string.Empty;
			}
			//tasti destra e sinistra
			else if(e.KeyCode == Keys.Left || e.KeyCode == Keys.Right )			
			{				
				OnArrowPressed(e.KeyCode);				
			}
		}

		/// <summary>
		/// Stops the timer on every tick, so it fires once per Start. A newly selected row without
		/// a submenu hides the right panel unless the mouse is over it; a row with a submenu, new
		/// or unchanged, reopens the right panel through UpdateMenuRight.
		/// </summary>
		public void Timer_Tick (object sender, EventArgs e)
		{
			_timer.Stop();
			// Any interval other than INTEVAL_TIME marks the immediate tick scheduled by
			// SaliLivello after a pop.
			if(_timer.Interval != INTEVAL_TIME)
			{
				_timer.Interval = INTEVAL_TIME;
				//se evocato solo evento di mouse_leave simulo movimento
				if(_main != null && _main.CurrVoce < 0 && _main.PrecVoce > 0) _main.CurrVoce = _main.PrecVoce;
			}

			if(_main != null && _main.CurrVoce > 0)
			{
				if(_main.CurrVoce != _currVoce)
				{
					_currVoce = _main.CurrVoce;

					System.Collections.ArrayList voci = null;
					voci = _main.GetSubMenu(_main.CurrVoce);
					if(voci.Count == 0)
					{
						if(_right != null && _right.Visible && !_right.MouseOver)
						{
							_right.Visible = false;
							_currentFocus = Focus.Left;
						}
					}
					else
					{
						// A visible right panel with nothing chosen sets _currVoce to -1, so the
						// next tick treats the same row as changed again.
						if(_right != null && _right.Visible && _right.CurrVoce == 0)
						{
							_currVoce = -1;
							_currentFocus = Focus.Left;
						}
						this.UpdateMenuRight(_main.CurrVoce);
					}
				}
				else 
				{
					_currVoce = _main.CurrVoce;

					System.Collections.ArrayList voci = null;
					voci = _main.GetSubMenu(_main.CurrVoce);
					if(voci.Count > 0)
					{
						if(_right != null && _right.Visible && _right.CurrVoce == 0)
						{
							_currVoce = -1;
							_currentFocus = Focus.Left;
						}
						this.UpdateMenuRight(_main.CurrVoce);
					}
				}
			}
		}

		/// <summary>
		/// Commits the current choice and, unless the chosen row's Tipo is "P", opens the next
		/// level.
		/// </summary>
		public void Push()
		{
			string pVoce =string.Empty;
			string pSubVoce = string.Empty;

			string pTipo = string.Empty;
			if(_right != null)
			{
				_right.Visible = false;
				// With a row chosen on the right, writes ">" + main row + "-" + sub row into the
				// text box, each padded to two digits: main row 3 and sub row 7 give ">03-07". The
				// main row comes from _currVoce, or from PrecVoce when _currVoce is 0 or -1.
				if(_right.CurrVoce > 0)
				{
					if(_currVoce > 0) pVoce = _currVoce.ToString();
					else pVoce = _main.PrecVoce.ToString();
					if(pVoce.Length < 2) pVoce = "0" + pVoce;

					if(_right.CurrVoce > 0)
					{
						pSubVoce = _right.CurrVoce.ToString();
						if(_right.CurrVoce < 10) pSubVoce = "0" + pSubVoce;
					}
					else
					{
						pSubVoce = _right.PrecVoce.ToString();
						if(_right.PrecVoce < 10) pSubVoce = "0" + pSubVoce;
					}

					_main.TextBox.Text = ">" + pVoce + "-" + pSubVoce;
					_selRight = true;

					if(_main.CurrVoce < 0) _main.CurrVoce = _main.PrecVoce;
				}
			}

			if(_main.CurrVoce > 0)
			{
				// Current is indexed from 0 while CurrVoce counts rows from 1, hence the -1.
				pTipo = ((SIOMenuRow)_main.Current[_main.CurrVoce -1]).Tipo;
			}
			else return;

			// Any type other than "P" stacks the current panel, disabled, and opens a new one, one
			// row lower and XOffset to the right, carrying over the text box.
			if(!pTipo.Equals("P") )
			{
				_main.Enabled = false;
				_stack.Push(_main);
                
				int pCurr = _main.CurrVoce;
				
				int pTop = 0;
				pTop = _main.Top + _main.RowHeight;

				int pLeft = _main.Left + _main.XOffset;
				
				TextBox pTextBox =_main.TextBox;
				
				// Reuses the stored container; the new panel replaces _main while the old one
				// stays on the stack.
				this.Initialize(null);

				_main.Top = pTop;
				_main.Left = pLeft;
				_main.TextBox = pTextBox;

				this.UpdateMenuMain(pCurr);
				// A sub row chosen on the right becomes the selection in the new panel.
				if(!pSubVoce.Equals(string.Empty))
				{
					if(_main.CurrVoce > 0) _main.ModifySelection(_main.CurrVoce, false);
					_main.ModifySelection(int.Parse(pSubVoce), true);
				}
				
				// The new level builds its own right panel on its next UpdateMenuRight.
				_right = null;
			}
		}

		/// <summary>
		/// Removes the current panel, the right panel and every stacked panel from their parents
		/// and empties the shared stack; the left Label list and its pointer are kept.
		/// </summary>
		public void Clear()
		{
			if(_main != null)
			{
				if(_main.Parent != null) _main.Parent.Controls.Remove(_main);
				_main = null;
			}

			if(_right != null)
			{
				if(_right.Parent != null) _right.Parent.Controls.Remove(_right);
				_right = null;
			}

			if(_stack.Count > 0)
			{
				Control pPanel = null;
				while(_stack.Count > 0)
				{
					pPanel = (Control)_stack.Pop();
					if(pPanel != null && pPanel.Parent != null) pPanel.Parent.Controls.Remove(pPanel);

				}
			}
			_currVoce = 0;
		}

		/// <summary>
		/// Linear search by Label Name: the first match sets _menuLeftPointer and returns true when
		/// Enabled, or returns false at once when disabled; no match returns false.
		/// </summary>
		public bool FindSel(string pSel)
		{
			bool pRet = false;
			System.Windows.Forms.Label lb;
			for(int i=0; i <_menuLeftObj.Count; i++)
			{
				lb = (System.Windows.Forms.Label)_menuLeftObj[i];
				if(lb.Name.Equals(pSel))
				{
					if(lb.Enabled)
					{
						_menuLeftPointer = i;
						pRet = true;
						break;
					}
					else
						return false;
				}
			}
			return pRet;
		}

		/// <summary>
		/// With a panel, selects row pValue (1 to 14 only; otherwise, or for a disabled row,
		/// returns false) and pushes into it, swallowing any exception. Without a panel and with
		/// pKeyCode 13, an empty text box gets the highlighted Label's Name; otherwise the Label
		/// named by the text is highlighted and ExplodeSelection raised, and true is returned even
		/// when no Label matches. Other paths hide the right panel and return true.
		/// </summary>
		public bool ScendiLivello(int pValue, int pKeyCode)
		{
			bool pRet = true;

			if(_main != null)
			{
				int pVoce = pValue;
				
				if(pVoce < 1 || pVoce >= 15) return false;

				if(pVoce > 0)
				{
					if(_main.SelEnabled(pVoce))
					{
						_main.CurrVoce = pVoce;
						try
						{
							_main.ModifySelection(_main.PrecVoce, false);
							_main.ModifySelection(pVoce, true);
							_main.CheckSelection(pVoce);
							this.Push();
						}
						catch
						{
							
						}
					}
					else return false;
				}
			}
			
			if(_main == null && pKeyCode == 13)
			{
				try
				{
                    System.Windows.Forms.Label lb;

					if(_textbox.Text.Equals(string.Empty))
					{
						lb = (System.Windows.Forms.Label)_menuLeftObj[_menuLeftPointer];
						_textbox.Text = lb.Name;
					}
					else
					{
						lb = (System.Windows.Forms.Label)_menuLeftObj[_menuLeftPointer];
						bool pFind = FindSel(_textbox.Text);
						if(pFind)
						{
							lb.BackColor = System.Drawing.Color.Transparent;
							lb = (System.Windows.Forms.Label)_menuLeftObj[_menuLeftPointer];
							lb.BackColor = SIOParameter.SIOLabelReverseBackColor;
							this.OnExplode();
						}
					}
					return pRet;
				}
				catch
				{
				}
			}
			
			//controllo gli oggetti
			if(_right != null && _right.Visible)
			{
				_right.Visible = false;
				System.Windows.Forms.Application.DoEvents();
			}
			_currentFocus = Focus.Left;

			return pRet;
		}

		/// <summary>
		/// Leaves the current level by removing _main and either restoring the stacked panel,
		/// re-enabled, or leaving no panel. On a restore the timer is set to 1 ms, so Timer_Tick
		/// runs almost at once, puts back the normal interval and rebuilds the right panel;
		/// _currVoce = 0 makes that tick treat the restored selection as new.
		/// </summary>
		public void SaliLivello()
		{
			_timer.Stop();

			if(_right != null && _right.Visible)
			{
				_right.Visible = false;
				System.Windows.Forms.Application.DoEvents();
			}
			if(_main != null)
			{
				// _main must still have a parent here.
				_main.Parent.Controls.Remove(_main);
				if(_stack.Count > 0)
				{
					_main = (SIOMenuPanel)_stack.Pop();
					_main.Enabled = true;
					_timer.Stop();
					_timer.Interval = 1;
					_timer.Start();
				}
				else
				{
					if(_right != null && _right.Visible) _right.Visible = false;
					_main = null;
				}
			}
			else if(_main == null && _right != null)
			{
				_right.Parent.Controls.Remove(_right);
				_right = null;
			}
			_currentFocus = Focus.Left;
			_currVoce = 0;
			System.Windows.Forms.Application.DoEvents();
		}
	}
}
