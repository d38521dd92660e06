/*
 * Builds the array of key descriptors for a help toolbar in one of four layouts, chosen by the
 * BarchelpType given to the constructor. The constructor runs exactly one Define method. That
 * method sizes _barcHelpToolbar, then advances a running counter through the buttons, so each
 * TB_BUTTON_* field receives its slot in the array and each slot receives a descriptor with its
 * key, tooltip and bitmap. The layouts share most buttons but differ in which ones appear, so the
 * same button can sit in different slots. FindKeyDescriptor and Length read the array afterwards
 * and depend on a Define method having filled it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using VALLAREX.Windows.Common;

namespace VALLAREX.SIO.Client.Input
{
	#region SIOBarcHelpToolbar
	/// <summary>
	/// Summary description for SIOBarcHelpToolbar.
	/// </summary>
	public class SIOBarcHelpToolbar : ISIOToolbar
	{
		#region Public enum
		/// <summary>
		/// Descrive le diverse tipologie di barchelp toolbar
		/// </summary>
		public enum BarchelpType 
		{
			/// <summary>
			/// Fix selects DefineFixToolbar: 18 buttons, including Vai, Scheda and Filtro but not
			/// Tabella.
			/// </summary>
			Fix = 0,
			/// <summary>
			/// Scroll selects DefineScrollToolbar: 17 buttons without Vai or Tabella, and its five
			/// function buttons are bound to F1 through F5 and carry visible labels.
			/// </summary>
			Scroll = 1,
			/// <summary>
			/// Card selects DefineCardToolbar: 17 buttons with Vai and Tabella but without Scheda
			/// or Filtro.
			/// </summary>
			Card = 2,
			/// <summary>
			/// CardScroll selects DefineCardScrollToolbar: 16 buttons, with Tabella but without
			/// Vai, Scheda or Filtro.
			/// </summary>
			CardScroll = 3,
			// nomi usati dai render di help (002)
			helpFix = Fix, cardPanel = Card,
			/// <summary>
			/// Each alias has the same numeric value as its target, so the two cannot be told apart
			/// at runtime. Passing BARCHELPTREEMOD (3) reaches the same constructor branch as
			/// CardScroll, and ToString on such a value may return either name.
			/// </summary>
			BARCHELPMOD = Scroll, BARCHELPTREEMOD = CardScroll
		}
		#endregion

		#region Protected constant
		/// <summary>
		/// Slot count of the Fix layout. It must equal the 18 descriptors DefineFixToolbar creates:
		/// an extra entry would overflow the array, and a missing one would leave a null slot. The
		/// same value is also passed as Salva's sixth argument in all four layouts.
		/// </summary>
		protected const int BARCHELP_FIX_KEYLIST_NUM	= 18;
		/// <summary>
		/// Slot count shared by the Scroll and Card layouts, each of which creates exactly 17
		/// descriptors; CardScroll uses a literal 16 instead.
		/// </summary>
		protected const int BARCHELP_SCROLL_KEYLIST_NUM = 17;
		#endregion
		#region Protected field
		/// <summary>
		/// Array size set by the last Define method that ran; after construction it equals Length.
		/// </summary>
		protected int _barcHelpKeylistNum;
		#endregion
		#region Public field
		/// <summary>
		/// Stays null until a Define method runs. A BarchelpType outside the four members leaves it
		/// null, and then Length and FindKeyDescriptor throw NullReferenceException.
		/// </summary>
		public SIOKeyDescriptor[] _barcHelpToolbar = null;
		/// <summary>
		/// Each TB_BUTTON_* field holds its button's array slot in the current layout, taken from
		/// the running counter. Slots move between layouts: Ordina is slot 9 in Fix but slot 8 in
		/// Scroll. Index the array through these fields, not through literal numbers. A field that
		/// the chosen layout never assigns keeps the int default 0, which is the Apri slot.
		/// </summary>
		public int	TB_BUTTON_APRI;
		public int	TB_BUTTON_SALVA;
		public int	TB_BUTTON_OPZIONI;
		public int	TB_BUTTON_SELEZIONA;
		public int	TB_BUTTON_DESELEZIONA;
		public int	TB_BUTTON_LISTA_CHK;
		public int	TB_BUTTON_LISTA_ALL;
		public int	TB_BUTTON_PROSEGUI;
		/// <summary>
		/// Assigned only by the Fix and Card layouts; in Scroll and CardScroll it stays 0 and so
		/// points at Apri.
		/// </summary>
		public int	TB_BUTTON_VAI;
		public int	TB_BUTTON_ORDINA;
		public int	TB_BUTTON_EXCEL;
		/// <summary>
		/// Assigned only by the Fix and Scroll layouts; elsewhere it stays 0.
		/// </summary>
		public int	TB_BUTTON_SCHEDA;
		/// <summary>
		/// Assigned only by the Card and CardScroll layouts; in Fix and Scroll it stays 0 and so
		/// points at Apri.
		/// </summary>
		public int	TB_BUTTON_TABELLA;
		/// <summary>
		/// Assigned only by the Fix and Scroll layouts, like Scheda.
		/// </summary>
		public int	TB_BUTTON_FILTRO;
		/// <summary>
		/// All four layouts fill the five function-key fields. Every layout binds them to Keys.F7
		/// through F11 except Scroll, which binds them to F1 through F5.
		/// </summary>
		public int	TB_BUTTON_F7;
		public int	TB_BUTTON_F8;
		public int	TB_BUTTON_F9;
		public int	TB_BUTTON_F10;
		public int	TB_BUTTON_F11;
		#endregion
		#region Proteced field per tool tip
		/// <summary>
		/// Each tooltip string is read when its descriptor is built in the constructor. Assigning a
		/// new string to one of these fields afterwards leaves existing descriptors unchanged,
		/// because they already hold the earlier string reference.
		/// </summary>
		protected string TB_BUTTON_APRI_TOOLTIP			= "Apri";
		protected string TB_BUTTON_SALVA_TOOLTIP		= "Salva";
		protected string TB_BUTTON_OPZIONI_TOOLTIP		= "Opzioni selezione";
		protected string TB_BUTTON_SELEZIONA_TOOLTIP	= "Seleziona tutti";
		protected string TB_BUTTON_DESELEZIONA_TOOLTIP	= "Deseleziona tutti";
		protected string TB_BUTTON_LISTA_CHK_TOOLTIP	= "Visualizza esclusivamente le voci selezionate";
		protected string TB_BUTTON_LISTA_ALL_TOOLTIP	= "Visualizza tutte le voci";
		protected string TB_BUTTON_PROSEGUI_TOOLTIP		= "Conferma segnature e prosegui";
		protected string TB_BUTTON_ORDINA_TOOLTIP		= "Help con ordinamento";
		protected string TB_BUTTON_EXCEL_TOOLTIP		= "Esporta il contenuto della lista in un foglio Excel";
		protected string TB_BUTTON_SCHEDA_TOOLTIP		= "Visualizza le informazioni dell'help sotto forma di scheda";
		protected string TB_BUTTON_TABELLA_TOOLTIP		= "Visualizza le informazioni dell'help sotto forma di tabella";
		protected string TB_BUTTON_FILTRO_TOOLTIP		= "Consente di filtrare la visualizzazione delle informazioni";
		protected string TB_BUTTON_VAI_TOOLTIP			= "Vai a ...";
		/// <summary>
		/// These five tooltips stay "F7" to "F11" in every layout, even in Scroll, where the same
		/// buttons answer to F1 through F5 and show the labels "F1" to "F5".
		/// </summary>
		protected string TB_BUTTON_F7_TOOLTIP			= "F7";
		protected string TB_BUTTON_F8_TOOLTIP			= "F8";
		protected string TB_BUTTON_F9_TOOLTIP			= "F9";		
		protected string TB_BUTTON_F10_TOOLTIP			= "F10";		
		protected string TB_BUTTON_F11_TOOLTIP			= "F11";
		#endregion

		#region Constructor
		/// <summary>
		/// Constructor di SIOBarcHelpToolbar
		/// </summary>
		public SIOBarcHelpToolbar(BarchelpType pBarchelpType)
		{
			// definisce il vettore della toolbar help a barre
			// fissarda scheda singola			
			if ( pBarchelpType == BarchelpType.Scroll )
			{
				// The four tests form a plain if/else chain, so exactly one Define method runs per
				// instance. A value outside the four members, such as (BarchelpType)7, matches no
				// branch and builds nothing.
				DefineScrollToolbar();
			}
			else
				// help a barre fissa			
				if ( pBarchelpType == BarchelpType.Fix )
			{
				// Reached for Fix and for its alias helpFix.
				DefineFixToolbar();
			}
			else
				// help a scheda singola
				if ( pBarchelpType == BarchelpType.Card )
			{
				// Reached for Card and for its alias cardPanel.
				DefineCardToolbar();
			}
			else
				// help a scheda singola scrollabile			
				if ( pBarchelpType == BarchelpType.CardScroll )
			{
				// Reached for CardScroll and for its alias BARCHELPTREEMOD.
				DefineCardScrollToolbar();
			}
		}
		#endregion

		#region DefineFixToolbar
		/// <summary>
		/// Definisce tutti i descrittori e la toolbar di barcHelp fisso
		/// </summary>
		protected void DefineFixToolbar()
		{
			// The count must be set before allocation, because the array size on the allocation
			// line is read from this field.
			_barcHelpKeylistNum = BARCHELP_FIX_KEYLIST_NUM;

			// nome della directory delle immagini nel manifest			
			string imagePath = "VALLAREX.SIO.Client.Input.Images.";			
			// GetType returns the runtime type, so a subclass passes its own type to
			// ResourceManager.LoadBitmap. The resource name is imagePath plus the file name, for
			// example "VALLAREX.SIO.Client.Input.Images.BhTlbApri.bmp".
			Type type = this.GetType();

			// Creates 18 null slots. Every slot must be filled below, because FindKeyDescriptor
			// reads a member of each element.
			_barcHelpToolbar = new SIOKeyDescriptor[_barcHelpKeylistNum];	

			// Fill the SIOKeydescriptor for Toolbar Button Apri
			int tb_item = 0;
			// The post-increment gives Apri slot 0 and leaves tb_item at 1. So the tenth
			// descriptor argument is always the slot plus one: Apri gets slot 0 and value 1, and
			// F11 gets slot 17 and value 18.
			TB_BUTTON_APRI = tb_item++;		
			// int.Parse on the literal simply yields 9900. The key argument is a Keys value cast
			// to int, so Enter becomes 13.
			_barcHelpToolbar[TB_BUTTON_APRI] = new SIOKeyDescriptor(int.Parse("9900"),
				(int) Keys.Enter,
				false,
				false,
				false,
				2,
				"",
				TB_BUTTON_APRI_TOOLTIP,
				true,
				tb_item,
				ResourceManager.LoadBitmap(type, imagePath + "BhTlbApri.bmp", new Point( 0, 0)));
		
			TB_BUTTON_SALVA = tb_item++;		
			// Salva is bound to Escape (27) and passes BARCHELP_FIX_KEYLIST_NUM, 18, as its sixth
			// argument. It passes this same 18 in every layout, whatever that layout's own slot
			// count is.
			_barcHelpToolbar[TB_BUTTON_SALVA] = new SIOKeyDescriptor(int.Parse("9901"),
				(int) Keys.Escape,
				false,
				false,
				false,
				BARCHELP_FIX_KEYLIST_NUM,
				"",
				TB_BUTTON_SALVA_TOOLTIP,
				true,
				tb_item,
				ResourceManager.LoadBitmap(type, imagePath + "Save.bmp", new Point( 0, 0)));
		
			TB_BUTTON_OPZIONI = tb_item++;
			// Opzioni is the only descriptor in this layout with the third flag set. It shares
			// Keys.F4 with Prosegui, which is built further down with that flag cleared.
			_barcHelpToolbar[TB_BUTTON_OPZIONI] = new SIOKeyDescriptor(int.Parse("9903"),
				(int) Keys.F4,
				true,
				false,
				false,
				19,
				"",
				TB_BUTTON_OPZIONI_TOOLTIP,
				true,
				tb_item,
				ResourceManager.LoadBitmap(type, imagePath + "BhTlbOpzioni.bmp", new Point( 0, 0)));
		
			TB_BUTTON_SELEZIONA = tb_item++;
			// Seleziona binds Keys.F3 in this layout; in Scroll, F3 is also taken by the F9
			// function button.
			_barcHelpToolbar[TB_BUTTON_SELEZIONA] = new SIOKeyDescriptor(int.Parse("9906"),
				(int) Keys.F3,
				false,
				false,
				false,
				13,
				"",
				TB_BUTTON_SELEZIONA_TOOLTIP,
				true,
				tb_item,
				ResourceManager.LoadBitmap(type, imagePath + "BhTlbSeleziona.bmp", new Point( 0, 0)));
		
			TB_BUTTON_DESELEZIONA = tb_item++;
			// Deseleziona binds Keys.F9, the same key as the F9 function button near the end of
			// this layout.
			_barcHelpToolbar[TB_BUTTON_DESELEZIONA] = new SIOKeyDescriptor(int.Parse("9908"),
				(int) Keys.F9,
				false,
				false,
				false,
				26,
				"",
				TB_BUTTON_DESELEZIONA_TOOLTIP,
				true,
				tb_item,
				ResourceManager.LoadBitmap(type, imagePath + "BhTlbDeseleziona.bmp", new Point( 0, 0)));
		
			TB_BUTTON_LISTA_CHK = tb_item++;	// acende a destra, listando solo le voci selezionate
			// Lista selezionate is bound to Keys.PrintScreen and passes 29 as its sixth argument.
			_barcHelpToolbar[TB_BUTTON_LISTA_CHK] = new SIOKeyDescriptor(int.Parse("9909"),
				(int) Keys.PrintScreen,
				false,
				false,
				false,
				29,
				"",
				TB_BUTTON_LISTA_CHK_TOOLTIP,
				true,
				tb_item,
				ResourceManager.LoadBitmap(type, imagePath + "BhTlbListaChk.bmp", new Point( 0, 0)));
			
			TB_BUTTON_LISTA_ALL = tb_item++;		// acende a sinistra, listando tutte le voci
			// From this button on, several buttons pass -1 where the others pass a Keys value:
			// Lista tutte, Vai, Ordina, Excel, Scheda and Filtro. Each of them passes 22 as its
			// sixth argument.
			_barcHelpToolbar[TB_BUTTON_LISTA_ALL] = new SIOKeyDescriptor(int.Parse("9910"),
				-1,
				false,
				false,
				false,
				22,
				"",
				TB_BUTTON_LISTA_ALL_TOOLTIP,
				true,
				tb_item,
				ResourceManager.LoadBitmap(type, imagePath + "BhTlbListaAll.bmp", new Point( 0, 0)));
			
			TB_BUTTON_PROSEGUI = tb_item++;
			// Prosegui reuses Keys.F4, already bound by Opzioni, but with the third flag cleared;
			// it passes 21 as its sixth argument.
			_barcHelpToolbar[TB_BUTTON_PROSEGUI] = new SIOKeyDescriptor(int.Parse("9911"),
				(int) Keys.F4,
				false,
				false,
				false,
				21,
				"",
				TB_BUTTON_PROSEGUI_TOOLTIP,
				true,
				tb_item,
				ResourceManager.LoadBitmap(type, imagePath + "BhTlbProsegui.bmp", new Point( 0, 0)));

			TB_BUTTON_VAI = tb_item++;
			// Vai's id 9916 comes before Ordina's 9915, so ids do not follow slot order;
			// FindKeyDescriptor searches by _toolbarIndex, not by id.
			_barcHelpToolbar[TB_BUTTON_VAI] = new SIOKeyDescriptor(int.Parse("9916"),
				-1,
				false,
				false,
				false,
				22,
				"",
				TB_BUTTON_VAI_TOOLTIP,
				true,
				tb_item,
				ResourceManager.LoadBitmap(type, imagePath + "BhTlbVai.bmp", new Point( 0, 0)));
		
			TB_BUTTON_ORDINA = tb_item++;
			_barcHelpToolbar[TB_BUTTON_ORDINA] = new SIOKeyDescriptor(int.Parse("9915"),
				-1,
				false,
				false,
				false,
				22,
				"",
				TB_BUTTON_ORDINA_TOOLTIP,
				true,
				tb_item,
				ResourceManager.LoadBitmap(type, imagePath + "BhTlbOrdina.bmp", new Point( 0, 0)));
			
			TB_BUTTON_EXCEL = tb_item++;
			_barcHelpToolbar[TB_BUTTON_EXCEL] = new SIOKeyDescriptor(int.Parse("9926"),
				-1,
				false,
				false,
				false,
				22,
				"",
				TB_BUTTON_EXCEL_TOOLTIP,
				true,
				tb_item,
				ResourceManager.LoadBitmap(type, imagePath + "Excel.bmp", new Point( 0, 0)));
		
			TB_BUTTON_SCHEDA = tb_item++;		
			_barcHelpToolbar[TB_BUTTON_SCHEDA] = new SIOKeyDescriptor(int.Parse("9927"),
				-1,
				false,
				false,
				false,
				22,
				"",
				TB_BUTTON_SCHEDA_TOOLTIP,
				true,
				tb_item,
				ResourceManager.LoadBitmap(type, imagePath + "Contact.bmp", new Point( 0, 0)));
		
			TB_BUTTON_FILTRO = tb_item++;
			_barcHelpToolbar[TB_BUTTON_FILTRO] = new SIOKeyDescriptor(int.Parse("9950"),
				-1,
				false,
				false,
				false,
				22,
				"",
				TB_BUTTON_FILTRO_TOOLTIP,
				true,
				tb_item,
				ResourceManager.LoadBitmap(type, imagePath + "BhTlbFunnel.bmp", new Point( 0, 0)));

			// In the function buttons, int.Parse("0301") drops the leading zero and yields 301.
			// All five load the same bitmap with Point(10, 0), while every other button passes
			// Point(0, 0).
			TB_BUTTON_F7 = tb_item++;
			_barcHelpToolbar[TB_BUTTON_F7] = new SIOKeyDescriptor(int.Parse("0301"),
				(int) Keys.F7,
				false,
				false,
				false,
				32,
				"",
				TB_BUTTON_F7_TOOLTIP,
				true,
				tb_item,
				ResourceManager.LoadBitmap(type, imagePath + "BhTlbFunz01_2.bmp", new Point( 10, 0)));

			TB_BUTTON_F8 = tb_item++;
			_barcHelpToolbar[TB_BUTTON_F8] = new SIOKeyDescriptor(int.Parse("0302"),
				(int) Keys.F8,
				false,
				false,
				false,
				33,
				"",
				TB_BUTTON_F8_TOOLTIP,
				true,
				tb_item,
				ResourceManager.LoadBitmap(type, imagePath + "BhTlbFunz01_2.bmp", new Point( 10, 0)));

			TB_BUTTON_F9 = tb_item++;
			_barcHelpToolbar[TB_BUTTON_F9] = new SIOKeyDescriptor(int.Parse("0303"),
				(int) Keys.F9,
				false,
				false,
				false,
				34,
				"",
				TB_BUTTON_F9_TOOLTIP,
				true,
				tb_item,
				ResourceManager.LoadBitmap(type, imagePath + "BhTlbFunz01_2.bmp", new Point( 10, 0)));

			TB_BUTTON_F10 = tb_item++;
			_barcHelpToolbar[TB_BUTTON_F10] = new SIOKeyDescriptor(int.Parse("0304"),
				(int) Keys.F10,
				false,
				false,
				false,
				35,
				"",
				TB_BUTTON_F10_TOOLTIP,
				true,
				tb_item,
				ResourceManager.LoadBitmap(type, imagePath + "BhTlbFunz01_2.bmp", new Point( 10, 0)));

			TB_BUTTON_F11 = tb_item++;
			// F11 fills slot 17, the last of the 18, so this layout ends with no null slots.
			_barcHelpToolbar[TB_BUTTON_F11] = new SIOKeyDescriptor(int.Parse("0305"),
				(int) Keys.F11,
				false,
				false,
				false,
				23,
				"",
				TB_BUTTON_F11_TOOLTIP,
				true,
				tb_item,
				ResourceManager.LoadBitmap(type, imagePath + "BhTlbFunz01_2.bmp", new Point( 10, 0)));
		}
		#endregion

		#region DefineScrollToolbar
		/// <summary>
		/// Definisce tutti i descrittori e la toolbar di barcHelp scrollabili
		/// </summary>
		protected void DefineScrollToolbar()
		{
			// In this layout the image prefix and type are set before the count. The order does
			// not matter, because the array is allocated only after the count is set.
			string imagePath = "VALLAREX.SIO.Client.Input.Images.";			
			Type type = this.GetType();
			
			// 17 slots, because neither Vai nor Tabella is created in this layout.
			_barcHelpKeylistNum = BARCHELP_SCROLL_KEYLIST_NUM;
			_barcHelpToolbar = new SIOKeyDescriptor[_barcHelpKeylistNum];

			int tb_item = 0;
			// Same running-counter scheme. Slots 0 to 7 match the Fix layout, but with no Vai
			// every later button moves one slot earlier: Ordina 8, Excel 9, Scheda 10, Filtro 11,
			// function buttons 12 to 16.
			TB_BUTTON_APRI = tb_item++;		
			_barcHelpToolbar[TB_BUTTON_APRI] = new SIOKeyDescriptor(int.Parse("9900"),
				(int) Keys.Enter,
				false,
				false,
				false,
				2,
				"",
				TB_BUTTON_APRI_TOOLTIP,
				true,
				tb_item,
				ResourceManager.LoadBitmap(type, imagePath + "BhTlbApri.bmp", new Point( 0, 0)));
		
			TB_BUTTON_SALVA = tb_item++;		
			// Salva still passes 18 here, although this array holds only 17 slots.
			_barcHelpToolbar[TB_BUTTON_SALVA] = new SIOKeyDescriptor(int.Parse("9901"),
				(int) Keys.Escape,
				false,
				false,
				false,
				BARCHELP_FIX_KEYLIST_NUM,
				"",
				TB_BUTTON_SALVA_TOOLTIP,
				true,
				tb_item,
				ResourceManager.LoadBitmap(type, imagePath + "Save.bmp", new Point( 0, 0)));
		
			TB_BUTTON_OPZIONI = tb_item++;
			_barcHelpToolbar[TB_BUTTON_OPZIONI] = new SIOKeyDescriptor(int.Parse("9903"),
				(int) Keys.F4,
				true,
				false,
				false,
				19,
				"",
				TB_BUTTON_OPZIONI_TOOLTIP,
				true,
				tb_item,
				ResourceManager.LoadBitmap(type, imagePath + "BhTlbOpzioni.bmp", new Point( 0, 0)));
		
			TB_BUTTON_SELEZIONA = tb_item++;
			_barcHelpToolbar[TB_BUTTON_SELEZIONA] = new SIOKeyDescriptor(int.Parse("9906"),
				(int) Keys.F3,
				false,
				false,
				false,
				13,
				"",
				TB_BUTTON_SELEZIONA_TOOLTIP,
				true,
				tb_item,
				ResourceManager.LoadBitmap(type, imagePath + "BhTlbSeleziona.bmp", new Point( 0, 0)));
		
			TB_BUTTON_DESELEZIONA = tb_item++;
			// Only in this layout does Deseleziona have the third flag set, which makes it the
			// second such button after Opzioni.
			_barcHelpToolbar[TB_BUTTON_DESELEZIONA] = new SIOKeyDescriptor(int.Parse("9908"),
				(int) Keys.F9,
				true,
				false,
				false,
				26,
				"",
				TB_BUTTON_DESELEZIONA_TOOLTIP,
				true,
				tb_item,
				ResourceManager.LoadBitmap(type, imagePath + "BhTlbDeseleziona.bmp", new Point( 0, 0)));
		
			TB_BUTTON_LISTA_CHK = tb_item++;	// acende a destra, listando solo le voci selezionate
			_barcHelpToolbar[TB_BUTTON_LISTA_CHK] = new SIOKeyDescriptor(int.Parse("9909"),
				(int) Keys.PrintScreen,
				false,
				false,
				false,
				29,
				"",
				TB_BUTTON_LISTA_CHK_TOOLTIP,
				true,
				tb_item,
				ResourceManager.LoadBitmap(type, imagePath + "BhTlbListaChk.bmp", new Point( 0, 0)));
		
			TB_BUTTON_LISTA_ALL = tb_item++;		// acende a sinistra, listando tutte le voci
			_barcHelpToolbar[TB_BUTTON_LISTA_ALL] = new SIOKeyDescriptor(int.Parse("9910"),
				-1,
				false,
				false,
				false,
				22,
				"",
				TB_BUTTON_LISTA_ALL_TOOLTIP,
				true,
				tb_item,
				ResourceManager.LoadBitmap(type, imagePath + "BhTlbListaAll.bmp", new Point( 0, 0)));
		
			TB_BUTTON_PROSEGUI = tb_item++;
			_barcHelpToolbar[TB_BUTTON_PROSEGUI] = new SIOKeyDescriptor(int.Parse("9911"),
				(int) Keys.F4,
				false,
				false,
				false,
				21,
				"",
				TB_BUTTON_PROSEGUI_TOOLTIP,
				true,
				tb_item,
				ResourceManager.LoadBitmap(type, imagePath + "BhTlbProsegui.bmp", new Point( 0, 0)));
		
			// Ordina takes slot 8, directly after Prosegui, because this layout has no Vai button.
			TB_BUTTON_ORDINA = tb_item++;
			_barcHelpToolbar[TB_BUTTON_ORDINA] = new SIOKeyDescriptor(int.Parse("9915"),
				-1,
				false,
				false,
				false,
				22,
				"",
				TB_BUTTON_ORDINA_TOOLTIP,
				true,
				tb_item,
				ResourceManager.LoadBitmap(type, imagePath + "BhTlbOrdina.bmp", new Point( 0, 0)));
			
			TB_BUTTON_EXCEL = tb_item++;
			_barcHelpToolbar[TB_BUTTON_EXCEL] = new SIOKeyDescriptor(int.Parse("9926"),
				-1,
				false,
				false,
				false,
				22,
				"",
				TB_BUTTON_EXCEL_TOOLTIP,
				true,
				tb_item,
				ResourceManager.LoadBitmap(type, imagePath + "Excel.bmp", new Point( 0, 0)));
		
			TB_BUTTON_SCHEDA = tb_item++;		
			_barcHelpToolbar[TB_BUTTON_SCHEDA] = new SIOKeyDescriptor(int.Parse("9927"),
				-1,
				false,
				false,
				false,
				22,
				"",
				TB_BUTTON_SCHEDA_TOOLTIP,
				true,
				tb_item,
				ResourceManager.LoadBitmap(type, imagePath + "Contact.bmp", new Point( 0, 0)));
		
			TB_BUTTON_FILTRO = tb_item++;
			_barcHelpToolbar[TB_BUTTON_FILTRO] = new SIOKeyDescriptor(int.Parse("9950"),
				-1,
				false,
				false,
				false,
				22,
				"",
				TB_BUTTON_FILTRO_TOOLTIP,
				true,
				tb_item,
				ResourceManager.LoadBitmap(type, imagePath + "BhTlbFunnel.bmp", new Point( 0, 0)));

			TB_BUTTON_F7 = tb_item++;
			// The F7 button is bound to Keys.F1 and gets the text "F1" as its seventh argument,
			// where every other descriptor passes an empty string. Its id 301 and its tooltip are
			// the same as in the other layouts.
			_barcHelpToolbar[TB_BUTTON_F7] = new SIOKeyDescriptor(int.Parse("0301"),
				(int) Keys.F1,
				false,
				false,
				false,
				32,
				"F1",
				TB_BUTTON_F7_TOOLTIP,
				true,
				tb_item,
				ResourceManager.LoadBitmap(type, imagePath + "BhTlbFunz01_2.bmp", new Point( 10, 0)));

			TB_BUTTON_F8 = tb_item++;
			_barcHelpToolbar[TB_BUTTON_F8] = new SIOKeyDescriptor(int.Parse("0302"),
				(int) Keys.F2,
				false,
				false,
				false,
				33,
				"F2",
				TB_BUTTON_F8_TOOLTIP,
				true,
				tb_item,
				ResourceManager.LoadBitmap(type, imagePath + "BhTlbFunz01_2.bmp", new Point( 10, 0)));

			TB_BUTTON_F9 = tb_item++;
			// The F9 button binds Keys.F3, the key Seleziona also uses here. Likewise the F10
			// button, on F4, shares its key with Opzioni and Prosegui.
			_barcHelpToolbar[TB_BUTTON_F9] = new SIOKeyDescriptor(int.Parse("0303"),
				(int) Keys.F3,
				false,
				false,
				false,
				34,
				"F3",
				TB_BUTTON_F9_TOOLTIP,
				true,
				tb_item,
				ResourceManager.LoadBitmap(type, imagePath + "BhTlbFunz01_2.bmp", new Point( 10, 0)));

			TB_BUTTON_F10 = tb_item++;
			_barcHelpToolbar[TB_BUTTON_F10] = new SIOKeyDescriptor(int.Parse("0304"),
				(int) Keys.F4,
				false,
				false,
				false,
				35,
				"F4",
				TB_BUTTON_F10_TOOLTIP,
				true,
				tb_item,
				ResourceManager.LoadBitmap(type, imagePath + "BhTlbFunz01_2.bmp", new Point( 10, 0)));

			TB_BUTTON_F11 = tb_item++;
			// The F11 button is bound to Keys.F5 and fills slot 16, the last of the 17.
			_barcHelpToolbar[TB_BUTTON_F11] = new SIOKeyDescriptor(int.Parse("0305"),
				(int) Keys.F5,
				false,
				false,
				false,
				23,
				"F5",
				TB_BUTTON_F11_TOOLTIP,
				true,
				tb_item,
				ResourceManager.LoadBitmap(type, imagePath + "BhTlbFunz01_2.bmp", new Point( 10, 0)));
		}
		#endregion

		#region DefineCardToolbar
		/// <summary>
		/// Definisce tutti i descrittori e la toolbar di barcHelp a scheda singola
		/// </summary>
		protected void DefineCardToolbar()
		{
			// Reuses the Scroll count, 17, which matches the 17 descriptors created below.
			_barcHelpKeylistNum = BARCHELP_SCROLL_KEYLIST_NUM;

			// nome della directory delle immagini nel manifest			
			string imagePath = "VALLAREX.SIO.Client.Input.Images.";			
			Type type = this.GetType();

			// Creates 17 null slots, each filled below in counter order.
			_barcHelpToolbar = new SIOKeyDescriptor[_barcHelpKeylistNum];	

			// Fill the SIOKeydescriptor for Toolbar Button Apri
			int tb_item = 0;
			// Slots 0 to 8 match the Fix layout, with Vai at 8. Tabella then takes slot 11 in
			// place of Scheda and Filtro, so the function buttons occupy slots 12 to 16.
			TB_BUTTON_APRI = tb_item++;		
			_barcHelpToolbar[TB_BUTTON_APRI] = new SIOKeyDescriptor(int.Parse("9900"),
				(int) Keys.Enter,
				false,
				false,
				false,
				2,
				"",
				TB_BUTTON_APRI_TOOLTIP,
				true,
				tb_item,
				ResourceManager.LoadBitmap(type, imagePath + "BhTlbApri.bmp", new Point( 0, 0)));
		
			TB_BUTTON_SALVA = tb_item++;		
			_barcHelpToolbar[TB_BUTTON_SALVA] = new SIOKeyDescriptor(int.Parse("9901"),
				(int) Keys.Escape,
				false,
				false,
				false,
				BARCHELP_FIX_KEYLIST_NUM,
				"",
				TB_BUTTON_SALVA_TOOLTIP,
				true,
				tb_item,
				ResourceManager.LoadBitmap(type, imagePath + "Save.bmp", new Point( 0, 0)));
		
			TB_BUTTON_OPZIONI = tb_item++;
			_barcHelpToolbar[TB_BUTTON_OPZIONI] = new SIOKeyDescriptor(int.Parse("9903"),
				(int) Keys.F4,
				true,
				false,
				false,
				19,
				"",
				TB_BUTTON_OPZIONI_TOOLTIP,
				true,
				tb_item,
				ResourceManager.LoadBitmap(type, imagePath + "BhTlbOpzioni.bmp", new Point( 0, 0)));
		
			TB_BUTTON_SELEZIONA = tb_item++;
			_barcHelpToolbar[TB_BUTTON_SELEZIONA] = new SIOKeyDescriptor(int.Parse("9906"),
				(int) Keys.F3,
				false,
				false,
				false,
				13,
				"",
				TB_BUTTON_SELEZIONA_TOOLTIP,
				true,
				tb_item,
				ResourceManager.LoadBitmap(type, imagePath + "BhTlbSeleziona.bmp", new Point( 0, 0)));
		
			TB_BUTTON_DESELEZIONA = tb_item++;
			_barcHelpToolbar[TB_BUTTON_DESELEZIONA] = new SIOKeyDescriptor(int.Parse("9908"),
				(int) Keys.F9,
				false,
				false,
				false,
				26,
				"",
				TB_BUTTON_DESELEZIONA_TOOLTIP,
				true,
				tb_item,
				ResourceManager.LoadBitmap(type, imagePath + "BhTlbDeseleziona.bmp", new Point( 0, 0)));
		
			TB_BUTTON_LISTA_CHK = tb_item++;	// acende a destra, listando solo le voci selezionate
			_barcHelpToolbar[TB_BUTTON_LISTA_CHK] = new SIOKeyDescriptor(int.Parse("9909"),
				(int) Keys.PrintScreen,
				false,
				false,
				false,
				29,
				"",
				TB_BUTTON_LISTA_CHK_TOOLTIP,
				true,
				tb_item,
				ResourceManager.LoadBitmap(type, imagePath + "BhTlbListaChk.bmp", new Point( 0, 0)));
			
			TB_BUTTON_LISTA_ALL = tb_item++;		// acende a sinistra, listando tutte le voci
			_barcHelpToolbar[TB_BUTTON_LISTA_ALL] = new SIOKeyDescriptor(int.Parse("9910"),
				-1,
				false,
				false,
				false,
				22,
				"",
				TB_BUTTON_LISTA_ALL_TOOLTIP,
				true,
				tb_item,
				ResourceManager.LoadBitmap(type, imagePath + "BhTlbListaAll.bmp", new Point( 0, 0)));
			
			TB_BUTTON_PROSEGUI = tb_item++;
			_barcHelpToolbar[TB_BUTTON_PROSEGUI] = new SIOKeyDescriptor(int.Parse("9911"),
				(int) Keys.F4,
				false,
				false,
				false,
				21,
				"",
				TB_BUTTON_PROSEGUI_TOOLTIP,
				true,
				tb_item,
				ResourceManager.LoadBitmap(type, imagePath + "BhTlbProsegui.bmp", new Point( 0, 0)));

			// Vai keeps slot 8 here, as in the Fix layout; only Fix and Card create this button.
			TB_BUTTON_VAI = tb_item++;
			_barcHelpToolbar[TB_BUTTON_VAI] = new SIOKeyDescriptor(int.Parse("9916"),
				-1,
				false,
				false,
				false,
				22,
				"",
				TB_BUTTON_VAI_TOOLTIP,
				true,
				tb_item,
				ResourceManager.LoadBitmap(type, imagePath + "BhTlbVai.bmp", new Point( 0, 0)));
		
			TB_BUTTON_ORDINA = tb_item++;
			_barcHelpToolbar[TB_BUTTON_ORDINA] = new SIOKeyDescriptor(int.Parse("9915"),
				-1,
				false,
				false,
				false,
				22,
				"",
				TB_BUTTON_ORDINA_TOOLTIP,
				true,
				tb_item,
				ResourceManager.LoadBitmap(type, imagePath + "BhTlbOrdina.bmp", new Point( 0, 0)));
			
			TB_BUTTON_EXCEL = tb_item++;
			_barcHelpToolbar[TB_BUTTON_EXCEL] = new SIOKeyDescriptor(int.Parse("9926"),
				-1,
				false,
				false,
				false,
				22,
				"",
				TB_BUTTON_EXCEL_TOOLTIP,
				true,
				tb_item,
				ResourceManager.LoadBitmap(type, imagePath + "Excel.bmp", new Point( 0, 0)));
		
			// Tabella, id 9928, fills slot 11. Neither Scheda nor Filtro is created here, so
			// TB_BUTTON_SCHEDA and TB_BUTTON_FILTRO keep whatever value they already held.
			TB_BUTTON_TABELLA = tb_item++;		
			_barcHelpToolbar[TB_BUTTON_TABELLA] = new SIOKeyDescriptor(int.Parse("9928"),
				-1,
				false,
				false,
				false,
				22,
				"",
				TB_BUTTON_TABELLA_TOOLTIP,
				true,
				tb_item,
				ResourceManager.LoadBitmap(type, imagePath + "BhTlbTabella.bmp", new Point( 0, 0)));

			TB_BUTTON_F7 = tb_item++;
			_barcHelpToolbar[TB_BUTTON_F7] = new SIOKeyDescriptor(int.Parse("0301"),
				(int) Keys.F7,
				false,
				false,
				false,
				32,
				"",
				TB_BUTTON_F7_TOOLTIP,
				true,
				tb_item,
				ResourceManager.LoadBitmap(type, imagePath + "BhTlbFunz01_2.bmp", new Point( 10, 0)));

			TB_BUTTON_F8 = tb_item++;
			_barcHelpToolbar[TB_BUTTON_F8] = new SIOKeyDescriptor(int.Parse("0302"),
				(int) Keys.F8,
				false,
				false,
				false,
				33,
				"",
				TB_BUTTON_F8_TOOLTIP,
				true,
				tb_item,
				ResourceManager.LoadBitmap(type, imagePath + "BhTlbFunz01_2.bmp", new Point( 10, 0)));

			TB_BUTTON_F9 = tb_item++;
			_barcHelpToolbar[TB_BUTTON_F9] = new SIOKeyDescriptor(int.Parse("0303"),
				(int) Keys.F9,
				false,
				false,
				false,
				34,
				"",
				TB_BUTTON_F9_TOOLTIP,
				true,
				tb_item,
				ResourceManager.LoadBitmap(type, imagePath + "BhTlbFunz01_2.bmp", new Point( 10, 0)));

			TB_BUTTON_F10 = tb_item++;
			_barcHelpToolbar[TB_BUTTON_F10] = new SIOKeyDescriptor(int.Parse("0304"),
				(int) Keys.F10,
				false,
				false,
				false,
				35,
				"",
				TB_BUTTON_F10_TOOLTIP,
				true,
				tb_item,
				ResourceManager.LoadBitmap(type, imagePath + "BhTlbFunz01_2.bmp", new Point( 10, 0)));

			TB_BUTTON_F11 = tb_item++;
			// The F11 button fills slot 16, the last of the 17.
			_barcHelpToolbar[TB_BUTTON_F11] = new SIOKeyDescriptor(int.Parse("0305"),
				(int) Keys.F11,
				false,
				false,
				false,
				23,
				"",
				TB_BUTTON_F11_TOOLTIP,
				true,
				tb_item,
				ResourceManager.LoadBitmap(type, imagePath + "BhTlbFunz01_2.bmp", new Point( 10, 0)));
		}
		#endregion

		#region DefineCardScrollToolbar
		/// <summary>
		/// Definisce tutti i descrittori e la toolbar di barcHelp a scheda singola scrollabile
		/// Nota: nelle scheda singola la barra di scorrimento rimane fissa pertanto non abbiamo i tasti
		///		page down e page up
		/// </summary>
		protected void DefineCardScrollToolbar()
		{
			// A literal 16 instead of a named constant. It has to match the 16 descriptors created
			// below, or the array overflows or keeps a null slot.
			_barcHelpKeylistNum = 16;

			// nome della directory delle immagini nel manifest			
			string imagePath = "VALLAREX.SIO.Client.Input.Images.";			
			// As in the other layouts, the runtime type is what LoadBitmap receives.
			Type type = this.GetType();

			// creo solo 16 bottoni in quanto il magnete fisico scorre e non va visualizzato
			_barcHelpToolbar = new SIOKeyDescriptor[_barcHelpKeylistNum];	

			// Fill the SIOKeydescriptor for Toolbar Button Apri
			int tb_item = 0;
			// Same buttons as the Card layout except Vai: Ordina 8, Excel 9, Tabella 10, function
			// buttons 11 to 15.
			TB_BUTTON_APRI = tb_item++;		
			_barcHelpToolbar[TB_BUTTON_APRI] = new SIOKeyDescriptor(int.Parse("9900"),
				(int) Keys.Enter,
				false,
				false,
				false,
				2,
				"",
				TB_BUTTON_APRI_TOOLTIP,
				true,
				tb_item,
				ResourceManager.LoadBitmap(type, imagePath + "BhTlbApri.bmp", new Point( 0, 0)));		

			TB_BUTTON_SALVA = tb_item++;		
			_barcHelpToolbar[TB_BUTTON_SALVA] = new SIOKeyDescriptor(int.Parse("9901"),
				(int) Keys.Escape,
				false,
				false,
				false,
				BARCHELP_FIX_KEYLIST_NUM,
				"",
				TB_BUTTON_SALVA_TOOLTIP,
				true,
				tb_item,
				ResourceManager.LoadBitmap(type, imagePath + "Save.bmp", new Point( 0, 0)));
		
			TB_BUTTON_OPZIONI = tb_item++;
			_barcHelpToolbar[TB_BUTTON_OPZIONI] = new SIOKeyDescriptor(int.Parse("9903"),
				(int) Keys.F4,
				true,
				false,
				false,
				19,
				"",
				TB_BUTTON_OPZIONI_TOOLTIP,
				true,
				tb_item,
				ResourceManager.LoadBitmap(type, imagePath + "BhTlbOpzioni.bmp", new Point( 0, 0)));
		
			TB_BUTTON_SELEZIONA = tb_item++;
			_barcHelpToolbar[TB_BUTTON_SELEZIONA] = new SIOKeyDescriptor(int.Parse("9906"),
				(int) Keys.F3,
				false,
				false,
				false,
				13,
				"",
				TB_BUTTON_SELEZIONA_TOOLTIP,
				true,
				tb_item,
				ResourceManager.LoadBitmap(type, imagePath + "BhTlbSeleziona.bmp", new Point( 0, 0)));
		
			TB_BUTTON_DESELEZIONA = tb_item++;
			_barcHelpToolbar[TB_BUTTON_DESELEZIONA] = new SIOKeyDescriptor(int.Parse("9908"),
				(int) Keys.F9,
				false,
				false,
				false,
				26,
				"",
				TB_BUTTON_DESELEZIONA_TOOLTIP,
				true,
				tb_item,
				ResourceManager.LoadBitmap(type, imagePath + "BhTlbDeseleziona.bmp", new Point( 0, 0)));
		
			TB_BUTTON_LISTA_CHK = tb_item++;	// acende a destra, listando solo le voci selezionate
			_barcHelpToolbar[TB_BUTTON_LISTA_CHK] = new SIOKeyDescriptor(int.Parse("9909"),
				(int) Keys.PrintScreen,
				false,
				false,
				false,
				29,
				"",
				TB_BUTTON_LISTA_CHK_TOOLTIP,
				true,
				tb_item,
				ResourceManager.LoadBitmap(type, imagePath + "BhTlbListaChk.bmp", new Point( 0, 0)));
			
			TB_BUTTON_LISTA_ALL = tb_item++;		// acende a sinistra, listando tutte le voci
			_barcHelpToolbar[TB_BUTTON_LISTA_ALL] = new SIOKeyDescriptor(int.Parse("9910"),
				-1,
				false,
				false,
				false,
				22,
				"",
				TB_BUTTON_LISTA_ALL_TOOLTIP,
				true,
				tb_item,
				ResourceManager.LoadBitmap(type, imagePath + "BhTlbListaAll.bmp", new Point( 0, 0)));
			
			TB_BUTTON_PROSEGUI = tb_item++;
			_barcHelpToolbar[TB_BUTTON_PROSEGUI] = new SIOKeyDescriptor(int.Parse("9911"),
				(int) Keys.F4,
				false,
				false,
				false,
				21,
				"",
				TB_BUTTON_PROSEGUI_TOOLTIP,
				true,
				tb_item,
				ResourceManager.LoadBitmap(type, imagePath + "BhTlbProsegui.bmp", new Point( 0, 0)));

			
			// Ordina takes slot 8, directly after Prosegui, because this layout has no Vai button.
			TB_BUTTON_ORDINA = tb_item++;
			_barcHelpToolbar[TB_BUTTON_ORDINA] = new SIOKeyDescriptor(int.Parse("9915"),
				-1,
				false,
				false,
				false,
				22,
				"",
				TB_BUTTON_ORDINA_TOOLTIP,
				true,
				tb_item,
				ResourceManager.LoadBitmap(type, imagePath + "BhTlbOrdina.bmp", new Point( 0, 0)));
			
			TB_BUTTON_EXCEL = tb_item++;
			_barcHelpToolbar[TB_BUTTON_EXCEL] = new SIOKeyDescriptor(int.Parse("9926"),
				-1,
				false,
				false,
				false,
				22,
				"",
				TB_BUTTON_EXCEL_TOOLTIP,
				true,
				tb_item,
				ResourceManager.LoadBitmap(type, imagePath + "Excel.bmp", new Point( 0, 0)));
		
			// Tabella fills slot 10, the last non-function button in this layout.
			TB_BUTTON_TABELLA = tb_item++;		
			_barcHelpToolbar[TB_BUTTON_TABELLA] = new SIOKeyDescriptor(int.Parse("9928"),
				-1,
				false,
				false,
				false,
				22,
				"",
				TB_BUTTON_TABELLA_TOOLTIP,
				true,
				tb_item,
				ResourceManager.LoadBitmap(type, imagePath + "BhTlbTabella.bmp", new Point( 0, 0)));
		
			TB_BUTTON_F7 = tb_item++;
			_barcHelpToolbar[TB_BUTTON_F7] = new SIOKeyDescriptor(int.Parse("0301"),
				(int) Keys.F7,
				false,
				false,
				false,
				32,
				"",
				TB_BUTTON_F7_TOOLTIP,
				true,
				tb_item,
				ResourceManager.LoadBitmap(type, imagePath + "BhTlbFunz01_2.bmp", new Point( 10, 0)));

			TB_BUTTON_F8 = tb_item++;
			_barcHelpToolbar[TB_BUTTON_F8] = new SIOKeyDescriptor(int.Parse("0302"),
				(int) Keys.F8,
				false,
				false,
				false,
				33,
				"",
				TB_BUTTON_F8_TOOLTIP,
				true,
				tb_item,
				ResourceManager.LoadBitmap(type, imagePath + "BhTlbFunz01_2.bmp", new Point( 10, 0)));

			TB_BUTTON_F9 = tb_item++;
			_barcHelpToolbar[TB_BUTTON_F9] = new SIOKeyDescriptor(int.Parse("0303"),
				(int) Keys.F9,
				false,
				false,
				false,
				34,
				"",
				TB_BUTTON_F9_TOOLTIP,
				true,
				tb_item,
				ResourceManager.LoadBitmap(type, imagePath + "BhTlbFunz01_2.bmp", new Point( 10, 0)));

			TB_BUTTON_F10 = tb_item++;
			_barcHelpToolbar[TB_BUTTON_F10] = new SIOKeyDescriptor(int.Parse("0304"),
				(int) Keys.F10,
				false,
				false,
				false,
				35,
				"",
				TB_BUTTON_F10_TOOLTIP,
				true,
				tb_item,
				ResourceManager.LoadBitmap(type, imagePath + "BhTlbFunz01_2.bmp", new Point( 10, 0)));

			TB_BUTTON_F11 = tb_item++;
			// The F11 button fills slot 15, the last of the 16.
			_barcHelpToolbar[TB_BUTTON_F11] = new SIOKeyDescriptor(int.Parse("0305"),
				(int) Keys.F11,
				false,
				false,
				false,
				23,
				"",
				TB_BUTTON_F11_TOOLTIP,
				true,
				tb_item,
				ResourceManager.LoadBitmap(type, imagePath + "BhTlbFunz01_2.bmp", new Point( 10, 0)));
		}
		#endregion

		#region FindKeyDescriptor
		/// <summary>
		/// dato l'indice definito in fase di costruzione del descrittore ne restituisce oggetto cercandolo nella tool
		/// </summary>
		public SIOKeyDescriptor FindKeyDescriptor(int pToolbarIndex)
		{
			// Scans the array in slot order and compares each descriptor's _toolbarIndex with the
			// argument. The first match wins, so with duplicate values the lower slot is returned.
			// The array must be non-null and hold no null slot, or the member access throws.
			for(int index = 0; index < _barcHelpToolbar.Length; index++)
				if(_barcHelpToolbar[index]._toolbarIndex == pToolbarIndex)
					return _barcHelpToolbar[index];
 			
			// Returns null when no descriptor matches, so callers must test the result before
			// using it.
			return null;
		}
		#endregion

		#region Length
		/// <summary>
		/// Restituisce il numero di pulsanti definiti
		/// </summary>
		public int Length 
		{ 
			get
			{
				// Returns the slot count of the layout that was built: 18, 17, 17 or 16. It throws
				// if no layout was built, because the array is then still null.
				return _barcHelpToolbar.Length;
			}
		}
		#endregion
	}
	#endregion
}
