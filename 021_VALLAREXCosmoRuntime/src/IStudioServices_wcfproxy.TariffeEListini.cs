/*
 * Forwards each service call of this class to the object returned by pfGetProxy, passing the
 * caller's arguments through unchanged and handing back the service's result as is. Every method
 * follows the same two-step path. It first calls the matching operation on pfGetProxy(false). If
 * that throws a CommunicationException, it writes the exception as a warning through a
 * TraceContext and repeats the same call once on pfGetProxy(true). No state is kept here beyond
 * whatever pfGetProxy holds. Only CommunicationException triggers the second attempt; any other
 * exception, or a failure of the retry itself, reaches the caller.
 */
using System.Collections;
using System.Diagnostics;
using System.ServiceModel;
using System.Xml.Serialization;

using VALLAREX.Cosmo.Interop;
using VALLAREX.Utils.Trace;

namespace VALLAREX.Cosmo.Runtime
{   
    public partial class IStudioServices_wcfproxy : IStudioServices, IARKManagerDirezioneStudio, IDiagnosticsServices
    {
        #region IStudioServices Members

		/// <summary>
		/// Sends the whole ArrayList in one call. The same list reference is passed to both
		/// attempts, so the retry hands the proxy exactly the object the first try received.
		/// </summary>
		public ResultItem InsertUpdatePersonalizzazioneTariffeClienteSAList(string pIdStudio, string pOperatorUsername, ArrayList ll)
		{
			// The try covers only the first call. The retry sits inside the catch block with no
			// try of its own, so a second CommunicationException propagates out of this method.
			try
			{
				// pfGetProxy is called anew on every request rather than held in a local or field
				// here, so each method asks it for the proxy at the moment of the call.
				return pfGetProxy(false).InsertUpdatePersonalizzazioneTariffeClienteSAList(pIdStudio, pOperatorUsername, ll);
			}
			catch(CommunicationException e)
			{
				// The using block disposes the TraceContext whether the retry returns or throws,
				// so the context lasts only for the logging and the second call.
				using(TraceContext ctx = new TraceContext())
				{
					// Logged at Warning level because a second attempt follows. The entry is
					// written before the retry, so the first fault is recorded even if the retry
					// also fails.
					ctx.TraceError(e, TraceEventType.Warning);
					// The only difference from the first attempt is the argument true to
					// pfGetProxy. The operation and every argument are identical, so the caller
					// cannot tell which attempt produced the result.
					return pfGetProxy(true).InsertUpdatePersonalizzazioneTariffeClienteSAList(pIdStudio, pOperatorUsername, ll);
				}
			}
		}
		
		/// <summary>
		/// Same shape as the client variant above, but for the operators list. Nothing here
		/// inspects the ArrayList, so null, empty and full lists all follow the same path.
		/// </summary>
		public ResultItem InsertUpdatePersonalizzazioneTariffeOperatoriSAList(string pIdStudio, string pOperatorUsername, ArrayList ll)
		{
			try
			{
				return pfGetProxy(false).InsertUpdatePersonalizzazioneTariffeOperatoriSAList(pIdStudio, pOperatorUsername, ll);
			}
			catch(CommunicationException e)
			{
				using(TraceContext ctx = new TraceContext())
				{
					ctx.TraceError(e, TraceEventType.Warning);
					// Reached only after a CommunicationException on the first attempt. Any
					// exception type other than CommunicationException skips this branch entirely.
					return pfGetProxy(true).InsertUpdatePersonalizzazioneTariffeOperatoriSAList(pIdStudio, pOperatorUsername, ll);
				}
			}
		}

        /// <summary>
        /// Single-record update. The record r is forwarded as given, and the ResultItem from
        /// whichever attempt succeeds is returned without being read.
        /// </summary>
        public ResultItem UpdatePersonalizzazioneTariffeClienteSA(PersonalizzazionetariffeclienteSA r)
        {
            try
            {
                return pfGetProxy(false).UpdatePersonalizzazioneTariffeClienteSA(r);
            }
            catch (CommunicationException e)
            {
                using (TraceContext ctx = new TraceContext())
                {
                    ctx.TraceError(e, TraceEventType.Warning);
                    return pfGetProxy(true).UpdatePersonalizzazioneTariffeClienteSA(r);
                }
            }
        }

