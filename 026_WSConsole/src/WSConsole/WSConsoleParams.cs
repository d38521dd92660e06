/*
 * Loads the parameter XML file into a DataSet and turns it into settings. loadData reads the file
 * and keeps each named table, with missing ones becoming null. The read methods then copy the
 * first row of the Proxy, Config, Action and header tables into the shared CAppConfig instance and
 * into the string properties. Each read method catches its own errors, so a bad section stops at
 * the failing value without affecting the others. A failure to read the file itself is logged,
 * shown in a message box and reported as false. The recipient tables are only exposed as DataTable
 * properties.
 */
using System;
using System.Web;
using System.Data;
using System.Xml;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.IO;
using System.Web.Services.Protocols;

using WSConsole.libraries;

namespace WSConsole
{
    /// <summary>
    /// Classe per la lettura del file xml dei parametri
    /// </summary>
    public class WSConsoleParams
    {
        // Nomi da assegnare alle tabelle
        private const string C_Proxy = "Proxy";
        private const string C_Config = "Config";
        private const string C_Action = "Action";
        private const string C_SmsHeader = "SmsHeader";
        private const string C_SmsRecipient = "SmsRecipient";
        private const string C_FaxHeader = "FaxHeader";
        private const string C_FaxRecipient = "FaxRecipient";
        /// <summary>
        /// Table names must match the element names in the XML exactly, including the hyphen,
        /// because ReadXml names tables after elements.
        /// </summary>
        private const string C_PostHeader = "LOL-ROLHeader";
        private const string C_PostRecipient = "LOL-ROLRecipient";

        // Nomi delle colonne
        private const string C_Proxy_Server = "Server";
        private const string C_Proxy_Port = "Port";
        private const string C_Proxy_Domain = "Domain";
        private const string C_Proxy_User = "User";
        private const string C_Proxy_Password = "Password";
        private const string C_Config_Coupon = "Coupon";
        private const string C_Config_SecurityCode = "SecurityCode";
        private const string C_Config_Login = "Login";
        private const string C_Config_License = "License";
        private const string C_Config_Name = "Name";
        private const string C_Action_SMS = "SMS";
        private const string C_Action_FAX = "FAX";
        private const string C_Action_LOL = "LOL";
        private const string C_Action_ROL = "ROL";
        public const string C_SenderCellphone = "SenderCellphone";
        public const string C_SenderFax = "SenderFax";
        public const string C_Title = "title";
        public const string C_firstName = "firstName";
        public const string C_lastName = "lastName";
        public const string C_company = "company";
        public const string C_addressType = "addressType";
        public const string C_street = "street";
        public const string C_addressNumber = "addressNumber";
        public const string C_addressDetails = "addressDetails";
        public const string C_City = "City";
        public const string C_stateOrProvince = "stateOrProvince";
        public const string C_countryOrRegion = "countryOrRegion";
        public const string C_zipOrPostalCode = "zipOrPostalCode";
        public const string C_postalBox = "postalBox";
        public const string C_phone = "phone";
        public const string C_Fax = "Fax";
        public const string C_mobile = "mobile";
        public const string C_email = "email";
        public const string C_Message = "Message";
        public const string C_Name = "Name";
        public const string C_Cellphone = "Cellphone";
        public const string C_FAX = "FAX";
        public const string C_Document = "Document";

        // Dataset che conterrà le tabelle
        private DataSet _dsConsoleParams = new DataSet();
        /// <summary>
        /// These empty tables are only initial values; loadData overwrites each one with the
        /// DataSet lookup, which is null when the file has no such table.
        /// </summary>
        private DataTable _dtProxy = new DataTable();
        private DataTable _dtConfig = new DataTable();
        private DataTable _dtAction = new DataTable();
        private DataTable _dtSmsHeader = new DataTable();
        private DataTable _dtSmsRecipient = new DataTable();
        private DataTable _dtFaxHeader = new DataTable();
        private DataTable _dtFaxRecipient = new DataTable();
        private DataTable _dtPostHeader = new DataTable();
        private DataTable _dtPostRecipient = new DataTable();

        /// <summary>
        /// Receives the proxy, config and header values copied by the read methods.
        /// </summary>
        private CAppConfig _appConfig = new CAppConfig();
        private string _messageSMS = string.Empty;
        private string _documentFax = string.Empty;
        private string _documentPost = string.Empty;

        private string _actionSMS = string.Empty;
        private string _actionFAX = string.Empty;
        private string _actionLOL = string.Empty;
        private string _actionROL = string.Empty;

