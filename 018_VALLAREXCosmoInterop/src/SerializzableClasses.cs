/*
 * Holds serializable data carriers for product updates and licensing, plus the rules that map a
 * product id to its update settings. ProductUpdateParameters takes a product id and a document
 * type, and through SetValues derives a homepage filter, a command and an update type. Its static
 * helpers give descriptions, filters and product lists, and two of the lists depend on the
 * configured provider's manifest integration name. LicenseAccount, LicenseStatus and
 * LicenseExpirationInfo convert to and from their WK-prefixed counterparts, with the nested
 * objects converted through their own helpers. The other classes only hold public fields.
 */
using System;
using System.Collections;
using VALLAREX.Cosmo.Interop.Plugins.License;
using VALLAREX.Utils.Trace;

namespace VALLAREX.Cosmo.Interop
{
    [Serializable]
    public class ProductUpdateParameters
    {

        /// <summary>
        /// Document type codes. Three of them contain spaces, so a comparison must use the exact
        /// spaced form. SetValues only compares the upper-cased documentType against
        /// updateDocumentType_LIVEPATCH.
        /// </summary>
        public const string updateDocumentType_RELEASE = "RELEASE";
        public const string updateDocumentType_FIX = "FIX";
        public const string updateDocumentType_PATCH = "PATCH";
        public const string updateDocumentType_LIVEINFO = "LIVEINFO";
        public const string updateDocumentType_LIVEPATCH = "LIVEPATCH";
        public const string updateDocumentType_NOTESALVATEMPO = "NOTE SALVATEMPO";
        public const string updateDocumentType_NOTEDIRILASCIOUTENTE = "NOTE DI RILASCIO UTENTE";
        public const string updateDocumentType_ALLEGATOTECNICO = "ALLEGATO TECNICO";

          /// <summary>
          /// Mixed-case display texts for the document type codes above, paired by suffix.
          /// </summary>
          public const string updateDocumentTypeDescr_RELEASE = "Release";
          public const string updateDocumentTypeDescr_FIX = "Fix";
          public const string updateDocumentTypeDescr_PATCH = "Patch";
          public const string updateDocumentTypeDescr_LIVEINFO = "Liveinfo";
          public const string updateDocumentTypeDescr_LIVEPATCH = "Livepatch";
          public const string updateDocumentTypeDescr_NOTESALVATEMPO = "Note salvatempo";
          public const string updateDocumentTypeDescr_NOTEDIRILASCIOUTENTE = "Note di rilascio utente";
          public const string updateDocumentTypeDescr_ALLEGATOTECNICO = "Allegato tecnico";

        /// <summary>
        /// Commands picked by SetValues. LIVEPATCH goes to live-patch documents. Otherwise the
        /// COSMO and BPOINT groups get AGGIO and the other Cobol groups get COMPLEMENTARI.
        /// </summary>
        public const string command_AGGIO = "AGGIO";
        public const string command_COMPLEMENTARI = "COMPLEMENTARI";
        public const string command_LIVEPATCH = "LIVEPATCH";

        /// <summary>
        /// Product ids matched by the switches below. A string switch compares exactly and is
        /// case-sensitive, so "cosmo" does not match netUpProductId_COSMO. Three spellings, ARKM,
        /// ARKMAN and ARKmanager, lead to the same results.
        /// </summary>
        public const string netUpProductId_COSMO = "COSMO";
        public const string netUpProductId_SISPAC = "SISPAC";
        public const string netUpProductId_MITOS = "MITOS";
        public const string netUpProductId_BPOINTSP = "BPOINTSP";
        public const string netUpProductId_BPOINT = "BPOINT";
        public const string netUpProductId_BPOINTDS = "BPOINTDS";
        public const string netUpProductId_TUTMOD = "TUTMOD";
        public const string netUpProductId_TUTTOMOD = "TUTTOMOD";
        public const string netUpProductId_TM = "TM";
        public const string netUpProductId_TUTBIL = "TUTBIL";
        public const string netUpProductId_TB = "TB";
        public const string netUpProductId_SIAR = "SIAR";
        public const string netUpProductId_STORM = "STORM";
        public const string netUpProductId_TESEO = "TESEO";
        public const string netUpProductId_B2 = "B2";
        public const string netUpProductId_ARKM = "ARKM";
        public const string netUpProductId_ARKMAN = "ARKMAN";
        public const string netUpProductId_ARKmanager = "ARKmanager";
        public const string netUpProductId_27E = "27E";
        public const string netUpProductId_770OSR = "770OSR";
        public const string netUpProductId_ANTIRIC = "ANTIRIC";
        public const string netUpProductId_AZIMUT = "AZIMUT";
        public const string netUpProductId_RATING = "RATING";
        public const string netUpProductId_TUBI03 = "TUBI03";
        public const string netUpProductId_TUTMODIMM = "TUTMODIMM";
        public const string netUpProductId_TUTMODPAG = "TUTMODPAG";
        public const string netUpProductId_TUTMODQUO = "TUTMODQUO";
        public const string netUpProductId_VALAZI = "VALAZI";

        /// <summary>
        /// Text used in trace output. UpdateType prints as its enum member name, and
        /// homepageUpdateFilter is not included.
        /// </summary>
        public override string ToString()
        {
            return string.Format(
                "netUpProductId = '{0}'; updateType = '{1}'; documentType = '{2}'; command = '{3}' ",
                this.netUpProductId, this.updateType, this.documentType, this.command);
        }