        /// <summary>
        /// The delete runs through the same two-step path. After a CommunicationException, the
        /// delete request is issued a second time with the same record r.
        /// </summary>
        public ResultItem DeletePersonalizzazioneTariffeClienteSA(PersonalizzazionetariffeclienteSA r)
        {
            try
            {
                return pfGetProxy(false).DeletePersonalizzazioneTariffeClienteSA(r);
            }
            catch (CommunicationException e)
            {
                using (TraceContext ctx = new TraceContext())
                {
                    ctx.TraceError(e, TraceEventType.Warning);
                    return pfGetProxy(true).DeletePersonalizzazioneTariffeClienteSA(r);
                }
            }
        }

        /// <summary>
        /// Returns the proxy's ArrayList as is. Nothing here replaces a null or empty result, so
        /// callers see exactly what the service produced.
        /// </summary>
        public ArrayList GetOperatoriGestioneStudio(string pIdStudio, OperatoriGestioneStudioQry pQry)
        {
            try
            {
                return pfGetProxy(false).GetOperatoriGestioneStudio(pIdStudio, pQry);
            }
            catch (CommunicationException e)
            {
                using (TraceContext ctx = new TraceContext())
                {
                    ctx.TraceError(e, TraceEventType.Warning);
                    return pfGetProxy(true).GetOperatoriGestioneStudio(pIdStudio, pQry);
                }
            }
        }

        /// <summary>
        /// Returns the proxy's bool directly. A false result is an ordinary return value and does
        /// not trigger the retry; only a thrown CommunicationException does.
        /// </summary>
        public bool SetOperatoriGestioneStudio(string pStudioID)
        {
            try
            {
                return pfGetProxy(false).SetOperatoriGestioneStudio(pStudioID);
            }
            catch (CommunicationException e)
            {
                using (TraceContext ctx = new TraceContext())
                {
                    ctx.TraceError(e, TraceEventType.Warning);
                    return pfGetProxy(true).SetOperatoriGestioneStudio(pStudioID);
                }
            }
        }

        /// <summary>
        /// Both attempts pass pIdStudio and pOperatoreGestioneStudio in the same order. The bool
        /// result is not checked before it is returned.
        /// </summary>
        public bool UpdateOperatoreGestioneStudio(string pIdStudio, OperatoreGestioneStudio pOperatoreGestioneStudio)
        {
            try
            {
                return pfGetProxy(false).UpdateOperatoreGestioneStudio(pIdStudio, pOperatoreGestioneStudio);
            }
            catch (CommunicationException e)
            {
                using (TraceContext ctx = new TraceContext())
                {
                    ctx.TraceError(e, TraceEventType.Warning);
                    return pfGetProxy(true).UpdateOperatoreGestioneStudio(pIdStudio, pOperatoreGestioneStudio);
                }
            }
        }

        /// <summary>
        /// Returns the service's int untouched. Zero, negative or large values are passed back
        /// without any interpretation at this level.
        /// </summary>
        public int SetGerarchiaOperatore(string pIdStudio, ArrayList pGerarchiaOperatore)
        {
            try
            {
                return pfGetProxy(false).SetGerarchiaOperatore(pIdStudio, pGerarchiaOperatore);
            }
            catch (CommunicationException e)
            {
                using (TraceContext ctx = new TraceContext())
                {
                    ctx.TraceError(e, TraceEventType.Warning);
                    return pfGetProxy(true).SetGerarchiaOperatore(pIdStudio, pGerarchiaOperatore);
                }
            }
        }

