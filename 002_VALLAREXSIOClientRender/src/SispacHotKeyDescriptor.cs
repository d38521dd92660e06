using VALLAREX.SIO.Client.Input;

namespace VALLAREX.SIO.Client.Render
{
	/// <summary>
	/// Codes of the list-help (BarcHelp) functions as SispacBarcHelpRender.Accept reads them from
	/// InputBarcHelpManager.FunSelected, hands them back to the host and, through FunSelected,
	/// to AggiungiCampi. The input manager writes its KEY_* codes, so each name stands for the
	/// manager's code of the same function.
	/// </summary>
	public class SispacHotKeyDescriptor
	{
		public const int KEYPRESS_NULL          = InputBarcHelpManager.KEY_NULL;
		public const int KEYPRESS_SHIFTF9       = InputBarcHelpManager.KEY_OK;
		public const int KEYPRESS_ESC           = InputBarcHelpManager.KEY_CANCEL;
		public const int KEYPRESS_F3_START      = InputBarcHelpManager.KEY_AGGIORNA_LISTA;
		public const int KEYPRESS_F4_STOP       = InputBarcHelpManager.KEY_STOP_LISTA;
		public const int KEYPRESS_F6_REFRESH    = InputBarcHelpManager.KEY_CHANGE_RENDER;

		// scorrimento: richiesta dell'utente ...
		public const int KEYPRESS_INDIETRO      = InputBarcHelpManager.KEY_UP_ASK;
		public const int KEYPRESS_F7_BWDPG      = InputBarcHelpManager.KEY_PGUP_ASK;
		public const int KEYPRESS_ENTER         = InputBarcHelpManager.KEY_FIRST;
		public const int KEYPRESS_AVANTI        = InputBarcHelpManager.KEY_DOWN_ASK;
		public const int KEYPRESS_F9_PGDN       = InputBarcHelpManager.KEY_PGDOWN_ASK;
		public const int KEYPRESS_F4_END        = InputBarcHelpManager.KEY_LAST;
		// ... e lettura dei record che ne segue
		public const int KEYPRESS_TAB           = InputBarcHelpManager.READ_NEXT_RECORD_UP;
		public const int KEYPRESS_BACKTAB       = InputBarcHelpManager.READ_NEXT_RECORD_UP_LOOP;
		public const int KEYPRESS_F2_JUMP       = InputBarcHelpManager.READ_NEXT_RECORD_DOWN;
		public const int KEYPRESS_SELECT_ALL    = InputBarcHelpManager.READ_NEXT_RECORD_DOWN;
		public const int KEYPRESS_F10_PGUP      = InputBarcHelpManager.READ_NEXT_RECORD_DOWN_LOOP;
		public const int KEYPRESS_DBL_RECORD    = InputBarcHelpManager.SYNC_COBOL_POINTER_DOWN;

		// vai a
		public const int KEYPRESS_GOTO          = InputBarcHelpManager.KEY_GOTO;
		public const int KEYPRESS_F7_GOTO       = InputBarcHelpManager.KEY_GOTO_CONFIRM;
		public const int KEYPRESS_PERS          = InputBarcHelpManager.KEY_GOTO_CONFIRM;
		public const int KEYPRESS_GOTO_ESC      = InputBarcHelpManager.KEY_GOTO_CLOSE;

		// tasti funzione liberi
		public const int KEYPRESS_F1            = InputBarcHelpManager.KEY_F7;
		public const int KEYPRESS_F2            = InputBarcHelpManager.KEY_F8;
		public const int KEYPRESS_F3            = InputBarcHelpManager.KEY_F9;
		public const int KEYPRESS_F4            = InputBarcHelpManager.KEY_F10;
		public const int KEYPRESS_F5            = InputBarcHelpManager.KEY_F11;

		// archivio e selezione
		public const int KEYPRESS_OPEN          = InputBarcHelpManager.KEY_OPEN;
		public const int KEYPRESS_SAVE          = InputBarcHelpManager.KEY_SAVE;
		public const int KEYPRESS_SAVEAS        = InputBarcHelpManager.KEY_SAVE_AS;
		public const int KEYPRESS_SAVEAS_OK     = InputBarcHelpManager.KEY_SAVEAS_CONFIRM;
		public const int KEYPRESS_SAVEAS_ESC    = InputBarcHelpManager.KEY_SAVEAS_CLOSE;
		public const int KEYPRESS_DELETE        = InputBarcHelpManager.KEY_DELETE;
		public const int KEYPRESS_OPZ_SELEZIONE = InputBarcHelpManager.KEY_OPTIONS;
		public const int KEYPRESS_SEL_SEL       = InputBarcHelpManager.KEY_SELECT;
		public const int KEYPRESS_DESEL_SEL     = InputBarcHelpManager.KEY_DESELECT;
		public const int KEYPRESS_SEL_TUTTO     = InputBarcHelpManager.KEY_SELECT_ALL;
		public const int KEYPRESS_DESEL_TUTTO   = InputBarcHelpManager.KEY_DESELECT_ALL;
		public const int KEYPRESS_PRENOTAZIONE  = InputBarcHelpManager.KEY_CONTINUE;
		public const int KEYPRESS_LISTA_CHK     = InputBarcHelpManager.KEY_CHKLIST;
		public const int KEYPRESS_LISTA_ALL     = InputBarcHelpManager.KEY_CHKALL;
		public const int KEYPRESS_BTN_LISTA     = InputBarcHelpManager.KEY_SHOW_PRE;

		// vista
		public const int KEYPRESS_MSGINFO       = InputBarcHelpManager.KEY_INFO;
		public const int KEYPRESS_SHIFT2        = InputBarcHelpManager.KEY_EXCEL;
		public const int KEYPRESS_CARD_EXPANDED = InputBarcHelpManager.KEY_CARD_VIEW;
		public const int KEYPRESS_CARD_NORMAL   = InputBarcHelpManager.KEY_TAB_VIEW;
		public const int KEYPRESS_FILTRO        = InputBarcHelpManager.KEY_FILTER_VIEW;
	}
}
