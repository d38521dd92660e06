// Stand-in for studisrv.exe, the service of the sector-study server (in prg\com\cosimi\bin), which is not in
// the repository and is not rebuilt: it only accepts the clients' connections on its port, which Start (027)
// writes into the client command line and TestStudiServer (016) probes, and closes them.
//   studisrv [port]   (default: SOCKET= of prg\etc\studisrv.cfg beside the installation, else 2000)
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace Studisrv
{
    class Program
    {
        static void Main(string[] args)
        {
            int port = 2000;
            string cfg = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "etc", "studisrv.cfg");
            if (args.Length > 0)
                port = int.Parse(args[0]);
            else if (File.Exists(cfg))
                foreach (string line in File.ReadAllLines(cfg))
                    if (line.StartsWith("SOCKET="))
                        port = int.Parse(line.Substring(7).Trim());
            TcpListener listener = new TcpListener(IPAddress.Any, port);
            listener.Start();
            Console.WriteLine("studisrv listening on port " + port);
            while (true)
                listener.AcceptSocket().Close();
        }
    }
}