        /// <summary>
        /// The GerarchiaOperatore object comes straight from whichever attempt completes. This
        /// method adds no defaulting or null handling.
        /// </summary>
        public GerarchiaOperatore GetGerarchiaOperatore(string pIdStudio, GerarchiaOperatoreQry pQry)
        {
            try
            {
                return pfGetProxy(false).GetGerarchiaOperatore(pIdStudio, pQry);
            }
            catch (CommunicationException e)
            {
                using (TraceContext ctx = new TraceContext())
                {
                    ctx.TraceError(e, TraceEventType.Warning);
                    return pfGetProxy(true).GetGerarchiaOperatore(pIdStudio, pQry);
                }
            }
        }

        /// <summary>
        /// The first argument here is named pStudio rather than pIdStudio, and it is forwarded
        /// positionally like the others. The ResultItem is not inspected.
        /// </summary>
        public ResultItem GerarchiaOperatoreInit(string pStudio, GerarchiaOperatoreInitParams pQry)
        {
            try
            {
                return pfGetProxy(false).GerarchiaOperatoreInit(pStudio, pQry);
            }
            catch (CommunicationException e)
            {
                using (TraceContext ctx = new TraceContext())
                {
                    ctx.TraceError(e, TraceEventType.Warning);
                    return pfGetProxy(true).GerarchiaOperatoreInit(pStudio, pQry);
                }
            }
        }

        /// <summary>
        /// Takes only the studio string, with no query object. The ArrayList result is returned
        /// exactly as the proxy gives it.
        /// </summary>
        public ArrayList GetOperatoriGestioneStudioAdmin(string pStudio)
        {
            try
            {
                return pfGetProxy(false).GetOperatoriGestioneStudioAdmin(pStudio);
            }
            catch (CommunicationException e)
            {
                using (TraceContext ctx = new TraceContext())
                {
                    ctx.TraceError(e, TraceEventType.Warning);
                    return pfGetProxy(true).GetOperatoriGestioneStudioAdmin(pStudio);
                }
            }
        }

        /// <summary>
        /// The OperatoreRelazioneList from the service is handed back without filtering. pQry
        /// travels unchanged to both attempts.
        /// </summary>
        public OperatoreRelazioneList GetOperatoreRelazione(string pIdStudio, OperatoreRelazioneQry pQry)
        {
            try
            {
                return pfGetProxy(false).GetOperatoreRelazione(pIdStudio, pQry);
            }
            catch (CommunicationException e)
            {
                using (TraceContext ctx = new TraceContext())
                {
                    ctx.TraceError(e, TraceEventType.Warning);
                    return pfGetProxy(true).GetOperatoreRelazione(pIdStudio, pQry);
                }
            }
        }

        /// <summary>
        /// The four arguments keep their declared order in both calls. Their names play no part in
        /// the forwarding, because the arguments are passed by position.
        /// </summary>
        public ReportSoggettoFatturante GetReportSoggettoFatturante(string pIdStudioo, string pUsername, string pIdSgoggettoFatturante, ReportSoggettoFatturanteQry pQry)
        {
            try
            {
                return pfGetProxy(false).GetReportSoggettoFatturante(pIdStudioo, pUsername, pIdSgoggettoFatturante, pQry);
            }
            catch (CommunicationException e)
            {
                using (TraceContext ctx = new TraceContext())
                {
                    ctx.TraceError(e, TraceEventType.Warning);
                    return pfGetProxy(true).GetReportSoggettoFatturante(pIdStudioo, pUsername, pIdSgoggettoFatturante, pQry);
                }
            }
        }

