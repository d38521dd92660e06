/*
 * Forwards each operation on Pratica, Attivita and Lavoro records, documents, contracts and
 * reports to a service proxy from pfGetProxy, and every method follows the same pattern. The call
 * first goes through pfGetProxy(false). If that throws a CommunicationException, the exception is
 * traced as a warning inside a TraceContext, and the identical call is made once more through
 * pfGetProxy(true). The retry's return value, out value or exception becomes the method's outcome,
 * so a second failure propagates to the caller without being traced here. Exceptions of any other
 * type from the first attempt are not caught and get no retry.
 */
using System.Data;
using System.ServiceModel;
using System.Collections;
using System.Runtime.Remoting;
using System.Runtime.Serialization.Formatters.Binary;
using System.Diagnostics;

using VALLAREX.Cosmo.Interop;
using Attivita = VALLAREX.Cosmo.Interop.Struttura.Attivita;
using Lavoro = VALLAREX.Cosmo.Interop.Struttura.Lavoro;

using VALLAREX.Utils.Trace;

namespace VALLAREX.Cosmo.Runtime 
{
    public partial class IStudioServices_wcfproxy : IStudioServices, IARKManagerDirezioneStudio, IDiagnosticsServices
    {

        /// <summary>
        /// Returns the proxy's ArrayList unchanged. Both filtro and pFiltroPratiche are forwarded
        /// as given, and nothing here combines them, checks them for null or builds a default.
        /// </summary>
        public System.Collections.ArrayList GetPraticheReport(string pIdStudio, string filtro, FiltroPraticheQry pFiltroPratiche)
        {
            // The try covers only the first attempt and the catch holds the single retry, so each
            // invocation makes at most two remote calls.
            try
            {
                // The result is returned as soon as the first call succeeds, and pfGetProxy(true)
                // is not touched on that path.
                return this.pfGetProxy(false).GetPraticheReport(pIdStudio, filtro, pFiltroPratiche);
            }
            catch (CommunicationException cex)
            {
                // The retry runs inside the using block, so the TraceContext is disposed whether
                // the retry returns or throws.
                using (TraceContext trace = new TraceContext())
                {
                    // The trace is written at Warning level before the retry, so a failure that
                    // the retry recovers from still leaves a trace entry carrying cex.
                    trace.TraceError(cex, TraceEventType.Warning);
                    // This is the only place pfGetProxy(true) is requested for this operation. The
                    // second result is returned without further checks.
                    return this.pfGetProxy(true).GetPraticheReport(pIdStudio, filtro, pFiltroPratiche);
                }
            }
        }

        /// <summary>
        /// The DataSet overload returns the report data directly. The overload that follows has the
        /// same name but hands back only a string identifier through an out parameter.
        /// </summary>
        public DataSet GetContrattiRPT(DataFilter pDataFilter)
        {
            try
            {
                return this.pfGetProxy(false).GetContrattiRPT(pDataFilter);
            }
            catch (CommunicationException cex)
            {
                using (TraceContext trace = new TraceContext())
                {
                    trace.TraceError(cex, TraceEventType.Warning);
                    // A CommunicationException thrown here is not caught by this method and
                    // reaches the caller as is.
                    return this.pfGetProxy(true).GetContrattiRPT(pDataFilter);
                }
            }
        }

        /// <summary>
        /// Out-parameter variant: pFileIdentifier must be definitely assigned on every normal exit,
        /// and both the try path and the catch path meet that through the proxy call.
        /// </summary>
        public void GetContrattiRPT(DataFilter pDataFilter, out string pFileIdentifier)
        {
            try
            {
                // When this call throws, control leaves before a completed assignment can be
                // relied on, and the catch path assigns pFileIdentifier again through the retry.
                this.pfGetProxy(false).GetContrattiRPT(pDataFilter, out pFileIdentifier);
            }
            catch (CommunicationException cex)
            {
                using (TraceContext trace = new TraceContext())
                {
                    trace.TraceError(cex, TraceEventType.Warning);
                    // Whenever the first attempt failed with a CommunicationException, the
                    // identifier the caller receives comes from this second call.
                    this.pfGetProxy(true).GetContrattiRPT(pDataFilter, out pFileIdentifier);
                }
            }
        }

