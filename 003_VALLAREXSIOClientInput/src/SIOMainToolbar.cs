/*
 * Builds a static table of key descriptors once, the first time the class is used, and answers
 * lookups against it. Each descriptor ties a Windows key code and its Shift/Control/Alt flags to a
 * second key code, two indexes, a label, a Funzionalità flag and a bitmap. The static constructor
 * reads the framework parameter and probes for Excel and Word through COM ProgIDs; those results
 * decide several entries' flags and which F-key the fourth free function uses. The Find methods
 * scan the array linearly and return the first match or null. UpdateKeyDescriptor swaps a matching
 * slot in place, so later lookups see the replacement. A separate helper turns numeric action
 * codes into single-character symbols.
 */
using System;
using System.Drawing;
using System.Resources;
using VALLAREX.Windows.Forms;

namespace VALLAREX.SIO.Client.Input
{	/// <summary>
	/// Descrizione di riepilogo per SIOToolbar.
	/// </summary>
	public class SIOMainToolbar : ISIOToolbar
	{		
		/// <summary>
		/// These equal keys declared below: -3 is FONT_KEY and -7 is COMMANAGER_KEY, so code using
		/// either name refers to the same value.
		/// </summary>
		public const int FONT_CONFIG_BUTTON_INDEX = -3;
		public const int CONCENTRATORE_BUTTON_INDEX = -7;


		/// <summary>
		/// The values -1 to -15 fill the sixth argument of the trailing entries. Thirteen of those
		/// fifteen entries have win code 999 and second argument 0, so a win-code lookup cannot
		/// tell them apart and only this value does. The separators use -99 in the same position.
		/// </summary>
		public const int WKICONSOLE_KEY = -1;
		public const int WKIDUPL_KEY = -2;
		public const int FONT_KEY = -3;
		public const int COLORI_KEY = -4;
		public const int NOTE_APPL_KEY = -5;
		public const int INFORMAZIONI_KEY = -6;
		public const int COMMANAGER_KEY = -7;
		public const int EXCEL_KEY = -8;
		public const int WORD_KEY = -9;
		public const int PREFERITI_KEY = -10;
		public const int FUNZIONI_KEY = -11;
		public const int MAIL_KEY = -12;
		public const int ANNO_FISCALE_KEY = -13;
		public const int DOCUMENTAZIONE_KEY = -14;
		public const int MY_HOME_PAGE_KEY = -15;

		/// <summary>
		/// Built before the table and then placed in it as one element, so GetFunzFree04 and the
		/// table share the same object until UpdateKeyDescriptor replaces that slot.
		/// </summary>
		protected static SIOKeyDescriptor _funz04;
		/// <summary>
		/// Filled only by the static constructor. Entries may be replaced in place by
		/// UpdateKeyDescriptor, but nothing in this class changes the array's length.
		/// </summary>
		public static SIOKeyDescriptor[] SIOToolbar;