        /// <summary>
        /// The result type is ListOfInvoiceIssuerOperator, returned as received. The retry rule
        /// matches every other method in this file.
        /// </summary>
        public ListOfInvoiceIssuerOperator GetCostRevenueOwner(string pIdStudio, CostRevenueOwnerStudioQry pQry)
        {
            try
            {
                return pfGetProxy(false).GetCostRevenueOwner(pIdStudio, pQry);
            }
            catch (CommunicationException e)
            {
                using (TraceContext ctx = new TraceContext())
                {
                    ctx.TraceError(e, TraceEventType.Warning);
                    return pfGetProxy(true).GetCostRevenueOwner(pIdStudio, pQry);
                }
            }
        }
        #region OperatorPreference
        /// <summary>
        /// Reads operator preferences. operatorUsername and pQry go through unchanged, and the
        /// returned list is neither filtered nor cached here.
        /// </summary>
        public OperatorPreferenceList OperatorPreferencesGet(string pIdStudio, string operatorUsername, OperatorPreferencesQuery pQry)
        {
            try
            {
                return pfGetProxy(false).OperatorPreferencesGet(pIdStudio, operatorUsername, pQry);
            }
            catch (CommunicationException e)
            {
                using (TraceContext ctx = new TraceContext())
                {
                    ctx.TraceError(e, TraceEventType.Warning);
                    return pfGetProxy(true).OperatorPreferencesGet(pIdStudio, operatorUsername, pQry);
                }
            }
        }

        /// <summary>
        /// Returns a ResultItemList rather than a single ResultItem. All values go in one request,
        /// so a CommunicationException makes the retry resend the whole request, not part of it.
        /// </summary>
        public ResultItemList OperatorPreferencesSet(string pIdStudio, string operatorUsername, ArrayList values)
        {
            try
            {
                return pfGetProxy(false).OperatorPreferencesSet(pIdStudio, operatorUsername, values);
            }
            catch (CommunicationException e)
            {
                using (TraceContext ctx = new TraceContext())
                {
                    ctx.TraceError(e, TraceEventType.Warning);
                    return pfGetProxy(true).OperatorPreferencesSet(pIdStudio, operatorUsername, values);
                }
            }
        }

        /// <summary>
        /// valueToRemove is typed object, so any value the caller supplies is forwarded as is. This
        /// layer performs no type check on it.
        /// </summary>
        public ResultItem OperatorPreferencesRemove(string pIdStudio, string operatorUsername, OperatorPreferencesQuery query, object valueToRemove)
        {
            try
            {
                return pfGetProxy(false).OperatorPreferencesRemove(pIdStudio, operatorUsername, query, valueToRemove);
            }
            catch (CommunicationException e)
            {
                using (TraceContext ctx = new TraceContext())
                {
                    ctx.TraceError(e, TraceEventType.Warning);
                    // The retry repeats the removal with the same query and value, paired with the
                    // same operatorUsername as the first attempt.
                    return pfGetProxy(true).OperatorPreferencesRemove(pIdStudio, operatorUsername, query, valueToRemove);
                }
            }
        }
        #endregion

        #region Servicecode Templates
        /// <summary>
        /// The lowercase parameter names are forwarded positionally. The TemplateServiceCodeList
        /// result is returned without modification.
        /// </summary>
        public TemplateServiceCodeList TemplateServiceCodeGet(string idstudio, string usernameoperator, TemplateServiceCodeQry qry)
        {
            try
            {
                return pfGetProxy(false).TemplateServiceCodeGet(idstudio, usernameoperator, qry);
            }
            catch (CommunicationException e)
            {
                using (TraceContext ctx = new TraceContext())
                {
                    ctx.TraceError(e, TraceEventType.Warning);
                    return pfGetProxy(true).TemplateServiceCodeGet(idstudio, usernameoperator, qry);
                }
            }
        }

        /// <summary>
        /// PrestazioneQry is the query type here, and it is passed to both attempts. The
        /// ServiceCodeByPriceLists result comes back untouched.
        /// </summary>
        public ServiceCodeByPriceLists TemplateServiceCodeAvailability(string idstudio, string usernameoperator, PrestazioneQry qry)
        {
            try
            {
                return pfGetProxy(false).TemplateServiceCodeAvailability(idstudio, usernameoperator, qry);
            }
            catch (CommunicationException e)
            {
                using (TraceContext ctx = new TraceContext())
                {
                    ctx.TraceError(e, TraceEventType.Warning);
                    return pfGetProxy(true).TemplateServiceCodeAvailability(idstudio, usernameoperator, qry);
                }
            }
        }

