/*
 * Collects a support ticket (contact, module and submodule, description, extra files) and sends
 * it, together with a diagnostic archive, through a web service. The constructor starts a worker
 * thread that builds the archive. When the worker finishes, it calls event_preparedlight on the UI
 * thread, which creates the attachment table, puts the archive in row 0 and enables the buttons.
 * OnLoad builds the module lookup table and starts a second worker that loads the contact list
 * from the server. Choosing a contact fills a one-row grid, and choosing a module and submodule
 * sets codiceraccordo. Send validates the input, merges the extra files into the archive with
 * aggiungiallegati, and posts the archive bytes and contact fields with sendwebticket.
 */
#region Using Directives

using System;
using System.Data;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using System.IO;
using System.Diagnostics;
using VALLAREX.Utils;
using VALLAREX.Utils.Trace;
using VALLAREX.Utils.Computer;
using VALLAREX.Configuration;
using VALLAREX.Cosmo.Runtime;
using VALLAREX.Cosmo.Interop;
using VALLAREX.Cosmo.Components.support;

#endregion

namespace VALLAREX.Cosmo.Components
{
    /// <summary>
    /// 1.0.15.3.12R
    /// Grida webomponents per il componente webticket
    /// </summary>
    public class webticket : System.Windows.Forms.Form
    {
        #region Costants

        /// <summary>
        /// Written to the trace when the form is built, so a log shows which build of the form
        /// produced a ticket.
        /// </summary>
        public const string webticketver = "1.0.15.3.12R";
        /// <summary>
        /// Limit in megabytes for the total of all attachments. It is checked when a file is added
        /// (aggiungifile) and again before sending (dativalidi). Both checks compare it with
        /// sumlength, whose values come from B2MB.
        /// </summary>
        private const double MAXMB = 5.0; // MB massima consentita

        #endregion

        #region Member Variables
        /// <summary>
        /// Backing field for IdStudio. It is sent as STUDIO inside the system strings that
        /// sendwebticket builds.
        /// </summary>
        private string _pIdStudio = String.Empty;
        /// <summary>
        /// Backing field for Username. It is sent as OPERATORE inside the system strings that
        /// sendwebticket builds.
        /// </summary>
        private string _pUsername = String.Empty;
        /// <summary>
        /// Set only by the exception constructor, and only for a non-null exception. When present,
        /// sendwebticket puts the start of its message in front of the user's description.
        /// </summary>
        private Exception m_exception;
        /// <summary>
        /// Read from client configuration when the form is built and used to preselect a contact
        /// after the server refresh. A successful send replaces it with the grid's nome and writes
        /// it back.
        /// </summary>
        private string m_lastusedcontact = "";
        /// <summary>
        /// Backing delegate of the threadfinished event. thread_preparelight passes it to Invoke
        /// together with the archive path.
        /// </summary>
        private MyEventHandler _threadfinished;   // delegato a gestire il thread di creazione file light

        /// <summary>
        /// raccordo value of the dtbpoint row that matches the chosen module and submodule, or
        /// empty when no row matches. It is passed to SendWebTicket.
        /// </summary>
        private string codiceraccordo = String.Empty;
        /// <summary>
        /// Comma-separated contact text returned by the new-contact dialog. It is sent unchanged to
        /// SendWebTicket even when the name already exists in the list.
        /// </summary>
        private string nuovocontatto = "";
        /// <summary>
        /// FileInfo list behind the attachment grid. filldtattaches_with_arraylist rebuilds the
        /// table from it in order, so a grid row index is also an index into this list. When the
        /// archive is ready, it is entry 0.
        /// </summary>
        private ArrayList attaches = new ArrayList();

        /// <summary>
        /// An empty value means no valid archive. In that case Send never gets enabled and
        /// sendwebticket refuses to post.
        /// </summary>
        private string zipsupportlight = String.Empty; // percorso zip support light da allegare
        /// <summary>
        /// Cleared after aggiungiallegati has moved the client archive into the work folder.
        /// </summary>
        private string zipclientlight = String.Empty;  // percorso zipclient da allegare
        /// <summary>
        /// While true, closing asks the user to confirm. It is set to false after a confirmed
        /// cancel or a successful send, so OnClosing does not ask a second time.
        /// </summary>
        private bool checkexit = true;

        /// <summary>
        /// Row index recorded by the attachment grid's Click handler. It is -1 when no current cell
        /// exists. toglifile removes this index from attaches.
        /// </summary>
        private int numeroriga = -1;             // riga corrente selezionata
        /// <summary>
        /// When empty, the file dialog opens in the process's current directory.
        /// </summary>
        private string lastdir = "";             // ultima cartella in cui si è svolta azione di apertura file

        /// <summary>
        /// Fixed in-memory table built by loaddtbpoint. The two module combos filter it by the
        /// modulo and sottomodulo columns.
        /// </summary>
        private DataTable dtbpoint;
        /// <summary>
        /// Starts as an empty local table and is replaced by the server's table. Its TableName
        /// forms the id column name used as the combo's ValueMember and in the row filter.
        /// </summary>
        private DataTable dtContacts;
        /// <summary>
        /// Created only in event_preparedlight. Attach, Remove and Send stay disabled until then,
        /// and sumlength and the grid fill both read this table.
        /// </summary>
        private DataTable dtattaches;
        /// <summary>
        /// Copied from the archive request after a valid archive is built. It chooses which merge
        /// branch aggiungiallegati takes.
        /// </summary>
        private bool zippdlonserver;
        /// <summary>
        /// Set to true at the end of OnLoad.
        /// </summary>
        private bool semaphore;
        /// <summary>
        /// False until event_preparedlight runs. OnClosing cancels every close while it is false,
        /// so the window stays open while the worker is still using it.
        /// </summary>
        private bool zippedlight;
        #endregion

        #region Controls

        /// <summary>
        /// Container released in Dispose when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblINIT;
        private System.Windows.Forms.Label lblHelpDesk;
        private System.Windows.Forms.Label lblOverContatto;
        /// <summary>
        /// Bound to dtContacts. It shows the nome column and uses the id column as its value.
        /// </summary>
        private System.Windows.Forms.ComboBox cbContacts;
        private System.Windows.Forms.Button bNewContact;
        /// <summary>
        /// Shows only the selected contact as one row. sendwebticket reads row 0 of its DataSource
        /// for the contact fields.
        /// </summary>
        private System.Windows.Forms.DataGridView grdweb;
        private System.Windows.Forms.Label lblModulo;
        private System.Windows.Forms.ComboBox cbModules;
        private System.Windows.Forms.Label lblSottomodulo;
        private System.Windows.Forms.ComboBox cbSubModules;
        private System.Windows.Forms.Label lblDescrizione;
        private System.Windows.Forms.TextBox txtDescrizione;
        private System.Windows.Forms.Label lblAttachs;
        private System.Windows.Forms.Button bAttach;
        private System.Windows.Forms.Button bRemoveAttach;
        private System.Windows.Forms.Button bSend;
        private System.Windows.Forms.Button bCancel;
        private System.Windows.Forms.PictureBox pictureBox1;
        /// <summary>
        /// Red warning label. It is made visible by both constructors.
        /// </summary>
        private System.Windows.Forms.Label lblINIT2;
        /// <summary>
        /// Shows only the allegato column. Its row order matches the attaches list.
        /// </summary>
        private System.Windows.Forms.DataGridView gridAttaches;
        private System.Windows.Forms.Label lblsmod;
        private System.Windows.Forms.Label lblmod;
        private System.Windows.Forms.Panel panel1;

        #endregion

        #region Properties

        /// <summary>
        /// Reads and writes the same field that the constructors fill from their st argument.
        /// </summary>
        public string IdStudio
        {
            get { return this._pIdStudio; }
            set { this._pIdStudio = value; }
        }

