/*
 * Extends the barcode help manager with a command panel of four buttons (refresh, stop, OK,
 * cancel) and no navigation panel, and sorts the list on column clicks, reversing direction on
 * repeated clicks. All four buttons share one click handler, which runs the base handling first
 * and then records a selection code for refresh or stop.
 */
using System;
using System.Windows.Forms;

namespace VALLAREX.SIO.Client.Input
{
	public class InputBarcHelpScrollManager : InputBarcHelpManager
	{
	
		protected  OverButton _btnAggiornaLista=null;
		protected  OverButton _btnStopLista=null;


		public InputBarcHelpScrollManager() 
		{
			
		}

		public  InputBarcHelpScrollManager(string[] pFilter)
		{
			_columnsFilter = pFilter;
		}


		public OverButton BtnAggiornaLista
		{
			get {return _btnAggiornaLista;}
		}
		public OverButton BtnStopLista
		{
			get {return _btnStopLista;}
		}





		/// <summary>
		/// Each Init call takes the current pTabIndex and advances it, so tab order follows
		/// creation order: refresh, stop, OK, cancel. The panel's Controls receive them in a
		/// different order: OK, cancel, refresh, stop.
		/// </summary>
		protected override void PanCommandCreate(ref int pTabIndex)
		{
			_btnAggiornaLista = new OverButton();
			_btnAggiornaLista.Init("Aggiorna", _buttonForeColor, _backColor, _controlButtonSize, ref pTabIndex);
			_btnAggiornaLista.FlatStyle = FlatStyle.System;

			_btnStopLista = new OverButton();
			_btnStopLista.Init("Interrompi", _buttonForeColor, _backColor, _controlButtonSize, ref pTabIndex);
			_btnStopLista.FlatStyle = FlatStyle.System;

			_btnOk = new OverButton();
			_btnOk.Init("Ok", _buttonForeColor, _backColor, _controlButtonSize, ref pTabIndex);
			_btnOk.FlatStyle = FlatStyle.System;

			_btnCancel = new OverButton();
			_btnCancel.Init(BUTTON_CANCEL_DESCR, _buttonForeColor, _backColor, _controlButtonSize, ref pTabIndex);
			_btnCancel.FlatStyle = FlatStyle.System;

			_btnOk.Click += new EventHandler(CommandButtonClick);
			_btnCancel.Click += new EventHandler(CommandButtonClick);
			_btnAggiornaLista.Click += new EventHandler(CommandButtonClick);
			_btnStopLista.Click += new EventHandler(CommandButtonClick);

			_panCommand.Controls.Add(_btnOk);
			_panCommand.Controls.Add(_btnCancel);
			_panCommand.Controls.Add(_btnAggiornaLista);
			_panCommand.Controls.Add(_btnStopLista);
		}


		/// <summary>
		/// Left empty so this manager creates no navigation controls.
		/// </summary>
		protected override void PanNavigateCreate(ref int pTabIndex)
		{
		}

		public override void ListColumnClick(object sender, ColumnClickEventArgs e)
		{
			int column;
			int lenmax;

			column = _lvwColumnSorter.SortColumn;
			if (column < 0) column = 0;
			lenmax = _lvListView.Columns[column].Text.Length;

			// Clicking the column already sorted flips the direction, and any other column becomes
			// the sort column starting ascending; e.g. sorted on column 2 ascending, a click on 2
			// gives descending, a click on 0 gives column 0 ascending.
			if (e.Column == _lvwColumnSorter.SortColumn)
			{
				if (_lvwColumnSorter.Order == SortOrder.Ascending)
				{
					_lvwColumnSorter.Order = SortOrder.Descending;
				}
				else
				{
					_lvwColumnSorter.Order = SortOrder.Ascending;
				}
			}
			else
			{
				_lvwColumnSorter.SortColumn = e.Column;
				_lvwColumnSorter.Order = SortOrder.Ascending;
			}
			_lvListView.Sort();
		}


		protected void CommandButtonClick(object sender, EventArgs e)
		{
			// The base handling runs before the checks below, for every button including OK and
			// cancel.
			base.CommandButtonClick(sender, e);

			// Refresh records 3 and calls StopInput, while stop only records 4 and does not call
			// StopInput.
			if ((Button)sender == _btnAggiornaLista)
			{
				_funSelected = 3;
				StopInput();
				return;
			}
			if ((Button)sender == _btnStopLista)
			{
				_funSelected = 4;
				return;
			}
		}




		

		
	}
}
