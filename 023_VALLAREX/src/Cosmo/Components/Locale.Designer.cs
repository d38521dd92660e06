namespace VALLAREX.Cosmo.Components {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    // Visual Studio genera automaticamente questa classe attraverso lo strumento StronglyTypedResourceBuilder
    // class tramite uno strumento come ResGen o Visual Studio.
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
        ///   Restituisce l'istanza di ResourceManager nella cache utilizzata da questa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("VALLAREX.StartDSNet.Shared.Cosmo.Components.Locale", typeof(Locale).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Esegue l'override della proprietà CurrentUICulture del thread corrente sostituendola
        ///   con quella corrente per tutte le ricerche di risorse eseguite mediante questa classe di risorse fortemente tipizzata.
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
        
        internal static string EXCEPTIONHANDLER_BUT_BTNOK1 {
            get {
                return ResourceManager.GetString("EXCEPTIONHANDLER_BUT_BTNOK1", resourceCulture);
            }
        }
        
        internal static string EXCEPTIONHANDLER_BUT_STARTSERVICE {
            get {
                return ResourceManager.GetString("EXCEPTIONHANDLER_BUT_STARTSERVICE", resourceCulture);
            }
        }
        
        internal static string EXCEPTIONHANDLER_EXPANDDETAILS {
            get {
                return ResourceManager.GetString("EXCEPTIONHANDLER_EXPANDDETAILS", resourceCulture);
            }
        }
        
        internal static string EXCEPTIONHANDLER_FRM_TEXT {
            get {
                return ResourceManager.GetString("EXCEPTIONHANDLER_FRM_TEXT", resourceCulture);
            }
        }
        
        internal static string EXCEPTIONHANDLER_LBL_BLOCKINGERROR {
            get {
                return ResourceManager.GetString("EXCEPTIONHANDLER_LBL_BLOCKINGERROR", resourceCulture);
            }
        }
        
        internal static string EXCEPTIONHANDLER_LBL_LBLCODE {
            get {
                return ResourceManager.GetString("EXCEPTIONHANDLER_LBL_LBLCODE", resourceCulture);
            }
        }
        
        internal static string EXCEPTIONHANDLER_LBL_LBLDETAIL {
            get {
                return ResourceManager.GetString("EXCEPTIONHANDLER_LBL_LBLDETAIL", resourceCulture);
            }
        }
        
        internal static string EXCEPTIONHANDLER_LBL_LBLMESSAGE {
            get {
                return ResourceManager.GetString("EXCEPTIONHANDLER_LBL_LBLMESSAGE", resourceCulture);
            }
        }
        
        internal static string EXCEPTIONHANDLER_LBL_LBLMETHOD {
            get {
                return ResourceManager.GetString("EXCEPTIONHANDLER_LBL_LBLMETHOD", resourceCulture);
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
        
        internal static string EXCEPTIONHANDLER_MBX_HOSTNAMENOTRESOLVED {
            get {
                return ResourceManager.GetString("EXCEPTIONHANDLER_MBX_HOSTNAMENOTRESOLVED", resourceCulture);
            }
        }
        
        internal static string EXCEPTIONHANDLER_MBX_HOSTNOTCONTACTABLE {
            get {
                return ResourceManager.GetString("EXCEPTIONHANDLER_MBX_HOSTNOTCONTACTABLE", resourceCulture);
            }
        }
        
        internal static string EXCEPTIONHANDLER_MBX_MEMORYLEAK {
            get {
                return ResourceManager.GetString("EXCEPTIONHANDLER_MBX_MEMORYLEAK", resourceCulture);
            }
        }
        
        internal static string EXCEPTIONHANDLER_MBX_RUNASSISTENZA {
            get {
                return ResourceManager.GetString("EXCEPTIONHANDLER_MBX_RUNASSISTENZA", resourceCulture);
            }
        }
        
        internal static string EXCEPTIONHANDLER_MBX_SERVIZODOWNWITHRESTART {
            get {
                return ResourceManager.GetString("EXCEPTIONHANDLER_MBX_SERVIZODOWNWITHRESTART", resourceCulture);
            }
        }
        
        internal static string EXCEPTIONHANDLER_MBX_SERVIZORESTARTED {
            get {
                return ResourceManager.GetString("EXCEPTIONHANDLER_MBX_SERVIZORESTARTED", resourceCulture);
            }
        }
        
        internal static string EXCEPTIONHANDLER_MBX_SERVIZOSERVERDOWN {
            get {
                return ResourceManager.GetString("EXCEPTIONHANDLER_MBX_SERVIZOSERVERDOWN", resourceCulture);
            }
        }
        
        internal static string EXCEPTIONHANDLER_MSG_SERVICENOTAVAILABLE {
            get {
                return ResourceManager.GetString("EXCEPTIONHANDLER_MSG_SERVICENOTAVAILABLE", resourceCulture);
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
        
        internal static string WKICOMPONENTS_BTN_ATTACH {
            get {
                return ResourceManager.GetString("WKICOMPONENTS_BTN_ATTACH", resourceCulture);
            }
        }
        
        internal static string WKICOMPONENTS_BTN_CANCEL {
            get {
                return ResourceManager.GetString("WKICOMPONENTS_BTN_CANCEL", resourceCulture);
            }
        }
        
        internal static string WKICOMPONENTS_BTN_NEWCONTACT {
            get {
                return ResourceManager.GetString("WKICOMPONENTS_BTN_NEWCONTACT", resourceCulture);
            }
        }
        
        internal static string WKICOMPONENTS_BTN_REMOVE {
            get {
                return ResourceManager.GetString("WKICOMPONENTS_BTN_REMOVE", resourceCulture);
            }
        }
        
        internal static string WKICOMPONENTS_BTN_SEND {
            get {
                return ResourceManager.GetString("WKICOMPONENTS_BTN_SEND", resourceCulture);
            }
        }
        
        internal static string WKICOMPONENTS_LBLDESCRIZIONE_WEBTICKET {
            get {
                return ResourceManager.GetString("WKICOMPONENTS_LBLDESCRIZIONE_WEBTICKET", resourceCulture);
            }
        }
        
        internal static string WKICOMPONENTS_LBLHELPDESK_WEBTICKET {
            get {
                return ResourceManager.GetString("WKICOMPONENTS_LBLHELPDESK_WEBTICKET", resourceCulture);
            }
        }
        
        internal static string WKICOMPONENTS_LBLINIT_WEBTICKET {
            get {
                return ResourceManager.GetString("WKICOMPONENTS_LBLINIT_WEBTICKET", resourceCulture);
            }
        }
        
        internal static string WKICOMPONENTS_LBLINIT2_WEBTICKET {
            get {
                return ResourceManager.GetString("WKICOMPONENTS_LBLINIT2_WEBTICKET", resourceCulture);
            }
        }
        
        internal static string WKICOMPONENTS_LBLMODULO_WEBTICKET {
            get {
                return ResourceManager.GetString("WKICOMPONENTS_LBLMODULO_WEBTICKET", resourceCulture);
            }
        }
        
        internal static string WKICOMPONENTS_LBLOVERCONTATTO_WEBTICKET {
            get {
                return ResourceManager.GetString("WKICOMPONENTS_LBLOVERCONTATTO_WEBTICKET", resourceCulture);
            }
        }
        
        internal static string WKICOMPONENTS_LBLSOTTOMODULO_WEBTICKET {
            get {
                return ResourceManager.GetString("WKICOMPONENTS_LBLSOTTOMODULO_WEBTICKET", resourceCulture);
            }
        }
        
        internal static string WKICOMPONENTS_LBLTTACHS_WEBTICKET {
            get {
                return ResourceManager.GetString("WKICOMPONENTS_LBLTTACHS_WEBTICKET", resourceCulture);
            }
        }
        
        internal static string WKICOMPONENTS_LBLSOLRITIA_WEBTICKET {
            get {
                return ResourceManager.GetString("WKICOMPONENTS_LBLSOLRITIA_WEBTICKET", resourceCulture);
            }
        }
        
        internal static string WKICOMPONENTS_TEXT_PRIVACY {
            get {
                return ResourceManager.GetString("WKICOMPONENTS_TEXT_PRIVACY", resourceCulture);
            }
        }
        
        internal static string WKICOMPONENTS_TEXT_WEBTICKET {
            get {
                return ResourceManager.GetString("WKICOMPONENTS_TEXT_WEBTICKET", resourceCulture);
            }
        }
    }
}