        /// <summary>
        /// Has the same shape as GetContrattiRPT(DataFilter): a single DataFilter is forwarded
        /// unchanged and the DataSet comes from whichever attempt succeeded.
        /// </summary>
        public DataSet GetRPTClienti(DataFilter pDataFilter)
        {
            try
            {
                return this.pfGetProxy(false).GetRPTClienti(pDataFilter);
            }
            catch (CommunicationException cex)
            {
                using (TraceContext trace = new TraceContext())
                {
                    trace.TraceError(cex, TraceEventType.Warning);
                    return this.pfGetProxy(true).GetRPTClienti(pDataFilter);
                }
            }
        }

        /// <summary>
        /// Pairs with the DataSet overload above. Here the caller receives only pFileIdentifier,
        /// which is set by the first successful proxy call.
        /// </summary>
        public void GetRPTClienti(DataFilter pDataFilter, out string pFileIdentifier)
        {
            try
            {
                this.pfGetProxy(false).GetRPTClienti(pDataFilter, out pFileIdentifier);
            }
            catch (CommunicationException cex)
            {
                using (TraceContext trace = new TraceContext())
                {
                    trace.TraceError(cex, TraceEventType.Warning);
                    // If this retry throws, the method exits with that exception, and the caller's
                    // out variable cannot be read after a throw.
                    this.pfGetProxy(true).GetRPTClienti(pDataFilter, out pFileIdentifier);
                }
            }
        }

        /// <summary>
        /// Forwards the DataFilter for GetBrogliaccioRPT and returns the proxy's DataSet. No
        /// caching is done, so each call reaches the proxy at least once.
        /// </summary>
        public DataSet GetBrogliaccioRPT(DataFilter pDataFilter)
        {
            try
            {
                return this.pfGetProxy(false).GetBrogliaccioRPT(pDataFilter);
            }
            catch (CommunicationException cex)
            {
                using (TraceContext trace = new TraceContext())
                {
                    trace.TraceError(cex, TraceEventType.Warning);
                    return this.pfGetProxy(true).GetBrogliaccioRPT(pDataFilter);
                }
            }
        }

        /// <summary>
        /// The out identifier comes from the proxy's matching GetBrogliaccioRPT overload on the
        /// first attempt, or on the retry after a CommunicationException.
        /// </summary>
        public void GetBrogliaccioRPT(DataFilter pDataFilter, out string pFileIdentifier)
        {
            try
            {
                this.pfGetProxy(false).GetBrogliaccioRPT(pDataFilter, out pFileIdentifier);
            }
            catch (CommunicationException cex)
            {
                using (TraceContext trace = new TraceContext())
                {
                    trace.TraceError(cex, TraceEventType.Warning);
                    this.pfGetProxy(true).GetBrogliaccioRPT(pDataFilter, out pFileIdentifier);
                }
            }
        }

        /// <summary>
        /// Forwards the DataFilter for GetBpointSpRPT and returns the DataSet from the first
        /// successful attempt of at most two.
        /// </summary>
        public DataSet GetBpointSpRPT(DataFilter pDataFilter)
        {
            try
            {
                return this.pfGetProxy(false).GetBpointSpRPT(pDataFilter);
            }
            catch (CommunicationException cex)
            {
                using (TraceContext trace = new TraceContext())
                {
                    trace.TraceError(cex, TraceEventType.Warning);
                    return this.pfGetProxy(true).GetBpointSpRPT(pDataFilter);
                }
            }
        }

        /// <summary>
        /// Identifier-returning variant of GetBpointSpRPT, with the same rule: pFileIdentifier is
        /// assigned by the proxy call that completes.
        /// </summary>
        public void GetBpointSpRPT(DataFilter pDataFilter, out string pFileIdentifier)
        {
            try
            {
                this.pfGetProxy(false).GetBpointSpRPT(pDataFilter, out pFileIdentifier);
            }
            catch (CommunicationException cex)
            {
                using (TraceContext trace = new TraceContext())
                {
                    trace.TraceError(cex, TraceEventType.Warning);
                    this.pfGetProxy(true).GetBpointSpRPT(pDataFilter, out pFileIdentifier);
                }
            }
        }

