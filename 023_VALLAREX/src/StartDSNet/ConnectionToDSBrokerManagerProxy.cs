/*
 * Fetches connection parameters for the stored customer code from a broker service. On success it
 * writes them into the product configuration as the new saved client connection settings.
 * DownloadAndWriteConnectionInfo drives the flow. It reads the stored customer code and the
 * previously saved host, base address and port, then calls DownloadConnectionInfo. From the result
 * it overwrites the saved values, keeps them with a warning, prompts for a new customer code, or
 * throws InteropException. Broker notifications go to pfProcessNotification only after the new
 * values have been written.
 */
namespace VALLAREX.StartDSNet
{
    using System.Collections.Generic;
    using System.Windows.Forms;
    using VALLAREX.Configuration;
    using VALLAREX.Utils.WCF;
    using VALLAREX.Cosmo.Interop;
    using VALLAREX.Cosmo.Runtime;
    using VALLAREX.Utils.Trace;
    using VALLAREX.Utils;

    internal static class ConnectionToDSBrokerManagerProxy
    {
        /// <summary>
        /// Wraps ConnectionToDSBrokerManager.DownloadConnectionInfo, supplying
        /// ConfigManager.ProductConfig and turning the notification out parameter into the return
        /// value; every other out value is passed through unchanged. It does not process the
        /// notifications, so a caller that wants them shown must hand the list to
        /// pfProcessNotification or deal with it itself. Callers in this document treat a pretcode
        /// of "0" as success.
        /// </summary>
        internal static List<BrokerNotification> DownloadConnectionInfo(string pCustomercode, out string phost, out string port, out string vdir, out string psecured, out string prequiresclientcert, out string pstudioid, out string pretcode, out string pErrDescr)
        {
            using (TraceContext context = new TraceContext())
            {
                List<BrokerNotification> pBrokerNotifications = null;
                ConnectionToDSBrokerManager.DownloadConnectionInfo(pCustomercode, ConfigManager.ProductConfig, out pBrokerNotifications, out phost, out port, out vdir, out psecured, out prequiresclientcert, out pstudioid, out pretcode, out pErrDescr);
                return pBrokerNotifications;
            }
        }

