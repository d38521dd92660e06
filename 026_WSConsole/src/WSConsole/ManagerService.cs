/*
 * Prepares the shared ConsoleWS client for a call and obtains a transaction token. All settings
 * are static fields that callers fill before calling InitializeService, which subclasses such as
 * ManagerPosta then use. Each call creates a new client, optionally points it at the test URL,
 * applies the proxy, builds the coupon credential and stores the token returned by
 * requestTransaction in _transactionToken.
 */
using System;
using System.Net;
using System.Xml;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Web.Services.Protocols;

using WSConsole.libraries;
using WSConsole.ConsoleWS;
using WSConsole.Properties;

namespace WSConsole
{
    internal class ManagerService
    {
        /// <summary>
        /// Replaced on every InitializeService call, so client, credential and token always belong
        /// to the latest initialization.
        /// </summary>
        public static ConsoleWS.ConsoleWS _consoleWS;
        public static credential _credentialCWS;
        public static String _proxyServer = String.Empty;
        public static String _proxyPort = String.Empty;
        public static String _proxyUsername = String.Empty;
        public static String _proxyPassword = String.Empty;
        public static String _proxyDomain = String.Empty;
        /// <summary>
        /// When true, no proxy is applied even if _proxyServer is set.
        /// </summary>
        public static Boolean _NoProxy = false;
        public static String _transactionToken = String.Empty;
        public static String _coupon = String.Empty;
        public static String _securityCode = String.Empty;
        public static String _login = String.Empty;
        public static String _license = String.Empty;
        public static String _name = String.Empty;
        /// <summary>
        /// Set only when a proxy is configured; it is not cleared otherwise.
        /// </summary>
        public static WebProxy proxyServer = null;

		public static Boolean _AmbienteTest = false;


        public static bool InitializeService()
        {
            _consoleWS = new ConsoleWS.ConsoleWS();

            // Settaggio WebService in caso di ambiente di Test
            if (_AmbienteTest)
            {
                // Without the test flag, the client keeps whatever URL it is constructed with.
                _consoleWS.Url = "http://console-test.service.example:8080/ConsoleWS/ConsoleWS1";
            }
            
            // Setta il proxy, se configurato per utilizzarlo
            if (!_NoProxy)
            {
                if (_proxyServer.Length > 0)
                {
                    // The address is built as server and port joined by a colon, for example
                    // "proxy.local" and "8080" give "proxy.local:8080". The true argument makes
                    // local addresses bypass the proxy.
                    proxyServer = new WebProxy(_proxyServer + ":" + _proxyPort, true);
                    proxyServer.Credentials = new NetworkCredential(_proxyUsername, _proxyPassword, _proxyDomain);
                    _consoleWS.Proxy = proxyServer;
                }
            }

            _credentialCWS = new WSConsole.ConsoleWS.credential();
            _credentialCWS.coupon = _coupon;
            _credentialCWS.securityCode = _securityCode;
            // Richiama ed ottiene il token
            try
            {
                // Later calls such as ManagerPosta.Send use this token as the message uuId.
                _transactionToken = _consoleWS.requestTransaction(_credentialCWS);
            }
            catch (SoapException ex)
            {
                // The fault-detail mapping is the same as in ManagerPosta.Send: ConsoleWsException
                // details are rethrown as ConsoleWsException, and anything else rethrows the
                // SoapException.
                XmlNode detail = ex.Detail == null ? null : ex.Detail.FirstChild;
                if (detail == null || detail.FirstChild == null)
                    throw;
                String MessageCode = detail.FirstChild.InnerText;
                String ExceptionMessage = detail.LastChild.InnerText;
                String ExceptionSource = detail.LocalName.ToString();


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
