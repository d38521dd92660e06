/*
 * Dispatches one incoming client command to the handler that carries it out, choosing by two
 * numeric codes in the message's parameter array: a function code in element 1 and a service code
 * in element 2. A first switch on the function code sends a few functions straight to handlers,
 * stores client settings in SIOParameter, or routes help commands. Every function other than 60
 * then ends with a null result. For function 60, two successive switches on the service code
 * either pick a handler or answer inline, by writing a value back into the parameter array and
 * re-adding that array to the message. Handlers live in static fields, are created on first use
 * and are shared by every instance until Reset clears them.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using System.Xml.Xsl;
using System.Xml.XPath;

using VALLAREX.SIO.Client.Layout;
using VALLAREX.SIO.Client.Render;

using System.Data;


using VALLAREX.SIO.Client.Libraries.Utilities;
using VALLAREX.SIO.Client.Libraries.Windows.Forms;

using System.Data.OleDb;




using VALLAREX.ExceptionHandlers;
using VALLAREX.Configuration;
using VALLAREX.Windows.Forms;

namespace VALLAREX.SIO.Client.Operation
{
    /// <summary>
    /// Codes are plain int constants, and one value can mean different things depending on which
    /// switch reads it. 10, 20, 40 and 50 act both as function codes in the first switch and as
    /// service codes under function 60, and 30 names both the wait form service and the temporary
    /// directory setting.
    /// </summary>
    public class GenericFunctions : Operation
    {
        #region field

        /// <summary>
        /// Service codes under function 60 that only the last switch in ExecuteCommand handles;
        /// each maps to its own lazily created handler.
        /// </summary>
        protected const int BMESSAGEBOX = 1;
        protected const int BLISTBOX = 2;
        protected const int BTESTO = 3;
        protected const int COMBO_BOX = 4;
        protected const int BPROGRESSBAR = 5;
        protected const int BMESSAGEBOXEX = 6;

        /// <summary>
        /// As services under function 60, these three drive one shared BPulsant instance; 10 read
        /// as a function code goes to Barchelp instead.
        /// </summary>
        protected const int PULS_CREAZIONE = 10;
        protected const int PULS_AGGIUNTA = 11;
        protected const int PULS_VISUALIZZA = 12;

        /// <summary>
        /// GET_HANDLE as a function code goes to Limbo with path and data elements; as a service
        /// under function 60 it answers inline with the main form owner's window handle. The other
        /// codes in this group are also answered inline, with no handler object.
        /// </summary>
        protected const int GET_HANDLE = 20;
        protected const int MOSTRA_MAIN_FORM = 21;
        protected const int TESTA_VARIAZIONE = 22;
        protected const int CAMBIA_VISUALIZZAZIONE = 23;
        protected const int RISOLUZIONE_VIDEO = 24;
        protected const int TESTA_COLONNE = 25;

        /// <summary>
        /// Same value as DIR_TEMP_CLI_GRAF; they do not clash because that one is read only as a
        /// service under function 40.
        /// </summary>
        protected const int WAIT_FORM = 30;

        /// <summary>
        /// 40 as a function code selects the client-settings branch; as a service under function 60
        /// it opens BOpenFileForm. FOLDER_BROWSER is used only as a service code.
        /// </summary>
        protected const int OPEN_FILE_FORM = 40;
        protected const int FOLDER_BROWSER = 41;

        /// <summary>
        /// Function 50 goes to BarchelpEcp, while service 50 under function 60 goes to
        /// BFolderViewerForm.
        /// </summary>
        protected const int OPEN_FOLDER_VIEWER_FORM = 50;

        /// <summary>
        /// INVIO_BUFFER_VIDEO is 60, the same number that ExecuteCommand checks as a literal
        /// function code before its service switches. Function 60 with service 60 therefore sends
        /// the video buffer.
        /// </summary>
        protected const int INVIO_BUFFER_VIDEO = 60;
        /// <summary>
        /// ACCEPT_LIGHT is the only public code; the others are visible only to this class and its
        /// subclasses.
        /// </summary>
        public const int ACCEPT_LIGHT = 61;
        protected const int ENABLE_GO = 62;

        protected const int ARRICCHIMENTO_ANAG = 63;

        /// <summary>
        /// Services 91 and 95 both go to the one FieldProperties instance; each of the other codes
        /// here has its own handler.
        /// </summary>
        protected const int GESTIONE_CONTROLLI = 90;
        protected const int PROPRIETA_TEXTBOX = 91;
        protected const int SPOSTA_FORMATO_XML = 94;
        protected const int MODIFICA_TASTI_FUNZ_XML = 95;
        protected const int COLLASSA_ESPANDI_PANEL = 96;
        protected const int VAI_IN_FONDO = 97;
        protected const int GESTIONE_POPUP = 98;
        protected const int GESTIONE_LINKLABEL = 99;

        /// <summary>
        /// All five list box services share one ListBox instance, created by whichever service
        /// arrives first. Any state that instance keeps carries over from one call to the next.
        /// </summary>
        protected const int SVUOTA_LISTBOX = 100;
        protected const int ACCODA_ELEM_LISTBOX = 101;
        protected const int CANCELLA_ELEM_LISTBOX = 102;
        protected const int LEGGI_SEL_ELEM_LISTBOX = 103;
        protected const int SCAMBIA_ELEM_LISTBOX = 104;

        /// <summary>
        /// Each of these services has its own handler, created on first use and reused afterwards.
        /// </summary>
        protected const int GEST_TABPAGE = 110;
        protected const int SET_EXTERNAL_CONTAINER = 111;
        protected const int SET_IMAGE = 112;
        protected const int SET_URL = 113;
        protected const int CHANGE_TABPAGE = 114;

        /// <summary>
        /// _cb also serves COMBO_BOX (service 4) in the last switch, so the clear, append and
        /// generic combo commands all reach the same instance.
        /// </summary>
        protected const int SVUOTA_COMBOBOX = 200;
        protected const int ACCODA_ELEM_COMBOBOX = 201;

        /// <summary>
        /// For each of these grid services, the handler's result is discarded and ExecuteCommand
        /// returns null.
        /// </summary>
        protected const int INFO_GRIGLIA = 300;
        protected const int INFO_COLONNE_GRIGLIA = 301;
        protected const int INFO_RIGHE_GRIGLIA = 302;
        protected const int ACCEPT_GRIGLIA = 303;
        protected const int SET_CELL = 304;
        protected const int CONNECT_XML_FILE = 305;
        protected const int GEST_ROW = 306;

        protected const int INFO_GRAFICO = 400;

        /// <summary>
        /// The four menu services call different methods on one shared GestMenuXml instance, so
        /// clearing the menu and loading sections, items and sub-items all act on the same object.
        /// </summary>
        protected const int SVUOTA_MENU = 500;
        protected const int CARICA_SEZIONI_MENU = 501;
        protected const int CARICA_VOCI_MENU = 502;
        protected const int CARICA_VOCI_SOTTOMENU = 503;

        /// <summary>
        /// Help codes read under function 70. GESTIONE_HELP and OPEN_HELP share 1, and
        /// NOTIFICA_PARAMETRI_HELP and CLOSE_HELP share 2. The service code is 1 or 2, and for
        /// service 1 a command in element 4 then chooses open or close.
        /// </summary>
        protected const int GESTIONE_HELP = 1;
        protected const int NOTIFICA_PARAMETRI_HELP = 2;
        protected const int OPEN_HELP = 1;
        protected const int CLOSE_HELP = 2;

        /// <summary>
        /// Service codes under function 40: 28 unpacks a run of flags, and 30 sets a process
        /// environment variable.
        /// </summary>
        protected const int CONCENTRATORE = 28;

        protected const int DIR_TEMP_CLI_GRAF = 30;

        /// <summary>
        /// These fields are static, so one handler of each kind is shared by all GenericFunctions
        /// instances. Each is built by the first command that needs it and set back to null by
        /// Reset, after which the next such command builds a new one.
        /// </summary>
        protected static Barchelp _barchelp;
        protected static BarchelpEcp _barchelpEcp;
        protected static Limbo _lmb;
        protected static InfoGrid _infoGrid;
        protected static GestMenuXml _gestMenuXml;
        protected static BMsgBox _bMsgBox;
        protected static BLstBox _bLstBox;
        protected static BTesto _bTesto;
        protected static ComboBox _cb;
        protected static BProgressBar _bProgrBar;
        protected static BPulsant _bPulsant;
        protected static BWaitForm _bwf;
        protected static BOpenFileForm _boff;
        protected static BFolderViewerForm _bfv;
        protected static ListBox _lb;
        protected static GestVideoImage _image;
        protected static AcceptLight _al;
        protected static EnableGO _go;
        protected static GestControls _gc;
        protected static FieldProperties _fp;
        protected static MoveXmlLayout _mxv;
        protected static GestPanel _gp;
        protected static InfoGridCol _infoGridCol;
        protected static InfoGridRow _infoGridRow;
        protected static GridAccept _gridAccept;
        protected static InfoChart _infoChart;
        protected static OpenHelp _open;
        protected static CloseHelp _close;
        protected static NotifyHelpParameters _notify;
        protected static ScrollDown _sc;
        protected static GestTabPage _gt;
        protected static SetExternalContainer _sec;
        protected static GestImage _img;
        protected static GestDataGridViewCell _gdgCell;
        protected static InfoDataGridView _idgv;
        protected static GestRow _gr;
        protected static FolderBrowser _fb;
        protected static SetUrl _su;
        protected static ChangeTabPage _ctp;
        protected static BMsgBoxEx _msgBoxEx;
        protected static GestPopup _gPop;
        protected static GestLinkLabel _gLl;
        protected static ArricchimentoAnagrafico _aa;

        /// <summary>
        /// Holds the current message's parameter array by reference. Inline answers overwrite
        /// element 3 or 4 and re-add the array to the message as "pParameter", which is how those
        /// replies reach the caller.
        /// </summary>
        protected Array _parametri;
        /// <summary>
        /// Overwritten at the start of every ExecuteCommand call, so these fields reflect only the
        /// latest command handled by this instance.
        /// </summary>
        protected int _functionName;
        protected int _service;
        /// <summary>
        /// Filled only for function 20, from elements 5 to 8, and passed on to Limbo. They keep the
        /// last values until the next such command arrives.
        /// </summary>
        private string _path;
        private byte[] _quadriLimbo;
        private byte[] _chksum;
        private byte[] _variation;

        #endregion

        public GenericFunctions() { }

        /// <summary>
        /// Returns the delegated handler's result where there is one. Returns null when the command
        /// is answered inline, only stores a setting, or matches no case. The codes in elements 1
        /// and 2 are parsed before any try block, so a missing or non-numeric code throws to the
        /// caller.
        /// </summary>
        public override IOperationResult ExecuteCommand(IOperationMessage pMessage)
        {
            // Element layout used below: 1 is the function code, 2 the service code, 3 and
            // sometimes 4 receive inline replies, and arguments start at 4.
            _parametri = (Array)pMessage.GetParameter("pParameter").Value;
            // Both codes arrive as byte arrays of decimal text; for instance, the text "60" in
            // element 1 selects the widget branch further down.
            _functionName = int.Parse(Utils.BAToString((byte[])_parametri.GetValue(1)));
            _service = int.Parse(Utils.BAToString((byte[])_parametri.GetValue(2)));

            // Cases here return directly. Branches that break fall through to the function-60
            // check below, which yields null for every function except 60.
            switch (_functionName)
            {

                case PULS_CREAZIONE:
                {
                    // The first function-10 command builds Barchelp, and later ones reuse it until
                    // Reset.
                    if (_barchelp == null)
                    {
                        _barchelp = new Barchelp();
                    }
                    return (_barchelp.ExecuteCommand(pMessage));
                }

                case OPEN_FOLDER_VIEWER_FORM:
                {
                    if (_barchelpEcp == null)
                    {
                        _barchelpEcp = new BarchelpEcp();
                    }
                    return (_barchelpEcp.ExecuteCommand(pMessage));
                }

                case GET_HANDLE:
                {
                    // Elements 5 to 8 are copied into fields and then added to the message under
                    // their own names, so Limbo can read them by name rather than by position.
                    _path = Utils.BAToString((byte[])_parametri.GetValue(5));
                    _quadriLimbo = (byte[])_parametri.GetValue(6);
                    _chksum = (byte[])_parametri.GetValue(7);
                    _variation = (byte[])_parametri.GetValue(8);
                    if (_lmb == null)
                    {
                        _lmb = new Limbo();
                    }
                    pMessage.AddParameter("pLimboPathName", _path);
                    pMessage.AddParameter("pLimboQuardi", _quadriLimbo);
                    pMessage.AddParameter("pLimboChecksum", _chksum);
                    pMessage.AddParameter("pLimboVar", _variation);
                    return (_lmb.ExecuteCommand(pMessage));
                }

                case OPEN_FILE_FORM:
                // One try covers every service of function 40. A failure in any of them, such as a
                // GetValue on a missing argument element, goes to ExceptionDispatcher, and the
                // command ends with null instead of throwing.
                try
                {
                    switch (_service)
                    {
                        case 1:
                            {
                                // Stores the product name from element 4. When that name,
                                // lower-cased, starts with a particular prefix, the main render is
                                // cast to its concrete type and given a matching icon.
                                SIOParameter.ClientProduct = Utils.BAToString((byte[])_parametri.GetValue(4));

                                if (SIOParameter.ClientProduct.ToLower().StartsWith("namirial"))
                                {
                                    ((SispacMainRender)RenderFactory.GetMainRender()).SetIcon("namirial.ico");
                                }
                                // The product is also part of the title that GetHeader builds, but
                                // the title is not rebuilt here; it changes only when service 2 or
                                // 7 runs next.
                                return (null);
                            }
                        case 2:
                            {
                                // Stores the version and, with the desktop renderer, sets the
                                // window title to GetHeader alone. Only service 7 adds the
                                // application-name prefix, so a title built there is replaced here
                                // by the bare header.
                                SIOParameter.ClientVersion = Utils.BAToString((byte[])_parametri.GetValue(4));

                                if (SIOParameter.ActualRenderingType == SIOParameter.RenderingType.Desktop)
                                {
                                    RenderFactory.GetMainRender().MainForm.Text = this.GetHeader();
                                }

                                return (null);
                            }
                        // Services 3 to 6 are accepted and ignored: they return null without
                        // reading any argument.
                        case 3:
                            {
                                return (null);
                            }
                        case 4:
                            {
                                return (null);
                            }
                        case 5:
                            {
                                return (null);
                            }
                        case 6:
                            {
                                return (null);
                            }
                        case 7:
                            {
                                // Builds the title as application, separator and header. For
                                // example, application "App" and header "Rel. 2 - P" give "App -
                                // Rel. 2 - P". An empty header gives just "App", and an empty
                                // application drops the separator, giving "Rel. 2 - P".
                                SIOParameter.ClientApplication = Utils.BAToString((byte[])_parametri.GetValue(4));

                                if (SIOParameter.ActualRenderingType == SIOParameter.RenderingType.Desktop)
                                {
                                    String sep = " - ";
                                    if (SIOParameter.ClientApplication.Equals(string.Empty))
                                    {
                                        sep = string.Empty;
                                    }

                                    
                                    String header = GetHeader();

                                    if (header.Equals(string.Empty))
                                    {

                                        RenderFactory.GetMainRender().MainForm.Text = SIOParameter.ClientApplication;
                                    }
                                    else
                                    {
                                        RenderFactory.GetMainRender().MainForm.Text = SIOParameter.ClientApplication + sep + GetHeader();
                                    }
                                }
                                return (null);
                            }
                        case 8:
                            {
                                // The company value is only stored; nothing here refreshes the
                                // display.
                                SIOParameter.ClientAzienda = Utils.BAToString((byte[])_parametri.GetValue(4));

                                return (null);
                            }
                        case 9:    // cod terminale
                            {
                                // Services 9, 11 and 12 each store one of terminal, trademark and
                                // operator. Each refreshes the status bar only once all three are
                                // non-empty, so the three may arrive in any order. The refresh
                                // happens on the last of them and again on every later change to
                                // any of them.
                                SIOParameter.ClientTerminale = Utils.BAToString((byte[])_parametri.GetValue(4));

                                if (!SIOParameter.ClientTerminale.Equals(string.Empty) &&
                                    !SIOParameter.ClientTrademark.Equals(string.Empty) &&
                                    !SIOParameter.ClientOperatore.Equals(string.Empty))
                                {
                                    ((SispacMainRender)RenderFactory.GetMainRender()).UpdateStatusBar();
                                }

                                return (null);
                            }
                        case 10:   // data corrente
                            {
                                // The date value is only stored; no display refresh follows.
                                SIOParameter.ClientDataOra = Utils.BAToString((byte[])_parametri.GetValue(4));

                                return (null);
                            }
                        case 11:   // marca terminale
                            {
                                SIOParameter.ClientTrademark = Utils.BAToString((byte[])_parametri.GetValue(4));

                                if (!SIOParameter.ClientTerminale.Equals(string.Empty) &&
                                    !SIOParameter.ClientTrademark.Equals(string.Empty) &&
                                    !SIOParameter.ClientOperatore.Equals(string.Empty))
                                {
                                    ((SispacMainRender)RenderFactory.GetMainRender()).UpdateStatusBar();
                                }

                                return (null);
                            }
                        case 12:   // operatore
                            {
                                SIOParameter.ClientOperatore = Utils.BAToString((byte[])_parametri.GetValue(4));
                                if (!SIOParameter.ClientTerminale.Equals(string.Empty) &&
                                    !SIOParameter.ClientTrademark.Equals(string.Empty) &&
                                    !SIOParameter.ClientOperatore.Equals(string.Empty))
                                {
                                    ((SispacMainRender)RenderFactory.GetMainRender()).UpdateStatusBar();
                                }

                                return (null);
                            }
                        case 13:   // configurazione Aida
                            {
                                // The configuration path is read from element 5 only when the
                                // array has exactly seven elements. Any other length leaves the
                                // previously stored path in place.
                                SIOParameter.ClientConfigurazione = Utils.BAToString((byte[])_parametri.GetValue(4));
                                if (_parametri.Length == 7)
                                {
                                    SIOParameter.ClientPathConfigurazione = Utils.BAToString((byte[])_parametri.GetValue(5));
                                }
                                return (null);
                            }

                        case 23:
                            {
                                // Service 23 stores its value in SIOParameter with no further
                                // action; service 24 does the same for the session.
                                SIOParameter.InfoGuidaOpe = Utils.BAToString((byte[])_parametri.GetValue(4));

                                return (null);
                            }
                        case 24:
                            {
                                SIOParameter.Sessione = Utils.BAToString((byte[])_parametri.GetValue(4));

                                return (null);
                            }
                        case CONCENTRATORE:
                            {
                                // Reads one flag per element, from 4 to 8, in a fixed order. "S"
                                // sets the flag true, "<<NULL>>" leaves it unchanged, and any
                                // other text sets it false. For example, "S", "<<NULL>>", "N" at
                                // elements 4 to 6 give Concentratore true, MyHomePage unchanged
                                // and Mail false.
                                int pos = 4;
                                // If the sender supplies fewer elements, GetValue throws at the
                                // first missing one and the empty catch swallows the exception.
                                // Flags read before that point keep their new values, and the
                                // remaining ones stay as they were.
                                try
                                {
                                    if (Utils.BAToString((byte[])_parametri.GetValue(pos)).Equals("S"))
                                    {
                                        SIOParameter.Concentratore = true;
                                    }
                                    else if (!Utils.BAToString((byte[])_parametri.GetValue(pos)).Equals("<<NULL>>"))
                                    {
                                        SIOParameter.Concentratore = false;
                                    }
                                    pos++;
                                    if (Utils.BAToString((byte[])_parametri.GetValue(pos)).Equals("S"))
                                    {
                                        SIOParameter.MyHomePage = true;
                                    }
                                    else if (!Utils.BAToString((byte[])_parametri.GetValue(pos)).Equals("<<NULL>>"))
                                    {
                                        SIOParameter.MyHomePage = false;
                                    }
                                    pos++;
                                    if (Utils.BAToString((byte[])_parametri.GetValue(pos)).Equals("S"))
                                    {
                                        SIOParameter.Mail = true;
                                    }
                                    else if (!Utils.BAToString((byte[])_parametri.GetValue(pos)).Equals("<<NULL>>"))
                                    {
                                        SIOParameter.Mail = false;
                                    }
                                    pos++;
                                    if (Utils.BAToString((byte[])_parametri.GetValue(pos)).Equals("S"))
                                    {
                                        // Turning favourites on also calls SetPreferitiFileName2;
                                        // turning them off does not.
                                        SIOParameter.Preferiti = true;
                                        SIOParameter.SetPreferitiFileName2();
                                    }
                                    else if (!Utils.BAToString((byte[])_parametri.GetValue(pos)).Equals("<<NULL>>"))
                                    {
                                        SIOParameter.Preferiti = false;
                                    }
                                    pos++;
                                    // Before the last flag is read, its first byte goes to
                                    // Utils.TestSioEndCall. When that returns true, the command
                                    // ends here and AnnoFiscale keeps its value. An empty array at
                                    // this position throws and is caught below.
                                    if (Utils.TestSioEndCall(((byte[])_parametri.GetValue(pos))[0]))
                                    {
                                        return (null);
                                    }
                                    if (Utils.BAToString((byte[])_parametri.GetValue(pos)).Equals("S"))
                                    {
                                        SIOParameter.AnnoFiscale = true;
                                    }
                                    else if (!Utils.BAToString((byte[])_parametri.GetValue(pos)).Equals("<<NULL>>"))
                                    {
                                        SIOParameter.AnnoFiscale = false;
                                    }
                                }
                                catch
                                {
                                    // per retrocopatibilità.
                                }
                                return (null);
                            }
                        case DIR_TEMP_CLI_GRAF:
                            {
                                // Sets the variable for this process only, from element 4. Child
                                // processes started afterwards inherit it; the system-wide
                                // environment is not changed.
                                System.Environment.SetEnvironmentVariable("DIR_TEMP_CLI_GRAF", Utils.BAToString((byte[])_parametri.GetValue(4)));
                                return (null);
                            }
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions are reported and not rethrown. Execution continues at the break,
                    // and the call returns null.
                    ExceptionDispatcher.Handle(ex);
                }
                break;
                // Function 70 routes help commands. An unknown service, or an unknown command
                // under service 1, reaches a break and ends with null.
                case 70:
                    {
                        switch (_service)
                        {
                            case OPEN_HELP:
                                {
                                    // Element 4 holds the help command as decimal text and is
                                    // parsed only for service 1. This branch has no try, so a
                                    // non-numeric value throws to the caller.
                                    int command = int.Parse(Utils.BAToString((byte[])this._parametri.GetValue(4)));
                                    switch (command)
                                    {
                                        case OPEN_HELP:
                                            {
                                                if (_open == null)
                                                {
                                                    _open = new OpenHelp();
                                                }
                                                return (_open.ExecuteCommand(pMessage));
                                            }
                                        case CLOSE_HELP:
                                            {
                                                if (_close == null)
                                                {
                                                    _close = new CloseHelp();
                                                }
                                                return (_close.ExecuteCommand(pMessage));
                                            }
                                    }
                                    break;
                                }
                            case NOTIFICA_PARAMETRI_HELP:
                                {
                                    // NotifyHelpParameters receives the whole message, and its
                                    // result is returned unchanged.
                                    if (_notify == null)
                                    {
                                        _notify = new NotifyHelpParameters();
                                    }
                                    return (_notify.ExecuteCommand(pMessage));
                                }
                        }
                        break;
                    }
            }//switch 

            // The literal 60 is the function code for the video, control and widget services
            // below. Every other function ends here with null, including those that broke out of
            // the switch above.
            if (_functionName != 60)
            {
                return (null);
            }

            // The two service switches share no case value, so at most one of them matches. A
            // service not found here falls through to the next switch.
            switch (_service)
            {
                case INVIO_BUFFER_VIDEO:
                    {
                        if (_image == null)
                        {
                            _image = new GestVideoImage();
                        }
                        // The handler's result is dropped and null returned; the grid, chart and
                        // menu cases below behave the same way.
                        _image.ExecuteCommand(pMessage);
                        return (null);
                    }      
                case ACCEPT_LIGHT:
                    {
                        if (_al == null)
                        {
                            _al = new AcceptLight();
                        }
                        return (_al.ExecuteCommand(pMessage));
                    }
                case ENABLE_GO:
                    {
                        if (_go == null)
                        {
                            _go = new EnableGO();
                        }
                        return (_go.ExecuteCommand(pMessage));
                    }
                case GESTIONE_CONTROLLI:
                    {
                        if (_gc == null)
                        {
                            _gc = new GestControls();
                        }
                        return (_gc.ExecuteCommand(pMessage));
                    }
                case ARRICCHIMENTO_ANAG:
                    {
                        if (_aa == null)
                        {
                            _aa = new ArricchimentoAnagrafico();
                        }
                        return (_aa.ExecuteCommand(pMessage));
                    }
                case PROPRIETA_TEXTBOX:
                // Two service codes reach the same FieldProperties instance with the same message,
                // which still carries the service code in element 2.
                case MODIFICA_TASTI_FUNZ_XML:
                    {
                        if (_fp == null)
                        {
                            _fp = new FieldProperties();
                        }
                        return (_fp.ExecuteCommand(pMessage));
                    }
                case SPOSTA_FORMATO_XML:
                    {
                        if (_mxv == null)
                        {
                            _mxv = new MoveXmlLayout();
                        }
                        return (_mxv.ExecuteCommand(pMessage));
                    }
                case COLLASSA_ESPANDI_PANEL:
                    {
                        if (_gp == null)
                        {
                            _gp = new GestPanel();
                        }
                        return (_gp.ExecuteCommand(pMessage));
                    }
                case VAI_IN_FONDO:
                    {
                        if (_sc == null)
                        {
                            _sc = new ScrollDown();
                        }
                        return (_sc.ExecuteCommand(pMessage));
                    }
                case GESTIONE_POPUP:
                    {
                        if (_gPop == null)
                        {
                            _gPop = new GestPopup();
                        }
                        return (_gPop.ExecuteCommand(pMessage));
                    }
                case GESTIONE_LINKLABEL:
                    {
                        if (_gLl == null)
                        {
                            _gLl = new GestLinkLabel();
                        }
                        return (_gLl.ExecuteCommand(pMessage));
                    }

                case SVUOTA_LISTBOX:
                    {
                        if (_lb == null)
                        {
                            _lb = new ListBox();
                        }
                        return (_lb.SvuotaListBox(pMessage));
                    }
                case ACCODA_ELEM_LISTBOX:
                    {
                        if (_lb == null)
                        {
                            _lb = new ListBox();
                        }
                        return (_lb.AccodaElemListBox(pMessage));
                    }
                case CANCELLA_ELEM_LISTBOX:
                    {
                        if (_lb == null)
                        {
                            _lb = new ListBox();
                        }
                        return (_lb.CancellaElemListBox(pMessage));
                    }
                case LEGGI_SEL_ELEM_LISTBOX:
                    {
                        if (_lb == null)
                        {
                            _lb = new ListBox();
                        }
                        return (_lb.LeggiSelElemListBox(pMessage));
                    }
                case SCAMBIA_ELEM_LISTBOX:
                    {
                        if (_lb == null)
                        {
                            _lb = new ListBox();
                        }
                        return (_lb.ScambiaElemListBox(pMessage));
                    }
                case GEST_TABPAGE:
                    {
                        if (_gt == null)
                        {
                            _gt = new GestTabPage();
                        }
                        return (_gt.ExecuteCommand(pMessage));
                    }
                case SET_EXTERNAL_CONTAINER:
                    {
                        if (_sec == null)
                        {
                            _sec = new SetExternalContainer();
                        }
                        return (_sec.ExecuteCommand(pMessage));
                    }
                case SET_IMAGE:
                    {
                        if (_img == null)
                        {
                            _img = new GestImage();
                        }
                        return (_img.ExecuteCommand(pMessage));
                    }
                case SET_URL:
                    {
                        if (_su == null)
                        {
                            _su = new SetUrl();
                        }
                        return (_su.ExecuteCommand(pMessage));
                    }
                case CHANGE_TABPAGE:
                    {
                        if (_ctp == null)
                        {
                            _ctp = new ChangeTabPage();
                        }
                        return (_ctp.ExecuteCommand(pMessage));
                    }
                
                
                case SVUOTA_COMBOBOX:
                    {
                        if (_cb == null)
                        {
                            _cb = new ComboBox();
                        }
                        return (_cb.SvuotaComboBox(pMessage));
                    }
                case ACCODA_ELEM_COMBOBOX:
                    {
                        if (_cb == null)
                        {
                            _cb = new ComboBox();
                        }
                        return (_cb.AccodaElemComboBox(pMessage));
                    }
                case INFO_GRIGLIA:
                    {
                        if (_infoGrid == null)
                        {
                            _infoGrid = new InfoGrid();
                        }
                        _infoGrid.ExecuteCommand(pMessage);
                        return (null);
                    }
                case INFO_COLONNE_GRIGLIA:
                    {
                        if (_infoGridCol == null)
                        {
                            _infoGridCol = new InfoGridCol();
                        }
                        _infoGridCol.ExecuteCommand(pMessage);
                        return (null);
                    }
                case INFO_RIGHE_GRIGLIA:
                    {
                        if (_infoGridRow == null)
                        {
                            _infoGridRow = new InfoGridRow();
                        }
                        _infoGridRow.ExecuteCommand(pMessage);
                        return (null);
                    }
                case ACCEPT_GRIGLIA:
                    {
                        if (_gridAccept == null)
                        {
                            _gridAccept = new GridAccept();
                        }
                        _gridAccept.ExecuteCommand(pMessage);
                        return (null);
                    }
                case SET_CELL:
                    {
                        if (_gdgCell == null)
                        {
                            _gdgCell = new GestDataGridViewCell();
                        }
                        _gdgCell.ExecuteCommand(pMessage);
                        return (null);
                    }
                case CONNECT_XML_FILE:
                    {
                        if (_idgv == null)
                        {
                            _idgv = new InfoDataGridView();
                        }
                        _idgv.ExecuteCommand(pMessage);
                        return (null);
                    }
                case GEST_ROW:
                    {
                        if (_gr == null)
                        {
                            _gr = new GestRow();
                        }
                        _gr.ExecuteCommand(pMessage);
                        return (null);
                    }
                case INFO_GRAFICO:
                    {
                        if (_infoChart == null)
                        {
                            _infoChart = new InfoChart();
                        }
                        _infoChart.ExecuteCommand(pMessage);
                        return (null);
                    }
                case SVUOTA_MENU:
                    {
                        if (_gestMenuXml == null)
                        {
                            _gestMenuXml = new GestMenuXml();
                        }
                        _gestMenuXml.SvuotaMenu(pMessage);
                        return (null);
                    }
                case CARICA_SEZIONI_MENU:
                    {
                        if (_gestMenuXml == null)
                        {
                            _gestMenuXml = new GestMenuXml();
                        }
                        _gestMenuXml.CaricaSezioni(pMessage);
                        return (null);
                    }
                case CARICA_VOCI_MENU:
                    {
                        if (_gestMenuXml == null)
                        {
                            _gestMenuXml = new GestMenuXml();
                        }
                        _gestMenuXml.CaricaVoci(pMessage);
                        return (null);
                    }
                case CARICA_VOCI_SOTTOMENU:
                    {
                        if (_gestMenuXml == null)
                        {
                            _gestMenuXml = new GestMenuXml();
                        }
                        _gestMenuXml.CaricaSottomenu(pMessage);
                        return (null);
                    }
            }//switch 

            // The second service switch covers message boxes, list and text widgets, buttons,
            // forms, and inline answers such as the window handle, the screen width and the change
            // flags.
            switch (_service)
            {
                case BMESSAGEBOX:
                    {
                        if (_bMsgBox == null)
                        {
                            _bMsgBox = new BMsgBox();
                        }
                        return (_bMsgBox.ExecuteCommand(pMessage));
                    }
                case BLISTBOX:
                    {
                        if (_bLstBox == null)
                        {
                            _bLstBox = new BLstBox();
                        }
                        return (_bLstBox.ExecuteCommand(pMessage));
                    }
                case BTESTO:
                    {
                        if (_bTesto == null)
                        {
                            _bTesto = new BTesto();
                        }
                        return (_bTesto.ExecuteCommand(pMessage));
                    }
                case COMBO_BOX:
                    {
                        if (_cb == null)
                        {
                            _cb = new ComboBox();
                        }
                        return (_cb.ExecuteCommand(pMessage));
                    }
                case BPROGRESSBAR:
                    {
                        if (_bProgrBar == null)
                        {
                            _bProgrBar = new BProgressBar();
                        }
                        // The progress bar's result is checked for code 9. In that case, 9 is
                        // written into element 3 at the byte length element 3 already has, so the
                        // reply field keeps its size. Null is returned either way, so the caller
                        // sees the outcome only through the parameter array.
                        IOperationResult result = _bProgrBar.ExecuteCommand(pMessage);
                        if ((int)result.ResultCode == 9)
                        {
                            _parametri.SetValue(Utils.IntToBA(9, ((byte[])_parametri.GetValue(3)).Length), 3);
                            pMessage.AddParameter("pParameter", _parametri);
                        }
                        return (null);
                    }
                case BMESSAGEBOXEX:
                    {
                        if (_msgBoxEx == null)
                        {
                            _msgBoxEx = new BMsgBoxEx();
                        }
                        return (_msgBoxEx.ExecuteCommand(pMessage));
                    }
                    

                // Service 10 under function 60 creates buttons through BPulsant, unlike function
                // 10, which goes to Barchelp. The add and show services use the same BPulsant
                // instance.
                case PULS_CREAZIONE:
                    {
                        if (_bPulsant == null)
                        {
                            _bPulsant = new BPulsant();
                        }
                        return (_bPulsant.CreaPuls(pMessage));
                    }
                case PULS_AGGIUNTA:
                    {
                        if (_bPulsant == null)
                        {
                            _bPulsant = new BPulsant();
                        }
                        return (_bPulsant.AddPuls(pMessage));
                    }
                case PULS_VISUALIZZA:
                    {
                        if (_bPulsant == null)
                        {
                            _bPulsant = new BPulsant();
                        }
                        return (_bPulsant.VisualizzaPuls(pMessage));
                    }
                case WAIT_FORM:
                    {
                        if (_bwf == null)
                        {
                            _bwf = new BWaitForm();
                        }
                        return (_bwf.ExecuteCommand(pMessage));
                    }
                
                case OPEN_FILE_FORM:
                    {
                        if (_boff == null)
                        {
                            _boff = new BOpenFileForm();
                        }
                        return (_boff.ExecuteCommand(pMessage));
                    }
                case OPEN_FOLDER_VIEWER_FORM:
                    {
                        if (_bfv == null)
                        {
                            _bfv = new BFolderViewerForm();
                        }
                        return (_bfv.ExecuteCommand(pMessage));
                    }
                case FOLDER_BROWSER:
                    {
                        if (_fb == null)
                        {
                            _fb = new FolderBrowser();
                        }
                        return (_fb.ExecuteCommand(pMessage));
                    }
                case GET_HANDLE:
                    {
                        // Reads the owner of the main form, not the form itself. Its handle is
                        // converted to a 32-bit int, and that int's four bytes, in the machine's
                        // byte order, are stored in element 4.
                        Form mainForm = null;
                        mainForm = RenderFactory.GetMainRender().MainForm;
                        byte[] b = BitConverter.GetBytes((int)(mainForm).Owner.Handle);
                        _parametri.SetValue(b, 4);
                        pMessage.AddParameter("pParameter", _parametri);
                        return (null);
                    }
                case MOSTRA_MAIN_FORM:
                    {
                        string show = Utils.BAToString((byte[])_parametri.GetValue(4));

                        // The value is compared after ToUpper, so "s" and "S" both show the main
                        // form and start the main render. Any other value does nothing and never
                        // sets ShowMainForm back to false.
                        if (show.ToUpper().Equals("S"))
                        {
                            SIOParameter.ShowMainForm = true;
                            RenderFactory.GetMainRender().Start();
                        }
                        return (null);
                    }
                case RISOLUZIONE_VIDEO:
                    {
                        // The working area excludes taskbars and docked toolbars, and only its
                        // width is returned, written into element 3 at element 3's existing byte
                        // length. For example, a 1920-pixel-wide screen with a 60-pixel side
                        // taskbar reports 1860.
                        Rectangle workingArea = Screen.PrimaryScreen.WorkingArea;
                        _parametri.SetValue(Utils.IntToBA(workingArea.Width, ((byte[])_parametri.GetValue(3)).Length), 3);
                        pMessage.AddParameter("pParameter", _parametri);
                        return (null);
                    }
                case TESTA_VARIAZIONE:
                    {
                        string test = Utils.BAToString((byte[])_parametri.GetValue(4));
                        // The reply is the four-character text "0001" when the change flag is set
                        // and "0000" otherwise. It replaces element 3 whatever that element's
                        // previous length was.
                        if (SIOParameter.TestVariazione)
                        {
                            _parametri.SetValue(Utils.StringToBA("0001"), 3);
                        }
                        else
                        {
                            _parametri.SetValue(Utils.StringToBA("0000"), 3);
                        }
                        pMessage.AddParameter("pParameter", _parametri);
                        // The flag is cleared after the reply is set, so this reply still shows it.
                        if (test.ToUpper().Equals("S"))
                        {
                            SIOParameter.TestVariazione = false;
                        }
                        return (null);
                    }
                case TESTA_COLONNE:
                    {
                        string test = Utils.BAToString((byte[])_parametri.GetValue(4));
                        // Same pattern as TESTA_VARIAZIONE, applied to the column flag. The reply
                        // "0001" or "0000" is set first, and the flag is cleared only when element
                        // 4 is "S" in either case. Sending any other value reads the flag without
                        // clearing it.
                        if (SIOParameter.TestColonne)
                        {
                            _parametri.SetValue(Utils.StringToBA("0001"), 3);
                        }
                        else
                        {
                            _parametri.SetValue(Utils.StringToBA("0000"), 3);
                        }
                        pMessage.AddParameter("pParameter", _parametri);
                        if (test.ToUpper().Equals("S"))
                        {
                            SIOParameter.TestColonne = false;
                        }
                        return (null);
                    }
                case CAMBIA_VISUALIZZAZIONE:
                    {
                        // Flips the display mode on each call, so two calls in a row restore the
                        // original mode; no argument is read.
                        SIOParameter.ModalitaNostalgia = !SIOParameter.ModalitaNostalgia;
                        return (null);
                    }
                    
            }//switch 
            
            // Reached by any service code that neither switch matches.
            return (null);
        }
        /// <summary>
        /// Builds the title text from version, product and brand, and returns an empty string
        /// whenever no version is stored, whatever product and brand hold. For example, version
        /// "5.1", product "P" and brand "B" give "Rel. 5.1 - P - B"; an empty brand gives "Rel. 5.1
        /// - P".
        /// </summary>
        protected String GetHeader()
        {
            String name = String.Empty;
            if (!SIOParameter.ClientVersion.Equals(String.Empty))
                {
                    name += "Rel. ";
                    name += SIOParameter.ClientVersion;

                    if (!name.Equals(String.Empty))
                    {
                        name += " - ";
                    }
                    name += SIOParameter.ClientProduct;

                    // SIOParameter.GetBrand is called twice: once for the empty test and once to
                    // append the brand.
                    if (!SIOParameter.GetBrand().Equals(String.Empty))
                    {
                        if (!name.Equals(String.Empty))
                        {
                            name += " - ";
                        }
                        name += SIOParameter.GetBrand();

                    }
                }

                return name;
        }
        /// <summary>
        /// Drops every cached handler, so the next command of each kind constructs a fresh one. It
        /// does not touch SIOParameter or the per-instance fields, and it only sets references to
        /// null without disposing the handlers.
        /// </summary>
        public static void Reset()
        {
            _barchelp = null;
            _barchelpEcp = null;
            _lmb = null;
            _infoGrid = null;
            _gestMenuXml = null;            
            _bMsgBox = null;
            _bLstBox = null;
            _bTesto = null;
            _cb = null;
            _bProgrBar = null;
            _bPulsant = null;
            _bwf = null;
            _boff = null;
            _bfv = null;
            _lb = null;
            _image = null;
            _al = null;
            _go = null;
            _gc = null;
            _fp = null;
            _mxv = null;
            _gp = null;
            _infoGridCol = null;
            _infoGridRow = null;
            _gridAccept = null;
            _infoChart = null;
            _open = null;
            _close = null;
            _notify = null;
            _sc = null;
            _gt = null;
            _sec = null;
            _img = null;
            _gdgCell = null;
            _idgv = null;
            _gr = null;
            _fb = null;
            _su = null;
            _ctp = null;
            _msgBoxEx = null;
            _gPop = null;
            _gLl = null;
            _aa = null;
        }
    }
}