        /// <summary>
        /// list is declared with the fully qualified System.Collections.ArrayList name. It is the
        /// same type as the ArrayList used elsewhere in this file.
        /// </summary>
        public TemplateServiceCodeSetResult TemplateServiceCodeSet(string idstudio, string usernameoperator, System.Collections.ArrayList list)
        {
            try
            {
                return pfGetProxy(false).TemplateServiceCodeSet(idstudio, usernameoperator, list);
            }
            catch (CommunicationException e)
            {
                using (TraceContext ctx = new TraceContext())
                {
                    ctx.TraceError(e, TraceEventType.Warning);
                    // The whole list is resent on the retry. The TemplateServiceCodeSetResult of
                    // the successful attempt is the only value the caller receives.
                    return pfGetProxy(true).TemplateServiceCodeSet(idstudio, usernameoperator, list);
                }
            }
        }
        #endregion Servicecode Templates

        #region TemplateForInvoiceIssuer
        /// <summary>
        /// Returns one TemplateServiceCode rather than a list. A null result from the service
        /// reaches the caller unchanged.
        /// </summary>
        public TemplateServiceCode ServiceCodeFromTemplateForInvoiceIssuer(string idstudio, string usernameoperator, TemplateServiceCodeForInvoiceIssuerQry qry)
        {
            try
            {
                return pfGetProxy(false).ServiceCodeFromTemplateForInvoiceIssuer(idstudio, usernameoperator, qry);
            }
            catch (CommunicationException e)
            {
                using (TraceContext ctx = new TraceContext())
                {
                    ctx.TraceError(e, TraceEventType.Warning);
                    return pfGetProxy(true).ServiceCodeFromTemplateForInvoiceIssuer(idstudio, usernameoperator, qry);
                }
            }
        }
        #endregion TemplateForInvoiceIssuer

        #region Operations
        /// <summary>
        /// Ritorna informazioni sull'operazione di un lavoro del COSMo
        /// </summary>
        public StudioOperation GetCosmoOperation(string pIdStudio, VALLAREX.Cosmo.Interop.Struttura.Lavoro pLavoro)
        {
            // The Struttura.Lavoro argument is passed through untouched. This method only adds the
            // single retry around the proxy call.
            try
            {
                return pfGetProxy(false).GetCosmoOperation(pIdStudio, pLavoro);
            }
            catch (CommunicationException e)
            {
                using (TraceContext ctx = new TraceContext())
                {
                    ctx.TraceError(e, TraceEventType.Warning);
                    return pfGetProxy(true).GetCosmoOperation(pIdStudio, pLavoro);
                }
            }
        }

        /// <summary>
        /// Ritorna informazioni sull'operazione di un lavoro del COSMo
        /// </summary>
        public StudioOperation GetCosmoOperationById(string pIdStudio, int pIdOperation)
        {
            try
            {
                // pIdOperation is an int passed as is. Zero or negative ids are not rejected here
                // and go straight to the service.
                return pfGetProxy(false).GetCosmoOperationById(pIdStudio, pIdOperation);
            }
            catch (CommunicationException e)
            {
                using (TraceContext ctx = new TraceContext())
                {
                    ctx.TraceError(e, TraceEventType.Warning);
                    return pfGetProxy(true).GetCosmoOperationById(pIdStudio, pIdOperation);
                }
            }
        }

        /// <summary>
        /// Ritorna l'id dell'operazione definito dalle informazioni nel parametro pOperation
        /// </summary>
        public IdDescription GetIdOperationByInfo(string pIdStudio, IOperation pOperation)
        {
            // pOperation is typed by the IOperation interface, so any implementing object is
            // forwarded without being examined.
            try
            {
                return pfGetProxy(false).GetIdOperationByInfo(pIdStudio, pOperation);
            }
            catch (CommunicationException e)
            {
                using (TraceContext ctx = new TraceContext())
                {
                    ctx.TraceError(e, TraceEventType.Warning);
                    return pfGetProxy(true).GetIdOperationByInfo(pIdStudio, pOperation);
                }
            }
        }