        /// <summary>
        /// Filter values. SetValues and GetHomepageUpdateFilter fold several product ids onto one
        /// of these; for example COSMO, SISPAC and MITOS all give homepageUpdateFilter_BPOINTSP.
        /// </summary>
        public const string homepageUpdateFilter_BPOINTSP = "BPOINTSP";
        public const string homepageUpdateFilter_BPOINTDS = "BPOINTDS";

        public const string homepageUpdateFilter_TM = "TM";
        public const string homepageUpdateFilter_TB = "TB";
        public const string homepageUpdateFilter_SIAR = "SIAR";
        public const string homepageUpdateFilter_STORM = "STORM";
        public const string homepageUpdateFilter_TESEO = "TESEO";
        public const string homepageUpdateFilter_B2 = "B2";
        public const string homepageUpdateFilter_ARKMAN = "ARKMAN";

        /// <summary>
        /// Descriptions returned by GetProductDescr and paired with ids in GetNetUpProductList.
        /// Several ids share one entry: TM uses netUpProductDescr_TUTMOD and TB uses
        /// netUpProductDescr_TUTBIL.
        /// </summary>
        public const string netUpProductDescr_BPOINTSP = "B.Point Solution Platform";
        public const string netUpProductDescr_BPOINTDS = "Direzione Studio";
        public const string netUpProductDescr_SIAR = "S.I.A.R.";
        public const string netUpProductDescr_STORM = "Stor.M";
        public const string netUpProductDescr_TESEO = "Teseo";
        public const string netUpProductDescr_TUTMOD = "Tuttomodelli";
        public const string netUpProductDescr_TUTBIL = "Tuttobilancio";
        public const string netUpProductDescr_B2 = "Basilea2";
        public const string netUpProductDescr_ARKM = "ARKmanager"; 

        /// <summary>
        /// The parameterless constructor leaves these strings empty and updateType at the enum
        /// member with value zero. Only SetValues or the property setters change them.
        /// </summary>
        private string netUpProductId = string.Empty;
        private UpdateType updateType;
        private string documentType = string.Empty;
        private string homepageUpdateFilter = string.Empty;
        private string command = string.Empty;

        /// <summary>
        /// Runs no mapping, so Command stays empty and UpdateType stays at its zero value until a
        /// caller sets them.
        /// </summary>
        public ProductUpdateParameters()
        {
        }

        /// <summary>
        /// documentType has to be stored before SetValues runs, because most branches read it. An
        /// id that no case matches makes this constructor throw ApplicationException. A null
        /// documentType fails at ToUpper in every branch except the STORM and ARK cases.
        /// </summary>
        public ProductUpdateParameters(string netUpProductId, string documentType)
            : this()
        {
            this.documentType = documentType;
            this.netUpProductId = netUpProductId;
            this.SetValues();
        }

        /// <summary>
        /// The setter does not run SetValues again. Changing DocumentType after construction leaves
        /// Command as it was first derived.
        /// </summary>
        public string DocumentType
        {
            get { return this.documentType; }
            set { this.documentType = value; }
        }

        /// <summary>
        /// Lets a caller override the derived update type. Nothing checks that the value fits the
        /// product id.
        /// </summary>
        public UpdateType UpdateType
        {
            get { return this.updateType; }
            set { this.updateType = value; }
        }

        /// <summary>
        /// Lets a caller override the derived command without going through the mapping rules.
        /// </summary>
        public string Command
        {
            get { return this.command; }
            set { this.command = value; }
        }