        /// <summary>
        /// Shows each broker notification in turn as an information box. A notification whose type
        /// is exactly "block" (case-sensitive) is shown only when ConfigManager.GetServerPresence()
        /// is true; otherwise it raises InteropException, which ends the loop, so later
        /// notifications are neither shown nor checked. A null list does nothing.
        /// </summary>
        private static void pfProcessNotification(List<BrokerNotification> pBrokerNotifications)
        {
            using (TraceContext context = new TraceContext())
            {
                if (pBrokerNotifications != null)
                {
                    // Read once before the loop, so every blocking notification is judged against
                    // the same value.
                    bool serverPresence = ConfigManager.GetServerPresence();

                    foreach (BrokerNotification item in pBrokerNotifications)
                    {
                        if (item.NotificationType == "block")
                        {
                        	if (serverPresence)
                                MessageBox.Show(item.Message, "Direzione Studio", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            else
                                throw new InteropException(item.Message);
                        }
                        else
                            MessageBox.Show(item.Message, "Direzione Studio", MessageBoxButtons.OK, MessageBoxIcon.Information);

                    }
                }
            }
        }

        /// <summary>
        /// The stored customer code decides the path. If it is empty, the broker is not called and
        /// saved values are relied on. Otherwise the broker return code selects between writing new
        /// values ("0"), re-entering the customer code ("-100"), or falling back to saved values
        /// for any other code. Each path that cannot go on with usable parameters throws
        /// InteropException.
        /// </summary>
        internal static void DownloadAndWriteConnectionInfo()
        {
            using (TraceContext context = new TraceContext())
            {
                // The out parameters overwrite these; lport is also read from configuration first,
                // and that saved value is replaced by the broker's port once
                // DownloadConnectionInfo runs.
                string lphost = "";
                string lport = "";
                string lvdir = "";
                string lsecured = "";
                string lrequiresclientcert = "";
                string lstudioid = "";
                string lretcode = "";
                string lErrDescr = "";
                // Receives the stored Client/remoting/customercode value, which is the key sent to
                // the broker.
                string lTrademark = "";

                VALLAREXConfigStorage.GetParameter(SystemParameters.PRODUCT_CONFIG,
                                              "Client",
                                              "remoting",
                                              "customercode",
                                              "",
                                              VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM,
                                              ref lTrademark);

                // Saved host and base address are read only to tell whether usable saved values
                // exist; the broker's new host arrives in lphost, not here.
                string lhost = "";
                string lbaseaddress = "";

                VALLAREXConfigStorage.GetParameter(SystemParameters.PRODUCT_CONFIG,
                                              "Client",
                                              "remoting",
                                              "wcfhost",
                                              "",
                                              VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM,
                                              ref lhost);

                VALLAREXConfigStorage.GetParameter(SystemParameters.PRODUCT_CONFIG,
                                              "Client",
                                              "remoting",
                                              "wcfbaseaddress",
                                              "",
                                              VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM,
                                              ref lbaseaddress);

                VALLAREXConfigStorage.GetParameter(SystemParameters.PRODUCT_CONFIG,
                                              "Client",
                                              "remoting",
                                              "wcfport",
                                              "",
                                              VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM,
                                              ref lport);

                // wcfsecured and wcfrequiresclientcert default to "false"; the other reads default
                // to an empty string, which the checks below treat as missing.
                VALLAREXConfigStorage.GetParameter(SystemParameters.PRODUCT_CONFIG,
                                              "Client",
                                              "remoting",
                                              "wcfsecured",
                                              "false",
                                              VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM,
                                              ref lsecured);

                VALLAREXConfigStorage.GetParameter(SystemParameters.PRODUCT_CONFIG,
                                              "Client",
                                              "remoting",
                                              "wcfrequiresclientcert",
                                              "false",
                                              VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM,
                                              ref lrequiresclientcert);

                // With no customer code the method throws if any of saved host, base address or
                // port is empty. Otherwise it warns and returns, leaving saved values untouched
                // and processing no notifications.
                if (string.IsNullOrEmpty(lTrademark))
                {
                    if (string.IsNullOrEmpty(lhost)
                      || string.IsNullOrEmpty(lbaseaddress)
                      || string.IsNullOrEmpty(lport))

                        throw new InteropException
                            ("L'attributo Client/remoting/customercode non è stato trovato nel file di configurazione.\r\n" +
                             "Sulla postazione di lavoro non sono presenti parametri di connessione salvati precedentemente. " +
                             "Impossibile procedere ");

                    MessageBox.Show("L'attributo Client/remoting/customercode non è stato trovato nel file di configurazione.\r\n" +
                                     "Saranno usati i parametri di connessione salvati precedentemente",
                                     "Direzione Studio", MessageBoxButtons.OK, MessageBoxIcon.Hand);

                    return;
                }

                List<BrokerNotification> lBrokerNotifications = DownloadConnectionInfo(lTrademark, out lphost, out lport,
                                                       out lvdir, out lsecured, out lrequiresclientcert,
                                            	       out lstudioid, out lretcode, out lErrDescr);

                // Any code other than "0" ends the method without writing configuration or
                // processing notifications.
                if (lretcode != "0")
                {
                    // No throws. Yes opens SetupNaledPDL.SetupPDL, and when that returns true the
                    // method calls itself and re-reads the configuration from the start. This
                    // repeats for as long as the broker answers -100 and the user keeps accepting.
                    if (lretcode == "-100")//Codice cliente errato
                    {
                        DialogResult lDialogResult = MessageBox.Show("Codice cliente " + lTrademark + " sconosciuto. Si vuole fornire un nuovo codice cliente?", "Direzione Studio",
                                     MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);

                        if (lDialogResult == DialogResult.No)
                            throw new InteropException("Procedura di reperimento dei dati di connessione annullata. " +
                                         "Impossibile procedere");
                        else
                            if (SetupNaledPDL.SetupPDL())
                                DownloadAndWriteConnectionInfo();//Tenta un richiamo ricorsivo di DownloadAndWriteConnectionInfo
                            else
                                throw new InteropException("Procedura di reperimento dei dati di connessione annullata. " +
                                        "Impossibile procedere");
                    }
                    else
                    {

                        // For other errors only saved host and base address are required to carry
                        // on; the message shows the broker URL for lTrademark and the saved host /
                        // base address that will be used.
                        if (string.IsNullOrEmpty(lhost)
                            || string.IsNullOrEmpty(lbaseaddress))
                            throw new InteropException
                             ("Si è verificato un errore in comunicazione con il servizio per la ricezione parametri server Direzione Studio Saas\n\n"
                            + "Errore=" + lretcode + " (" + lErrDescr + ")\n"
                            + "URL=" + ConnectionToDSBrokerManager.GetConnectionBrokerUrl(lTrademark) + "\n\n"
                            + "Sulla postazione di lavoro non sono presenti parametri di connessione salvati precedentemente. Impossibile procedere");

                        MessageBox.Show("Si è verificato un errore in comunicazione con il servizio per la ricezione parametri server Direzione Studio Saas\n\n"
                            + "Errore=" + lretcode + " (" + lErrDescr + ")\n"
                            + "URL=" + ConnectionToDSBrokerManager.GetConnectionBrokerUrl(lTrademark) + "\n\n"
                            + "I parametri utilizzati saranno pertanto relativi alla precedente connessione avvenuta con successo "
                            + "(" + lhost + " / " + lbaseaddress + ")\n\n"
                            + "Premere Ok per proseguire",
                             "Direzione Studio", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }

                    return;
                }

                //Scrittura nuovi parametri
                VALLAREXConfigStorage.SetParameter(SystemParameters.PRODUCT_CONFIG,
                                              "Client",
                                              "remoting",
                                              "wcfhost",
                                              VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM,
                                              lphost);

                VALLAREXConfigStorage.SetParameter(SystemParameters.PRODUCT_CONFIG,
                                              "Client",
                                              "remoting",
                                              "wcfport",
                                              VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM,
                                              lport);

                // The broker's lvdir is stored as wcfbaseaddress, the same key read into
                // lbaseaddress above.
                VALLAREXConfigStorage.SetParameter(SystemParameters.PRODUCT_CONFIG,
                                              "Client",
                                              "remoting",
                                              "wcfbaseaddress",
                                              VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM,
                                              lvdir);

                VALLAREXConfigStorage.SetParameter(SystemParameters.PRODUCT_CONFIG,
                                              "Client",
                                              "remoting",
                                              "wcfsecured",
                                              VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM,
                                              lsecured);

                VALLAREXConfigStorage.SetParameter(SystemParameters.PRODUCT_CONFIG,
                                              "Client",
                                              "remoting",
                                              "wcfrequiresclientcert",
                                              VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM,
                                              lrequiresclientcert);

                // lstudioid goes to Client/Login/wcfLastTrademark with PARAMETER_TYPE.CLIENT,
                // unlike the SYSTEM-type remoting keys.
                VALLAREXConfigStorage.SetParameter(SystemParameters.PRODUCT_CONFIG,
                                              "Client",
                                              "Login",
                                              "wcfLastTrademark",
                                              VALLAREXConfigStorage.PARAMETER_TYPE.CLIENT,
                                              lstudioid);

                // Runs after all parameters are written, so a blocking notification that throws
                // still leaves the new values saved.
                pfProcessNotification(lBrokerNotifications);
            }
        }
    }
}