        /// <summary>
        /// Overload without pIdStudio. idPratica, All and info are passed through unchanged, and
        /// the bool comes straight from the proxy.
        /// </summary>
        public bool DeletePratica(int idPratica, bool All, string info)
        {
            try
            {
                return this.pfGetProxy(false).DeletePratica(idPratica, All, info);
            }
            catch (CommunicationException cex)
            {
                using (TraceContext trace = new TraceContext())
                {
                    trace.TraceError(cex, TraceEventType.Warning);
                    // After a CommunicationException the same delete request is sent again with
                    // identical arguments, and its bool is what the caller gets.
                    return this.pfGetProxy(true).DeletePratica(idPratica, All, info);
                }
            }
        }

        /// <summary>
        /// Overload that also sends pIdStudio as its first argument. The remaining arguments keep
        /// the order of the overload above.
        /// </summary>
        public bool DeletePratica(string pIdStudio, int idPratica, bool All, string info)
        {
            try
            {
                return this.pfGetProxy(false).DeletePratica(pIdStudio, idPratica, All, info);
            }
            catch (CommunicationException cex)
            {
                using (TraceContext trace = new TraceContext())
                {
                    trace.TraceError(cex, TraceEventType.Warning);
                    return this.pfGetProxy(true).DeletePratica(pIdStudio, idPratica, All, info);
                }
            }
        }

        /// <summary>
        /// Sends idPratica and idAttivita in that order. The two ints have the same type, so
        /// swapping them would still compile, which makes argument order the thing to watch.
        /// </summary>
        public bool DeleteAttivita(int idPratica, int idAttivita)
        {
            try
            {
                return this.pfGetProxy(false).DeleteAttivita(idPratica, idAttivita);
            }
            catch (CommunicationException cex)
            {
                using (TraceContext trace = new TraceContext())
                {
                    trace.TraceError(cex, TraceEventType.Warning);
                    return this.pfGetProxy(true).DeleteAttivita(idPratica, idAttivita);
                }
            }
        }

        /// <summary>
        /// Studio-qualified variant of DeleteAttivita. pIdStudio is forwarded first, followed by
        /// the Pratica and Attivita ids.
        /// </summary>
        public bool DeleteAttivita(string pIdStudio, int idPratica, int idAttivita)
        {
            try
            {
                return this.pfGetProxy(false).DeleteAttivita(pIdStudio, idPratica, idAttivita);
            }
            catch (CommunicationException cex)
            {
                using (TraceContext trace = new TraceContext())
                {
                    trace.TraceError(cex, TraceEventType.Warning);
                    return this.pfGetProxy(true).DeleteAttivita(pIdStudio, idPratica, idAttivita);
                }
            }
        }

        /// <summary>
        /// Identifies the item by three ints, idPratica, idAttivita and idLavoro, passed in that
        /// order to the proxy.
        /// </summary>
        public bool DeleteLavoro(int idPratica, int idAttivita, int idLavoro)
        {
            try
            {
                return this.pfGetProxy(false).DeleteLavoro(idPratica, idAttivita, idLavoro);
            }
            catch (CommunicationException cex)
            {
                using (TraceContext trace = new TraceContext())
                {
                    trace.TraceError(cex, TraceEventType.Warning);
                    return this.pfGetProxy(true).DeleteLavoro(idPratica, idAttivita, idLavoro);
                }
            }
        }

        /// <summary>
        /// Same three ids as the overload above, preceded by pIdStudio.
        /// </summary>
        public bool DeleteLavoro(string pIdStudio, int idPratica, int idAttivita, int idLavoro)
        {
            try
            {
                return this.pfGetProxy(false).DeleteLavoro(pIdStudio, idPratica, idAttivita, idLavoro);
            }
            catch (CommunicationException cex)
            {
                using (TraceContext trace = new TraceContext())
                {
                    trace.TraceError(cex, TraceEventType.Warning);
                    return this.pfGetProxy(true).DeleteLavoro(pIdStudio, idPratica, idAttivita, idLavoro);
                }
            }
        }

        /// <summary>
        /// Passes both the new and the old responsible username, with pIdStudio between them. These
        /// are four arguments, three of them strings, so their order must match the proxy signature
        /// exactly.
        /// </summary>
        public bool SetResponsabilePratica(int pIdPratica, string pUsernameResp, string pIdStudio, string pOldUsernameResp)
        {
            try
            {
                return this.pfGetProxy(false).SetResponsabilePratica(pIdPratica, pUsernameResp, pIdStudio, pOldUsernameResp);
            }
            catch (CommunicationException cex)
            {
                using (TraceContext trace = new TraceContext())
                {
                    trace.TraceError(cex, TraceEventType.Warning);
                    return this.pfGetProxy(true).SetResponsabilePratica(pIdPratica, pUsernameResp, pIdStudio, pOldUsernameResp);
                }
            }
        }