        /// <summary>
        /// Switches on the product id. Each group sets the filter, then picks the command from the
        /// document type, then sets the update type. Example: ("TM", "livepatch") upper-cases to
        /// "LIVEPATCH", which gives filter TM, command LIVEPATCH and UpdateType.Cobol. ("BPOINT",
        /// "FIX") gives filter BPOINTDS, command AGGIO and UpdateType.DS.
        /// </summary>
        private void SetValues()
        {
            // The using block disposes the trace context on every exit, including the rethrow in
            // the catch below.
            using (TraceContext t = new TraceContext())
            {
                try
                {
                    // A null id matches no case and falls to default, so it throws like any
                    // unknown id.
                    switch (this.netUpProductId)
                    {
                        case netUpProductId_COSMO:
                        case netUpProductId_SISPAC:
                        case netUpProductId_MITOS:
                        case netUpProductId_BPOINTSP:
                        case netUpProductId_27E:
                        case netUpProductId_770OSR:
                        case netUpProductId_AZIMUT:
                            this.homepageUpdateFilter = ProductUpdateParameters.homepageUpdateFilter_BPOINTSP;

                            // Upper-casing first makes the test ignore the case of the document
                            // type. Any type other than LIVEPATCH gets this group's regular
                            // command.
                            if (this.documentType.ToUpper().Equals(updateDocumentType_LIVEPATCH))
                            {
                                command = command_LIVEPATCH;
                            }
                            else
                            {
                                this.command = command_AGGIO;
                            }

                            // The COSMO group, including 27E, 770OSR and AZIMUT, is handled as a
                            // Cobol update.
                            this.updateType = UpdateType.Cobol;

                            break;
                        case netUpProductId_BPOINT:
                        case netUpProductId_BPOINTDS:
                            this.homepageUpdateFilter = ProductUpdateParameters.homepageUpdateFilter_BPOINTDS;

                            if (this.documentType.ToUpper().Equals(updateDocumentType_LIVEPATCH))
                            {
                                command = command_LIVEPATCH;
                            }
                            else
                            {
                                this.command = command_AGGIO;
                            }

                            // The only group that gets UpdateType.DS; every other full branch sets
                            // Cobol.
                            this.updateType = UpdateType.DS;

                            break;
                        // The Tuttomodelli ids, including the IMM, PAG and QUO variants, share the
                        // TM filter and the COMPLEMENTARI command.
                        case netUpProductId_TUTMOD:
                        case netUpProductId_TM:
                        case netUpProductId_TUTMODIMM:
                        case netUpProductId_TUTMODPAG:
                        case netUpProductId_TUTMODQUO:
                            this.homepageUpdateFilter = ProductUpdateParameters.homepageUpdateFilter_TM;

                            if (this.documentType.ToUpper().Equals(updateDocumentType_LIVEPATCH))
                            {
                                command = command_LIVEPATCH;
                            }
                            else
                            {
                                this.command = command_COMPLEMENTARI;
                            }

                            this.updateType = UpdateType.Cobol;

                            break;
                        // TUTBIL, TB and TUBI03 share the TB filter.
                        case netUpProductId_TUTBIL:
                        case netUpProductId_TB:
                        case netUpProductId_TUBI03:
                            this.homepageUpdateFilter = ProductUpdateParameters.homepageUpdateFilter_TB;

                            if (this.documentType.ToUpper().Equals(updateDocumentType_LIVEPATCH))
                            {
                                command = command_LIVEPATCH;
                            }
                            else
                            {
                                this.command = command_COMPLEMENTARI;
                            }

                            this.updateType = UpdateType.Cobol;

                            break;
                        // ANTIRIC shares the SIAR filter and its rules.
                        case netUpProductId_SIAR:
                        case netUpProductId_ANTIRIC:
                            this.homepageUpdateFilter = ProductUpdateParameters.homepageUpdateFilter_SIAR;

                            if (this.documentType.ToUpper().Equals(updateDocumentType_LIVEPATCH))
                            {
                                command = command_LIVEPATCH;
                            }
                            else
                            {
                                this.command = command_COMPLEMENTARI;
                            }

                            this.updateType = UpdateType.Cobol;

                            break;

                        // RATING and VALAZI share the B2 filter and its rules.
                        case netUpProductId_B2:
                        case netUpProductId_RATING:
                        case netUpProductId_VALAZI:
                            this.homepageUpdateFilter = ProductUpdateParameters.homepageUpdateFilter_B2;

                            if (this.documentType.ToUpper().Equals(updateDocumentType_LIVEPATCH))
                            {
                                command = command_LIVEPATCH;
                            }
                            else
                            {
                                this.command = command_COMPLEMENTARI;
                            }

                            this.updateType = UpdateType.Cobol;

                            break;
                        // TESEO is alone in its group, with the same command rule as the other
                        // COMPLEMENTARI groups.
                        case netUpProductId_TESEO:
                            this.homepageUpdateFilter = ProductUpdateParameters.homepageUpdateFilter_TESEO;

                            if (this.documentType.ToUpper().Equals(updateDocumentType_LIVEPATCH))
                            {
                                command = command_LIVEPATCH;
                            }
                            else
                            {
                                this.command = command_COMPLEMENTARI;
                            }

                            this.updateType = UpdateType.Cobol;

                            break;
                        // Only the filter is set here. Command and updateType keep whatever values
                        // they held before, which on construction are the empty string and the
                        // zero enum value.
                        case netUpProductId_STORM:
                            this.homepageUpdateFilter = ProductUpdateParameters.homepageUpdateFilter_STORM;
                            break;

                        // As with STORM, only the filter changes, and the three ARK spellings
                        // share it.
                        case netUpProductId_ARKM:
                        case netUpProductId_ARKMAN:
                        case netUpProductId_ARKmanager:
                            this.homepageUpdateFilter = ProductUpdateParameters.homepageUpdateFilter_ARKMAN;
                            break;

                        // The message shows the id in quotes; a null id prints as ''. The catch
                        // below records the exception and passes it on to the constructor's
                        // caller.
                        default:
                            throw new ApplicationException(string.Format("Invalid Netup Product ID: '{0}'",
                                                                         this.netUpProductId));
                    }

                    // Reached only after a case matched, so these lines trace the values that were
                    // just derived.
                    t.TraceMessage(String.Format("this.updateType = '{0}'", updateType));
                    t.TraceMessage(String.Format("this.command = '{0}'", command));
                    t.TraceMessage(String.Format("this.homepageUpdateFilter = '{0}'", this.homepageUpdateFilter));
                    t.TraceMessage(String.Format("this.documentType = '{0}'", this.documentType));
                }
                catch (Exception e)
                {
                    // The bare throw rethrows the same exception with its stack trace intact once
                    // it has been traced.
                    t.TraceError(e);
                    throw;
                }
            }
        }