        /// <summary>
        /// Replacing the DataSet does not refresh the table fields; they change only when loadData
        /// runs.
        /// </summary>
        public DataSet ConsoleParams
        {
            set
            {
                _dsConsoleParams = value;
            }
            get
            {
                return _dsConsoleParams;
            }
        }
        public DataTable Proxy
        {
            set
            {
                _dtProxy = value;
            }
            get
            {
                return _dtProxy;
            }
        }
        public DataTable Action
        {
            set
            {
                _dtAction = value;
            }
            get
            {
                return _dtAction;
            }
        }
        public DataTable SmsHeader
        {
            set
            {
                _dtSmsHeader = value;
            }
            get
            {
                return _dtSmsHeader;
            }
        }
        public DataTable SmsRecipient
        {
            set
            {
                _dtSmsRecipient = value;
            }
            get
            {
                return _dtSmsRecipient;
            }
        }
        public DataTable FaxHeader
        {
            set
            {
                _dtFaxHeader = value;
            }
            get
            {
                return _dtFaxHeader;
            }
        }
        public DataTable FaxRecipient
        {
            set
            {
                _dtFaxRecipient = value;
            }
            get
            {
                return _dtFaxRecipient;
            }
        }

        public DataTable PostHeader
        {
            set
            {
                _dtPostHeader = value;
            }
            get
            {
                return _dtPostHeader;
            }
        }

        public DataTable PostRecipient
        {
            set
            {
                _dtPostRecipient = value;
            }
            get
            {
                return _dtPostRecipient;
            }
        }

        public CAppConfig AppConfig
        {
            get
            {
                return _appConfig;
            }
            set
            {
                _appConfig = value;
            }
        }
        public string MessageSMS
        {
            get { return _messageSMS; }
            set { _messageSMS = value; }
        }

        public string DocumentFax
        {
            get { return _documentFax; }
            set { _documentFax = value; }
        }

        public string DocumentPost
        {
            get { return _documentPost; }
            set { _documentPost = value; }
        }

        /// <summary>
        /// The Action strings hold the raw text of the first Action row, or empty when a column
        /// holds DBNull.
        /// </summary>
        public string ActionSMS
        {
            get { return _actionSMS; }
            set { _actionSMS = value; }
        }

        public string ActionFAX
        {
            get { return _actionFAX; }
            set { _actionFAX = value; }
        }

        public string ActionLOL
        {
            get { return _actionLOL; }
            set { _actionLOL = value; }
        }

        public string ActionROL
        {
            get { return _actionROL; }
            set { _actionROL = value; }
        }

