/*
 * Forwards each call for billing reports, customers, service types and indexes, profitability
 * lists and invoice issuers to a service proxy, with one retry when communication fails. Every
 * method passes its arguments unchanged to the object returned by pfGetProxy(false) and returns
 * that object's result. If the call throws CommunicationException, the method opens a
 * Trace.TraceContext, records the exception at Warning level, and repeats the same call on
 * pfGetProxy(true). The result or exception of that second call goes straight back to the caller.
 * No state is kept here beyond what pfGetProxy supplies, so the only required order is: first
 * attempt, trace on failure, then retry.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.ServiceModel;
using VALLAREX.Cosmo.Interop;
using System.Data.Common;
using System.Collections.Generic;
using System.Windows.Forms;
using Trace = VALLAREX.Utils.Trace;

namespace VALLAREX.Cosmo.Runtime
{
	public  partial class IStudioServices_wcfproxy : IStudioServices, IARKManagerDirezioneStudio, IDiagnosticsServices 
	{
                /// <summary>
                /// Both attempts pass studioid, operatorUsername and param through untouched. The
                /// result is whatever the proxy yields, with no null check here, so a null from the
                /// service reaches the caller as null.
                /// </summary>
                public BillingReportExtractProcessQueryResult BillingReportExtractProcessQuery(string studioid, string operatorUsername, ElabProcessLockQueryParam  param)
                {
                        // The catch below matches CommunicationException and its subclasses. In
                        // WCF these include FaultException, so a fault reported by the service is
                        // retried just like a broken channel. TimeoutException is not a
                        // CommunicationException and leaves the method without a retry.
                        try
                        {
                                 return  pfGetProxy(false).BillingReportExtractProcessQuery(studioid, operatorUsername, param);
                        }
                        catch(CommunicationException cex)
                        {
                                // The using block disposes the trace context whether the retry
                                // returns or throws, so a second failure propagates after the
                                // context has been closed.
                                using(Trace.TraceContext tc = new Trace.TraceContext ())
                                {       
                                    // The first failure is only traced, at Warning level, and
                                    // never rethrown. The caller learns of it only if the retry
                                    // also fails, and then sees the retry's exception instead.
                                    tc.TraceError(cex, TraceEventType.Warning);
                                         // The retry is not inside any try, so a second
                                         // CommunicationException escapes to the caller. Each call
                                         // therefore makes at most two attempts: one on
                                         // pfGetProxy(false), then one on pfGetProxy(true).
                                         return  pfGetProxy(true).BillingReportExtractProcessQuery(studioid, operatorUsername, param);
                                }
                        }
                }

                /// <summary>
                /// Status lookup with the same one-retry wrapper. The query instance the caller
                /// supplied is handed unchanged to both attempts.
                /// </summary>
                public BillingReportStatus BillingReportStatusGet(string studioid, string operatorUsername, BillingReportStatusQuery  query)
                {
                        try
                        {
                                 return  pfGetProxy(false).BillingReportStatusGet(studioid, operatorUsername, query);
                        }
                        catch(CommunicationException cex)
                        {
                                using(Trace.TraceContext tc = new Trace.TraceContext ())
                                {       
                                    tc.TraceError(cex, TraceEventType.Warning);
                                         // The retry's BillingReportStatus is returned directly.
                                         // Nothing marks that it came from the second attempt, so
                                         // callers cannot tell a first-try result from a retried
                                         // one.
                                         return  pfGetProxy(true).BillingReportStatusGet(studioid, operatorUsername, query);
                                }
                        }
                }

                /// <summary>
                /// The service's ResultItem is returned without being read, so the caller must
                /// check it to learn whether the delete succeeded. If the first attempt throws
                /// after the request reached the service, the retry sends the same delete again
                /// with the same query.
                /// </summary>
                public ResultItem BillingReportDelete(string studioid, string operatorUsername, Interop.BillingReportYearIIQuery  query)
                {
                        try
                        {
                                 return  pfGetProxy(false).BillingReportDelete(studioid, operatorUsername, query);
                        }
                        catch(CommunicationException cex)
                        {
                                using(Trace.TraceContext tc = new Trace.TraceContext ())
                                {       
                                    tc.TraceError(cex, TraceEventType.Warning);
                                         return  pfGetProxy(true).BillingReportDelete(studioid, operatorUsername, query);
                                }
                        }
                }

                /// <summary>
                /// Takes and returns untyped Hashtable bags. Keys and values are whatever the
                /// service defines; this wrapper neither validates par nor inspects the returned
                /// table.
                /// </summary>
                public Hashtable BillingReportExtractUtils(string studioid, string operatorUsername, Hashtable  par)
                {
                        try
                        {
                                 return  pfGetProxy(false).BillingReportExtractUtils(studioid, operatorUsername, par);
                        }
                        catch(CommunicationException cex)
                        {
                                using(Trace.TraceContext tc = new Trace.TraceContext ())
                                {       
                                    tc.TraceError(cex, TraceEventType.Warning);
                                         return  pfGetProxy(true).BillingReportExtractUtils(studioid, operatorUsername, par);
                                }
                        }
                }

                /// <summary>
                /// Forwards the Customer object as pQueryParam and returns the Customers collection
                /// from whichever attempt completes.
                /// </summary>
                public Customers GetExternalCustomers(string pIdStudio, string pIdOperatore, Customer  pQueryParam)
                {
                        try
                        {
                                 return  pfGetProxy(false).GetExternalCustomers(pIdStudio, pIdOperatore, pQueryParam);
                        }
                        catch(CommunicationException cex)
                        {
                                using(Trace.TraceContext tc = new Trace.TraceContext ())
                                {       
                                    tc.TraceError(cex, TraceEventType.Warning);
                                         return  pfGetProxy(true).GetExternalCustomers(pIdStudio, pIdOperatore, pQueryParam);
                                }
                        }
                }

                /// <summary>
                /// Returns an untyped ArrayList, so the element types are set only by the service
                /// and callers must cast each element themselves.
                /// </summary>
                public ArrayList GetClientiEx(string pIdStudio, string pOperatoreConnesso, CustomerStudioQry  PQuery)
                {
                        try
                        {
                                 return  pfGetProxy(false).GetClientiEx(pIdStudio, pOperatoreConnesso, PQuery);
                        }
                        catch(CommunicationException cex)
                        {
                                using(Trace.TraceContext tc = new Trace.TraceContext ())
                                {       
                                    tc.TraceError(cex, TraceEventType.Warning);
                                         return  pfGetProxy(true).GetClientiEx(pIdStudio, pOperatoreConnesso, PQuery);
                                }
                        }
                }

                /// <summary>
                /// The service's int is returned unchanged. When both attempts fail, no default
                /// count such as zero is produced, because the second exception propagates.
                /// </summary>
                public int GetCustomerPagedCount(string pIdStudio, string pOperatoreConnesso, CustomerStudioQry  PQuery)
                {
                        try
                        {
                                 return  pfGetProxy(false).GetCustomerPagedCount(pIdStudio, pOperatoreConnesso, PQuery);
                        }
                        catch(CommunicationException cex)
                        {
                                using(Trace.TraceContext tc = new Trace.TraceContext ())
                                {       
                                    tc.TraceError(cex, TraceEventType.Warning);
                                         // If the data changes between the failed first attempt
                                         // and this retry, the count returned reflects the moment
                                         // of the second call.
                                         return  pfGetProxy(true).GetCustomerPagedCount(pIdStudio, pOperatoreConnesso, PQuery);
                                }
                        }
                }

                /// <summary>
                /// pRecordXPage and pPage are forwarded without range checks. For example, with 20
                /// records per page and page 3, both attempts send 20 and 3. Zero or negative
                /// values reach the service exactly as given.
                /// </summary>
                public ArrayList GetCustomerPaged(string pIdStudio, string pOperatoreConnesso, CustomerStudioQry  PQuery, int pRecordXPage, int pPage)
                {
                        try
                        {
                                 return  pfGetProxy(false).GetCustomerPaged(pIdStudio, pOperatoreConnesso, PQuery, pRecordXPage, pPage);
                        }
                        catch(CommunicationException cex)
                        {
                                using(Trace.TraceContext tc = new Trace.TraceContext ())
                                {       
                                    tc.TraceError(cex, TraceEventType.Warning);
                                         // The retry asks for the same page number, so the caller
                                         // receives that page and not the next one.
                                         return  pfGetProxy(true).GetCustomerPaged(pIdStudio, pOperatoreConnesso, PQuery, pRecordXPage, pPage);
                                }
                        }
                }

                /// <summary>
                /// Looks up by pIdStudio and the single customeSubjectTypeAndCode string. The int
                /// result comes straight from whichever attempt succeeds.
                /// </summary>
                public int GetClienteBase(string pIdStudio, string customeSubjectTypeAndCode)
                {
                        try
                        {
                                 return  pfGetProxy(false).GetClienteBase(pIdStudio, customeSubjectTypeAndCode);
                        }
                        catch(CommunicationException cex)
                        {
                                using(Trace.TraceContext tc = new Trace.TraceContext ())
                                {       
                                    tc.TraceError(cex, TraceEventType.Warning);
                                         return  pfGetProxy(true).GetClienteBase(pIdStudio, customeSubjectTypeAndCode);
                                }
                        }
                }

                /// <summary>
                /// The bool is the service's own answer. A false return is passed back as is, while
                /// a communication failure on both attempts surfaces as an exception rather than as
                /// false.
                /// </summary>
                public bool InsertCliente(string pIdStudio, string pIdCliente)
                {
                        try
                        {
                                 return  pfGetProxy(false).InsertCliente(pIdStudio, pIdCliente);
                        }
                        catch(CommunicationException cex)
                        {
                                using(Trace.TraceContext tc = new Trace.TraceContext ())
                                {       
                                    tc.TraceError(cex, TraceEventType.Warning);
                                         // A true from the retry cannot be told apart from a true
                                         // on the first attempt.
                                         return  pfGetProxy(true).InsertCliente(pIdStudio, pIdCliente);
                                }
                        }
                }

                /// <summary>
                /// practiceId (an ArrayList), checkCustomerValidity and the long date are all
                /// forwarded as given, with the same values on both attempts.
                /// </summary>
                public Interop.PracticeXCustomer PracticeXCustomerGet(string studioid, string operatorUsername, ArrayList practiceId, bool checkCustomerValidity, long date)
                {
                        try
                        {
                                 return  pfGetProxy(false).PracticeXCustomerGet(studioid, operatorUsername, practiceId, checkCustomerValidity, date);
                        }
                        catch(CommunicationException cex)
                        {
                                using(Trace.TraceContext tc = new Trace.TraceContext ())
                                {       
                                    tc.TraceError(cex, TraceEventType.Warning);
                                         return  pfGetProxy(true).PracticeXCustomerGet(studioid, operatorUsername, practiceId, checkCustomerValidity, date);
                                }
                        }
                }

                /// <summary>
                /// Declared to return ICollection rather than ArrayList, unlike the methods around
                /// it; the concrete type is whatever the proxy returns.
                /// </summary>
                public ICollection GetPrestazioneByTipo(string pIdStudio, string pOperatore, PrestazioneQry  pQry)
                {
                        try
                        {
                                 return  pfGetProxy(false).GetPrestazioneByTipo(pIdStudio, pOperatore, pQry);
                        }
                        catch(CommunicationException cex)
                        {
                                using(Trace.TraceContext tc = new Trace.TraceContext ())
                                {       
                                    tc.TraceError(cex, TraceEventType.Warning);
                                         return  pfGetProxy(true).GetPrestazioneByTipo(pIdStudio, pOperatore, pQry);
                                }
                        }
                }

                /// <summary>
                /// Takes the same PrestazioneQry type as GetPrestazioneByTipo but returns an
                /// ArrayList. The two methods call separate proxy operations.
                /// </summary>
                public ArrayList GetPrestazione(string pIdStudio, string pOperatore, PrestazioneQry  pQry)
                {
                        try
                        {
                                 return  pfGetProxy(false).GetPrestazione(pIdStudio, pOperatore, pQry);
                        }
                        catch(CommunicationException cex)
                        {
                                using(Trace.TraceContext tc = new Trace.TraceContext ())
                                {       
                                    tc.TraceError(cex, TraceEventType.Warning);
                                         return  pfGetProxy(true).GetPrestazione(pIdStudio, pOperatore, pQry);
                                }
                        }
                }

                /// <summary>
                /// Uses its own PrestazioneCompleteQry type; the forwarding and single retry are
                /// the same as in the other query methods.
                /// </summary>
                public ArrayList GetPrestazioneComplete(string pIdStudio, string pOperatore, PrestazioneCompleteQry  pQry)
                {
                        try
                        {
                                 return  pfGetProxy(false).GetPrestazioneComplete(pIdStudio, pOperatore, pQry);
                        }
                        catch(CommunicationException cex)
                        {
                                using(Trace.TraceContext tc = new Trace.TraceContext ())
                                {       
                                    tc.TraceError(cex, TraceEventType.Warning);
                                         return  pfGetProxy(true).GetPrestazioneComplete(pIdStudio, pOperatore, pQry);
                                }
                        }
                }

                /// <summary>
                /// Parameterless lookup: no studio or operator is sent, so the result depends only
                /// on the service and on the proxy that pfGetProxy supplies.
                /// </summary>
                public TipoPrestazioneList GetTipoPrestazioniOnorari()
                {
                        try
                        {
                                 return  pfGetProxy(false).GetTipoPrestazioniOnorari();
                        }
                        catch(CommunicationException cex)
                        {
                                using(Trace.TraceContext tc = new Trace.TraceContext ())
                                {       
                                    tc.TraceError(cex, TraceEventType.Warning);
                                         return  pfGetProxy(true).GetTipoPrestazioniOnorari();
                                }
                        }
                }

                /// <summary>
                /// Like GetTipoPrestazioniOnorari, this takes no arguments and returns a
                /// TipoPrestazioneList. Each of these list getters calls a distinct proxy operation
                /// and has its own one-retry wrapper.
                /// </summary>
                public TipoPrestazioneList GetTipoPrestazioniOnorariProfessionali()
                {
                        try
                        {
                                 return  pfGetProxy(false).GetTipoPrestazioniOnorariProfessionali();
                        }
                        catch(CommunicationException cex)
                        {
                                using(Trace.TraceContext tc = new Trace.TraceContext ())
                                {       
                                    tc.TraceError(cex, TraceEventType.Warning);
                                         return  pfGetProxy(true).GetTipoPrestazioniOnorariProfessionali();
                                }
                        }
                }

                /// <summary>
                /// With no arguments, the retry repeats the call exactly, since nothing can differ
                /// between the two attempts.
                /// </summary>
                public TipoPrestazioneList GetTipoPrestazioniAnticipazioni()
                {
                        try
                        {
                                 return  pfGetProxy(false).GetTipoPrestazioniAnticipazioni();
                        }
                        catch(CommunicationException cex)
                        {
                                using(Trace.TraceContext tc = new Trace.TraceContext ())
                                {       
                                    tc.TraceError(cex, TraceEventType.Warning);
                                         return  pfGetProxy(true).GetTipoPrestazioniAnticipazioni();
                                }
                        }
                }

                /// <summary>
                /// The TipoPrestazioneList from the retry is returned without anything from the
                /// failed first attempt, which produced no value.
                /// </summary>
                public TipoPrestazioneList GetTipoPrestazioniSpese()
                {
                        try
                        {
                                 return  pfGetProxy(false).GetTipoPrestazioniSpese();
                        }
                        catch(CommunicationException cex)
                        {
                                using(Trace.TraceContext tc = new Trace.TraceContext ())
                                {       
                                    tc.TraceError(cex, TraceEventType.Warning);
                                         return  pfGetProxy(true).GetTipoPrestazioniSpese();
                                }
                        }
                }

                /// <summary>
                /// Same parameterless pattern, so a failure on both attempts throws rather than
                /// yielding an empty TipoPrestazioneList.
                /// </summary>
                public TipoPrestazioneList GetTipoPrestazioniNonSoggetteRitenuteAcconto()
                {
                        try
                        {
                                 return  pfGetProxy(false).GetTipoPrestazioniNonSoggetteRitenuteAcconto();
                        }
                        catch(CommunicationException cex)
                        {
                                using(Trace.TraceContext tc = new Trace.TraceContext ())
                                {       
                                    tc.TraceError(cex, TraceEventType.Warning);
                                         return  pfGetProxy(true).GetTipoPrestazioniNonSoggetteRitenuteAcconto();
                                }
                        }
                }

                /// <summary>
                /// As with the other TipoPrestazioneList getters, the result is passed through with
                /// no filtering or caching here, so every call reaches the proxy again.
                /// </summary>
                public TipoPrestazioneList GetTipoPrestazioniNonContabilizzate()
                {
                        try
                        {
                                 return  pfGetProxy(false).GetTipoPrestazioniNonContabilizzate();
                        }
                        catch(CommunicationException cex)
                        {
                                using(Trace.TraceContext tc = new Trace.TraceContext ())
                                {       
                                    tc.TraceError(cex, TraceEventType.Warning);
                                         return  pfGetProxy(true).GetTipoPrestazioniNonContabilizzate();
                                }
                        }
                }

                /// <summary>
                /// Parameterless; returns an untyped ArrayList straight from the proxy.
                /// </summary>
                public ArrayList GetPrestIndexes()
                {
                        try
                        {
                                 return  pfGetProxy(false).GetPrestIndexes();
                        }
                        catch(CommunicationException cex)
                        {
                                using(Trace.TraceContext tc = new Trace.TraceContext ())
                                {       
                                    tc.TraceError(cex, TraceEventType.Warning);
                                         return  pfGetProxy(true).GetPrestIndexes();
                                }
                        }
                }

                /// <summary>
                /// A separate parameterless operation from GetPrestIndexes. The two lists are
                /// fetched independently, and each fetch may trigger its own retry.
                /// </summary>
                public ArrayList GetPrestIndexCombo()
                {
                        try
                        {
                                 return  pfGetProxy(false).GetPrestIndexCombo();
                        }
                        catch(CommunicationException cex)
                        {
                                using(Trace.TraceContext tc = new Trace.TraceContext ())
                                {       
                                    tc.TraceError(cex, TraceEventType.Warning);
                                         return  pfGetProxy(true).GetPrestIndexCombo();
                                }
                        }
                }

                /// <summary>
                /// The key string and the value list are forwarded unchanged. The returned
                /// Hashtable is not checked against the list, so if a requested value has no entry,
                /// only the caller can notice.
                /// </summary>
                public Hashtable GetPrestIndexDesc(string pIdStudio, string pOperatore, string pPrestIndexKey, ArrayList pPrestIndexValueList)
                {
                        try
                        {
                                 return  pfGetProxy(false).GetPrestIndexDesc(pIdStudio, pOperatore, pPrestIndexKey, pPrestIndexValueList);
                        }
                        catch(CommunicationException cex)
                        {
                                using(Trace.TraceContext tc = new Trace.TraceContext ())
                                {       
                                    tc.TraceError(cex, TraceEventType.Warning);
                                         return  pfGetProxy(true).GetPrestIndexDesc(pIdStudio, pOperatore, pPrestIndexKey, pPrestIndexValueList);
                                }
                        }
                }

                /// <summary>
                /// pBag comes first here, ahead of the studio and operator ids. The same Hashtable
                /// instance and the same pDate are sent on both attempts, so a retry uses the
                /// caller's date rather than a fresh one.
                /// </summary>
                public ServiceCodeKey GetServiceCodeKey(Hashtable pBag, string pIdStudio, string pIdOperatoreConnesso, string pServiceCode, string pInvoiceIssuer, DateTime pDate)
                {
                        try
                        {
                                 return  pfGetProxy(false).GetServiceCodeKey(pBag, pIdStudio, pIdOperatoreConnesso, pServiceCode, pInvoiceIssuer, pDate);
                        }
                        catch(CommunicationException cex)
                        {
                                using(Trace.TraceContext tc = new Trace.TraceContext ())
                                {       
                                    tc.TraceError(cex, TraceEventType.Warning);
                                         return  pfGetProxy(true).GetServiceCodeKey(pBag, pIdStudio, pIdOperatoreConnesso, pServiceCode, pInvoiceIssuer, pDate);
                                }
                        }
                }

                /// <summary>
                /// Returns the IDataAttributes interface from the proxy; nothing here fixes its
                /// concrete type.
                /// </summary>
                public IDataAttributes GetDataAttribute()
                {
                        try
                        {
                                 return  pfGetProxy(false).GetDataAttribute();
                        }
                        catch(CommunicationException cex)
                        {
                                using(Trace.TraceContext tc = new Trace.TraceContext ())
                                {       
                                    tc.TraceError(cex, TraceEventType.Warning);
                                         return  pfGetProxy(true).GetDataAttribute();
                                }
                        }
                }

                /// <summary>
                /// A void operation: success is signalled only by the absence of an exception.
                /// After a first failure, the only way to succeed is for the retry to complete.
                /// </summary>
                public void CustomerBlackListSet(string studioId, string operatorUsername, ClienteBlackList  pCliente)
                {
                        try
                        {
                                 pfGetProxy(false).CustomerBlackListSet(studioId, operatorUsername, pCliente);
                        }
                        catch(CommunicationException cex)
                        {
                                using(Trace.TraceContext tc = new Trace.TraceContext ())
                                {       
                                    tc.TraceError(cex, TraceEventType.Warning);
                                         // With no value to return, the method ends once this
                                         // retry completes; a failing retry still throws to the
                                         // caller.
                                         pfGetProxy(true).CustomerBlackListSet(studioId, operatorUsername, pCliente);
                                }
                        }
                }

                /// <summary>
                /// Forwards pMovimenti together with the contract, contract-row and practice
                /// objects, and returns the ArrayList the service produces. The same argument
                /// instances are reused for the retry.
                /// </summary>
                public ArrayList GeneraMovimenti(string pStudio, string pUsername, ArrayList pMovimenti, Contratto  pContratto, RigoContratto  pRigoContratto, Pratica  pPratica)
                {
                        try
                        {
                                 return  pfGetProxy(false).GeneraMovimenti(pStudio, pUsername, pMovimenti, pContratto, pRigoContratto, pPratica);
                        }
                        catch(CommunicationException cex)
                        {
                                using(Trace.TraceContext tc = new Trace.TraceContext ())
                                {       
                                    tc.TraceError(cex, TraceEventType.Warning);
                                         return  pfGetProxy(true).GeneraMovimenti(pStudio, pUsername, pMovimenti, pContratto, pRigoContratto, pPratica);
                                }
                        }
                }

                /// <summary>
                /// All six arguments, including dataInizioValidita, go unchanged to both attempts.
                /// The ResultItem carries the service's outcome and is not inspected here.
                /// </summary>
                public ResultItem InvoiceIssuerCustomerLinkSetIfEmpty(string studioId, string operatorUsername, string customerSubjctTypeAndCode, string iiSubjctTypeAndCode, string tcrUsername, DateTime dataInizioValidita)
                {
                        try
                        {
                                 return  pfGetProxy(false).InvoiceIssuerCustomerLinkSetIfEmpty(studioId, operatorUsername, customerSubjctTypeAndCode, iiSubjctTypeAndCode, tcrUsername, dataInizioValidita);
                        }
                        catch(CommunicationException cex)
                        {
                                using(Trace.TraceContext tc = new Trace.TraceContext ())
                                {       
                                    tc.TraceError(cex, TraceEventType.Warning);
                                         return  pfGetProxy(true).InvoiceIssuerCustomerLinkSetIfEmpty(studioId, operatorUsername, customerSubjctTypeAndCode, iiSubjctTypeAndCode, tcrUsername, dataInizioValidita);
                                }
                        }
                }

                /// <summary>
                /// Has the same parameter list as InvoiceIssuerCustomerLinkSetIfEmpty but calls a
                /// different proxy operation; the retry repeats the same arguments.
                /// </summary>
                public ResultItem InvoiceIssuerCustomerLinkResume(string studioId, string operatorUsername, string customerSubjctTypeAndCode, string iiSubjctTypeAndCode, string tcrUsername, DateTime dataInizioValidita)
                {
                        try
                        {
                                 return  pfGetProxy(false).InvoiceIssuerCustomerLinkResume(studioId, operatorUsername, customerSubjctTypeAndCode, iiSubjctTypeAndCode, tcrUsername, dataInizioValidita);
                        }
                        catch(CommunicationException cex)
                        {
                                using(Trace.TraceContext tc = new Trace.TraceContext ())
                                {       
                                    tc.TraceError(cex, TraceEventType.Warning);
                                         return  pfGetProxy(true).InvoiceIssuerCustomerLinkResume(studioId, operatorUsername, customerSubjctTypeAndCode, iiSubjctTypeAndCode, tcrUsername, dataInizioValidita);
                                }
                        }
                }

                /// <summary>
                /// Each of the four GetRedditivita methods takes only pIdStudio and a
                /// RedditivitaQry, with no operator argument, and returns an ArrayList from its own
                /// proxy operation.
                /// </summary>
                public ArrayList GetRedditivitaPratica(string pIdStudio, RedditivitaQry  pQry)
                {
                        try
                        {
                                 return  pfGetProxy(false).GetRedditivitaPratica(pIdStudio, pQry);
                        }
                        catch(CommunicationException cex)
                        {
                                using(Trace.TraceContext tc = new Trace.TraceContext ())
                                {       
                                    tc.TraceError(cex, TraceEventType.Warning);
                                         return  pfGetProxy(true).GetRedditivitaPratica(pIdStudio, pQry);
                                }
                        }
                }

                /// <summary>
                /// Same RedditivitaQry type as GetRedditivitaPratica, but routed to the proxy's
                /// GetRedditivitaCliente operation.
                /// </summary>
                public ArrayList GetRedditivitaCliente(string pIdStudio, RedditivitaQry  pQry)
                {
                        try
                        {
                                 return  pfGetProxy(false).GetRedditivitaCliente(pIdStudio, pQry);
                        }
                        catch(CommunicationException cex)
                        {
                                using(Trace.TraceContext tc = new Trace.TraceContext ())
                                {       
                                    tc.TraceError(cex, TraceEventType.Warning);
                                         return  pfGetProxy(true).GetRedditivitaCliente(pIdStudio, pQry);
                                }
                        }
                }

                /// <summary>
                /// The query object is forwarded unchanged on both attempts, as in the other
                /// profitability methods.
                /// </summary>
                public ArrayList GetRedditivitaModello(string pIdStudio, RedditivitaQry  pQry)
                {
                        try
                        {
                                 return  pfGetProxy(false).GetRedditivitaModello(pIdStudio, pQry);
                        }
                        catch(CommunicationException cex)
                        {
                                using(Trace.TraceContext tc = new Trace.TraceContext ())
                                {       
                                    tc.TraceError(cex, TraceEventType.Warning);
                                         return  pfGetProxy(true).GetRedditivitaModello(pIdStudio, pQry);
                                }
                        }
                }

                /// <summary>
                /// The last of the four profitability lookups; an exception from the retry
                /// propagates exactly as in its siblings.
                /// </summary>
                public ArrayList GetRedditivitaResponsabile(string pIdStudio, RedditivitaQry  pQry)
                {
                        try
                        {
                                 return  pfGetProxy(false).GetRedditivitaResponsabile(pIdStudio, pQry);
                        }
                        catch(CommunicationException cex)
                        {
                                using(Trace.TraceContext tc = new Trace.TraceContext ())
                                {       
                                    tc.TraceError(cex, TraceEventType.Warning);
                                         return  pfGetProxy(true).GetRedditivitaResponsabile(pIdStudio, pQry);
                                }
                        }
                }

                /// <summary>
                /// pOperatoreConnesso and pUsernameOperatore are both strings, so the compiler
                /// cannot catch them being swapped. They are forwarded in the order received.
                /// </summary>
                public SoggettiFatturanti GetSoggettiFatturantiDaOperatore(string pIdStudio, string pOperatoreConnesso, string pUsernameOperatore)
                {
                        try
                        {
                                 return  pfGetProxy(false).GetSoggettiFatturantiDaOperatore(pIdStudio, pOperatoreConnesso, pUsernameOperatore);
                        }
                        catch(CommunicationException cex)
                        {
                                using(Trace.TraceContext tc = new Trace.TraceContext ())
                                {       
                                    tc.TraceError(cex, TraceEventType.Warning);
                                         return  pfGetProxy(true).GetSoggettiFatturantiDaOperatore(pIdStudio, pOperatoreConnesso, pUsernameOperatore);
                                }
                        }
                }

                /// <summary>
                /// Returns SoggettiFatturanti like GetSoggettiFatturantiDaOperatore, but selects by
                /// a SoggettoFatturanteQry object rather than by an operator string.
                /// </summary>
                public SoggettiFatturanti GetSoggettiFatturantiCompleto(string pIdStudio, string pOperatoreConnesso, SoggettoFatturanteQry  pQry)
                {
                        try
                        {
                                 return  pfGetProxy(false).GetSoggettiFatturantiCompleto(pIdStudio, pOperatoreConnesso, pQry);
                        }
                        catch(CommunicationException cex)
                        {
                                using(Trace.TraceContext tc = new Trace.TraceContext ())
                                {       
                                    tc.TraceError(cex, TraceEventType.Warning);
                                         return  pfGetProxy(true).GetSoggettiFatturantiCompleto(pIdStudio, pOperatoreConnesso, pQry);
                                }
                        }
                }

                /// <summary>
                /// pDmQry is typed object, so any value compiles here and is forwarded without a
                /// type check; whether the service accepts it is decided beyond this wrapper.
                /// </summary>
                public SoggettiFatturanti InvoiceIssuerBaseGetConfig(string pIdStudio, string pOperatoreConnesso, object pDmQry, SoggettoFatturanteQry  pQry)
                {
                        try
                        {
                                 return  pfGetProxy(false).InvoiceIssuerBaseGetConfig(pIdStudio, pOperatoreConnesso, pDmQry, pQry);
                        }
                        catch(CommunicationException cex)
                        {
                                using(Trace.TraceContext tc = new Trace.TraceContext ())
                                {       
                                    tc.TraceError(cex, TraceEventType.Warning);
                                         return  pfGetProxy(true).InvoiceIssuerBaseGetConfig(pIdStudio, pOperatoreConnesso, pDmQry, pQry);
                                }
                        }
                }

                /// <summary>
                /// Uses the SoggettoFatturanteSAQry type rather than SoggettoFatturanteQry, while
                /// returning the same SoggettiFatturanti type.
                /// </summary>
                public SoggettiFatturanti InvoiceIssuerSAGetConfig(string pIdStudio, string pOperatoreConnesso, SoggettoFatturanteSAQry  pQry)
                {
                        try
                        {
                                 return  pfGetProxy(false).InvoiceIssuerSAGetConfig(pIdStudio, pOperatoreConnesso, pQry);
                        }
                        catch(CommunicationException cex)
                        {
                                using(Trace.TraceContext tc = new Trace.TraceContext ())
                                {       
                                    tc.TraceError(cex, TraceEventType.Warning);
                                         return  pfGetProxy(true).InvoiceIssuerSAGetConfig(pIdStudio, pOperatoreConnesso, pQry);
                                }
                        }
                }

                /// <summary>
                /// Returns a ReportSoggettoFatturanteSa for the given studio, issuer id and query,
                /// all forwarded positionally and unchanged.
                /// </summary>
                public ReportSoggettoFatturanteSa GetInvoiceIssuerReportSa(string pIdStudio, string pIdSgoggettoFatturante, ReportSoggettoFatturanteQry  pQry)
                {
                        try
                        {
                                 return  pfGetProxy(false).GetInvoiceIssuerReportSa(pIdStudio, pIdSgoggettoFatturante, pQry);
                        }
                        catch(CommunicationException cex)
                        {
                                using(Trace.TraceContext tc = new Trace.TraceContext ())
                                {       
                                    tc.TraceError(cex, TraceEventType.Warning);
                                         return  pfGetProxy(true).GetInvoiceIssuerReportSa(pIdStudio, pIdSgoggettoFatturante, pQry);
                                }
                        }
                }

                /// <summary>
                /// Returns a ListOfInvoiceIssuerOperator; pQueryParam is forwarded unchanged on
                /// both attempts.
                /// </summary>
                public ListOfInvoiceIssuerOperator GetOperatoriSoggettoFatturante(string pIdStudio, string pIdSoggettoFatturante, OperatoriSoggettoFatturanteQry  pQueryParam)
                {
                        try
                        {
                                 return  pfGetProxy(false).GetOperatoriSoggettoFatturante(pIdStudio, pIdSoggettoFatturante, pQueryParam);
                        }
                        catch(CommunicationException cex)
                        {
                                using(Trace.TraceContext tc = new Trace.TraceContext ())
                                {       
                                    tc.TraceError(cex, TraceEventType.Warning);
                                         return  pfGetProxy(true).GetOperatoriSoggettoFatturante(pIdStudio, pIdSoggettoFatturante, pQueryParam);
                                }
                        }
                }

                /// <summary>
                /// Sends the whole pTitolareCostiRicaviList in one call and returns a
                /// ResultItemList. On retry the full list is sent again, not just the entries the
                /// first attempt may have left unprocessed.
                /// </summary>
                public ResultItemList SetTCRSoggettoFatturante(string pIdStudio, ArrayList pTitolareCostiRicaviList)
                {
                        try
                        {
                                 return  pfGetProxy(false).SetTCRSoggettoFatturante(pIdStudio, pTitolareCostiRicaviList);
                        }
                        catch(CommunicationException cex)
                        {
                                using(Trace.TraceContext tc = new Trace.TraceContext ())
                                {       
                                    tc.TraceError(cex, TraceEventType.Warning);
                                         return  pfGetProxy(true).SetTCRSoggettoFatturante(pIdStudio, pTitolareCostiRicaviList);
                                }
                        }
                }
	}
}