        /// <summary>
        /// Builds a new ArrayList of NetUpProduct id and description pairs on each call. The
        /// upper-cased integration name is compared with an upper-case literal, so the match
        /// ignores case. On a match the list holds only the BPOINTDS entry; otherwise it holds
        /// BPOINTDS and then BPOINTSP.
        /// </summary>
        public static ArrayList GetNetUpProductList(bool mustAddComplementari)
        {
            using (TraceContext t = new TraceContext())
            {

                // Traces the integration name that decides which list is returned below.
                t.TraceMessage("NETUP --> " + VALLAREX.Cosmo.Interop.ServerPluginInstancesProvider.ConfiguredProvider.ManifestIntegrationName.ToUpper());
                
                ArrayList allProductsList = new ArrayList();
   
                // Reads the provider property again rather than reusing a local, so the traced
                // value and the tested value come from two separate reads.
                if (VALLAREX.Cosmo.Interop.ServerPluginInstancesProvider.ConfiguredProvider.ManifestIntegrationName.ToUpper() == "CENTRIC")
                    allProductsList.AddRange(new NetUpProduct[] { new NetUpProduct(netUpProductId_BPOINTDS, netUpProductDescr_BPOINTDS)
                                                                 });
                else
                    allProductsList.AddRange(new NetUpProduct[] { new NetUpProduct(netUpProductId_BPOINTDS, netUpProductDescr_BPOINTDS),
                                                                  new NetUpProduct(netUpProductId_BPOINTSP, netUpProductDescr_BPOINTSP)
                                                                 });
                                                                 

                return allProductsList;
            }
        }