        /// <summary>
        /// pPercAvanzamento is forwarded without any range check, so values below 0 or above 100
        /// reach the proxy unchanged.
        /// </summary>
        public bool SetPercentualeAvanzamentoPratica(int pIdPratica, int pPercAvanzamento)
        {
            try
            {
                return this.pfGetProxy(false).SetPercentualeAvanzamentoPratica(pIdPratica, pPercAvanzamento);
            }
            catch (CommunicationException cex)
            {
                using (TraceContext trace = new TraceContext())
                {
                    trace.TraceError(cex, TraceEventType.Warning);
                    return this.pfGetProxy(true).SetPercentualeAvanzamentoPratica(pIdPratica, pPercAvanzamento);
                }
            }
        }

        /// <summary>
        /// Sends the Pratica object with the studio id and operator username, and returns the
        /// proxy's ResultItem.
        /// </summary>
        public ResultItem PracticeUpdate(string idstudio, string operatorUsername, Pratica pPratica)
        {
            // oRisu is assigned on each path immediately before that path returns, so no value
            // from the failed first attempt can be returned.
            ResultItem oRisu;
            try
            {
                oRisu = this.pfGetProxy(false).PracticeUpdate(idstudio, operatorUsername, pPratica);
                return oRisu;
            }
            catch (CommunicationException cex)
            {
                using (TraceContext trace = new TraceContext())
                {
                    trace.TraceError(cex, TraceEventType.Warning);
                    // The retry sends the same pPratica instance, so any changes the first attempt
                    // made to it in this process would be sent again.
                    oRisu = this.pfGetProxy(true).PracticeUpdate(idstudio, operatorUsername, pPratica);
                    return oRisu;
                }
            }
        }

        /// <summary>
        /// Follows the same flow as PracticeUpdate and differs only in calling the proxy's
        /// PracticeUpdateNocheck.
        /// </summary>
        public ResultItem PracticeUpdateNocheck(string idstudio, string operatorUsername, Pratica pPratica)
        {
            ResultItem oRisu;
            try
            {
                oRisu = this.pfGetProxy(false).PracticeUpdateNocheck(idstudio, operatorUsername, pPratica);
                return oRisu;
            }
            catch (CommunicationException cex)
            {
                using (TraceContext trace = new TraceContext())
                {
                    trace.TraceError(cex, TraceEventType.Warning);
                    // After a CommunicationException, the ResultItem comes from this second call
                    // alone.
                    oRisu = this.pfGetProxy(true).PracticeUpdateNocheck(idstudio, operatorUsername, pPratica);
                    return oRisu;
                }
            }
        }

        /// <summary>
        /// Here Attivita is the alias for VALLAREX.Cosmo.Interop.Struttura.Attivita declared among
        /// the usings.
        /// </summary>
        public bool UpdateAttivita(string pIdStudio, Attivita pAttivita)
        {
            // bRisu is assigned just before each return, so it only ever holds the result of the
            // attempt that completed.
            bool bRisu;
            try
            {
                bRisu = this.pfGetProxy(false).UpdateAttivita(pIdStudio, pAttivita);
                return bRisu;
            }
            catch (CommunicationException cex)
            {
                using (TraceContext trace = new TraceContext())
                {
                    trace.TraceError(cex, TraceEventType.Warning);
                    bRisu = this.pfGetProxy(true).UpdateAttivita(pIdStudio, pAttivita);
                    return bRisu;
                }
            }
        }

        /// <summary>
        /// Takes only the Lavoro object, which is the alias for
        /// VALLAREX.Cosmo.Interop.Struttura.Lavoro. Unlike UpdateAttivita, no studio id is passed.
        /// </summary>
        public bool UpdateLavoro(Lavoro pLavoro)
        {
            bool bRisu;
            try
            {
                bRisu = this.pfGetProxy(false).UpdateLavoro(pLavoro);
                return bRisu;
            }
            catch (CommunicationException cex)
            {
                using (TraceContext trace = new TraceContext())
                {
                    trace.TraceError(cex, TraceEventType.Warning);
                    // The retry sends the same pLavoro reference, and the first bool is discarded
                    // because that call never completed.
                    bRisu = this.pfGetProxy(true).UpdateLavoro(pLavoro);
                    return bRisu;
                }
            }

        }