		/// <summary>
		/// Runs once, before first use of the class. Order matters here: _funz04 and the
		/// funzionalita, excel and word flags must all be set before the array initializer reads
		/// them.
		/// </summary>
		static SIOMainToolbar()
		{
			string PACKAGE_NAME = "VALLAREX.SIO.Client.Input.Images.";
			// The Type found here is used only as the first argument of every LoadBitmap call,
			// together with an image name built from PACKAGE_NAME and the point p.
			Type type = System.Type.GetType("VALLAREX.SIO.Client.Input.Foo");
			// Stays true except under framework "8894". It is passed as the ninth argument of many
			// entries and is ANDed into the Excel and Word entries.
			bool funzionalita = true;
			Type _type;
			bool excel = false;
			bool word = false;
			Point p = new Point(0, 0);
						
			// Under framework "8894", the fourth free function gets second argument 121, meta key
			// "F10" and F10.bmp; otherwise it gets 122, "F11" and F11.bmp. The win code 304, sixth
			// argument 35 and tenth argument 22 are the same in both branches.
			if (Libraries.Utilities.SIOParameter.Framework.Equals("8894"))
			{
				funzionalita = false;
				_funz04 =  new SIOKeyDescriptor(
					304,					//-- Chiave win ----
					121,					//-- Chiave SIO -----
					false,					//-- Shift --
					false,					//-- Control --
					false,					//-- Alt ------
					35,						//-- Toolbar index -
					"F10",					//-- Meta key -----
					"***** Funzione libera 04 *****", //Etichetta funzione --
					true,					//-- Funzionalità --
					22,						//-- Id testo attribut --
					VALLAREX.Windows.Common.ResourceManager.LoadBitmap(type, PACKAGE_NAME + "F10.bmp", p));	//-- Bitmap ------
			}
			else
			{
				_funz04 = new SIOKeyDescriptor(
					304,					//-- Chiave win ----
					122,					//-- Chiave SIO -----
					false,					//-- Shift --
					false,					//-- Control --
					false,					//-- Alt ------
					35,						//-- Toolbar index -
					"F11",					//-- Meta key -----
					"***** Funzione libera 04 *****", //Etichetta funzione --
					true,					//-- Funzionalità --
					22,						//-- Id testo attribut --
					VALLAREX.Windows.Common.ResourceManager.LoadBitmap(type, PACKAGE_NAME + "F11.bmp", p));   //-- Bitmap ------
			}

			// GetTypeFromProgID returns null when the ProgID is not registered. The catch treats
			// any exception the same way, so a failed probe only leaves the Excel entry's flag
			// false and does not stop construction.
			try
			{
				_type = Type.GetTypeFromProgID("Excel.Application");

				if (_type == null)
					excel = false;
				else
					excel = true;
			}
			catch
			{
				excel = false;
			}

			// Same probe for Word; the result affects only the WORD_KEY entry.
			try
			{
				_type = Type.GetTypeFromProgID("Word.Application");

				if (_type ==null)
					word = false;
				else
					word = true;
			}
			catch
			{
					word = false;
			}


		
			// Counter for the tenth argument of the entries that pass t++. The fixed tenth
			// arguments in the table cover 1 to 34 once each, so starting at 35 keeps all values
			// distinct. Invio gets 35, PrintPreview 36, and so on up to WKICONSOLE at 57; WKIDUPL
			// takes t without incrementing and gets 58.
			int t = 35;

			// Array order matters because every lookup returns the first match. For example, win
			// code 271 with no modifiers appears twice: as Invio (second argument 13) at index 0,
			// and as the second-argument-9 entry near the end. FindKeyDescriptor(271, false,
			// false, false) and UpdateKeyDescriptor therefore hit index 0. Win code 272 also
			// appears twice, but with different Shift flags, so both entries are reachable. The
			// trailing separator entries carry the separator style and a null bitmap.
			SIOToolbar = 
				new SIOKeyDescriptor[]
				{
					new SIOKeyDescriptor(271, 13, false, false, false, 2, "Invio", "Conferma impostazione", false, t++, VALLAREX.Windows.Common.ResourceManager.LoadBitmap(type, PACKAGE_NAME + "Task.bmp", p)),
					new SIOKeyDescriptor(287, 27, false, false, false, 18, "Esc", "Uscita", true, 1, VALLAREX.Windows.Common.ResourceManager.LoadBitmap(type, PACKAGE_NAME + "New_Exit.bmp", p)), 
					new SIOKeyDescriptor(288, 115, true, false, false, 19, "S+F4", "Elimina dati", true, 3, VALLAREX.Windows.Common.ResourceManager.LoadBitmap(type, PACKAGE_NAME + "New_Erase.bmp", p)),
					new SIOKeyDescriptor(282, 114, false, false, false, 13, "F3", "Funzioni generali", false, 8,VALLAREX.Windows.Common.ResourceManager.LoadBitmap(type, PACKAGE_NAME + "New_GenFunc.bmp", p)),
					new SIOKeyDescriptor(295, 120, true, false, false, 26, "S+F9", "Richiesta esecuzione stampa", true, 4, VALLAREX.Windows.Common.ResourceManager.LoadBitmap(type, PACKAGE_NAME + "Stampa.bmp", p)), 
					new SIOKeyDescriptor(290, 115, false, false, false, 21, "F4", "Interrogazione anagrafiche", funzionalita, 9, VALLAREX.Windows.Common.ResourceManager.LoadBitmap(type, PACKAGE_NAME + "New_Anag.bmp", p)),
					new SIOKeyDescriptor(291, 117, false, false, false, 22, "F6", "Calcolatrice", funzionalita, 10, VALLAREX.Windows.Common.ResourceManager.LoadBitmap(type, PACKAGE_NAME + "Calculator.bmp", p)),
					new SIOKeyDescriptor(301, 118, false, false, false, 32, "F7", "***** Funzione libera 01 *****", true, 19, VALLAREX.Windows.Common.ResourceManager.LoadBitmap(type, PACKAGE_NAME + "F7.bmp", p)),
					new SIOKeyDescriptor(302, 119, false, false, false, 33, "F8", "***** Funzione libera 02 *****", true, 20, VALLAREX.Windows.Common.ResourceManager.LoadBitmap(type, PACKAGE_NAME + "F8.bmp", p)), 
					new SIOKeyDescriptor(303, 120, false, false, false, 34, "F9", "***** Funzione libera 03 *****", true, 21, VALLAREX.Windows.Common.ResourceManager.LoadBitmap(type, PACKAGE_NAME + "F9.bmp", p)),
					_funz04,

					new SIOKeyDescriptor(292, 116, false, false, false, 23, "F5", "Selezione valuta", funzionalita, 11, VALLAREX.Windows.Common.ResourceManager.LoadBitmap(type, PACKAGE_NAME + "New_Euro2.bmp", p)),
					new SIOKeyDescriptor(281, 113, false, false, false, 12, "F2", "Help di campo", true, 7, VALLAREX.Windows.Common.ResourceManager.LoadBitmap(type, PACKAGE_NAME + "Help.bmp", p)), 
					new SIOKeyDescriptor(296, 118, true, false, false, 27, "S+F7", "Note informative campo", true, 14, VALLAREX.Windows.Common.ResourceManager.LoadBitmap(type, PACKAGE_NAME + "New_NoteOp.bmp", p)), 
					new SIOKeyDescriptor(280, 112, false, false, false, 11, "F1", "Help funzione tasti", true, 6,VALLAREX.Windows.Common.ResourceManager.LoadBitmap(type, PACKAGE_NAME + "F1.bmp", p)),
					new SIOKeyDescriptor(298, 113, true, false, false, 29, "", "Stampa videata corrente", false, t++, VALLAREX.Windows.Common.ResourceManager.LoadBitmap(type, PACKAGE_NAME + "PrintPreview.bmp", p)),
					
					//-- Mapping non gestito nelle versioni precedenti ---- 
					new SIOKeyDescriptor(270,270, false, false, false, 1, "", "Nessuna funzione prevista", false, t++, VALLAREX.Windows.Common.ResourceManager.LoadBitmap(type, PACKAGE_NAME + "Close.bmp", p)), 
					new SIOKeyDescriptor(272, 38, false, false, false, 3, "", "Ritorno al campo precedente", false, t++, VALLAREX.Windows.Common.ResourceManager.LoadBitmap(type, PACKAGE_NAME + "PrevComment.bmp", p)),
					new SIOKeyDescriptor(273, 40, false, false, false, 4, "", "Passaggio al campo successivo", false, t++, VALLAREX.Windows.Common.ResourceManager.LoadBitmap(type, PACKAGE_NAME + "NextComment.bmp", p)), 
					new SIOKeyDescriptor(274, 37, false, false, false, 5, "", "Spostamento cursore a sinistra", false, t++, VALLAREX.Windows.Common.ResourceManager.LoadBitmap(type, PACKAGE_NAME + "Previous2.bmp", p)), 
					new SIOKeyDescriptor(275, 39, false, false, false, 6, "", "Spostamento cursore a destra", false, t++, VALLAREX.Windows.Common.ResourceManager.LoadBitmap(type, PACKAGE_NAME + "Next2.bmp", p)),
					new SIOKeyDescriptor(276, 46, true, false, false, 7, "", "Pulizia contenuto campo", false, t++, VALLAREX.Windows.Common.ResourceManager.LoadBitmap(type, PACKAGE_NAME + "Eraser.bmp", p)), 
					new SIOKeyDescriptor(277,  8, false, false, false, 8, "", "Cancella carattere precedente", false, t++, VALLAREX.Windows.Common.ResourceManager.LoadBitmap(type, PACKAGE_NAME + "RejectChanges.bmp", p)),
					new SIOKeyDescriptor(278, 46, false, false, false, 9, "", "Cancella carattere corrente", false, t++, VALLAREX.Windows.Common.ResourceManager.LoadBitmap(type, PACKAGE_NAME + "DeleteComment.bmp", p)),
					new SIOKeyDescriptor(279, 45, false, false, false, 10, "", "ON / OFF inserimento caratteri", false, t++, VALLAREX.Windows.Common.ResourceManager.LoadBitmap(type, PACKAGE_NAME + "Font.bmp", p)), 
					new SIOKeyDescriptor(283, 34, false, false, false, 14, "", "Pagina avanti", false, t++, VALLAREX.Windows.Common.ResourceManager.LoadBitmap(type, PACKAGE_NAME + "Next.bmp", p)), 
					new SIOKeyDescriptor(284, 33, false, false, false, 15, "", "Pagina indietro", false, t++, VALLAREX.Windows.Common.ResourceManager.LoadBitmap(type, PACKAGE_NAME + "Previous.bmp", p)),
					new SIOKeyDescriptor(285, 36, false, false, false, 16, "", "Ritorno prima pagina", false, t++, VALLAREX.Windows.Common.ResourceManager.LoadBitmap(type, PACKAGE_NAME + "Close.bmp", p)), 
					new SIOKeyDescriptor(286, 35, false, false, false, 17, "Fine", "Conferma dati", true, 2, VALLAREX.Windows.Common.ResourceManager.LoadBitmap(type, PACKAGE_NAME + "Salva.bmp", p)), 
					new SIOKeyDescriptor(289, 117, true, false, false, 20, "", "Primo campo pagina corrente", false, t++, VALLAREX.Windows.Common.ResourceManager.LoadBitmap(type, PACKAGE_NAME + "TaskRequest.bmp", p)),
					new SIOKeyDescriptor(293, 116, true, false, false, 24, "", "Fine sezione di lavoro", false, t++, VALLAREX.Windows.Common.ResourceManager.LoadBitmap(type, PACKAGE_NAME + "TaskRequest.bmp", p)),
					new SIOKeyDescriptor(294, 114, true, false, false, 25, "", "S+F3", false, t++, VALLAREX.Windows.Common.ResourceManager.LoadBitmap(type, PACKAGE_NAME + "TaskRequest.bmp", p)), 
					new SIOKeyDescriptor(297, 119, true, false, false, 28, "", "tasto-fine-scansione", false, t++, VALLAREX.Windows.Common.ResourceManager.LoadBitmap(type, PACKAGE_NAME + "TaskRequest.bmp", p)),
					new SIOKeyDescriptor(299, 112, true, false, false, 30, "", "Ricostruzione videata corrente", false, t++, VALLAREX.Windows.Common.ResourceManager.LoadBitmap(type, PACKAGE_NAME + "TaskRequest.bmp", p)),
					new SIOKeyDescriptor(300, 112, false, true, false, 31, "", "Non utilizzato", false, t++, VALLAREX.Windows.Common.ResourceManager.LoadBitmap(type, PACKAGE_NAME + "TaskRequest.bmp", p)),
					new SIOKeyDescriptor(271, 9, false, false, false, 2, "", "Passaggio al campo successivo", false, t++, VALLAREX.Windows.Common.ResourceManager.LoadBitmap(type, PACKAGE_NAME + "TaskRequest.bmp", p)),
					new SIOKeyDescriptor(272, 9, true, false, false, 3, "",	"Ritorno al campo precedente", false, t++, VALLAREX.Windows.Common.ResourceManager.LoadBitmap(type, PACKAGE_NAME + "PrevComment.bmp", p)),

					new SIOKeyDescriptor(999, 0, false, false, false,  WKICONSOLE_KEY, "", "Attivazione wkiconsole", false, t++, VALLAREX.Windows.Common.ResourceManager.LoadBitmap(type, PACKAGE_NAME + "Workplace.bmp", p)),
					new SIOKeyDescriptor(999, 0, false, false, false,  WKIDUPL_KEY, "", "Attivazione ambienti duplicati", false, t, VALLAREX.Windows.Common.ResourceManager.LoadBitmap(type, PACKAGE_NAME + "Workplace.bmp", p)),
					new SIOKeyDescriptor(999, 0, false, false, false,  FONT_KEY, "", "Configura font", funzionalita, 30, VALLAREX.Windows.Common.ResourceManager.LoadBitmap(type, PACKAGE_NAME + "Font2.bmp", p)),
					new SIOKeyDescriptor(999, 0, false, false, false,  COLORI_KEY, "", "Configura colori", funzionalita, 31, VALLAREX.Windows.Common.ResourceManager.LoadBitmap(type, PACKAGE_NAME + "New_Palette.bmp", p)),
					new SIOKeyDescriptor(296, 0, false, false, false,  NOTE_APPL_KEY, "", "Note applicativo", true, 15, VALLAREX.Windows.Common.ResourceManager.LoadBitmap(type, PACKAGE_NAME + "HelpContents.bmp", p)),	
					new SIOKeyDescriptor(999, 0, false, false, false,  INFORMAZIONI_KEY, "", "Informazioni", funzionalita, 34,VALLAREX.Windows.Common.ResourceManager.LoadBitmap(type, PACKAGE_NAME + "Info.bmp", p)),
					new SIOKeyDescriptor(999, 0, false, false, false, COMMANAGER_KEY, "", "COMmanager", funzionalita, 25,VALLAREX.Windows.Common.ResourceManager.LoadBitmap(type, PACKAGE_NAME + "COMmanager.bmp", p)),
					new SIOKeyDescriptor(999, 0, false, false, false,  EXCEL_KEY, "", "Microsoft Excel", excel & funzionalita, 27, VALLAREX.Windows.Common.ResourceManager.LoadBitmap(type, PACKAGE_NAME + "ico_excel.bmp", p)),
					new SIOKeyDescriptor(999, 0, false, false, false,  WORD_KEY, "", "Microsoft Word", word & funzionalita, 26, VALLAREX.Windows.Common.ResourceManager.LoadBitmap(type, PACKAGE_NAME + "ico_word.bmp", p)),

					new SIOKeyDescriptor(999, 0, false, false, false,  PREFERITI_KEY, "", "Preferiti", funzionalita, 28, VALLAREX.Windows.Common.ResourceManager.LoadBitmap(type, PACKAGE_NAME + "PreferitiEx.bmp", p)),
					new SIOKeyDescriptor(999, 0, false, false, false,  FUNZIONI_KEY, "", "Funzioni", true, 18, VALLAREX.Windows.Common.ResourceManager.LoadBitmap(type, PACKAGE_NAME + "Funz.bmp", p)),
					new SIOKeyDescriptor(999, 0, false, false, false,  MAIL_KEY, "", "Mail", funzionalita, 24, VALLAREX.Windows.Common.ResourceManager.LoadBitmap(type, PACKAGE_NAME + "Mail.bmp", p)),
					new SIOKeyDescriptor(410, 0, false, false, false,  ANNO_FISCALE_KEY, "", "Anno fiscale", funzionalita, 32, VALLAREX.Windows.Common.ResourceManager.LoadBitmap(type, PACKAGE_NAME + "AnnoFiscale.bmp", p)),

					new SIOKeyDescriptor(999, 0, false, false, false,  DOCUMENTAZIONE_KEY, "", "Documentazione", funzionalita, 13, VALLAREX.Windows.Common.ResourceManager.LoadBitmap(type, PACKAGE_NAME + "Documentazione.bmp", p)),
					
					new SIOKeyDescriptor(999, 0, false, false, false,  MY_HOME_PAGE_KEY, "", "My Home Page", funzionalita, 16, VALLAREX.Windows.Common.ResourceManager.LoadBitmap(type, PACKAGE_NAME + "MyHomePage.bmp", p)),

					new SIOKeyDescriptor(999, 0, false, false, false,  -99, "","", true, 5, null, ToolsBarItemStyle.Separator),
					new SIOKeyDescriptor(999, 0, false, false, false,  -99, "","", true, 12, null, ToolsBarItemStyle.Separator),
					new SIOKeyDescriptor(999, 0, false, false, false,  -99, "","", true, 17, null, ToolsBarItemStyle.Separator),
					new SIOKeyDescriptor(999, 0, false, false, false,  -99, "","", funzionalita, 23, null, ToolsBarItemStyle.Separator),

					new SIOKeyDescriptor(999, 0, false, false, false,  -99, "","", funzionalita, 29, null, ToolsBarItemStyle.Separator),
					new SIOKeyDescriptor(999, 0, false, false, false,  -99, "","", funzionalita, 33, null, ToolsBarItemStyle.Separator)
				};			
		}

