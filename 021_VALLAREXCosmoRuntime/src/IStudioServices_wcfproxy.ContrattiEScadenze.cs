/*
 * Forwards each contract, deadline, client-lookup and master-data check call of the implemented
 * interfaces to a remote service proxy supplied by pfGetProxy. Arguments pass through unchanged,
 * and the service's result is returned as is. Every method follows one pattern: call the operation
 * on pfGetProxy(false), and if that throws a CommunicationException, open a TraceContext, record
 * the exception at Warning level, then call the same operation once more on pfGetProxy(true) and
 * return that result. Exceptions of other types escape from the first attempt, and an exception
 * from the second attempt is not caught, so each method makes at most two service calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using VALLAREX.Cosmo.Interop;
using VALLAREX.Utils.Trace;
using System.Diagnostics;
using System.Data;
using System.ServiceModel;

namespace VALLAREX.Cosmo.Runtime
{
    public partial class IStudioServices_wcfproxy : Interop.IStudioServices, Interop.IARKManagerDirezioneStudio, Interop.IDiagnosticsServices
    {

        #region IStudioServices Members

        /// <summary>
        /// The four id strings are forwarded as given. The result is an untyped ArrayList, so
        /// callers must cast its elements themselves.
        /// </summary>
        public ArrayList GetAdempimentiClienteSf(string pIdStudio, string pIdCliente, string pIdSoggettoFatturante, string pIdTitolare)
        {
            // Only CommunicationException leads to the retry path. FaultException derives from it
            // in WCF, so a fault returned by the service is retried as well, while timeouts and
            // other exception types reach the caller directly.
            try
            {
                return pfGetProxy(false).GetAdempimentiClienteSf(pIdStudio, pIdCliente, pIdSoggettoFatturante, pIdTitolare);
            }
            catch (CommunicationException ce)
            {
                // TraceError runs before the retry, so the first failure is logged even when the
                // second call also throws. The using block disposes the context on either exit.
                using (TraceContext trace = new TraceContext())
                {
                    // The exception is logged as a warning only. If the retry throws, that second
                    // exception leaves the method without passing through this logging.
                    trace.TraceError(ce, TraceEventType.Warning);
                    // The retry uses exactly the same arguments as the failed call.
                    // pfGetProxy(true) is the only difference between the two attempts.
                    return pfGetProxy(true).GetAdempimentiClienteSf(pIdStudio, pIdCliente, pIdSoggettoFatturante, pIdTitolare);
                }
            }
        }

        /// <summary>
        /// The same ArrayList instance is handed to the proxy on both attempts. The int result is
        /// the service's value, returned without interpretation.
        /// </summary>
        public int SetAdempimentiCliente(string pIdStudio, System.Collections.ArrayList pAdempimenti)
        {
            try
            {
                return pfGetProxy(false).SetAdempimentiCliente(pIdStudio, pAdempimenti);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext trace = new TraceContext())
                {
                    trace.TraceError(ce, TraceEventType.Warning);
                    // If the first call reached the service before the channel failed, this second
                    // call sends the same save request with identical data.
                    return pfGetProxy(true).SetAdempimentiCliente(pIdStudio, pAdempimenti);
                }
            }
            
        }
        #endregion

        #region IARKManagerDirezioneStudio Members

        //inserisc/modif/elimina rigo
        public int SetRigoContratto(string pIdStudio, string operatorUsername, VALLAREX.Cosmo.Interop.RigoContratto pRc)
        {
            // Whatever action the service takes on pRc, its int result comes back untouched.
            // operatorUsername is sent on both attempts.
            try
            {
                return pfGetProxy(false).SetRigoContratto(pIdStudio, operatorUsername, pRc);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext trace = new TraceContext())
                {
                    trace.TraceError(ce, TraceEventType.Warning);
                    // This retry resubmits the same RigoContratto object, so a row change already
                    // applied on the first attempt is requested again.
                    return pfGetProxy(true).SetRigoContratto(pIdStudio, operatorUsername, pRc);
                }
            }
        }

        /// <summary>
        /// The DataTable comes straight from the proxy. This method does no null check or column
        /// mapping, so callers receive exactly what the service returned.
        /// </summary>
        public DataTable GetRigoContratto(string pIdStudio, VALLAREX.Cosmo.Interop.RigoContratto pRc)
        {
            try
            {
                return pfGetProxy(false).GetRigoContratto(pIdStudio, pRc);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext trace = new TraceContext())
                {
                    trace.TraceError(ce, TraceEventType.Warning);
                    // The second attempt returns its own table. Nothing from the failed first
                    // attempt is merged in.
                    return pfGetProxy(true).GetRigoContratto(pIdStudio, pRc);
                }
            }
        }
        //inserisc/modif/elimina testata
        public int SetContratto(string studioId, VALLAREX.Cosmo.Interop.Contratto pContratto)
        {
            // Unlike the other Contratto methods, the studio id parameter here is named studioId.
            // It is passed in the same first position to the proxy.
            try
            {
                return pfGetProxy(false).SetContratto(studioId, pContratto);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext trace = new TraceContext())
                {
                    trace.TraceError(ce, TraceEventType.Warning);
                    // The same Contratto instance is resent. Because the first attempt may have
                    // completed on the service side, the header change can be requested twice.
                    return pfGetProxy(true).SetContratto(studioId, pContratto);
                }
            }
        }
        //mostra contratto
        public DataTable GetContratto(string pIdStudio, VALLAREX.Cosmo.Interop.Contratto pContratto)
        {
            // pContratto serves here as the lookup key. The returned DataTable is passed back
            // without filtering.
            try
            {
                return pfGetProxy(false).GetContratto(pIdStudio, pContratto);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext trace = new TraceContext())
                {
                    trace.TraceError(ce, TraceEventType.Warning);
                    return pfGetProxy(true).GetContratto(pIdStudio, pContratto);
                }
            }
        }
        //mostra tutti i dettagli del contratto in base a queryable
        public DataTable GetDettagliContratto(string pIdStudio, VALLAREX.Cosmo.Interop.QryAdempimento pQad)
        {
            // The QryAdempimento object carries the query criteria. It is forwarded as given, and
            // any filtering happens on the service side.
            try
            {
                return pfGetProxy(false).GetDettagliContratto(pIdStudio, pQad);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext trace = new TraceContext())
                {
                    trace.TraceError(ce, TraceEventType.Warning);
                    // On retry the same query object is resent, so the result reflects the service
                    // state at the time of the second call.
                    return pfGetProxy(true).GetDettagliContratto(pIdStudio, pQad);
                }
            }
        }
        //mostra elenco movimenti contratto in base a queryable
        public ICollection GetMovimentiContratto(string pIdStudio, string pOperatoreConnesso, VALLAREX.Cosmo.Interop.MovimentoContrattoQry pMovimento)
        {
            // pOperatoreConnesso is forwarded alongside the query. The result is typed only as
            // ICollection, so element types are not checked here.
            try
            {
                return pfGetProxy(false).GetMovimentiContratto(pIdStudio, pOperatoreConnesso, pMovimento);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext trace = new TraceContext())
                {
                    trace.TraceError(ce, TraceEventType.Warning);
                    // A CommunicationException from this retry propagates out after the using
                    // block disposes the trace context.
                    return pfGetProxy(true).GetMovimentiContratto(pIdStudio, pOperatoreConnesso, pMovimento);
                }
            }
        }
        //salvataggio movimenti contratto
        public VALLAREX.Cosmo.Interop.ResultItem SetMovimentiContratto(string pIdStudio, ICollection pMovimenti)
        {
            // pMovimenti is an untyped ICollection. Each element goes to the proxy as given, and
            // the ResultItem reports the outcome in the service's own terms.
            try
            {
                return pfGetProxy(false).SetMovimentiContratto(pIdStudio, pMovimenti);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext trace = new TraceContext())
                {
                    trace.TraceError(ce, TraceEventType.Warning);
                    // The whole collection is sent again on retry, not only the items that might
                    // have failed.
                    return pfGetProxy(true).SetMovimentiContratto(pIdStudio, pMovimenti);
                }
            }
        }
        //modifica movimenti contratto
        public ResultItem ModificaMovimentiContratto(string pIdStudio, ICollection pMovimenti)
        {
            // This method has the same signature shape as SetMovimentiContratto but calls a
            // different service operation. Callers choose between them, since neither method
            // inspects the movements.
            try
            {
                return pfGetProxy(false).ModificaMovimentiContratto(pIdStudio, pMovimenti);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext trace = new TraceContext())
                {
                    trace.TraceError(ce, TraceEventType.Warning);
                    // The retry returns the second attempt's ResultItem. The first attempt's
                    // outcome is only visible as the logged exception.
                    return pfGetProxy(true).ModificaMovimentiContratto(pIdStudio, pMovimenti);
                }
            }
        }
       
        /// <summary>
        /// All six values are primitives or DateTime, passed by value. pDataChiusura is sent as the
        /// DateTime it is, with no conversion of Kind or time zone here.
        /// </summary>
        public bool UpdateRigoContratto(int pIdContratto, int pIdAdempimento, DateTime pDataChiusura, int pNrPratica, bool pCreaCambioAnno, bool pDatiEconomici)
        {
            try
            {
                return pfGetProxy(false).UpdateRigoContratto(pIdContratto, pIdAdempimento, pDataChiusura, pNrPratica, pCreaCambioAnno, pDatiEconomici);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext trace = new TraceContext())
                {
                    trace.TraceError(ce, TraceEventType.Warning);
                    // The bool result of the second attempt is the method's result. A false from
                    // the service is returned and not treated as a failure.
                    return pfGetProxy(true).UpdateRigoContratto(pIdContratto, pIdAdempimento, pDataChiusura, pNrPratica, pCreaCambioAnno, pDatiEconomici);
                }
            }
        }
        
        /// <summary>
        /// pDataScadenzaDa and pDataScadenzaA are raw long values, not DateTime. No conversion or
        /// range check happens here, so callers must use whatever encoding the service expects.
        /// </summary>
        public DataTable GetContrattiDaRinnovare(string pIdStudio, Contratto pContratto, ArrayList pClienti, long pDataScadenzaDa, long pDataScadenzaA, string pModello, bool pAll)
        {
            try
            {
                return pfGetProxy(false).GetContrattiDaRinnovare(pIdStudio, pContratto, pClienti, pDataScadenzaDa, pDataScadenzaA, pModello, pAll);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext trace = new TraceContext())
                {
                    trace.TraceError(ce, TraceEventType.Warning);
                    // pClienti is resent as the same ArrayList on retry. pAll and pModello are
                    // also unchanged.
                    return pfGetProxy(true).GetContrattiDaRinnovare(pIdStudio, pContratto, pClienti, pDataScadenzaDa, pDataScadenzaA, pModello, pAll);
                }
            }
        }

        /// <summary>
        /// pRenewal holds the renewal input. The returned ResultItemRenewal is the service's
        /// object, handed back unchanged.
        /// </summary>
        public VALLAREX.Cosmo.Interop.ResultItemRenewal GeneraContratto(string pStudio, string pUsername, VALLAREX.Cosmo.Interop.RenewalObj pRenewal)
        {
            try
            {
                return pfGetProxy(false).GeneraContratto(pStudio, pUsername, pRenewal);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext trace = new TraceContext())
                {
                    trace.TraceError(ce, TraceEventType.Warning);
                    // A renewal that completed on the service before the channel failed would be
                    // requested a second time by this call.
                    return pfGetProxy(true).GeneraContratto(pStudio, pUsername, pRenewal);
                }
            }
        }

        /// <summary>
        /// pCumulativo is a nullable bool. A null value is forwarded as null and not mapped to
        /// false.
        /// </summary>
        public int GetClienteModello(string pIdStudio, string pIdModello, string pIdCliente, long pDataDa, long pDataA, bool? pCumulativo)
        {
            try
            {
                // The date bounds pDataDa and pDataA are longs passed without conversion, just as
                // in GetContrattiDaRinnovare.
                return pfGetProxy(false).GetClienteModello(pIdStudio, pIdModello, pIdCliente, pDataDa, pDataA, pCumulativo);
            } 
            catch (CommunicationException ce)
            {
                using (TraceContext trace = new TraceContext())
                {
                    trace.TraceError(ce, TraceEventType.Warning);
                    return pfGetProxy(true).GetClienteModello(pIdStudio, pIdModello, pIdCliente, pDataDa, pDataA, pCumulativo);
                }
            }
        }

        /// <summary>
        /// The operator copy runs in the direction named by the method.
        /// CopiaOperatoriPraticaToContratto takes identical parameters and calls the reverse
        /// operation.
        /// </summary>
        public bool CopiaOperatoriContrattoToPratica(string pIdStudio, int pIdContratto, int pIdAdempimento, int pIdPratica, string pIdSoggFatt)
        {
            try
            {
                return pfGetProxy(false).CopiaOperatoriContrattoToPratica(pIdStudio, pIdContratto, pIdAdempimento, pIdPratica, pIdSoggFatt);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext trace = new TraceContext())
                {
                    trace.TraceError(ce, TraceEventType.Warning);
                    // The second copy request carries the same contract, adempimento and pratica
                    // ids.
                    return pfGetProxy(true).CopiaOperatoriContrattoToPratica(pIdStudio, pIdContratto, pIdAdempimento, pIdPratica, pIdSoggFatt);
                }
            }
        }

        /// <summary>
        /// This method has the same parameter list as CopiaOperatoriContrattoToPratica, so swapping
        /// the two calls compiles without error.
        /// </summary>
        public bool CopiaOperatoriPraticaToContratto(string pIdStudio, int pIdContratto, int pIdAdempimento, int pIdPratica, string pIdSoggFatt)
        {
            try
            {
                return pfGetProxy(false).CopiaOperatoriPraticaToContratto(pIdStudio, pIdContratto, pIdAdempimento, pIdPratica, pIdSoggFatt);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext trace = new TraceContext())
                {
                    trace.TraceError(ce, TraceEventType.Warning);
                    return pfGetProxy(true).CopiaOperatoriPraticaToContratto(pIdStudio, pIdContratto, pIdAdempimento, pIdPratica, pIdSoggFatt);
                }
            }
        }
        

        /// <summary>
        /// pExInfo travels with the contract. The RetNuovaPratica result is whatever the service
        /// builds, returned unchanged.
        /// </summary>
        public VALLAREX.Cosmo.Interop.RetNuovaPratica GeneraContrattoMultiplo(string idStudio, string operatorUsername, Contratto pContratto, VALLAREX.Cosmo.Interop.ExInfoMultipleContract pExInfo)
        {
            try
            {
                return pfGetProxy(false).GeneraContrattoMultiplo(idStudio, operatorUsername, pContratto, pExInfo);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext trace = new TraceContext())
                {
                    trace.TraceError(ce, TraceEventType.Warning);
                    return pfGetProxy(true).GeneraContrattoMultiplo(idStudio, operatorUsername, pContratto, pExInfo);
                }
            }
        }

        /// <summary>
        /// This method differs from GeneraContrattoMultiplo only in the proxy operation called and
        /// in returning a RetNuovaPraticaList.
        /// </summary>
        public VALLAREX.Cosmo.Interop.RetNuovaPraticaList GeneraContrattoCumulativoMultiplo(string idStudio, string operatorUsername, Contratto pContratto, VALLAREX.Cosmo.Interop.ExInfoMultipleContract pExInfo)
        {
            try
            {
                return pfGetProxy(false).GeneraContrattoCumulativoMultiplo(idStudio, operatorUsername, pContratto, pExInfo);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext trace = new TraceContext())
                {
                    trace.TraceError(ce, TraceEventType.Warning);
                    // Retrying a generation call resends the same contract and pExInfo objects.
                    return pfGetProxy(true).GeneraContrattoCumulativoMultiplo(idStudio, operatorUsername, pContratto, pExInfo);
                }
            }
        }

        /// <summary>
        /// This is the one method in this group that takes no studio id. All criteria travel inside
        /// the CustomerContactsQuery object.
        /// </summary>
        public System.Collections.ArrayList GetContattiClienti(VALLAREX.Cosmo.Interop.CustomerContactsQuery pCustomerContactsQuery)
        {
            try
            {
                return pfGetProxy(false).GetContattiClienti(pCustomerContactsQuery);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext trace = new TraceContext())
                {
                    trace.TraceError(ce, TraceEventType.Warning);
                    return pfGetProxy(true).GetContattiClienti(pCustomerContactsQuery);
                }
            }
        }
        

        /// <summary>
        /// The studio id and the billing-subject string are forwarded. The DataTable is returned
        /// without any shaping here.
        /// </summary>
        public DataTable GetClientiRpt(string pIdStudio, string pSoggettoFatturante)
        {
            try
            {
                return pfGetProxy(false).GetClientiRpt(pIdStudio, pSoggettoFatturante);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext trace = new TraceContext())
                {
                    trace.TraceError(ce, TraceEventType.Warning);
                    return pfGetProxy(true).GetClientiRpt(pIdStudio, pSoggettoFatturante);
                }
            }
        }

        /// <summary>
        /// pAnno is forwarded as a plain int with no range check. The int result is the service's
        /// value.
        /// </summary>
        public int GenerazionePraticheStandardAll(string pIdStudio, string pIdCliente, int pAnno)
        {
            try
            {
                return pfGetProxy(false).GenerazionePraticheStandardAll(pIdStudio, pIdCliente, pAnno);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext trace = new TraceContext())
                {
                    trace.TraceError(ce, TraceEventType.Warning);
                    // A generation that completed before the channel failed is requested again by
                    // this retry with the same year and client.
                    return pfGetProxy(true).GenerazionePraticheStandardAll(pIdStudio, pIdCliente, pAnno);
                }
            }
        }


        /// <summary>
        /// The DataTable returned by the service is handed back as is.
        /// </summary>
        public DataTable GetOperatoriRigoContratto(string pIdStudio, RigoContratto pRigo)
        {
            try
            {
                return pfGetProxy(false).GetOperatoriRigoContratto(pIdStudio, pRigo);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext trace = new TraceContext())
                {
                    trace.TraceError(ce, TraceEventType.Warning);
                    return pfGetProxy(true).GetOperatoriRigoContratto(pIdStudio, pRigo);
                }
            }
        }

        /// <summary>
        /// The int result is returned unchanged. This method does not check for duplicate
        /// operators.
        /// </summary>
        public int InsertOperatoreRigoContratto(string pIdStudio, OperatorePraticheRigoContratto pOperatore)
        {
            try
            {
                return pfGetProxy(false).InsertOperatoreRigoContratto(pIdStudio, pOperatore);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext trace = new TraceContext())
                {
                    trace.TraceError(ce, TraceEventType.Warning);
                    // Resending the insert can produce a second request for the same operator if
                    // the first one reached the service.
                    return pfGetProxy(true).InsertOperatoreRigoContratto(pIdStudio, pOperatore);
                }
            }
        }

        /// <summary>
        /// The whole RigoContratto is forwarded. The bool result is the service's own answer, and
        /// false is returned as is.
        /// </summary>
        public bool DeleteOperatoriRigoContratto(string pIdStudio, RigoContratto pRigo)
        {
            try
            {
                return pfGetProxy(false).DeleteOperatoriRigoContratto(pIdStudio, pRigo);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext trace = new TraceContext())
                {
                    trace.TraceError(ce, TraceEventType.Warning);
                    return pfGetProxy(true).DeleteOperatoriRigoContratto(pIdStudio, pRigo);
                }
            }
        }

        /// <summary>
        /// pCosto and pRicavo are single-precision floats and are sent without rounding, so any
        /// precision loss happens before this call.
        /// </summary>
        public bool UpdateDatiEconomiciOperatoreRigo(string pIdStudio, RigoContratto pRigo, float pCosto, float pRicavo)
        {
            try
            {
                return pfGetProxy(false).UpdateDatiEconomiciOperatoreRigo(pIdStudio, pRigo, pCosto, pRicavo);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext trace = new TraceContext())
                {
                    trace.TraceError(ce, TraceEventType.Warning);
                    return pfGetProxy(true).UpdateDatiEconomiciOperatoreRigo(pIdStudio, pRigo, pCosto, pRicavo);
                }
            }
        }

        /// <summary>
        /// The HelpClientiEnum value selects the lookup. Both code strings are forwarded as given,
        /// null included.
        /// </summary>
        public DataTable GetHelpGenerico(HelpClientiEnum pHelp, string pCodiceMaster, string pCodiceDetail)
        {
            try
            {
                return pfGetProxy(false).GetHelpGenerico(pHelp, pCodiceMaster, pCodiceDetail);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext trace = new TraceContext())
                {
                    trace.TraceError(ce, TraceEventType.Warning);
                    return pfGetProxy(true).GetHelpGenerico(pHelp, pCodiceMaster, pCodiceDetail);
                }
            }
        }

        #endregion

        #region IDiagnosticsServices Members

        /// <summary>
        /// pAnagrafica is typed by interface. The caller's concrete object goes to the proxy
        /// unchanged, and the ResultItem carries the service's check outcome.
        /// </summary>
        public ResultItem CheckAnagrafica(string pIdStudio, string pOperatore, VALLAREX.Cosmo.Interop.IMasterDataEx pAnagrafica)
        {
            try
            {
                return pfGetProxy(false).CheckAnagrafica(pIdStudio, pOperatore, pAnagrafica);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext trace = new TraceContext())
                {
                    trace.TraceError(ce, TraceEventType.Warning);
                    return pfGetProxy(true).CheckAnagrafica(pIdStudio, pOperatore, pAnagrafica);
                }
            }
        }

        /// <summary>
        /// This method takes the same parameters as CheckAnagrafica but calls a different proxy
        /// operation.
        /// </summary>
        public VALLAREX.Cosmo.Interop.ResultItem CheckAnagraficaEsterna(string pIdStudio, string pOperatore, VALLAREX.Cosmo.Interop.IMasterDataEx pAnagrafica)
        {
            try
            {
                return pfGetProxy(false).CheckAnagraficaEsterna(pIdStudio, pOperatore, pAnagrafica);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext trace = new TraceContext())
                {
                    trace.TraceError(ce, TraceEventType.Warning);
                    return pfGetProxy(true).CheckAnagraficaEsterna(pIdStudio, pOperatore, pAnagrafica);
                }
            }
        }


        #endregion

        #region IStudioServices Members

        /// <summary>
        /// The studio id parameter is named pStudioID here. It is forwarded in first position like
        /// the others.
        /// </summary>
        public DataTable GetDatiOperatore(string pStudioID, OperatoriGestioneStudioQry pQry)
        {
            try
            {
                return pfGetProxy(false).GetDatiOperatore(pStudioID, pQry);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext trace = new TraceContext())
                {
                    trace.TraceError(ce, TraceEventType.Warning);
                    return pfGetProxy(true).GetDatiOperatore(pStudioID, pQry);
                }
            }
        }

        #endregion

        #region IStudioServices Members

        #region Verifica aggiornamenti CAF

        /// <summary>
        /// pIdOperatoreConnesso and the query object are forwarded. The result table is returned as
        /// is.
        /// </summary>
        public DataTable GetLavoriInScadenza(string pIdStudio, string pIdOperatoreConnesso, LavoriInScadenzaQry pLavInScadenzaQry)
        {
            try
            {
                return pfGetProxy(false).GetLavoriInScadenza(pIdStudio, pIdOperatoreConnesso, pLavInScadenzaQry);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext trace = new TraceContext())
                {
                    trace.TraceError(ce, TraceEventType.Warning);
                    return pfGetProxy(true).GetLavoriInScadenza(pIdStudio, pIdOperatoreConnesso, pLavInScadenzaQry);
                }
            }
        }

        /// <summary>
        /// This method takes the same three arguments as GetLavoriInScadenza but returns an int
        /// from a separate service call, so the count and the table can reflect different moments.
        /// </summary>
        public int GetNrLavoriInScadenza(string pIdStudio, string pIdOperatoreConnesso, LavoriInScadenzaQry pLavInScadenzaQry)
        {
            try
            {
                return pfGetProxy(false).GetNrLavoriInScadenza(pIdStudio, pIdOperatoreConnesso, pLavInScadenzaQry);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext trace = new TraceContext())
                {
                    trace.TraceError(ce, TraceEventType.Warning);
                    return pfGetProxy(true).GetNrLavoriInScadenza(pIdStudio, pIdOperatoreConnesso, pLavInScadenzaQry);
                }
            }
        }

        /// <summary>
        /// The LavoriInScadenzaStudio object is the only argument. Any studio scoping must be
        /// inside it.
        /// </summary>
        public ResultItem InsertScadenzaStudio(LavoriInScadenzaStudio p)
        {
            try
            {
                return pfGetProxy(false).InsertScadenzaStudio(p);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext trace = new TraceContext())
                {
                    trace.TraceError(ce, TraceEventType.Warning);
                    return pfGetProxy(true).InsertScadenzaStudio(p);
                }
            }
        }

        /// <summary>
        /// Only the int id is sent, with no studio id. The ResultItem reports the service's
        /// outcome.
        /// </summary>
        public ResultItem DeleteScadenzaStudio(int pIdScadenza)
        {
            try
            {
                return pfGetProxy(false).DeleteScadenzaStudio(pIdScadenza);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext trace = new TraceContext())
                {
                    trace.TraceError(ce, TraceEventType.Warning);
                    return pfGetProxy(true).DeleteScadenzaStudio(pIdScadenza);
                }
            }
        }

        /// <summary>
        /// This method has the same signature as DeleteScadenzaStudio but calls the separate Figlie
        /// operation. Neither method calls the other.
        /// </summary>
        public ResultItem DeleteScadenzaStudioFiglie(int pIdScadenza)
        {
            try
            {
                return pfGetProxy(false).DeleteScadenzaStudioFiglie(pIdScadenza);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext trace = new TraceContext())
                {
                    trace.TraceError(ce, TraceEventType.Warning);
                    return pfGetProxy(true).DeleteScadenzaStudioFiglie(pIdScadenza);
                }
            }
        }

        /// <summary>
        /// The whole object is sent, and the service decides which fields change.
        /// </summary>
        public ResultItem UpdateScadenzaStudio(LavoriInScadenzaStudio p)
        {
            try
            {
                return pfGetProxy(false).UpdateScadenzaStudio(p);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext trace = new TraceContext())
                {
                    trace.TraceError(ce, TraceEventType.Warning);
                    return pfGetProxy(true).UpdateScadenzaStudio(p);
                }
            }
        }

        /// <summary>
        /// pCodice is forwarded as given. The result is an untyped ArrayList.
        /// </summary>
        public ArrayList GetTipoScadenza(string pCodice)
        {
            try
            {
                return pfGetProxy(false).GetTipoScadenza(pCodice);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext trace = new TraceContext())
                {
                    trace.TraceError(ce, TraceEventType.Warning);
                    return pfGetProxy(true).GetTipoScadenza(pCodice);
                }
            }
        }

        /// <summary>
        /// On a CommunicationException the insert is retried once, so the same TipoScadenza can be
        /// sent twice.
        /// </summary>
        public ResultItem InsertTipoScadenza(TipoScadenza p)
        {
            try
            {
                return pfGetProxy(false).InsertTipoScadenza(p);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext trace = new TraceContext())
                {
                    trace.TraceError(ce, TraceEventType.Warning);
                    return pfGetProxy(true).InsertTipoScadenza(p);
                }
            }
        }

        /// <summary>
        /// This method follows the same pattern as InsertTipoScadenza but calls the update
        /// operation.
        /// </summary>
        public ResultItem UpdateTipoScadenza(TipoScadenza p)
        {
            try
            {
                return pfGetProxy(false).UpdateTipoScadenza(p);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext trace = new TraceContext())
                {
                    trace.TraceError(ce, TraceEventType.Warning);
                    return pfGetProxy(true).UpdateTipoScadenza(p);
                }
            }
        }

        /// <summary>
        /// The full TipoScadenza object is passed for deletion, not just a key.
        /// </summary>
        public ResultItem DeleteTipoScadenza(TipoScadenza p)
        {
            try
            {
                return pfGetProxy(false).DeleteTipoScadenza(p);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext trace = new TraceContext())
                {
                    trace.TraceError(ce, TraceEventType.Warning);
                    return pfGetProxy(true).DeleteTipoScadenza(p);
                }
            }
        }

        /// <summary>
        /// The int result is returned from the service without interpretation.
        /// </summary>
        public int CaricaLavoriInScadenzaStudioDaCIsam(string pIdStudio, string pIdOperatore)
        {
            try
            {
                return pfGetProxy(false).CaricaLavoriInScadenzaStudioDaCIsam(pIdStudio, pIdOperatore);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext trace = new TraceContext())
                {
                    trace.TraceError(ce, TraceEventType.Warning);
                    return pfGetProxy(true).CaricaLavoriInScadenzaStudioDaCIsam(pIdStudio, pIdOperatore);
                }
            }
        }

        /// <summary>
        /// pId is a nullable int, and a null value is forwarded as null to the proxy.
        /// </summary>
        public ArrayList GetLavoriInScadenzaStudio(string pIdStudio, int? pId)
        {
            try
            {
                return pfGetProxy(false).GetLavoriInScadenzaStudio(pIdStudio, pId);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext trace = new TraceContext())
                {
                    trace.TraceError(ce, TraceEventType.Warning);
                    // This last retry follows the pattern of every method above: the same
                    // arguments go to pfGetProxy(true), with no further attempt after it.
                    return pfGetProxy(true).GetLavoriInScadenzaStudio(pIdStudio, pId);
                }
            }
        }

        #endregion

        #endregion
    }
}