        /// <summary>
        /// Forwards the studio, operator, idPratica and the free-text pCriteria unchanged, and
        /// returns the proxy's DataTable.
        /// </summary>
        public DataTable GetPratiche(string pStudio, string idoperatore, int idPratica, string pCriteria)
        {
            try
            {
                return this.pfGetProxy(false).GetPratiche(pStudio, idoperatore, idPratica, pCriteria);
            }
            catch (CommunicationException cex)
            {
                using (TraceContext trace = new TraceContext())
                {
                    trace.TraceError(cex, TraceEventType.Warning);
                    return this.pfGetProxy(true).GetPratiche(pStudio, idoperatore, idPratica, pCriteria);
                }
            }
        }

        /// <summary>
        /// Takes the same leading arguments as GetPratiche but sends a FiltroPraticheQry instead of
        /// a criteria string, and returns an int.
        /// </summary>
        public int GetNumeroPratiche(string pStudio, string idoperatore, int idPratica, VALLAREX.Cosmo.Interop.FiltroPraticheQry fpq)
        {
            try
            {
                return this.pfGetProxy(false).GetNumeroPratiche(pStudio, idoperatore, idPratica, fpq);
            }
            catch (CommunicationException cex)
            {
                using (TraceContext trace = new TraceContext())
                {
                    trace.TraceError(cex, TraceEventType.Warning);
                    return this.pfGetProxy(true).GetNumeroPratiche(pStudio, idoperatore, idPratica, fpq);
                }
            }
        }

        /// <summary>
        /// Selects by a Pratica object plus pIdAtt and returns the proxy's DataTable as is.
        /// </summary>
        public DataTable GetAttivita(Pratica pPratica, int pIdAtt)
        {
            try
            {
                return this.pfGetProxy(false).GetAttivita(pPratica, pIdAtt);
            }
            catch (CommunicationException cex)
            {
                using (TraceContext trace = new TraceContext())
                {
                    trace.TraceError(cex, TraceEventType.Warning);
                    return this.pfGetProxy(true).GetAttivita(pPratica, pIdAtt);
                }
            }
        }

        /// <summary>
        /// Selects by an Attivita object (the Struttura alias) plus pIdLavoro.
        /// </summary>
        public DataTable GetLavoro(Attivita pAttivita, int pIdLavoro)
        {
            try
            {
                return this.pfGetProxy(false).GetLavoro(pAttivita, pIdLavoro);
            }
            catch (CommunicationException cex)
            {
                using (TraceContext trace = new TraceContext())
                {
                    trace.TraceError(cex, TraceEventType.Warning);
                    return this.pfGetProxy(true).GetLavoro(pAttivita, pIdLavoro);
                }
            }
        }

        /// <summary>
        /// The member name keeps its lower-case spelling so it matches the proxy member it forwards
        /// to. The AllDocuments flag is passed through untouched.
        /// </summary>
        public DataTable getDocumenti(DocumentoStudio pDoc, DocumentTypeEnum pTipoDocumento, bool AllDocuments)
        {
            try
            {
                return this.pfGetProxy(false).getDocumenti(pDoc, pTipoDocumento, AllDocuments);
            }
            catch (CommunicationException cex)
            {
                using (TraceContext trace = new TraceContext())
                {
                    trace.TraceError(cex, TraceEventType.Warning);
                    return this.pfGetProxy(true).getDocumenti(pDoc, pTipoDocumento, AllDocuments);
                }
            }
        }

        /// <summary>
        /// Forwards the table selector, ids, Anno and pIdStudio, and returns the int from the
        /// attempt that succeeded.
        /// </summary>
        public int getMaxId(IdTabella pTabella, int pIdPratica, int pIdAtt, int Anno, string pIdStudio)
        {
            try
            {
                return this.pfGetProxy(false).getMaxId(pTabella, pIdPratica, pIdAtt, Anno, pIdStudio);
            }
            catch (CommunicationException cex)
            {
                using (TraceContext trace = new TraceContext())
                {
                    trace.TraceError(cex, TraceEventType.Warning);
                    // If this repeated read throws, the exception reaches the caller and no value
                    // is returned.
                    return this.pfGetProxy(true).getMaxId(pTabella, pIdPratica, pIdAtt, Anno, pIdStudio);
                }
            }
        }

