/*
 * Static helpers that call two broker web services and turn their XML replies into plain values.
 * DownloadConnectionInfo picks a test or production default endpoint from the customer code and
 * lets the configuration store decide the URL actually used. It then sends a one-element request
 * and reads server, port, virtual directory, security flags, a studio id and any notifications
 * from the reply. DownloadConfigBrowseInfo does the same for a list of configurations, optionally
 * filtered. Both report through a string return code that stays "-1" unless a reply is parsed,
 * plus an error text carrying the exception message and URL on failure.
 */
using System;
using System.Collections.Generic;
using VALLAREX.Utils.Trace;
using VALLAREX.Configuration;
using System.Xml;
using System.Web;
using System.Web.Services;
using VALLAREX.Utils.DSSaasBroker;
using VALLAREX.Utils.DSConfBrowser;
using TraceContext = VALLAREX.Utils.Trace.TraceContext;
namespace VALLAREX.Utils.WCF
{
    public static class ConnectionToDSBrokerManager
    {
        /// <summary>
        /// Built-in endpoints, used as the starting values handed to the configuration store
        /// lookup.
        /// </summary>
        private const string C_DSSaasBrowserURLClientTEST = "http://broker-test.example/DSSaasBroker/DSConfigBrowser.asmx";
        private const string C_DSSaasBrowserURLClientPROD = "http://broker-prod.example/DSSaasBroker/DSConfigBrowser.asmx";
        private const string C_DSSaasBrokerURLClientPROD="http://broker-prod.example/DSSaasBroker/ConnectionInfoBroker.asmx";
        private const string C_DSSaasBrokerURLClientTEST = "http://broker-test.example/DSSaasBroker/ConnectionInfoBroker.asmx";
        
        /// <summary>
        /// #customercode# is replaced with the caller's code; for example, code X1 yields a request
        /// element whose customercode attribute is X1.
        /// </summary>
        private const string C_TEMPLATEREQUEST = "<request customercode='#customercode#'/>";

