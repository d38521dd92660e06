// Stand-in for the ConsoleWS SOAP service (fax, LOL and ROL sending) that WSConsole calls: a plain
// HttpListener on loopback answering the contract of 026_WSConsole/src/WSConsole/ConsoleWS/ConsoleWS.cs.
// requestTransaction opens a transaction (a new id) for a credential with coupon and securityCode;
// sendMessage takes a message of an open transaction once and stores it in the folder: <n>-<type>.xml
// (the message as received) and <n>-<type>-<bodyName> (its body). Faults carry a ConsoleWsException detail.
// Start: mono ConsoleWS.exe <folder> [port, default 8733]; serves http://localhost:<port>/ConsoleWS/.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;

namespace ConsoleWS
{
    class Program
    {
        const string Ns = "http://www.vendor.example/2007/10/console";
        const string SoapNs = "http://schemas.xmlsoap.org/soap/envelope/";
        static readonly HashSet<string> OpenTransactions = new HashSet<string>();
        static string folder;
        static int stored;

        static void Main(string[] args)
        {
            folder = Path.GetFullPath(args.Length > 0 ? args[0] : "ConsoleWS-messages");
            Directory.CreateDirectory(folder);
            string prefix = "http://localhost:" + (args.Length > 1 ? args[1] : "8733") + "/ConsoleWS/";
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            Console.WriteLine("ConsoleWS listening on " + prefix + ", messages in " + folder);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                string reply;
                try
                {
                    XmlDocument request = new XmlDocument();
                    request.Load(context.Request.InputStream);
                    reply = Answer(Child(Child(request.DocumentElement, "Body"), null));
                    context.Response.StatusCode = 200;
                }
                catch (Exception fault)
                {
                    string code = fault is ServiceFault ? ((ServiceFault)fault).Code : "GEN00001";
                    reply = "<soap:Fault><faultcode>soap:Server</faultcode><faultstring>" + Escape(fault.Message) +
                        "</faultstring><detail><ConsoleWsException xmlns=\"" + Ns + "\"><code>" + code +
                        "</code><message>" + Escape(fault.Message) + "</message></ConsoleWsException></detail></soap:Fault>";
                    context.Response.StatusCode = 500;
                }
                byte[] body = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"" +
                    SoapNs + "\"><soap:Body>" + reply + "</soap:Body></soap:Envelope>");
                context.Response.ContentType = "text/xml; charset=utf-8";
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }

        static string Answer(XmlElement operation)
        {
            XmlElement credential = Child(operation, "credential");
            if (Text(credential, "coupon") == "" || Text(credential, "securityCode") == "")
                throw new ServiceFault("AUT00001", "coupon and securityCode are required");
            switch (operation.LocalName)
            {
                case "requestTransaction":
                    string id = Guid.NewGuid().ToString();
                    OpenTransactions.Add(id);
                    Console.WriteLine("transaction " + id);
                    return "<requestTransactionResponse xmlns=\"" + Ns + "\"><requestTransactionResult>" + id +
                        "</requestTransactionResult></requestTransactionResponse>";
                case "sendMessage":
                    XmlElement message = Child(operation, "message");
                    string uuId = Text(message, "uuId");
                    if (!OpenTransactions.Remove(uuId))
                        throw new ServiceFault("TRN00001", "no open transaction " + uuId);
                    string type = Text(message, "type");
                    if (type != "FAX" && type != "LOL" && type != "ROL")
                        throw new ServiceFault("MSG00001", "unknown message type " + type);
                    string name = (++stored) + "-" + type;
                    File.WriteAllText(Path.Combine(folder, name + ".xml"), message.OuterXml);
                    string bodyName = Text(message, "bodyName");
                    File.WriteAllBytes(Path.Combine(folder, name + "-" + (bodyName != "" ? Path.GetFileName(bodyName) : "body.txt")),
                        Convert.FromBase64String(Text(message, "body")));
                    Console.WriteLine("stored " + name + " of transaction " + uuId);
                    return "<sendMessageResponse xmlns=\"" + Ns + "\"/>";
                default:
                    throw new ServiceFault("GEN00001", "unknown operation " + operation.LocalName);
            }
        }

        // First child element with that local name (any when null).
        static XmlElement Child(XmlElement parent, string localName)
        {
            if (parent != null)
                foreach (XmlNode node in parent.ChildNodes)
                    if (node is XmlElement && (localName == null || node.LocalName == localName))
                        return (XmlElement)node;
            return null;
        }

        static string Text(XmlElement parent, string localName)
        {
            XmlElement element = Child(parent, localName);
            return element != null ? element.InnerText : "";
        }

        static string Escape(string text)
        {
            return text.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;");
        }
    }

    class ServiceFault : Exception
    {
        public readonly string Code;

        public ServiceFault(string code, string message) : base(message)
        {
            Code = code;
        }
    }
}
