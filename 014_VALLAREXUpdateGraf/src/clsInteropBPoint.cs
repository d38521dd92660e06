/*
 * Authenticates an operator through the Cosmo user services, reads a plug-in manifest path from
 * the registry, and sends an anagra.txt file to a B.Point installation by running
 * cobolmanager.exe. The short StartUpdateBP overload authenticates first, then asks the system
 * services for the COBOL server name and remote paths and forwards to the long overload with empty
 * login, login password and port and product "SP". The long overload builds the server-side
 * anagra.txt path, recreates a local MIGROUT work folder, copies OUTPUT\anagra.txt into it and
 * runs cobolmanager synchronously. Failures at each step surface as exceptions, and progress goes
 * to FrmUpdGraf._logfile.
 */
using System;
using System.Linq;
using VALLAREX.Cosmo.Interop;
using VALLAREX.Cosmo.Runtime;
using System.IO;
using System.Reflection;
using System.Diagnostics;
using Microsoft.Win32;

namespace VALLAREX.UpdateGraf {
    /// <summary>
    /// Classe di supporto alle interrogazioni alle DLL di Interop del B.Point
    /// </summary>
    class clsInteropBPoint {

        #region variabili a livello di classe
        
        /// <summary>
        /// Static and shared by all callers; each AuthenticateUser call replaces it with a fresh
        /// service instance.
        /// </summary>
        private static IUserServices _userSrv;
        
        #endregion

        public static string AuthenticateUser(string pUser, string pPwd, string pStudio) {


            // registro la connessione & autentica l'utente
            _userSrv = (IUserServices)DynaCaller.Invoke(typeof(IUserServices));
            // A null or empty password is sent as a two-character string of double quotes, not as
            // an empty string.
            if (string.IsNullOrEmpty(pPwd))
                pPwd = "\"\"";

            UserSessionClient us = new UserSessionClient(new Challenge(pStudio, pUser, pPwd));
            us = _userSrv.CreateUserSession(us);

            // Only the Authenticated and Configured states count as success and return their name;
            // any other state returns null, which the short StartUpdateBP turns into an exception.
            if ((us.State == SessionState.Authenticated) || (us.State == SessionState.Configured)) {
                return us.State.ToString();

            }
            else

                return null;
        }

        /// <summary>
        /// Ignores pTrademark and returns an empty string.
        /// </summary>
        public static string GetStudioData(string pTrademark) {
            return (string.Empty);


        }


        public static string pfGetManifestPath() {
            string lPathBpoint = "";

            try {

                // Reads PlugInManifestPath from HKLM; a missing key, a missing value and an empty
                // value all leave lPathBpoint empty and end in the exception below.
                using (RegistryKey localMachineKey = Registry.LocalMachine) {
                    using (RegistryKey gestioneGraficaKey = localMachineKey.OpenSubKey(@"Software\Example Vendor\SuiteExtensions")) {
                        if (gestioneGraficaKey != null) {
                            object graficaValue = gestioneGraficaKey.GetValue("PlugInManifestPath");
                            if (graficaValue != null) {
                                lPathBpoint = graficaValue.ToString();
                            }
                        }
                    }
                }

            }
            catch (Exception) {
                throw;
            }


            if (string.IsNullOrEmpty(lPathBpoint)) {
                throw new Exception(@"chiave Software\Example Vendor\SuiteExtensions\PlugInManifestPath non trovata");
            }

            return lPathBpoint;

        }


        /// <summary>
        /// Import where a Direzione Studio product is installed (the form asks no server details then): the
        /// operator is authenticated on the studio by the Cosmo server, which also names the B.Point SP server, its
        /// installation and the studio's configuration; the records then go there as in the overload below, with the
        /// studio for the trademark and no server login of their own (the operator's session stands for it).
        /// </summary>
        public static void StartUpdateBP(string par, string pSourceDir, string pDestinationDir, string pUser,
                                                    string pPwd, string pStudio) {

            // Authentication must succeed before the system services are asked for the server name
            // and paths.
            string lState = AuthenticateUser(pUser, pPwd, pStudio);
            if (lState == null)
                throw new Exception("Autenticazione dell'operatore " + pUser + " sullo studio " + pStudio + " non riuscita");
            FrmUpdGraf._logfile.WriteMessage("Autenticazione=" + lState, "INF");

            ISystemServices lSystem = (ISystemServices)DynaCaller.Invoke(typeof(ISystemServices));
            // The remote COBOL setup path becomes pPathInstDir, which locates anagra.txt on the
            // server, while the remote system path becomes the -c: configuration argument.
            StartUpdateBP(par, pSourceDir, pDestinationDir, pUser, pPwd, lSystem.GetCobolServerName(), "", "", "",
                          lSystem.GetServerPath(PathCodes.COBOL_SIS_REMOTO), pStudio, "SP", lSystem.GetServerPath(PathCodes.COBOL_SETUP_REMOTO));
        }


