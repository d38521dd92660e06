// Stand-in for the mail server (SMTP relay) that the SIO client's MailHandler (006) sends its error reports to
// through System.Web.Mail: the server that the setting <product>/System/smtpserver names, on port 25, the one
// SmtpMail uses (MailHandler sets no port). It relays nothing: it takes the messages of the clients on loopback and
// stores each, as received, in a folder: <n>.eml.
//   smtpd <folder> [port, default 25]   (prints "listening <address>" when ready; stops at the end of its input)
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Smtpd
{
    class Program
    {
        static readonly Encoding Latin1 = Encoding.GetEncoding(28591);
        static string s_Folder;
        static int s_Stored;

        static void Main(string[] args)
        {
            s_Folder = Path.GetFullPath(args.Length > 0 ? args[0] : "posta");
            Directory.CreateDirectory(s_Folder);
            s_Stored = Directory.GetFiles(s_Folder, "*.eml").Length;
            TcpListener listener = new TcpListener(IPAddress.Loopback, args.Length > 1 ? int.Parse(args[1]) : 25);
            listener.Start();
            Console.WriteLine("listening " + listener.LocalEndpoint + ", messages in " + s_Folder);
            new Thread(() => { while (Console.In.ReadLine() != null) { } listener.Stop(); }) { IsBackground = true }.Start();
            try
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    new Thread(() => Sessione(client)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException)
            {
                // the listener stopped
            }
        }

        // One client: HELO or EHLO, then per message MAIL, RCPT, DATA (the lines up to a lone dot); RSET, NOOP, QUIT.
        static void Sessione(TcpClient pClient)
        {
            using (pClient)
            {
                NetworkStream stream = pClient.GetStream();
                StreamReader reader = new StreamReader(stream, Latin1);
                StreamWriter writer = new StreamWriter(stream, Latin1) { NewLine = "\r\n", AutoFlush = true };
                writer.WriteLine("220 localhost SMTP stand-in");
                bool mittente = false;
                int destinatari = 0;
                string riga;
                while ((riga = reader.ReadLine()) != null)
                {
                    switch ((riga.Length > 4 ? riga.Substring(0, 4) : riga).ToUpperInvariant())
                    {
                        case "HELO":
                        case "EHLO":
                            writer.WriteLine("250 localhost");
                            break;
                        case "MAIL":
                            mittente = true;
                            destinatari = 0;
                            writer.WriteLine("250 OK");
                            break;
                        case "RCPT":
                            if (!mittente)
                            {
                                writer.WriteLine("503 MAIL first");
                                break;
                            }
                            destinatari++;
                            writer.WriteLine("250 OK");
                            break;
                        case "DATA":
                            if (destinatari == 0)
                            {
                                writer.WriteLine("503 RCPT first");
                                break;
                            }
                            writer.WriteLine("354 End data with <CR><LF>.<CR><LF>");
                            StringBuilder messaggio = new StringBuilder();
                            while ((riga = reader.ReadLine()) != null && riga != ".")
                                messaggio.Append(riga.StartsWith(".") ? riga.Substring(1) : riga).Append("\r\n");
                            if (riga == null)
                                return;
                            Conserva(messaggio.ToString());
                            mittente = false;
                            destinatari = 0;
                            writer.WriteLine("250 OK stored");
                            break;
                        case "RSET":
                            mittente = false;
                            destinatari = 0;
                            writer.WriteLine("250 OK");
                            break;
                        case "NOOP":
                            writer.WriteLine("250 OK");
                            break;
                        case "QUIT":
                            writer.WriteLine("221 Bye");
                            return;
                        default:
                            writer.WriteLine("502 Command not implemented");
                            break;
                    }
                }
            }
        }

        // written under another name first, so that whoever reads the folder finds whole messages only
        static void Conserva(string pMessaggio)
        {
            string file = Path.Combine(s_Folder, Interlocked.Increment(ref s_Stored) + ".eml");
            File.WriteAllText(file + ".tmp", pMessaggio, Latin1);
            File.Move(file + ".tmp", file);
        }
    }
}