        // File di Lettura
        public Boolean loadData(String paramsFile)
        {
            Boolean result = true;

            try
            {
                // DTDs are ignored and no resolver is set, so the file cannot pull in external
                // entities or DTD content.
                XmlReaderSettings settings = new XmlReaderSettings();
                settings.DtdProcessing = DtdProcessing.Ignore;
                settings.XmlResolver = null;
                using (XmlReader reader = XmlReader.Create(paramsFile, settings))
                {
                    // ReadXml reads into the current DataSet without clearing it, so rows from an
                    // earlier load stay ahead of the new ones and row 0 still comes from the first
                    // load.
                    _dsConsoleParams.ReadXml(reader);
                }

                // A table name that is not in the file returns null here, and each read method
                // checks for that before using the table.
                _dtProxy = _dsConsoleParams.Tables[C_Proxy];
                _dtConfig = _dsConsoleParams.Tables[C_Config];
                _dtAction = _dsConsoleParams.Tables[C_Action];
                _dtSmsHeader = _dsConsoleParams.Tables[C_SmsHeader];
                _dtSmsRecipient = _dsConsoleParams.Tables[C_SmsRecipient];
                _dtFaxHeader = _dsConsoleParams.Tables[C_FaxHeader];
                _dtFaxRecipient = _dsConsoleParams.Tables[C_FaxRecipient];
                _dtPostHeader = _dsConsoleParams.Tables[C_PostHeader];
                _dtPostRecipient = _dsConsoleParams.Tables[C_PostRecipient];

                // The tables must be assigned before these calls. Each read swallows its own
                // errors, so a problem in one section never makes loadData return false.
                readProxy();
                readConfig();
                readAction();
                readSmsHeader();
                readFaxHeader();
                readPostHeader();
            }
            catch (Exception ex)
            {
                // Reached when the file is missing or the XML cannot be parsed; the path goes to
                // the log and the user sees a generic message box.
                LogManager.WriteErrorMsg("Errore in lettura file xml \"" + paramsFile + "\"");
                MessageBox.Show("Errore in lettura file xml", "COMmanager", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                result = false;
            }

            return result;
        }
        /// <summary>
        /// Turns a DBNull cell into an empty string and casts any other value to string, so a
        /// non-string value throws InvalidCastException.
        /// </summary>
        public string getParam(string type, object param)
        {
            string retVal = string.Empty;
            if (param.GetType() != typeof(System.DBNull))
                retVal = (string)param;

            return retVal;
        }

        /// <summary>
        /// Use this for optional columns: an absent column gives an empty string, whereas indexing
        /// a DataRow with an absent column throws ArgumentException.
        /// </summary>
        private string getColumnParam(DataRow dr, string column)
        {
            if (!dr.Table.Columns.Contains(column))
                return string.Empty;
            return getParam("", dr[column]);
        }

        /// <summary>
        /// Server and Port are required columns and Domain, User and Password are optional. If Port
        /// is missing, ProxyServer is already set when the exception is swallowed, and the
        /// remaining proxy values are left unchanged.
        /// </summary>
        private void readProxy()
        {
            try
            {
                if (_dtProxy != null && _dtProxy.Rows.Count > 0)
                {
                    DataRow dr = _dtProxy.Rows[0];
                    if (dr != null)
                    {
                        _appConfig.ProxyServer = getParam("", dr[C_Proxy_Server]);
                        _appConfig.ProxyPort = getParam("", dr[C_Proxy_Port]);
                        _appConfig.ProxyDomain = getColumnParam(dr, C_Proxy_Domain);
                        _appConfig.ProxyUserName = getColumnParam(dr, C_Proxy_User);
                        _appConfig.ProxyPassword = getColumnParam(dr, C_Proxy_Password);
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// All five Config columns are required. For example, a missing Login column leaves Coupon
        /// and SecurityCode set, but Login, License and Name keep their previous values.
        /// </summary>
        private void readConfig()
        {
            try
            {
                if (_dtConfig != null && _dtConfig.Rows.Count > 0)
                {
                    DataRow dr = _dtConfig.Rows[0];
                    if (dr != null)
                    {
                        _appConfig.Coupon = getParam("", dr[C_Config_Coupon]);
                        _appConfig.SecurityCode = getParam("", dr[C_Config_SecurityCode]);
                        _appConfig.Login = getParam("", dr[C_Config_Login]);
                        _appConfig.License = getParam("", dr[C_Config_License]);
                        _appConfig.Name = getParam("", dr[C_Config_Name]);
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Uses only the first Action row; a missing column stops the remaining assignments, which
        /// keep their earlier values.
        /// </summary>
        private void readAction()
        {
            try
            {
                if (_dtAction != null && _dtAction.Rows.Count > 0)
                {
                    DataRow dr = _dtAction.Rows[0];
                    if (dr != null)
                    {
                        _actionSMS = getParam("", dr[C_Action_SMS]);
                        _actionFAX = getParam("", dr[C_Action_FAX]);
                        _actionLOL = getParam("", dr[C_Action_LOL]);
                        _actionROL = getParam("", dr[C_Action_ROL]);
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Reads both the sender number and the message text from the first row, and both columns
        /// are required.
        /// </summary>
        private void readSmsHeader()
        {
            try
            {
                if (_dtSmsHeader != null && _dtSmsHeader.Rows.Count > 0)
                {
                    DataRow dr = _dtSmsHeader.Rows[0];
                    if (dr != null)
                    {
                        _appConfig.FromSms = getParam("", dr[C_SenderCellphone]);
                        _messageSMS = getParam("", dr[C_Message]);
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// The sender fax and document path come from the first FaxHeader row, and both columns are
        /// required.
        /// </summary>
        private void readFaxHeader()
        {
            try
            {
                if (_dtFaxHeader != null && _dtFaxHeader.Rows.Count > 0)
                {
                    DataRow dr = _dtFaxHeader.Rows[0];
                    if (dr != null)
                    {
                        _appConfig.FromFax = getParam("", dr[C_SenderFax]);
                        _documentFax = getParam("", dr[C_Document]);
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Every column here goes through getColumnParam, so a missing column gives an empty value
        /// instead of stopping the section partway.
        /// </summary>
        private void readPostHeader()
        {
            try
            {
                if (_dtPostHeader != null && _dtPostHeader.Rows.Count > 0)
                {
                    DataRow dr = _dtPostHeader.Rows[0];
                    if (dr != null)
                    {
                        _appConfig.Title = getColumnParam(dr, C_Title);
                        _appConfig.firstName = getColumnParam(dr, C_firstName);
                        _appConfig.lastName = getColumnParam(dr, C_lastName);
                        _appConfig.company = getColumnParam(dr, C_company);
                        _appConfig.addressType = getColumnParam(dr, C_addressType);
                        _appConfig.street = getColumnParam(dr, C_street);
                        _appConfig.addressNumber = getColumnParam(dr, C_addressNumber);
                        _appConfig.addressDetails = getColumnParam(dr, C_addressDetails);
                        _appConfig.City = getColumnParam(dr, C_City);
                        _appConfig.stateOrProvince = getColumnParam(dr, C_stateOrProvince);
                        _appConfig.countryOrRegion = getColumnParam(dr, C_countryOrRegion);
                        _appConfig.zipOrPostalCode = getColumnParam(dr, C_zipOrPostalCode);
                        _appConfig.postalBox = getColumnParam(dr, C_postalBox);
                        _appConfig.phone = getColumnParam(dr, C_phone);
                        _appConfig.Fax = getColumnParam(dr, C_Fax);
                        _appConfig.mobile = getColumnParam(dr, C_mobile);
                        _appConfig.email = getColumnParam(dr, C_email);
                        _documentPost = getColumnParam(dr, C_Document);
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

       
    }
}