        /// <summary>
        /// Restituisce una lista di tutte le operazioni di un dato studio con un dato nome
        /// </summary>
        public ArrayList GetOperationByName(string pIdStudio, string pOperationName)
        {
            // The ArrayList of matching operations is returned as the service builds it. No
            // sorting, deduplication or empty-list substitution happens here.
            try
            {
                return pfGetProxy(false).GetOperationByName(pIdStudio, pOperationName);
            }
            catch (CommunicationException e)
            {
                using (TraceContext ctx = new TraceContext())
                {
                    ctx.TraceError(e, TraceEventType.Warning);
                    return pfGetProxy(true).GetOperationByName(pIdStudio, pOperationName);
                }
            }
        }
        #endregion

        #region REFERENCING OPERATIONS
        /// <summary>
        /// Takes no studio id, unlike most methods in this file. Only the query is forwarded, and
        /// the result is exposed through the ICollection interface.
        /// </summary>
        public System.Collections.ICollection GetReferentiableOperations(StudioOperationQry pQry)
        {
            try
            {
                return pfGetProxy(false).GetReferentiableOperations(pQry);
            }
            catch (CommunicationException e)
            {
                using (TraceContext ctx = new TraceContext())
                {
                    ctx.TraceError(e, TraceEventType.Warning);
                    return pfGetProxy(true).GetReferentiableOperations(pQry);
                }
            }
        }

        /// <summary>
        /// Accepts any ICollection and returns the Hashtable from the service. Neither collection
        /// is read, copied or enumerated in this method.
        /// </summary>
        public System.Collections.Hashtable SetReferentiableOperations(System.Collections.ICollection pList)
        {
            try
            {
                return pfGetProxy(false).SetReferentiableOperations(pList);
            }
            catch (CommunicationException e)
            {
                using (TraceContext ctx = new TraceContext())
                {
                    ctx.TraceError(e, TraceEventType.Warning);
                    return pfGetProxy(true).SetReferentiableOperations(pList);
                }
            }
        }
        #endregion

        #region LIvelli Sconti e Maggiorazioni

        /// <summary>
        /// Insert of a LivelloPrezzoSA. A CommunicationException on the first attempt causes the
        /// same insert to be sent once more.
        /// </summary>
        public ResultItem InsertLivelloPrezzoSA(LivelloPrezzoSA p)
        {
            try
            {
                return pfGetProxy(false).InsertLivelloPrezzoSA(p);
            }
            catch (CommunicationException e)
            {
                using (TraceContext ctx = new TraceContext())
                {
                    ctx.TraceError(e, TraceEventType.Warning);
                    return pfGetProxy(true).InsertLivelloPrezzoSA(p);
                }
            }
        }

        #region LivelloScontoSA
        /// <summary>
        /// The query alone identifies what to fetch, since no studio id is passed. The ArrayList
        /// result is returned unchanged.
        /// </summary>
        public ArrayList GetLivelloScontoSA(LivelloScontoSAQry pQry)
        {
            try
            {
                return pfGetProxy(false).GetLivelloScontoSA(pQry);
            }
            catch (CommunicationException e)
            {
                using (TraceContext ctx = new TraceContext())
                {
                    ctx.TraceError(e, TraceEventType.Warning);
                    return pfGetProxy(true).GetLivelloScontoSA(pQry);
                }
            }
        }

        /// <summary>
        /// Delete request for the given record. The ResultItem is passed back for the caller to
        /// inspect.
        /// </summary>
        public ResultItem DeleteLivelloScontoSA(LivelloScontoSA p)
        {
            try
            {
                return pfGetProxy(false).DeleteLivelloScontoSA(p);
            }
            catch (CommunicationException e)
            {
                using (TraceContext ctx = new TraceContext())
                {
                    ctx.TraceError(e, TraceEventType.Warning);
                    return pfGetProxy(true).DeleteLivelloScontoSA(p);
                }
            }
        }

