using System;
using System.Data;
using System.Windows.Forms;

using WSConsole.libraries;

namespace WSConsole
{
    /// <summary>
    /// COMmanager: WSConsole &lt;file parametri xml&gt;. Reads the app.config values, lets the parameters
    /// file override them, then sends through ConsoleWS a fax to each FaxRecipient and a LOL or ROL to
    /// each LOL-ROLRecipient, as the Action row asks ("S"). Exit code 0 when all were sent.
    /// </summary>
    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            Application.EnableVisualStyles();
            if (args.Length < 1)
            {
                MessageBox.Show("Uso: WSConsole <file parametri xml>", "COMmanager", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return 1;
            }

            CAppConfigManager configManager = new CAppConfigManager();
            configManager.read();
            WSConsoleParams consoleParams = new WSConsoleParams();
            consoleParams.AppConfig = configManager.AppConfig;
            if (!consoleParams.loadData(args[0]))
            {
                return 1;
            }
            CAppConfig config = consoleParams.AppConfig;

            ManagerService._coupon = config.Coupon;
            ManagerService._securityCode = config.SecurityCode;
            ManagerService._login = config.Login;
            ManagerService._license = config.License;
            ManagerService._name = config.Name;
            ManagerService._proxyServer = config.ProxyServer;
            ManagerService._proxyPort = config.ProxyPort;
            ManagerService._proxyDomain = config.ProxyDomain;
            ManagerService._proxyUsername = config.ProxyUserName;
            ManagerService._proxyPassword = config.ProxyPassword;

            CWaitForm waitForm = new CWaitForm();
            waitForm.staticMessage = "Invio in corso...";
            waitForm.displayWaitForm();
            try
            {
                if (IsActive(consoleParams.ActionFAX) && consoleParams.FaxRecipient != null)
                {
                    SetFaxSender(config);
                    ManagerFAX._documentPath = consoleParams.DocumentFax;
                    foreach (DataRow row in consoleParams.FaxRecipient.Rows)
                    {
                        ManagerFAX._lastNameREC = consoleParams.getParam("", row[WSConsoleParams.C_Name]);
                        ManagerFAX._FaxREC = consoleParams.getParam("", row[WSConsoleParams.C_FAX]);
                        waitForm.dynamicMessage = "FAX: " + ManagerFAX._lastNameREC;
                        ManagerFAX.Send();
                    }
                }
                if ((IsActive(consoleParams.ActionLOL) || IsActive(consoleParams.ActionROL)) && consoleParams.PostRecipient != null)
                {
                    SetPostSender(config);
                    ManagerPosta._documentPath = consoleParams.DocumentPost;
                    foreach (DataRow row in consoleParams.PostRecipient.Rows)
                    {
                        SetPostRecipient(consoleParams, row);
                        if (IsActive(consoleParams.ActionLOL))
                        {
                            waitForm.dynamicMessage = "LOL: " + ManagerPosta._lastNameREC;
                            ManagerPosta.SendLOL();
                        }
                        if (IsActive(consoleParams.ActionROL))
                        {
                            waitForm.dynamicMessage = "ROL: " + ManagerPosta._lastNameREC;
                            ManagerPosta.SendROL();
                        }
                    }
                }
            }
            catch (ConsoleWsException ex)
            {
                // A code that is a key of Errors (local checks, AUT00001...) has its own text.
                String text = Errors.ResourceManager.GetString(ex.Code);
                ShowError(waitForm, text != null ? text : String.Format(Errors.MSG00003, ex.Message));
                return 1;
            }
            catch (Exception ex)
            {
                LogManager.WriteException(ex);
                ShowError(waitForm, String.Format(Errors.MSG00002, ex.Message));
                return 1;
            }
            waitForm.removeWaitForm();
            return 0;
        }

        private static bool IsActive(String action)
        {
            return String.Compare(action, "S", true) == 0;
        }