        /// <summary>
        /// Every out value is assigned before anything can throw, so callers always get strings
        /// (empty when unknown) and a non-null notification list. pretcode becomes the reply's
        /// returncode attribute. Only when it is "0" are the connection fields filled; otherwise
        /// pErrDescr takes the reply's responsedescr text.
        /// </summary>
        public static void DownloadConnectionInfo(string pCustomercode, string pprodnameinconfig, out List<BrokerNotification> pBrokerNotifications,
            out string phost, out string port, out string vdir, out string psecured, out string prequiresclientcert, out string pstudioid,
            out string pretcode, out string pErrDescr)
        {
            using (TraceContext tc1 = new TraceContext())
            {
                phost = "";
                port = "";
                vdir = "";
                psecured = "";
                prequiresclientcert = "";
                pstudioid = "";
                pretcode = "-1";
                pErrDescr = "";
                string lurl = "";
                string response = "";
                pBrokerNotifications = new List<BrokerNotification>();

                ConnectionInfoBroker ws;
                string ldefaulturl;

                try
                {
                    tc1.TraceMessage("pCustomercode=" + pCustomercode);

                    ws = new ConnectionInfoBroker();
                    ldefaulturl = GetConnectionBrokerUrl(pCustomercode);
                    // The default URL goes in as an argument and lurl comes back by reference; the
                    // value in lurl afterwards is the one traced and used by the proxy.
                    VALLAREXConfigStorage.GetParameter(pprodnameinconfig, "Client", "Settings", "dsbrokerurlConnectionInfoBroker", ldefaulturl, VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, ref lurl);

                    tc1.TraceMessage("lurl=" + lurl);
                    ws.Url = lurl;
                    // The proxy sends the default credentials of the current security context.
                    ws.UseDefaultCredentials = true;

                    response = ws.GetConnectionInfo(C_TEMPLATEREQUEST.Replace("#customercode#", pCustomercode));

                    tc1.TraceMessage(response);
                }
                catch (Exception ex)
                {
                    tc1.TraceError(ex, System.Diagnostics.TraceEventType.Error);
                    // A failed lookup or call leaves pretcode at -1 and returns before any
                    // parsing. The URL is appended to show which endpoint failed.
                    pErrDescr = ex.Message + " url=" + lurl;
                    return;
                }

                try
                {
                XmlDocument xmld = new XmlDocument();
                // With no resolver, external DTDs or entities referenced by the reply are not
                // fetched while loading.
                xmld.XmlResolver = null;
                xmld.LoadXml(response);
                pretcode = XMLUtils.GetNodeSafe(xmld, "/response/@returncode").InnerText;
                if (pretcode == "0")
                {
                    // Notifications are read only on success; each notification element becomes
                    // one BrokerNotification.
                    pBrokerNotifications = pfCreateTypedNotificationsFromXML(xmld.SelectNodes("/response/notifications/notification"));
                    phost = XMLUtils.GetNodeSafe(xmld, "/response/connection/server").InnerText;
                    port = XMLUtils.GetNodeSafe(xmld, "/response/connection/port").InnerText;
                    vdir = XMLUtils.GetNodeSafe(xmld, "/response/connection/vdir").InnerText; ;
                    psecured = XMLUtils.GetNodeSafe(xmld, "/response/connection/secured").InnerText;
                    XmlNode nprequiresclientcert = xmld.SelectSingleNode("/response/connection/requiresclientcert");
                    // Without a requiresclientcert element, the value follows secured, compared
                    // case-insensitively: secured "True" gives "true" and any other value gives
                    // "false".
                    if (nprequiresclientcert == null)
                    {
                        if (psecured.ToUpper() == "TRUE")
                        {
                            prequiresclientcert = "true";
                        }
                        else
                        {
                            prequiresclientcert = "false";
                        }
                    }
                    else
                    {
                        prequiresclientcert = nprequiresclientcert.InnerText;
                    }
                    pstudioid = XMLUtils.GetNodeSafe(xmld, "/response/connection/studioid").InnerText;
                    tc1.TraceMessage("phost=" + phost + " port=" + port + " vdir=" + vdir + " psecured=" + psecured + 
                        " prequiresclientcert=" + prequiresclientcert + " pstudioid=" + pstudioid);
                }
                else
                {
                    
                    pErrDescr = XMLUtils.GetNodeSafe(xmld, "/response/responsedescr").InnerText;
                }
                }
                catch (Exception ex)
                {
                    tc1.TraceError(ex, System.Diagnostics.TraceEventType.Error);
                    // Parsing failed after a reply arrived, so pretcode is reset to -1 even if
                    // returncode had already been read.
                    pretcode = "-1";
                    pErrDescr = ex.Message + " url=" + lurl;
                }
            }
        }

        /// <summary>
        /// Builds one notification per node. If a conversion throws, the error is traced and the
        /// notifications built before it are returned, so the result is never null.
        /// </summary>
        static List<BrokerNotification> pfCreateTypedNotificationsFromXML(XmlNodeList pnotificationList)
        {
            using (TraceContext tc1 = new TraceContext())
            {
                List<BrokerNotification> lrt = new List<BrokerNotification>();
                try
                {
                    foreach (XmlNode lnotification in pnotificationList)
                    {
                        lrt.Add(BrokerNotification.CreateFromXml(lnotification));
                    }

                }
                catch (Exception ex)
                {
                    tc1.TraceError(ex, System.Diagnostics.TraceEventType.Error);
                }
                return lrt;
            }
        }


        public static string GetConnectionBrokerUrl(string pCustomercode)
        {
            // Chooses the test endpoint when the code starts with TESTENV. in any letter case (for
            // example testenv.X1) and production otherwise; a null code throws here.
            string lret = pCustomercode.ToUpper().StartsWith("TESTENV.") ? C_DSSaasBrokerURLClientTEST : C_DSSaasBrokerURLClientPROD;
            return lret;
        }

        private static string GetConnectionBrokerBrowserUrl(BrokerBrowserLocation pBrokerBrowserLocation)
        {
            string lret = pBrokerBrowserLocation == BrokerBrowserLocation.Test ? C_DSSaasBrowserURLClientTEST : C_DSSaasBrowserURLClientPROD;
            return lret;

        }

