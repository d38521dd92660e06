using System;
using System.Collections;
using System.Data;
using System.ServiceModel;
using VALLAREX.Utils.Trace;
using VALLAREX.Cosmo.Interop;

namespace VALLAREX.Cosmo.Runtime
{
    /// <summary>
    /// incapsula la chiamata ad un servizio WCF
    /// </summary>
    public partial class IStudioServices_wcfproxy : IStudioServices, IARKManagerDirezioneStudio, IDiagnosticsServices
    {
        /// <summary>
        /// These settings are fixed for the life of the proxy and sent unchanged with every channel
        /// request. Changing server, port or security therefore needs a new proxy.
        /// </summary>
        private string mServer;
        private string mport;
        private string mwcfbaseaddress;
        private SecurityParameters mwcfSecurityParameters;
        /// <summary>
        /// Passed as is to ChannelCache on every channel request, on retries as well.
        /// </summary>
        private object mCallBack;

        /// <summary>
        /// Nothing is checked here. Null or invalid settings show up only on the first call, when a
        /// channel is requested.
        /// </summary>
        public IStudioServices_wcfproxy(string pServer, string pport, string pwcfbaseaddress, SecurityParameters pSecurityParameters, object pCallBack)
        {
            mServer = pServer;
            mport = pport;
            mwcfbaseaddress = pwcfbaseaddress;
            mwcfSecurityParameters = pSecurityParameters;
            mCallBack = pCallBack;
        }

        /// <summary>
        /// Every call gets its channel here. False asks ChannelCache for the instance it already
        /// holds for these settings; true asks it to drop that instance first. Every method below
        /// calls this with false, and with true only for its one retry.
        /// </summary>
        private IStudioServices pfGetProxy(bool pDiscardCurrentInstance)
        {
            return ChannelCache.SmartCreateChannel<IStudioServices>(mServer, mport, mwcfbaseaddress, mwcfSecurityParameters, mCallBack, pDiscardCurrentInstance);
        }

        #region Agenda

        /// <summary>
        /// Read calls repeat without side effects. A retry only costs a second round trip.
        /// </summary>
        public System.Collections.ICollection GetAgendaOperatore(String pIdStudio, String pIdOperatoreConnesso, String pUsername, AgendaQry pAgendaQry)
        {
            try
            {
                return pfGetProxy(false).GetAgendaOperatore(pIdStudio, pIdOperatoreConnesso, pUsername, pAgendaQry);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                // The retry runs inside the trace context, so the warning and a failing second
                // attempt are written under the same context. If the second call also throws, the
                // exception leaves the method and nothing catches it.
                using (TraceContext t = new TraceContext())
                {
                    // The first failure is only a warning because the call is repeated at once.
                    // Any change to this pattern has to be copied into every method of the class,
                    // since each one repeats it.
                    t.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    // The retry sends the same arguments over a new channel. If the first request
                    // reached the service before the connection dropped, the service runs it
                    // twice.
                    return pfGetProxy(true).GetAgendaOperatore(pIdStudio, pIdOperatoreConnesso, pUsername, pAgendaQry);
                }
            }
        }

        /// <summary>
        /// Writes the agenda for pUsername. See the retry notes below.
        /// </summary>
        public ResultItem SetAgendaOperatore(String pIdStudio, String pUsername, ICollection pAgenda)
        {
            try
            {
                return pfGetProxy(false).SetAgendaOperatore(pIdStudio, pUsername, pAgenda);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                using (TraceContext t = new TraceContext())
                {
                    t.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    // The ResultItem from the first attempt is lost. The caller sees only the
                    // outcome of the repeat.
                    return pfGetProxy(true).SetAgendaOperatore(pIdStudio, pUsername, pAgenda);
                }
            }
        }

        public System.Collections.ICollection GetAgendaOperatoreSort(String pIdStudio, String pIdOperatoreConnesso, String pUsername, AgendaQry pAgendaQry)
        {
            try
            {
                return pfGetProxy(false).GetAgendaOperatoreSort(pIdStudio, pIdOperatoreConnesso, pUsername, pAgendaQry);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                using (TraceContext t = new TraceContext())
                {
                    t.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    return pfGetProxy(true).GetAgendaOperatoreSort(pIdStudio, pIdOperatoreConnesso, pUsername, pAgendaQry);
                }
            }
        }