        /// <summary>
        /// Returns product ids in a fixed order: B2, BPOINTDS, BPOINTSP, SIAR, TB, TESEO, TM. That
        /// is seven entries, or six when the integration-name test below drops BPOINTSP. The test
        /// is the same one GetNetUpProductList uses, so the two lists agree on whether BPOINTSP is
        /// offered.
        /// </summary>
        public static ArrayList GetProductsWhiteList()
        {
            using (TraceContext t = new TraceContext())
            {
                try
                {
                    ArrayList allProductsList = new ArrayList();
                    allProductsList.Add(netUpProductId_B2);
                    allProductsList.Add(netUpProductId_BPOINTDS);
                    // Upper-casing before the comparison makes the exclusion ignore case, as in
                    // GetNetUpProductList.
                    if (VALLAREX.Cosmo.Interop.ServerPluginInstancesProvider.ConfiguredProvider.ManifestIntegrationName.ToUpper() != "CENTRIC") 
                        allProductsList.Add(netUpProductId_BPOINTSP);
                    allProductsList.Add(netUpProductId_SIAR);
                    allProductsList.Add(netUpProductId_TB);
                    allProductsList.Add(netUpProductId_TESEO);
                    allProductsList.Add(netUpProductId_TM);
                    return allProductsList;
                }
                catch (Exception e)
                {
                    t.TraceError(e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Maps an id to its display description and never throws. Ids with no case here are
        /// returned unchanged, including ids that SetValues accepts such as 27E, ANTIRIC or RATING.
        /// A null id gives null. Example: "TB" gives netUpProductDescr_TUTBIL, while "27E" gives
        /// "27E".
        /// </summary>
        public static string GetProductDescr(string productId)
        {
            string netUpProductId = productId;

            switch (netUpProductId)
            {
                case netUpProductId_SIAR:
                    return netUpProductDescr_SIAR;
                case netUpProductId_TUTBIL:
                case netUpProductId_TB:
                    return netUpProductDescr_TUTBIL;
                case netUpProductId_TUTMOD:
                case netUpProductId_TM:
                    return netUpProductDescr_TUTMOD;
                case netUpProductId_STORM:
                    return netUpProductDescr_STORM;
                case netUpProductId_TESEO:
                    return netUpProductDescr_TESEO;
                case netUpProductId_ARKM:
                case netUpProductId_ARKMAN:
                case netUpProductId_ARKmanager:
                    // The literal returned here equals the value of netUpProductDescr_ARKM.
                    return "ARKmanager";
                case netUpProductId_B2:
                    return netUpProductDescr_B2;
                case netUpProductId_COSMO:
                case netUpProductId_SISPAC:
                case netUpProductId_MITOS:
                case netUpProductId_BPOINTSP:
                    return netUpProductDescr_BPOINTSP;
                case netUpProductId_BPOINT:
                case netUpProductId_BPOINTDS:
                    return netUpProductDescr_BPOINTDS;

                default:
                    return productId;
            }
        }
        /// <summary>
        /// Returns the same filters SetValues assigns for the ids listed here, but an id with no
        /// case comes back unchanged instead of throwing. Example: "TUBI03" returns "TUBI03", while
        /// new ProductUpdateParameters("TUBI03", ...) gets the TB filter. The same holds for
        /// TUTMODIMM, AZIMUT and the other ids not listed.
        /// </summary>
        public static string GetHomepageUpdateFilter (string productId)
        {
            string netUpProductId = productId;

            switch (netUpProductId)
            {
                case netUpProductId_SIAR:
                    return homepageUpdateFilter_SIAR;
                case netUpProductId_TUTBIL:
                case netUpProductId_TB:
                    return homepageUpdateFilter_TB;
                case netUpProductId_TUTMOD:
                case netUpProductId_TM:
                    return homepageUpdateFilter_TM;
                case netUpProductId_STORM:
                    return homepageUpdateFilter_STORM;
                case netUpProductId_TESEO:
                    return homepageUpdateFilter_TESEO;
                case netUpProductId_ARKM:
                case netUpProductId_ARKMAN:
                case netUpProductId_ARKmanager:
                    return homepageUpdateFilter_ARKMAN;
                case netUpProductId_B2:
                    return homepageUpdateFilter_B2;
                case netUpProductId_COSMO:
                case netUpProductId_SISPAC:
                case netUpProductId_MITOS:
                case netUpProductId_BPOINTSP:
                    return homepageUpdateFilter_BPOINTSP;
                case netUpProductId_BPOINT:
                case netUpProductId_BPOINTDS:
                    return homepageUpdateFilter_BPOINTDS;

                default:
                    return productId;
            }
        }
    }

    /// <summary>
    /// Carries one public DeployLocation field, which stays at its default until a caller assigns
    /// it.
    /// </summary>
    [Serializable]
    public class DeployDirManifestRequest
    {
        public DeployLocation DeployLocation;

        public DeployDirManifestRequest()
        {
        }
    }

    [Serializable]
    public class LicenseStatus
    {
        #region enum FILE_READ

        /// <summary>
        /// Result of reading the license file. UNDEFINED is the starting value that the
        /// LicenseStatus constructor sets.
        /// </summary>
        public enum FILE_READ
        {
            UNDEFINED = -1,

            /// <summary>
            /// 0 = TuttoSBLOCCO letto correttamente
            /// </summary>
            OK = 0,

            /// <summary>
            /// TuttoSBLOCCO non trovato
            /// </summary>
            NOT_PRESENT = 1,

            //if 2 = Errore in lettura
            ERROR = 2
        }

        #endregion

        #region enum FILE_WRITE

        /// <summary>
        /// Write outcome for the license file, starting at UNDEFINED in LicenseStatus.
        /// </summary>
        public enum FILE_WRITE
        {
            UNDEFINED = -1,
            OK = 0,
            NO = 1
        }

        #endregion

        #region enum HARDWARE_KEY

        /// <summary>
        /// Hardware key state. ILLEGAL has its own negative value, separate from UNDEFINED, so a
        /// caller can tell it apart from "not checked yet".
        /// </summary>
        public enum HWKEY
        {
            UNDEFINED = -1,
            ILLEGAL = -2,
            OK = 0,
            NO = 1
        }

        #endregion

        #region enum LICENSETYPE

        /// <summary>
        /// Has no UNDEFINED member, which is why the LicenseStatus constructor starts it at OK.
        /// </summary>
        public enum LICENSETYPE
        {
            OK = 0,
            DIDATTICA = 1,
            RIGENERATA = 2
        }

        #endregion

        #region enum SWKEY

        /// <summary>
        /// Uses the same value layout as HWKEY: UNDEFINED, ILLEGAL, OK and NO.
        /// </summary>
        public enum SWKEY
        {
            UNDEFINED = -1,
            ILLEGAL = -2,
            OK = 0,
            NO = 1
        }

        #endregion

        #region enum WEBINFO

        /// <summary>
        /// Outcome of the web check, starting at UNDEFINED in LicenseStatus.
        /// </summary>
        public enum WEBINFO
        {
            UNDEFINED = -1,
            OK = 0,
            ERROR = 1,
            UNAVAILABLE = 2,
            UNCHECKABLE = 3
        }

        #endregion

        /// <summary>
        /// Sets every enum status to UNDEFINED, repeating the field initializers, and sets the
        /// license type to OK. The description strings stay null and the error code stays zero.
        /// </summary>
        public LicenseStatus()
        {
            this._hardwareKey = HWKEY.UNDEFINED;
            this._fileRead = FILE_READ.UNDEFINED;
            this._fileWrite = FILE_WRITE.UNDEFINED;
            this._webInfo = WEBINFO.UNDEFINED;

            this._licenseType = LICENSETYPE.OK;
        }


        #region Variables

        /// <summary>
        /// Each check has an enum outcome with optional text. The hardware key also has a numeric
        /// error code, and the web check has a code string.
        /// </summary>
        private HWKEY _hardwareKey = HWKEY.UNDEFINED;
        private int _hardwareKeyErrCode;
        private string _hardwareKeyErrDesc;
        private FILE_READ _fileRead = FILE_READ.UNDEFINED;
        private string _fileReadDesc;
        private FILE_WRITE _fileWrite = FILE_WRITE.UNDEFINED;
        private string _fileWriteDesc;
        private WEBINFO _webInfo = WEBINFO.UNDEFINED;
        private string _webInfoCode;
        private string _webInfoDesc;
        private string _offlineDesc;

        /// <summary>
        /// Starts with an empty object, so the conversions can use it without a null check unless a
        /// caller assigns null through the property.
        /// </summary>
        private LicenseExpirationInfo _licenseExpirationInfo = new LicenseExpirationInfo();

        private LICENSETYPE _licenseType;

        #endregion

        #region Properties

        public HWKEY HardwareKey
        {
            get { return _hardwareKey; }
            set { _hardwareKey = value; }
        }

        public int HardwareKeyErrCode
        {
            get { return _hardwareKeyErrCode; }
            set { _hardwareKeyErrCode = value; }
        }

        public string HardwareKeyErrDesc
        {
            set { _hardwareKeyErrDesc = value; }
            get { return _hardwareKeyErrDesc; }
        }

        public FILE_READ FileRead
        {
            get { return _fileRead; }
            set { _fileRead = value; }
        }

        public string FileReadDesc
        {
            set { _fileReadDesc = value; }
            get { return _fileReadDesc; }
        }

        public FILE_WRITE FileWrite
        {
            get { return _fileWrite; }
            set { _fileWrite = value; }
        }

        public string FileWriteDesc
        {
            get { return _fileWriteDesc; }
            set { _fileWriteDesc = value; }
        }

        public WEBINFO WebInfo
        {
            get { return _webInfo; }
            set { _webInfo = value; }
        }

        public string WebInfoCode
        {
            get { return _webInfoCode; }
            set { _webInfoCode = value; }
        }

        public string WebInfoDesc
        {
            get { return _webInfoDesc; }
            set { _webInfoDesc = value; }
        }

        public string OfflineDesc
        {
            get { return _offlineDesc; }
            set { _offlineDesc = value; }
        }

        public LicenseExpirationInfo LicenseExpirationInfo
        {
            get { return this._licenseExpirationInfo; }
            set { this._licenseExpirationInfo = value; }
        }

        public LICENSETYPE LicenseType
        {
            get { return _licenseType; }
            set { _licenseType = value; }
        }

        #endregion

        /// <summary>
        /// Builds a new WKLicenseStatus. Each enum value goes through its member name via ToString
        /// and Enum.Parse before the cast to the WK enum. Strings and the error code are assigned
        /// directly. The expiration info is converted by its own helper, which throws on a null
        /// LicenseExpirationInfo.
        /// </summary>
        public WKLicenseStatus ToWKLicenseStatus()
        {
            WKLicenseStatus wkLicenseStatus = new WKLicenseStatus();

            wkLicenseStatus.FileRead = (WKLicenseStatus.FILE_READ)Enum.Parse(typeof(FILE_READ), FileRead.ToString());
            wkLicenseStatus.FileWrite = (WKLicenseStatus.FILE_WRITE)Enum.Parse(typeof(FILE_WRITE), FileWrite.ToString());
            wkLicenseStatus.HardwareKey = (WKLicenseStatus.HWKEY)Enum.Parse(typeof(HWKEY), HardwareKey.ToString());
            wkLicenseStatus.HardwareKeyErrCode = this.HardwareKeyErrCode;
            wkLicenseStatus.FileReadDesc = this.FileReadDesc;
            wkLicenseStatus.FileWriteDesc = this.FileWriteDesc;
            wkLicenseStatus.HardwareKeyErrDesc = this.HardwareKeyErrDesc;
            wkLicenseStatus.OfflineDesc = this.OfflineDesc;
            wkLicenseStatus.WebInfoCode = this.WebInfoCode;
            wkLicenseStatus.WebInfoDesc = this.WebInfoDesc;
            wkLicenseStatus.WebInfo = (WKLicenseStatus.WEBINFO)Enum.Parse(typeof(WEBINFO), WebInfo.ToString());

            wkLicenseStatus.LicenseExpirationInfo = this.LicenseExpirationInfo.ToWKLicenseExpirationInfo();

            wkLicenseStatus.LicenseType = (WKLicenseStatus.LICENSETYPE)Enum.Parse(typeof(LICENSETYPE), LicenseType.ToString());

            return wkLicenseStatus;
        }

        /// <summary>
        /// Starts from a new LicenseStatus and overwrites its fields with the WK values. Each enum
        /// is parsed against the WK enum type from its member name and then cast to the local enum.
        /// The expiration info goes through LicenseExpirationInfo.FromWKLicenseExpirationInfo.
        /// </summary>
        public static LicenseStatus FromWKLicenseStatus(WKLicenseStatus wkLicenseStatus)
        {
            LicenseStatus licenseStatus = new LicenseStatus();

            licenseStatus.FileRead = (FILE_READ)Enum.Parse(typeof(WKLicenseStatus.FILE_READ), wkLicenseStatus.FileRead.ToString());
            licenseStatus.FileWrite = (FILE_WRITE)Enum.Parse(typeof(WKLicenseStatus.FILE_WRITE), wkLicenseStatus.FileWrite.ToString());
            licenseStatus.HardwareKey = (HWKEY)Enum.Parse(typeof(WKLicenseStatus.HWKEY), wkLicenseStatus.HardwareKey.ToString());
            licenseStatus.HardwareKeyErrCode = wkLicenseStatus.HardwareKeyErrCode;
            licenseStatus.FileReadDesc = wkLicenseStatus.FileReadDesc;
            licenseStatus.FileWriteDesc = wkLicenseStatus.FileWriteDesc;
            licenseStatus.HardwareKeyErrDesc = wkLicenseStatus.HardwareKeyErrDesc;
            licenseStatus.OfflineDesc = wkLicenseStatus.OfflineDesc;
            licenseStatus.WebInfoCode = wkLicenseStatus.WebInfoCode;
            licenseStatus.WebInfoDesc = wkLicenseStatus.WebInfoDesc;
            licenseStatus.WebInfo = (WEBINFO)Enum.Parse(typeof(WKLicenseStatus.WEBINFO), wkLicenseStatus.WebInfo.ToString());

            licenseStatus.LicenseExpirationInfo = LicenseExpirationInfo.FromWKLicenseExpirationInfo(wkLicenseStatus.LicenseExpirationInfo);

            licenseStatus.LicenseType = (LICENSETYPE)Enum.Parse(typeof(WKLicenseStatus.LICENSETYPE), wkLicenseStatus.LicenseType.ToString());

            return licenseStatus;
        }
    }

    /// <summary>
    /// One licensed module. Dates are kept as strings and never parsed here. QUANTITA and LIVELLO
    /// read zero until assigned.
    /// </summary>
    [Serializable]
    public class LicenseDataModulo
    {
        public String MODULO;
        public String DESCRIZIONE;
        public string MODULOQUANTITA;
        public string ARGOMENTOQUANTITATIVO;
        public int QUANTITA;
        public string DATAATTIVAZIONE;
        public string DATADISATTIVAZIONE;
        public int LIVELLO;
        public string SISTEMAINFORMATIVO;

        public LicenseDataModulo()
        {
        }
    }

    /// <summary>
    /// One licensed service with its own credentials and an array of modules. The array is null
    /// until assigned.
    /// </summary>
    [Serializable]
    public class LicenseDataServizio
    {
        public String SERVIZIO;
        public String STATOLICENZA;
        public String DATAISCRIZIONESERVIZIO;
        public String DATASCADENZASERVIZIO;
        public String DATASOSPENSIONESERVIZIO;
        public string LOGIN;
        public string PASSWORD;
        public string GRUPPOSERVIZI;

        public LicenseDataModulo[] LISTAMODULI;

        public LicenseDataServizio()
        {
        }
    }

    /// <summary>
    /// Customer, reseller and license fields with arrays of modules and services. Every string and
    /// array is null and every counter is zero until a caller fills them.
    /// </summary>
    [Serializable()]
    public class LicenseData
    {
        public String RAGSOC;
        public String CODFISC;
        public String PIVA;
        public String INDINSTALLAZIONE;
        public String STATOCLIENTE;
        public String DATAATTIVAZIONECLIENTE;
        public String DATADISATTIVAZIONECLIENTE;
        public String DATASOSPENSIONECLIENTE;
        public String GIORNIALLASOSPENSIONE;
        public String RIVENDITOREVENDITA;
        public String EMAILRIVENDITOREVENDITA;
        public String TELRIVENDITOREVENDITA;
        public String FAXRIVENDITOREVENDITA;
        public String INDRIVENDITOREVENDITA;
        public String RIVENDITOREASSISTENZA;
        public String EMAILRIVENDITOREASSISTENZA;
        public String TELRIVENDITOREASSISTENZA;
        public String FAXRIVENDITOREASSISTENZA;
        public String INDRIVENDITOREASSISTENZA;
        public String STATOLICENZA;
        public String DATATTIVAZIONELICENZA;
        public String DATADISATTIVAZIONELICENZA;
        public String DATASOSPENSIONELICENZA;
        public String LICENZAPRINCIPALE;
        public String RAGSOCSTUDIOPRINCIPALE;
        public String INDSTUDIOPRINCIPALE;
        public int NUMEROPOSTILAVORO;
        public int NUMEROCEDOLINI;
        public int NUMEROSTAMPEREMOTE;
        public int NUMEROAZIENDECONDIVISE;
        public String IDLICENZA;
        public String DATAULTIMOACCESSO;

        public LicenseDataModulo[] LISTAMODULI;

        public LicenseDataServizio[] LISTASERVIZI;

        public LicenseData()
        {
        }
    }

    /// <summary>
    /// The new keyword hides the base arrays behind DataTable fields with the same names. Code that
    /// reaches the object through a LicenseData reference sees the arrays, not the tables, so the
    /// two pairs are stored separately.
    /// </summary>
    [Serializable]
    public class LicenseDataRpt : LicenseData
    {
        public new System.Data.DataTable LISTAMODULI;
        public new System.Data.DataTable LISTASERVIZI;

        public LicenseDataRpt()
        {
        }
    }

    /// <summary>
    /// Pairs the license file location, held in properties, with public underscore fields that are
    /// copied one by one in the conversions below.
    /// </summary>
    [Serializable]
    public class LicenseAccount
    {
        #region Public properties

        public String LicenseFileName
        {
            get { return licenseFileName; }
            set { licenseFileName = value; }
        }

        public String LicenseFilePath
        {
            get { return licenseFilePath; }
            set { licenseFilePath = value; }
        }

        #endregion

        #region Private fields

        private String licenseFileName = String.Empty;
        private String licenseFilePath = String.Empty;

        #endregion

        #region Constructor

        /// <summary>
        /// Sets the defaults: DateTime.MinValue for the local date, a fresh LicenseStatus, empty
        /// strings, and the string "-1" for the return code. _licenseKeyValue, _licenseKeyData,
        /// _sistemaInformativo and _prodotto stay null.
        /// </summary>
        public LicenseAccount()
        {
            this._licenseDateLocal = DateTime.MinValue;
            this._licenseStatus = new LicenseStatus();
            this._licenseCode = String.Empty;
            this._licenseOwner = String.Empty;
            this._retMessage = String.Empty;
            this._retCode = "-1";
        }

        #endregion

        public DateTime _licenseDateLocal;

        public LicenseStatus _licenseStatus;

        public string _licenseCode;

        public string _licenseKeyValue;

        public string _licenseKeyData;
      
        public string _licenseOwner;
     
        public string _sistemaInformativo;

        public string _prodotto;

        public string _retMessage;

        public string _retCode;

        /// <summary>
        /// Copies each field onto a new WKLicenseAccount. The status goes through
        /// ToWKLicenseStatus, so a null _licenseStatus throws here, and the catch traces the
        /// exception and rethrows it.
        /// </summary>
        public WKLicenseAccount ToWKLicenseAccount()
        {
            using (TraceContext t = new TraceContext())
            {
                try
                {
                    WKLicenseAccount wkLicenseAccount = new WKLicenseAccount();
                    wkLicenseAccount._licenseDateLocal = this._licenseDateLocal;
                    wkLicenseAccount._licenseStatus = this._licenseStatus.ToWKLicenseStatus();
                    wkLicenseAccount._licenseCode = this._licenseCode;
                    wkLicenseAccount._licenseKeyValue = this._licenseKeyValue;
                    wkLicenseAccount._licenseKeyData = this._licenseKeyData;
                    wkLicenseAccount._licenseOwner = this._licenseOwner;
                    wkLicenseAccount._sistemaInformativo = this._sistemaInformativo;
                    wkLicenseAccount._prodotto = this._prodotto;
                    wkLicenseAccount._retMessage = this._retMessage;
                    wkLicenseAccount._retCode = this._retCode;

                    wkLicenseAccount.LicenseFileName = LicenseFileName;
                    wkLicenseAccount.LicenseFilePath = LicenseFilePath;

                    return wkLicenseAccount;
                }
                catch (Exception e)
                {
                    t.TraceError(e);
                    throw;
                }
            }
        }
            
        /// <summary>
        /// Starts from a new LicenseAccount, so it begins from the constructor defaults, then
        /// assigns the WK values. The status is rebuilt through LicenseStatus.FromWKLicenseStatus.
        /// A null argument throws, and the catch traces and rethrows.
        /// </summary>
        public static LicenseAccount FromWKLicenseAccount(WKLicenseAccount wkLicenseAccount)
        {
            using (TraceContext t = new TraceContext())
            {
                try
                {
                    LicenseAccount licenseAccount = new LicenseAccount();
                    licenseAccount._licenseDateLocal = wkLicenseAccount._licenseDateLocal;
                    licenseAccount._licenseStatus = LicenseStatus.FromWKLicenseStatus(wkLicenseAccount._licenseStatus);
                    licenseAccount._licenseKeyValue = wkLicenseAccount._licenseKeyValue;
                    licenseAccount._licenseKeyData = wkLicenseAccount._licenseKeyData;
                    licenseAccount._licenseOwner = wkLicenseAccount._licenseOwner;
                    licenseAccount._sistemaInformativo = wkLicenseAccount._sistemaInformativo;
                    licenseAccount._prodotto = wkLicenseAccount._prodotto;
                    licenseAccount._retMessage = wkLicenseAccount._retMessage;
                    licenseAccount._retCode = wkLicenseAccount._retCode;

                    licenseAccount.LicenseFileName = wkLicenseAccount.LicenseFileName;
                    licenseAccount.LicenseFilePath = wkLicenseAccount.LicenseFilePath;

                    return licenseAccount;
                }
                catch (Exception e)
                {
                    t.TraceError(e);
                    throw;
                }
            }
        }
    }

    /// <summary>
    /// Two public credential fields, both null until assigned.
    /// </summary>
    [Serializable]
    public class ServiceAccount
    {
        public String login;
        public String password;
    }

    /// <summary>
    /// Result of an offline-date check: a status and a count of offline days, each behind a plain
    /// property.
    /// </summary>
    [Serializable]
    public class OffLineDateCheckResult
    {
        private OffLineStatus status;
        public OffLineStatus Status
        {
            get
            {
                return status;
            }
            set
            {
                status = value;
            }
        }

        private int offlineDays;
        public int OffLineDays
        {
            get
            {
                return offlineDays;
            }
            set
            {
                offlineDays = value;
            }
        }

        /// <summary>
        /// Text used in trace output. Status prints as its enum member name.
        /// </summary>
        public override string ToString()
        {
            return string.Format("Status = '{0}' - offline days = '{1}'", this.status.ToString(), this.offlineDays.ToString());
        }
    }

    /// <summary>
    /// Keeps the license status and expiry date as plain strings. The constants name the expected
    /// status values, but nothing here checks Status against them or parses ExpiryDate.
    /// </summary>
    [Serializable]
    public class LicenseExpirationInfo
    {
        public const string licenseStatus_SOSPESO = "SOSPESO";
        public const string licenseStatus_ATTIVO = "ATTIVO";
        public const string licenseStatus_DISATTIVO = "DISATTIVO";

        /// <summary>
        /// This field backs the Status property, even though it is declared next to ExpiryDate.
        /// </summary>
        string status = string.Empty;
        public string ExpiryDate
        {
            get { return this.expiryDate; }
            set { this.expiryDate = value; }
        }

        string expiryDate = string.Empty;
        public string Status
        {
            get { return this.status; }
            set { this.status = value; }
        }


        public override string ToString()
        {
            return string.Format("Status = '{0}' - ExpiryDate = '{1}'", this.status, this.expiryDate);
        }



        /// <summary>
        /// Copies the two strings from the WK object. A null argument throws, and the exception is
        /// traced and rethrown.
        /// </summary>
        internal static LicenseExpirationInfo FromWKLicenseExpirationInfo(
            WKLicenseExpirationInfo wKLicenseExpirationInfo)
        {
            using (TraceContext t = new TraceContext())
            {
                try
                {
                    LicenseExpirationInfo ret = new LicenseExpirationInfo();
                    ret.ExpiryDate = wKLicenseExpirationInfo.ExpiryDate;
                    ret.Status = wKLicenseExpirationInfo.Status;

                    return ret;
                }
                catch (Exception e)
                {
                    t.TraceError(e);
                    throw;
                }
            }
        }



        /// <summary>
        /// Builds the WK counterpart with the same two strings, reversing
        /// FromWKLicenseExpirationInfo.
        /// </summary>
        internal WKLicenseExpirationInfo ToWKLicenseExpirationInfo()
        {
            using (TraceContext t = new TraceContext())
            {
                try
                {
                    WKLicenseExpirationInfo ret = new WKLicenseExpirationInfo();
                    ret.ExpiryDate = this.ExpiryDate;
                    ret.Status = this.Status;

                    return ret;
                }
                catch (Exception e)
                {
                    t.TraceError(e);
                    throw;
                }
            }
        }
    }
}

namespace VALLAREX.Cosmo.Interop.schema
{
    /// <summary>
    /// Declares only a parameterless constructor and no members, in its own schema namespace.
    /// </summary>
    public class MenuDS
    {
        public MenuDS()
        {
        }
    }
}