        /// <summary>
        /// Returns the list even on failure; it is empty unless a reply with returncode 0 was
        /// parsed. pretcode and pErrDescr report the outcome the same way as in
        /// DownloadConnectionInfo.
        /// </summary>
        public static List<DSConfigInfo> DownloadConfigBrowseInfo(BrokerBrowserLocation pBrokerBrowserLocation, string pcustomeraffinityfilter, string pprodnameinconfig,
            out string pretcode, out string pErrDescr)
        {
            using (TraceContext tc1 = new TraceContext())
            {
                pretcode = "-1";
                pErrDescr = "";
                string lurl = "";
                List<DSConfigInfo> lconfiglist = new List<DSConfigInfo>();

                try
                {
                    DSConfigBrowser ws = new DSConfigBrowser();
                    lurl = GetConnectionBrokerBrowserUrl(pBrokerBrowserLocation);
                    // lurl is both the default argument and the ref target, so whatever it holds
                    // after the call is what the proxy uses.
                    VALLAREXConfigStorage.GetParameter(pprodnameinconfig, "Client", "Settings", "dsbrokerurlbrowser", lurl, VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, ref lurl);

                    tc1.TraceMessage("lurl=" + lurl);
                    ws.Url = lurl;

                    string lrequest = "";
                    // With no filter, the request is an empty string. Otherwise the filter text is
                    // wrapped, as given, in filter and filters elements.
                    if (!string.IsNullOrEmpty(pcustomeraffinityfilter))
                    {
                        lrequest = "<filters><filter>" + pcustomeraffinityfilter + "</filter></filters>";
                    }

                    string lresponse = ws.GetConfigsList(lrequest);
                    tc1.TraceMessage(lresponse);

                    XmlDocument xmld = new XmlDocument();
                    xmld.XmlResolver = null;
                    xmld.LoadXml(lresponse);
                    pretcode = XMLUtils.GetNodeSafe(xmld, "/response/@returncode").InnerText;
                    if (pretcode == "0")
                    {
                        // Each connection element yields one entry built from its customercode and
                        // description children.
                        foreach (XmlNode cn in xmld.SelectNodes("response/connections/connection"))
                        {
                            DSConfigInfo dscnfg = new DSConfigInfo();
                            dscnfg.Code = XMLUtils.GetNodeSafe(cn, "customercode").InnerText;
                            dscnfg.Description = XMLUtils.GetNodeSafe(cn, "description").InnerText;
                            lconfiglist.Add(dscnfg);
                        }
                    }
                    else
                    {
                        pErrDescr = XMLUtils.GetNodeSafe(xmld, "/response/responsedescr").InnerText;
                    }
                    return lconfiglist;

                }
                catch (Exception ex)
                {
                    tc1.TraceError(ex, System.Diagnostics.TraceEventType.Error);
                    pErrDescr = ex.Message + " url=" + lurl;
                    return lconfiglist;
                }
            }
        }
    }
    /// <summary>
    /// A notification read from a broker reply; since the constructor is private, instances come
    /// only from CreateFromXml.
    /// </summary>
    public class BrokerNotification
      {
        public const string C_NotificationType_Block = "block";
        public string NotificationType="";
        public string Message="";
        
        private BrokerNotification() { }
        
        /// <summary>
        /// A missing type attribute or message element leaves the matching field as an empty
        /// string.
        /// </summary>
        internal static BrokerNotification CreateFromXml(XmlNode pnode)
        {
            BrokerNotification lret=new BrokerNotification();
            XmlNode ltype=pnode.SelectSingleNode("@type");
            if (ltype != null)
            {
                lret.NotificationType = ltype.InnerText;
            }
            XmlNode lmessage = pnode.SelectSingleNode("message");
            if (lmessage != null)
            {
                lret.Message = lmessage.InnerText;
            }

            return lret;
        }
    }

    /// <summary>
    /// One entry of the configuration list: Code holds the customercode text and Description holds
    /// the description text.
    /// </summary>
    public class DSConfigInfo 
    {
        public string Code = "";
        string m_Description = "";
        public string Description
        {
            get
            {
                return m_Description;
            }

            set
            {
                m_Description = value;
            }
        }


        public DSConfigInfo()
        {

        }
    }
}
