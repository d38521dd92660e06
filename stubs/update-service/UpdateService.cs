// Stand-in for the product's update service (SrvAgg, updwkiservice.exe), which is not in the repository.
// A TCP server on loopback speaking the protocol of VelveDex's FrmProgScomp; it updates the product folder
// that the client names from the package folder that the client names:
//   setup.zip   the files to install (relative paths), required;
//   eula.rtf    a licence agreement the user must accept, optional;
//   licenza.cfg the package needs a licence: this stand-in has none to check, so it always refuses it.
// Files to replace that a process holds open (seen in /proc/*/fd) are listed as files in use.
// Start: mono out/updwkiservice.exe [port]   (default 11000, 0 = any free port; the port is printed)
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;

namespace UpdateService
{
    class Program
    {
        static void Main(string[] args)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, args.Length > 0 ? int.Parse(args[0]) : 11000);
            listener.Start();
            Console.WriteLine("In ascolto sulla porta " + ((IPEndPoint)listener.LocalEndpoint).Port);
            while (true)
            {
                using (Socket client = listener.AcceptSocket())
                {
                    try { new Sessione(client).Esegui(); }
                    catch (Exception ex) { Console.WriteLine("Sessione interrotta: " + ex.Message); }
                }
            }
        }
    }

    class Sessione
    {
        const string EOF = "<EOF>";
        readonly Socket _socket;
        string _ricevuti = "";

        public Sessione(Socket socket) { _socket = socket; }

        public void Esegui()
        {
            Invia("SERVIZIO_AGGIORNAMENTO_PRONTO" + EOF);
            // 10 cifre di lunghezza, poi per prodotto, path prodotto e path pacco 5 cifre + testo, infine 00000
            string parametri = Leggi(int.Parse(Leggi(10)));
            List<string> valori = new List<string>();
            for (int i = 0, n; (n = int.Parse(parametri.Substring(i, 5))) > 0; i += 5 + n)
                valori.Add(parametri.Substring(i + 5, n));
            string prodotto = valori[0], pathProdotto = valori[1], pathPacco = valori[2];
            Invia("PARAMETRI_RICEVUTI" + EOF);
            Console.WriteLine(LeggiMessaggio() + " " + prodotto + " " + pathProdotto + " " + pathPacco);

            string setup = Path.Combine(pathPacco, "setup.zip"), eula = Path.Combine(pathPacco, "eula.rtf");
            if (File.Exists(Path.Combine(pathPacco, "licenza.cfg")))
            {
                Comando("BAD_LICENSE_CMD_VISUALIZZA_MSGBOX$<Licenza>$<La licenza di " + prodotto + " non abilita questo aggiornamento.>$<OK>$<ERROR>$<>");
                Fine(false);
                return;
            }
            if (!File.Exists(setup))
            {
                Comando("SETUPZIP_NOTFOUND_CMD_VISUALIZZA_MSGBOX$<Pacco di aggiornamento>$<Il pacco " + pathPacco + " non contiene setup.zip.>$<OK>$<ERROR>$<>");
                Fine(false);
                return;
            }
            if (File.Exists(eula))
            {
                Invia("CMD_VISUALIZZA_FORM_EULA$" + EOF);
                Attendi("DAMMI_FILE_EULA$");
                byte[] file = File.ReadAllBytes(eula);
                byte[] dimensione = Encoding.ASCII.GetBytes(file.Length.ToString().PadLeft(10, '0'));
                byte[] dati = new byte[dimensione.Length + file.Length];
                dimensione.CopyTo(dati, 0);
                file.CopyTo(dati, dimensione.Length);
                _socket.Send(dati);
                Attendi("MessaggioRicevuto");
                if (LeggiMessaggio() != "CMD_VISUALIZZA_FORM_EULA_RESPONSE$CONTINUA") { Fine(false); return; }
            }

            string temp = Path.Combine(Path.GetTempPath(), "updwkiservice-" + Guid.NewGuid().ToString("N"));
            try
            {
                List<string> files = new List<string>();
                using (ZipArchive archivio = ZipFile.OpenRead(setup))
                {
                    foreach (ZipArchiveEntry voce in archivio.Entries)
                        if (voce.Name.Length > 0) files.Add(voce.FullName);
                    List<string> inUso = FileInUso(files.ConvertAll(f => Path.GetFullPath(Path.Combine(pathProdotto, f))));
                    if (inUso.Count > 0)
                    {
                        string tipo = IPAddress.IsLoopback(((IPEndPoint)_socket.RemoteEndPoint).Address) ? "LOCALE" : "RETE";
                        string comando = "CMD_VISUALIZZA_FORM_FILE_IN_USO$<" + tipo + ">$<" + inUso.Count + ">";
                        foreach (string f in inUso) comando += "$<" + f + ">";
                        if (Comando(comando) != "CMD_VISUALIZZA_FORM_FILE_IN_USO_RESPONSE$CONTINUA") { Fine(false); return; }
                    }

                    // prima barra: scompattamento del pacco; seconda barra: copia nella cartella del prodotto
                    Comando("CMD_VISUALIZZA_FORM_PROGRESSIONE$<>");
                    Comando("CMD_INIT_PROGRESSBAR$<" + files.Count + ">");
                    foreach (ZipArchiveEntry voce in archivio.Entries)
                    {
                        if (voce.Name.Length == 0) continue;
                        string destinazione = Path.Combine(temp, voce.FullName);
                        Directory.CreateDirectory(Path.GetDirectoryName(destinazione));
                        voce.ExtractToFile(destinazione, true);
                        Invia("UPDATE_PROGRESSBAR$<" + voce.FullName + ">" + EOF);
                    }
                }
                Comando("CMD_INIT_PROGRESSBAR_FINE$<" + files.Count + ">");
                foreach (string f in files)
                {
                    string destinazione = Path.Combine(pathProdotto, f);
                    Directory.CreateDirectory(Path.GetDirectoryName(destinazione));
                    File.Copy(Path.Combine(temp, f), destinazione, true);
                    Invia("UPDATE_PROGRESSBAR_FINE" + EOF);
                }
                Fine(true);
            }
            finally
            {
                if (Directory.Exists(temp)) Directory.Delete(temp, true);
            }
        }

        void Fine(bool completo)
        {
            Comando(completo ? "UPDATE_COMPLETE" : "UPDATE_BREAK");
        }

        string Comando(string comando)
        {
            Invia(comando + EOF);
            string risposta = LeggiMessaggio();
            Console.WriteLine(comando + " -> " + risposta);
            return risposta;
        }

        void Attendi(string atteso)
        {
            string messaggio = LeggiMessaggio();
            if (messaggio != atteso) throw new InvalidDataException("atteso " + atteso + ", ricevuto " + messaggio);
        }

        void Invia(string testo)
        {
            _socket.Send(Encoding.ASCII.GetBytes(testo));
        }

        string LeggiMessaggio()
        {
            while (_ricevuti.IndexOf(EOF) < 0) Ricevi();
            string messaggio = _ricevuti.Substring(0, _ricevuti.IndexOf(EOF));
            _ricevuti = _ricevuti.Substring(messaggio.Length + EOF.Length);
            return messaggio;
        }

        string Leggi(int caratteri)
        {
            while (_ricevuti.Length < caratteri) Ricevi();
            string testo = _ricevuti.Substring(0, caratteri);
            _ricevuti = _ricevuti.Substring(caratteri);
            return testo;
        }

        void Ricevi()
        {
            byte[] buffer = new byte[1024];
            int letti = _socket.Receive(buffer);
            if (letti == 0) throw new EndOfStreamException("il client ha chiuso la connessione");
            _ricevuti += Encoding.ASCII.GetString(buffer, 0, letti);
        }

        [DllImport("libc", SetLastError = true)]
        static extern IntPtr readlink(string path, byte[] buffer, IntPtr size);

        // The files of the list that some process holds open (Linux: the links in /proc/<pid>/fd).
        static List<string> FileInUso(List<string> files)
        {
            HashSet<string> aperti = new HashSet<string>();
            byte[] buffer = new byte[4096];
            if (Directory.Exists("/proc"))
            {
                foreach (string processo in Directory.GetDirectories("/proc"))
                {
                    try
                    {
                        foreach (string fd in Directory.GetFiles(Path.Combine(processo, "fd")))
                        {
                            long n = (long)readlink(fd, buffer, (IntPtr)buffer.Length);
                            if (n > 0) aperti.Add(Encoding.UTF8.GetString(buffer, 0, (int)n));
                        }
                    }
                    catch (Exception) { } // processo terminato o non accessibile
                }
            }
            return files.FindAll(f => aperti.Contains(f));
        }
    }
}