        /// <summary>
        /// Uses the same three-id addressing as DeleteLavoro, without a studio id.
        /// </summary>
        public DataTable GetLavoroAgenda(int pidPratica, int pidAttivita, int pidLavoro)
        {
            try
            {
                return this.pfGetProxy(false).GetLavoroAgenda(pidPratica, pidAttivita, pidLavoro);
            }
            catch (CommunicationException cex)
            {
                using (TraceContext trace = new TraceContext())
                {
                    trace.TraceError(cex, TraceEventType.Warning);
                    return this.pfGetProxy(true).GetLavoroAgenda(pidPratica, pidAttivita, pidLavoro);
                }
            }
        }

        /// <summary>
        /// The single long id is forwarded unchanged. A DataTable comes back from the first or
        /// second attempt.
        /// </summary>
        public DataTable GetOperazione(long id)
        {
            try
            {
                return this.pfGetProxy(false).GetOperazione(id);
            }
            catch (CommunicationException cex)
            {
                using (TraceContext trace = new TraceContext())
                {
                    trace.TraceError(cex, TraceEventType.Warning);
                    return this.pfGetProxy(true).GetOperazione(id);
                }
            }
        }

        #region report

        // Report dettagli controllo pratica

        public System.Data.DataTable RPTDettagliControlloPratica(string pStudio, string pOperatoreUsr, System.Collections.ArrayList pListPratiche, Hashtable strLoc)
        {
            // pListPratiche and strLoc are forwarded as references. Nothing here reads, copies or
            // checks them, so an empty or null list reaches the proxy unchanged.
            try
            {
                return this.pfGetProxy(false).RPTDettagliControlloPratica(pStudio, pOperatoreUsr, pListPratiche, strLoc);
            }
            catch (CommunicationException cex)
            {
                using (TraceContext trace = new TraceContext())
                {
                    trace.TraceError(cex, TraceEventType.Warning);
                    return this.pfGetProxy(true).RPTDettagliControlloPratica(pStudio, pOperatoreUsr, pListPratiche, strLoc);
                }
            }
        }


        /// <summary>
        /// Takes the same argument set as RPTDettagliControlloPratica and differs only in the proxy
        /// method it calls.
        /// </summary>
        public System.Data.DataTable RPTScadenzeNormative(string pStudio, string pOperatoreUsr, System.Collections.ArrayList pListPratiche, Hashtable strLoc)
        {
            try
            {
                return this.pfGetProxy(false).RPTScadenzeNormative(pStudio, pOperatoreUsr, pListPratiche, strLoc);
            }
            catch (CommunicationException cex)
            {
                using (TraceContext trace = new TraceContext())
                {
                    trace.TraceError(cex, TraceEventType.Warning);
                    return this.pfGetProxy(true).RPTScadenzeNormative(pStudio, pOperatoreUsr, pListPratiche, strLoc);
                }
            }
        }

        // Report dettagli economici pratica
        public System.Data.DataTable RPTDettagliEconomiciPratica(string pStudio, string pOperatoreUsr, System.Collections.ArrayList pListPratiche, Hashtable strLoc)
        {
            // Takes the same four arguments as the two report methods above. The retry sends the
            // same ArrayList and Hashtable instances again.
            try
            {
                return this.pfGetProxy(false).RPTDettagliEconomiciPratica(pStudio, pOperatoreUsr, pListPratiche, strLoc);
            }
            catch (CommunicationException cex)
            {
                using (TraceContext trace = new TraceContext())
                {
                    trace.TraceError(cex, TraceEventType.Warning);
                    return this.pfGetProxy(true).RPTDettagliEconomiciPratica(pStudio, pOperatoreUsr, pListPratiche, strLoc);
                }
            }
        }

        // Report dettagli economici pratica (raggruppato x Movimento)
        public System.Data.DataTable RPTDettagliEconomiciMovimenti(string pStudio, string pOperatoreUsr, System.Collections.ArrayList pListPratiche, ReportOrdinamento p_ord, bool p_ShowMov, MovimentoQry qrym, Hashtable strLoc)
        {
            // Adds the ordering p_ord, the p_ShowMov flag and the MovimentoQry qrym to the common
            // report arguments, all forwarded in order.
            try
            {
                return this.pfGetProxy(false).RPTDettagliEconomiciMovimenti(pStudio, pOperatoreUsr, pListPratiche, p_ord, p_ShowMov, qrym, strLoc);
            }
            catch (CommunicationException cex)
            {
                using (TraceContext trace = new TraceContext())
                {
                    trace.TraceError(cex, TraceEventType.Warning);
                    return this.pfGetProxy(true).RPTDettagliEconomiciMovimenti(pStudio, pOperatoreUsr, pListPratiche, p_ord, p_ShowMov, qrym, strLoc);
                }
            }
        }