        /// <summary>
        /// crea la stringa d'avvio per UPDGR
        /// </summary>
        /// <param name="par"></param>
        /// <param name="pSourceDir"></param>
        /// <param name="pDestinationDir"></param>
        /// <param name="pUser"></param>
        /// <param name="pPwd"></param>
        /// <param name="pServer"></param>
        /// <param name="pLogin"></param>
        /// <param name="pLoginPwd"></param>
        /// <param name="pPort"></param>
        /// <param name="pPathConf"></param>
        /// <param name="pTrademark"></param>
        /// <param name="prodotto"></param>
        public static void StartUpdateBP(string par, string pSourceDir, string pDestinationDir, string pUser,
                                                    string pPwd, string pServer, string pLogin,
                                                    string pLoginPwd, string pPort, string pPathConf, string pTrademark,
                                                    string prodotto, string pPathInstDir) {


            string lPathToAnagraFile = "";

            // The separator follows the style of pPathInstDir, and a trailing separator is not
            // doubled: "/srv/inst" gives "/srv/inst/arc/temp/MIGROUT/anagra.txt", while "C:\inst\"
            // gives "C:\inst\arc\temp\MIGROUT\anagra.txt".
            if (pPathInstDir.Contains("/")) {
                if (pPathInstDir.EndsWith("/")) {
                    lPathToAnagraFile = pPathInstDir + @"arc/temp/MIGROUT/anagra.txt";
                }
                else {
                    lPathToAnagraFile = pPathInstDir + @"/arc/temp/MIGROUT/anagra.txt";
                }
            }
            else {

                if (pPathInstDir.EndsWith(@"\")) {
                    lPathToAnagraFile = pPathInstDir + @"arc\temp\MIGROUT\anagra.txt";
                }
                else {
                    lPathToAnagraFile = pPathInstDir + @"\arc\temp\MIGROUT\anagra.txt";
                }

            }


            // Both passwords are written as *** so that neither reaches the log.
            FrmUpdGraf._logfile.WriteMessage("par=" + par +
                                    " pSrcDir=" + pSourceDir +
                                    " pDstDir=" + pDestinationDir +
                                    " pUser=" + pUser +
                                    " pPwd=***" +
                                    " pServer=" + pServer +
                                    " pLogin=" + pLogin +
                                    " pLoginPwd=***" +
                                    " pPort=" + pPort +
                                    " pPathConf=" + pPathConf +
                                    " pTrademark=" + pTrademark +
                                    " prodotto=" + prodotto +
                                    " lPathToAnagraFile=" + lPathToAnagraFile
                                    , "INF");


            // This local work folder always uses backslashes, unlike lPathToAnagraFile, which
            // follows the style of the server path.
            string lPathToManipAnagra = string.Empty;
            //la directory di lavoro di MIGROUT è sempre "arc/temp" su server c/s (HD client nel caso monopostazione)
            lPathToManipAnagra = pDestinationDir + @"\arc\temp\MIGROUT";


            string lPathToAnagraOutput = Path.Combine(pSourceDir, "OUTPUT\\anagra.txt");
            string lPathToAnagraDest = Path.Combine(lPathToManipAnagra, "anagra.txt");

            FrmUpdGraf._logfile.WriteMessage("wkdir=" + lPathToManipAnagra + @" Copia da " + lPathToAnagraOutput + @" a " + lPathToAnagraDest, "INF");

            //Se la directory di destinazione in cui la migrazione matura la modifica esiste viene eliminata
            if (Directory.Exists(lPathToManipAnagra)) {
                // Deleting the folder recursively and creating it again leaves only the newly
                // copied anagra.txt in MIGROUT.
                Directory.Delete(lPathToManipAnagra, true);
            }
            Directory.CreateDirectory(lPathToManipAnagra);

            // Overwrites any existing file; File.Copy throws if OUTPUT\anagra.txt is missing under
            // pSourceDir.
            File.Copy(lPathToAnagraOutput, lPathToAnagraDest, true);

            // cobolmanager.exe must sit in the same folder as the running assembly, otherwise the
            // method throws before any process starts.
            string lPathCoreCobol = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), @"cobolmanager.exe");
            if (!File.Exists(lPathCoreCobol)) {
                throw new Exception("File " + lPathCoreCobol + " non trovato");
            }

            ProcessStartInfo info = new ProcessStartInfo();
            info.FileName = lPathCoreCobol;
            // The argument order is: server, quoted login, quoted login password, product, a
            // literal 0, user, quoted password, trademark, -c:configuration path, "_utils
            // danagra", and finally a quoted -p: value in which par is joined to the anagra.txt
            // path with no separator.
            info.Arguments = pServer + @" """ + pLogin + @""" """ + pLoginPwd + @""" " +
                                                  prodotto + @" 0 " +
                                                  pUser + @" """ + pPwd + @""" " +
                                                  pTrademark + @" " +
                                                  @"-c:" + pPathConf + @" " +
                                                  "_utils danagra " +
                                                  @"""-p:" + par + lPathToAnagraFile + @"""";

            FrmUpdGraf._logfile.WriteMessage("FileName=" + info.FileName, "INF");
            Process lProcesso = Process.Start(info);
            // Blocks the calling thread until cobolmanager ends, so the exit code read below is
            // final.
            lProcesso.WaitForExit();

            int lReturnCode = lProcesso.ExitCode;
            // Any nonzero exit code becomes an exception whose message carries the code.
            if (lReturnCode != 0)
                throw new Exception("La chiamata al cobolmanager ha restituito codice di errore=" + lReturnCode);

        }
    }
}
