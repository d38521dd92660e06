/*
 * Sends one fax through the console web service from values held in public static fields, which a
 * caller sets before calling Send. Send first initializes the inherited service connection. It
 * then builds a wkMessage whose body is either a file read from _documentPath or the ASCII bytes
 * of _body, fills one sender and one recipient contact, optionally schedules delivery, and calls
 * sendMessage with the inherited credential. The static fields are shared by every caller and keep
 * their values between sends, so any field not set for a new fax still holds the previous fax's
 * value.
 */
using System;
using System.Text;
using System.Web.Services.Protocols;

namespace WSConsole
{
    class ManagerFAX: ManagerService
    {
        #region Fields

        /// <summary>
        /// The SND fields fill the contact that Send assigns to wkMessage.from, so they describe
        /// the sender.
        /// </summary>
        public static string _TitleSND = string.Empty;
        public static string _firstNameSND = string.Empty;
        public static string _lastNameSND = string.Empty;
        public static string _companySND = string.Empty;
        public static string _addressTypeSND = string.Empty;
        public static string _streetSND = string.Empty;
        public static string _addressNumberSND = string.Empty;
        public static string _addressDetailsSND = string.Empty;
        public static string _CitySND = string.Empty;
        public static string _stateOrProvinceSND = string.Empty;
        public static string _countryOrRegionSND = string.Empty;
        public static string _zipOrPostalCodeSND = string.Empty;
        public static string _postalBoxSND = string.Empty;
        public static string _phoneSND = string.Empty;
        public static string _FaxSND = string.Empty;
        public static string _mobileSND = string.Empty;
        public static string _emailSND = string.Empty;
        public static string _FromSmsSND = string.Empty;
        public static string _FromFaxSND = string.Empty;

        /// <summary>
        /// The REC fields fill the only contact in wkMessage.to, the recipient.
        /// </summary>
        public static string _TitleREC = string.Empty;
        public static string _firstNameREC = string.Empty;
        public static string _lastNameREC = string.Empty;
        public static string _companyREC = string.Empty;
        public static string _addressTypeREC = string.Empty;
        public static string _streetREC = string.Empty;
        public static string _addressNumberREC = string.Empty;
        public static string _addressDetailsREC = string.Empty;
        public static string _CityREC = string.Empty;
        public static string _stateOrProvinceREC = string.Empty;
        public static string _countryOrRegionREC = string.Empty;
        public static string _zipOrPostalCodeREC = string.Empty;
        public static string _postalBoxREC = string.Empty;
        public static string _phoneREC = string.Empty;
        public static string _FaxREC = string.Empty;
        public static string _mobileREC = string.Empty;
        public static string _emailREC = string.Empty;
        public static string _FromSmsREC = string.Empty;
        public static string _FromFaxREC = string.Empty;

        /// <summary>
        /// _body is sent only when _documentPath is empty, and Encoding.ASCII turns each non-ASCII
        /// character into '?'.
        /// </summary>
        public static string _body = string.Empty;
        public static string _documentPath = string.Empty;
        public static string _subject = string.Empty;
        /// <summary>
        /// Left at its default, DateTime.MinValue, this sends the fax without a sendAfter time.
        /// </summary>
        public static DateTime _ScheduledDate;

        #endregion

        #region Public methods

