namespace VALLAREX.SIO.SAP.SoldeBex
{
    using System;
	using System.Runtime.InteropServices;
	using System.IO;

	using VALLAREX.SIO.Client.Libraries.Utilities;
	using VALLAREX.SIO.Client.Libraries.Log;

	using VALLAREX.SIO.Client.Layout;
    using VALLAREX.SIO.Client.Operation;    

    /// <summary>
    /// Holds constants only. The abstract class and protected constructor keep it from being
    /// instantiated directly.
    /// </summary>
    abstract public class Costanti
    {
        // Class information
        public const string START_CLASS              = "Start";
        public const string END_CLASS                = "End";
        public const string OPEN_CLASS               = "Open";
        public const string CLOSE_CLASS              = "Close";
        public const string DISPLAY_CLASS            = "Display";
        public const string SHOW_LAYOUT_CLASS        = "ShowSispacLayout";
		public const string SHOW_FIELDS_CLASS        = "ShowSispacFields";
		public const string ACCEPT_CLASS             = "Accept";
		public const string READ_SCREEN_CLASS        = "ReadScreen";
		public const string WRITE_SCREEN_CLASS       = "WriteScreen";
        public const string GENERIC_FUNCTIONS_CLASS  = "GenericFunctions";
        

        //VALLAREX TERM FUNC
        public enum SOLDEBEX
        {
            /// <summary>
            /// Values must stay consecutive from 73, because SIONET finds a name by the index code
            /// − 73.
            /// </summary>
            SIO_GENERIC_FUNCTIONS = 73,
            SIO_VALLAREX_TERM          = 74,
            SIO_OPEN_TERM_JALDAREL    = 75,
            SIO_VALUTA            = 76,
            SIO_KEYBLOCC          = 77,
            SIO_CHKSUM            = 78,
            SIO_HC                = 79,
            SIO_PRTN              = 80,
            SIO_CONN              = 81,
            SIO_OPEN              = 82,
            SIO_DISP              = 83,
            SIO_ACCE              = 84,
            SIO_CLOS              = 85,
            SIO_RVID              = 86,
            SIO_WVID              = 87,
            SIO_SCON              = 88,
            SIO_PKEY              = 89,
            SIO_TAST              = 90,
            RTS_SYST              = 91 
        }    
                   
		public const int ATTC_BOLD       = 1;
		public const int ATTC_REVERSE    = 2;
		public const int ATTC_BLINK      = 3;
		public const int ATTC_GRAFICA    = 4;
		public const int ATTC_NOECHO     = 5;
		public const int ATTC_DEFAULT    = 0;

		private const string DEFAULT_BC  = "H8000000";
		public const string DEFAULT_FC  = "H80000012";

		// Locale info
		public const string LOCALE_USER_DEFAULT = "&H400";
		public const string LOCALE_SDECIMAL     = "&HE";
		public const string LOCALE_STHOUSAND    = "&HF";

        public const string SEP_NAME   = "_";

        public const int FOREC_FORMATI      = 1;
        public const int BACKC_FORMATI      = 0;

		/// <summary>
		/// The width in bytes of the status written into parameter element 1.
		/// </summary>
		public const int  DIM_STATUS                = 4;
        public const int DIM_NMFORM              = 15; // dimA
        public const int DIM_NMCAMPO            = 15; // dimB - descrizione campo per variabili macro 

        public const string SIO_FILLER              = " "; 

		// Accettazione (input campo) 
        public const string SIO_NON_SOSPENSIVA           = "NON SOSPENSIVA";   
	    public const string SIO_INPUT_CONFERMA = "conferma";
	    public const string SIO_INPUT_SCANSIONE = "scansione";
	    public const string SIO_AZZERA_SCROLL = "0";
	    public const string SIO_SET_SCROLL_AVANTI = "A";
	    public const string SIO_SET_SCROLL_INDIETRO = "I";
		public const string SIO_SEGNALE_ACUSTICO = "B";
	    public const string SIO_REFRESH = "S";
	    public const string SIO_SENZA_REFRESH = "N";
	    public const string SIO_MODIFICA_FORMATO = "M";

        // Modi di variazione caratteristiche dei campi video
        public const string SIO_MOD_COORD = "T"; // Assegnazione Coordinata
        public const string SIO_MOD_ATTP = "M";  // Modifica Attributo Primario
        public const string SIO_MOD_ATTT = "L";  // Modifica Attributo Trasparente
        public const string SIO_MOD_INI =  "I";  // Inizializzazione Caratteristiche
        public const string SIO_MOD_CFI =  "C";  // Caratteristiche Fisse

		//attributi di visualizzazione di un campo:
		public const string SIO_NORM_AT = "N"; //normale
	    public const string SIO_HIGH_AT = "H"; //evidenziato
	    public const string SIO_REV_AT = "R"; //invertito (reverse)
	    public const string SIO_BLINK_AT = "B"; //lampeggiante
	    public const string SIO_FORM_AT = "C"; //caratt.grafico
	    public const string SIO_INV_AT = "I"; //invisibile  - non utilizzato

		public const string SIO_FINE_CAMPI = "&HFB";
        
        /// <summary>
        /// Element indexes for the Conn call. They match the positions SIONET reads, with element 0
        /// always the function code.
        /// </summary>
        public const int TOTPAR_CONN = 10;	// Totale parametri chiamata Conn
		public const int PARCO_FRAMEWORK = 1;	// Nome framework
		public const int PARCO_TERM = 2;	// codice terminale
		public const int PARCO_LAVORO = 3;	// Denominazione del lavoro
		public const int PARCO_INTEST = 4;	// Intestazione Video
		public const int PARCO_MESSAG = 5;	// Messaggio predefinito Video
		public const int PARCO_KEYHELP = 10;	// tasto funzione per la help-line

