/*
 * Sends a document file through the ConsoleWS service, using sender and recipient details held in
 * static fields. Callers fill the SND and REC fields and _documentPath, then call SendLOL or
 * SendROL, which pass their message type to Send. Send first runs the inherited InitializeService
 * to create the client, credential and transaction token. It then reads the file, builds a
 * wkMessage with one sender and one recipient, and calls sendMessage. SOAP faults that carry a
 * ConsoleWsException in their detail are rethrown as ConsoleWsException with the service's code
 * and message.
 */
using System;
using System.Data;
using System.Xml;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.IO;
using System.Web.Services.Protocols;

using WSConsole.libraries;
using WSConsole.ConsoleWS;

namespace WSConsole
{
    class ManagerPosta : ManagerService
    {
        /// <summary>
        /// Sender (SND) fields are static, so they are shared by every caller and keep their values
        /// between sends until they are overwritten.
        /// </summary>
        public static String _TitleSND = String.Empty;
        public static String _firstNameSND = String.Empty;
        public static String _lastNameSND = String.Empty;
        public static String _companySND = String.Empty;
        public static String _addressTypeSND = String.Empty;
        public static String _streetSND = String.Empty;
        public static String _addressNumberSND = String.Empty;
        public static String _addressDetailsSND = String.Empty;
        public static String _CitySND = String.Empty;
        public static String _stateOrProvinceSND = String.Empty;
        public static String _countryOrRegionSND = String.Empty;
        public static String _zipOrPostalCodeSND = String.Empty;
        public static String _postalBoxSND = String.Empty;
        public static String _phoneSND = String.Empty;
        public static String _FaxSND = String.Empty;
        public static String _mobileSND = String.Empty;
        public static String _emailSND = String.Empty;
        public static String _FromSmsSND = String.Empty;
        public static String _FromFaxSND = String.Empty;

        /// <summary>
        /// Recipient (REC) fields feed the single entry of the message's to array.
        /// </summary>
        public static String _TitleREC = String.Empty;
        public static String _firstNameREC = String.Empty;
        public static String _lastNameREC = String.Empty;
        public static String _companyREC = String.Empty;
        public static String _addressTypeREC = String.Empty;
        public static String _streetREC = String.Empty;
        public static String _addressNumberREC = String.Empty;
        public static String _addressDetailsREC = String.Empty;
        public static String _CityREC = String.Empty;
        public static String _stateOrProvinceREC = String.Empty;
        public static String _countryOrRegionREC = String.Empty;
        public static String _zipOrPostalCodeREC = String.Empty;
        public static String _postalBoxREC = String.Empty;
        public static String _phoneREC = String.Empty;
        public static String _FaxREC = String.Empty;
        public static String _mobileREC = String.Empty;
        public static String _emailREC = String.Empty;
        public static String _FromSmsREC = String.Empty;
        public static String _FromFaxREC = String.Empty;
        /// <summary>
        /// Names the file whose full contents become the message body; it must exist and be no
        /// larger than 3,000,000 bytes.
        /// </summary>
        public static String _documentPath = String.Empty;

        public static bool SendLOL()
        {
            return Send("LOL");
        }

        public static bool SendROL()
        {
            return Send("ROL");
        }