        /// <summary>
        /// Reads and writes the same field that the constructors fill from their op argument.
        /// </summary>
        public string Username
        {
            get { return this._pUsername; }
            set { this._pUsername = value; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// prelevare la provenienza da progetto webcomponent,fun di ingresso con webticket.apply(operatore,studio)
        /// </summary>
        public webticket(string op, string st)
        {
            // Caller-supplied operator and studio are stored before the shared initialisation
            // runs.
            this._pUsername = op;
            this._pIdStudio = st;
            afterconstructor();
        }

        /// <summary>
        /// prelevare la provenienza da iwki_midas
        /// </summary>
        public webticket(System.Exception ex, string op, string st)
        {
            // Same initialisation as the other constructor, plus the optional exception.
            this._pUsername = op;
            this._pIdStudio = st;
            afterconstructor();
            // A null exception leaves m_exception unset, so the description is sent without a
            // prefix.
            if (ex != null)
            {
                lblINIT2.Visible = true;
                m_exception = ex;
            }
        }

        /// <summary>
        /// Shared setup for both constructors. The controls must exist before anything else runs.
        /// The buttons start disabled and are enabled only by the archive worker's callback. The
        /// event handlers are wired after the worker has started.
        /// </summary>
        private void afterconstructor()
        {
            using (TraceContext trace = new TraceContext())
            {
                trace.TraceMessage("Version class VALLAREX.Cosmo.Components.webticket=" +
                                    webticketver + ")" + Environment.NewLine);

                // Every later step touches controls, so InitializeComponent has to run first.
                this.InitializeComponent();

                #region Inizializzazione verifica se path supportocartella già valido

                // UserConfirmExit makes the same call when the user abandons the ticket.
                FileAssistenzaRequest.clearSupportPath();// inizializzo verifica se path supportocartella già valido

                #endregion

                // The icon and the banner image are both taken from the executing assembly's
                // embedded resources.
                this.Icon = ResourceData.extractIcon(System.Reflection.Assembly.GetExecutingAssembly(), "Images", "main");
                this.pictureBox1.Image = ResourceData.extractImage(System.Reflection.Assembly.GetExecutingAssembly(), "Images", "Solritia_Dalnovik");

                #region Get last used resource contact 
                trace.TraceMessage("webticket::webticket(Lettura ultimo contatto usato...)");
                // The value arrives through the ref argument. An empty result makes
                // thread_refreshsap select the first contact instead of searching by name.
                VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig, "Client", "Settings", "lastusedcontact", "", VALLAREXConfigStorage.PARAMETER_TYPE.CLIENT, ref m_lastusedcontact);
                trace.TraceMessage("webticket::webticket:Lettura ultimo contatto usato -> Letto vale: " + m_lastusedcontact );
                #endregion

                #region Inits

                // All four buttons wait for event_preparedlight. Cancel, Attach and Remove are
                // enabled there in every case, but Send only when an archive path exists.
                this.bSend.Enabled = false;
                this.bCancel.Enabled = false;
                this.bAttach.Enabled = false;
                this.bRemoveAttach.Enabled = false;

                // The same shared grid setup is applied to both grids before any data is bound.
                CTLUTILS.gridsetup(ref this.grdweb);
                CTLUTILS.gridsetup(ref this.gridAttaches);
                // Yellow selection makes the row chosen for removal stand out.
                this.gridAttaches.DefaultCellStyle.SelectionBackColor = Color.Yellow;

                trace.TraceMessage("webticket::webticket(Lancio del thread(event_preparedlight) ..)");
                // The handler must be subscribed before t1.Start, because thread_preparelight
                // passes _threadfinished to Invoke with no null check.
                threadfinished += new MyEventHandler(event_preparedlight); // disclosure evento
                // The archive step's screenshot moves this form from the worker thread
                // (FileAssistenza.Screenshot). Turning off the cross-thread check keeps that move
                // from throwing InvalidOperationException.
                Control.CheckForIllegalCrossThreadCalls = false;
                // The worker hands its result to event_preparedlight through Invoke, which needs
                // the window handle, so the handle is created before the thread starts.
                this.CreateHandle();
                // New threads are foreground threads by default. The worker builds the archive and
                // reports back through Invoke.
                System.Threading.Thread t1 = new System.Threading.Thread(new System.Threading.ThreadStart(thread_preparelight));
                t1.Start();

                // Replaces the designer's placeholder key texts with localised strings.
                localizetexts();
                // Shown for both constructors, whether or not an exception was passed.
                this.lblINIT2.Visible = true;

                #endregion

                #region Register Handlers

                trace.TraceMessage("webticket::webticket(Registrazione Handlers)");

                // F5 starts another contact refresh from the server.
                this.KeyDown += new KeyEventHandler(webticket_KeyDown);
                this.cbModules.SelectedIndexChanged += new EventHandler(this.cbModules_SelectedIndexChanged);
                this.cbSubModules.SelectedIndexChanged += new EventHandler(this.cbSubModules_SelectedIndexChanged);
                this.cbContacts.SelectedIndexChanged += new EventHandler(this.cbContacts_SelectedIndexChanged);
                // The grid's plain Click event is used here, and the handler reads CurrentCell
                // rather than a cell argument.
                this.gridAttaches.Click += new EventHandler(this.gridAttaches_CellContentClick);
                // Columns are generated only when a DataSource is bound, which happens later, so
                // this handler catches them all. Blocking sorting keeps grid rows in the same
                // order as attaches, which toglifile depends on.
                this.grdweb.ColumnAdded += new DataGridViewColumnEventHandler(this.dgv_ColumnAdded);
                this.gridAttaches.ColumnAdded += new DataGridViewColumnEventHandler(this.dgv_ColumnAdded);

                #endregion
            }
        }

        /// <summary>
        /// Evento di OnLoad Form
        /// </summary>
        /// <param name="e">argomenti evento</param>
        protected override void OnLoad(EventArgs e)
        {
            // dtbpoint must exist before SelectedIndex is set, because that fires
            // cbModules_SelectedIndexChanged, which filters dtbpoint.
            this.loaddtbpoint();
            // These texts must equal the modulo values in dtbpoint. Index 0 and index 1 also match
            // the two cases of the switch in cbModules_SelectedIndexChanged.
            this.cbModules.Items.Add("DIREZIONE STUDIO");
            this.cbModules.Items.Add("FRAMEWORK");
            this.cbModules.SelectedIndex = 0;
            // Contacts load on a separate thread, so the form appears before the server answers.
            this.runthread_sap();
            semaphore = true;
        }
        #endregion

        #region Controls Events
        /// <summary>
        /// Richiesta conferma rinuncia a invio ticket
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bCancel_Click(object sender, EventArgs e)
        {
            // After a confirmed cancel, checkexit is cleared so OnClosing does not prompt again.
            // The button is enabled only after the archive is ready, so zippedlight no longer
            // blocks the close.
            if (UserConfirmExit())
            {
                checkexit = false;
                Close();
            }
        }

        /// <summary>
        /// Verifica se sblocco la chiusura form
        /// </summary>
        /// <param name="e">argomenti evento</param>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // A cancellation already set by other code is kept. Otherwise closing is refused while
            // the archive is not ready, and then confirmed unless checkexit is false. For example,
            // the title-bar close after the archive is ready gives zippedlight true and checkexit
            // true, so the prompt appears.
            if (!e.Cancel)
            {
                e.Cancel = !zippedlight;
                if (!e.Cancel && checkexit )
                {
                    e.Cancel = !this.UserConfirmExit();
                }
            }
        }

        /// <summary>
        /// Shared by the Cancel button and OnClosing. A Yes also clears the support path before
        /// returning true.
        /// </summary>
        private bool UserConfirmExit()
        {
            if (VALLAREXMessageBox.ShowYesNo("Interrompere l'invio del WebTicket corrente?") == DialogResult.Yes)
            {
                FileAssistenzaRequest.clearSupportPath();// elimino supportocartella
                return true;
            }
            return false;
        }

        /// <summary>
        /// cambio contatto
        /// </summary>
        /// <param name="sender">sender dell'evento</param>
        /// <param name="e">argomenti evento</param>
        private void cbContacts_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.cbContactsclick();
        }

        /// <summary>
        /// Builds a one-row table with the contacts schema for the selected contact and binds it to
        /// grdweb. Copy brings the schema with it, and the rows are cleared so that only one empty
        /// row remains. The matching contact's values are copied into that row from column 1
        /// onward, so column 0 is left empty.
        /// </summary>
        private void cbContactsclick()
        {
            using (TraceContext trace = new TraceContext())
            {
                DataTable dtg = null;

                if (this.dtContacts != null)
                {
                    try
                    {
                        // If the copy fails, dtg stays null and the grid keeps its previous
                        // content.
                        dtg = this.dtContacts.Copy();
                    }
                    catch (Exception )
                    {
                        dtg = null;
                    }

                    if (dtg != null)
                    {
                        dtg.Rows.Clear(); // pulisco tutte
                        dtg.Rows.Add();   // e inserisco una riga
                        // No selected item means nothing is rebound. This happens while the combo
                        // is bound to the empty local table.
                        if (this.cbContacts.SelectedItem != null)
                        {
                            try
                            {
                                // SelectedValue holds the id column value. A non-int value throws
                                // here and is reported by the catch below.
                                int id = (int)this.cbContacts.SelectedValue;
                                DataRowView r1 = (DataRowView)this.cbContacts.SelectedItem;
                                string codice = r1[1].ToString();
                                // Filters on the column named "id" plus the table name. With no
                                // match, drs is empty and the row stays blank.
                                DataRow[] drs = this.dtContacts.Select("id" + this.dtContacts.TableName + "=" + id.ToString());
                                DataTable dt2 = DATAUtils.DataRowToDataTable(drs);
                                // The check guards the access to dt2.Rows[0], which would fail on
                                // an empty result.
                                if (drs.Length > 0)
                                {
                                    for (int i = 1; i < dt2.Columns.Count; i++)
                                    {
                                        dtg.Rows[0][i] = dt2.Rows[0][i]; // reinserisco la riga corrente
                                    }
                                }
                                // The grid is disabled while it is rebound, and resizegrdweb runs
                                // only after the new columns exist.
                                this.grdweb.Enabled = false;
                                this.grdweb.DataSource = dtg;
                                this.resizegrdweb();
                                this.grdweb.Enabled = true;
                            }
                            catch (Exception ex)
                            {
                                // Any failure is traced and shown to the user, and the grid keeps
                                // its previous binding.
                                trace.TraceError(ex);
                                VALLAREXMessageBox.ShowError("Errore in cbContactsclick\n(" + ex.Message + ")");
                                return;
                            }
                        }
                    }
                }
            }
        }

        private void webticket_KeyDown(object sender, KeyEventArgs e)
        {
            // Each F5 press starts a new refresh thread. Nothing stops two refreshes from
            // overlapping.
            if (e.KeyCode == Keys.F5) // ricarica listato contatti
            {
                this.runthread_sap();
            }
        }

