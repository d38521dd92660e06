/*
 * Forwards each IStudioServices operation in this part of the class (template trees, subjects,
 * sequences, deadlines, practice templates, template import and export, approvals and the import
 * wizard) to the proxy returned by pfGetProxy. Arguments go to the proxy and results come back to
 * the caller unchanged. Every method has the same shape: it calls pfGetProxy(false) first. If that
 * call throws a CommunicationException, the method logs the exception as a warning inside a
 * TraceContext and repeats the same call once on pfGetProxy(true). Exceptions of any other type
 * from the first call, and every exception from the retry, are not caught here and reach the
 * caller.
 */
namespace VALLAREX.Cosmo.Runtime
{
    using System.CodeDom.Compiler;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Diagnostics;
    using System.ServiceModel;
    using System.ServiceModel.Configuration;
    using VALLAREX.Cosmo.Interop;
    using VALLAREX.Utils.Configuration;
    using VALLAREX.Utils.Trace;

    public partial class IStudioServices_wcfproxy : IStudioServices, IARKManagerDirezioneStudio, IDiagnosticsServices
    {
        // // // // // // // // // // // // // // // // // // // // // // // // //
        // IStudioServices Implementation

        public TemplateTreeDataTable GetTree(string pIdStudio, FiltroModelliQry pFmq)
        {
            // The first attempt passes false to pfGetProxy. The TemplateTreeDataTable the service
            // returns is handed back as is, with no null or empty check, so whatever table the
            // service built reaches the caller.
            try
            {
                return pfGetProxy(false).GetTree(pIdStudio, pFmq);
            }
            catch (CommunicationException ex)
            {
                // A TraceContext is created only on the failure path. The using block disposes it
                // whether the retry returns normally or throws.
                using (TraceContext tc = new TraceContext())
                {
                    // The first failure is recorded with TraceEventType.Warning before the retry.
                    // A failure of the retry is not traced in this method; it leaves the using
                    // block and propagates to the caller.
                    tc.TraceError(ex, TraceEventType.Warning);
                    // The retry differs from the first attempt only in passing true to pfGetProxy.
                    // The same pIdStudio and pFmq references are sent again, and there is exactly
                    // one retry: no loop and no delay.
                    return pfGetProxy(true).GetTree(pIdStudio, pFmq);
                }
            }
        }

        /// <summary>
        /// The result is an untyped ArrayList, so its element types are whatever the service
        /// serialises, and callers must cast each item themselves.
        /// </summary>
        public ArrayList GetTemplateTree(string pIdStudio, FiltroModelliQry pFmq)
        {
            try
            {
                return pfGetProxy(false).GetTemplateTree(pIdStudio, pFmq);
            }
            catch (CommunicationException ex)
            {
                // FaultException derives from CommunicationException, so a fault reported by the
                // service lands in this catch as well as a transport failure. Either one triggers
                // the same single retry.
                using (TraceContext tc = new TraceContext())
                {
                    tc.TraceError(ex, TraceEventType.Warning);
                    return pfGetProxy(true).GetTemplateTree(pIdStudio, pFmq);
                }
            }
        }

        /// <summary>
        /// pSeq is sent together with pidTema, pIdArgomento and pIdModello in one call. The bool
        /// result is the service's answer, passed through without interpretation.
        /// </summary>
        public bool UpdateSequenzaTree(string pidTema, string pIdArgomento, int pIdModello, int pSeq)
        {
            try
            {
                return pfGetProxy(false).UpdateSequenzaTree(pidTema, pIdArgomento, pIdModello, pSeq);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext tc = new TraceContext())
                {
                    // Worked case: if the first call throws a CommunicationException and the retry
                    // returns true, the caller receives true and no exception. The only sign of
                    // the first failure is this warning entry.
                    tc.TraceError(ex, TraceEventType.Warning);
                    return pfGetProxy(true).UpdateSequenzaTree(pidTema, pIdArgomento, pIdModello, pSeq);
                }
            }
        }