        // Report dettagli economici pratica (raggruppato x Movimento)
        public System.Data.DataTable RPTDettagliEconomiciMovimentiDT(string pStudio, string pOperatoreUsr, System.Collections.ArrayList pListPratiche, ReportOrdinamento p_ord, bool p_ShowMov, MovimentoQry qrym, Hashtable strLoc)
        {
            // Has the same parameters and order as RPTDettagliEconomiciMovimenti; only the proxy
            // method name differs.
            try
            {
                return this.pfGetProxy(false).RPTDettagliEconomiciMovimentiDT(pStudio, pOperatoreUsr, pListPratiche, p_ord, p_ShowMov, qrym, strLoc);
            }
            catch (CommunicationException cex)
            {
                using (TraceContext trace = new TraceContext())
                {
                    trace.TraceError(cex, TraceEventType.Warning);
                    return this.pfGetProxy(true).RPTDettagliEconomiciMovimentiDT(pStudio, pOperatoreUsr, pListPratiche, p_ord, p_ShowMov, qrym, strLoc);
                }
            }
        }

        // Dettagli economici pratica (raggruppato per Operatore)          
        public System.Data.DataTable RPTDettagliEconomiciMovimentiOpe(string pStudio, string pOperatoreUsr, System.Collections.ArrayList pListPratiche, ReportOrdinamento p_ord, bool p_ShowMov, MovimentoQry qrym, Hashtable strLoc)
        {
            // Has the same parameter list as the two methods above and forwards them to
            // RPTDettagliEconomiciMovimentiOpe.
            try
            {
                return this.pfGetProxy(false).RPTDettagliEconomiciMovimentiOpe(pStudio, pOperatoreUsr, pListPratiche, p_ord, p_ShowMov, qrym, strLoc);
            }
            catch (CommunicationException cex)
            {
                using (TraceContext trace = new TraceContext())
                {
                    trace.TraceError(cex, TraceEventType.Warning);
                    return this.pfGetProxy(true).RPTDettagliEconomiciMovimentiOpe(pStudio, pOperatoreUsr, pListPratiche, p_ord, p_ShowMov, qrym, strLoc);
                }
            }
        }

        // Report dei modelli utilizzati x pratiche selezionate - Elenco riassuntivo.
        public System.Data.DataTable RPTGetModelliPratica(string pStudio, string pOperatoreUsr, System.Collections.ArrayList pListPratiche)
        {
            // Takes no strLoc Hashtable, unlike the economic reports, and sends only studio,
            // operator and the list.
            try
            {
                return this.pfGetProxy(false).RPTGetModelliPratica(pStudio, pOperatoreUsr, pListPratiche);
            }
            catch (CommunicationException cex)
            {
                using (TraceContext trace = new TraceContext())
                {
                    trace.TraceError(cex, TraceEventType.Warning);
                    return this.pfGetProxy(true).RPTGetModelliPratica(pStudio, pOperatoreUsr, pListPratiche);
                }
            }
        }

        // Report dei modelli utilizzati x pratiche selezionate - Elenco dettaglio.
        public System.Data.DataTable RPTDettagliModelliPratica(string pStudio, string pOperatoreUsr, System.Collections.ArrayList pListPratiche)
        {
            // Has the same three arguments as RPTGetModelliPratica and calls
            // RPTDettagliModelliPratica on the proxy.
            try
            {
                return this.pfGetProxy(false).RPTDettagliModelliPratica(pStudio, pOperatoreUsr, pListPratiche);
            }
            catch (CommunicationException cex)
            {
                using (TraceContext trace = new TraceContext())
                {
                    trace.TraceError(cex, TraceEventType.Warning);
                    return this.pfGetProxy(true).RPTDettagliModelliPratica(pStudio, pOperatoreUsr, pListPratiche);
                }
            }
        }

