/*
 * Shows a list of entries with an Ok and a Cancel button, and records which entry was chosen and
 * how the list was closed. Initialize builds the list and the command panel and wires their
 * events. Picking a row, by hand or through SetItemFocus, stores that row's Tag in the selected
 * key. Double-click, the buttons and any key pressed in the list each set FunSelected to a code
 * and call StopInput, so callers read FunSelected and SelectedItemKey once input has ended.
 */
using System;
using System.Windows.Forms;
using VALLAREX.SIO.Client.Libraries.VideoOffice;
using VALLAREX.SIO.Client.Libraries.Windows.Forms;
using VALLAREX.SIO.Client.Input;
using VALLAREX.SIO.Client.Layout;

namespace VALLAREX.SIO.Client.Input {
	/// <summary>
	/// Summary description for InputBarcHelpEcpManager.
	/// </summary>
	public class InputBarcHelpEcpManager : InputBarcHelpManager {

		public InputBarcHelpEcpManager() {
			
		}

        public void Initialize()
        {
			// The one counter runs through the list and then PanCommandCreate, so the list gets
			// tab index 0 and the buttons follow in the order they are created.
			int _tabIndx = 0;
			_lvListView = new SIOListView();
			_lvListView.TabIndex = _tabIndx++;

			_panCommand = new Panel();
			this._panCommand.Height = 30;
			this._panCommand.BorderStyle = BorderStyle.None;
			PanCommandCreate(ref _tabIndx);

			_lvListView.ForeColor  = _textForeColor;
			_lvListView.Visible = true;
			_lvListView.Activation = ItemActivation.Standard;
			_lvListView.AutoArrange = true;
			_lvListView.Scrollable = true;
			_lvListView.MultiSelect = false;
			_lvListView.Enabled = true;
			_lvListView.BorderStyle = BorderStyle.None;
			_lvListView.GridLines = true;

			_lvListView.SelectedIndexChanged += new EventHandler(ListSelectedIndexChanged);
			_lvListView.DoubleClick += new EventHandler(ListDoubleClick);
			_lvListView.KeyPress +=new KeyPressEventHandler(_lvListView_KeyPress);
        }

        public byte[] SelectedItemKey {
			get {return _selectedItemKey;}
			set {_selectedItemKey = value;}
		}

        /// <summary>
        /// sposta il focus sull'elemento specificato nell'indice
        /// </summary>
        /// <param name="pItemIndex">indice dell'elemento su cui posizionare il focus</param>
        /// <returns>true se l'impostazione della focus è riuscita, altrimenti fase</returns>
        public bool SetItemFocus(int pItemIndex) {

			// Returns false when the list is missing or empty, or when the index is out of range.
			// On success the item is focused, scrolled into view and made the only selected row;
			// for example, with three rows and index 1, rows 0 and 2 are deselected.
			if(_lvListView != null && _lvListView.Items.Count > 0) {
				if(pItemIndex >= 0 && pItemIndex < _lvListView.Items.Count) {
					_lvListView.Items[pItemIndex].Focused = true;
					_lvListView.EnsureVisible(_lvListView.FocusedItem.Index);

					for(int i=0; i<_lvListView.Items.Count; i++){
						_lvListView.Items[i].Selected = (i == pItemIndex);
					}
					// A row whose Tag is null gives a null key.
					_selectedItemKey = (byte[])_lvListView.Items[pItemIndex].Tag;
					return true;
				} else
					return false;
			} else
				return false;
		}

		protected override void PanCommandCreate(ref int pTabIndex) {
			_btnOk = new OverButton();
			_btnOk.Init("Ok", _buttonForeColor, _buttonBackColor, _controlButtonSize, ref pTabIndex);

			_btnCancel = new OverButton();
			_btnCancel.Init(BUTTON_CANCEL_DESCR,_buttonForeColor, _buttonBackColor, _controlButtonSize, ref pTabIndex);

			
			_btnOk.Click += new EventHandler(CommandButtonClick);
			_btnCancel.Click += new EventHandler(CommandButtonClick);

			_panCommand.Controls.Add(_btnOk);
			_panCommand.Controls.Add(_btnCancel);
		}

		protected void ListDoubleClick(object sender, EventArgs e) {
			_funSelected = 1;
			this.StopInput();

		}

		protected void CommandButtonClick(object sender, EventArgs e) {
			
			// Ok gives code 1 and Cancel gives code 2, the same codes Enter and Escape give in the
			// list.
			if((OverButton)sender == _btnOk) {
				_funSelected = 1;
				this.StopInput();
			}
			else if((OverButton)sender == _btnCancel) {
				_funSelected = 2;
				this.StopInput();
			}
		}
	
		public int FunSelected { 
			get {return _funSelected;}
			set {_funSelected = value;}
		}

		public override void ListColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e) {
		}

		protected override void PanNavigateCreate(ref int pTabIndex) {
		}

		protected void ListSelectedIndexChanged(object sender, EventArgs e) {
			ListView list = sender as ListView;
			if (list.SelectedItems.Count > 0) {
				// MultiSelect is off, so at most one row is selected; an empty selection clears
				// the key.
				_selectedItemKey = (byte[])list.SelectedItems[0].Tag;
			}
			else {
				_selectedItemKey = null;
			}
		}

		private void _lvListView_KeyPress(object sender, KeyPressEventArgs e) {
					// Escape (27) gives 2 and Enter (13) gives 1. Any other character also ends
					// input, with its character code as the result, so typing 'a' yields 97.
					if (e.KeyChar == 27)	{
						_funSelected = 2;
						this.StopInput();
					}
					else if (e.KeyChar == 13)	{
						_funSelected = 1;
						this.StopInput();
					}
					else {
						_funSelected = e.KeyChar;
						this.StopInput();
					}
		}
	}
}
