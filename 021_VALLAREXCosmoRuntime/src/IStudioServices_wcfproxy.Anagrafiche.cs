/*
 * Forwards each master-data operation to the service contract returned by pfGetProxy and retries
 * it once if communication fails. Every method first calls pfGetProxy(false) and passes its
 * arguments through unchanged. If that call throws a CommunicationException, the exception is
 * written to a TraceContext at Warning level and the same operation is repeated once on
 * pfGetProxy(true). The caller receives whatever the retry returns or throws, because a second
 * failure is not caught. The methods in this file keep no state of their own, and calls need no
 * particular order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.ServiceModel;
using VALLAREX.Cosmo.Interop;
using static VALLAREX.Cosmo.Interop.ExportObjMasterData;
using VALLAREX.Utils;
using VALLAREX.Utils.Trace;

namespace VALLAREX.Cosmo.Runtime
{
	public partial class IStudioServices_wcfproxy : IStudioServices, IARKManagerDirezioneStudio, IDiagnosticsServices
	{
        #region ANAGRAFICHE GENERICHE

        #region Soggetto Fatturante

        #region Get

        /// <summary>
        /// Returns the untyped ArrayList produced for the address query. pOperatorCode and pQry are
        /// forwarded as received, so no filtering by operator or query fields happens in this
        /// method.
        /// </summary>
        public ArrayList GetInvoiceIssuerAddress(string pIdStudio, string pOperatorCode, AddressQry pQry)
        {
            try
            {
                // The first attempt uses pfGetProxy(false) and returns its result directly. The
                // catch below handles only CommunicationException, so any other exception type
                // reaches the caller with no trace and no retry.
                return this.pfGetProxy(false).GetInvoiceIssuerAddress(pIdStudio, pOperatorCode, pQry);
            }
            catch (CommunicationException ce)
            {
                // The TraceContext is disposed when the using block ends, including when the retry
                // itself throws. A second CommunicationException is not caught here and propagates
                // to the caller.
                using (TraceContext tc = new TraceContext())
                {
                    // The failure is logged at Warning level because the call is still repeated
                    // below. In WCF, FaultException derives from CommunicationException, so a
                    // fault returned by the service also lands in this catch and triggers the
                    // retry.
                    tc.TraceError(ce, TraceEventType.Warning);
                    // This is the only retry, with pfGetProxy(true) and identical arguments. There
                    // is no loop, so at most two calls are made per invocation.
                    return this.pfGetProxy(true).GetInvoiceIssuerAddress(pIdStudio, pOperatorCode, pQry);
                }
            }
        }

        #endregion

        #endregion

        #region Codici SA

        /// <summary>
        /// Uses the same single-retry wrapper as GetInvoiceIssuerAddress. pSubjectType is forwarded
        /// without validation, so null or empty strings go to the service as they are.
        /// </summary>
        public ArrayList GetSubjectTypeSA(string pIdStudio, string pSubjectType)
        {
            try
            {
                // On success the ArrayList is returned untouched; element types are not fixed by
                // this signature, so callers must cast each item themselves.
                return this.pfGetProxy(false).GetSubjectTypeSA(pIdStudio, pSubjectType);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext tc = new TraceContext())
                {
                    tc.TraceError(ce, TraceEventType.Warning);
                    return this.pfGetProxy(true).GetSubjectTypeSA(pIdStudio, pSubjectType);
                }
            }
        }

        /// <summary>
        /// Looks up records by pRitenutaId through the proxy. The id is a string here and is not
        /// parsed or checked locally.
        /// </summary>
        public ArrayList GetRitenutaAcconto(string pIdStudio, string pRitenutaId)
        {
            try
            {
                return this.pfGetProxy(false).GetRitenutaAcconto(pIdStudio, pRitenutaId);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext tc = new TraceContext())
                {
                    tc.TraceError(ce, TraceEventType.Warning);
                    // The retry sends the same pIdStudio and pRitenutaId, so a value the service
                    // rejects fails the same way twice.
                    return this.pfGetProxy(true).GetRitenutaAcconto(pIdStudio, pRitenutaId);
                }
            }
        }

        /// <summary>
        /// Forwards pCode unchanged on both attempts. An empty result list and a failure are
        /// distinguished only by whether an exception escapes.
        /// </summary>
        public ArrayList GetTipoContributoIntegrativo(string pIdStudio, string pCode)
        {
            try
            {
                return this.pfGetProxy(false).GetTipoContributoIntegrativo(pIdStudio, pCode);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext tc = new TraceContext())
                {
                    tc.TraceError(ce, TraceEventType.Warning);
                    return this.pfGetProxy(true).GetTipoContributoIntegrativo(pIdStudio, pCode);
                }
            }
        }

        /// <summary>
        /// pIgnoreCase is only handed to the service. pCode is not case-folded locally, so the
        /// flag's effect depends entirely on the remote side.
        /// </summary>
        public ArrayList GetCciaa(string pIdStudio, string pCode, bool pIgnoreCase)
        {
            try
            {
                return this.pfGetProxy(false).GetCciaa(pIdStudio, pCode, pIgnoreCase);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext tc = new TraceContext())
                {
                    tc.TraceError(ce, TraceEventType.Warning);
                    return this.pfGetProxy(true).GetCciaa(pIdStudio, pCode, pIgnoreCase);
                }
            }

        }

        /// <summary>
        /// Takes a query object instead of a code. The same pQry reference is used for both the
        /// first attempt and the retry.
        /// </summary>
        public ArrayList GetNaturaGiuridica(string pIdStudio, NaturaGiuridicaQry pQry)
        {
            try
            {
                return this.pfGetProxy(false).GetNaturaGiuridica(pIdStudio, pQry);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext tc = new TraceContext())
                {
                    tc.TraceError(ce, TraceEventType.Warning);
                    return this.pfGetProxy(true).GetNaturaGiuridica(pIdStudio, pQry);
                }
            }
        }

        #endregion

        #region Altro

        /// <summary>
        /// Sends the whole list in one call and returns the ResultItemList. If communication fails,
        /// the entire list is sent again on the retry, not just some of its items.
        /// </summary>
        public ResultItemList SetInvoiceIssuerOperator(string pIdStudio, ArrayList pListOfInvoiceIssuerOperator)
        {
            try
            {
                // Per-item outcomes, if any, come only from the returned ResultItemList; nothing
                // here inspects it.
                return this.pfGetProxy(false).SetInvoiceIssuerOperator(pIdStudio, pListOfInvoiceIssuerOperator);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext tc = new TraceContext())
                {
                    tc.TraceError(ce, TraceEventType.Warning);
                    return this.pfGetProxy(true).SetInvoiceIssuerOperator(pIdStudio, pListOfInvoiceIssuerOperator);
                }
            }
        }

        /// <summary>
        /// cancellazione base di un soggetto fatturante
        /// </summary>
        public ResultItemSoggettoFatturante InvoiceIssuerDeleteBase(string pIdStudio, string pInvoiceIssuerId)
        {
            // Deletes by issuer id with no extra parameters. The ResultItemSoggettoFatturante from
            // whichever attempt completes is returned as is.
            try
            {
                return this.pfGetProxy(false).InvoiceIssuerDeleteBase(pIdStudio, pInvoiceIssuerId);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext tc = new TraceContext())
                {
                    tc.TraceError(ce, TraceEventType.Warning);
                    return this.pfGetProxy(true).InvoiceIssuerDeleteBase(pIdStudio, pInvoiceIssuerId);
                }
            }
        }

        /// <summary>
        /// A delete that also carries pUsername and a DataUpdateParam, all forwarded identically on
        /// the retry.
        /// </summary>
        public ResultItemSoggettoFatturante InvoiceIssuerDeleteSA(string pIdStudio, string pUsername, string pInvoiceIssuerId, DataUpdateParam pParam)
        {
            try
            {
                return this.pfGetProxy(false).InvoiceIssuerDeleteSA(pIdStudio, pUsername, pInvoiceIssuerId, pParam);
            }
            catch (System.ServiceModel.CommunicationException ce)
            {
                // System.ServiceModel.CommunicationException and this fully qualified TraceContext
                // are the same types the shorter catches reach through the using directives, so
                // the behaviour matches the other methods.
                using (VALLAREX.Utils.Trace.TraceContext tc = new VALLAREX.Utils.Trace.TraceContext())
                {
                    tc.TraceError(ce, TraceEventType.Warning);
                    return this.pfGetProxy(true).InvoiceIssuerDeleteSA(pIdStudio, pUsername, pInvoiceIssuerId, pParam);
                }
            }
        }

        /// <summary>
        /// inserimento di una struttura invoice issuer
        /// </summary>
        public ResultItemSoggettoFatturante InvoiceIssuerInsertBase(string pStudio, InvoiceIssuerConfig pSoggettoFatturante)
        {
            // The InvoiceIssuerConfig is sent unchanged on both attempts, together with pStudio in
            // the first position.
            try
            {
                return this.pfGetProxy(false).InvoiceIssuerInsertBase(pStudio, pSoggettoFatturante);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext tc = new TraceContext())
                {
                    tc.TraceError(ce, TraceEventType.Warning);
                    return this.pfGetProxy(true).InvoiceIssuerInsertBase(pStudio, pSoggettoFatturante);
                }
            }
        }

        /// <summary>
        /// Takes four arguments, including pUsername and an InsertInvoiceIssuerParams. All four are
        /// replayed in the same order if the first attempt fails.
        /// </summary>
        public ResultItemSoggettoFatturante InvoiceIssuerInsertSA(string pStudio, string pUsername, InvoiceIssuerConfig pSoggettoFatturante, InsertInvoiceIssuerParams pInsertInvoiceissuerParams)
        {
            try
            {
                // The returned ResultItemSoggettoFatturante is passed through without inspection,
                // so any error it reports must be checked by the caller.
                return this.pfGetProxy(false).InvoiceIssuerInsertSA(pStudio, pUsername, pSoggettoFatturante, pInsertInvoiceissuerParams);
            }
            catch (System.ServiceModel.CommunicationException ce)
            {
                using (VALLAREX.Utils.Trace.TraceContext tc = new VALLAREX.Utils.Trace.TraceContext())
                {
                    tc.TraceError(ce, TraceEventType.Warning);
                    return this.pfGetProxy(true).InvoiceIssuerInsertSA(pStudio, pUsername, pSoggettoFatturante, pInsertInvoiceissuerParams);
                }
            }
        }

        /// <summary>
        /// aggiornamento di una struttura invoice issuer
        /// </summary>
        public ResultItemSoggettoFatturante InvoiceIssuerUpdateBase(string pStudio, InvoiceIssuerConfig pSoggettoFatturante)
        {
            // Update counterpart of InvoiceIssuerInsertBase, with the same argument shape and the
            // same one-retry handling.
            try
            {
                return this.pfGetProxy(false).InvoiceIssuerUpdateBase(pStudio, pSoggettoFatturante);
            }
            catch (System.ServiceModel.CommunicationException ce)
            {
                using (VALLAREX.Utils.Trace.TraceContext tc = new VALLAREX.Utils.Trace.TraceContext())
                {
                    tc.TraceError(ce, TraceEventType.Warning);
                    return this.pfGetProxy(true).InvoiceIssuerUpdateBase(pStudio, pSoggettoFatturante);
                }
            }
        }

        /// <summary>
        /// Update variant carrying pUsername and InvoiceIssuerUpdateParams; every argument is
        /// forwarded verbatim to both attempts.
        /// </summary>
        public ResultItemSoggettoFatturante InvoiceIssuerUpdateSA(string pStudio, string pUsername, InvoiceIssuerConfig pSoggettoFatturante, InvoiceIssuerUpdateParams pInvoiceIssuerUpdateParams)
        {
            try
            {
                return this.pfGetProxy(false).InvoiceIssuerUpdateSA(pStudio, pUsername, pSoggettoFatturante, pInvoiceIssuerUpdateParams);
            }
            catch (System.ServiceModel.CommunicationException ce)
            {
                using (VALLAREX.Utils.Trace.TraceContext tc = new VALLAREX.Utils.Trace.TraceContext())
                {
                    tc.TraceError(ce, TraceEventType.Warning);
                    return this.pfGetProxy(true).InvoiceIssuerUpdateSA(pStudio, pUsername, pSoggettoFatturante, pInvoiceIssuerUpdateParams);
                }
            }
        }

        #endregion

        #endregion

        #region ANAGRAFICHE SPECIFICHE

        #region Anagrafica

        /// <summary>
        /// Returns an IMasterDataEx from the service instead of changing pAnagrafica in place. WCF
        /// sends arguments by serialization, so callers should use the returned object rather than
        /// expect their instance to be modified.
        /// </summary>
        public IMasterDataEx ImportAnagraficaEsterna(string pIdStudio, string pOperatore, IMasterDataEx pAnagrafica)
        {
            try
            {
                return this.pfGetProxy(false).ImportAnagraficaEsterna(pIdStudio, pOperatore, pAnagrafica);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext tc = new TraceContext())
                {
                    tc.TraceError(ce, TraceEventType.Warning);
                    // On retry the same pAnagrafica instance is serialized again, so the second
                    // attempt sees exactly the data the first one did.
                    return this.pfGetProxy(true).ImportAnagraficaEsterna(pIdStudio, pOperatore, pAnagrafica);
                }
            }
        }

        #region Set

        /// <summary>
        /// Two DataUpdateParam values are sent separately, pTipoUpdateMain and pTipoUpdateLinked.
        /// The Int32 result comes straight from the service and is not checked here.
        /// </summary>
        public Int32 AnagraficaClienteSet(string pIdStudio, string pOperatore, AnagraficaClienteSaConfig pCliente, DataUpdateParam pTipoUpdateMain, DataUpdateParam pTipoUpdateLinked)
        {
            try
            {
                return this.pfGetProxy(false).AnagraficaClienteSet(pIdStudio, pOperatore, pCliente, pTipoUpdateMain, pTipoUpdateLinked);
            }
            catch (System.ServiceModel.CommunicationException ce)
            {
                using (VALLAREX.Utils.Trace.TraceContext tc = new VALLAREX.Utils.Trace.TraceContext())
                {
                    tc.TraceError(ce, TraceEventType.Warning);
                    return this.pfGetProxy(true).AnagraficaClienteSet(pIdStudio, pOperatore, pCliente, pTipoUpdateMain, pTipoUpdateLinked);
                }
            }
        }

        #endregion

        #region Get

        /// <summary>
        /// restituisce l'elenco degli anagrafiche cliente 
        /// rispetto ai dati della mainanagrafica criteri di ricerca
        /// </summary>
        /// <returns>collection di anagraficacliente da utilizzare in load semplice</returns>
        public ArrayList AnagraficaClienteGet(string pIdStudio, string pOperatore, AnagraficaClienteSaQry pQryCliente)
        {
            // The ArrayList is returned unchanged from the proxy. pOperatore is forwarded
            // alongside the query on both attempts.
            try
            {
                return this.pfGetProxy(false).AnagraficaClienteGet(pIdStudio, pOperatore, pQryCliente);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext tc = new TraceContext())
                {
                    tc.TraceError(ce, TraceEventType.Warning);
                    return this.pfGetProxy(true).AnagraficaClienteGet(pIdStudio, pOperatore, pQryCliente);
                }
            }
        }

        /// <summary>
        /// restituisce l'elenco dei cliente rispetto ai dati della mainanagrafica criteri di ricerca
        /// </summary>
        /// <returns>collection di anagrafichegeneriche da utilizzare in load completo</returns>
        public MasterDataExList AnagraficaGenericaGet(string pIdStudio, string pOperatore, AnagraficaClienteSaQry pQryCliente)
        {
            // Uses the same AnagraficaClienteSaQry type as AnagraficaClienteGet, so one query
            // object can feed both calls. Only the return type differs, a MasterDataExList instead
            // of an ArrayList.
            try
            {
                return this.pfGetProxy(false).AnagraficaGenericaGet(pIdStudio, pOperatore, pQryCliente);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext tc = new TraceContext())
                {
                    tc.TraceError(ce, TraceEventType.Warning);
                    return this.pfGetProxy(true).AnagraficaGenericaGet(pIdStudio, pOperatore, pQryCliente);
                }
            }
        }

        #endregion

        #region Altro

        /// <summary>
        /// Takes no studio or operator argument, so the scope of the operation is not set here.
        /// Because it is void, a successful retry leaves the Warning trace as the only sign that
        /// the first attempt failed.
        /// </summary>
        public void MoveDatesFromAnagAllStudios()
        {
            try
            {
                this.pfGetProxy(false).MoveDatesFromAnagAllStudios();
            }
            catch (System.ServiceModel.CommunicationException ce)
            {
                using (VALLAREX.Utils.Trace.TraceContext tc = new VALLAREX.Utils.Trace.TraceContext())
                {
                    tc.TraceError(ce, TraceEventType.Warning);
                    // The retry runs the whole operation again with no arguments to distinguish it
                    // from the first call.
                    this.pfGetProxy(true).MoveDatesFromAnagAllStudios();
                }
            }
        }

        #endregion

        #endregion

        #region IndirizzoCliente

        #region Set

        /// <summary>
        /// Sends one IndirizzoCliente along with the studio and operator, and returns the
        /// ResultItemIndirizzo produced by whichever attempt completes.
        /// </summary>
        public ResultItemIndirizzo SetIndirizzoCliente(string pIdStudio, string pOperatore, IndirizzoCliente pIndirizzoCliente)
        {
            try
            {
                return this.pfGetProxy(false).SetIndirizzoCliente(pIdStudio, pOperatore, pIndirizzoCliente);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext tc = new TraceContext())
                {
                    tc.TraceError(ce, TraceEventType.Warning);
                    return this.pfGetProxy(true).SetIndirizzoCliente(pIdStudio, pOperatore, pIndirizzoCliente);
                }
            }
        }

        #endregion

        #region Get

        /// <summary>
        /// Unlike most getters in this file, it takes no studio id, so any scoping has to be
        /// carried inside pQryIndirizzo.
        /// </summary>
        public ArrayList GetIndirizzoCliente(IndirizzoClienteQry pQryIndirizzo)
        {
            try
            {
                return this.pfGetProxy(false).GetIndirizzoCliente(pQryIndirizzo);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext tc = new TraceContext())
                {
                    tc.TraceError(ce, TraceEventType.Warning);
                    // A retry failure is not caught, so callers never receive a null or empty list
                    // in place of an exception.
                    return this.pfGetProxy(true).GetIndirizzoCliente(pQryIndirizzo);
                }
            }
        }

        #endregion

        #endregion

        #region PersonalizzazioneCliente

        /// <summary>
        /// Void and without a studio id; the whole PersonalizzazioneCliente object is the only
        /// input, and it is resent on retry.
        /// </summary>
        public void SetPersonalizzazioneCliente(PersonalizzazioneCliente pPersCliente)
        {
            try
            {
                this.pfGetProxy(false).SetPersonalizzazioneCliente(pPersCliente);
            }
            catch (System.ServiceModel.CommunicationException ce)
            {
                using (VALLAREX.Utils.Trace.TraceContext tc = new VALLAREX.Utils.Trace.TraceContext())
                {
                    tc.TraceError(ce, TraceEventType.Warning);
                    // A second CommunicationException from this call escapes after the
                    // TraceContext is disposed.
                    this.pfGetProxy(true).SetPersonalizzazioneCliente(pPersCliente);
                }
            }
        }   
		
		/// <summary>
		/// The argument order is query first and studio id second, the reverse of most methods
		/// here. That order is kept on both attempts.
		/// </summary>
		public ArrayList  GetPersonalizzazioneCliente (PersonalizzazionetariffeclienteSAQry pPersonalizzazione, string pIdStudio)
		{
            try
            {
                return this.pfGetProxy(false).GetPersonalizzazioneCliente(pPersonalizzazione, pIdStudio);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext tc = new TraceContext())
                {
                    tc.TraceError(ce, TraceEventType.Warning);
                    return this.pfGetProxy(true).GetPersonalizzazioneCliente(pPersonalizzazione, pIdStudio);
                }
            }
		}

        #endregion

        #region ContattoCliente

        #region Set

        /// <summary>
        /// Takes only the ContattoCliente and returns the service's Int32 unchanged; no studio id
        /// is passed separately.
        /// </summary>
        public Int32 SetContattoCliente(ContattoCliente pContattoCliente)
        {
            try
            {
                return this.pfGetProxy(false).SetContattoCliente(pContattoCliente);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext tc = new TraceContext())
                {
                    tc.TraceError(ce, TraceEventType.Warning);
                    return this.pfGetProxy(true).SetContattoCliente(pContattoCliente);
                }
            }
        }

        #endregion

        #region Get

        /// <summary>
        /// Like GetPersonalizzazioneCliente, it puts the query before pIdStudio in the argument
        /// list.
        /// </summary>
        public ArrayList GetContattoCliente(ContattoClienteQry pContatto, string pIdStudio)
        {
            try
            {
                return this.pfGetProxy(false).GetContattoCliente(pContatto, pIdStudio);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext tc = new TraceContext())
                {
                    tc.TraceError(ce, TraceEventType.Warning);
                    return this.pfGetProxy(true).GetContattoCliente(pContatto, pIdStudio);
                }
            }
        }

        #endregion

        #endregion

        #region EstremiTariffarioCliente

        /// <summary>
        /// Void setter for an EstremiTariffarioCliente within pIdStudio. Success is signalled only
        /// by the absence of an exception.
        /// </summary>
        public void CustomerSaSet(string pIdStudio, EstremiTariffarioCliente pTariffarioCliente)
        {
            try
            {
                this.pfGetProxy(false).CustomerSaSet(pIdStudio, pTariffarioCliente);
            }
            catch (System.ServiceModel.CommunicationException ce)
            {
                using (VALLAREX.Utils.Trace.TraceContext tc = new VALLAREX.Utils.Trace.TraceContext())
                {
                    tc.TraceError(ce, TraceEventType.Warning);
                    this.pfGetProxy(true).CustomerSaSet(pIdStudio, pTariffarioCliente);
                }
            }
        }
		
		/// <summary>
		/// The two Int32 codes are forwarded as they are, so no range check happens before the
		/// remote call.
		/// </summary>
		public ArrayList  GetEstremiParcellazioneCliente (string pIdStudio, Int32 pCodiceAnagrafica, Int32 pCodiceEstremi)
		{
            try
            {
                return this.pfGetProxy(false).GetEstremiParcellazioneCliente(pIdStudio, pCodiceAnagrafica, pCodiceEstremi);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext tc = new TraceContext())
                {
                    tc.TraceError(ce, TraceEventType.Warning);
                    return this.pfGetProxy(true).GetEstremiParcellazioneCliente(pIdStudio, pCodiceAnagrafica, pCodiceEstremi);
                }
            }
		}

        #endregion

        #region Frazione

        /// <summary>
        /// pOperazione chooses the kind of change through StatusEnum, and pDataInizio is a
        /// DateTime. All five values, including pIdFrazione, are forwarded as received, and the
        /// Int32 result is not interpreted here.
        /// </summary>
        public Int32 SetFrazione(int pIdLocalita, int pIdFrazione, StatusEnum pOperazione, string pNomeFrazione, DateTime pDataInizio)
        {
            try
            {
                return this.pfGetProxy(false).SetFrazione(pIdLocalita, pIdFrazione, pOperazione, pNomeFrazione, pDataInizio);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext tc = new TraceContext())
                {
                    tc.TraceError(ce, TraceEventType.Warning);
                    return this.pfGetProxy(true).SetFrazione(pIdLocalita, pIdFrazione, pOperazione, pNomeFrazione, pDataInizio);
                }
            }
        }

        #endregion

        #region RecapitoContatto

        /// <summary>
        /// Takes the RecapitoContattoCliente alone, with no studio or operator, and returns
        /// nothing.
        /// </summary>
        public void SetRecapitoContatto(RecapitoContattoCliente pRecapito)
        {
            try
            {
                this.pfGetProxy(false).SetRecapitoContatto(pRecapito);
            }
            catch (System.ServiceModel.CommunicationException ce)
            {
                using (VALLAREX.Utils.Trace.TraceContext tc = new VALLAREX.Utils.Trace.TraceContext())
                {
                    tc.TraceError(ce, TraceEventType.Warning);
                    this.pfGetProxy(true).SetRecapitoContatto(pRecapito);
                }
            }
        }

        #endregion

        #region SoggettoFatturanteCliente

        #region Set

        /// <summary>
        /// Void setter for a SoggettoFatturanteCliente, scoped by the studio and operator passed
        /// with it.
        /// </summary>
        public void SetAbbClienteSoggetto(string pIdStudio, string pOperatore, SoggettoFatturanteCliente pSoggetto)
        {
            try
            {
                this.pfGetProxy(false).SetAbbClienteSoggetto(pIdStudio, pOperatore, pSoggetto);
            }
            catch (System.ServiceModel.CommunicationException ce)
            {
                using (VALLAREX.Utils.Trace.TraceContext tc = new VALLAREX.Utils.Trace.TraceContext())
                {
                    tc.TraceError(ce, TraceEventType.Warning);
                    this.pfGetProxy(true).SetAbbClienteSoggetto(pIdStudio, pOperatore, pSoggetto);
                }
            }
        }

        #endregion

        #region Get

        /// <summary>
        /// Returns the ArrayList for the SoggettoFatturanteClienteQry. The same query type also
        /// drives GetListinoSoggetto.
        /// </summary>
        public ArrayList GetAbbClienteSoggetto(string pIdStudio, SoggettoFatturanteClienteQry pQrySoggetto)
        {
            try
            {
                return this.pfGetProxy(false).GetAbbClienteSoggetto(pIdStudio, pQrySoggetto);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext tc = new TraceContext())
                {
                    tc.TraceError(ce, TraceEventType.Warning);
                    return this.pfGetProxy(true).GetAbbClienteSoggetto(pIdStudio, pQrySoggetto);
                }
            }
        }

        /// <summary>
        /// Same query type as GetAbbClienteSoggetto but with the arguments swapped, query first. It
        /// returns a typed ListinoEx rather than a list.
        /// </summary>
        public ListinoEx GetListinoSoggetto(SoggettoFatturanteClienteQry pQrySoggettoCliente, string pIdStudio)
        {
            try
            {
                return this.pfGetProxy(false).GetListinoSoggetto(pQrySoggettoCliente, pIdStudio);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext tc = new TraceContext())
                {
                    tc.TraceError(ce, TraceEventType.Warning);
                    return this.pfGetProxy(true).GetListinoSoggetto(pQrySoggettoCliente, pIdStudio);
                }
            }
        }

        #endregion

        #endregion

        #endregion

        #region UpdateStudioImport

        /// <summary>
        /// Returns the bool from the service. If both attempts fail, the caller gets an exception,
        /// never a default false.
        /// </summary>
        public bool IsCustomerDisabled(Int32 pIdAnagrafica, string pCodiceAnagrafica, string pIdStudio)
        {
            try
            {
                return this.pfGetProxy(false).IsCustomerDisabled(pIdAnagrafica, pCodiceAnagrafica, pIdStudio);
            }
            catch (System.ServiceModel.CommunicationException ce)
            {
                using (VALLAREX.Utils.Trace.TraceContext tc = new VALLAREX.Utils.Trace.TraceContext())
                {
                    tc.TraceError(ce, TraceEventType.Warning);
                    // The retry's bool is returned as is; no fallback value is computed locally.
                    return this.pfGetProxy(true).IsCustomerDisabled(pIdAnagrafica, pCodiceAnagrafica, pIdStudio);
                }
            }
        }

        #endregion

        #region FTP

        /// <summary>
        /// pIdStudio is an out parameter filled by the remote call. C# requires it to be assigned
        /// on every path that returns normally, and each path here does so through a proxy call.
        /// </summary>
        public void TestImportAnagraficheXML(out String pIdStudio, string fileXML, string flag)
        {
            try
            {
                // If this call throws, the value seen by the caller comes from the retry below,
                // which assigns pIdStudio again.
                this.pfGetProxy(false).TestImportAnagraficheXML(out pIdStudio, fileXML, flag);
            }
            catch (System.ServiceModel.CommunicationException ce)
            {
                using (VALLAREX.Utils.Trace.TraceContext tc = new VALLAREX.Utils.Trace.TraceContext())
                {
                    tc.TraceError(ce, TraceEventType.Warning);
                    // When the retry also throws, the method exits by exception, so the caller
                    // must not read pIdStudio.
                    this.pfGetProxy(true).TestImportAnagraficheXML(out pIdStudio, fileXML, flag);
                }
            }
        }

        #endregion

        #region AnagraficaClientePaged

        /// <summary>
        /// The page number and page size are forwarded without validation. Whether pPage counts
        /// from zero or one, and how out-of-range pages behave, is decided by the service.
        /// </summary>
        public ArrayList GetAnagraficaClientePaged(Int32 pPage, Int32 pRecordxPage, IAnagraficaClientePagedQry pQryCliente, string pIdStudio, string pOperatore)
        {
            try
            {
                return this.pfGetProxy(false).GetAnagraficaClientePaged(pPage, pRecordxPage, pQryCliente, pIdStudio, pOperatore);
            }
            catch (System.ServiceModel.CommunicationException ce)
            {
                using (VALLAREX.Utils.Trace.TraceContext tc = new VALLAREX.Utils.Trace.TraceContext())
                {
                    tc.TraceError(ce, TraceEventType.Warning);
                    return this.pfGetProxy(true).GetAnagraficaClientePaged(pPage, pRecordxPage, pQryCliente, pIdStudio, pOperatore);
                }
            }
        }

        /// <summary>
        /// Takes the same five arguments as GetAnagraficaClientePaged, so callers can pass
        /// identical values to both. The Int32 result is returned unchanged.
        /// </summary>
        public Int32 GetNrAnagrafichePaged(Int32 pPage, Int32 pRecordxPage, IAnagraficaClientePagedQry pQryCliente, string pIdStudio, string pOperatore)
        {
            try
            {
                return this.pfGetProxy(false).GetNrAnagrafichePaged(pPage, pRecordxPage, pQryCliente, pIdStudio, pOperatore);
            }
            catch (System.ServiceModel.CommunicationException ce)
            {
                using (VALLAREX.Utils.Trace.TraceContext tc = new VALLAREX.Utils.Trace.TraceContext())
                {
                    tc.TraceError(ce, TraceEventType.Warning);
                    return this.pfGetProxy(true).GetNrAnagrafichePaged(pPage, pRecordxPage, pQryCliente, pIdStudio, pOperatore);
                }
            }
        }

        #endregion

        #region DataInizioVariabile

        /// <summary>
        /// pDataIniziovaliditaa is a long, not a DateTime, and no conversion happens here. The
        /// caller must supply it in the form the service expects, together with the two
        /// StartDateToUpdateEnum and EntityTypeEnum selectors.
        /// </summary>
        public void FirstOccurrenceInitDateUpdate(string pIdStudio, int pIdAnagraficaCorrente, int pIdAnagraficaFirstOccurrence, long pDataIniziovaliditaa, StartDateToUpdateEnum startDateToUpdate, EntityTypeEnum pEntity)
        {
            try
            {
                this.pfGetProxy(false).FirstOccurrenceInitDateUpdate(pIdStudio, pIdAnagraficaCorrente, pIdAnagraficaFirstOccurrence, pDataIniziovaliditaa, startDateToUpdate, pEntity);
            }
            catch (System.ServiceModel.CommunicationException ce)
            {
                using (VALLAREX.Utils.Trace.TraceContext tc = new VALLAREX.Utils.Trace.TraceContext())
                {
                    tc.TraceError(ce, TraceEventType.Warning);
                    // All six arguments are replayed on retry, including both anagrafica ids and
                    // the long date value.
                    this.pfGetProxy(true).FirstOccurrenceInitDateUpdate(pIdStudio, pIdAnagraficaCorrente, pIdAnagraficaFirstOccurrence, pDataIniziovaliditaa, startDateToUpdate, pEntity);
                }
            }
        }

        #endregion

        #region HPItemObjectTable

        /// <summary>
        /// The HPItemObject passed as pUpdateQry is the same type that SetLastHPItemObject and
        /// DeleteLastHPItemObject send, used here as the lookup input.
        /// </summary>
        public ArrayList GetLastHPItemObject(HPItemObject pUpdateQry)
        {
            try
            {
                return this.pfGetProxy(false).GetLastHPItemObject(pUpdateQry);
            }
            catch (System.ServiceModel.CommunicationException ce)
            {
                using (VALLAREX.Utils.Trace.TraceContext tc = new VALLAREX.Utils.Trace.TraceContext())
                {
                    tc.TraceError(ce, TraceEventType.Warning);
                    return this.pfGetProxy(true).GetLastHPItemObject(pUpdateQry);
                }
            }
        }

        /// <summary>
        /// Takes a dedicated HPItemObjectQry instead of an HPItemObject. The result is still an
        /// untyped ArrayList.
        /// </summary>
        public ArrayList GetLastHPItemObjectComplete(HPItemObjectQry pUpdateQry)
        {
            try
            {
                return this.pfGetProxy(false).GetLastHPItemObjectComplete(pUpdateQry);
            }
            catch (System.ServiceModel.CommunicationException ce)
            {
                using (VALLAREX.Utils.Trace.TraceContext tc = new VALLAREX.Utils.Trace.TraceContext())
                {
                    tc.TraceError(ce, TraceEventType.Warning);
                    return this.pfGetProxy(true).GetLastHPItemObjectComplete(pUpdateQry);
                }
            }
        }

        /// <summary>
        /// Void write of one HPItemObject; nothing is returned to confirm the stored state.
        /// </summary>
        public void SetLastHPItemObject(HPItemObject pUpdate)
        {
            try
            {
                this.pfGetProxy(false).SetLastHPItemObject(pUpdate);
            }
            catch (System.ServiceModel.CommunicationException ce)
            {
                using (VALLAREX.Utils.Trace.TraceContext tc = new VALLAREX.Utils.Trace.TraceContext())
                {
                    tc.TraceError(ce, TraceEventType.Warning);
                    this.pfGetProxy(true).SetLastHPItemObject(pUpdate);
                }
            }
        }

        #endregion

        #region RigoDaContratto

        /// <summary>
        /// Returns an ICollection rather than an ArrayList, so callers can only enumerate and count
        /// the result without an explicit cast.
        /// </summary>
        public ICollection GetRigoDaContratto(string pIdStudio, QryAdempimento pQryRc)
        {
            try
            {
                return this.pfGetProxy(false).GetRigoDaContratto(pIdStudio, pQryRc);
            }
            catch (System.ServiceModel.CommunicationException ce)
            {
                using (VALLAREX.Utils.Trace.TraceContext tc = new VALLAREX.Utils.Trace.TraceContext())
                {
                    tc.TraceError(ce, TraceEventType.Warning);
                    return this.pfGetProxy(true).GetRigoDaContratto(pIdStudio, pQryRc);
                }
            }
        }

        #endregion

        #region DeleteLastHPItemObject

        /// <summary>
        /// Void delete taking a whole HPItemObject. On communication failure, the same object is
        /// sent to the retry call.
        /// </summary>
        public void DeleteLastHPItemObject(HPItemObject pHPItem)
        {
            try
            {
                this.pfGetProxy(false).DeleteLastHPItemObject(pHPItem);
            }
            catch (System.ServiceModel.CommunicationException ce)
            {
                using (VALLAREX.Utils.Trace.TraceContext tc = new VALLAREX.Utils.Trace.TraceContext())
                {
                    tc.TraceError(ce, TraceEventType.Warning);
                    this.pfGetProxy(true).DeleteLastHPItemObject(pHPItem);
                }
            }
        }

        #endregion

    }
}