        /// <summary>
        /// Aggiorna a sistema un livelloScontoSA
        /// </summary>
        /// <param name="p">livelloScontoSA da aggiornare</param>
        public ResultItem UpdateLivelloScontoSA(LivelloScontoSA p)
        {
            // The record p is sent unchanged to both attempts. Any outcome reported inside the
            // ResultItem is left for the caller to read.
            try
            {
                return pfGetProxy(false).UpdateLivelloScontoSA(p);
            }
            catch (CommunicationException e)
            {
                using (TraceContext ctx = new TraceContext())
                {
                    ctx.TraceError(e, TraceEventType.Warning);
                    return pfGetProxy(true).UpdateLivelloScontoSA(p);
                }
            }
        }

        /// <summary>
        /// Inserisce a sistema un livelloScontoSA
        /// </summary>
        /// <param name="p">livelloScontoSA da inserire</param>
        public ResultItem InsertLivelloScontoSA(LivelloScontoSA p)
        {
            // The insert follows the same single-retry rule, and the record p is not altered
            // between the two attempts.
            try
            {
                return pfGetProxy(false).InsertLivelloScontoSA(p);
            }
            catch (CommunicationException e)
            {
                using (TraceContext ctx = new TraceContext())
                {
                    ctx.TraceError(e, TraceEventType.Warning);
                    return pfGetProxy(true).InsertLivelloScontoSA(p);
                }
            }
        }
        #endregion

        #endregion LIvelli Sconti e Maggiorazioni

        #region Listino
        /// <summary>
        /// DuplicaListino
        /// </summary>
        public ResultItem DuplicaListino(string pIdStudio, Listino pListinoOld, Listino pListinoNew, System.Collections.ArrayList pPrestazioniGrid)
        {
            // The old and new Listino and the grid ArrayList go out together in one call, so a
            // retry resends all four arguments as a unit.
            try
            {
                return pfGetProxy(false).DuplicaListino(pIdStudio, pListinoOld, pListinoNew, pPrestazioniGrid);
            }
            catch (CommunicationException e)
            {
                using (TraceContext ctx = new TraceContext())
                {
                    ctx.TraceError(e, TraceEventType.Warning);
                    return pfGetProxy(true).DuplicaListino(pIdStudio, pListinoOld, pListinoNew, pPrestazioniGrid);
                }
            }
        }

        /// <summary>
        /// The ArrayList returned by the service is handed back without filtering or copying.
        /// </summary>
        public ArrayList GetListino(string pIdStudio, ListinoQry pQry)
        {
            try
            {
                return pfGetProxy(false).GetListino(pIdStudio, pQry);
            }
            catch (CommunicationException e)
            {
                using (TraceContext ctx = new TraceContext())
                {
                    ctx.TraceError(e, TraceEventType.Warning);
                    return pfGetProxy(true).GetListino(pIdStudio, pQry);
                }
            }
        }

        /// <summary>
        /// Only the code string is forwarded, with no studio id. A null or empty code reaches the
        /// service unchanged.
        /// </summary>
        public ArrayList GetListinoByCode(string sCodListino)
        {
            try
            {
                return pfGetProxy(false).GetListinoByCode(sCodListino);
            }
            catch (CommunicationException e)
            {
                using (TraceContext ctx = new TraceContext())
                {
                    ctx.TraceError(e, TraceEventType.Warning);
                    return pfGetProxy(true).GetListinoByCode(sCodListino);
                }
            }
        }

        /// <summary>
        /// Delete of the Listino l. After a CommunicationException, the same delete is requested a
        /// second time.
        /// </summary>
        public ResultItem DeleteListino(Listino l)
        {
            try
            {
                return pfGetProxy(false).DeleteListino(l);
            }
            catch (CommunicationException e)
            {
                using (TraceContext ctx = new TraceContext())
                {
                    ctx.TraceError(e, TraceEventType.Warning);
                    return pfGetProxy(true).DeleteListino(l);
                }
            }
        }