        /// <summary>
        /// cambiamento index submodule
        /// </summary>
        /// <param name="sender">sender dell'evento</param>
        /// <param name="e">argomenti evento</param>
        private void cbSubModules_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Looks up the row for the chosen module and submodule pair. If no row matches, [0]
            // throws and codiceraccordo becomes empty.
            try
            {
                this.codiceraccordo = this.dtbpoint.Select("modulo='" + (string)cbModules.SelectedItem + "' and sottomodulo='"
                                    + (string)cbSubModules.SelectedItem + "'")[0]["raccordo"].ToString();
            }
            catch
            {
                this.codiceraccordo = "";
            }

            try
            {
                // Same filter again, this time for the explanatory text. If no row matches, the
                // label is cleared.
                this.lblsmod.Text = this.dtbpoint.Select("modulo='" + (string)cbModules.SelectedItem + "' and sottomodulo='"
                                + (string)cbSubModules.SelectedItem + "'")[0]["smdescrizione"].ToString();
            }
            catch
            {
                this.lblsmod.Text = "";
            }
        }
        /// <summary>
        /// cambiamento dell'index del combo module
        /// </summary>
        /// <param name="sender">sender dell'evento</param>
        /// <param name="e">argomenti evento</param>
        private void cbModules_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Sets the module explanation label, refills the submodule list and selects its first
            // entry.
            try
            {
                int pos = this.cbModules.SelectedIndex;

                // Only indexes 0 and 1 have a text. Any other index leaves the label unchanged.
                switch (pos)
                {
                    case 0:
                        this.lblmod.Text = "Tutte le funzionalità applicative / gestionali di Direzione Studio";
                        break;
                    case 1:
                        this.lblmod.Text = "Tutte le funzionalità tecniche / sistemistiche di Direzione Studio";
                        break;

                }

                this.cbSubModules.Items.Clear();
                // Rows are sorted by sottomodulo. FRAMEWORK yields a single entry and DIREZIONE
                // STUDIO yields ten.
                foreach (DataRow r in this.dtbpoint.Select("modulo='" + this.cbModules.SelectedItem.ToString() + "'", "sottomodulo"))
                {
                    cbSubModules.Items.Add(r["sottomodulo"]);
                }
                // Selecting index 0 fires cbSubModules_SelectedIndexChanged, which sets
                // codiceraccordo. An empty list makes this throw, and the catch reports it.
                cbSubModules.SelectedIndex = 0;
            }
            catch ( Exception ex)
            {
                VALLAREXMessageBox.ShowError("Errore in cbModules_SelectedIndexChanged\n(" + ex.Message + ")");
                return;
            }
        }

        /// <summary>
        /// cambiamento cella corrente: memorizzazione del valore numerico di riga
        /// </summary>
        /// <param name="sender">sender dell'evento</param>
        /// <param name="e">argomenti evento</param>
        private void gridAttaches_CellContentClick(object sender, System.EventArgs e)
        {
            // With no current cell, reading RowIndex throws, and numeroriga falls back to -1.
            try
            {
                numeroriga = this.gridAttaches.CurrentCell.RowIndex;
            }
            catch (Exception )
            {
                numeroriga = -1;
            }
        }

        /// <summary>
        /// preparazione attachments
        /// </summary>
        /// <param name="sender">sender dell'evento</param>
        /// <param name="e">argomenti evento</param>
        private void bAttach_Click(object sender, System.EventArgs e)
        {
            // Opens the file picker and adds the chosen file if it fits under the size limit.
            this.aggiungifile();
        }

        /// <summary>
        /// rimozione dell'attachment dalla lista
        /// </summary>
        /// <param name="sender">sender dell'evento</param>
        /// <param name="e">argomenti evento</param>
        private void bRemoveAttach_Click(object sender, System.EventArgs e)
        {
            // Removes the selected attachment, unless the selected row is the diagnostic archive.
            this.toglifile();
        }

        /// <summary>
        /// Evento di DatagridView Columns Added per disabilitare l'ordinamento di colonna sulla grid
        /// </summary>
        /// <param name="sender">oggetto</param>
        /// <param name="e">argomenti evento</param>
        private void dgv_ColumnAdded(object sender, System.Windows.Forms.DataGridViewColumnEventArgs e)
        {
            // Per ciascuna colonna applicata, setto la modalità di ordinamento.
            e.Column.SortMode = DataGridViewColumnSortMode.NotSortable;
        }

        /// <summary>
        /// nuovo contatto
        /// </summary>
        /// <param name="sender">sender dell'evento</param>
        /// <param name="e">argomenti evento</param>
        private void bNewContact_Click(object sender, System.EventArgs e)
        {
            // Opens the contact dialog and adds the returned contact if its name is new.
            nuovocontattoacq();
        }

        /// <summary>
        /// esecuzione invio webticket
        /// </summary>
        /// <param name="sender">sender dell'evento</param>
        /// <param name="e">argomenti evento</param>
        private void bSend_Click(object sender, System.EventArgs e)
        {
            // Send is disabled for the whole send so a second click cannot start another one. It
            // is enabled again after a failed validation or a failed send.
            this.bSend.Enabled = false;
            if (dativalidi())
            {
                bool reply = sendwebticket();
                if (reply)
                {
                    // checkexit is cleared before Close so the successful send closes without a
                    // confirmation prompt.
                    checkexit = false;
                    Close();
                }
            }
            this.bSend.Enabled = true;

        }
        #endregion

        #region Private Methods

        private void runthread_sap()
        {
            // The cross-thread check is turned off again before each refresh thread starts.
            Control.CheckForIllegalCrossThreadCalls = false;
            System.Threading.Thread t2 = new System.Threading.Thread(new System.Threading.ThreadStart(this.thread_refreshsap));
            t2.Start();
        }

        /// <summary>
        /// Localizzazione dei testi collegandoli alla risorsa identificata dal nome e 
        /// avente valore corrente in funzione della eventuale difefrenzazione per 
        /// area geografica dell'utente
        /// </summary>
        private void localizetexts()
        {
            // Each label takes its Locale value. The first failure stops the remaining assignments
            // and shows the error.
            try
            {
                this.Text = Locale.WKICOMPONENTS_TEXT_WEBTICKET;
                this.lblINIT.Text = Locale.WKICOMPONENTS_LBLINIT_WEBTICKET;
                this.lblINIT2.Text = Locale.WKICOMPONENTS_LBLINIT2_WEBTICKET;
                this.lblOverContatto.Text = Locale.WKICOMPONENTS_LBLOVERCONTATTO_WEBTICKET;
                this.lblHelpDesk.Text = Locale.WKICOMPONENTS_LBLHELPDESK_WEBTICKET;
                this.lblModulo.Text = Locale.WKICOMPONENTS_LBLMODULO_WEBTICKET;
                this.lblSottomodulo.Text = Locale.WKICOMPONENTS_LBLSOTTOMODULO_WEBTICKET;
                this.lblDescrizione.Text = Locale.WKICOMPONENTS_LBLDESCRIZIONE_WEBTICKET;
                this.lblAttachs.Text = Locale.WKICOMPONENTS_LBLTTACHS_WEBTICKET;
                this.bNewContact.Text = Locale.WKICOMPONENTS_BTN_NEWCONTACT;
                this.bAttach.Text = Locale.WKICOMPONENTS_BTN_ATTACH;
                this.bRemoveAttach.Text = Locale.WKICOMPONENTS_BTN_REMOVE;
                this.bSend.Text = Locale.WKICOMPONENTS_BTN_SEND;
                this.bCancel.Text = Locale.WKICOMPONENTS_BTN_CANCEL;
            }
            catch (Exception ex)
            {
                VALLAREXMessageBox.ShowError("Errore in localizetexts\n(" + ex.Message + ")");
                return;
            }
        }

        /// <summary>
        /// Refresh della lista dei contatti (telefoni e indirizzi) dal server
        /// </summary>
        private void thread_refreshsap()
        {
            // The contact table and the controls are set on the UI thread through Invoke; only
            // the server call runs on this worker thread.
            this.Invoke((MethodInvoker)delegate
            {
                // An empty local table is bound first so the combo has its display and value
                // members before the server answers.
                this.initdtcontacts(); // inizializzo tabella temporanea contacts

                // impostazioni sulla combo
                this.cbContacts.DisplayMember = "nome";
                // With the local table named contatti, the value member is idcontatti. After the
                // server table replaces it, that table's own name is used.
                this.cbContacts.ValueMember = "id" + this.dtContacts.TableName;
                this.cbContacts.DataSource = this.dtContacts;
            });

            try
            {
                // The service proxy comes from DynaCaller.Invoke. The blocking call runs on this
                // worker thread.
                IWebServices webtks = (IWebServices)DynaCaller.Invoke(typeof(IWebServices));
                DataTable contatti = webtks.GetWebTicketContacts();

                // Back on the UI thread, the server table replaces the local one and the combo is
                // rebound to it. Exceptions raised inside this delegate reach the catch below
                // through Invoke.
                this.Invoke((MethodInvoker)delegate
                {
                    this.dtContacts = contatti;

                    this.cbContacts.DataSource = this.dtContacts;

                    if (this.cbContacts.Items.Count > 0)
                    {
                        // With a saved name, the loop looks for the first row whose nome equals
                        // it. For example, a match in row 2 selects index 2, which fires
                        // cbContacts_SelectedIndexChanged and fills the grid. With no match, the
                        // selection stays where binding left it.
                        if (m_lastusedcontact.Length > 0)
                        {
                            // cerco il recordset
                            for (int i = 0; i < this.dtContacts.Rows.Count; i++)
                            {
                                if (this.dtContacts.Rows[i]["nome"].ToString() == m_lastusedcontact)
                                {
                                    this.cbContacts.SelectedIndex = i; // sposto il cursore
                                    break;
                                }
                            }
                        }
                        else
                        {
                            this.cbContacts.SelectedIndex = 0;
                        }
                    }
                    else
                    {
                        // With no contacts, the grid gets a copy with one blank row. resizegrdweb
                        // still finds its columns, and sendwebticket reads empty values from row
                        // 0.
                        DataTable dt = this.dtContacts.Copy(); // aggiunta riga in bianco e imposta datasource della grid
                        dt.Rows.Add();
                        this.grdweb.DataSource = dt;
                        this.resizegrdweb();
                    }
                });
            }
            catch (System.Exception ex)
            {
                // The error is shown and the combo stays on the last table bound.
                VALLAREXMessageBox.ShowError("Errore in recupero lista contatti dal server\n(" + ex.Message + ")");
                return;
            }

        }

        /// <summary>
        /// Gives four phone columns 12.5% each and email 50% of the grid width minus 5, which makes
        /// 100%. For example, width 811 gives 806: each phone column gets 100 (806 × 0.125 =
        /// 100.75, truncated) and email gets 403. A missing column name throws, and the callers
        /// catch it.
        /// </summary>
        private void resizegrdweb()
        {
            int width = this.grdweb.Size.Width - 5;
            int width125 = (int)(width * 0.125);
            int width50 = (int)(width * 0.50);
            this.grdweb.Columns["telprinc"].Width = width125;
            this.grdweb.Columns["telufficio1"].Width = width125;
            this.grdweb.Columns["telufficio2"].Width = width125;
            this.grdweb.Columns["cellulare"].Width = width125;
            this.grdweb.Columns["email"].Width = width50;
            // The id and name columns are hidden because the combo already shows the name.
            this.grdweb.Columns["id" + this.dtContacts.TableName].Visible = false;
            this.grdweb.Columns["nome"].Visible = false;
        }

        /// <summary>
        /// Carica la dtbpoint per individuazione dei raccordi
        /// </summary>
        private void loaddtbpoint()
        {
            // Builds the fixed lookup of 11 rows: one for FRAMEWORK and ten for DIREZIONE STUDIO.
            // The shown code never reads the prodotto column. Each module and submodule pair is
            // unique, so the [0] lookups in cbSubModules_SelectedIndexChanged hit the intended
            // row.
            this.dtbpoint = new DataTable("tbpoint");
            this.dtbpoint.Columns.Add(new DataColumn("prodotto", typeof(string)));
            this.dtbpoint.Columns.Add(new DataColumn("modulo", typeof(string)));
            this.dtbpoint.Columns.Add(new DataColumn("sottomodulo", typeof(string)));
            this.dtbpoint.Columns.Add(new DataColumn("smdescrizione", typeof(string)));
            this.dtbpoint.Columns.Add(new DataColumn("raccordo", typeof(string)));
            DataRow dr = null;

            dr = this.dtbpoint.Rows.Add();
            dr["prodotto"] = "BPOINTDS";
            dr["modulo"] = "FRAMEWORK";
            dr["sottomodulo"] = "B.POINT BASE";
            dr["smdescrizione"] = "Tutte le funzionalità tecniche / sistemistiche di Direzione Studio";
            dr["raccordo"] = "BPOINTDS00010001";

            dr = this.dtbpoint.Rows.Add();
            dr["prodotto"] = "BPOINTDS";
            dr["modulo"] = "DIREZIONE STUDIO";
            dr["sottomodulo"] = "GESTIONE AGENDA";
            dr["smdescrizione"] = "Gestione appuntamenti in Agenda / MS-Outlook";
            dr["raccordo"] = "BPOINTDSDIRSTUDIO0001";

            dr = this.dtbpoint.Rows.Add();
            dr["prodotto"] = "BPOINTDS";
            dr["modulo"] = "DIREZIONE STUDIO";
            dr["sottomodulo"] = "GESTIONE CLIENTI E CONTRATTI";
            dr["smdescrizione"] = "Gestione contratti cliente";
            dr["raccordo"] = "BPOINTDSDIRSTUDIO0002";

            dr = this.dtbpoint.Rows.Add();
            dr["prodotto"] = "BPOINTDS";
            dr["modulo"] = "DIREZIONE STUDIO";
            dr["sottomodulo"] = "GESTIONE MODELLI";
            dr["smdescrizione"] = "Gestione modelli di pratica e di adempimenti";
            dr["raccordo"] = "BPOINTDSDIRSTUDIO0003";

            dr = this.dtbpoint.Rows.Add();
            dr["prodotto"] = "BPOINTDS";
            dr["modulo"] = "DIREZIONE STUDIO";
            dr["sottomodulo"] = "GESTIONE MOVIMENTI E SPESE";
            dr["smdescrizione"] = "Gestione registrazione movimenti di ricavo, spesa, telefonate,..";
            dr["raccordo"] = "BPOINTDSDIRSTUDIO0004";

            dr = this.dtbpoint.Rows.Add();
            dr["prodotto"] = "BPOINTDS";
            dr["modulo"] = "DIREZIONE STUDIO";
            dr["sottomodulo"] = "GESTIONE PRATICHE";
            dr["smdescrizione"] = "Gestione pratiche cliente";
            dr["raccordo"] = "BPOINTDSDIRSTUDIO0005";

            dr = this.dtbpoint.Rows.Add();
            dr["prodotto"] = "BPOINTDS";
            dr["modulo"] = "DIREZIONE STUDIO";
            dr["sottomodulo"] = "GESTIONE RAPPORTINI";
            dr["smdescrizione"] = "Gestione rapportini utente";
            dr["raccordo"] = "BPOINTDSDIRSTUDIO0006";

            dr = this.dtbpoint.Rows.Add();
            dr["prodotto"] = "BPOINTDS";
            dr["modulo"] = "DIREZIONE STUDIO";
            dr["sottomodulo"] = "INTEGRAZIONE CON PARCELLAZIONE";
            dr["smdescrizione"] = "Gestione bozze di parcellazione, acquisizione e travaso dati nel sistema di parcellazione";
            dr["raccordo"] = "BPOINTDSDIRSTUDIO0007";

            dr = this.dtbpoint.Rows.Add();
            dr["prodotto"] = "BPOINTDS";
            dr["modulo"] = "DIREZIONE STUDIO";
            dr["sottomodulo"] = "MODELLI VALLAREX";
            dr["smdescrizione"] = "Modelli di pratica e di adempimenti predefiniti di Solritia Dalnovik";
            dr["raccordo"] = "BPOINTDSDIRSTUDIO0008";

            dr = this.dtbpoint.Rows.Add();
            dr["prodotto"] = "BPOINTDS";
            dr["modulo"] = "DIREZIONE STUDIO";
            dr["sottomodulo"] = "PARAMETRI E TABELLE";
            dr["smdescrizione"] = "Dati di anagrafiche generali (operatori, profili, funzioni,..)";
            dr["raccordo"] = "BPOINTDSDIRSTUDIO0009";

            // Catch-all submodule for the studio module.
            dr = this.dtbpoint.Rows.Add();
            dr["prodotto"] = "BPOINTDS";
            dr["modulo"] = "DIREZIONE STUDIO";
            dr["sottomodulo"] = "(TICKET)";
            dr["smdescrizione"] = "Modulo generico o non classificabile di Direzione Studio";
            dr["raccordo"] = "BPOINTDSDIRSTUDIO(TICKET)";

        }

        /// <summary>
        /// Inizializzazione tabelle dati temporanea
        /// </summary>
        private void initdtcontacts()
        {
            // Named contatti, which decides the value member column until the server table
            // replaces it.
            this.dtContacts = DATAUtils.CreateDataTable("contatti", new string[] {
                "nome",
                "telprinc",
                "telufficio1",
                "telufficio2",
                "cellulare",
                "email"
            });
        }

        /// <summary>
        /// Acquisizione nuovo contatto
        /// </summary>
        private void nuovocontattoacq()
        {
            // The dialog is modal. Its nuovocontatto property is read after it closes.
            webticketcontact webticketcontact1 = new webticketcontact(); // form di acquisizione
            webticketcontact1.ShowDialog();
            string setrow = webticketcontact1.nuovocontatto;
            // A blank result means the dialog was left without input, and the contact list is
            // unchanged.
            if (setrow.Trim().Length > 0)  // attività eseguita da maschera di input
            {
                // A result equal to the last accepted one is ignored, so the same text is not
                // analysed twice.
                if (setrow != this.nuovocontatto) // accetto eventuale nuovo set di dati
                {
                    this.nuovocontatto = setrow;
                    this.analizzanuovocontatto();
                }
            }
        }

        /// <summary>
        /// Analizza se il nuovo contatto corrisponde a uno già inserito:
        /// se non esiste viene accodato alla lista dei contatti
        /// </summary>
        private void analizzanuovocontatto()
        {
            // Splits the dialog text by commas. Field 0 is nome, 1 telprinc, 2 telufficio1, 3
            // telufficio2, 4 cellulare and 5 email. For example, "N,1,2,3,4,x" adds nome N with
            // email x. Fewer than six fields makes an index throw once the name proves new.
            if (this.nuovocontatto.Length > 0)
            {
                string[] arraydati = this.nuovocontatto.Split(',');
                bool esiste = false;
                // cerco se esiste eventuale record
                foreach (DataRow sourceRow in this.dtContacts.Rows)
                {
                    // A contact counts as a duplicate by exact name only. A duplicate adds no row
                    // and leaves the selection unchanged.
                    if (sourceRow["nome"].ToString() == arraydati[0])
                    {
                        esiste = true;
                        break;
                    }
                }
                
                if (!esiste)
                {
                    // accodo il record
                    this.dtContacts.Rows.Add();
                    this.dtContacts.Rows[this.dtContacts.Rows.Count - 1]["nome"] = arraydati[0];
                    this.dtContacts.Rows[this.dtContacts.Rows.Count - 1]["cellulare"] = arraydati[4];
                    this.dtContacts.Rows[this.dtContacts.Rows.Count - 1]["telufficio1"] = arraydati[2];
                    this.dtContacts.Rows[this.dtContacts.Rows.Count - 1]["telufficio2"] = arraydati[3];
                    this.dtContacts.Rows[this.dtContacts.Rows.Count - 1]["email"] = arraydati[5];
                    this.dtContacts.Rows[this.dtContacts.Rows.Count - 1]["telprinc"] = arraydati[1];
                    // Field 1 is stored here. A successful send replaces it with the grid's nome
                    // before the value is saved.
                    this.m_lastusedcontact = arraydati[1];

                    // Rebinding and selecting the last index shows the new contact in the grid
                    // through cbContacts_SelectedIndexChanged.
                    this.cbContacts.DataSource = this.dtContacts;
                    this.cbContacts.SelectedIndex = this.cbContacts.Items.Count - 1;
                }
            }
        }

        /// <summary>
        /// controllo validità dei dati inseriti in form metadati di segnalazione tickets
        /// </summary>
        /// <returns></returns>
        private bool dativalidi()
        {
            // Two rules: the description must not be blank, and the rounded attachment total must
            // not exceed MAXMB. For example, 5.004 rounds to 5.0 and passes, while 5.006 rounds to
            // 5.01 and is refused.
            if (this.txtDescrizione.Text.Trim().Length == 0)
            {
                VALLAREXMessageBox.ShowWarning("Attenzione: è richiesta una descrizione dell'anomalia riscontrata.");
                this.txtDescrizione.Focus();
                return false;
            }

            // test supero dimensione allegati maggiore di 5mb
            double sumlen = this.sumlength(0);
            if (sumlen > MAXMB)
            {
                // The total is shown cut, not rounded, to two decimals.
                VALLAREXMessageBox.ShowExclamation("Attenzione: la dimensione degli allegati (" + DoubleToString1(sumlen) + ") supera i " + MAXMB.ToString() + " MB consentiti");
                return false;
            }

            return true;
        }

        /// <summary>
        /// sumlength = calcola somma delle lunghezze degli allegati-MB
        /// </summary>
        /// <param name="addthis"></param>
        /// <returns></returns>
        private double sumlength(double addthis)
        {
            // Sums the length column. An empty table gives DBNull, which counts as 0. addthis is
            // added and the result is rounded to 2 decimals with Math.Round's default
            // midpoint-to-even rule. For example, 3.456 plus 1.2 gives 4.656, which rounds to
            // 4.66.
            object totale = dtattaches.Compute("Sum(length)", "");
            double somma = (totale == DBNull.Value) ? 0 : Convert.ToDouble(totale);
            somma += addthis;
            return (Math.Round(somma, 2));
        }

        /// <summary>
        /// Write in Config File the last used resource contact
        /// </summary>
        private void writelastusedcontact()
        {
            // An empty name is never written, so the stored value is not overwritten with nothing.
            if (m_lastusedcontact.Length > 0) // salvataggio ultimo contatto effettivamente usato
            {
                VALLAREXConfigStorage.SetParameter(ConfigManager.ProductConfig, "Client", "Settings", "lastusedcontact", VALLAREXConfigStorage.PARAMETER_TYPE.CLIENT, m_lastusedcontact);
            }
        }

        /// <summary>
        /// Carries the archive path from the worker to event_preparedlight.
        /// </summary>
        private delegate void MyEventHandler(string s);

        /// <summary>
        /// Custom accessors that add or remove a handler without a lock. Each pass reads the
        /// current delegate, builds the combined one, and swaps it in only if the field still holds
        /// what was read. Otherwise it retries with the newer value.
        /// </summary>
        private event MyEventHandler threadfinished
        {
            add
            {
                MyEventHandler tmp = _threadfinished;
                MyEventHandler objSetValue;
                do
                {
                    objSetValue = tmp;
                    MyEventHandler objCombination = (MyEventHandler)System.Delegate.Combine(objSetValue, value);
                    // CompareExchange returns the value it found. When that value equals
                    // objSetValue the swap succeeded and the loop ends.
                    tmp = System.Threading.Interlocked.CompareExchange(ref _threadfinished, objCombination, objSetValue);
                } while ((object)tmp != (object) objSetValue);
            }
            remove
            {
                MyEventHandler tmp = _threadfinished;
                MyEventHandler objSetValue;
                do
                {
                    objSetValue = tmp;
                    MyEventHandler objCombination = (MyEventHandler)System.Delegate.Remove(objSetValue, value);
                    tmp = System.Threading.Interlocked.CompareExchange(ref _threadfinished, objCombination, objSetValue);
                } while ((object)tmp != (object) objSetValue);
            }
        }

        /// <summary>
        /// Thread di preparazione file assistenza di tipo support LIGHT: prepara file supportLight e clientlight
        /// </summary>
        private void thread_preparelight()
        {
            // Runs on the worker thread. It builds the diagnostic archive, tests it, and keeps the
            // paths only if the test returns an empty string. The result is always handed to the
            // UI thread through Invoke.
            string tf = "";
            using (TraceContext trace = new TraceContext())
            {
                trace.TraceMessage("webticket::thread_preparelight(Preparazione del file zip di SupportLight)");
                FileAssistenzaRequest FAR = new FileAssistenzaRequest();
                // The form is given to the request. The screenshot step moves this form, as noted
                // in the constructor.
                FAR.formtohide = this;
                FAR.OpenFolderAfterExecution = false;
                // The request is passed by ref and comes back with the archive paths and the
                // pdlOnServer flag filled in.
                FileAssistenza.CreateAssistenzaFilesLight(ref FAR, false);
                trace.TraceMessage("webticket::thread_preparelight(Fine preparazione del file zip di SupportLight)");
                try
                {
                    tf = CUnzip.TestZipFile(FAR.zipfilepath);
                }
                catch (System.Exception exc)
                {
                    // A non-empty marker so that a test that throws takes the same failure path as
                    // an archive the test rejects.
                    tf = "XXX";
                    trace.TraceError(exc, TraceEventType.Error);
                    VALLAREXMessageBox.ShowError("Errore in thread_preparelight\n(" + exc.Message + ")");
                }

                if (tf.Length > 0)
                {
                    trace.TraceMessage("webticket::thread_preparelight(File zip non valido, eccezione: " + tf + ")");
                    // The paths are not stored, so zipsupportlight stays empty.
                    VALLAREXMessageBox.ShowError("Non è stato possibile completare la preparazione del file compresso contenente i dati generali dell’errore. Si prega di segnalare l’anomalia al supporto di assistenza\n\nPremere Ok per interrompere");
                }
                else
                {
                    // Only a tested archive sets the three fields that aggiungiallegati and
                    // sendwebticket read later.
                    this.zippdlonserver = FAR.pdlOnServer;
                    this.zipsupportlight = FAR.zipfilepath;
                    this.zipclientlight = FAR.zipclientpath;
                }

                // Invoke runs event_preparedlight on the UI thread, which owns the controls.
                // zipsupportlight is still empty when the archive test failed. In that case no
                // attachment row is added and Send stays disabled.
                this.Invoke(this._threadfinished, this.zipsupportlight); // invoco l'evento associato al delegato che esegue l'assegnazione del file
            }


        }

        /// <summary>
        /// Evento di gestione handler per l'informazione sul termine dell'operazione di generazione del file DIAGNOSTICA
        /// </summary>
        private void event_preparedlight(string filepath)
        {
            // Runs on the UI thread. The attachment table is created here, so no attachment code
            // can run before this point.
            this.dtattaches = DATAUtils.CreateDataTable("", new string[] {
                "allegato",
                "fullpath",
                "length:4"
            });

            this.zipsupportlight = filepath;

            // A valid archive becomes entry 0 of attaches, and only then is Send enabled.
            if (this.zipsupportlight.Length > 0) // file pronto per il primo inserimento
            {
                this.attaches.Add(new FileInfo(this.zipsupportlight));
                filldtattaches_with_arraylist();
                this.bSend.Enabled = true;
            }
            // Cancel, Attach and Remove are enabled whether or not the archive succeeded.
            // zippedlight lets the window close from now on.
            this.bCancel.Enabled = true;
            this.bAttach.Enabled = true;
            this.bRemoveAttach.Enabled = true;
            this.zippedlight = true;

        }

        /// <summary>
        /// Popola la tabella recordset di attachs
        /// </summary>
        private void filldtattaches_with_arraylist()
        {
            // Rebuilds every row from attaches in list order, storing each size in megabytes.
            this.dtattaches.Rows.Clear();
            foreach (FileInfo info in this.attaches)
            {
                DataRow dr = this.dtattaches.Rows.Add();
                dr["allegato"] = info.Name;
                dr["fullpath"] = info.FullName;
                dr["length"] = B2MB(info.Length);
            }
            if (this.dtattaches.Rows.Count > 0)
            {
                // Only the file name stays visible. The full path and size remain in the table for
                // aggiungiallegati and sumlength.
                this.gridAttaches.DataSource = this.dtattaches;
                this.gridAttaches.Columns["id"].Visible = false;
                this.gridAttaches.Columns["fullpath"].Visible = false;
                this.gridAttaches.Columns["length"].Visible = false;
                // questo per forzare il refresh del listado
                if (this.dtattaches.Rows.Count < 5)
                {
                    this.gridAttaches.Columns["allegato"].Width = this.gridAttaches.Size.Width - 5;
                }
                else
                {
                    this.gridAttaches.Columns["allegato"].Width = this.gridAttaches.Size.Width - 15;
                }
            }

            return;
        }

        /// <summary>
        /// Cuts to two decimals without rounding. For example, 5.678 × 100 = 567.8, truncated to
        /// 567, which prints as 5.67.
        /// </summary>
        private static string DoubleToString1(double d)
        {
            int resint = (int)Math.Truncate(d * 100);
            double resdouble = resint * .01;
            return resdouble.ToString();
        }
        /// <summary>
        /// Conversione di misura da byte a megabyte
        /// </summary>
        /// <param name="bytes">dimensione in byte</param>
        /// <returns>dimensione in MegaBytes</returns>
        private static double B2MB(long bytes)
        {
            // Multiplies by 1/1,048,576. For example, 2,097,152 bytes gives 2.0.
            return (bytes * 0.00000095367431640625);
        }

        /// <summary>
        /// Merges the user's extra files into the diagnostic archive, then renames the archive. Row
        /// 0 holds the archive when one exists, so the user files start at index n = 1. Otherwise n
        /// = 0. The work folder gets a new GUID name under the support root, so repeated sends
        /// never share a folder.
        /// </summary>
        private void aggiungiallegati()
        {
            int k;

            int n = 0;
            if (this.zipsupportlight.Length > 0)
            {
                n = 1;
            }

            string supporto = WSIOTempManager.GetRootSupportPath();
            string guid = System.Guid.NewGuid().ToString(); 
            string supportocartella = supporto + "\\" + guid + "\\";
            Env.CreatePath(supportocartella);
            
            // eventuali files allegati
            if (this.zipsupportlight.Length > 0)
            {
                if (this.dtattaches.Rows.Count > n)
                {
                    // Each copy failure is shown and the loop continues, so that file is simply
                    // left out of the archive.
                    for (k = n; k < this.dtattaches.Rows.Count; k++) //0,1,2
                    {
                        try
                        {
                            string file = Path.GetFileName(this.dtattaches.Rows[k]["fullpath"].ToString());
                            File.Copy(this.dtattaches.Rows[k]["fullpath"].ToString(), supportocartella + file); // aggiungo il source file alla directory di appoggio
                        }
                        catch (Exception ex)
                        {
                            VALLAREXMessageBox.ShowError("Errore in aggiungiallegati\n(" + ex.Message + ")");
                        }
                    }
                }

                // se file ZIP_support stato preparato prelevare file allegati supplementari su PDLserver (a fianco)
                // e inserirli prima dello zip_support

                if (this.zippdlonserver)
                {
                    // Only when user files were added: the archive is moved into the folder under
                    // its row-0 name, extracted there, and its copy deleted. The whole folder is
                    // then zipped back to the original path, so the archive entries and the user
                    // files end up side by side.
                    if (this.dtattaches.Rows.Count > n)
                    {
                        string zipdapd = supportocartella + this.dtattaches.Rows[0]["allegato"].ToString();
                        File.Move(this.zipsupportlight, zipdapd); // mv1
                        CUnzip.UnzipFile(zipdapd, supportocartella); // uzzip di file 1 nalla cartella di lavoro
                        File.Delete(zipdapd); // delete del file principale già estratto
                        CZip.ZipDir(supportocartella, this.zipsupportlight); // versione corretta
                    }
                }
                else // move dei due file sul supporto e ZipDir
                {
                    // The client archive, if one was produced, joins the folder as a single file
                    // rather than being extracted.
                    if (this.zipclientlight.Length > 0)
                    {
                        File.Move(this.zipclientlight, supportocartella + Path.GetFileName(this.zipclientlight)); // sposto context
                        // The client archive now goes into the support archive, and the work folder
                        // is deleted below, so a second send after a failed one doesn't move it again.
                        this.zipclientlight = "";
                    }
                    // The support archive is moved in only when the folder already holds files,
                    // either user copies or the client archive. ZipDir then writes the whole
                    // folder back to the original zipsupportlight path. With an empty folder the
                    // archive is sent unchanged.
                    if (Directory.GetFiles(supportocartella).Length > 0)
                    {
                        File.Move(this.zipsupportlight, supportocartella + Path.GetFileName(this.zipsupportlight)); // sposto support
                        CZip.ZipDir(supportocartella, this.zipsupportlight); // zip di tutto
                    }
                }
            }

            // The rename and the cleanup run only when the archive file exists at its current
            // path.
            if (File.Exists(this.zipsupportlight))
            {
                // rinominazione file zip eliminando la parola _serverlog_ e inserendo _webticket_
                string nuovonome = this.zipsupportlight.Replace("_serverlog_", "_webticket_");
                File.Move(this.zipsupportlight, nuovonome); // sposto il file allegato
                // The field follows the rename only if the new file exists, so sendwebticket reads
                // whichever name is actually on disk.
                if (File.Exists(nuovonome)) this.zipsupportlight = nuovonome;
                // cleanup
                string[] filedacanc = Directory.GetFiles(supportocartella);
                foreach (string item in filedacanc)
                {
                    File.Delete(item);
                }
                Directory.Delete(supportocartella);
            }

            return;
        }

        /// <summary>
        /// aggiungi elemento da lista files (e fare controllo dimensione massima)
        /// </summary>
        private void aggiungifile()
        {
            // Single-file picker that starts in the last folder used, or in the current directory.
            OpenFileDialog AllegaFile = new OpenFileDialog();
            AllegaFile.FileName = "";
            AllegaFile.Filter = @"*.*|*.*";
            AllegaFile.Multiselect = false;
            if (this.lastdir.Length > 0)
            {
                AllegaFile.InitialDirectory = this.lastdir;
            }
            else
            {
                AllegaFile.InitialDirectory = Directory.GetCurrentDirectory();
            }
            AllegaFile.ShowReadOnly = true;
            AllegaFile.ShowHelp = false;
            AllegaFile.ShowDialog(this);
            // A cancelled dialog leaves FileName empty, so nothing is added.
            if (AllegaFile.FileName != null)
            {
                if (AllegaFile.FileName.Length > 0)
                {
                    // acquisisco l'allegato
                    String AllFilePath = AllegaFile.FileName;
                    // The folder is remembered even when the file is later refused for size.
                    this.lastdir = Path.GetDirectoryName(AllFilePath);
                    FileInfo file = new FileInfo(AllFilePath);
                    // Checks the total as it would be with this file included. For example, 4.5 MB
                    // attached plus a 0.6 MB file gives 5.1, which exceeds 5 and is refused.
                    double sumlen = this.sumlength(B2MB(file.Length)); // aggiungo la lunghezza di questo file

                    // test supero dimensione allegati maggiore di 5mb
                    if (sumlen <= MAXMB)
                    {
                        // No duplicate check: picking the same file twice adds two rows.
                        attaches.Add(file); // accodo l‘info del file allegato
                        // precarico la tabella dtattaches
                        this.filldtattaches_with_arraylist();
                    }
                    else
                    {
                        VALLAREXMessageBox.ShowWarning("La somma della dimensione degli allegati supera " + MAXMB.ToString() + " MB (Max consentito)");
                    }
                }
            }
        }

        /// <summary>
        /// rimozione allegato da elenco
        /// </summary>
        private void toglifile()
        {
            // Any row above 0 can be removed. Row 0 can be removed only when no archive exists,
            // because then it is a user file. A numeroriga of -1 falls to the warning.
            if ((numeroriga > 0) || ((numeroriga == 0) && (this.zipsupportlight.Length == 0)))
            {
                if (VALLAREXMessageBox.ShowYesNo("Rimuovere dalla lista elemento corrente?") == DialogResult.Yes)
                {
                    try
                    {
                        // numeroriga is not reset. A second removal without a new click uses the
                        // same index, and an index past the end makes RemoveAt throw, which the
                        // catch reports.
                        this.attaches.RemoveAt(numeroriga);
                        this.filldtattaches_with_arraylist();
                        // The grid is rebound to the rebuilt table, which also covers the case
                        // where the list is now empty.
                        this.gridAttaches.DataSource = this.dtattaches;
                    }
                    catch (Exception ex)
                    {
                        VALLAREXMessageBox.ShowError("Errore in toglifile\n(" + ex.Message + ")");
                    }
                }
            }
            else
            {
                VALLAREXMessageBox.ShowWarning("Non è possibile rimuovere l’allegato di supporto alla segnalazione corrente, in quanto contiene informazioni tecniche necessarie per la gestione del problema.");
            }

        }

        /// <summary>
        /// invio del webticket finale
        /// </summary>
        private bool sendwebticket()
        {
            // Shows the wait cursor and lets DoEvents repaint. It merges the attachments, reads
            // the archive bytes, gathers client, server and licence details, and posts everything.
            // It returns true only when the service replies with a non-empty ID.
            using (TraceContext trace = new TraceContext())
            {
                Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                Application.DoEvents();
                // aggiunge eventuali allegati e controllo presenza del file in cartella default
                byte[] fs = new byte[0];
                this.aggiungiallegati();
                if (this.zipsupportlight.Length > 0)
                {
                    fs = File.ReadAllBytes(this.zipsupportlight);
                    // A zero-byte archive is treated like a missing one and leads to the final
                    // error branch.
                    if (fs.Length == 0)
                    {
                        this.zipsupportlight = "";
                    }
                }
                if (this.zipsupportlight.Length > 0)
                {
                    // determinazione sistema operativo
                    SystemInfo ci = OSCore.getComputerInfo();

                    // determinazione sistema operativo del SERVER DA WEBSERVICE SPECIFICO
                    ISystemServices sysserv = (ISystemServices)DynaCaller.Invoke(typeof(ISystemServices));
                    // The server's OS name comes from a separate service and is sent as SERVER_OS.
                    SystemInfo srvSystemInfo = sysserv.GetServerSystemInfo();

                    // determinazione del tipo di plugin (server)
                    ILicenseServices webkeyr = (ILicenseServices)DynaCaller.Invoke(typeof(ILicenseServices));
                    string keyvalue = string.Empty;
                    string humankeyvalue = string.Empty;
                    LicenseAccount account = new LicenseAccount();
                    // ReadKeyParameter fills all three arguments through ref.
                    webkeyr.ReadKeyParameter(ref account, ref keyvalue, ref humankeyvalue);

                    string sistematipo = "";
                    // When product behaviour matches the tested name in any case, the integration
                    // name chooses between the first two labels. Otherwise only an exact,
                    // case-sensitive match on the other name sets the third label, and every other
                    // setup leaves SERVER_TYPE empty.
                    if (ConfigManager.ProductBehaviour.ToUpper() == "BPOINT")
                    {
                        if (ClientPluginInstancesProvider.ConfiguredProvider.ManifestIntegrationName.ToUpper() == "BPOINT")
                        {
                            sistematipo = "SELF-plugged";
                        }
                        else
                        {
                            sistematipo = "JALDAREL-plugged";
                        }
                    }
                    else
                        if (ClientPluginInstancesProvider.ConfiguredProvider.ManifestIntegrationName == "BPSTUDIO")
                        {
                            sistematipo = "NULL-plugged";
                        }

                    // Produces a comma-separated key list such as
                    // OPERATORE=u,STUDIO=s,SERVER_OS=o,SERVER_TYPE=t,CLIENT_OS=c. This is the
                    // system string passed to SendWebTicket.
                    string sistema = "OPERATORE=" + _pUsername;
                    sistema += ",STUDIO=" + _pIdStudio;
                    sistema += ",SERVER_OS=" + srvSystemInfo.osName;
                    sistema += ",SERVER_TYPE=" + sistematipo;
                    sistema += ",CLIENT_OS=" + ci.osName;

                    // sistema privilegiato
                    string sistemapriv = "OPERATORE=" + _pUsername;
                    sistemapriv += ",STUDIO=" + _pIdStudio;
                    sistemapriv += ",SERVER_OS=(Name=" + DynaCaller.Server + "," + srvSystemInfo.osName;
                    sistemapriv += ",SERVER_TYPE=" + sistematipo;
                    sistemapriv += "),CLIENT_OS=(Name=" + Env.PCNAME + "," + ci.osName + ")";

                    trace.TraceMessage("webticket::sendwebticket:sistemapriv=" + sistemapriv);

                    // The one-row contact table bound by cbContactsclick, or the blank-row copy
                    // when no contacts exist. Row 0 supplies every contact argument.
                    DataTable dtg = (DataTable)this.grdweb.DataSource;

                    trace.TraceMessage("webticket::sendwebticket:webticket.Dimensione Allegato inviato:" + DoubleToString1(this.sumlength(B2MB(fs.Length))) + " MB)");

                    string descrizione = "";
                    if (m_exception != null)
                    {
                        // Puts the first 40 characters of the exception message, "..." and a
                        // newline in front of the user's text. For example, a 100-character
                        // message contributes only its first 40.
                        descrizione = OSCore.Left(m_exception.Message, 40) + "..." + "\n" + this.txtDescrizione.Text;
                    }
                    else
                    {
                        descrizione = this.txtDescrizione.Text;
                    }

                    // casting del webservice
                    try
                    {
                        IWebServices webtks = (IWebServices)DynaCaller.Invoke(typeof(IWebServices));

                        // The attachment name sent is the archive's name after the _webticket_
                        // rename.
                        string reply = webtks.SendWebTicket(fs, this.codiceraccordo, sistema, descrizione, dtg.Rows[0]["email"].ToString(),
                                                            this.nuovocontatto, dtg.Rows[0]["nome"].ToString(), dtg.Rows[0]["cellulare"].ToString(),
                                                            dtg.Rows[0]["telprinc"].ToString(), dtg.Rows[0]["telufficio1"].ToString(), dtg.Rows[0]["telufficio2"].ToString(),
                                                            (string)this.cbModules.SelectedItem, (string)this.cbSubModules.SelectedItem, Path.GetFileName(this.zipsupportlight));
                        // A non-empty reply is treated as the ticket ID. An empty reply shows an
                        // error and keeps the form open.
                        if (reply.Length > 0)
                        {

                            // The contact actually used is saved to configuration for the next
                            // session.
                            this.m_lastusedcontact = dtg.Rows[0]["nome"].ToString();
                            writelastusedcontact(); // all'uscita salvo config con m_lastusedcontact per ripresa prossima sessione

                            VALLAREXMessageBox.Show("La segnalazione di anomalia è stata presa correttamente in carico dal supporto di assistenza (ID=" + reply + ").\n\nLa ringraziamo per aver utilizzato il servizio.");
                            trace.TraceMessage("webticket::sendwebticket:WebTicket emesso col numero: " + reply);

                            return true;
                        }
                        else
                        {
                            VALLAREXMessageBox.ShowError("Errore nell'invio del WebTicket");
                            return false;
                        }
                    }
                    catch (System.Exception ex)
                    {
                        // A service exception returns false, so bSend_Click keeps the form open
                        // and enables Send again.
                        VALLAREXMessageBox.ShowError("Errore nell'invio del WebTicket:\n(" + ex.Message + ")");
                        return false;
                    }
                }
                else
                {
                    // Reached when the archive is missing or has zero bytes.
                    VALLAREXMessageBox.ShowError("Errore nell'invio del Ticket perche' l'allegato ha dimensione zero");
                    return false;
                }
            }
        }

        #endregion

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            // Releases the component container before the base form disposes its controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The placeholder key texts set here are replaced by localizetexts. Only
        /// the five button clicks are wired here; the combo, grid and key handlers are registered
        /// in afterconstructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblINIT = new System.Windows.Forms.Label();
            this.lblHelpDesk = new System.Windows.Forms.Label();
            this.lblOverContatto = new System.Windows.Forms.Label();
            this.cbContacts = new System.Windows.Forms.ComboBox();
            this.bNewContact = new System.Windows.Forms.Button();
            this.grdweb = new System.Windows.Forms.DataGridView();
            this.lblModulo = new System.Windows.Forms.Label();
            this.cbModules = new System.Windows.Forms.ComboBox();
            this.lblSottomodulo = new System.Windows.Forms.Label();
            this.cbSubModules = new System.Windows.Forms.ComboBox();
            this.lblDescrizione = new System.Windows.Forms.Label();
            this.txtDescrizione = new System.Windows.Forms.TextBox();
            this.lblAttachs = new System.Windows.Forms.Label();
            this.gridAttaches = new System.Windows.Forms.DataGridView();
            this.bAttach = new System.Windows.Forms.Button();
            this.bRemoveAttach = new System.Windows.Forms.Button();
            this.bSend = new System.Windows.Forms.Button();
            this.bCancel = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lblINIT2 = new System.Windows.Forms.Label();
            this.lblsmod = new System.Windows.Forms.Label();
            this.lblmod = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.grdweb)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridAttaches)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // lblINIT
            // 
            this.lblINIT.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblINIT.Location = new System.Drawing.Point(12, 60);
            this.lblINIT.Name = "lblINIT";
            this.lblINIT.Size = new System.Drawing.Size(810, 63);
            this.lblINIT.TabIndex = 0;
            this.lblINIT.Text = "WKICOMPONENTS_LBLINIT_WEBTICKET";
            // 
            // lblHelpDesk
            // 
            this.lblHelpDesk.AutoSize = true;
            this.lblHelpDesk.BackColor = System.Drawing.Color.White;
            this.lblHelpDesk.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHelpDesk.ForeColor = System.Drawing.Color.Black;
            this.lblHelpDesk.Location = new System.Drawing.Point(660, 26);
            this.lblHelpDesk.Name = "lblHelpDesk";
            this.lblHelpDesk.Size = new System.Drawing.Size(375, 20);
            this.lblHelpDesk.TabIndex = 2;
            this.lblHelpDesk.Text = "WKICOMPONENTS_LBLHELPDESK_WEBTICKET";
            // 
            // lblOverContatto
            // 
            this.lblOverContatto.AutoSize = true;
            this.lblOverContatto.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOverContatto.Location = new System.Drawing.Point(8, 187);
            this.lblOverContatto.Name = "lblOverContatto";
            this.lblOverContatto.Size = new System.Drawing.Size(287, 13);
            this.lblOverContatto.TabIndex = 3;
            this.lblOverContatto.Text = "WKICOMPONENTS_LBLOVERCONTATTO_WEBTICKET";
            // 
            // cbContacts
            // 
            this.cbContacts.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbContacts.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbContacts.FormattingEnabled = true;
            this.cbContacts.Location = new System.Drawing.Point(11, 201);
            this.cbContacts.Name = "cbContacts";
            this.cbContacts.Size = new System.Drawing.Size(530, 21);
            this.cbContacts.TabIndex = 4;
            // 
            // bNewContact
            // 
            this.bNewContact.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bNewContact.Location = new System.Drawing.Point(659, 201);
            this.bNewContact.Name = "bNewContact";
            this.bNewContact.Size = new System.Drawing.Size(163, 25);
            this.bNewContact.TabIndex = 5;
            this.bNewContact.Text = "WKICOMPONENTS_BTN_NEWCONTACT";
            this.bNewContact.UseVisualStyleBackColor = true;
            this.bNewContact.Click += new System.EventHandler(this.bNewContact_Click);
            // 
            // grdweb
            // 
            this.grdweb.Location = new System.Drawing.Point(11, 229);
            this.grdweb.Name = "grdweb";
            this.grdweb.Size = new System.Drawing.Size(811, 64);
            this.grdweb.TabIndex = 6;
            // 
            // lblModulo
            // 
            this.lblModulo.AutoSize = true;
            this.lblModulo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblModulo.Location = new System.Drawing.Point(11, 311);
            this.lblModulo.Name = "lblModulo";
            this.lblModulo.Size = new System.Drawing.Size(245, 13);
            this.lblModulo.TabIndex = 7;
            this.lblModulo.Text = "WKICOMPONENTS_LBLMODULO_WEBTICKET";
            // 
            // cbModules
            // 
            this.cbModules.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbModules.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbModules.FormattingEnabled = true;
            this.cbModules.Location = new System.Drawing.Point(100, 308);
            this.cbModules.Name = "cbModules";
            this.cbModules.Size = new System.Drawing.Size(250, 21);
            this.cbModules.TabIndex = 8;
            // 
            // lblSottomodulo
            // 
            this.lblSottomodulo.AutoSize = true;
            this.lblSottomodulo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSottomodulo.Location = new System.Drawing.Point(356, 311);
            this.lblSottomodulo.Name = "lblSottomodulo";
            this.lblSottomodulo.Size = new System.Drawing.Size(282, 13);
            this.lblSottomodulo.TabIndex = 9;
            this.lblSottomodulo.Text = "WKICOMPONENTS_LBLSOTTOMODULO_WEBTICKET";
            // 
            // cbSubModules
            // 
            this.cbSubModules.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSubModules.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbSubModules.FormattingEnabled = true;
            this.cbSubModules.Location = new System.Drawing.Point(572, 308);
            this.cbSubModules.Name = "cbSubModules";
            this.cbSubModules.Size = new System.Drawing.Size(250, 21);
            this.cbSubModules.TabIndex = 10;
            // 
            // lblDescrizione
            // 
            this.lblDescrizione.AutoSize = true;
            this.lblDescrizione.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDescrizione.Location = new System.Drawing.Point(8, 372);
            this.lblDescrizione.Name = "lblDescrizione";
            this.lblDescrizione.Size = new System.Drawing.Size(271, 13);
            this.lblDescrizione.TabIndex = 11;
            this.lblDescrizione.Text = "WKICOMPONENTS_LBLDESCRIZIONE_WEBTICKET";
            // 
            // txtDescrizione
            // 
            this.txtDescrizione.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtDescrizione.Location = new System.Drawing.Point(11, 388);
            this.txtDescrizione.Multiline = true;
            this.txtDescrizione.Name = "txtDescrizione";
            this.txtDescrizione.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtDescrizione.Size = new System.Drawing.Size(811, 80);
            this.txtDescrizione.TabIndex = 12;
            // 
            // lblAttachs
            // 
            this.lblAttachs.AutoSize = true;
            this.lblAttachs.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAttachs.Location = new System.Drawing.Point(11, 484);
            this.lblAttachs.Name = "lblAttachs";
            this.lblAttachs.Size = new System.Drawing.Size(241, 13);
            this.lblAttachs.TabIndex = 13;
            this.lblAttachs.Text = "WKICOMPONENTS_LBLTTACHS_WEBTICKET";
            // 
            // gridAttaches
            // 
            this.gridAttaches.Location = new System.Drawing.Point(14, 501);
            this.gridAttaches.Name = "gridAttaches";
            this.gridAttaches.Size = new System.Drawing.Size(527, 131);
            this.gridAttaches.TabIndex = 14;
            // 
            // bAttach
            // 
            this.bAttach.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bAttach.Location = new System.Drawing.Point(588, 501);
            this.bAttach.Name = "bAttach";
            this.bAttach.Size = new System.Drawing.Size(163, 25);
            this.bAttach.TabIndex = 15;
            this.bAttach.Text = "WKICOMPONENTS_BTN_ATTACH";
            this.bAttach.UseVisualStyleBackColor = true;
            this.bAttach.Click += new System.EventHandler(this.bAttach_Click);
            // 
            // bRemoveAttach
            // 
            this.bRemoveAttach.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bRemoveAttach.Location = new System.Drawing.Point(588, 543);
            this.bRemoveAttach.Name = "bRemoveAttach";
            this.bRemoveAttach.Size = new System.Drawing.Size(163, 25);
            this.bRemoveAttach.TabIndex = 16;
            this.bRemoveAttach.Text = "WKICOMPONENTS_BTN_REMOVE";
            this.bRemoveAttach.UseVisualStyleBackColor = true;
            this.bRemoveAttach.Click += new System.EventHandler(this.bRemoveAttach_Click);
            // 
            // bSend
            // 
            this.bSend.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bSend.Location = new System.Drawing.Point(486, 642);
            this.bSend.Name = "bSend";
            this.bSend.Size = new System.Drawing.Size(163, 25);
            this.bSend.TabIndex = 17;
            this.bSend.Text = "WKICOMPONENTS_BTN_SEND";
            this.bSend.UseVisualStyleBackColor = true;
            this.bSend.Click += new System.EventHandler(this.bSend_Click);
            // 
            // bCancel
            // 
            this.bCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bCancel.Location = new System.Drawing.Point(659, 642);
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new System.Drawing.Size(163, 25);
            this.bCancel.TabIndex = 18;
            this.bCancel.Text = "WKICOMPONENTS_BTN_CANCEL";
            this.bCancel.UseVisualStyleBackColor = true;
            this.bCancel.Click += new System.EventHandler(this.bCancel_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.White;
            this.pictureBox1.Location = new System.Drawing.Point(15, 10);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(237, 47);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 19;
            this.pictureBox1.TabStop = false;
            // 
            // lblINIT2
            // 
            this.lblINIT2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblINIT2.ForeColor = System.Drawing.Color.Red;
            this.lblINIT2.Location = new System.Drawing.Point(11, 119);
            this.lblINIT2.Name = "lblINIT2";
            this.lblINIT2.Size = new System.Drawing.Size(810, 68);
            this.lblINIT2.TabIndex = 20;
            this.lblINIT2.Text = "WKICOMPONENTS_LBLINIT2_WEBTICKET";
            // 
            // lblsmod
            // 
            this.lblsmod.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblsmod.Location = new System.Drawing.Point(356, 336);
            this.lblsmod.Name = "lblsmod";
            this.lblsmod.Size = new System.Drawing.Size(466, 40);
            this.lblsmod.TabIndex = 21;
            // 
            // lblmod
            // 
            this.lblmod.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblmod.Location = new System.Drawing.Point(12, 336);
            this.lblmod.Name = "lblmod";
            this.lblmod.Size = new System.Drawing.Size(338, 40);
            this.lblmod.TabIndex = 22;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(840, 58);
            this.panel1.TabIndex = 23;
            // 
            // webticket
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LightGray;
            this.ClientSize = new System.Drawing.Size(834, 672);
            this.Controls.Add(this.lblINIT2);
            this.Controls.Add(this.lblsmod);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.bCancel);
            this.Controls.Add(this.bSend);
            this.Controls.Add(this.bRemoveAttach);
            this.Controls.Add(this.bAttach);
            this.Controls.Add(this.gridAttaches);
            this.Controls.Add(this.lblAttachs);
            this.Controls.Add(this.txtDescrizione);
            this.Controls.Add(this.lblDescrizione);
            this.Controls.Add(this.cbSubModules);
            this.Controls.Add(this.cbModules);
            this.Controls.Add(this.grdweb);
            this.Controls.Add(this.bNewContact);
            this.Controls.Add(this.cbContacts);
            this.Controls.Add(this.lblOverContatto);
            this.Controls.Add(this.lblHelpDesk);
            this.Controls.Add(this.lblINIT);
            this.Controls.Add(this.lblModulo);
            this.Controls.Add(this.lblSottomodulo);
            this.Controls.Add(this.lblmod);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Times New Roman", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "webticket";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "WKICOMPONENTS_TEXT_WEBTICKET";
            ((System.ComponentModel.ISupportInitialize)(this.grdweb)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridAttaches)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