		/// <summary>
		/// Matches on the win code and all three modifier flags, and all four must be equal, so
		/// Shift+key does not fall back to the plain key's entry. For example, 296 with Shift
		/// returns the "S+F7" entry, while 296 without Shift returns "Note applicativo".
		/// </summary>
		public static SIOKeyDescriptor FindKeyDescriptor (int pWinCode, bool pReqShift, bool pReqControl, Boolean pReqAlt)
		{
			for (int idx = 0; idx < SIOToolbar.Length; idx++)
			{
				if 	(SIOToolbar[idx]._winCode 	  	   == pWinCode && 
					 SIOToolbar[idx]._reqShift 		   == pReqShift && 
					 SIOToolbar[idx]._reqControl   	   == pReqControl &&
					 SIOToolbar[idx]._reqAlt	  	   == pReqAlt)
				{
					return SIOToolbar[idx];
				}
			}
			// Null means no entry exists for that exact combination; callers must check for it.
			return null;
		}

		/// <summary>
		/// Linear scan on _toolbarIndex. The first equal entry wins, so when values are duplicated,
		/// later entries are unreachable through this method.
		/// </summary>
		public static SIOKeyDescriptor FindKeyDescriptor (int pToolbarIndex)
		{
			for (int idx = 0; idx < SIOToolbar.Length; idx++)
			{
				if 	(SIOToolbar[idx]._toolbarIndex == pToolbarIndex)
				{
					return SIOToolbar[idx];
				}
			}
			return null;
		}