        public const int TOTPAR_VALUTA = 2;	// Totale parametri chiamata Valuta
		public const int PARVAL_VALUTA = 1;	// Codice valuta (LIRE - EURO)

		public const int TOTPAR_PKEY = 7;	// Totale parametri chiamata PKey
		public const int PARKEY_MODULO = 1;	// Modulo
		public const int PARKEY_PATH = 2;	// Path
		public const int PARKEY_LICENZA = 3;	// Licenza
		public const int PARKEY_SIST_INFO = 4;	// Sistema informativo
		public const int PARKEY_TIPO_PROT = 5;	// Tipo di protezione
		public const int PARKEY_COD_RIC = 6;	// Codice di ricerca

        /// <summary>
        /// Open call: element 2 is the format name and element 3 the serialised layout, as read in
        /// the JALDAREL open case.
        /// </summary>
        public const int TOTPAR_OPEN = 4;	// Totale parametri chiamata Open
		public const int PAROP_FORM = 2;	// Nome del formato
		public const int PAROP_STREAM = 3;	// Formato serializato

		public const int TOTPAR_CLOSE = 2;	// Totale parametri chiamata Close
		public const int PARCL_FORM	= 2;	// Nome del formato

		/// <summary>
		/// Accept call: element 4 is the group field, which is also the slot SIONET overwrites with
		/// the returned value.
		/// </summary>
		public const int TOTPAR_ACCEPT = 5; // Totale parametri chiamata Accept
        public const int PARAC_KEY = 1;     // Tasto funzione premuto
		public const int PARAC_FORM = 2;    // Nome del formato attivo
		public const int PARAC_CAMPO= 3;    // Stringa o Numero - Nome del campo
		public const int PARAC_CAMPO_DI_GRUPPO = 4; // Utilizzato per lk istanza di gruppo

		/// <summary>
		/// ReadScreen writes the screen image to element 2.
		/// </summary>
		public const int TOTPAR_RDVID = 2;	// Totale parametri chiamata ReadScreen
		public const int PARRV_VCOBOL = 2;	// Output - Video Cobol

		/// <summary>
		/// WriteScreen reads the image from element 3, of which the first 3840 bytes are sent.
		/// </summary>
		public const int TOTPAR_WRVID = 3;	// Totale parametri chiamata WriteScreen
		public const int PARWV_REFRESH = 1;	// Effetua aggiornamento del video
		public const int PARWV_VCOBOL = 3;	// Input - Video Cobol

		public const int TOTPAR_SYSTEM = 3;	// Totale parametri chiamata sys_xxx
        public const int PAR_SYSTIPO = 1;	// Tipo (funzione) di chiamata di sistema 
		public const int PAR_SYSCMD = 2;	// Comando da passare a sys_xxx
        public const int DIM_SYSCMD = 200;	// Dimensione massima comando

        /// <summary>
        /// Fixed-width text layout. Every field starts as spaces of its width, and the
        /// one-character fil fields separate the parts. The widths add up to 425 characters.
        /// </summary>
        public class SENDCALL_TYPE
        {
            private String sFineDisplay      = new String(' ',  1);
            private String sLavoro           = new String(' ', 13); // IN
            private String sfil1             = new String(' ',  1);
            private String sIntestazione     = new String(' ', 78); // IN
            private String sfil2             = new String(' ',  1);
            private String sMessaggio        = new String(' ', 78); // IN
            private String sfil3             = new String(' ',  1);
            private String sFunzFree1        = new String(' ', 30);
            private String sfil4             = new String(' ',  1);
            private String scodFunzFree1     = new String(' ',  8);
            private String sfil5             = new String(' ',  1);
            private String sFunzFree2        = new String(' ', 30);
            private String sfil6             = new String(' ',  1);
            private String scodFunzFree2     = new String(' ',  8);
            private String sfil7             = new String(' ',  1);
            private String sFunzFree3        = new String(' ', 30);
            private String sfil8             = new String(' ',  1);
            private String scodFunzFree3     = new String(' ',  8);
            private String sfil9             = new String(' ',  1);
            private String sFunzFree4        = new String(' ', 30);
            private String sfil10            = new String(' ',  1);
            private String scodFunzFree4     = new String(' ',  8);
            private String sfil11            = new String(' ',  1);
            private String sUnitaDiConto     = new String(' ',  1);
            private String sUnitaDiInput     = new String(' ',  1);
            private String sCambioLireEuro   = new String(' ', 12);
            private String sCambioExtraEuro  = new String(' ', 12);
            private String sScartoCambio     = new String(' ', 12);
            private String sImportoLire      = new String(' ', 18);
            private String simportoEuro      = new String(' ', 18);
            private String simportoExtra     = new String(' ', 18);
        }

        protected Costanti()
        {
        }

        /// <summary>
        /// Values 0 to 10 in order, with 0 meaning no message box.
        /// </summary>
        public enum EmessBLinea24
        {
            CASO_NO_MSGBOX = 0,
            CASO_COD_PREN = 1,
            CASO_CONF_CAR = 2,
            CASO_CONF_VAR = 3,
            CASO_CONF_CANC = 4,
            CASO_CONF_CAR1 = 5,
            CASO_CONF_VAR1 = 6,
            CASO_INTR_COM = 7,
            CASO_CALC_INES = 8,
            CASO_NO_RECORD = 9,
            CASO_CONF_USC = 10
        }
 
    }
}