        /// <summary>
        /// The whole Argomento object is sent. The caller learns the outcome only from the returned
        /// bool, or from an exception escaping the retry.
        /// </summary>
        public bool DeleteArgomento(Argomento pArgomento)
        {
            try
            {
                return pfGetProxy(false).DeleteArgomento(pArgomento);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext tc = new TraceContext())
                {
                    tc.TraceError(ex, TraceEventType.Warning);
                    // On this path the same pArgomento instance is passed to the proxy a second
                    // time. Nothing here checks whether the first attempt had already been
                    // applied.
                    return pfGetProxy(true).DeleteArgomento(pArgomento);
                }
            }
        }

        /// <summary>
        /// The int returned by the service is passed back without any check, so zero or a negative
        /// value reaches the caller exactly as the service produced it.
        /// </summary>
        public int InsertArgomento(string pIdStudio, Argomento pArgomento)
        {
            try
            {
                return pfGetProxy(false).InsertArgomento(pIdStudio, pArgomento);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext tc = new TraceContext())
                {
                    tc.TraceError(ex, TraceEventType.Warning);
                    // The retry reuses both pIdStudio and the same pArgomento reference that the
                    // failed attempt was given.
                    return pfGetProxy(true).InsertArgomento(pIdStudio, pArgomento);
                }
            }
        }

        /// <summary>
        /// oldId travels separately from pArgomento, so the service receives the previous
        /// identifier and the updated object in a single request.
        /// </summary>
        public bool UpdateArgomento(string oldId, Argomento pArgomento)
        {
            try
            {
                return pfGetProxy(false).UpdateArgomento(oldId, pArgomento);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext tc = new TraceContext())
                {
                    tc.TraceError(ex, TraceEventType.Warning);
                    return pfGetProxy(true).UpdateArgomento(oldId, pArgomento);
                }
            }
        }

        /// <summary>
        /// pSortField reaches the service as given. This method neither sorts nor filters the
        /// returned SubjectTreeDataTable.
        /// </summary>
        public SubjectTreeDataTable GetArgomentiTree(string pIdStudio, FiltroModelliQry pFmq, SubjectTreeDataTable.SortFieldEnum pSortField)
        {
            try
            {
                return pfGetProxy(false).GetArgomentiTree(pIdStudio, pFmq, pSortField);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext tc = new TraceContext())
                {
                    tc.TraceError(ex, TraceEventType.Warning);
                    return pfGetProxy(true).GetArgomentiTree(pIdStudio, pFmq, pSortField);
                }
            }
        }

        /// <summary>
        /// pTabella picks an IdTabellaM value that is forwarded with the three id strings. The int
        /// result is not adjusted, and nothing is substituted when it is zero.
        /// </summary>
        public int getMaxSeq(IdTabellaM pTabella, string pIdStudio, string pIdTema, string pIdArg)
        {
            try
            {
                return pfGetProxy(false).getMaxSeq(pTabella, pIdStudio, pIdTema, pIdArg);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext tc = new TraceContext())
                {
                    tc.TraceError(ex, TraceEventType.Warning);
                    return pfGetProxy(true).getMaxSeq(pTabella, pIdStudio, pIdTema, pIdArg);
                }
            }
        }

        /// <summary>
        /// The four int arguments are forwarded in order: pIdModello, pIdAtt, pIdLav, pSeq.
        /// Swapping any two still compiles, because all four are int, so call sites must keep this
        /// order.
        /// </summary>
        public bool UpdateSequenzaLavoroModello(int pIdModello, int pIdAtt, int pIdLav, int pSeq)
        {
            try
            {
                return pfGetProxy(false).UpdateSequenzaLavoroModello(pIdModello, pIdAtt, pIdLav, pSeq);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext tc = new TraceContext())
                {
                    tc.TraceError(ex, TraceEventType.Warning);
                    return pfGetProxy(true).UpdateSequenzaLavoroModello(pIdModello, pIdAtt, pIdLav, pSeq);
                }
            }
        }

        /// <summary>
        /// This is the same pattern as the task-level update, with one id fewer: pIdModello, pIdAtt
        /// and the new pSeq.
        /// </summary>
        public bool UpdateSequenzaAttivitaModello(int pIdModello, int pIdAtt, int pSeq)
        {
            try
            {
                return pfGetProxy(false).UpdateSequenzaAttivitaModello(pIdModello, pIdAtt, pSeq);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext tc = new TraceContext())
                {
                    tc.TraceError(ex, TraceEventType.Warning);
                    return pfGetProxy(true).UpdateSequenzaAttivitaModello(pIdModello, pIdAtt, pSeq);
                }
            }
        }

        /// <summary>
        /// The result is typed only as ICollection, so callers can count and enumerate it but get
        /// no indexer or element type from this signature.
        /// </summary>
        public ICollection GetModelli(string pIdStudio, FiltroModelliQry.TypeEnum type)
        {
            try
            {
                return pfGetProxy(false).GetModelli(pIdStudio, type);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext tc = new TraceContext())
                {
                    tc.TraceError(ex, TraceEventType.Warning);
                    return pfGetProxy(true).GetModelli(pIdStudio, type);
                }
            }
        }

        /// <summary>
        /// The returned Lavoro comes straight from the proxy. pTipoPivot is a
        /// Modello.DeadLineReferenceTypeEnum value passed through without validation.
        /// </summary>
        public VALLAREX.Cosmo.Interop.StrutturaModelloPratica.Lavoro GetPivot(int pTemplateId, int pActivityId, VALLAREX.Cosmo.Interop.StrutturaModelloPratica.Modello.DeadLineReferenceTypeEnum pTipoPivot)
        {
            try
            {
                return pfGetProxy(false).GetPivot(pTemplateId, pActivityId, pTipoPivot);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext tc = new TraceContext())
                {
                    tc.TraceError(ex, TraceEventType.Warning);
                    return pfGetProxy(true).GetPivot(pTemplateId, pActivityId, pTipoPivot);
                }
            }
        }

        /// <summary>
        /// The DataTable from the service is returned directly. Its columns and row count are
        /// defined entirely by the service.
        /// </summary>
        public DataTable GetScadenzePratiche(int idModPratica)
        {
            try
            {
                return pfGetProxy(false).GetScadenzePratiche(idModPratica);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext tc = new TraceContext())
                {
                    tc.TraceError(ex, TraceEventType.Warning);
                    return pfGetProxy(true).GetScadenzePratiche(idModPratica);
                }
            }
        }

        /// <summary>
        /// This takes a single int key and returns the service's DataTable unchanged; no caching
        /// happens here, so each call goes to the service.
        /// </summary>
        public DataTable GetScadenzeModello(int pIdModello)
        {
            try
            {
                return pfGetProxy(false).GetScadenzeModello(pIdModello);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext tc = new TraceContext())
                {
                    tc.TraceError(ex, TraceEventType.Warning);
                    return pfGetProxy(true).GetScadenzeModello(pIdModello);
                }
            }
        }

        /// <summary>
        /// The idPratica value is forwarded untouched. An empty table and a populated one are
        /// treated the same here.
        /// </summary>
        public DataTable GetPraticheAnnidate(int idPratica)
        {
            try
            {
                return pfGetProxy(false).GetPraticheAnnidate(idPratica);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext tc = new TraceContext())
                {
                    tc.TraceError(ex, TraceEventType.Warning);
                    return pfGetProxy(true).GetPraticheAnnidate(idPratica);
                }
            }
        }

        /// <summary>
        /// The ArScad list is sent in full in one call. On the retry path the same ArScad reference
        /// is passed again.
        /// </summary>
        public bool PopolaScadenze(ArrayList ArScad)
        {
            try
            {
                return pfGetProxy(false).PopolaScadenze(ArScad);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext tc = new TraceContext())
                {
                    tc.TraceError(ex, TraceEventType.Warning);
                    // Only the bool from the retry is returned; the failed first attempt
                    // contributes no result.
                    return pfGetProxy(true).PopolaScadenze(ArScad);
                }
            }
        }

        /// <summary>
        /// pLavori carries the query criteria as a LavoriInScadenzaQry object. This method reads
        /// none of its fields and only forwards it.
        /// </summary>
        public DataTable GetPraticheScadRicalcolo(LavoriInScadenzaQry pLavori)
        {
            try
            {
                return pfGetProxy(false).GetPraticheScadRicalcolo(pLavori);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext tc = new TraceContext())
                {
                    tc.TraceError(ex, TraceEventType.Warning);
                    return pfGetProxy(true).GetPraticheScadRicalcolo(pLavori);
                }
            }
        }

        /// <summary>
        /// DtScad and pPratica go together in one request. The bool from the service is the only
        /// success signal the caller gets.
        /// </summary>
        public bool UpdateDateScad(DataTable DtScad, Pratica pPratica)
        {
            try
            {
                return pfGetProxy(false).UpdateDateScad(DtScad, pPratica);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext tc = new TraceContext())
                {
                    tc.TraceError(ex, TraceEventType.Warning);
                    return pfGetProxy(true).UpdateDateScad(DtScad, pPratica);
                }
            }
        }

        /// <summary>
        /// This variant also sends studioId and operatorUsername ahead of DtScad and pPratica, in
        /// that order, on both attempts.
        /// </summary>
        public bool UpdateDateScadRicalcolo(string studioId, string operatorUsername, DataTable DtScad, Pratica pPratica)
        {
            try
            {
                return pfGetProxy(false).UpdateDateScadRicalcolo(studioId,operatorUsername,DtScad, pPratica);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext tc = new TraceContext())
                {
                    tc.TraceError(ex, TraceEventType.Warning);
                    return pfGetProxy(true).UpdateDateScadRicalcolo(studioId, operatorUsername, DtScad, pPratica);
                }
            }
        }

        /// <summary>
        /// pIdModelloRif is the only input. The DataTable the service builds is returned as is.
        /// </summary>
        public DataTable GetModelliAttivitaLavoriStudioDaModelloRif(int pIdModelloRif)
        {
            try
            {
                return pfGetProxy(false).GetModelliAttivitaLavoriStudioDaModelloRif(pIdModelloRif);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext tc = new TraceContext())
                {
                    tc.TraceError(ex, TraceEventType.Warning);
                    return pfGetProxy(true).GetModelliAttivitaLavoriStudioDaModelloRif(pIdModelloRif);
                }
            }
        }

        #region TemplateImportExport Methods

        /// <summary>
        /// The export is a single round trip, and the TemplateImportExportCheck object the service
        /// fills is returned whole. A failure on the retry propagates, so no partial result is
        /// returned from this method.
        /// </summary>
        public TemplateImportExportCheck TemplateBinaryExport(string pIdStudio, string operatorUsername, TemplateExportSelection pParam)
        {
            try
            {
                return pfGetProxy(false).TemplateBinaryExport(pIdStudio, operatorUsername, pParam);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext tc = new TraceContext())
                {
                    tc.TraceError(ex, TraceEventType.Warning);
                    return pfGetProxy(true).TemplateBinaryExport(pIdStudio, operatorUsername, pParam);
                }
            }
        }

        /// <summary>
        /// pData carries the TemplateImportExport content. The TemplateImportResultAndContent
        /// returned by the service is passed back without inspection.
        /// </summary>
        public TemplateImportResultAndContent TemplateBinaryCheck(string pIdStudio, string operatorUsername, TemplateImportExport pData)
        {
            try
            {
                return pfGetProxy(false).TemplateBinaryCheck(pIdStudio, operatorUsername, pData);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext tc = new TraceContext())
                {
                    tc.TraceError(ex, TraceEventType.Warning);
                    // On the retry the same pData instance is sent again, so large payloads cross
                    // the channel twice when the first attempt fails.
                    return pfGetProxy(true).TemplateBinaryCheck(pIdStudio, operatorUsername, pData);
                }
            }
        }

        #endregion

        #region Approvals Methods

        /// <summary>
        /// The ArrayList named list is forwarded with the studio and operator ids. The
        /// MovementExcludeResult is returned as the service produced it.
        /// </summary>
        public MovementExcludeResult MovementExcludeSet(string pIdStudio, string pOperatorId, ArrayList list)
        {
            try
            {
                return pfGetProxy(false).MovementExcludeSet(pIdStudio, pOperatorId, list);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext tc = new TraceContext())
                {
                    tc.TraceError(ex, TraceEventType.Warning);
                    return pfGetProxy(true).MovementExcludeSet(pIdStudio, pOperatorId, list);
                }
            }
        }

        /// <summary>
        /// draftId is placed between pOperatorId and list. The single ResultItem from the service
        /// is the whole outcome.
        /// </summary>
        public ResultItem MovementExcludeFromDraftSet(string pIdStudio, string pOperatorId, int draftId, ArrayList list)
        {
            try
            {
                return pfGetProxy(false).MovementExcludeFromDraftSet(pIdStudio, pOperatorId, draftId, list);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext tc = new TraceContext())
                {
                    tc.TraceError(ex, TraceEventType.Warning);
                    return pfGetProxy(true).MovementExcludeFromDraftSet(pIdStudio, pOperatorId, draftId, list);
                }
            }
        }

        #endregion

        #region Wizard
        /// <summary>
        /// pFlag is sent as a plain string, and the string the service returns is passed back; null
        /// or empty values are not handled specially.
        /// </summary>
        public string GetProgressionWizardImportMov(string pFlag)
        {
            try
            {
                return pfGetProxy(false).GetProgressionWizardImportMov(pFlag);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext tc = new TraceContext())
                {
                    tc.TraceError(ex, TraceEventType.Warning);
                    return pfGetProxy(true).GetProgressionWizardImportMov(pFlag);
                }
            }
        }

        /// <summary>
        /// _movimenti is forwarded as an ArrayList, and the service's ArrayList result is returned
        /// without copying or checking its items.
        /// </summary>
        public ArrayList WriteMovFromWizard(string pIdStudio, string pOperatore, ArrayList _movimenti)
        {
            try
            {
                return pfGetProxy(false).WriteMovFromWizard(pIdStudio, pOperatore, _movimenti);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext tc = new TraceContext())
                {
                    tc.TraceError(ex, TraceEventType.Warning);
                    // The retry resends the same _movimenti reference under the same pIdStudio and
                    // pOperatore.
                    return pfGetProxy(true).WriteMovFromWizard(pIdStudio, pOperatore, _movimenti);
                }
            }
        }
        #endregion

        /// <summary>
        /// idPratica and pIdAtt are forwarded in order, and an untyped ArrayList comes back from
        /// the service.
        /// </summary>
        public ArrayList GetAttivitaModello(int idPratica, int pIdAtt)
        {
            try
            {
                return pfGetProxy(false).GetAttivitaModello(idPratica, pIdAtt);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext tc = new TraceContext())
                {
                    tc.TraceError(ex, TraceEventType.Warning);
                    return pfGetProxy(true).GetAttivitaModello(idPratica, pIdAtt);
                }
            }
        }

        /// <summary>
        /// This adds pIdLavoro after the two ids used by GetAttivitaModello and otherwise behaves
        /// the same way.
        /// </summary>
        public ArrayList GetLavoroModello(int idPratica, int pIdAtt, int pIdLavoro)
        {
            try
            {
                return pfGetProxy(false).GetLavoroModello(idPratica, pIdAtt, pIdLavoro);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext tc = new TraceContext())
                {
                    tc.TraceError(ex, TraceEventType.Warning);
                    return pfGetProxy(true).GetLavoroModello(idPratica, pIdAtt, pIdLavoro);
                }
            }
        }
        /// <summary>
        /// This returns an ArrayList, while GetModelliPraticheDt below takes the same two arguments
        /// and returns a DataTable; each makes its own service call.
        /// </summary>
        public ArrayList GetModelliPratiche(string pStudio, int idPratica)
        {
            try
            {
                return pfGetProxy(false).GetModelliPratiche(pStudio, idPratica);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext tc = new TraceContext())
                {
                    tc.TraceError(ex, TraceEventType.Warning);
                    return pfGetProxy(true).GetModelliPratiche(pStudio, idPratica);
                }
            }
        }

        /// <summary>
        /// This is the DataTable form of GetModelliPratiche. Its arguments and retry behaviour are
        /// identical.
        /// </summary>
        public DataTable GetModelliPraticheDt(string pStudio, int idPratica)
        {
            try
            {
                return pfGetProxy(false).GetModelliPraticheDt(pStudio, idPratica);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext tc = new TraceContext())
                {
                    tc.TraceError(ex, TraceEventType.Warning);
                    return pfGetProxy(true).GetModelliPraticheDt(pStudio, idPratica);
                }
            }
        }

        /// <summary>
        /// pName is passed through unchanged. This method does no trimming, matching or filtering
        /// by name; that work is left to the service.
        /// </summary>
        public DataTable GetModelliPraticheByName(string pIdStudio, string pName)
        {
            try
            {
                return pfGetProxy(false).GetModelliPraticheByName(pIdStudio, pName);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext tc = new TraceContext())
                {
                    tc.TraceError(ex, TraceEventType.Warning);
                    return pfGetProxy(true).GetModelliPraticheByName(pIdStudio, pName);
                }
            }
        }

        /// <summary>
        /// The int returned for the inserted Modello comes straight from the service. The retry
        /// sends the same pModelloPratica object again.
        /// </summary>
        public int TemplateStudioInsert(string pIdStudio, VALLAREX.Cosmo.Interop.StrutturaModelloPratica.Modello pModelloPratica)
        {
            try
            {
                return pfGetProxy(false).TemplateStudioInsert(pIdStudio, pModelloPratica);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext tc = new TraceContext())
                {
                    tc.TraceError(ex, TraceEventType.Warning);
                    return pfGetProxy(true).TemplateStudioInsert(pIdStudio, pModelloPratica);
                }
            }
        }

        /// <summary>
        /// idstudio, the Lavoro object and pTipoPivot are sent together, and the service's int
        /// result is returned unchanged.
        /// </summary>
        public int InsertModelloLavoro(string idstudio, VALLAREX.Cosmo.Interop.StrutturaModelloPratica.Lavoro pModelloLavoro, VALLAREX.Cosmo.Interop.StrutturaModelloPratica.Modello.DeadLineReferenceTypeEnum pTipoPivot)
        {
            try
            {
                return pfGetProxy(false).InsertModelloLavoro(idstudio, pModelloLavoro, pTipoPivot);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext tc = new TraceContext())
                {
                    tc.TraceError(ex, TraceEventType.Warning);
                    return pfGetProxy(true).InsertModelloLavoro(idstudio, pModelloLavoro, pTipoPivot);
                }
            }
        }

        /// <summary>
        /// Only the Attivita object is sent, with no studio id, unlike the other insert methods
        /// here.
        /// </summary>
        public int InsertModelloAttivita(VALLAREX.Cosmo.Interop.StrutturaModelloPratica.Attivita pModelloAtt)
        {
            try
            {
                return pfGetProxy(false).InsertModelloAttivita(pModelloAtt);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext tc = new TraceContext())
                {
                    tc.TraceError(ex, TraceEventType.Warning);
                    return pfGetProxy(true).InsertModelloAttivita(pModelloAtt);
                }
            }
        }

        /// <summary>
        /// This sends the whole activity tree in one call: pTemplateActivity, pTemplateTaskList,
        /// pTipoPivot and pInsertModelloAttivitaTreeParams. The service's int is returned as is.
        /// </summary>
        public int InsertModelloAttivitaTree(string pIdStudio, ModelloAttivitaCopy pTemplateActivity, ArrayList pTemplateTaskList, VALLAREX.Cosmo.Interop.StrutturaModelloPratica.Modello.DeadLineReferenceTypeEnum pTipoPivot, InsertModelloAttivitaTreeParams pInsertModelloAttivitaTreeParams)
        {
            try
            {
                return pfGetProxy(false).InsertModelloAttivitaTree(pIdStudio, pTemplateActivity, pTemplateTaskList, pTipoPivot, pInsertModelloAttivitaTreeParams);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext tc = new TraceContext())
                {
                    tc.TraceError(ex, TraceEventType.Warning);
                    // The retry reuses all five references, including the same pTemplateTaskList
                    // list object.
                    return pfGetProxy(true).InsertModelloAttivitaTree(pIdStudio, pTemplateActivity, pTemplateTaskList, pTipoPivot, pInsertModelloAttivitaTreeParams);
                }
            }
        }

        /// <summary>
        /// pLav and pTipoPivot are forwarded, and the DataTable the service returns is handed back
        /// unchanged.
        /// </summary>
        public DataTable ControlPivot(VALLAREX.Cosmo.Interop.StrutturaModelloPratica.Lavoro pLav, VALLAREX.Cosmo.Interop.StrutturaModelloPratica.Modello.DeadLineReferenceTypeEnum pTipoPivot)
        {
            try
            {
                return pfGetProxy(false).ControlPivot(pLav, pTipoPivot);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext tc = new TraceContext())
                {
                    tc.TraceError(ex, TraceEventType.Warning);
                    return pfGetProxy(true).ControlPivot(pLav, pTipoPivot);
                }
            }
        }
        /// <summary>
        /// This accepts any ILavoroPivot implementation and forwards it as is, leaving
        /// serialisation of the concrete type to the WCF channel.
        /// </summary>
        public bool UpdateGerarchia(ILavoroPivot pModelloLavoro, VALLAREX.Cosmo.Interop.StrutturaModelloPratica.Modello.DeadLineReferenceTypeEnum pTipoPivot)
        {
            try
            {
                return pfGetProxy(false).UpdateGerarchia(pModelloLavoro, pTipoPivot);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext tc = new TraceContext())
                {
                    tc.TraceError(ex, TraceEventType.Warning);
                    return pfGetProxy(true).UpdateGerarchia(pModelloLavoro, pTipoPivot);
                }
            }
        }

        /// <summary>
        /// This forwards only pIdModello. The service decides the bool, and this method adds no
        /// caching.
        /// </summary>
        public bool IsNested(int pIdModello)
        {
            try
            {
                return pfGetProxy(false).IsNested(pIdModello);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext tc = new TraceContext())
                {
                    tc.TraceError(ex, TraceEventType.Warning);
                    return pfGetProxy(true).IsNested(pIdModello);
                }
            }
        }

        /// <summary>
        /// This mirrors InsertModelloLavoro in its argument order, but returns the service's bool
        /// rather than an int.
        /// </summary>
        public bool UpdateModelloLavoro(string idstudio, VALLAREX.Cosmo.Interop.StrutturaModelloPratica.Lavoro pModelloLavoro, VALLAREX.Cosmo.Interop.StrutturaModelloPratica.Modello.DeadLineReferenceTypeEnum pTipoPivot)
        {
            try
            {
                return pfGetProxy(false).UpdateModelloLavoro(idstudio, pModelloLavoro, pTipoPivot);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext tc = new TraceContext())
                {
                    tc.TraceError(ex, TraceEventType.Warning);
                    return pfGetProxy(true).UpdateModelloLavoro(idstudio, pModelloLavoro, pTipoPivot);
                }
            }
        }

        /// <summary>
        /// insertNewIfChanged is passed through untouched. How it affects the update is decided by
        /// the service, not by this method.
        /// </summary>
        public bool TemplateAltIndexUpdate(string idstudio, VALLAREX.Cosmo.Interop.StrutturaModelloPratica.Lavoro pModelloLavoro, bool insertNewIfChanged)
        {
            try
            {
                return pfGetProxy(false).TemplateAltIndexUpdate(idstudio, pModelloLavoro, insertNewIfChanged);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext tc = new TraceContext())
                {
                    tc.TraceError(ex, TraceEventType.Warning);
                    return pfGetProxy(true).TemplateAltIndexUpdate(idstudio, pModelloLavoro, insertNewIfChanged);
                }
            }
        }

        /// <summary>
        /// This sends only the Attivita object. As with InsertModelloAttivita, no studio id travels
        /// with it.
        /// </summary>
        public bool UpdateModelloAttivita(VALLAREX.Cosmo.Interop.StrutturaModelloPratica.Attivita pModelloAttivita)
        {
            try
            {
                return pfGetProxy(false).UpdateModelloAttivita(pModelloAttivita);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext tc = new TraceContext())
                {
                    tc.TraceError(ex, TraceEventType.Warning);
                    return pfGetProxy(true).UpdateModelloAttivita(pModelloAttivita);
                }
            }
        }

        /// <summary>
        /// pModelloPratica and updatePar travel together, and the service's bool is returned. As
        /// everywhere in this class, only a CommunicationException triggers the single retry.
        /// </summary>
        public bool UpdateModelloPratica(VALLAREX.Cosmo.Interop.StrutturaModelloPratica.Modello pModelloPratica, ModelloPraticaUpdateParams updatePar)
        {
            try
            {
                return pfGetProxy(false).UpdateModelloPratica(pModelloPratica, updatePar);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext tc = new TraceContext())
                {
                    tc.TraceError(ex, TraceEventType.Warning);
                    return pfGetProxy(true).UpdateModelloPratica(pModelloPratica, updatePar);
                }
            }
        }
    }




}