        private static void ShowError(CWaitForm waitForm, String text)
        {
            waitForm.removeWaitForm();
            LogManager.WriteErrorMsg(text);
            MessageBox.Show(text, "COMmanager", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        private static void SetFaxSender(CAppConfig config)
        {
            ManagerFAX._TitleSND = config.Title;
            ManagerFAX._firstNameSND = config.firstName;
            ManagerFAX._lastNameSND = config.lastName;
            ManagerFAX._companySND = config.company;
            ManagerFAX._addressTypeSND = config.addressType;
            ManagerFAX._streetSND = config.street;
            ManagerFAX._addressNumberSND = config.addressNumber;
            ManagerFAX._addressDetailsSND = config.addressDetails;
            ManagerFAX._CitySND = config.City;
            ManagerFAX._stateOrProvinceSND = config.stateOrProvince;
            ManagerFAX._countryOrRegionSND = config.countryOrRegion;
            ManagerFAX._zipOrPostalCodeSND = config.zipOrPostalCode;
            ManagerFAX._postalBoxSND = config.postalBox;
            ManagerFAX._phoneSND = config.phone;
            // The sender's fax number of a fax is the SenderFax of the FaxHeader.
            ManagerFAX._FaxSND = config.FromFax;
            ManagerFAX._mobileSND = config.mobile;
            ManagerFAX._emailSND = config.email;
            ManagerFAX._FromSmsSND = config.FromSms;
            ManagerFAX._FromFaxSND = config.FromFax;
        }

        private static void SetPostSender(CAppConfig config)
        {
            ManagerPosta._TitleSND = config.Title;
            ManagerPosta._firstNameSND = config.firstName;
            ManagerPosta._lastNameSND = config.lastName;
            ManagerPosta._companySND = config.company;
            ManagerPosta._addressTypeSND = config.addressType;
            ManagerPosta._streetSND = config.street;
            ManagerPosta._addressNumberSND = config.addressNumber;
            ManagerPosta._addressDetailsSND = config.addressDetails;
            ManagerPosta._CitySND = config.City;
            ManagerPosta._stateOrProvinceSND = config.stateOrProvince;
            ManagerPosta._countryOrRegionSND = config.countryOrRegion;
            ManagerPosta._zipOrPostalCodeSND = config.zipOrPostalCode;
            ManagerPosta._postalBoxSND = config.postalBox;
            ManagerPosta._phoneSND = config.phone;
            ManagerPosta._FaxSND = config.Fax;
            ManagerPosta._mobileSND = config.mobile;
            ManagerPosta._emailSND = config.email;
            ManagerPosta._FromSmsSND = config.FromSms;
            ManagerPosta._FromFaxSND = config.FromFax;
        }

        private static void SetPostRecipient(WSConsoleParams consoleParams, DataRow row)
        {
            ManagerPosta._TitleREC = consoleParams.getParam("", row[WSConsoleParams.C_Title]);
            ManagerPosta._firstNameREC = consoleParams.getParam("", row[WSConsoleParams.C_firstName]);
            ManagerPosta._lastNameREC = consoleParams.getParam("", row[WSConsoleParams.C_lastName]);
            ManagerPosta._companyREC = consoleParams.getParam("", row[WSConsoleParams.C_company]);
            ManagerPosta._addressTypeREC = consoleParams.getParam("", row[WSConsoleParams.C_addressType]);
            ManagerPosta._streetREC = consoleParams.getParam("", row[WSConsoleParams.C_street]);
            ManagerPosta._addressNumberREC = consoleParams.getParam("", row[WSConsoleParams.C_addressNumber]);
            ManagerPosta._addressDetailsREC = consoleParams.getParam("", row[WSConsoleParams.C_addressDetails]);
            ManagerPosta._CityREC = consoleParams.getParam("", row[WSConsoleParams.C_City]);
            ManagerPosta._stateOrProvinceREC = consoleParams.getParam("", row[WSConsoleParams.C_stateOrProvince]);
            ManagerPosta._countryOrRegionREC = consoleParams.getParam("", row[WSConsoleParams.C_countryOrRegion]);
            ManagerPosta._zipOrPostalCodeREC = consoleParams.getParam("", row[WSConsoleParams.C_zipOrPostalCode]);
            ManagerPosta._postalBoxREC = consoleParams.getParam("", row[WSConsoleParams.C_postalBox]);
            ManagerPosta._phoneREC = consoleParams.getParam("", row[WSConsoleParams.C_phone]);
            ManagerPosta._FaxREC = consoleParams.getParam("", row[WSConsoleParams.C_Fax]);
            ManagerPosta._mobileREC = consoleParams.getParam("", row[WSConsoleParams.C_mobile]);
            ManagerPosta._emailREC = consoleParams.getParam("", row[WSConsoleParams.C_email]);
        }
    }
}
