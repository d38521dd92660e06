// Stand-in for the SaaS broker that StartDSNet asks for the server of a customer code: the two SOAP services of
// vallarex.utils' proxies (024 DSSaasBroker.ConnectionInfoBroker, DSConfBrowser.DSConfigBrowser), served by an
// HttpListener on loopback at http://localhost:<port>/DSSaasBroker/, answers computed from its own list of customers:
//   ConnectionInfoBroker.asmx GetConnectionInfo(<request customercode='...'/>): the customer's connection and
//     notifications (returncode 0), or returncode -100 for a code it does not know (case ignored);
//   DSConfigBrowser.asmx GetConfigsList('' or <filters><filter>text</filter></filters>): the customers whose code or
//     description holds the text (case ignored), all of them without a filter.
// The list of customers is an XML file:
//   <customers>
//     <customer code="STUDIO1" description="Studio Uno" server="localhost" port="808" vdir="bpointds" secured="false"
//               studioid="ST01">                (requiresclientcert="..." optional: without it the client follows secured)
//       <notification type="info|block">text</notification>
//     </customer>
//   </customers>
// Each request is logged to calls.log beside the list: "<operation> <argument>".
// Start: mono DSSaasBroker.exe <customers.xml> [port]   (port 0 or none: a free one; prints "listening <url>" when
// ready; stops at the end of its input)
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security;
using System.Text;
using System.Threading;
using System.Xml;

namespace DSSaasBroker
{
    internal static class Program
    {
        private const string ServiceNs = "http://tempuri.org/";
        private const string SoapNs = "http://schemas.xmlsoap.org/soap/envelope/";
        private static string ms_Customers;

        private static int Main(string[] args)
        {
            if (args.Length < 1 || args.Length > 2)
            {
                Console.Error.WriteLine("usage: DSSaasBroker <customers.xml> [port]");
                return 2;
            }
            ms_Customers = Path.GetFullPath(args[0]);
            int port = args.Length == 2 ? int.Parse(args[1]) : 0;
            if (port == 0)
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            string prefix = "http://localhost:" + port + "/DSSaasBroker/";
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            new Thread(() => Serve(listener)) { IsBackground = true }.Start();
            Console.WriteLine("listening " + prefix);
            while (Console.In.ReadLine() != null)
            {
            }
            listener.Close();
            return 0;
        }

        private static void Serve(HttpListener listener)
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                XmlDocument request = new XmlDocument();
                request.Load(context.Request.InputStream);
                XmlElement operation = (XmlElement)request.DocumentElement.SelectSingleNode("*[local-name()='Body']/*");
                string argument = operation.FirstChild == null ? "" : operation.FirstChild.InnerText;
                File.AppendAllText(Path.Combine(Path.GetDirectoryName(ms_Customers), "calls.log"), operation.LocalName + " " + argument + Environment.NewLine);
                XmlDocument customers = new XmlDocument();
                customers.Load(ms_Customers);
                string result = operation.LocalName == "GetConnectionInfo" ? ConnectionInfo(customers, argument) : ConfigsList(customers, argument);
                byte[] body = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"" + SoapNs +
                    "\"><soap:Body><" + operation.LocalName + "Response xmlns=\"" + ServiceNs + "\"><" + operation.LocalName + "Result>" +
                    SecurityElement.Escape(result) + "</" + operation.LocalName + "Result></" + operation.LocalName + "Response></soap:Body></soap:Envelope>");
                context.Response.ContentType = "text/xml; charset=utf-8";
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }

        private static string ConnectionInfo(XmlDocument customers, string request)
        {
            XmlDocument requestXml = new XmlDocument();
            requestXml.LoadXml(request);
            string code = requestXml.DocumentElement.GetAttribute("customercode");
            foreach (XmlElement customer in customers.SelectNodes("/customers/customer"))
            {
                if (!string.Equals(customer.GetAttribute("code"), code, StringComparison.OrdinalIgnoreCase))
                    continue;
                StringBuilder response = new StringBuilder("<response returncode=\"0\"><connection>");
                foreach (string field in new[] { "server", "port", "vdir", "secured", "requiresclientcert", "studioid" })
                {
                    if (customer.HasAttribute(field))
                        response.Append("<" + field + ">" + SecurityElement.Escape(customer.GetAttribute(field)) + "</" + field + ">");
                }
                response.Append("</connection><notifications>");
                foreach (XmlElement notification in customer.SelectNodes("notification"))
                    response.Append("<notification type=\"" + SecurityElement.Escape(notification.GetAttribute("type")) + "\"><message>" +
                        SecurityElement.Escape(notification.InnerText) + "</message></notification>");
                return response.Append("</notifications></response>").ToString();
            }
            return "<response returncode=\"-100\"><responsedescr>Codice cliente " + SecurityElement.Escape(code) + " sconosciuto</responsedescr></response>";
        }

        private static string ConfigsList(XmlDocument customers, string request)
        {
            string filter = "";
            if (request != "")
            {
                XmlDocument requestXml = new XmlDocument();
                requestXml.LoadXml(request);
                filter = requestXml.SelectSingleNode("/filters/filter").InnerText;
            }
            StringBuilder response = new StringBuilder("<response returncode=\"0\"><connections>");
            foreach (XmlElement customer in customers.SelectNodes("/customers/customer"))
            {
                string code = customer.GetAttribute("code");
                string description = customer.GetAttribute("description");
                if (code.IndexOf(filter, StringComparison.OrdinalIgnoreCase) < 0 && description.IndexOf(filter, StringComparison.OrdinalIgnoreCase) < 0)
                    continue;
                response.Append("<connection><customercode>" + SecurityElement.Escape(code) + "</customercode><description>" +
                    SecurityElement.Escape(description) + "</description></connection>");
            }
            return response.Append("</connections></response>").ToString();
        }
    }
}