        /// <summary>
        /// Insert of l through the usual two-step path. The ResultItem of the completing attempt is
        /// returned.
        /// </summary>
        public ResultItem InsertListino(Listino l)
        {
            try
            {
                return pfGetProxy(false).InsertListino(l);
            }
            catch (CommunicationException e)
            {
                using (TraceContext ctx = new TraceContext())
                {
                    ctx.TraceError(e, TraceEventType.Warning);
                    return pfGetProxy(true).InsertListino(l);
                }
            }
        }

        /// <summary>
        /// Update of l. As everywhere in this file, only a CommunicationException leads to the
        /// second call.
        /// </summary>
        public ResultItem UpdateListino(Listino l)
        {
            try
            {
                return pfGetProxy(false).UpdateListino(l);
            }
            catch (CommunicationException e)
            {
                using (TraceContext ctx = new TraceContext())
                {
                    ctx.TraceError(e, TraceEventType.Warning);
                    return pfGetProxy(true).UpdateListino(l);
                }
            }
        }
        #endregion
        
        #region TariffarioProfessionale
        /// <summary>
        /// Query-only lookup with no studio id. The ArrayList comes back as the service returns it.
        /// </summary>
        public ArrayList GetTariffarioProfessionale(TariffarioProfessionaleQry pQry)
        {
            try
            {
                return pfGetProxy(false).GetTariffarioProfessionale(pQry);
            }
            catch (CommunicationException e)
            {
                using (TraceContext ctx = new TraceContext())
                {
                    ctx.TraceError(e, TraceEventType.Warning);
                    return pfGetProxy(true).GetTariffarioProfessionale(pQry);
                }
            }
        }

        /// <summary>
        /// The articles query is forwarded unchanged to both attempts, and the result is not
        /// post-processed.
        /// </summary>
        public ArrayList GetArticoliTariffarioProfessionale(ArticoloTariffarioProfessionaleQry pQry)
        {
            try
            {
                return pfGetProxy(false).GetArticoliTariffarioProfessionale(pQry);
            }
            catch (CommunicationException e)
            {
                using (TraceContext ctx = new TraceContext())
                {
                    ctx.TraceError(e, TraceEventType.Warning);
                    return pfGetProxy(true).GetArticoliTariffarioProfessionale(pQry);
                }
            }
        }

        /// <summary>
        /// Same pattern for the row-level query. Nothing here checks whether the returned ArrayList
        /// is null or empty.
        /// </summary>
        public ArrayList GetRigheArticoliTariffarioProfessionale(RigoArticoloTariffarioProfessionaleQry pQry)
        {
            try
            {
                return pfGetProxy(false).GetRigheArticoliTariffarioProfessionale(pQry);
            }
            catch (CommunicationException e)
            {
                using (TraceContext ctx = new TraceContext())
                {
                    ctx.TraceError(e, TraceEventType.Warning);
                    return pfGetProxy(true).GetRigheArticoliTariffarioProfessionale(pQry);
                }
            }
        }
        #endregion

        #region TipoPrestazioneSA
        /// <summary>
        /// The last forwarder in the file. The query goes to pfGetProxy(false) first and to
        /// pfGetProxy(true) only after a CommunicationException.
        /// </summary>
        public ArrayList GetTipoPrestazioneSA(TipoPrestazioneSAQry pQry)
        {
            try
            {
                return pfGetProxy(false).GetTipoPrestazioneSA(pQry);
            }
            catch (CommunicationException e)
            {
                using (TraceContext ctx = new TraceContext())
                {
                    ctx.TraceError(e, TraceEventType.Warning);
                    return pfGetProxy(true).GetTipoPrestazioneSA(pQry);
                }
            }
        }
        #endregion
        #endregion
    }
}