		/// <summary>
		/// Same scan on _sioIndex, returning the first equal entry or null.
		/// </summary>
		public static SIOKeyDescriptor FindKeyDescriptor (int pSIOIndex, bool pFirst)
		{
			for (int idx = 0; idx < SIOToolbar.Length; idx++)
			{
				if 	(SIOToolbar[idx]._sioIndex == pSIOIndex)
				{
					return SIOToolbar[idx];
				}
			}
			return null;
		}

		/// <summary>
		/// Uses the same four-field match as the first FindKeyDescriptor, so the replacement's key
		/// and modifiers select the slot it overwrites, and only the first matching slot changes.
		/// When nothing matches, it returns false and does not add the descriptor. A null argument
		/// throws NullReferenceException on the first field read.
		/// </summary>
		public static bool UpdateKeyDescriptor (SIOKeyDescriptor pKeyDescriptor)
		{
			for (int idx = 0; idx < SIOToolbar.Length; idx++)
			{
				if 	(SIOToolbar[idx]._winCode 	  	   == pKeyDescriptor._winCode && 
					SIOToolbar[idx]._reqShift 		   == pKeyDescriptor._reqShift && 
					SIOToolbar[idx]._reqControl   	   == pKeyDescriptor._reqControl &&
					SIOToolbar[idx]._reqAlt	  	   == pKeyDescriptor._reqAlt)
				{
					// Replacing the slot does not touch _funz04. Updating win code 304 with no
					// modifiers changes what the Find methods return, but not what GetFunzFree04
					// returns.
					SIOToolbar[idx] = pKeyDescriptor;
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// The cases are listed out of order: 5 gives '&gt;' and 6 gives '&lt;'. Any value outside
		/// 0 to 6, such as 7 or -1, gives a space rather than an error.
		/// </summary>
		public static char GetSIOKeyActionCode(int pSIOActionCode)
		{
			switch	(pSIOActionCode)
			{
				case 0 :
					return 'N';
				case 1 :
					return 'S';
				case 2 :
					return 'C';
				case 3 :
					return '+';
				case 4 :
					return '-';
				case 6 :
					return '<';
				case 5 :
					return '>';
				default :
					return ' ';
			}
		}

		/// <summary>
		/// Returns the descriptor built in the static constructor, whose meta key is "F10" or "F11"
		/// depending on the framework parameter.
		/// </summary>
		public static SIOKeyDescriptor GetFunzFree04()
		{
			return _funz04;
		}
	}
}