        /// <summary>
        /// Returns false only if InitializeService reports failure, and true once sendMessage
        /// returns. Every other failure surfaces as an exception. InitializeService must run first
        /// because it creates _consoleWS, _credentialCWS and _transactionToken, which are used
        /// below.
        /// </summary>
        public static bool Send(String type)
        {
            if (!InitializeService())
            {
                return false;
            }

            wkMessage message;
            // Each contact is built in a one-element array, but message.from takes the single
            // contact while message.to takes the whole array.
            contact[] from = null;
            contact[] to = null;

            message = new wkMessage();

            from = new contact[1];
            from[0] = new contact();

            to = new contact[1];
            to[0] = new contact();

            // Legge il file dal disco sul quale si trova il documento principale
            // --*- Verifica la dimensione del file 03/06/2009-*--
            FileInfo _file = new FileInfo(_documentPath);
            // The limit is inclusive: a file of exactly 3,000,000 bytes is sent, and anything
            // larger throws ConsoleWsException with code MSG01008 and its resource text.
            if (_file.Length > 3000000)
            {
                throw new ConsoleWsException("MSG01008", Errors.ResourceManager.GetString("MSG01008"));
            }

            // The file is opened read-only, and the using block closes the stream even if reading
            // throws.
            using (BinaryReader reader = new BinaryReader(File.Open(_file.FullName, FileMode.Open, FileAccess.Read)))
            {
                // Converto in byte[] per di inserimento su WebService
                Byte[] messageToWrite = new Byte[Convert.ToInt32(_file.Length)];
                // The whole file is read in one call. Converting the length to Int32 cannot
                // overflow because the size check above caps it at 3,000,000.
                messageToWrite = reader.ReadBytes(Convert.ToInt32(_file.Length));
                reader.Close();
                message.body = messageToWrite;
            }

            // Inizzializza la struttura del messaggio
            message.bodyDelete = false;
            // uuId ties the message to the transaction token obtained by InitializeService for
            // this send.
            message.uuId = _transactionToken;
            message.bodyName = _file.Name;
            message.type = type;
            // bodyType is always "PDF", whatever the file's extension.
            message.bodyType = "PDF";
            // Login, license and name come from the static ManagerService fields set by the
            // caller.
            message.login = _login;
            message.swLicense = _license;
            message.swName = _name;

            //Mittente
            from[0].title = _TitleSND;
            from[0].firstName = _firstNameSND;
            from[0].lastName = _lastNameSND;
            from[0].company = _companySND;
            from[0].addressType = _addressTypeSND;
            from[0].street = _streetSND;
            from[0].addressNumber = _addressNumberSND;
            from[0].addressDetails = _addressDetailsSND;
            from[0].city = _CitySND;
            from[0].stateOrProvince = _stateOrProvinceSND;
            from[0].countryOrRegion = _countryOrRegionSND;
            from[0].zipOrPostalCode = _zipOrPostalCodeSND;
            from[0].postalBox = _postalBoxSND;
            from[0].phone = _phoneSND;
            from[0].fax = _FaxSND;
            from[0].mobile = _mobileSND;
            from[0].email = _emailSND;
            message.from = from[0];

            // Destinatario
            to[0].title = _TitleREC;
            to[0].firstName = _firstNameREC;
            to[0].lastName = _lastNameREC;
            to[0].company = _companyREC;
            to[0].addressType = _addressTypeREC;
            to[0].street = _streetREC;
            to[0].addressNumber = _addressNumberREC;
            to[0].addressDetails = _addressDetailsREC;
            to[0].city = _CityREC;
            to[0].stateOrProvince = _stateOrProvinceREC;
            to[0].countryOrRegion = _countryOrRegionREC;
            to[0].zipOrPostalCode = _zipOrPostalCodeREC;
            to[0].postalBox = _postalBoxREC;
            to[0].phone = _phoneREC;
            to[0].fax = _FaxREC;
            to[0].mobile = _mobileREC;
            to[0].email = _emailREC;
            // Assigns the whole array, unlike from above, which takes only its first element.
            message.to = to;

            // CHIAMATA WEBSERVICE
            try
            {
                // Send the message
                _consoleWS.sendMessage(_credentialCWS, message);
            }
            catch (SoapException ex)
            {
                // The expected fault detail has one element whose name is the exception type,
                // whose first child holds the message code and whose last child holds the text. If
                // that element or its children are missing, the original SoapException is rethrown
                // unchanged.
                XmlNode detail = ex.Detail == null ? null : ex.Detail.FirstChild;
                if (detail == null || detail.FirstChild == null)
                    throw;
                String MessageCode = detail.FirstChild.InnerText;
                String ExceptionMessage = detail.LastChild.InnerText;
                String ExceptionSource = detail.LocalName.ToString();


                // Only a ConsoleWsException from the service is turned into a local
                // ConsoleWsException; any other source rethrows the SoapException.
                switch (ExceptionSource)
                {
                    case "ConsoleWsException":
                        throw new ConsoleWsException(MessageCode, ExceptionMessage);
                    default:
                        throw ex;
                }
            }

            return true;
        }
    }
}
