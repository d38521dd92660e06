/*
 * Shows the outcome of a set of connectivity and requirement checks in a grid, one row per entry
 * of CheckRequirementsList. The caller sets CheckRequirementsList and Server, then calls
 * GestioneCheckList. That method loads the pass and fail icons from embedded resources and fills
 * the rows, storing each CheckType key in the hidden Tipo column. Clicking an Errore button cell
 * reads that key back and shows either a confirmation or an explanation written for the failed
 * check type. Both steps read the same dictionary, so it must stay set while the form is open.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using VALLAREX.Cosmo.Interop;
using System.Reflection;
using System.IO;

namespace VALLAREX.Cosmo.VALLAREXRun.SpeedTest
{
    public partial class frmCheckList : Form
    {
        #region ATTRIBUTI
        /// <summary>
        /// Keyed by CheckType. Each element supplies the description and the result flag, plus the
        /// _checkDS and _checkSide details quoted in error messages.
        /// </summary>
        protected Dictionary<CheckType, CheckRequirementsElement> _element;
        /// <summary>
        /// Shown in the window title and in the Connect, RemoteMK and Antivirus messages.
        /// </summary>
        protected string _server;
        #endregion

        #region PROPRIETA'
        /// <summary>
        /// Must be set before GestioneCheckList is called; a null dictionary makes its loop throw.
        /// </summary>
        public Dictionary<CheckType, CheckRequirementsElement> CheckRequirementsList
        {
            get { return _element; }
            set { _element = value; }
        }

        public string Server
        {
            get { return _server; }
            set { _server = value; }
        }
        #endregion

        #region METODI
        /// <summary>
        /// Costruttore
        /// </summary>
        public frmCheckList()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gestione della lista dei check
        /// </summary>
        public void GestioneCheckList()
        {
            this.Text = "Esito connettività al server " + _server;
            this.dataGridView1.ColumnHeadersVisible = false;

            // Clearing first lets the method be called again to rebuild the grid instead of adding
            // duplicate rows.
            this.dataGridView1.Rows.Clear();

            //Caso in caricamento di immagini da stream
            System.Drawing.Image[] resource = new System.Drawing.Image[2];
            string strNameSpace = "";
            // The resource namespace depends on which executable hosts this form: a module name
            // containing "WKIRUN" selects the VALLAREXRun resources, anything else the StartDSNet
            // ones.
            if (System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name.ToUpper().Contains("WKIRUN"))
            {
                strNameSpace = "VALLAREX.Cosmo.VALLAREXRun.resources.";
            }
            else
            {
                strNameSpace = "VALLAREX.StartDSNet.Resources.";
            }
            // The pass icon goes into index 0 of resource and the fail icon into index 1. When a
            // resource is not found, its slot stays null and the Stato cells that use it show no
            // image.
            string image = strNameSpace + "check2.ico";
            Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(image);
            if (stream != null) resource[0] = System.Drawing.Image.FromStream(stream);
            image = strNameSpace + "delete2.ico";
            stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(image);
            if (stream != null) resource[1] = System.Drawing.Image.FromStream(stream);

            //Scorro la lista dei check
            foreach (CheckType check in CheckRequirementsList.Keys)
            {
                //Creo la nuova riga
                int index = this.dataGridView1.Rows.Add();
                // Rows follow the dictionary's enumeration order. Each row's hidden Tipo cell gets
                // the CheckType key, which the click handler uses to find the element again.
                DataGridViewRow row = this.dataGridView1.Rows[index];

                //Disabilito i colori di selezione della riga
                row.Cells["Descrizione"].Style.SelectionBackColor = Color.White;

                //Eredito alcuni campi della lista
                row.Cells["Descrizione"].Value = this.CheckRequirementsList[check]._checkDescrizione;

                //Verifico il risultato e imposto il dato nella cella
                if (!this.CheckRequirementsList[check]._checkResult)
                {
                    // A false _checkResult gets the fail icon. Both branches put "..." in the
                    // Errore button, so every row, passing or failing, can be clicked for details.
                    row.Cells["Stato"].Value = resource[1];
                    row.Cells["Errore"].Value = "...";
                    row.Cells["Errore"].ToolTipText = "";
                }
                else
                {
                    row.Cells["Stato"].Value = resource[0];
                    row.Cells["Errore"].Value = "...";
                    row.Cells["Errore"].ToolTipText = "";

                }
                //Imposto la key del Tipo
                row.Cells["Tipo"].Value = check;
            }


            //forzo la non selezione risultati nella gridcontrol
            this.dataGridView1.CurrentCell = null;

        }

        #endregion

        #region EVENTI
        /// <summary>
        /// Chiudo il form
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button1_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Visualizzo il dettaglio del messaggio di errore
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataGridView1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Column 2 is Errore, and RowIndex >= 0 skips the header row. This depends on the
            // designer's column order: Descrizione, Stato, Errore, Tipo.
            if (e.ColumnIndex == 2 && e.RowIndex >= 0)
            {

                // Selects the description cell of the clicked row.
                this.dataGridView1.Rows[e.RowIndex].Cells[0].Selected = true;

                // Cells[e.ColumnIndex + 1] is the hidden Tipo column, which holds the CheckType
                // stored when the row was built.
                CheckType dettaglio = (CheckType)(this.dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex + 1].Value);
                // The result is read again from the dictionary, so the message reflects the
                // element's current state rather than the icon drawn earlier.
                if (!this.CheckRequirementsList[dettaglio]._checkResult)
                {
                    // start1 and start2 frame the detail text, but only when a case below has
                    // added some.
                    string start1 = String.Format("Gentile Cliente\n\nil sistema ha rilevato la mancata disponibilità di uno o più requisiti di sistema, necessari per il completamento dell’installazione di {0}:\n",
                                                    VALLAREX.Cosmo.Runtime.ConfigManager.ProductName);
                    string start2 = String.Format("\n\nSi consiglia di verificare con l’Amministratore di Sistema quanto indicato, valutando il setting eventuale sia dell’Antivirus che del Firewall lato client.");
                    string errorMessage = string.Empty;
                    //Controllo il tipo di errore
                    switch (dettaglio)
                    {
                        case CheckType.Config:
                            //Errore nel leggere il file di configurazione
                            errorMessage += "\n" + String.Format("> Accesso in lettura al file di configurazione {0} non consentito lato server", this.CheckRequirementsList[dettaglio]._checkDS) + "\n";
                            break;
                        case CheckType.Internet:
                            //Errore nell'accesso dati sul sito internet statico
                            errorMessage += "\n" + String.Format("> Accesso alla rete internet non consentito sul server {0}", this.CheckRequirementsList[dettaglio]._checkDS + ". Verificare l'accesso al sito http://files.example/SharedWebFile/") + "\n";
                            break;
                        // AccessPath is the only message that uses _checkSide, placed in the
                        // second slot to say which side was denied.
                        case CheckType.AccessPath:
                            //Errore nell'accesso dati sul server sul percorso
                            errorMessage += "\n" + String.Format("> Accesso in lettura/scrittura alla directory {0} non consentito lato {1}", this.CheckRequirementsList[dettaglio]._checkDS, this.CheckRequirementsList[dettaglio]._checkSide) + "\n";
                            break;
                        case CheckType.SendingFile:
                            //Errore nella connessione ip tra pc e server
                            errorMessage += "\n" + String.Format("> Comunicazione non consentita sulla porta IP {0} tra client e server", this.CheckRequirementsList[dettaglio]._checkDS) + "\n";
                            break;
                        case CheckType.Server:
                            //Errore generico server
                            errorMessage += "\n" + String.Format("> Errore in ricezione dal server. Verificare {0} ", this.CheckRequirementsList[dettaglio]._checkDS) + "\n";
                            break;
                        case CheckType.Registry:
                            //Errore di accesso al registro
                            errorMessage += "\n" + String.Format("> Impossibile accedere alle chiavi di registro. Verificare i diritti di amministrazione.") + "\n";
                            break;
                        // Connect, RemoteMK and Antivirus quote the form's _server instead of the
                        // element's _checkDS.
                        case CheckType.Connect:
                            //Errore di connessione al server
                            errorMessage += "\n" + String.Format("> Impossibile connettersi con il server {0}. Verificare lo stato del servizio di {1}", _server, VALLAREX.Cosmo.Runtime.ConfigManager.ProductName) + "\n";
                            break;
                        case CheckType.RemoteMK:
                            //Errore nella chiamata al servizio di conversione
                            errorMessage += "\n" + String.Format("> Impossibile chiamare servizio di MakeConvertions. Verificare la configurazione di eventuali antivirus sul server {0}", this._server) + "\n";
                            break;
                        case CheckType.Antivirus:
                            //Errore nell'allocazione dei componenti
                            errorMessage += "\n" + String.Format("> Impossibile allocare uno o più componenti necessari a Direzione Studio. Verificare la configurazione di eventuali antivirus sul server {0}", this._server) + "\n";
                            break;
                        case CheckType.Soldebex:
                            //Processi già in esecuzione
                            errorMessage += "\n" + String.Format("> Impossibile proseguire in presenza di uno o più finestre di B.Point SP attive. Verificare la presenza di altri eventuali processi {0} in esecuzione", this.CheckRequirementsList[dettaglio]._checkDS) + "\n";
                            break;
                        // For a CheckType with no case here, errorMessage stays empty, no framing
                        // is added, and the message box that follows shows an empty text.
                        default:
                            break;
                    }

                    //Aggiungo
                    if (errorMessage != string.Empty)
                    {
                        errorMessage = start1 + errorMessage + start2;
                    }

                    // Failed checks are reported with the error icon, titled with the product
                    // name.
                    System.Windows.Forms.MessageBox.Show(errorMessage, VALLAREX.Cosmo.Runtime.ConfigManager.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else
                {
                    // Passed checks get a short confirmation with the information icon.
                    System.Windows.Forms.MessageBox.Show("Requisito verificato correttamente.", VALLAREX.Cosmo.Runtime.ConfigManager.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }

            }
        }
        #endregion
    }
}