        /// <summary>
        /// Returns false without contacting the service if initialization fails. Returns true once
        /// sendMessage completes. Service faults of type ConsoleWsException are rethrown as local
        /// ConsoleWsException with the server's code and text, and an oversized document throws
        /// MSG01008.
        /// </summary>
        public static bool Send()
        {
            // When initialization fails, Send returns false before reading any file or field.
            if (!InitializeService())
            {
                return false;
            }

            ConsoleWS.wkMessage wkMessage;
            ConsoleWS.contact[] toContactArray = null;
            ConsoleWS.contact[] fromContactArray = null;
            wkMessage = new ConsoleWS.wkMessage();
            toContactArray = new ConsoleWS.contact[1];
            toContactArray[0] = new ConsoleWS.contact();
            fromContactArray = new ConsoleWS.contact[1];
            fromContactArray[0] = new ConsoleWS.contact();

            if (_documentPath != string.Empty)
            {
                System.IO.FileInfo MyFileInfo;
                byte[] message;

                MyFileInfo = new System.IO.FileInfo(_documentPath);
                // The limit is 3,000,000 bytes and is checked before the file is opened. A
                // 3,000,001-byte file throws MSG01008, while a file of exactly 3,000,000 bytes is
                // sent. A missing file makes Length throw FileNotFoundException here.
                if (MyFileInfo.Length > 3000000) // electronic document must not exceed 3MB
                {
                    throw new ConsoleWsException("MSG01008", Errors.ResourceManager.GetString("MSG01008"));
                }
                using (System.IO.BinaryReader b = new System.IO.BinaryReader(System.IO.File.Open(MyFileInfo.FullName, System.IO.FileMode.Open, System.IO.FileAccess.Read)))
                {
                    // Create a byte array with file size. Then, read file into byte array and close.
                    message = new byte[Convert.ToInt32(MyFileInfo.Length)];
                    // ReadBytes returns its own array, which replaces the one allocated above. The
                    // size check keeps Length within Int32 range for both conversions.
                    message = b.ReadBytes(Convert.ToInt32(MyFileInfo.Length));
                    b.Close();

                    wkMessage.body = message;
                    wkMessage.bodyName = MyFileInfo.Name;
                    // Any attached file is labeled PDF, whatever its extension.
                    wkMessage.bodyType = "PDF";
                }
            }
            else
            {
                wkMessage.body = Encoding.ASCII.GetBytes(_body);
                wkMessage.bodyType = "TEXT";
            }

            wkMessage.subject = _subject;
            wkMessage.bodyDelete = false;
            // The transaction token, login, license and name are members this class does not
            // declare itself, so they come from ManagerService.
            wkMessage.uuId = _transactionToken;
            wkMessage.type = "FAX";
            wkMessage.login = _login;
            wkMessage.swLicense = _license;
            wkMessage.swName = _name;
            // A fax cover page is requested for file and text bodies alike.
            wkMessage.createFaxCover = true;

            toContactArray[0].title = _TitleSND;
            toContactArray[0].firstName = _firstNameSND;
            toContactArray[0].lastName = _lastNameSND;
            toContactArray[0].company = _companySND;
            toContactArray[0].addressType = _addressTypeSND;
            toContactArray[0].street = _streetSND;
            toContactArray[0].addressNumber = _addressNumberSND;
            toContactArray[0].addressDetails = _addressDetailsSND;
            toContactArray[0].city = _CitySND;
            toContactArray[0].stateOrProvince = _stateOrProvinceSND;
            toContactArray[0].countryOrRegion = _countryOrRegionSND;
            toContactArray[0].zipOrPostalCode = _zipOrPostalCodeSND;
            toContactArray[0].postalBox = _postalBoxSND;
            toContactArray[0].phone = _phoneSND;
            toContactArray[0].fax = _FaxSND;
            toContactArray[0].mobile = _mobileSND;
            toContactArray[0].email = _emailSND;
            // Despite its name, toContactArray holds the sender, because its element is assigned
            // to from.
            wkMessage.from = toContactArray[0];

            fromContactArray[0].title = _TitleREC;
            fromContactArray[0].firstName = _firstNameREC;
            fromContactArray[0].lastName = _lastNameREC;
            fromContactArray[0].company = _companyREC;
            fromContactArray[0].addressType = _addressTypeREC;
            fromContactArray[0].street = _streetREC;
            fromContactArray[0].addressNumber = _addressNumberREC;
            fromContactArray[0].addressDetails = _addressDetailsREC;
            fromContactArray[0].city = _CityREC;
            fromContactArray[0].stateOrProvince = _stateOrProvinceREC;
            fromContactArray[0].countryOrRegion = _countryOrRegionREC;
            fromContactArray[0].zipOrPostalCode = _zipOrPostalCodeREC;
            fromContactArray[0].postalBox = _postalBoxREC;
            fromContactArray[0].phone = _phoneREC;
            fromContactArray[0].fax = _FaxREC;
            fromContactArray[0].mobile = _mobileREC;
            fromContactArray[0].email = _emailREC;
            // fromContactArray, filled from the REC fields, is the recipient list with one entry.
            wkMessage.to = fromContactArray;
            wkMessage.sendAfterSpecified = false;

            // Any date other than DateTime.MinValue schedules delivery, and the value is passed on
            // without checking whether it lies in the past.
            if (_ScheduledDate != DateTime.MinValue)
            {
                wkMessage.sendAfterSpecified = true;
                wkMessage.sendAfter = _ScheduledDate;
            }
            try
            {
                _consoleWS.sendMessage(_credentialCWS, wkMessage);
            }
            catch (SoapException exp)
            {
                // Expects the SOAP fault detail to hold one element whose first child is the error
                // code and whose last child is the message. A detail without one is rethrown as is.
                System.Xml.XmlNode node = exp.Detail == null ? null : exp.Detail.FirstChild;
                if (node == null || node.FirstChild == null)
                    throw;
                string code = node.FirstChild.InnerText;
                string errorMsg = node.LastChild.InnerText;

                // The local name of the detail element chooses the exception type. Only
                // ConsoleWsException is translated, using the code and message read above.
                string exceptionType = node.LocalName.ToString();
                switch (exceptionType)
                {
                    case "ConsoleWsException":
                        throw new ConsoleWsException(code, errorMsg);
                    default:
                        // Faults of any other type leave this method as the SoapException that was
                        // caught.
                        throw exp;
                }
            }
            // True only means that sendMessage returned without a fault.
            return true;
        }

        #endregion
    }
}
