/*
 * Passes calendar, alias, draft, billing-file, studio-configuration, agenda-hierarchy and
 * permission calls on to the service object that pfGetProxy returns, with every argument
 * unchanged. Each method first calls pfGetProxy(false) and invokes the operation of the same name.
 * If that call throws a CommunicationException, the method logs the exception as a warning inside
 * a new TraceContext and repeats the call once on the object from pfGetProxy(true). No state is
 * kept here, so what the two pfGetProxy arguments select is decided elsewhere in the class. A
 * failure of the second call is not caught, so each invocation makes at most two remote calls.
 */
using System;
using System.ServiceModel;
using System.Diagnostics;
using VALLAREX.Cosmo.Interop;
using VALLAREX.Utils.Trace;

namespace VALLAREX.Cosmo.Runtime
{
    public partial class IStudioServices_wcfproxy
        : IStudioServices
        , IARKManagerDirezioneStudio
        , IDiagnosticsServices
    {
        /// <summary>
        /// The service result comes back typed as Object, and nothing here converts it, so callers
        /// must cast it to the concrete type the service sends.
        /// </summary>
        public Object BillingQueryExchangeFiles(System.String pIdStudio, VALLAREX.Cosmo.Interop.BillingInterchangeFilesQuery pQuery)
        {
            // The try covers only the first remote call. The fallback call runs inside the catch
            // block, so any exception it throws leaves the method directly and reaches the caller.
            try
            {
                // pfGetProxy(false) is evaluated on every invocation, and this method keeps no
                // proxy reference of its own between calls.
                return pfGetProxy(false).BillingQueryExchangeFiles(pIdStudio, pQuery);
            }
            catch (CommunicationException cex)
            {
                // Only CommunicationException and its subclasses reach this handler. In WCF that
                // includes FaultException, so a fault returned by the service also causes the
                // second attempt. A TimeoutException does not derive from CommunicationException,
                // so a timeout leaves the method without a second attempt.
                using (TraceContext tcontext = new TraceContext())
                {
                    // The first exception is recorded at Warning level instead of being rethrown.
                    // If the second call also fails, only the second exception reaches the caller,
                    // and this trace entry is the only record of the first failure.
                    tcontext.TraceError(cex, TraceEventType.Warning);
                    // The second attempt sits inside the using block, so the TraceContext is
                    // disposed only after this call returns or throws.
                    return pfGetProxy(true).BillingQueryExchangeFiles(pIdStudio, pQuery);
                }
            }

        } // BillingQueryExchangeFiles

        /// <summary>
        /// Returns the untyped ArrayList from the service as it is. The element type is whatever
        /// the remote side puts in the list, and nothing here checks it.
        /// </summary>
        public System.Collections.ArrayList AliasDefinitionGet(System.String pIdStudio, System.String pIdOperatoreConnesso)
        {
            try
            {
                // The operator id passes through untouched and is sent again, identical, if the
                // second attempt runs.
                return pfGetProxy(false).AliasDefinitionGet(pIdStudio, pIdOperatoreConnesso);
            }
            catch (CommunicationException cex)
            {
                using (TraceContext tcontext = new TraceContext())
                {
                    tcontext.TraceError(cex, TraceEventType.Warning);
                    return pfGetProxy(true).AliasDefinitionGet(pIdStudio, pIdOperatoreConnesso);
                }
            }

        } // AliasDefinitionGet

        /// <summary>
        /// Takes the same AliasQry argument as GetUsedAliases below. The two methods differ only in
        /// the remote operation they invoke.
        /// </summary>
        public System.Collections.ICollection GetAliases(System.String pIdStudio, VALLAREX.Cosmo.Interop.AliasQry pAliasQry)
        {
            try
            {
                // A null pAliasQry is not checked here and is forwarded to the service as is.
                return pfGetProxy(false).GetAliases(pIdStudio, pAliasQry);
            }
            catch (CommunicationException cex)
            {
                using (TraceContext tcontext = new TraceContext())
                {
                    tcontext.TraceError(cex, TraceEventType.Warning);
                    return pfGetProxy(true).GetAliases(pIdStudio, pAliasQry);
                }
            }

        } // GetAliases

        /// <summary>
        /// Follows the same two-attempt pattern as GetAliases, with the same query object reused
        /// unchanged for both calls.
        /// </summary>
        public System.Collections.ICollection GetUsedAliases(System.String pIdStudio, VALLAREX.Cosmo.Interop.AliasQry pAliasQry)
        {
            try
            {
                return pfGetProxy(false).GetUsedAliases(pIdStudio, pAliasQry);
            }
            catch (CommunicationException cex)
            {
                using (TraceContext tcontext =new TraceContext())
                {
                    tcontext.TraceError(cex, TraceEventType.Warning);
                    return pfGetProxy(true).GetUsedAliases(pIdStudio, pAliasQry);
                }
            }
        }


        /// <summary>
        /// Returns nothing, so success is signalled only by the absence of an exception. The second
        /// attempt sends the same list again, and nothing here checks whether the first attempt had
        /// already applied the change.
        /// </summary>
        public void SetAliases(System.String pIdStudio, System.Collections.ArrayList lstAliasQry)
        {
            try
            {
                // The same ArrayList instance is handed to both attempts, so any change made to it
                // before the failure is what the second call sends.
                pfGetProxy(false).SetAliases(pIdStudio, lstAliasQry);
            }
            catch (CommunicationException cex)
            {
                using (TraceContext tcontext = new TraceContext())
                {
                    tcontext.TraceError(cex, TraceEventType.Warning);
                    // An exception from this second call propagates to the caller, so the caller
                    // cannot tell whether either attempt took effect.
                    pfGetProxy(true).SetAliases(pIdStudio, lstAliasQry);
                }
            }
        } // SetAliases
        /// <summary>
        /// Same resend behaviour as SetAliases, but aimed at a different remote operation with the
        /// same parameter shape.
        /// </summary>
        public void SetAliasValues(System.String pIdStudio, System.Collections.ArrayList lstAliasQry)
        {
            try
            {
                pfGetProxy(false).SetAliasValues(pIdStudio, lstAliasQry);
            }
            catch (CommunicationException cex)
            {
                using (TraceContext tcontext = new TraceContext())
                {
                    tcontext.TraceError(cex, TraceEventType.Warning);
                    pfGetProxy(true).SetAliasValues(pIdStudio, lstAliasQry);
                }
            }
        } // SetAliasValues

        /// <summary>
        /// All four arguments are forwarded in the same order on both attempts. The returned
        /// RIMovimentoStatusUpdateTime is handed back without inspection.
        /// </summary>
        public VALLAREX.Cosmo.Interop.RIMovimentoStatusUpdateTime UpdateTimeTemplate(System.String pIdStudio, System.String pIdOperatoreConnesso, VALLAREX.Cosmo.Interop.UpdateTimeQuery query, VALLAREX.Cosmo.Interop.UpdateTimeTestParams pParams)
        {
            try
            {
                return pfGetProxy(false).UpdateTimeTemplate(pIdStudio, pIdOperatoreConnesso, query, pParams);
            }
            catch (CommunicationException cex)
            {
                using (TraceContext tcontext = new TraceContext())
                {
                    tcontext.TraceError(cex, TraceEventType.Warning);
                    return pfGetProxy(true).UpdateTimeTemplate(pIdStudio, pIdOperatoreConnesso, query, pParams);
                }
            }
        } // UpdateTimeTemplate

        /// <summary>
        /// Takes a username rather than an operator id, and passes it through in the same position
        /// on both attempts.
        /// </summary>
        public VALLAREX.Cosmo.Interop.ResultItem CheckParcellazioneExpReadFile(System.String pIdStudio, System.String pUsername, VALLAREX.Cosmo.Interop.CheckParcellazioneExpQry pQry)
        {
            try
            {
                // A ResultItem describing a failure is returned to the caller as a normal result.
                // Only a thrown CommunicationException leads to the second call.
                return pfGetProxy(false).CheckParcellazioneExpReadFile(pIdStudio, pUsername, pQry);
            }
            catch (CommunicationException cex)
            {
                using (TraceContext tcontext = new TraceContext())
                {
                    tcontext.TraceError(cex, TraceEventType.Warning);
                    return pfGetProxy(true).CheckParcellazioneExpReadFile(pIdStudio, pUsername, pQry);
                }
            }

        } // CheckParcellazioneExpReadFile

        /// <summary>
        /// The draft grouping and its row grouping are forwarded as two separate objects, in that
        /// order, to both attempts.
        /// </summary>
        public VALLAREX.Cosmo.Interop.ResultItem RaggruppaMovimenti(System.String pIdStudio, System.String pIdOperatoreConnesso, VALLAREX.Cosmo.Interop.BozzaRaggruppamento pBozzaRaggruppamento, VALLAREX.Cosmo.Interop.RaggruppamentoRighiBozza pRaggruppamentoRighiBozza)
        {
            try
            {
                return pfGetProxy(false).RaggruppaMovimenti(pIdStudio, pIdOperatoreConnesso, pBozzaRaggruppamento, pRaggruppamentoRighiBozza);
            }
            catch (CommunicationException cex)
            {
                using (TraceContext tcontext = new TraceContext())
                {
                    tcontext.TraceError(cex, TraceEventType.Warning);
                    return pfGetProxy(true).RaggruppaMovimenti(pIdStudio, pIdOperatoreConnesso, pBozzaRaggruppamento, pRaggruppamentoRighiBozza);
                }
            }

        } // RaggruppaMovimenti

        /// <summary>
        /// Six arguments, including the enum pStato and the pSetExternalId object, are forwarded
        /// unchanged. The second attempt uses the identical values, so a state update is requested
        /// twice when the first call fails with a CommunicationException.
        /// </summary>
        public VALLAREX.Cosmo.Interop.ResultItem UpdateStatoRigoBozza(System.String pIdStudio, System.String pUsername, VALLAREX.Cosmo.Interop.IRigoBozzaStato pRigoDB, VALLAREX.Cosmo.Interop.IParcellazioneAppRetData pRigoFile, VALLAREX.Cosmo.Interop.StatoRigoBozzaEnum pStato, VALLAREX.Cosmo.Interop.SetExternalId pSetExternalId)
        {
            try
            {
                return pfGetProxy(false).UpdateStatoRigoBozza(pIdStudio, pUsername, pRigoDB, pRigoFile, pStato, pSetExternalId);
            }
            catch (CommunicationException cex)
            {
                using (TraceContext tcontext = new TraceContext())
                {
                    tcontext.TraceError(cex, TraceEventType.Warning);
                    return pfGetProxy(true).UpdateStatoRigoBozza(pIdStudio, pUsername, pRigoDB, pRigoFile, pStato, pSetExternalId);
                }
            }

        } // UpdateStatoRigoBozza

        /// <summary>
        /// Needs only the studio id, which is the single value sent on both attempts.
        /// </summary>
        public VALLAREX.Cosmo.Interop.ResultItem HealRigoBozzaStatus(System.String pIdStudio)
        {
            try
            {
                return pfGetProxy(false).HealRigoBozzaStatus(pIdStudio);
            }
            catch (CommunicationException cex)
            {
                using (TraceContext tcontext = new TraceContext())
                {
                    tcontext.TraceError(cex, TraceEventType.Warning);
                    return pfGetProxy(true).HealRigoBozzaStatus(pIdStudio);
                }
            }

        } // HealRigoBozzaStatus

        /// <summary>
        /// The second attempt sends the same file list again, with nothing here tracking which
        /// files the first attempt may already have handled. The per-file outcome comes back in the
        /// ResultItemList.
        /// </summary>
        public VALLAREX.Cosmo.Interop.ResultItemList BillingRemoveExchangeFiles(System.String pIdStudio, System.String pUsername, VALLAREX.Cosmo.Interop.ListString files)
        {
            try
            {
                return pfGetProxy(false).BillingRemoveExchangeFiles(pIdStudio, pUsername, files);
            }
            catch (CommunicationException cex)
            {
                using (TraceContext tcontext = new TraceContext())
                {
                    tcontext.TraceError(cex, TraceEventType.Warning);
                    return pfGetProxy(true).BillingRemoveExchangeFiles(pIdStudio, pUsername, files);
                }
            }

        } // BillingRemoveExchangeFiles

        /// <summary>
        /// Returns the service's DataTable directly, so its columns and rows are whatever the
        /// remote side produces.
        /// </summary>
        public System.Data.DataTable MovsInMoreThanOneDraftGet(System.String pIdStudio)
        {
            try
            {
                return pfGetProxy(false).MovsInMoreThanOneDraftGet(pIdStudio);
            }
            catch (CommunicationException cex)
            {
                using (TraceContext tcontext = new TraceContext())
                {
                    tcontext.TraceError(cex, TraceEventType.Warning);
                    return pfGetProxy(true).MovsInMoreThanOneDraftGet(pIdStudio);
                }
            }

        } // MovsInMoreThanOneDraftGet

        /// <summary>
        /// The two Int32 ids are passed by value, so both attempts receive exactly the same
        /// numbers.
        /// </summary>
        public VALLAREX.Cosmo.Interop.ResultItemAnnullaMovimentiBozza MovsInMoreThanOneDrafRemove(System.String pIdStudio, System.Int32 pIdBozza, System.Int32 pIdRigoBozza)
        {
            try
            {
                return pfGetProxy(false).MovsInMoreThanOneDrafRemove(pIdStudio, pIdBozza, pIdRigoBozza);
            }
            catch (CommunicationException cex)
            {
                using (TraceContext tcontext = new TraceContext())
                {
                    tcontext.TraceError(cex, TraceEventType.Warning);
                    return pfGetProxy(true).MovsInMoreThanOneDrafRemove(pIdStudio, pIdBozza, pIdRigoBozza);
                }
            }

        } // MovsInMoreThanOneDrafRemove

        /// <summary>
        /// pForceGeneration is forwarded as given. It is not changed between the first call and the
        /// second.
        /// </summary>
        public VALLAREX.Cosmo.Interop.DraftGenerateAndFinalizeResult DraftGenerateAndFinalize(System.String pIdStudio, System.String pIdOperatoreConnesso, VALLAREX.Cosmo.Interop.BozzaSelection4Gen pGenBozza, System.Boolean pForceGeneration)
        {
            try
            {
                return pfGetProxy(false).DraftGenerateAndFinalize(pIdStudio, pIdOperatoreConnesso, pGenBozza, pForceGeneration);
            }
            catch (CommunicationException cex)
            {
                using (TraceContext tcontext = new TraceContext())
                {
                    tcontext.TraceError(cex, TraceEventType.Warning);
                    return pfGetProxy(true).DraftGenerateAndFinalize(pIdStudio, pIdOperatoreConnesso, pGenBozza, pForceGeneration);
                }
            }

        } // DraftGenerateAndFinalize

        /// <summary>
        /// The command string and the Hashtable of parameters are passed through without
        /// validation. The same Hashtable instance is given to both attempts.
        /// </summary>
        public VALLAREX.Cosmo.Interop.ResultItem ParcellazioneDiagnostic(System.String pIdStudio, System.String pUsername, System.String command, System.Collections.Hashtable prms)
        {
            try
            {
                return pfGetProxy(false).ParcellazioneDiagnostic(pIdStudio, pUsername, command, prms);
            }
            catch (CommunicationException cex)
            {
                using (TraceContext tcontext = new TraceContext())
                {
                    tcontext.TraceError(cex, TraceEventType.Warning);
                    return pfGetProxy(true).ParcellazioneDiagnostic(pIdStudio, pUsername, command, prms);
                }
            }

        } // ParcellazioneDiagnostic

        /// <summary>
        /// The return type is written without a namespace and resolves through the
        /// VALLAREX.Cosmo.Interop using directive. It is the same type that
        /// GetConfigurazioneGestioneStudioEx returns.
        /// </summary>
        public ConfigurazioneGestioneStudio GetConfigurazioneGestioneStudio(System.String pIdStudio)
        {
            try
            {
                return pfGetProxy(false).GetConfigurazioneGestioneStudio(pIdStudio);
            }
            catch (CommunicationException cex)
            {
                using (TraceContext tcontext = new TraceContext())
                {
                    tcontext.TraceError(cex, TraceEventType.Warning);
                    return pfGetProxy(true).GetConfigurazioneGestioneStudio(pIdStudio);
                }
            }

        } // GetConfigurazioneGestioneStudio

        /// <summary>
        /// The extended variant adds a GetStudioConfigurationParams argument and otherwise follows
        /// the same two-attempt path.
        /// </summary>
        public VALLAREX.Cosmo.Interop.ConfigurazioneGestioneStudio GetConfigurazioneGestioneStudioEx(System.String pIdStudio, VALLAREX.Cosmo.Interop.GetStudioConfigurationParams pParams)
        {
            try
            {
                return pfGetProxy(false).GetConfigurazioneGestioneStudioEx(pIdStudio, pParams);
            }
            catch (CommunicationException cex)
            {
                using (TraceContext tcontext = new TraceContext())
                {
                    tcontext.TraceError(cex, TraceEventType.Warning);
                    return pfGetProxy(true).GetConfigurazioneGestioneStudioEx(pIdStudio, pParams);
                }
            }

        } // GetConfigurazioneGestioneStudioEx

        /// <summary>
        /// Takes no studio id; only the configuration object is sent.
        /// </summary>
        public bool SetConfigurazioneGestioneStudio(VALLAREX.Cosmo.Interop.ConfigurazioneGestioneStudio pConfigurazioneGestioneStudio)
        {
            try
            {
                // A false result from the service is returned as is and is not retried. Only a
                // CommunicationException triggers the call on pfGetProxy(true).
                return pfGetProxy(false).SetConfigurazioneGestioneStudio(pConfigurazioneGestioneStudio);
            }
            catch (CommunicationException cex)
            {
                using (TraceContext tcontext = new TraceContext())
                {
                    tcontext.TraceError(cex, TraceEventType.Warning);
                    return pfGetProxy(true).SetConfigurazioneGestioneStudio(pConfigurazioneGestioneStudio);
                }
            }

        } // SetConfigurazioneGestioneStudio

        /// <summary>
        /// Returns the service's bool directly. As with the other setters, a communication failure
        /// causes the same initialization request to be sent a second time.
        /// </summary>
        public bool StudioInitialize(System.String pIdStudio, VALLAREX.Cosmo.Interop.InitializeStudioParams pParams)
        {
            try
            {
                return pfGetProxy(false).StudioInitialize(pIdStudio, pParams);
            }
            catch (CommunicationException cex)
            {
                using (TraceContext tcontext = new TraceContext())
                {
                    tcontext.TraceError(cex, TraceEventType.Warning);
                    return pfGetProxy(true).StudioInitialize(pIdStudio, pParams);
                }
            }

        } // StudioInitialize

        /// <summary>
        /// The collection of calendar years is returned untyped, exactly as the service supplies
        /// it.
        /// </summary>
        public System.Collections.ICollection GetAnniCalendario(System.String pIdStudio, System.String pUsername)
        {
            try
            {
                return pfGetProxy(false).GetAnniCalendario(pIdStudio, pUsername);
            }
            catch (CommunicationException cex)
            {
                using (TraceContext tcontext = new TraceContext())
                {
                    tcontext.TraceError(cex, TraceEventType.Warning);
                    return pfGetProxy(true).GetAnniCalendario(pIdStudio, pUsername);
                }
            }

        } // GetAnniCalendario

        /// <summary>
        /// pAnno is an Int32 forwarded unchanged. No range check is made here.
        /// </summary>
        public VALLAREX.Cosmo.Interop.Calendario GetCalendarioStudio(System.String pIdStudio, System.Int32 pAnno)
        {
            try
            {
                return pfGetProxy(false).GetCalendarioStudio(pIdStudio, pAnno);
            }
            catch (CommunicationException cex)
            {
                using (TraceContext tcontext = new TraceContext())
                {
                    tcontext.TraceError(cex, TraceEventType.Warning);
                    return pfGetProxy(true).GetCalendarioStudio(pIdStudio, pAnno);
                }
            }

        } // GetCalendarioStudio

        /// <summary>
        /// Differs from GetCalendarioStudio only by the extra username argument and by the remote
        /// operation it calls.
        /// </summary>
        public VALLAREX.Cosmo.Interop.Calendario GetCalendarioOperatore(System.String pIdStudio, System.String pUsername, System.Int32 pAnno)
        {
            try
            {
                return pfGetProxy(false).GetCalendarioOperatore(pIdStudio, pUsername, pAnno);
            }
            catch (CommunicationException cex)
            {
                using (TraceContext tcontext = new TraceContext())
                {
                    tcontext.TraceError(cex, TraceEventType.Warning);
                    return pfGetProxy(true).GetCalendarioOperatore(pIdStudio, pUsername, pAnno);
                }
            }

        } // GetCalendarioOperatore

        /// <summary>
        /// The return type is the list type nested inside Calendario. SetRecurringDate accepts that
        /// same type.
        /// </summary>
        public VALLAREX.Cosmo.Interop.Calendario.CalendarioGiornalieroList GetCalendarioGiornaliero(System.String pIdStudio, System.String pUsername, System.Int32 pAnno)
        {
            try
            {
                return pfGetProxy(false).GetCalendarioGiornaliero(pIdStudio, pUsername, pAnno);
            }
            catch (CommunicationException cex)
            {
                using (TraceContext tcontext = new TraceContext())
                {
                    tcontext.TraceError(cex, TraceEventType.Warning);
                    return pfGetProxy(true).GetCalendarioGiornaliero(pIdStudio, pUsername, pAnno);
                }
            }

        } // GetCalendarioGiornaliero

        /// <summary>
        /// The CalendarQry object selects the operators on the service side. This method does no
        /// filtering of its own.
        /// </summary>
        public VALLAREX.Cosmo.Interop.CalendarList GetCalendarioOperatori(System.String pIdStudio, VALLAREX.Cosmo.Interop.CalendarQry pQry)
        {
            try
            {
                return pfGetProxy(false).GetCalendarioOperatori(pIdStudio, pQry);
            }
            catch (CommunicationException cex)
            {
                using (TraceContext tcontext = new TraceContext())
                {
                    tcontext.TraceError(cex, TraceEventType.Warning);
                    return pfGetProxy(true).GetCalendarioOperatori(pIdStudio, pQry);
                }
            }

        } // GetCalendarioOperatori

        /// <summary>
        /// The Int32 result is returned without interpretation, so its meaning is defined only by
        /// the service.
        /// </summary>
        public System.Int32 SetCalendarioStudio(System.String pIdStudio, VALLAREX.Cosmo.Interop.Calendario pCalendario)
        {
            try
            {
                return pfGetProxy(false).SetCalendarioStudio(pIdStudio, pCalendario);
            }
            catch (CommunicationException cex)
            {
                using (TraceContext tcontext = new TraceContext())
                {
                    tcontext.TraceError(cex, TraceEventType.Warning);
                    return pfGetProxy(true).SetCalendarioStudio(pIdStudio, pCalendario);
                }
            }

        } // SetCalendarioStudio

        /// <summary>
        /// Same behaviour as SetCalendarioStudio, with the username inserted between the studio id
        /// and the calendar.
        /// </summary>
        public System.Int32 SetCalendarioOperatore(System.String pIdStudio, System.String pUsername, VALLAREX.Cosmo.Interop.Calendario pCalendario)
        {
            try
            {
                return pfGetProxy(false).SetCalendarioOperatore(pIdStudio, pUsername, pCalendario);
            }
            catch (CommunicationException cex)
            {
                using (TraceContext tcontext = new TraceContext())
                {
                    tcontext.TraceError(cex, TraceEventType.Warning);
                    return pfGetProxy(true).SetCalendarioOperatore(pIdStudio, pUsername, pCalendario);
                }
            }

        } // SetCalendarioOperatore

        /// <summary>
        /// Accepts the nested daily-list type that GetCalendarioGiornaliero returns and sends it
        /// unchanged to both attempts.
        /// </summary>
        public System.Int32 SetRecurringDate(System.String pIdStudio, VALLAREX.Cosmo.Interop.Calendario.CalendarioGiornalieroList pCalendarioGiornaliero)
        {
            try
            {
                return pfGetProxy(false).SetRecurringDate(pIdStudio, pCalendarioGiornaliero);
            }
            catch (CommunicationException cex)
            {
                using (TraceContext tcontext = new TraceContext())
                {
                    tcontext.TraceError(cex, TraceEventType.Warning);
                    return pfGetProxy(true).SetRecurringDate(pIdStudio, pCalendarioGiornaliero);
                }
            }

        } // SetRecurringDate

        /// <summary>
        /// The NewCalendarOption object is the only input besides the studio id. If the first call
        /// fails with a CommunicationException, the creation request is sent a second time.
        /// </summary>
        public System.Int32 NewCalendario(System.String pIdStudio, VALLAREX.Cosmo.Interop.NewCalendarOption pParam)
        {
            try
            {
                return pfGetProxy(false).NewCalendario(pIdStudio, pParam);
            }
            catch (CommunicationException cex)
            {
                using (TraceContext tcontext = new TraceContext())
                {
                    tcontext.TraceError(cex, TraceEventType.Warning);
                    return pfGetProxy(true).NewCalendario(pIdStudio, pParam);
                }
            }

        } // NewCalendario

        /// <summary>
        /// pUsername and pYear are passed together. Nothing here checks them or combines them
        /// before forwarding.
        /// </summary>
        public System.Int32 DeleteCalendario(System.String pIdStudio, System.String pUsername, System.Int32 pYear)
        {
            try
            {
                return pfGetProxy(false).DeleteCalendario(pIdStudio, pUsername, pYear);
            }
            catch (CommunicationException cex)
            {
                using (TraceContext tcontext = new TraceContext())
                {
                    tcontext.TraceError(cex, TraceEventType.Warning);
                    return pfGetProxy(true).DeleteCalendario(pIdStudio, pUsername, pYear);
                }
            }

        } // DeleteCalendario


        /// <summary>
        /// This overload forwards pAddRootUser explicitly. The three-argument overload below calls
        /// the matching three-argument remote operation and does not supply any value for that flag
        /// itself.
        /// </summary>
        public System.Collections.ICollection GetGerarchiaAgenda(System.String pIdStudio, System.String pUsername, System.String pSelectedUsername, System.Boolean pAddRootUser)
        {
            try
            {
                return pfGetProxy(false).GetGerarchiaAgenda(pIdStudio, pUsername, pSelectedUsername, pAddRootUser);
            }
            catch (CommunicationException cex)
            {
                using (TraceContext tcontext = new TraceContext())
                {
                    tcontext.TraceError(cex, TraceEventType.Warning);
                    return pfGetProxy(true).GetGerarchiaAgenda(pIdStudio, pUsername, pSelectedUsername, pAddRootUser);
                }
            }

        } // GetGerarchiaAgenda

        /// <summary>
        /// Forwards to the proxy's three-argument overload, so whatever default applies there is
        /// decided by the service side.
        /// </summary>
        public System.Collections.ICollection GetGerarchiaAgenda(System.String pIdStudio, System.String pUsername, System.String pSelectedUsername)
        {
            try
            {
                return pfGetProxy(false).GetGerarchiaAgenda(pIdStudio, pUsername, pSelectedUsername);
            }
            catch (CommunicationException cex)
            {
                using (TraceContext tcontext = new TraceContext())
                {
                    tcontext.TraceError(cex, TraceEventType.Warning);
                    return pfGetProxy(true).GetGerarchiaAgenda(pIdStudio, pUsername, pSelectedUsername);
                }
            }

        } // GetGerarchiaAgenda

        /// <summary>
        /// The hierarchy collection is sent as it is, and its element type is not checked here.
        /// </summary>
        public System.Int32 SetGerarchiaAgenda(System.String pIdStudio, System.String pUsername, System.Collections.ICollection pGerarchia)
        {

            try
            {
                return pfGetProxy(false).SetGerarchiaAgenda(pIdStudio, pUsername, pGerarchia);
            }
            catch (CommunicationException cex)
            {
                using (TraceContext tcontext = new TraceContext())
                {
                    tcontext.TraceError(cex, TraceEventType.Warning);
                    return pfGetProxy(true).SetGerarchiaAgenda(pIdStudio, pUsername, pGerarchia);
                }
            }

        } // SetGerarchiaAgenda


        /// <summary>
        /// pDate is an Int64 passed through unchanged. This class does no conversion to or from
        /// date types.
        /// </summary>
        public VALLAREX.Cosmo.Interop.CheckPermissionResultEnum CheckAssignmentPermission(System.String pIdStudio, System.Int32 pIdPratica, System.String pUsername, System.Int64 pDate)
        {
            try
            {
                return pfGetProxy(false).CheckAssignmentPermission(pIdStudio, pIdPratica, pUsername, pDate);
            }
            catch (CommunicationException cex)
            {
                using (TraceContext tcontext = new TraceContext())
                {
                    tcontext.TraceError(cex, TraceEventType.Warning);
                    return pfGetProxy(true).CheckAssignmentPermission(pIdStudio, pIdPratica, pUsername, pDate);
                }
            }

        } // CheckAssignmentPermission


        /// <summary>
        /// Calls the proxy's three-argument overload rather than the four-argument one above, so no
        /// date value is supplied from here.
        /// </summary>
        public VALLAREX.Cosmo.Interop.CheckPermissionResultEnum CheckAssignmentPermission(System.String pIdStudio, System.Int32 pIdPratica, System.String pUsername)
        {
            try
            {
                return pfGetProxy(false).CheckAssignmentPermission(pIdStudio, pIdPratica, pUsername);
            }
            catch (CommunicationException cex)
            {
                using (TraceContext tcontext = new TraceContext())
                {
                    tcontext.TraceError(cex, TraceEventType.Warning);
                    return pfGetProxy(true).CheckAssignmentPermission(pIdStudio, pIdPratica, pUsername);
                }
            }

        } // CheckAssignmentPermission


        /// <summary>
        /// Unlike most methods here, this one takes no studio id; only the
        /// RigoPersonalizzazioneScaglioneCliente row is sent.
        /// </summary>
        public VALLAREX.Cosmo.Interop.ResultItem UpdatePersonalizzazioneScaglioniClienteSA(VALLAREX.Cosmo.Interop.RigoPersonalizzazioneScaglioneCliente rs)
        {
            try
            {
                return pfGetProxy(false).UpdatePersonalizzazioneScaglioniClienteSA(rs);
            }
            catch (CommunicationException cex)
            {
                using (TraceContext tcontext = new TraceContext())
                {
                    tcontext.TraceError(cex, TraceEventType.Warning);
                    return pfGetProxy(true).UpdatePersonalizzazioneScaglioniClienteSA(rs);
                }
            }

        } // UpdatePersonalizzazioneScaglioniClienteSA

        /// <summary>
        /// Uses the same row type as the update method above. A CommunicationException causes the
        /// delete request to be sent a second time.
        /// </summary>
        public VALLAREX.Cosmo.Interop.ResultItem DeletePersonalizzazioneScaglioniClienteSA(VALLAREX.Cosmo.Interop.RigoPersonalizzazioneScaglioneCliente rs)
        {
            try
            {
                return pfGetProxy(false).DeletePersonalizzazioneScaglioniClienteSA(rs);
            }
            catch (CommunicationException cex)
            {
                using (TraceContext tcontext = new TraceContext())
                {
                    tcontext.TraceError(cex, TraceEventType.Warning);
                    return pfGetProxy(true).DeletePersonalizzazioneScaglioniClienteSA(rs);
                }
            }

        } // DeletePersonalizzazioneScaglioniClienteSA

        /// <summary>
        /// Returns an untyped ArrayList of drafts matching the BozzaQry filter, exactly as the
        /// service supplies it.
        /// </summary>
        public System.Collections.ArrayList GetBozze(System.String pIdStudio, System.String pIdOperatoreConnesso, VALLAREX.Cosmo.Interop.BozzaQry pQry)
        {
            try
            {
                return pfGetProxy(false).GetBozze(pIdStudio, pIdOperatoreConnesso, pQry);
            }
            catch (CommunicationException cex)
            {
                using (TraceContext tcontext = new TraceContext())
                {
                    tcontext.TraceError(cex, TraceEventType.Warning);
                    return pfGetProxy(true).GetBozze(pIdStudio, pIdOperatoreConnesso, pQry);
                }
            }

        } // GetBozze

        /// <summary>
        /// Takes the same four parameters as DraftGenerateAndFinalize but calls a different remote
        /// operation and returns a BozzaElabList.
        /// </summary>
        public VALLAREX.Cosmo.Interop.BozzaElabList GetMovimentiBozzaGen(System.String pIdStudio, System.String pIdOperatoreConnesso, VALLAREX.Cosmo.Interop.BozzaSelection4Gen pGenBozza, System.Boolean pForceGeneration)
        {
            try
            {
                return pfGetProxy(false).GetMovimentiBozzaGen(pIdStudio, pIdOperatoreConnesso, pGenBozza, pForceGeneration);
            }
            catch (CommunicationException cex)
            {
                using (TraceContext tcontext = new TraceContext())
                {
                    tcontext.TraceError(cex, TraceEventType.Warning);
                    return pfGetProxy(true).GetMovimentiBozzaGen(pIdStudio, pIdOperatoreConnesso, pGenBozza, pForceGeneration);
                }
            }

        } // GetMovimentiBozzaGen

        /// <summary>
        /// Both query objects and the draft id are forwarded in the same order to both attempts,
        /// and the BozzaElab result is returned unchanged.
        /// </summary>
        public VALLAREX.Cosmo.Interop.BozzaElab GetDraftWithMovements(System.String pIdStudio, System.String pIdOperatoreConnesso, System.Int32 pBozzaId, VALLAREX.Cosmo.Interop.BozzaQry pBozzaQry, VALLAREX.Cosmo.Interop.BozzaMovQry pBozzaMovQry)
        {
            try
            {
                return pfGetProxy(false).GetDraftWithMovements(pIdStudio, pIdOperatoreConnesso, pBozzaId, pBozzaQry, pBozzaMovQry);
            }
            catch (CommunicationException cex)
            {
                using (TraceContext tcontext = new TraceContext())
                {
                    tcontext.TraceError(cex, TraceEventType.Warning);
                    return pfGetProxy(true).GetDraftWithMovements(pIdStudio, pIdOperatoreConnesso, pBozzaId, pBozzaQry, pBozzaMovQry);
                }
            }
        }

    }
}