        /// <summary>
        /// La funzione del primo livello richiamata per recuperare il raggruppamento per argomento tema
        /// di un argomento associato ad una pratica.
        /// </summary>
        /// <param name="pIdStudio">identificativo dello studio</param>
        /// <param name="pIdPratica">identificativo della pratica</param>
        /// <returns>una stringa contenente l'id della struttura argomento tema</returns>
        public ThemeSubjectTemplate GetTAMFromPratica(String pIdStudio, Int32 pIdPratica)
        {
            try
            {
                // pIdPratica is sent as received, with no range check on the client.
                return pfGetProxy(false).GetTAMFromPratica(pIdStudio, pIdPratica);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext t = new TraceContext())
                {
                    t.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    return pfGetProxy(true).GetTAMFromPratica(pIdStudio, pIdPratica);
                }
            }
        }

        /// <summary>
        /// Richiamata dal client per ottenee la lista dei reminders nel pannello information
        /// dell'applicazione
        /// </summary>
        /// <param name="pIdStudio">Id dello studio</param>
        /// <param name="pIdOperatoreConnesso">Id dell'operatore connesso</param>
        /// <param name="pReminderQry">Reminder di interesse</param>
        /// <returns>Lista dei reminder</returns>
        public ArrayList GetReminder(string pIdStudio, string pIdOperatoreConnesso, ReminderQry pReminderQry)
        {
            try
            {
                // Read only, so the retry can only return fresh data.
                return pfGetProxy(false).GetReminder(pIdStudio, pIdOperatoreConnesso, pReminderQry);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext t = new TraceContext())
                {
                    t.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    return pfGetProxy(true).GetReminder(pIdStudio, pIdOperatoreConnesso, pReminderQry);
                }
            }
        }

        /// <summary>
        /// Richiamata dal client per salvare su DB la lista dei reminders modificati attraverso il
        /// pannello information dell'applicazione
        /// </summary>
        /// <param name="pIdStudio">Id dello studio</param>
        /// <param name="pUsername">username dell'operatore connesso</param>
        /// <param name="pReminderList">list dei reminders modificati</param>
        /// <returns>vuoto se tutto ok, messaggio errore altrimenti</returns>
        public ResultItem SetReminder(string pIdStudio, string pUsername, ArrayList pReminderList)
        {
            // The reminder list is sent again unchanged on retry. If the first attempt already
            // saved it, the second save must leave the data unchanged for a repeat to do no harm.
            try
            {
                return pfGetProxy(false).SetReminder(pIdStudio, pUsername, pReminderList);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext t = new TraceContext())
                {
                    t.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    return pfGetProxy(true).SetReminder(pIdStudio, pUsername, pReminderList);
                }
            }
        }

        #endregion

        #region studio

        /// <summary>
        /// La funzione di richiamata dal client per esaminare un file ed estrarre le informazioni
        /// in esso contenuto.
        /// </summary>
        /// <param name="pIdStudio">Id dello studio</param>
        /// <param name="operatorUsername">username dell'operatore corrente</param>
        /// <param name="pData">DataSet contenente i dati da esaminare</param>
        /// <returns>oggetto di tipo TemplateImportContent con la struttura dell'archivio inviato. 
        /// In caso di errore il flag error è settato ed il campo Message contiene il testo dell'errore</returns>
        public TemplateImportContent TemplateBinaryGetInfo(string pIdStudio, String operatorUsername, TemplateImportExport pData)
        {
            try
            {
                // The template data is uploaded again if the first attempt fails.
                return pfGetProxy(false).TemplateBinaryGetInfo(pIdStudio, operatorUsername, pData);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext t = new TraceContext())
                {
                    t.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    return pfGetProxy(true).TemplateBinaryGetInfo(pIdStudio, operatorUsername, pData);
                }
            }
        }

        /// <summary>
        /// La funzione di richiamata dal client per ottenere le informazioni sulla struttura ad 
        /// albero del tema-stanza
        /// </summary>
        /// <param name="pIdStudio">Id dello studio</param>
        /// <param name="pQry">query a disposizione del cliente per effettuare filtri</param>
        /// <returns>radice dell'albero, null altrimenti</returns>
        public TSTBranch GetTSTTree(String pIdStudio, TSTBranchQry pQry)
        {
            try
            {
                // Per the summary, null means no root was found. It does not mean a communication
                // error, which ends in an exception instead.
                return pfGetProxy(false).GetTSTTree(pIdStudio, pQry);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext t = new TraceContext())
                {
                    t.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    return pfGetProxy(true).GetTSTTree(pIdStudio, pQry);
                }
            }
        }

        public TSTBranchList GetTSTTreeList(String pIdStudio, TSTBranchQryList pQry)
        {
            try
            {
                return pfGetProxy(false).GetTSTTreeList(pIdStudio, pQry);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext t = new TraceContext())
                {
                    t.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    return pfGetProxy(true).GetTSTTreeList(pIdStudio, pQry);
                }
            }
        }

        /// <summary>
        /// Funzione di richiamata dal client. Effettua un controllo sui codici argomenti e codici temi presenti
        /// nella lista passata. Se i codici sono nulli o già presenti restituisce un messaggio di errore.
        /// </summary>
        /// <param name="pIdStudio">Id dello studio</param>
        /// <param name="pThemeList">Lista di temi</param>
        /// <returns>ritorna una stringa contenente un messaggio di errore o "ok" se l'import può avvenire</returns>
        public ThemeList TemplateImportTreeCheck(String pIdStudio, ThemeList pThemeList)
        {
            try
            {
                // The check reads data and does not import, so repeating it changes nothing.
                return pfGetProxy(false).TemplateImportTreeCheck(pIdStudio, pThemeList);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext t = new TraceContext())
                {
                    t.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    return pfGetProxy(true).TemplateImportTreeCheck(pIdStudio, pThemeList);
                }
            }
        }

        public StrutturaModelloPratica GetStrutturaModelli(String pIdStudio, StrutturaModelloQry pQry)
        {
            try
            {
                return pfGetProxy(false).GetStrutturaModelli(pIdStudio, pQry);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext t = new TraceContext())
                {
                    t.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    return pfGetProxy(true).GetStrutturaModelli(pIdStudio, pQry);
                }
            }
        }

        public StrutturaModelloPraticaPH GetStrutturaModelliPH(String pIdStudio, StrutturaModelloPHQry pQry)
        {
            try
            {
                return pfGetProxy(false).GetStrutturaModelliPH(pIdStudio, pQry);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext t = new TraceContext())
                {
                    t.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    return pfGetProxy(true).GetStrutturaModelliPH(pIdStudio, pQry);
                }
            }
        }

        /// <summary>
        /// The key is generated by the service. If the first reply is lost after the service
        /// produced a key, the retry yields a different one and the first key goes unused.
        /// </summary>
        public string CreateTemplateIndentKey()
        {
            try
            {
                return pfGetProxy(false).CreateTemplateIndentKey();
            }
            catch (CommunicationException ex)
            {
                using (TraceContext t = new TraceContext())
                {
                    t.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    return pfGetProxy(true).CreateTemplateIndentKey();
                }
            }
        }

        public StrutturaReferenceResult GetStrutturaReference(string pIdStudio, string operatorUsername, StrutturaReferenceQuery query)
        {
            try
            {
                return pfGetProxy(false).GetStrutturaReference(pIdStudio, operatorUsername, query);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext t = new TraceContext())
                {
                    t.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    return pfGetProxy(true).GetStrutturaReference(pIdStudio, operatorUsername, query);
                }
            }
        }

        /// <summary>
        /// Copia modelli di pratica da ModelliVallarex
        /// </summary>
        /// <param name="pIdStudio">studio</param>
        /// <param name="pModello">struttura con dati internal key modello pratica e id studio ModelliVallarex</param>
        public ResultItem CopiaDaModelloVallarex(String pIdStudio, ModelloVallarex pModello)
        {
            // Copying practice models is repeated whole on retry. A first attempt that completed
            // before the channel failed can leave duplicate copies.
            try
            {
                return pfGetProxy(false).CopiaDaModelloVallarex(pIdStudio, pModello);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext t = new TraceContext())
                {
                    t.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    return pfGetProxy(true).CopiaDaModelloVallarex(pIdStudio, pModello);
                }
            }
        }

        /// <summary>
        /// Funzione per settare aggiornare le collegab tra modelli e templates
        /// </summary>
        /// <param name="pIdStudio">id dello studio</param>
        /// <param name="operatorUsername">username operatore corrente</param>
        /// <param name="links">Link da modificare</param>
        /// <returns>ResultItem codice>0 se fallisce</returns>
        public ResultItem PracticeTemplateReferenceSet(string pIdStudio, string operatorUsername, PracticeReferenceToTemplateSet links)
        {
            // Reference links are re-sent on retry, so setting the same links twice must give the
            // same result as setting them once.
            try
            {
                return pfGetProxy(false).PracticeTemplateReferenceSet(pIdStudio, operatorUsername, links);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext t = new TraceContext())
                {
                    t.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    return pfGetProxy(true).PracticeTemplateReferenceSet(pIdStudio, operatorUsername, links);
                }
            }
        }

        /// <summary>
        /// Funzione di importazione dei modelli nel database dello studio
        /// </summary>
        /// <param name="pData">DataSet contenente i dati da importare</param>
        /// <param name="pLogFileName">nome del file di log</param>
        /// <returns>struttura di tipo ImportReport con il report degli errori e delle operazioni effettuate</returns>
        public ImportReport ImportVallarex(System.Data.DataSet pData, String pLogFileName)
        {
            // The full DataSet is serialized and sent again on retry. A large import therefore
            // costs two uploads and may run twice on the service, and pLogFileName is reused, so
            // both runs write to the same log name.
            try
            {
                return pfGetProxy(false).ImportVallarex(pData, pLogFileName);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext t = new TraceContext())
                {
                    t.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    return pfGetProxy(true).ImportVallarex(pData, pLogFileName);
                }
            }
        }


        /// <summary>
        /// Same retry as ImportVallarex. The whole DataSet and its parameters are sent a second
        /// time after a communication failure.
        /// </summary>
        public ImportReport ImportVallarexEx(System.Data.DataSet pData, ImportVallarexParam pImportVallarexParam)
        {
            try
            {
                return pfGetProxy(false).ImportVallarexEx(pData, pImportVallarexParam);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext t = new TraceContext())
                {
                    t.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    return pfGetProxy(true).ImportVallarexEx(pData, pImportVallarexParam);
                }
            }
        }

        /// <summary>
        /// Funzione di export dei modelli dal database dello studio; viene effettuata la lettura del 
        /// database per estrarre i dati contnenuti nell'apposita tabella. Nel caso in cui ci siano 
        /// template collegati viene effettuata la lettura foglia per foglia
        /// </summary>
        /// <param name="pIdStudio">Denominazione dello studio</param>
        /// <param name="operatorUsername">username dell'operatore corrente</param>
        /// <param name="pList">Lista di modelli da esportare</param>
        /// <returns>lista di dataset pronti per essere serializzati in xml</returns>
        public DataSet ExportModelli(String pIdStudio, String operatorUsername, ArrayList pList)
        {
            try
            {
                // The model list is sent again on retry. Export reads only, but on failure the
                // work is done twice.
                return pfGetProxy(false).ExportModelli(pIdStudio, operatorUsername, pList);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext t = new TraceContext())
                {
                    t.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    return pfGetProxy(true).ExportModelli(pIdStudio, operatorUsername, pList);
                }
            }
        }

        /// <summary>
        /// nuova funzione annunciata
        /// </summary>
        /// <param name="pIdStudio">studio</param>
        /// <param name="pQry">restrizioni da applicare</param>
        /// <returns>la lista eventualmente paginata delle operazioni e il numero totale di operazioni eventualmente esportabili</returns>
        public ExportOperationsResult ExportOperations(string pIdStudio, OperationExportQry pQry)
        {
            try
            {
                // Paging is set in pQry. A retry asks for the same page again.
                return pfGetProxy(false).ExportOperations(pIdStudio, pQry);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext t = new TraceContext())
                {
                    t.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    return pfGetProxy(true).ExportOperations(pIdStudio, pQry);
                }
            }
        }


        /// <summary>
        /// Funzione di richiamata dal client per l'import di modelli di pratica da file xml;
        /// restituisce una lista di variabili di tipo String contenenti la tipologia del modello e la sua
        /// denominazione.
        /// </summary>
        /// <param name="pData">dataset ricavato dal file xml</param>
        /// <returns>lista </returns>
        public ICollection ImportModelliVallarexList(DataSet pData)
        {
            try
            {
                return pfGetProxy(false).ImportModelliVallarexList(pData);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext t = new TraceContext())
                {
                    t.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    return pfGetProxy(true).ImportModelliVallarexList(pData);
                }
            }
        }

        /// <summary>
        /// Funzione di richiamata dal client per l'import di modelli di pratica da file xml;
        /// restituisce una struttura StrutturaModelloPratica contenente tutta la struttura dei modelli.
        /// </summary>
        /// <param name="pData">dataset ricavato dal file xml</param>
        /// <param name="pListaModelli">lista stringhe cod. modello + cod. tipo modello</param>
        /// <returns>struttura StrutturaModelloPratica</returns>
        public StrutturaModelloPratica ImportModelliVallarexStruct(DataSet pData, ArrayList pListaModelli)
        {
            try
            {
                return pfGetProxy(false).ImportModelliVallarexStruct(pData, pListaModelli);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext t = new TraceContext())
                {
                    t.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    return pfGetProxy(true).ImportModelliVallarexStruct(pData, pListaModelli);
                }
            }
        }

        /// <summary>
        /// Funzione di richiamata dal client per confrontare il dataset dei modelli di pratica con quelli presenti sul DB
        /// </summary>
        /// <param name="pIdStudio">nome dello studio</param>
        /// <param name="pParam">parametri aggiuntivi, chiave di collegamento, 
        /// e limiti dell'import.</param> 
        /// <returns>struttura di tipo CheckModelImport contenente la lista dei modelli divisi per gruppi di tipologie</returns>
        public CheckModelImport ImportCheckModelli(string pIdStudio, CheckModelImportParam pParam)
        {
            try
            {
                // This overload and the next one differ only by parameter type. The service picks
                // the matching operation from the static type of pParam.
                return pfGetProxy(false).ImportCheckModelli(pIdStudio, pParam);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext t = new TraceContext())
                {
                    t.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    return pfGetProxy(true).ImportCheckModelli(pIdStudio, pParam);
                }
            }
        }

        /// <summary>
        /// Funzione di richiamata dal client per confrontare il dataset dei modelli di pratica con quelli presenti sul DB
        /// </summary>
        /// <param name="pIdStudio">nome dello studio</param>
        /// <param name="pParam">lista di DataSet da confrontare</param>
        /// <returns>struttura di tipo "CheckModelImportContent" contenente la lista dei modelli divisi per gruppi di tipologie</returns>
        public CheckModelImport ImportCheckModelli(string pIdStudio, CheckModelImportListParam pParam)
        {
            try
            {
                return pfGetProxy(false).ImportCheckModelli(pIdStudio, pParam);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext t = new TraceContext())
                {
                    t.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    return pfGetProxy(true).ImportCheckModelli(pIdStudio, pParam);
                }
            }
        }

        /// <summary>
        /// Funzione di filtraggio da richiamare dal client
        /// </summary>
        /// <param name="pchk">oggetto di tipo CheckModelImportContent ritornato dalla funzione ImportCheckModelli </param>
        /// <param name="pVersionList">lista delle versioni da includere (vuota se non si vuole filtrare per versioni)</param>
        /// <param name="pFilter">lista codici originali da includere (vuota se non si vuole filtrare i modelli per codice)</param>
        /// <returns>oggetto di tipo CheckModelImportContent</returns>
        public CheckModelImport Filter(CheckModelImport pchk, ArrayList pVersionList, ArrayList pFilter)
        {
            try
            {
                // The filtering runs on the service, so a filter applied to a local object still
                // costs a round trip, and a retry sends pchk again.
                return pfGetProxy(false).Filter(pchk, pVersionList, pFilter);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext t = new TraceContext())
                {
                    t.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    return pfGetProxy(true).Filter(pchk, pVersionList, pFilter);
                }
            }
        }

        /// <summary>
        /// La funzione di richiamata dal client per il confronto tra il/i dataset di input richiesti dall'import e
        /// il database del cliente
        /// </summary>
        /// <param name="pIdStudio">Id dello studio</param>
        /// <param name="pDataSetList">lista dei dataset passati come input all'import (uno per Sedute Di Analisi, uno per temi-stanze, uno per le tipologie)</param>
        /// <param name="pShowDiff">flgag che indica se ricavare le differenze tra i dataset inviati ed il database; tale operazione è particolarmente
        /// lenta</param>
        public CheckTreeImport ImportCheckTree(String pIdStudio, ArrayList pDataSetList, bool pShowDiff)
        {
            // With pShowDiff true the comparison is slow. A communication failure during it makes
            // the whole comparison run again from the start.
            try
            {
                return pfGetProxy(false).ImportCheckTree(pIdStudio, pDataSetList, pShowDiff);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext t = new TraceContext())
                {
                    t.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    return pfGetProxy(true).ImportCheckTree(pIdStudio, pDataSetList, pShowDiff);
                }
            }
        }

        /// <summary>
        /// la funzione con la quale ci si accorda sulla richiesta di import di un template da un file xml
        /// </summary>
        /// <param name="pIdStudio">Id dello studio</param>
        /// <param name="pTemplateImportExport">struttura con cui si passa il dataset per l'import del template</param>
        /// <param name="pSelection">struttura contenente le casistiche dell'import. Se null ci si aspetta di ritornare le casistiche, poi si richiamerà con un TemplateSelectedAction</param>
        public ImportReport ImportTemplate(String pIdStudio, TemplateImportExport pTemplateImportExport, TemplateSelectedAction pSelection)
        {
            // This method is called twice by design: first with pSelection null to get the cases,
            // then with a TemplateSelectedAction. A communication retry repeats only the current
            // step, with the same pSelection.
            try
            {
                return pfGetProxy(false).ImportTemplate(pIdStudio, pTemplateImportExport, pSelection);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext t = new TraceContext())
                {
                    t.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    return pfGetProxy(true).ImportTemplate(pIdStudio, pTemplateImportExport, pSelection);
                }
            }
        }
        
        /// <summary>
        /// La funzione di richiamata dal client per ottenere la struttura argomento tema in corrispondenza all'id
        /// passato nella query
        /// </summary>
        /// <param name="pIdStudio">Id dello studio</param>
        /// <param name="pPianificazioneQry">Struttura contenente l'id di interesse</param>
        /// <returns>la struttura richiesta</returns>
        public Struttura GetStruttura(String pIdStudio, String pIdOperatoreConnesso, StrutturaQry pPianificazioneQry)
        {
            try
            {
                // pIdOperatoreConnesso is passed as received. The client does not check it.
                return pfGetProxy(false).GetStruttura(pIdStudio, pIdOperatoreConnesso, pPianificazioneQry);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext t = new TraceContext())
                {
                    t.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    return pfGetProxy(true).GetStruttura(pIdStudio, pIdOperatoreConnesso, pPianificazioneQry);
                }
            }
        }
        
        public Struttura GetStrutturaEx(String pIdStudio, String pIdOperatoreConnesso, StrutturaQry pPianificazioneQry,StrutturaGlobParamQry pStrutturaGlobParamQry)
        {
            try
            {
                return pfGetProxy(false).GetStrutturaEx(pIdStudio, pIdOperatoreConnesso, pPianificazioneQry,pStrutturaGlobParamQry);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext t = new TraceContext())
                {
                    t.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    return pfGetProxy(true).GetStrutturaEx(pIdStudio, pIdOperatoreConnesso, pPianificazioneQry, pStrutturaGlobParamQry);
                }
            }
        }


        public StrutturaPH GetStrutturaPH(String pIdStudio, String pIdOperatoreConnesso, StrutturaPHQry pPianificazioneQry)
        {
            try
            {
                return pfGetProxy(false).GetStrutturaPH(pIdStudio, pIdOperatoreConnesso, pPianificazioneQry);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext t = new TraceContext())
                {
                    t.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    return pfGetProxy(true).GetStrutturaPH(pIdStudio, pIdOperatoreConnesso, pPianificazioneQry);
                }
            }
        }

        /// <summary>
        /// La funzione di richiamata dal client per ottenere la pianificazione da applicare all'agenda per un
        /// operatore in corrispondenza dei temi-stanza passati
        /// </summary>
        /// <param name="pIdStudio">Id dello studio</param>
        /// <param name="pIdOperatoreConnesso">Id dell'operatore connesso </param>
        /// <param name="pUsername">username dell'operatore per cui vuole applicare l'agenda</param>
        /// <param name="pPianificazioneQry">Struttura contenente la pianificazione da applicare all'agenda per un
        /// operatore in corrispondenza dei temi-stanza passati</param>
        /// <returns>lista della pianificazione</returns>
        public ICollection GetPianificazioneOperatoreAgenda(String pIdStudio, String pIdOperatoreConnesso, String pUsername, PianificazioneAgendaQry pPianificazioneQry)
        {
            try
            {
                // Read only. A retry repeats the same query.
                return pfGetProxy(false).GetPianificazioneOperatoreAgenda(pIdStudio, pIdOperatoreConnesso, pUsername, pPianificazioneQry);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext t = new TraceContext())
                {
                    t.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    return pfGetProxy(true).GetPianificazioneOperatoreAgenda(pIdStudio, pIdOperatoreConnesso, pUsername, pPianificazioneQry);
                }
            }
        }

        /// <summary>
        /// La funzione di richiamata dal client per ottenere la pianificazione di un operatore
        /// in corrispondenza dei temi-stanze passati
        /// </summary>
        /// <param name="pIdStudio">Id dello studio</param>
        /// <param name="pIdOperatoreConnesso">Id dell'operatore connesso</param>
        /// <param name="pPianificazioneQry">Struttura contenente la pianificazione da applicare all'agenda per un
        /// operatore in corrispondenza dei temi-stanza passati</param>
        /// <returns>lista della pianificazione</returns>
        public ICollection GetPianificazioneLavori(String pIdStudio, String pIdOperatoreConnesso, PianificazioneQry pPianificazioneQry)
        {
            try
            {
                return pfGetProxy(false).GetPianificazioneLavori(pIdStudio, pIdOperatoreConnesso, pPianificazioneQry);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext t = new TraceContext())
                {
                    t.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    return pfGetProxy(true).GetPianificazioneLavori(pIdStudio, pIdOperatoreConnesso, pPianificazioneQry);
                }
            }
        }

        /// <summary>
        /// La funzione di richiamata dal client per ottenere la pianificazione di un operatore
        /// in corrispondenza dei temi-stanze passati
        /// </summary>
        /// <param name="pIdStudio">Id dello studio</param>
        /// <param name="pIdOperatoreConnesso">Id dell'operatore connesso</param>
        /// <param name="pPianificazioneQry">Struttura contenente la pianificazione da applicare all'agenda per un
        /// operatore in corrispondenza dei temi-stanza passati</param>
        /// <returns>lista della pianificazione</returns>
        public ICollection GetPianificazioneOperatore(String pIdStudio, String pIdOperatoreConnesso, PianificazioneQry pPianificazioneQry)
        {
            try
            {
                return pfGetProxy(false).GetPianificazioneOperatore(pIdStudio, pIdOperatoreConnesso, pPianificazioneQry);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext t = new TraceContext())
                {
                    t.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    return pfGetProxy(true).GetPianificazioneOperatore(pIdStudio, pIdOperatoreConnesso, pPianificazioneQry);
                }
            }
        }

        /// <summary>
        /// Funzione per ottenere la pianificazione dalla query passata come parametro
        /// </summary>
        /// <param name="pIdStudio">Id dello studio</param>
        /// <param name="pIdOperatoreConnesso">Id dell'operatore connesso</param>
        /// <param name="pCodeList">lista della pianificazione</param>
        /// <returns>lista delle anagrafiche</returns>
        public ICollection GetPianificazioneOperatorePage(String pIdStudio, String pIdOperatoreConnesso, ArrayList pCodeList)
        {
            try
            {
                // pCodeList is sent unchanged on retry.
                return pfGetProxy(false).GetPianificazioneOperatorePage(pIdStudio, pIdOperatoreConnesso, pCodeList);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext t = new TraceContext())
                {
                    t.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    return pfGetProxy(true).GetPianificazioneOperatorePage(pIdStudio, pIdOperatoreConnesso, pCodeList);
                }
            }
        }

        /// <summary>
        /// La funzione di richiamata dal client per la cancellazione di un tema stanza
        /// </summary>
        /// <param name="pTema">Tema-stanza da cancellare</param>
        /// <returns>true altrimenti</returns>
        public bool DeleteTema(Tema pTema)
        {
            // A repeated delete whose first attempt succeeded may return false, because the record
            // is already gone when the second request arrives.
            try
            {
                return pfGetProxy(false).DeleteTema(pTema);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext t = new TraceContext())
                {
                    t.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    return pfGetProxy(true).DeleteTema(pTema);
                }
            }
        }

        /// <summary>
        /// La funzione di richiamata dal client per l'inserimento di un tema-stanza nel database
        /// </summary>
        /// <param name="pIdStudio">Id dello studio</param>
        /// <param name="pTema">tema-stanza da inserire</param>
        /// <returns>0 se non è andata a buon fine, id se inserimento ok</returns>
        public Int32 InsertTema(String pIdStudio, Tema pTema)
        {
            // A repeated insert can create a second tema-stanza when the first attempt reached the
            // database. The id returned is the one from the second attempt, and 0 means that
            // attempt failed.
            try
            {
                return pfGetProxy(false).InsertTema(pIdStudio, pTema);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext t = new TraceContext())
                {
                    t.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    return pfGetProxy(true).InsertTema(pIdStudio, pTema);
                }
            }
        }

        /// <summary>
        /// La funzione di richiamata dal client per l'aggiornamento di un tema-stanza nel database
        /// </summary>
        /// <param name="oldId">id corrente del tema</param>
        /// <param name="pTema">tema-stanza da inserire</param>
        /// <returns>true altrimenti</returns>
        public bool UpdateTema(String oldId, Tema pTema)
        {
            // On retry oldId is sent again. If the first attempt already changed the id, the
            // repeat may no longer find the record and can return false even though the update
            // happened.
            try
            {
                return pfGetProxy(false).UpdateTema(oldId, pTema);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext t = new TraceContext())
                {
                    t.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    return pfGetProxy(true).UpdateTema(oldId, pTema);
                }
            }
        }

        /// <summary>
        /// Read only. A retry returns the current list.
        /// </summary>
        public ArrayList ThemeGet(String pIdStudio, TemaQry qry)
        {
            try
            {
                return pfGetProxy(false).ThemeGet(pIdStudio, qry);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext t = new TraceContext())
                {
                    t.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    return pfGetProxy(true).ThemeGet(pIdStudio, qry);
                }
            }
        }

        public ArrayList SubjectGet(String pIdStudio, ArgomentoQry qry)
        {
            try
            {
                return pfGetProxy(false).SubjectGet(pIdStudio, qry);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext t = new TraceContext())
                {
                    t.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    return pfGetProxy(true).SubjectGet(pIdStudio, qry);
                }
            }
        }
        
        /// <summary>
        /// idModello is sent with no check. A value of 0 or less reaches the service unchanged.
        /// </summary>
        public ArrayList GetTAMfromModelli(String pIdStudio, int idModello)
        {
            try
            {
                return pfGetProxy(false).GetTAMfromModelli(pIdStudio, idModello);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext t = new TraceContext())
                {
                    t.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    return pfGetProxy(true).GetTAMfromModelli(pIdStudio, idModello);
                }
            }
        }

        #endregion

    }
}
