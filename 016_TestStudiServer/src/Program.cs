/*
 * Reads a server name from configuration, resolves it through DNS and tries a TCP connection to
 * port 2000 on it, reporting the result as the process exit code. It returns 10 when the
 * connection opens, -1 when resolution or connecting fails, and -2 when no name is configured.
 */
using System;
using System.Net;
using System.Net.Sockets;
using VALLAREX.Configuration;

namespace TestStudiServer
{
	class Program
	{
		const int CONNESSIONE_OK = 10;
		const int ERRORE_CONNESSIONE = -1;
		const int ERRORE_IMPOSTAZIONE_FILEXML = -2;

		static int Main(string[] args)
		{
			string nomeServer = "";
			VALLAREXConfigStorage.GetParameter (
				"sti",
				"Server",
				"Name",
				"default", "__default_value__",
				VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, ref nomeServer);

			// The sentinel passed as the default marks a missing setting.
			if (nomeServer != "__default_value__")
			{
				IPHostEntry IPHost;
				try
				{
					IPHost = Dns.Resolve(nomeServer);
				}
				catch (SocketException)
				{
					return ERRORE_CONNESSIONE;
				}
				// Only the first resolved address is tried.
				IPAddress ipAddress = IPHost.AddressList[0];
				IPEndPoint endPoint = new IPEndPoint(ipAddress, 2000);
				Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
				try
				{
					socket.Connect(endPoint);
					// The connection is closed at once, since it only checks that the server is
					// reachable.
					socket.Shutdown(SocketShutdown.Both);
					socket.Close();
					Console.WriteLine();
					return CONNESSIONE_OK;
				}
				catch (SocketException)
				{
					return ERRORE_CONNESSIONE;
				}
				catch (Exception)
				{
					if (socket.Connected)
						socket.Shutdown(SocketShutdown.Both);
					socket.Close();
					return ERRORE_CONNESSIONE;
				}
			}
			else
			{
				return ERRORE_IMPOSTAZIONE_FILEXML;
			}
		}
	}
}
