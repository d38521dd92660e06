namespace VALLAREX.WginpixWrapper {
    /// <summary>
    ///   Classe di risorse fortemente tipizzata per la ricerca di stringhe localizzate e così via.
    /// </summary>
    // Questa classe è stata generata automaticamente dalla classe StronglyTypedResourceBuilder
    // tramite uno strumento quale ResGen o Visual Studio.
    // Per aggiungere o rimuovere un membro, modificare il file con estensione ResX ed eseguire nuovamente ResGen
    // con l'opzione /str oppure ricompilare il progetto VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Locale {
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Locale() {
        }
        
        /// <summary>
        ///   Restituisce l'istanza di ResourceManager nei cui cache viene memorizzata questa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("VALLAREX.WginpixWrapper.Locale", typeof(Locale).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Esegue l'override della proprietà CurrentUICulture del thread corrente per tutte le ricerche di risorse eseguite mediante questa classe di risorse fortemente tipizzata.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string _RESOURCE_DESCRIPTION {
            get {
                return ResourceManager.GetString("_RESOURCE_DESCRIPTION", resourceCulture);
            }
        }
        
        internal static string APPLICATION_TYPE_IMPORT {
            get {
                return ResourceManager.GetString("APPLICATION_TYPE_IMPORT", resourceCulture);
            }
        }
        
        internal static string CHECKINSTDONECLKOSRVKO {
            get {
                return ResourceManager.GetString("CHECKINSTDONECLKOSRVKO", resourceCulture);
            }
        }
        
        internal static string CHECKINSTDONECLKOSRVOK {
            get {
                return ResourceManager.GetString("CHECKINSTDONECLKOSRVOK", resourceCulture);
            }
        }
        
        internal static string CHECKINSTDONECLOKSRVKO {
            get {
                return ResourceManager.GetString("CHECKINSTDONECLOKSRVKO", resourceCulture);
            }
        }
        
        internal static string CHECKINSTDONEOK {
            get {
                return ResourceManager.GetString("CHECKINSTDONEOK", resourceCulture);
            }
        }
        
        internal static string CHECKINSTEXECUTION {
            get {
                return ResourceManager.GetString("CHECKINSTEXECUTION", resourceCulture);
            }
        }
        
        internal static string CHECKINSTRUN {
            get {
                return ResourceManager.GetString("CHECKINSTRUN", resourceCulture);
            }
        }
        
        internal static string CHECKINSTTITLE {
            get {
                return ResourceManager.GetString("CHECKINSTTITLE", resourceCulture);
            }
        }
        
        internal static string EXCEPTIONHANDLER_BUT_BTNDETAILSHIDE {
            get {
                return ResourceManager.GetString("EXCEPTIONHANDLER_BUT_BTNDETAILSHIDE", resourceCulture);
            }
        }
        
        internal static string EXCEPTIONHANDLER_BUT_BTNDETAILSSHOW {
            get {
                return ResourceManager.GetString("EXCEPTIONHANDLER_BUT_BTNDETAILSSHOW", resourceCulture);
            }
        }
        
        internal static string EXCEPTIONHANDLER_BUT_BTNOK {
            get {
                return ResourceManager.GetString("EXCEPTIONHANDLER_BUT_BTNOK", resourceCulture);
            }
        }
        
        internal static string EXCEPTIONHANDLER_LBL_BLOCKINGERROR {
            get {
                return ResourceManager.GetString("EXCEPTIONHANDLER_LBL_BLOCKINGERROR", resourceCulture);
            }
        }
        
        internal static string EXCEPTIONHANDLER_LBL_LBLDETAIL {
            get {
                return ResourceManager.GetString("EXCEPTIONHANDLER_LBL_LBLDETAIL", resourceCulture);
            }
        }
        
        internal static string EXCEPTIONHANDLER_LBL_LOSTSESSIONINFO {
            get {
                return ResourceManager.GetString("EXCEPTIONHANDLER_LBL_LOSTSESSIONINFO", resourceCulture);
            }
        }
        
        internal static string EXCEPTIONHANDLER_LBL_SENDINFO1 {
            get {
                return ResourceManager.GetString("EXCEPTIONHANDLER_LBL_SENDINFO1", resourceCulture);
            }
        }
        
        internal static string EXCEPTIONHANDLER_LBL_SENDINFO2 {
            get {
                return ResourceManager.GetString("EXCEPTIONHANDLER_LBL_SENDINFO2", resourceCulture);
            }
        }
        
        internal static string EXCEPTIONHANDLER_LBL_SENDINFO3 {
            get {
                return ResourceManager.GetString("EXCEPTIONHANDLER_LBL_SENDINFO3", resourceCulture);
            }
        }
        
        internal static string EXCEPTIONHANDLER_LBL_SENDINFO4 {
            get {
                return ResourceManager.GetString("EXCEPTIONHANDLER_LBL_SENDINFO4", resourceCulture);
            }
        }
        
        internal static string EXCEPTIONHANDLER_MBX_DATICOPIATICLIPBOARD {
            get {
                return ResourceManager.GetString("EXCEPTIONHANDLER_MBX_DATICOPIATICLIPBOARD", resourceCulture);
            }
        }
        
        internal static string EXCEPTIONHANDLER_TTT_COPYCLIPBOARD {
            get {
                return ResourceManager.GetString("EXCEPTIONHANDLER_TTT_COPYCLIPBOARD", resourceCulture);
            }
        }
        
        internal static string EXCEPTIONHANDLER_TXT_DATE {
            get {
                return ResourceManager.GetString("EXCEPTIONHANDLER_TXT_DATE", resourceCulture);
            }
        }
        
        internal static string FRMDEBUG_BTN_BTNCLIENTI {
            get {
                return ResourceManager.GetString("FRMDEBUG_BTN_BTNCLIENTI", resourceCulture);
            }
        }
        
        internal static string FRMDEBUG_BTN_BTNRPTLICENZE {
            get {
                return ResourceManager.GetString("FRMDEBUG_BTN_BTNRPTLICENZE", resourceCulture);
            }
        }
        
        internal static string FRMDEBUG_BTU_BTNCLOSE {
            get {
                return ResourceManager.GetString("FRMDEBUG_BTU_BTNCLOSE", resourceCulture);
            }
        }
        
        internal static string FRMDEBUG_BTU_BUTTON1 {
            get {
                return ResourceManager.GetString("FRMDEBUG_BTU_BUTTON1", resourceCulture);
            }
        }
        
        internal static string FRMDEBUG_BTU_BUTTON2 {
            get {
                return ResourceManager.GetString("FRMDEBUG_BTU_BUTTON2", resourceCulture);
            }
        }
        
        internal static string FRMDEBUG_BTU_BUTTON3 {
            get {
                return ResourceManager.GetString("FRMDEBUG_BTU_BUTTON3", resourceCulture);
            }
        }
        
        internal static string FRMDEBUG_BTU_BUTTON4 {
            get {
                return ResourceManager.GetString("FRMDEBUG_BTU_BUTTON4", resourceCulture);
            }
        }
        
        internal static string FRMDEBUG_BTU_BUTTON5 {
            get {
                return ResourceManager.GetString("FRMDEBUG_BTU_BUTTON5", resourceCulture);
            }
        }
        
        internal static string FRMDEBUG_BTU_BUTTON6 {
            get {
                return ResourceManager.GetString("FRMDEBUG_BTU_BUTTON6", resourceCulture);
            }
        }
        
        internal static string FRMDEBUG_BTU_BUTTON7 {
            get {
                return ResourceManager.GetString("FRMDEBUG_BTU_BUTTON7", resourceCulture);
            }
        }
        
        internal static string FRMDEBUG_BTU_BUTTON8 {
            get {
                return ResourceManager.GetString("FRMDEBUG_BTU_BUTTON8", resourceCulture);
            }
        }
        
        internal static string FRMDEBUG_BTU_BUTTON9 {
            get {
                return ResourceManager.GetString("FRMDEBUG_BTU_BUTTON9", resourceCulture);
            }
        }
        
        internal static string FRMDEBUG_CKB_CHKATTIVITA {
            get {
                return ResourceManager.GetString("FRMDEBUG_CKB_CHKATTIVITA", resourceCulture);
            }
        }
        
        internal static string FRMDEBUG_CKB_CHKDETTMODELLI {
            get {
                return ResourceManager.GetString("FRMDEBUG_CKB_CHKDETTMODELLI", resourceCulture);
            }
        }
        
        internal static string FRMDEBUG_CKB_CHKMOVIMENTI {
            get {
                return ResourceManager.GetString("FRMDEBUG_CKB_CHKMOVIMENTI", resourceCulture);
            }
        }
        
        internal static string FRMDEBUG_CWF_LETTURADATI {
            get {
                return ResourceManager.GetString("FRMDEBUG_CWF_LETTURADATI", resourceCulture);
            }
        }
        
        internal static string FRMDEBUG_CWF_STARTREPORT {
            get {
                return ResourceManager.GetString("FRMDEBUG_CWF_STARTREPORT", resourceCulture);
            }
        }
        
        internal static string FRMDEBUG_FRM_CAPTION {
            get {
                return ResourceManager.GetString("FRMDEBUG_FRM_CAPTION", resourceCulture);
            }
        }
        
        internal static string FRMDEBUG_GBX_GROUPBOX1 {
            get {
                return ResourceManager.GetString("FRMDEBUG_GBX_GROUPBOX1", resourceCulture);
            }
        }
        
        internal static string FRMDEBUG_GBX_GROUPBOX2 {
            get {
                return ResourceManager.GetString("FRMDEBUG_GBX_GROUPBOX2", resourceCulture);
            }
        }
        
        internal static string FRMDEBUG_MBX_NOSERVIZIO {
            get {
                return ResourceManager.GetString("FRMDEBUG_MBX_NOSERVIZIO", resourceCulture);
            }
        }
        
        internal static string FRMDEBUG_MBX_STOPREPORT {
            get {
                return ResourceManager.GetString("FRMDEBUG_MBX_STOPREPORT", resourceCulture);
            }
        }
        
        internal static string FRMMAIN_BUT_TBNCLOSE {
            get {
                return ResourceManager.GetString("FRMMAIN_BUT_TBNCLOSE", resourceCulture);
            }
        }
        
        internal static string FRMMAIN_FRM_CAPTION {
            get {
                return ResourceManager.GetString("FRMMAIN_FRM_CAPTION", resourceCulture);
            }
        }
        
        internal static string FRMMAIN_GBX_GROUPBOX1 {
            get {
                return ResourceManager.GetString("FRMMAIN_GBX_GROUPBOX1", resourceCulture);
            }
        }
        
        internal static string FRMMAIN_GBX_GROUPBOX2 {
            get {
                return ResourceManager.GetString("FRMMAIN_GBX_GROUPBOX2", resourceCulture);
            }
        }
        
        internal static string FRMMAIN_GBX_GROUPBOX3 {
            get {
                return ResourceManager.GetString("FRMMAIN_GBX_GROUPBOX3", resourceCulture);
            }
        }
        
        internal static string FRMMAIN_GBX_GROUPBOX4 {
            get {
                return ResourceManager.GetString("FRMMAIN_GBX_GROUPBOX4", resourceCulture);
            }
        }
        
        internal static string FRMMAIN_LBL_LABEL1 {
            get {
                return ResourceManager.GetString("FRMMAIN_LBL_LABEL1", resourceCulture);
            }
        }
        
        internal static string FRMMAIN_LBL_LABEL10 {
            get {
                return ResourceManager.GetString("FRMMAIN_LBL_LABEL10", resourceCulture);
            }
        }
        
        internal static string FRMMAIN_LBL_LABEL11 {
            get {
                return ResourceManager.GetString("FRMMAIN_LBL_LABEL11", resourceCulture);
            }
        }
        
        internal static string FRMMAIN_LBL_LABEL12 {
            get {
                return ResourceManager.GetString("FRMMAIN_LBL_LABEL12", resourceCulture);
            }
        }
        
        internal static string FRMMAIN_LBL_LABEL13 {
            get {
                return ResourceManager.GetString("FRMMAIN_LBL_LABEL13", resourceCulture);
            }
        }
        
        internal static string FRMMAIN_LBL_LABEL14 {
            get {
                return ResourceManager.GetString("FRMMAIN_LBL_LABEL14", resourceCulture);
            }
        }
        
        internal static string FRMMAIN_LBL_LABEL15 {
            get {
                return ResourceManager.GetString("FRMMAIN_LBL_LABEL15", resourceCulture);
            }
        }
        
        internal static string FRMMAIN_LBL_LABEL16 {
            get {
                return ResourceManager.GetString("FRMMAIN_LBL_LABEL16", resourceCulture);
            }
        }
        
        internal static string FRMMAIN_LBL_LABEL17 {
            get {
                return ResourceManager.GetString("FRMMAIN_LBL_LABEL17", resourceCulture);
            }
        }
        
        internal static string FRMMAIN_LBL_LABEL18 {
            get {
                return ResourceManager.GetString("FRMMAIN_LBL_LABEL18", resourceCulture);
            }
        }
        
        internal static string FRMMAIN_LBL_LABEL19 {
            get {
                return ResourceManager.GetString("FRMMAIN_LBL_LABEL19", resourceCulture);
            }
        }
        
        internal static string FRMMAIN_LBL_LABEL2 {
            get {
                return ResourceManager.GetString("FRMMAIN_LBL_LABEL2", resourceCulture);
            }
        }
        
        internal static string FRMMAIN_LBL_LABEL20 {
            get {
                return ResourceManager.GetString("FRMMAIN_LBL_LABEL20", resourceCulture);
            }
        }
        
        internal static string FRMMAIN_LBL_LABEL21 {
            get {
                return ResourceManager.GetString("FRMMAIN_LBL_LABEL21", resourceCulture);
            }
        }
        
        internal static string FRMMAIN_LBL_LABEL3 {
            get {
                return ResourceManager.GetString("FRMMAIN_LBL_LABEL3", resourceCulture);
            }
        }
        
        internal static string FRMMAIN_LBL_LABEL4 {
            get {
                return ResourceManager.GetString("FRMMAIN_LBL_LABEL4", resourceCulture);
            }
        }
        
        internal static string FRMMAIN_LBL_LABEL5 {
            get {
                return ResourceManager.GetString("FRMMAIN_LBL_LABEL5", resourceCulture);
            }
        }
        
        internal static string FRMMAIN_LBL_LABEL6 {
            get {
                return ResourceManager.GetString("FRMMAIN_LBL_LABEL6", resourceCulture);
            }
        }
        
        internal static string FRMMAIN_LBL_LABEL7 {
            get {
                return ResourceManager.GetString("FRMMAIN_LBL_LABEL7", resourceCulture);
            }
        }
        
        internal static string FRMMAIN_LBL_LABEL8 {
            get {
                return ResourceManager.GetString("FRMMAIN_LBL_LABEL8", resourceCulture);
            }
        }
        
        internal static string FRMMAIN_LBL_LABEL9 {
            get {
                return ResourceManager.GetString("FRMMAIN_LBL_LABEL9", resourceCulture);
            }
        }
        
        internal static string FRMMAIN_MBX_AGGIORNAMENTO {
            get {
                return ResourceManager.GetString("FRMMAIN_MBX_AGGIORNAMENTO", resourceCulture);
            }
        }
        
        internal static string FRMMAIN_MBX_APPNOPREVISTA {
            get {
                return ResourceManager.GetString("FRMMAIN_MBX_APPNOPREVISTA", resourceCulture);
            }
        }
        
        internal static string FRMMAIN_MBX_FUTUROIMPL {
            get {
                return ResourceManager.GetString("FRMMAIN_MBX_FUTUROIMPL", resourceCulture);
            }
        }
        
        internal static string FRMMAIN_MBX_NOSERVIZIO {
            get {
                return ResourceManager.GetString("FRMMAIN_MBX_NOSERVIZIO", resourceCulture);
            }
        }
        
        internal static string GESTSTUIMPORTEXCEL_OFD_OPENFILED {
            get {
                return ResourceManager.GetString("GESTSTUIMPORTEXCEL_OFD_OPENFILED", resourceCulture);
            }
        }
        
        internal static string LICENSEDATAMANAGER_LBL_LBLDESCINFONPOSTIL {
            get {
                return ResourceManager.GetString("LICENSEDATAMANAGER_LBL_LBLDESCINFONPOSTIL", resourceCulture);
            }
        }
        
        internal static string OUTLOOKMSG_BUT_BTNESCI {
            get {
                return ResourceManager.GetString("OUTLOOKMSG_BUT_BTNESCI", resourceCulture);
            }
        }
        
        internal static string OUTLOOKMSG_BUT_BTNSALVA {
            get {
                return ResourceManager.GetString("OUTLOOKMSG_BUT_BTNSALVA", resourceCulture);
            }
        }
        
        internal static string OUTLOOKMSG_GBX_UIGBMESSAGGI {
            get {
                return ResourceManager.GetString("OUTLOOKMSG_GBX_UIGBMESSAGGI", resourceCulture);
            }
        }
        
        internal static string OUTLOOKMSG_GBX_UIGBSELEZIONE {
            get {
                return ResourceManager.GetString("OUTLOOKMSG_GBX_UIGBSELEZIONE", resourceCulture);
            }
        }
        
        internal static string OUTLOOKMSG_GRD_COL_GRDEMAIL_A {
            get {
                return ResourceManager.GetString("OUTLOOKMSG_GRD_COL_GRDEMAIL_A", resourceCulture);
            }
        }
        
        internal static string OUTLOOKMSG_GRD_COL_GRDEMAIL_DA {
            get {
                return ResourceManager.GetString("OUTLOOKMSG_GRD_COL_GRDEMAIL_DA", resourceCulture);
            }
        }
        
        internal static string OUTLOOKMSG_GRD_COL_GRDEMAIL_DATA {
            get {
                return ResourceManager.GetString("OUTLOOKMSG_GRD_COL_GRDEMAIL_DATA", resourceCulture);
            }
        }
        
        internal static string OUTLOOKMSG_GRD_COL_GRDEMAIL_SALVATO {
            get {
                return ResourceManager.GetString("OUTLOOKMSG_GRD_COL_GRDEMAIL_SALVATO", resourceCulture);
            }
        }
        
        internal static string OUTLOOKMSG_GRD_COL_GRDEMAIL_SOGGETTO {
            get {
                return ResourceManager.GetString("OUTLOOKMSG_GRD_COL_GRDEMAIL_SOGGETTO", resourceCulture);
            }
        }
        
        internal static string OUTLOOKMSG_LBL_LABEL1 {
            get {
                return ResourceManager.GetString("OUTLOOKMSG_LBL_LABEL1", resourceCulture);
            }
        }
        
        internal static string OUTLOOKMSG_LBL_LABEL10 {
            get {
                return ResourceManager.GetString("OUTLOOKMSG_LBL_LABEL10", resourceCulture);
            }
        }
        
        internal static string OUTLOOKMSG_LBL_LABEL2 {
            get {
                return ResourceManager.GetString("OUTLOOKMSG_LBL_LABEL2", resourceCulture);
            }
        }
        
        internal static string OUTLOOKMSG_LBL_LABEL5 {
            get {
                return ResourceManager.GetString("OUTLOOKMSG_LBL_LABEL5", resourceCulture);
            }
        }
        
        internal static string OUTLOOKMSG_MBX_CATALOGAZIONEOUTLOOK {
            get {
                return ResourceManager.GetString("OUTLOOKMSG_MBX_CATALOGAZIONEOUTLOOK", resourceCulture);
            }
        }
        
        internal static string OUTLOOKMSG_MBX_ERRCARICAATTIVITA {
            get {
                return ResourceManager.GetString("OUTLOOKMSG_MBX_ERRCARICAATTIVITA", resourceCulture);
            }
        }
        
        internal static string OUTLOOKMSG_MBX_ERRCARICALAVORO {
            get {
                return ResourceManager.GetString("OUTLOOKMSG_MBX_ERRCARICALAVORO", resourceCulture);
            }
        }
        
        internal static string OUTLOOKMSG_MBX_ERRCARICAPT {
            get {
                return ResourceManager.GetString("OUTLOOKMSG_MBX_ERRCARICAPT", resourceCulture);
            }
        }
        
        internal static string OUTLOOKMSG_MBX_ERRLETTURAMSG {
            get {
                return ResourceManager.GetString("OUTLOOKMSG_MBX_ERRLETTURAMSG", resourceCulture);
            }
        }
        
        internal static string OUTLOOKMSG_MBX_ERRNOMAILSEL {
            get {
                return ResourceManager.GetString("OUTLOOKMSG_MBX_ERRNOMAILSEL", resourceCulture);
            }
        }
        
        internal static string OUTLOOKMSG_MBX_ERRSALVAMSG {
            get {
                return ResourceManager.GetString("OUTLOOKMSG_MBX_ERRSALVAMSG", resourceCulture);
            }
        }
        
        internal static string OUTLOOKMSG_MBX_SELEZPRATICA {
            get {
                return ResourceManager.GetString("OUTLOOKMSG_MBX_SELEZPRATICA", resourceCulture);
            }
        }
        
        internal static string OUTLOOKMSG_PUPW_PUDTEXT {
            get {
                return ResourceManager.GetString("OUTLOOKMSG_PUPW_PUDTEXT", resourceCulture);
            }
        }
        
        internal static string RPTLICENSE_MSG_CHIAVE {
            get {
                return ResourceManager.GetString("RPTLICENSE_MSG_CHIAVE", resourceCulture);
            }
        }
        
        internal static string RPTLICENSE_MSG_CLIENTE {
            get {
                return ResourceManager.GetString("RPTLICENSE_MSG_CLIENTE", resourceCulture);
            }
        }
        
        internal static string RPTLICENSE_MSG_DATAATTIVAZIONE {
            get {
                return ResourceManager.GetString("RPTLICENSE_MSG_DATAATTIVAZIONE", resourceCulture);
            }
        }
        
        internal static string RPTLICENSE_MSG_DATAATTIVAZIONECOL {
            get {
                return ResourceManager.GetString("RPTLICENSE_MSG_DATAATTIVAZIONECOL", resourceCulture);
            }
        }
        
        internal static string RPTLICENSE_MSG_DATAREPORT {
            get {
                return ResourceManager.GetString("RPTLICENSE_MSG_DATAREPORT", resourceCulture);
            }
        }
        
        internal static string RPTLICENSE_MSG_DESCRIZIONE {
            get {
                return ResourceManager.GetString("RPTLICENSE_MSG_DESCRIZIONE", resourceCulture);
            }
        }
        
        internal static string RPTLICENSE_MSG_MODULO {
            get {
                return ResourceManager.GetString("RPTLICENSE_MSG_MODULO", resourceCulture);
            }
        }
        
        internal static string RPTLICENSE_MSG_NR {
            get {
                return ResourceManager.GetString("RPTLICENSE_MSG_NR", resourceCulture);
            }
        }
        
        internal static string RPTLICENSE_MSG_PAGINA {
            get {
                return ResourceManager.GetString("RPTLICENSE_MSG_PAGINA", resourceCulture);
            }
        }
        
        internal static string RPTLICENSE_MSG_QUANTITA {
            get {
                return ResourceManager.GetString("RPTLICENSE_MSG_QUANTITA", resourceCulture);
            }
        }
        
        internal static string RPTLICENSE_MSG_RIEPILOGOPRODOTTO {
            get {
                return ResourceManager.GetString("RPTLICENSE_MSG_RIEPILOGOPRODOTTO", resourceCulture);
            }
        }
        
        internal static string RPTLICENSE_MSG_STATOLICENZA {
            get {
                return ResourceManager.GetString("RPTLICENSE_MSG_STATOLICENZA", resourceCulture);
            }
        }
        
        internal static string RPTLICENSE_MSG_TIPO {
            get {
                return ResourceManager.GetString("RPTLICENSE_MSG_TIPO", resourceCulture);
            }
        }
        
        internal static string RUNADDON_MBX_ERRLOCK {
            get {
                return ResourceManager.GetString("RUNADDON_MBX_ERRLOCK", resourceCulture);
            }
        }
        
        internal static string RUNADDON_TXT_EXIT {
            get {
                return ResourceManager.GetString("RUNADDON_TXT_EXIT", resourceCulture);
            }
        }
        
        internal static string RUNBACKUP_BUT_BTNESCI {
            get {
                return ResourceManager.GetString("RUNBACKUP_BUT_BTNESCI", resourceCulture);
            }
        }
        
        internal static string RUNBACKUP_BUT_BTNESEGUI {
            get {
                return ResourceManager.GetString("RUNBACKUP_BUT_BTNESEGUI", resourceCulture);
            }
        }
        
        internal static string RUNBACKUP_CWF_ESECUZIONEBACKUP {
            get {
                return ResourceManager.GetString("RUNBACKUP_CWF_ESECUZIONEBACKUP", resourceCulture);
            }
        }
        
        internal static string RUNBACKUP_FRM_TEXT {
            get {
                return ResourceManager.GetString("RUNBACKUP_FRM_TEXT", resourceCulture);
            }
        }
        
        internal static string RUNBACKUP_LBL_LABEL1 {
            get {
                return ResourceManager.GetString("RUNBACKUP_LBL_LABEL1", resourceCulture);
            }
        }
        
        internal static string RUNBACKUP_LBL_LABEL2 {
            get {
                return ResourceManager.GetString("RUNBACKUP_LBL_LABEL2", resourceCulture);
            }
        }
        
        internal static string RUNBACKUP_LBL_LABEL3 {
            get {
                return ResourceManager.GetString("RUNBACKUP_LBL_LABEL3", resourceCulture);
            }
        }
        
        internal static string RUNBACKUP_LBL_LABEL4 {
            get {
                return ResourceManager.GetString("RUNBACKUP_LBL_LABEL4", resourceCulture);
            }
        }
        
        internal static string RUNBACKUP_LBL_LABEL5 {
            get {
                return ResourceManager.GetString("RUNBACKUP_LBL_LABEL5", resourceCulture);
            }
        }
        
        internal static string RUNBACKUP_LBL_LABEL6 {
            get {
                return ResourceManager.GetString("RUNBACKUP_LBL_LABEL6", resourceCulture);
            }
        }
        
        internal static string RUNBACKUP_LBL_LABEL7 {
            get {
                return ResourceManager.GetString("RUNBACKUP_LBL_LABEL7", resourceCulture);
            }
        }
        
        internal static string RUNBACKUP_LBL_LABEL8 {
            get {
                return ResourceManager.GetString("RUNBACKUP_LBL_LABEL8", resourceCulture);
            }
        }
        
        internal static string RUNBACKUP_MBX_ERRNOBACKUP {
            get {
                return ResourceManager.GetString("RUNBACKUP_MBX_ERRNOBACKUP", resourceCulture);
            }
        }
        
        internal static string RUNBACKUP_MBX_ESEGUIREBACKUP {
            get {
                return ResourceManager.GetString("RUNBACKUP_MBX_ESEGUIREBACKUP", resourceCulture);
            }
        }
        
        internal static string RUNBACKUP_MBX_FINEBACKUP {
            get {
                return ResourceManager.GetString("RUNBACKUP_MBX_FINEBACKUP", resourceCulture);
            }
        }
        
        internal static string RUNCHAT_BUT_BTNESCI {
            get {
                return ResourceManager.GetString("RUNCHAT_BUT_BTNESCI", resourceCulture);
            }
        }
        
        internal static string RUNCHAT_BUT_BTNESEGUI {
            get {
                return ResourceManager.GetString("RUNCHAT_BUT_BTNESEGUI", resourceCulture);
            }
        }
        
        internal static string RUNCHAT_FRM_TEXT {
            get {
                return ResourceManager.GetString("RUNCHAT_FRM_TEXT", resourceCulture);
            }
        }
        
        internal static string RUNCHAT_LBL_LABEL1 {
            get {
                return ResourceManager.GetString("RUNCHAT_LBL_LABEL1", resourceCulture);
            }
        }
        
        internal static string RUNCOSMO_BUT_BTNESCI {
            get {
                return ResourceManager.GetString("RUNCOSMO_BUT_BTNESCI", resourceCulture);
            }
        }
        
        internal static string RUNCOSMO_BUT_BTNESEGUI {
            get {
                return ResourceManager.GetString("RUNCOSMO_BUT_BTNESEGUI", resourceCulture);
            }
        }
        
        internal static string RUNCOSMO_FRM_TEXT {
            get {
                return ResourceManager.GetString("RUNCOSMO_FRM_TEXT", resourceCulture);
            }
        }
        
        internal static string RUNCOSMO_LBL_LABEL1 {
            get {
                return ResourceManager.GetString("RUNCOSMO_LBL_LABEL1", resourceCulture);
            }
        }
        
        internal static string RUNCOSMO_LBL_LABEL2 {
            get {
                return ResourceManager.GetString("RUNCOSMO_LBL_LABEL2", resourceCulture);
            }
        }
        
        internal static string RUNCOSMO_LBL_LABEL3 {
            get {
                return ResourceManager.GetString("RUNCOSMO_LBL_LABEL3", resourceCulture);
            }
        }
        
        internal static string RUNCOSMO_LBL_LABEL4 {
            get {
                return ResourceManager.GetString("RUNCOSMO_LBL_LABEL4", resourceCulture);
            }
        }
        
        internal static string RUNCOSMO_LBL_LABEL5 {
            get {
                return ResourceManager.GetString("RUNCOSMO_LBL_LABEL5", resourceCulture);
            }
        }
        
        internal static string RUNCOSMO_LBL_LABEL6 {
            get {
                return ResourceManager.GetString("RUNCOSMO_LBL_LABEL6", resourceCulture);
            }
        }
        
        internal static string RUNCOSMO_LBL_LABEL7 {
            get {
                return ResourceManager.GetString("RUNCOSMO_LBL_LABEL7", resourceCulture);
            }
        }
        
        internal static string RUNCOSMO_LBL_LABEL8 {
            get {
                return ResourceManager.GetString("RUNCOSMO_LBL_LABEL8", resourceCulture);
            }
        }
        
        internal static string RUNCOSMO_LBL_LABEL9 {
            get {
                return ResourceManager.GetString("RUNCOSMO_LBL_LABEL9", resourceCulture);
            }
        }
        
        internal static string RUNCOSMO_MBX_ERRAUTENTICAOPERATORE {
            get {
                return ResourceManager.GetString("RUNCOSMO_MBX_ERRAUTENTICAOPERATORE", resourceCulture);
            }
        }
        
        internal static string RUNCOSMO_MBX_ERRBAGGDOS {
            get {
                return ResourceManager.GetString("RUNCOSMO_MBX_ERRBAGGDOS", resourceCulture);
            }
        }
        
        internal static string runDllCobol_BUT_btnEsci {
            get {
                return ResourceManager.GetString("runDllCobol_BUT_btnEsci", resourceCulture);
            }
        }
        
        internal static string runDllCobol_BUT_btnEsegui {
            get {
                return ResourceManager.GetString("runDllCobol_BUT_btnEsegui", resourceCulture);
            }
        }
        
        internal static string runDllCobol_FRM_Text {
            get {
                return ResourceManager.GetString("runDllCobol_FRM_Text", resourceCulture);
            }
        }
        
        internal static string runDllCobol_LBL_label2 {
            get {
                return ResourceManager.GetString("runDllCobol_LBL_label2", resourceCulture);
            }
        }
        
        internal static string runDllCobol_LBL_label3 {
            get {
                return ResourceManager.GetString("runDllCobol_LBL_label3", resourceCulture);
            }
        }
        
        internal static string runDllCobol_LBL_label4 {
            get {
                return ResourceManager.GetString("runDllCobol_LBL_label4", resourceCulture);
            }
        }
        
        internal static string runDllCobol_LBL_label5 {
            get {
                return ResourceManager.GetString("runDllCobol_LBL_label5", resourceCulture);
            }
        }
        
        internal static string runDllCobol_LBL_label6 {
            get {
                return ResourceManager.GetString("runDllCobol_LBL_label6", resourceCulture);
            }
        }
        
        internal static string runDllCobol_LBL_label8 {
            get {
                return ResourceManager.GetString("runDllCobol_LBL_label8", resourceCulture);
            }
        }
        
        internal static string runDllCobol_MBX_ErrOperatore {
            get {
                return ResourceManager.GetString("runDllCobol_MBX_ErrOperatore", resourceCulture);
            }
        }
        
        internal static string runDllCobol_MBX_EseguirePrg {
            get {
                return ResourceManager.GetString("runDllCobol_MBX_EseguirePrg", resourceCulture);
            }
        }
        
        internal static string RUNIMPORT_BUT_BTNESCI {
            get {
                return ResourceManager.GetString("RUNIMPORT_BUT_BTNESCI", resourceCulture);
            }
        }
        
        internal static string RUNIMPORT_BUT_BTNESEGUI {
            get {
                return ResourceManager.GetString("RUNIMPORT_BUT_BTNESEGUI", resourceCulture);
            }
        }
        
        internal static string RUNIMPORT_FRM_TEXT {
            get {
                return ResourceManager.GetString("RUNIMPORT_FRM_TEXT", resourceCulture);
            }
        }
        
        internal static string RUNIMPORT_LBL_LABEL1 {
            get {
                return ResourceManager.GetString("RUNIMPORT_LBL_LABEL1", resourceCulture);
            }
        }
        
        internal static string RUNIMPORT_LBL_LABEL2 {
            get {
                return ResourceManager.GetString("RUNIMPORT_LBL_LABEL2", resourceCulture);
            }
        }
        
        internal static string RUNIMPORT_LBL_LABEL3 {
            get {
                return ResourceManager.GetString("RUNIMPORT_LBL_LABEL3", resourceCulture);
            }
        }
        
        internal static string RUNIMPORT_MBX_AGGIORNAMENTO {
            get {
                return ResourceManager.GetString("RUNIMPORT_MBX_AGGIORNAMENTO", resourceCulture);
            }
        }
        
        internal static string RUNIMPORT_MBX_ENDPROC {
            get {
                return ResourceManager.GetString("RUNIMPORT_MBX_ENDPROC", resourceCulture);
            }
        }
        
        internal static string RUNIMPORT_MBX_ERRNOFOUNDSERVER {
            get {
                return ResourceManager.GetString("RUNIMPORT_MBX_ERRNOFOUNDSERVER", resourceCulture);
            }
        }
        
        internal static string RUNIMPORT_MBX_ERRNOIMPCHIUDERE {
            get {
                return ResourceManager.GetString("RUNIMPORT_MBX_ERRNOIMPCHIUDERE", resourceCulture);
            }
        }
        
        internal static string RUNIMPORT_MBX_ERRNOIMPPROCEDERE {
            get {
                return ResourceManager.GetString("RUNIMPORT_MBX_ERRNOIMPPROCEDERE", resourceCulture);
            }
        }
        
        internal static string RUNIMPORT_MBX_ERRNOMEFILE {
            get {
                return ResourceManager.GetString("RUNIMPORT_MBX_ERRNOMEFILE", resourceCulture);
            }
        }
        
        internal static string RUNIMPORT_MBX_ERRNOMELOGFILE {
            get {
                return ResourceManager.GetString("RUNIMPORT_MBX_ERRNOMELOGFILE", resourceCulture);
            }
        }
        
        internal static string RUNIMPORT_OFD_FILTER {
            get {
                return ResourceManager.GetString("RUNIMPORT_OFD_FILTER", resourceCulture);
            }
        }
        
        internal static string RUNINPORTSTUDIO_BUT_IMPORTFILE {
            get {
                return ResourceManager.GetString("RUNINPORTSTUDIO_BUT_IMPORTFILE", resourceCulture);
            }
        }
        
        internal static string RUNINPORTSTUDIO_LBL_IMPORTFILE {
            get {
                return ResourceManager.GetString("RUNINPORTSTUDIO_LBL_IMPORTFILE", resourceCulture);
            }
        }
        
        internal static string RUNINPORTSTUDIO_MBX_ERRINSERT {
            get {
                return ResourceManager.GetString("RUNINPORTSTUDIO_MBX_ERRINSERT", resourceCulture);
            }
        }
        
        internal static string RUNINPORTSTUDIO_OPENFILE {
            get {
                return ResourceManager.GetString("RUNINPORTSTUDIO_OPENFILE", resourceCulture);
            }
        }
        
        internal static string RUNKEY_BUT_BTNESCI {
            get {
                return ResourceManager.GetString("RUNKEY_BUT_BTNESCI", resourceCulture);
            }
        }
        
        internal static string RUNKEY_FRM_TEXT {
            get {
                return ResourceManager.GetString("RUNKEY_FRM_TEXT", resourceCulture);
            }
        }
        
        internal static string RUNKEY_GBX_GROUPBOX1 {
            get {
                return ResourceManager.GetString("RUNKEY_GBX_GROUPBOX1", resourceCulture);
            }
        }
        
        internal static string RUNKEY_GBX_GROUPBOX2 {
            get {
                return ResourceManager.GetString("RUNKEY_GBX_GROUPBOX2", resourceCulture);
            }
        }
        
        internal static string RUNKEY_GBX_GROUPBOX3 {
            get {
                return ResourceManager.GetString("RUNKEY_GBX_GROUPBOX3", resourceCulture);
            }
        }
        
        internal static string RUNKEY_LBL_LABEL1 {
            get {
                return ResourceManager.GetString("RUNKEY_LBL_LABEL1", resourceCulture);
            }
        }
        
        internal static string RUNKEY_LBL_LABEL10 {
            get {
                return ResourceManager.GetString("RUNKEY_LBL_LABEL10", resourceCulture);
            }
        }
        
        internal static string RUNKEY_LBL_LABEL11 {
            get {
                return ResourceManager.GetString("RUNKEY_LBL_LABEL11", resourceCulture);
            }
        }
        
        internal static string RUNKEY_LBL_LABEL12 {
            get {
                return ResourceManager.GetString("RUNKEY_LBL_LABEL12", resourceCulture);
            }
        }
        
        internal static string RUNKEY_LBL_LABEL13 {
            get {
                return ResourceManager.GetString("RUNKEY_LBL_LABEL13", resourceCulture);
            }
        }
        
        internal static string RUNKEY_LBL_LABEL16 {
            get {
                return ResourceManager.GetString("RUNKEY_LBL_LABEL16", resourceCulture);
            }
        }
        
        internal static string RUNKEY_LBL_LABEL17 {
            get {
                return ResourceManager.GetString("RUNKEY_LBL_LABEL17", resourceCulture);
            }
        }
        
        internal static string RUNKEY_LBL_LABEL18 {
            get {
                return ResourceManager.GetString("RUNKEY_LBL_LABEL18", resourceCulture);
            }
        }
        
        internal static string RUNKEY_LBL_LABEL19 {
            get {
                return ResourceManager.GetString("RUNKEY_LBL_LABEL19", resourceCulture);
            }
        }
        
        internal static string RUNKEY_LBL_LABEL2 {
            get {
                return ResourceManager.GetString("RUNKEY_LBL_LABEL2", resourceCulture);
            }
        }
        
        internal static string RUNKEY_LBL_LABEL20 {
            get {
                return ResourceManager.GetString("RUNKEY_LBL_LABEL20", resourceCulture);
            }
        }
        
        internal static string RUNKEY_LBL_LABEL21 {
            get {
                return ResourceManager.GetString("RUNKEY_LBL_LABEL21", resourceCulture);
            }
        }
        
        internal static string RUNKEY_LBL_LABEL22 {
            get {
                return ResourceManager.GetString("RUNKEY_LBL_LABEL22", resourceCulture);
            }
        }
        
        internal static string RUNKEY_LBL_LABEL3 {
            get {
                return ResourceManager.GetString("RUNKEY_LBL_LABEL3", resourceCulture);
            }
        }
        
        internal static string RUNKEY_LBL_LABEL4 {
            get {
                return ResourceManager.GetString("RUNKEY_LBL_LABEL4", resourceCulture);
            }
        }
        
        internal static string RUNKEY_LBL_LABEL5 {
            get {
                return ResourceManager.GetString("RUNKEY_LBL_LABEL5", resourceCulture);
            }
        }
        
        internal static string RUNKEY_LBL_LABEL6 {
            get {
                return ResourceManager.GetString("RUNKEY_LBL_LABEL6", resourceCulture);
            }
        }
        
        internal static string RUNKEY_LBL_LABEL7 {
            get {
                return ResourceManager.GetString("RUNKEY_LBL_LABEL7", resourceCulture);
            }
        }
        
        internal static string RUNKEY_LBL_LABEL8 {
            get {
                return ResourceManager.GetString("RUNKEY_LBL_LABEL8", resourceCulture);
            }
        }
        
        internal static string RUNKEY_LBL_LABEL9 {
            get {
                return ResourceManager.GetString("RUNKEY_LBL_LABEL9", resourceCulture);
            }
        }
        
        internal static string RUNKEY_MBX_NOCHIAVE {
            get {
                return ResourceManager.GetString("RUNKEY_MBX_NOCHIAVE", resourceCulture);
            }
        }
        
        internal static string RUNKEY_MBX_NOCHIAVEHW {
            get {
                return ResourceManager.GetString("RUNKEY_MBX_NOCHIAVEHW", resourceCulture);
            }
        }
        
        internal static string RUNKEY_MBX_NOLICENSE {
            get {
                return ResourceManager.GetString("RUNKEY_MBX_NOLICENSE", resourceCulture);
            }
        }
        
        internal static string RUNKEY_MBX_NONDISPONIBILE {
            get {
                return ResourceManager.GetString("RUNKEY_MBX_NONDISPONIBILE", resourceCulture);
            }
        }
        
        internal static string RUNKEY_MBX_NOSERVIZIODISPONIBILE {
            get {
                return ResourceManager.GetString("RUNKEY_MBX_NOSERVIZIODISPONIBILE", resourceCulture);
            }
        }
        
        internal static string RUNKEY_MBX_OPERAZIONETERMINATA {
            get {
                return ResourceManager.GetString("RUNKEY_MBX_OPERAZIONETERMINATA", resourceCulture);
            }
        }
        
        internal static string RUNLICENSE_CFW_ATTESA {
            get {
                return ResourceManager.GetString("RUNLICENSE_CFW_ATTESA", resourceCulture);
            }
        }
        
        internal static string RUNLICENSE_CFW_ATTESATITOLO {
            get {
                return ResourceManager.GetString("RUNLICENSE_CFW_ATTESATITOLO", resourceCulture);
            }
        }
        
        internal static string RUNLICENSE_CFW_CARICAMENTO {
            get {
                return ResourceManager.GetString("RUNLICENSE_CFW_CARICAMENTO", resourceCulture);
            }
        }
        
        internal static string RUNLICENSE_FRM_TEXT {
            get {
                return ResourceManager.GetString("RUNLICENSE_FRM_TEXT", resourceCulture);
            }
        }
        
        internal static string RUNLICENSE_LBL_CODICEATTIVAZIONE {
            get {
                return ResourceManager.GetString("RUNLICENSE_LBL_CODICEATTIVAZIONE", resourceCulture);
            }
        }
        
        internal static string RUNLICENSE_MBX_ERRNOSERVIZIO {
            get {
                return ResourceManager.GetString("RUNLICENSE_MBX_ERRNOSERVIZIO", resourceCulture);
            }
        }
        
        internal static string RUNLICENSE_TXT_FORM {
            get {
                return ResourceManager.GetString("RUNLICENSE_TXT_FORM", resourceCulture);
            }
        }
        
        internal static string RUNLICENSE_TXT_IMPORTLICENSE {
            get {
                return ResourceManager.GetString("RUNLICENSE_TXT_IMPORTLICENSE", resourceCulture);
            }
        }
        
        internal static string RUNLICENSE_TXT_PRINTLICENSE {
            get {
                return ResourceManager.GetString("RUNLICENSE_TXT_PRINTLICENSE", resourceCulture);
            }
        }
        
        internal static string RUNLICENSE_TXT_REPORTLICENSE {
            get {
                return ResourceManager.GetString("RUNLICENSE_TXT_REPORTLICENSE", resourceCulture);
            }
        }
        
        internal static string RUNOUTLOOK_BUT_BTNESCI {
            get {
                return ResourceManager.GetString("RUNOUTLOOK_BUT_BTNESCI", resourceCulture);
            }
        }
        
        internal static string RUNOUTLOOK_BUT_BTNESEGUI {
            get {
                return ResourceManager.GetString("RUNOUTLOOK_BUT_BTNESEGUI", resourceCulture);
            }
        }
        
        internal static string RUNOUTLOOK_FRM_TEXT {
            get {
                return ResourceManager.GetString("RUNOUTLOOK_FRM_TEXT", resourceCulture);
            }
        }
        
        internal static string RUNOUTLOOK_LBL_LABEL1 {
            get {
                return ResourceManager.GetString("RUNOUTLOOK_LBL_LABEL1", resourceCulture);
            }
        }
        
        internal static string RUNOUTLOOK_LBL_LABEL3 {
            get {
                return ResourceManager.GetString("RUNOUTLOOK_LBL_LABEL3", resourceCulture);
            }
        }
        
        internal static string RUNOUTLOOK_MBX_ERRNOMEFILE {
            get {
                return ResourceManager.GetString("RUNOUTLOOK_MBX_ERRNOMEFILE", resourceCulture);
            }
        }
        
        internal static string RUNOUTLOOK_MBX_ESEGUIREPRG {
            get {
                return ResourceManager.GetString("RUNOUTLOOK_MBX_ESEGUIREPRG", resourceCulture);
            }
        }
        
        internal static string RUNOUTLOOK_OUTLOOK_TEST {
            get {
                return ResourceManager.GetString("RUNOUTLOOK_OUTLOOK_TEST", resourceCulture);
            }
        }
        
        internal static string RUNPROVASTUDIO_BUT_BTNESCI {
            get {
                return ResourceManager.GetString("RUNPROVASTUDIO_BUT_BTNESCI", resourceCulture);
            }
        }
        
        internal static string RUNPROVASTUDIO_BUT_BTNESEGUI {
            get {
                return ResourceManager.GetString("RUNPROVASTUDIO_BUT_BTNESEGUI", resourceCulture);
            }
        }
        
        internal static string RUNPROVASTUDIO_FRM_TEXT {
            get {
                return ResourceManager.GetString("RUNPROVASTUDIO_FRM_TEXT", resourceCulture);
            }
        }
        
        internal static string RUNQUERY_FRM_TEXT {
            get {
                return ResourceManager.GetString("RUNQUERY_FRM_TEXT", resourceCulture);
            }
        }
        
        internal static string RUNQUERY_GB_TEXT {
            get {
                return ResourceManager.GetString("RUNQUERY_GB_TEXT", resourceCulture);
            }
        }
        
        internal static string RUNQUERY_LBL_LABEL1 {
            get {
                return ResourceManager.GetString("RUNQUERY_LBL_LABEL1", resourceCulture);
            }
        }
        
        internal static string RUNQUERY_LBL_LABEL2 {
            get {
                return ResourceManager.GetString("RUNQUERY_LBL_LABEL2", resourceCulture);
            }
        }
        
        internal static string RUNQUERY_LBL_SOGGETTOFATTURANTE {
            get {
                return ResourceManager.GetString("RUNQUERY_LBL_SOGGETTOFATTURANTE", resourceCulture);
            }
        }
        
        internal static string RUNQUERY_MBX_EXECQUERY {
            get {
                return ResourceManager.GetString("RUNQUERY_MBX_EXECQUERY", resourceCulture);
            }
        }
        
        internal static string RUNQUERY_MBX_MODELLOINESISTENTE {
            get {
                return ResourceManager.GetString("RUNQUERY_MBX_MODELLOINESISTENTE", resourceCulture);
            }
        }
        
        internal static string RUNQUERY_MBX_NODATI {
            get {
                return ResourceManager.GetString("RUNQUERY_MBX_NODATI", resourceCulture);
            }
        }
        
        internal static string RUNQUERY_MBX_RECORDAFFECTEDC {
            get {
                return ResourceManager.GetString("RUNQUERY_MBX_RECORDAFFECTEDC", resourceCulture);
            }
        }
        
        internal static string RUNQUERY_MBX_RECORDAFFECTEDM {
            get {
                return ResourceManager.GetString("RUNQUERY_MBX_RECORDAFFECTEDM", resourceCulture);
            }
        }
        
        internal static string RUNQUERY_MBX_RECORDAFFECTEDP {
            get {
                return ResourceManager.GetString("RUNQUERY_MBX_RECORDAFFECTEDP", resourceCulture);
            }
        }
        
        internal static string RUNQUERY_MBX_RECORDAFFECTEDRB {
            get {
                return ResourceManager.GetString("RUNQUERY_MBX_RECORDAFFECTEDRB", resourceCulture);
            }
        }
        
        internal static string RUNQUERY_MBX_RECORDAFFECTEDRC {
            get {
                return ResourceManager.GetString("RUNQUERY_MBX_RECORDAFFECTEDRC", resourceCulture);
            }
        }
        
        internal static string RUNQUERY_MSG_CONFIRM {
            get {
                return ResourceManager.GetString("RUNQUERY_MSG_CONFIRM", resourceCulture);
            }
        }
        
        internal static string RUNRESTORE_BUT_BTNESCI {
            get {
                return ResourceManager.GetString("RUNRESTORE_BUT_BTNESCI", resourceCulture);
            }
        }
        
        internal static string RUNRESTORE_BUT_BTNESEGUI {
            get {
                return ResourceManager.GetString("RUNRESTORE_BUT_BTNESEGUI", resourceCulture);
            }
        }
        
        internal static string RUNRESTORE_CWF_ESECUZIONE {
            get {
                return ResourceManager.GetString("RUNRESTORE_CWF_ESECUZIONE", resourceCulture);
            }
        }
        
        internal static string RUNRESTORE_FRM_TEXT {
            get {
                return ResourceManager.GetString("RUNRESTORE_FRM_TEXT", resourceCulture);
            }
        }
        
        internal static string RUNRESTORE_LBL_BACKUPFILE {
            get {
                return ResourceManager.GetString("RUNRESTORE_LBL_BACKUPFILE", resourceCulture);
            }
        }
        
        internal static string RUNRESTORE_LBL_LABEL1 {
            get {
                return ResourceManager.GetString("RUNRESTORE_LBL_LABEL1", resourceCulture);
            }
        }
        
        internal static string RUNRESTORE_LBL_LABEL2 {
            get {
                return ResourceManager.GetString("RUNRESTORE_LBL_LABEL2", resourceCulture);
            }
        }
        
        internal static string RUNRESTORE_LBL_LABEL3 {
            get {
                return ResourceManager.GetString("RUNRESTORE_LBL_LABEL3", resourceCulture);
            }
        }
        
        internal static string RUNRESTORE_LBL_LABEL4 {
            get {
                return ResourceManager.GetString("RUNRESTORE_LBL_LABEL4", resourceCulture);
            }
        }
        
        internal static string RUNRESTORE_LBL_LABEL5 {
            get {
                return ResourceManager.GetString("RUNRESTORE_LBL_LABEL5", resourceCulture);
            }
        }
        
        internal static string RUNRESTORE_LBL_LABEL6 {
            get {
                return ResourceManager.GetString("RUNRESTORE_LBL_LABEL6", resourceCulture);
            }
        }
        
        internal static string RUNRESTORE_LBL_LABEL7 {
            get {
                return ResourceManager.GetString("RUNRESTORE_LBL_LABEL7", resourceCulture);
            }
        }
        
        internal static string RUNRESTORE_MBX_ESEGUIRERESTORE {
            get {
                return ResourceManager.GetString("RUNRESTORE_MBX_ESEGUIRERESTORE", resourceCulture);
            }
        }
        
        internal static string RUNRESTORE_MBX_FILEBACKUPNOTFOUND {
            get {
                return ResourceManager.GetString("RUNRESTORE_MBX_FILEBACKUPNOTFOUND", resourceCulture);
            }
        }
        
        internal static string RUNRESTORE_MBX_NONESEGUITO {
            get {
                return ResourceManager.GetString("RUNRESTORE_MBX_NONESEGUITO", resourceCulture);
            }
        }
        
        internal static string RUNRESTORE_MBX_OK {
            get {
                return ResourceManager.GetString("RUNRESTORE_MBX_OK", resourceCulture);
            }
        }
        
        internal static string RUNRESTORE_OFD_FILTER {
            get {
                return ResourceManager.GetString("RUNRESTORE_OFD_FILTER", resourceCulture);
            }
        }
        
        internal static string RUNSTORM_BUT_BTNESCI {
            get {
                return ResourceManager.GetString("RUNSTORM_BUT_BTNESCI", resourceCulture);
            }
        }
        
        internal static string RUNSTORM_BUT_BTNESEGUI {
            get {
                return ResourceManager.GetString("RUNSTORM_BUT_BTNESEGUI", resourceCulture);
            }
        }
        
        internal static string RUNSTORM_FRM_TEXT {
            get {
                return ResourceManager.GetString("RUNSTORM_FRM_TEXT", resourceCulture);
            }
        }
        
        internal static string RUNSTORM_FRMSH_TEXT {
            get {
                return ResourceManager.GetString("RUNSTORM_FRMSH_TEXT", resourceCulture);
            }
        }
        
        internal static string RUNSTORM_LBL_LABEL1 {
            get {
                return ResourceManager.GetString("RUNSTORM_LBL_LABEL1", resourceCulture);
            }
        }
        
        internal static string RUNSTORM_LBL_LABEL3 {
            get {
                return ResourceManager.GetString("RUNSTORM_LBL_LABEL3", resourceCulture);
            }
        }
        
        internal static string RUNSTORM_MBX_ERRNOMEFILE {
            get {
                return ResourceManager.GetString("RUNSTORM_MBX_ERRNOMEFILE", resourceCulture);
            }
        }
        
        internal static string RUNSTORM_MBX_ESEGUIREPRG {
            get {
                return ResourceManager.GetString("RUNSTORM_MBX_ESEGUIREPRG", resourceCulture);
            }
        }
        
        internal static string RUNSYSTEM_BUT_BTNESCI {
            get {
                return ResourceManager.GetString("RUNSYSTEM_BUT_BTNESCI", resourceCulture);
            }
        }
        
        internal static string RUNSYSTEM_FRM_TEXT {
            get {
                return ResourceManager.GetString("RUNSYSTEM_FRM_TEXT", resourceCulture);
            }
        }
        
        internal static string RUNSYSTEM_LBL_KEY {
            get {
                return ResourceManager.GetString("RUNSYSTEM_LBL_KEY", resourceCulture);
            }
        }
        
        internal static string RUNSYSTEM_LBL_LABEL1 {
            get {
                return ResourceManager.GetString("RUNSYSTEM_LBL_LABEL1", resourceCulture);
            }
        }
        
        internal static string RUNSYSTEM_LBL_LABEL10 {
            get {
                return ResourceManager.GetString("RUNSYSTEM_LBL_LABEL10", resourceCulture);
            }
        }
        
        internal static string RUNSYSTEM_LBL_LABEL11 {
            get {
                return ResourceManager.GetString("RUNSYSTEM_LBL_LABEL11", resourceCulture);
            }
        }
        
        internal static string RUNSYSTEM_LBL_LABEL12 {
            get {
                return ResourceManager.GetString("RUNSYSTEM_LBL_LABEL12", resourceCulture);
            }
        }
        
        internal static string RUNSYSTEM_LBL_LABEL2 {
            get {
                return ResourceManager.GetString("RUNSYSTEM_LBL_LABEL2", resourceCulture);
            }
        }
        
        internal static string RUNSYSTEM_LBL_LABEL3 {
            get {
                return ResourceManager.GetString("RUNSYSTEM_LBL_LABEL3", resourceCulture);
            }
        }
        
        internal static string RUNSYSTEM_LBL_LABEL4 {
            get {
                return ResourceManager.GetString("RUNSYSTEM_LBL_LABEL4", resourceCulture);
            }
        }
        
        internal static string RUNSYSTEM_LBL_LABEL5 {
            get {
                return ResourceManager.GetString("RUNSYSTEM_LBL_LABEL5", resourceCulture);
            }
        }
        
        internal static string RUNSYSTEM_LBL_LABEL6 {
            get {
                return ResourceManager.GetString("RUNSYSTEM_LBL_LABEL6", resourceCulture);
            }
        }
        
        internal static string RUNSYSTEM_LBL_LABEL7 {
            get {
                return ResourceManager.GetString("RUNSYSTEM_LBL_LABEL7", resourceCulture);
            }
        }
        
        internal static string RUNSYSTEM_LBL_LABEL8 {
            get {
                return ResourceManager.GetString("RUNSYSTEM_LBL_LABEL8", resourceCulture);
            }
        }
        
        internal static string RUNSYSTEM_LBL_LABEL9 {
            get {
                return ResourceManager.GetString("RUNSYSTEM_LBL_LABEL9", resourceCulture);
            }
        }
        
        internal static string RUNSYSTEM_TXT_NOFOUNDKEYHW {
            get {
                return ResourceManager.GetString("RUNSYSTEM_TXT_NOFOUNDKEYHW", resourceCulture);
            }
        }
        
        internal static string RUNUPDATE_BUT_BTNESCI {
            get {
                return ResourceManager.GetString("RUNUPDATE_BUT_BTNESCI", resourceCulture);
            }
        }
        
        internal static string RUNUPDATE_BUT_BTNESEGUI {
            get {
                return ResourceManager.GetString("RUNUPDATE_BUT_BTNESEGUI", resourceCulture);
            }
        }
        
        internal static string RUNUPDATE_FRM_TEXT {
            get {
                return ResourceManager.GetString("RUNUPDATE_FRM_TEXT", resourceCulture);
            }
        }
        
        internal static string RUNUPDATE_FRMSH_TEXT {
            get {
                return ResourceManager.GetString("RUNUPDATE_FRMSH_TEXT", resourceCulture);
            }
        }
        
        internal static string RUNUPDATE_LBL_LABEL1 {
            get {
                return ResourceManager.GetString("RUNUPDATE_LBL_LABEL1", resourceCulture);
            }
        }
        
        internal static string RUNUPDATE_LBL_LABEL3 {
            get {
                return ResourceManager.GetString("RUNUPDATE_LBL_LABEL3", resourceCulture);
            }
        }
        
        internal static string RUNUPDATE_MBX_AGGIORNAMENTO {
            get {
                return ResourceManager.GetString("RUNUPDATE_MBX_AGGIORNAMENTO", resourceCulture);
            }
        }
        
        internal static string RUNUPDATE_MBX_ERRCOPY {
            get {
                return ResourceManager.GetString("RUNUPDATE_MBX_ERRCOPY", resourceCulture);
            }
        }
        
        internal static string RUNUPDATE_MBX_ERRFORMATFILE {
            get {
                return ResourceManager.GetString("RUNUPDATE_MBX_ERRFORMATFILE", resourceCulture);
            }
        }
        
        internal static string RUNUPDATE_MBX_ERRNOAGGCHIUDERE {
            get {
                return ResourceManager.GetString("RUNUPDATE_MBX_ERRNOAGGCHIUDERE", resourceCulture);
            }
        }
        
        internal static string RUNUPDATE_MBX_ERRNOAGGIORNAMENTO {
            get {
                return ResourceManager.GetString("RUNUPDATE_MBX_ERRNOAGGIORNAMENTO", resourceCulture);
            }
        }
        
        internal static string RUNUPDATE_MBX_ERRNOAGGPROCEDERE3 {
            get {
                return ResourceManager.GetString("RUNUPDATE_MBX_ERRNOAGGPROCEDERE3", resourceCulture);
            }
        }
        
        internal static string RUNUPDATE_MBX_ERRNOFOUNDSERVER {
            get {
                return ResourceManager.GetString("RUNUPDATE_MBX_ERRNOFOUNDSERVER", resourceCulture);
            }
        }
        
        internal static string RUNUPDATE_MBX_ERRNOFUNZIONE {
            get {
                return ResourceManager.GetString("RUNUPDATE_MBX_ERRNOFUNZIONE", resourceCulture);
            }
        }
        
        internal static string RUNUPDATE_MBX_ERRNOMEFILE {
            get {
                return ResourceManager.GetString("RUNUPDATE_MBX_ERRNOMEFILE", resourceCulture);
            }
        }
        
        internal static string RUNUPDATE_MBX_ESEGUIREPRG {
            get {
                return ResourceManager.GetString("RUNUPDATE_MBX_ESEGUIREPRG", resourceCulture);
            }
        }
        
        internal static string RUNUPDATE_MBX_OPERATOR {
            get {
                return ResourceManager.GetString("RUNUPDATE_MBX_OPERATOR", resourceCulture);
            }
        }
        
        internal static string RUNUPDATE_MBX_USER {
            get {
                return ResourceManager.GetString("RUNUPDATE_MBX_USER", resourceCulture);
            }
        }
        
        internal static string RUNUPDATE_OFD_FILTER {
            get {
                return ResourceManager.GetString("RUNUPDATE_OFD_FILTER", resourceCulture);
            }
        }
        
        internal static string RUNUPDATE_PRG_DOINGCOPY {
            get {
                return ResourceManager.GetString("RUNUPDATE_PRG_DOINGCOPY", resourceCulture);
            }
        }
        
        internal static string RUNWEBSERVICE_BUT_BTNESCI {
            get {
                return ResourceManager.GetString("RUNWEBSERVICE_BUT_BTNESCI", resourceCulture);
            }
        }
        
        internal static string RUNWEBSERVICE_BUT_BTNESEGUI {
            get {
                return ResourceManager.GetString("RUNWEBSERVICE_BUT_BTNESEGUI", resourceCulture);
            }
        }
        
        internal static string RUNWEBSERVICE_FRM_TEXT {
            get {
                return ResourceManager.GetString("RUNWEBSERVICE_FRM_TEXT", resourceCulture);
            }
        }
        
        internal static string RUNWEBSERVICE_LBL_LABEL1 {
            get {
                return ResourceManager.GetString("RUNWEBSERVICE_LBL_LABEL1", resourceCulture);
            }
        }
        
        internal static string RUNWEBSERVICE_LBL_LABEL2 {
            get {
                return ResourceManager.GetString("RUNWEBSERVICE_LBL_LABEL2", resourceCulture);
            }
        }
        
        internal static string RUNWEBSERVICE_LBL_LABEL3 {
            get {
                return ResourceManager.GetString("RUNWEBSERVICE_LBL_LABEL3", resourceCulture);
            }
        }
        
        internal static string RUNWEBSERVICE_LBL_LABEL4 {
            get {
                return ResourceManager.GetString("RUNWEBSERVICE_LBL_LABEL4", resourceCulture);
            }
        }
        
        internal static string RUNWEBSERVICE_LBL_LABEL5 {
            get {
                return ResourceManager.GetString("RUNWEBSERVICE_LBL_LABEL5", resourceCulture);
            }
        }
        
        internal static string RUNWEBSERVICE_LBL_LABEL6 {
            get {
                return ResourceManager.GetString("RUNWEBSERVICE_LBL_LABEL6", resourceCulture);
            }
        }
        
        internal static string RUNWEBSERVICE_LBL_LABEL7 {
            get {
                return ResourceManager.GetString("RUNWEBSERVICE_LBL_LABEL7", resourceCulture);
            }
        }
        
        internal static string RUNWEBSERVICE_LBL_LABEL8 {
            get {
                return ResourceManager.GetString("RUNWEBSERVICE_LBL_LABEL8", resourceCulture);
            }
        }
        
        internal static string RUNWEBSERVICE_MBX_ESEGUIREWEBSERVICE {
            get {
                return ResourceManager.GetString("RUNWEBSERVICE_MBX_ESEGUIREWEBSERVICE", resourceCulture);
            }
        }
        
        internal static string RUNWEBSERVICE_MBX_TERMINATO {
            get {
                return ResourceManager.GetString("RUNWEBSERVICE_MBX_TERMINATO", resourceCulture);
            }
        }
        
        internal static string WKICOSMOFRMDEBUG_GBOX_MULTIPLE {
            get {
                return ResourceManager.GetString("WKICOSMOFRMDEBUG_GBOX_MULTIPLE", resourceCulture);
            }
        }
        
        internal static string WKICOSMOFRMDEBUG_LBL_STUDIO {
            get {
                return ResourceManager.GetString("WKICOSMOFRMDEBUG_LBL_STUDIO", resourceCulture);
            }
        }
        
        internal static string WKICOSMOFRMDEBUG_LBL_TRADEMARK {
            get {
                return ResourceManager.GetString("WKICOSMOFRMDEBUG_LBL_TRADEMARK", resourceCulture);
            }
        }
        
        internal static string WKICOSMOFRMDEBUG_LBL_USERNAME {
            get {
                return ResourceManager.GetString("WKICOSMOFRMDEBUG_LBL_USERNAME", resourceCulture);
            }
        }
        
        internal static string WKICOSMOFRMDEBUG_MSG_DEFSTUDIO {
            get {
                return ResourceManager.GetString("WKICOSMOFRMDEBUG_MSG_DEFSTUDIO", resourceCulture);
            }
        }
        
        internal static string WKICOSMOFRMDEBUG_MSG_NOSTUDIO {
            get {
                return ResourceManager.GetString("WKICOSMOFRMDEBUG_MSG_NOSTUDIO", resourceCulture);
            }
        }
        
        internal static string WKICOSMOFRMDEBUG_TBBUT_CONTRATTIMULTIPLI {
            get {
                return ResourceManager.GetString("WKICOSMOFRMDEBUG_TBBUT_CONTRATTIMULTIPLI", resourceCulture);
            }
        }
        
        internal static string WKICOSMOFRMDEBUG_TBBUT_PRATICHEMULTIPLE {
            get {
                return ResourceManager.GetString("WKICOSMOFRMDEBUG_TBBUT_PRATICHEMULTIPLE", resourceCulture);
            }
        }
        
        internal static string WKICOSMOWKIRUN_CWF_PREPARAZIONEREPORT {
            get {
                return ResourceManager.GetString("WKICOSMOWKIRUN_CWF_PREPARAZIONEREPORT", resourceCulture);
            }
        }
        
        internal static string WKIRUN_MBX_ERRNOADMIN {
            get {
                return ResourceManager.GetString("WKIRUN_MBX_ERRNOADMIN", resourceCulture);
            }
        }
        
        internal static string WKIRUN_MBX_ERROREESECUZIONE {
            get {
                return ResourceManager.GetString("WKIRUN_MBX_ERROREESECUZIONE", resourceCulture);
            }
        }
    }
}