        public System.Data.DataTable RPTElencoContrattiCliente(string pStudio, string pOperatoreUsr, string idCliente, int idContratto, Hashtable strLoc, string pSoggettoFatturante)
        {
            // Selects by idCliente and idContratto, and also passes strLoc and
            // pSoggettoFatturante, in that order.
            try
            {
                return this.pfGetProxy(false).RPTElencoContrattiCliente(pStudio, pOperatoreUsr, idCliente, idContratto, strLoc, pSoggettoFatturante);
            }
            catch (CommunicationException cex)
            {
                using (TraceContext trace = new TraceContext())
                {
                    trace.TraceError(cex, TraceEventType.Warning);
                    return this.pfGetProxy(true).RPTElencoContrattiCliente(pStudio, pOperatoreUsr, idCliente, idContratto, strLoc, pSoggettoFatturante);
                }
            }
        }

        public System.Data.DataTable RPTDettaglioContrattiCliente(string pStudio, string pOperatoreUsr, string idCliente, int idContratto)
        {
            // Has the same client and contract selectors as RPTElencoContrattiCliente, but without
            // strLoc or pSoggettoFatturante.
            try
            {
                return this.pfGetProxy(false).RPTDettaglioContrattiCliente(pStudio, pOperatoreUsr, idCliente, idContratto);
            }
            catch (CommunicationException cex)
            {
                using (TraceContext trace = new TraceContext())
                {
                    trace.TraceError(cex, TraceEventType.Warning);
                    return this.pfGetProxy(true).RPTDettaglioContrattiCliente(pStudio, pOperatoreUsr, idCliente, idContratto);
                }
            }
        }

        /// <summary>
        /// pRptMov is passed by ref, so the proxy call can replace the caller's variable, and the
        /// result arrives that way instead of as a return value.
        /// </summary>
        public void RPTMovimentiAddizionali(ref MovimentiAddizionaliRpt pRptMov)
        {
            try
            {
                this.pfGetProxy(false).RPTMovimentiAddizionali(ref pRptMov);
            }
            catch (CommunicationException cex)
            {
                using (TraceContext trace = new TraceContext())
                {
                    trace.TraceError(cex, TraceEventType.Warning);
                    // The retry receives the same ref variable, holding whatever value it has
                    // after the failed first attempt.
                    this.pfGetProxy(true).RPTMovimentiAddizionali(ref pRptMov);
                }
            }
        }

        public void RPTMovimentiAddizionaliBozze(ref MovimentiAddizionaliRpt pRptMov)
        {
            // Follows the same ref-based flow as RPTMovimentiAddizionali, targeting the proxy's
            // RPTMovimentiAddizionaliBozze.
            try
            {
                this.pfGetProxy(false).RPTMovimentiAddizionaliBozze(ref pRptMov);
            }
            catch (CommunicationException cex)
            {
                using (TraceContext trace = new TraceContext())
                {
                    trace.TraceError(cex, TraceEventType.Warning);
                    this.pfGetProxy(true).RPTMovimentiAddizionaliBozze(ref pRptMov);
                }
            }
        }

        /// <summary>
        /// The date bounds are longs and pPercentuale is a decimal, and they are forwarded
        /// unvalidated. An inverted range, or a Da later than A, reaches the proxy as given.
        /// </summary>
        public System.Data.DataTable RPTElencoContrattiDaRinnovare(string pIdStudio, Contratto pContratto, string pOperatoreUsr, System.Collections.ArrayList pClienti, long pDataScadenzaDa, long pDataScadenzaA, string pModello, decimal pPercentuale, string pArrotondamento, bool pAll)
        {
            // The ten arguments are forwarded positionally. Several neighbours share a type (two
            // longs, several strings), so a reordering would still compile.
            try
            {
                return this.pfGetProxy(false).RPTElencoContrattiDaRinnovare(pIdStudio, pContratto, pOperatoreUsr, pClienti, pDataScadenzaDa, pDataScadenzaA, pModello, pPercentuale, pArrotondamento, pAll);
            }
            catch (CommunicationException cex)
            {
                using (TraceContext trace = new TraceContext())
                {
                    trace.TraceError(cex, TraceEventType.Warning);
                    return this.pfGetProxy(true).RPTElencoContrattiDaRinnovare(pIdStudio, pContratto, pOperatoreUsr, pClienti, pDataScadenzaDa, pDataScadenzaA, pModello, pPercentuale, pArrotondamento, pAll);
                }
            }
        }

        #endregion


    }
}
