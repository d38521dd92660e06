/*
 * Declares four-digit key and action codes as string constants; the class holds no state and no
 * behaviour.
 */
namespace VALLAREX.SIO.Client.Input
{
	/// <summary>
	/// Summary description for InputConst.
	/// </summary>
	public class InputConst
	{
		/// <summary>
		/// These are compared as strings, so the leading zero is part of the code: "0271" and "271"
		/// are different values. The digits of "0271" and "0287" equal the win codes 271 (Invio)
		/// and 287 (Esc) in SIOMainToolbar's table.
		/// </summary>
		public const string BARCHELP_KEY_CODE_CANCEL		=		"0287";
		public const string BARCHELP_KEY_CODE_OK 			=		"0271";

		/// <summary>
		/// These five run from 0301 to 0305. The digits 301 to 304 also appear as win codes in
		/// SIOMainToolbar, and 304 is the win code of the entry built in _funz04.
		/// </summary>
		public const string BARCHELP_KEY_CODE_F7			=		"0301";
		public const string BARCHELP_KEY_CODE_F8			=		"0302";
		public const string BARCHELP_KEY_CODE_F9			=		"0303";
		public const string BARCHELP_KEY_CODE_F10			=		"0304";
		public const string BARCHELP_KEY_CODE_F11			=		"0305";

		public const string BARCHELP_KEY_CODE_OPEN			=		"9900";
		public const string BARCHELP_KEY_CODE_SAVE			=		"9901";
		public const string BARCHELP_KEY_CODE_SAVE_AS		=		"9902";
		public const string BARCHELP_KEY_CODE_OPTIONS		=		"9903";
		public const string BARCHELP_KEY_CODE_DELETE		=		"9904";
		public const string BARCHELP_KEY_CODE_SELECT		=		"9905";
		public const string BARCHELP_KEY_CODE_SELECT_ALL	=		"9906";
		public const string BARCHELP_KEY_CODE_DESELECT		=		"9907";
		public const string BARCHELP_KEY_CODE_DESELECT_ALL	=		"9908";
		public const string BARCHELP_KEY_CODE_CHECK_LIST	=		"9909";
		public const string BARCHELP_KEY_CODE_CHECK_ALL		=		"9910";
		public const string BARCHELP_KEY_CODE_CONTINUE		=		"9911";
		public const string BARCHELP_KEY_CODE_SHOW_PRE		=		"9912";
		public const string BARCHELP_KEY_CODE_GOTO_CONFIRM	=		"9913";
		public const string BARCHELP_KEY_CODE_GOTO_CANCEL	=		"9914";
		public const string BARCHELP_KEY_CODE_CHANGE_RENDER	=		"9915";

		/// <summary>
		/// The render keys break the numeric run: 9927 and 9928 sit between 9926 and 9929, and 9950
		/// stands apart. GOTO below is 9916 even though it is declared after 9915. When adding a
		/// code, check for reuse by value, not by position.
		/// </summary>
		public const string BARCHELP_KEY_CARD_VIEW_RENDER	=		"9927";
		public const string BARCHELP_KEY_TAB_VIEW_RENDER	=		"9928";
		public const string BARCHELP_KEY_FILTER_VIEW_RENDER	=		"9950";

		public const string BARCHELP_KEY_CODE_GOTO			=		"9916";		
		
		public const string BARCHELP_KEY_CODE_UPDATE_LIST	=		"9917";
		public const string BARCHELP_KEY_CODE_STOP_LIST		=		"9918";
 
		public const string BARCHELP_KEY_CODE_MOVE_UP		=		"9919";
		public const string BARCHELP_KEY_CODE_MOVE_PAGEUP	=		"9920";
		public const string BARCHELP_KEY_CODE_MOVE_FIRST	=		"9921";
		public const string BARCHELP_KEY_CODE_MOVE_DOWN		=		"9922";
		public const string BARCHELP_KEY_CODE_MOVE_PAGEDOWN	=		"9923";
		public const string BARCHELP_KEY_CODE_MOVE_LAST		=		"9924";

		public const string BARCHELP_KEY_CODE_ECP_OK		=		"9925";
		public const string BARCHELP_KEY_CODE_EXCEL			=		"9926";
		public const string BARCHELP_KEY_EXPORT_EXCEL		=		"9929";
	}
}
