/*
 * Collects string codes for sections, tabs, services, content types and configuration keys, and
 * defines classes that hold proxy settings and account data for each service. InternetAccount's
 * constructor creates all six of its account objects, so they start non-null, while their string
 * fields stay null until assigned. ActiveContentType maps the SEZ_ and TAB_ codes to ACTYPE_
 * codes, and maps the SEZ_ codes to two of the SERVICE_ codes.
 */
namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Summary description for InternetAccount.
    /// </summary>
    [System.Serializable]
    public class InternetAccount
    {
        /// <summary>
        /// ActiveContentType recognises only these two section codes; it traces any other section
        /// code as invalid, and GetServiceCode throws for it.
        /// </summary>
        public const string SEZ_NOVFIS = "NOVFIS";
        public const string SEZ_INFPRO = "INFPRO";
        public const string TAB_SCADEZ = "SCADEZ"; //Finanza - Scadenzario
        /// <summary>
        /// TAB_NETDAY and TAB_QUESIT have no case in ActiveContentType, so they yield an empty
        /// AcType.
        /// </summary>
        public const string TAB_NETDAY = "NETDAY"; //Finanza - Novità Fiscali
        public const string TAB_NEWS = "NEWS"; //news
        public const string TAB_APPROF = "APPROF"; //Approfondimenti (Faq)
        public const string TAB_QUESIT = "QUESIT"; //Quesiti
        public const string TAB_RASSTA = "RASSTA"; //Rassegna Stampa
        public const string TAB_AGGIOR = "AGGIOR"; //Aggiorna
        public const string TAB_MANUAL = "MANUAL"; //Informatico - Informa e Manuali
        public const string TAB_CIRCOLARI = "CIRCOLARI"; //Circolari
        public const string TAB_LIVEINFO = "LIVEINFO"; //Info dispo

        /// <summary>
        /// ActiveContentType.GetServiceCode returns only SERVICE_NETDAY and SERVICE_AGGIORNA.
        /// </summary>
        public const string SERVICE_NETDAY = "N&D";
        public const string SERVICE_AGGIORNA = "AGGIORNA";
        public const string SERVICE_INFORMA = "INFORMA";
        public const string SERVICE_QA = "Q&A";
        public const string SERVICE_WEBBUILDING = "WEBBUI";
        public const string SERVICE_WEBPUBLISH = "WEBPUB";
        public const string SERVICE_TGTAX = "TGTAX";

        public const string ACTYPE_LIVEUPDATE = "LIVEUPDATE";
        public const string ACTYPE_CIRCOLARI = "CIRCOLARI";
        public const string ACTYPE_RASSEGNA = "RASSEGNA";
        public const string ACTYPE_NEWS = "NEWS";
        public const string ACTYPE_SCADENZARIO = "SCADENZARIO";

        /// <summary>
        /// Key names only; nothing here reads a configuration.
        /// </summary>
        public const string CONFIGKEY_NETUPSTARTDATE = "netupstartdate";
        public const string CONFIGKEY_NETUPENDDATE = "netupenddate";
        public const string CONFIGKEY_VIEWSTARTDATE = "viewstartdate";
        public const string CONFIGKEY_VIEWENDDATE = "viewenddate";

        // Proxy data
        public string _proxyServer;
        /// <summary>
        /// All proxy values are strings, the port included, and stay null until set; nothing here
        /// parses them.
        /// </summary>
        public string _proxyPort;
        public string _proxyUsername;
        public string _proxyPassword;
        public string _proxyDomain;
        public string _proxyAuthenticationType;

        // Various
        public NetUpAccount _nuAccount;
        public WebInfoAccount _wiAccount;
        public WebPublisherAccount _wpAccount;
        public WebBuildingAccount _wbAccount;
        public GallevexAccount _ipAccount;
        public WebConsoleAccount _wcAccount;

        /// <summary>
        /// Creates every account holder eagerly; the proxy strings are left uninitialised.
        /// </summary>
        public InternetAccount()
        {
            _nuAccount = new NetUpAccount();
            _wiAccount = new WebInfoAccount();
            _wpAccount = new WebPublisherAccount();
            _wbAccount = new WebBuildingAccount();
            _ipAccount = new GallevexAccount();
            _wcAccount = new WebConsoleAccount();
        }
    }

    /// <summary>
    /// Summary description for NetUpAccount.
    /// </summary>
    [System.Serializable]
    public class NetUpAccount
    {
        public string _nuLoginOperatore;
        public string _nuPasswordOperatore;
        public string _nuGetDocumentList;
        public string _nuDownloadDocumento;
        public string _nuVisualizzaQuesito;
        public string _nuArchivioQuesiti;
        public string _nuArchivioAggiornamenti;
        public string _nuArchivioNovita;
        public string _nuArchivioDocumenti;
    }

    /// <summary>
    /// Summary description for WebInfoAccount.
    /// </summary>
    [System.Serializable]
    public class WebInfoAccount
    {
        public string _webInfoUsername;
        public string _webInfoPassword;
        public string _webInfoURL;
    }

    /// <summary>
    /// Summary description for GallevexAccount.
    /// </summary>
    [System.Serializable]
    public class GallevexAccount
    {
        public string _ipChiaveHw;
    }

    /// <summary>
    /// Summary description for WebBuildingAccount.
    /// </summary>
    [System.Serializable]
    public class WebBuildingAccount
    {
        public string _wbAmmSito;
        public string _wbAccessoSito;
    }

    /// <summary>
    /// Summary description for WebPublisherAccount.
    /// </summary>
    [System.Serializable]
    public class WebPublisherAccount
    {
        public string _wpAccessoClienti;
        public string _wpLogonClienti;
        public string _wpAmmIntranet;
        public string _wpAmmExtranet;
        public string _wpUploadDocumento;
    }

    /// <summary>
    /// Summary description for BDCredential.
    /// </summary>
    [System.Serializable]
    public class BDCredential
    {
        /// <summary>
        /// InternetAccount does not reference this class; both members start null.
        /// </summary>
        public string user;
        public string pwd;
    }

    /// <summary>
    /// Per accedere alla console
    /// </summary>
    [System.Serializable]
    public class WebConsoleAccount
    {
        /// <summary>
        /// The only account-class member with an initializer, so it starts as "" while the others
        /// start null.
        /// </summary>
        public string _wcURL = "";
        public string _wcSendMessage;
        public string _wcCoupon;
        public string _wcSecurityCode;
    }
}
