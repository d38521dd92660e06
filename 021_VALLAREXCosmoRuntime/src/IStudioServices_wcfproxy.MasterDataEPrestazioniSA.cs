/*
 * Forwards each service operation to a proxy obtained from pfGetProxy, passing the caller's
 * arguments through unchanged and returning the proxy's result as is. Every method first calls
 * pfGetProxy(false). If that call or the operation throws a CommunicationException, the exception
 * is written to a TraceContext at Warning level and the same operation is issued once more through
 * pfGetProxy(true). The retry's result is returned, and any exception the retry throws reaches the
 * caller. The class declares no fields in this part, so the proxy returned by pfGetProxy is the
 * only thing the methods have in common.
 */
namespace VALLAREX.Cosmo.Runtime
{
    using System;
    using System.Collections;
    using System.ServiceModel;
    using VALLAREX.Cosmo.Interop;
    using VALLAREX.Utils.Trace;

    public partial class IStudioServices_wcfproxy : IStudioServices, IARKManagerDirezioneStudio, IDiagnosticsServices
    {
        /// <summary>
        /// IdAnagrafica is an int and CodListino an immutable string, so the retry sends exactly
        /// the values of the first attempt, whatever the caller does in between.
        /// </summary>
        public ResultItem UpdateSoggettoFatturanteListinoSA(int IdAnagrafica, string CodListino)
        {
            // The try also covers pfGetProxy(false) itself, so a CommunicationException thrown
            // while getting the proxy leads to the retry just as one thrown by the operation does.
            try
            {
                return pfGetProxy(false).UpdateSoggettoFatturanteListinoSA(IdAnagrafica, CodListino);
            }
            catch (CommunicationException ce)
            {
                // The TraceContext exists only on the failure path; the using block keeps it open
                // across the retry and disposes it once the retry returns or throws.
                using (TraceContext ctx = new TraceContext())
                {
                    // Only the first failure is traced, at Warning level; a CommunicationException
                    // from the retry below is neither caught nor traced here and goes straight to
                    // the caller.
                    ctx.TraceError(ce, System.Diagnostics.TraceEventType.Warning);
                    // The retry's ResultItem is returned as is, so the caller can't tell from it
                    // whether one attempt or two were made.
                    return pfGetProxy(true).UpdateSoggettoFatturanteListinoSA(IdAnagrafica, CodListino);
                }
            }
        }
        /// <summary>
        /// The ArrayList is untyped, so callers must cast each element; whatever the proxy returns,
        /// null or empty included, is passed on without a check.
        /// </summary>
        public ArrayList GetSoggettoFatturanteListinoSA(SoggettoFatturanteListinoSAQry pQry)
        {
            try
            {
                return pfGetProxy(false).GetSoggettoFatturanteListinoSA(pQry);
            }
            catch (CommunicationException ce)
            {
                // In WCF a FaultException derives from CommunicationException, so a fault reported
                // by the service is also caught here and the query is sent a second time.
                using (TraceContext ctx = new TraceContext())
                {
                    ctx.TraceError(ce, System.Diagnostics.TraceEventType.Warning);
                    return pfGetProxy(true).GetSoggettoFatturanteListinoSA(pQry);
                }
            }
        }
        /// <summary>
        /// pQry is passed by reference to both attempts; nothing copies or resets it between them,
        /// so the retry sends the object in whatever state it has at that moment.
        /// </summary>
        public ArrayList GetCodiceIvaSA(CodiceIvaSAQry pQry)
        {
            try
            {
                return pfGetProxy(false).GetCodiceIvaSA(pQry);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext ctx = new TraceContext())
                {
                    ctx.TraceError(ce, System.Diagnostics.TraceEventType.Warning);
                    // The retry is a single attempt: with two consecutive failures the method
                    // throws after exactly two calls to the proxy.
                    return pfGetProxy(true).GetCodiceIvaSA(pQry);
                }
            }
        }
        /// <summary>
        /// The method adds no filtering, caching or paging of its own; the list comes from the
        /// proxy alone.
        /// </summary>
        public ArrayList GetContributoIntegrativoSA(ContributoIntegrativoQry PQry)
        {
            try
            {
                return pfGetProxy(false).GetContributoIntegrativoSA(PQry);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext ctx = new TraceContext())
                {
                    ctx.TraceError(ce, System.Diagnostics.TraceEventType.Warning);
                    return pfGetProxy(true).GetContributoIntegrativoSA(PQry);
                }
            }
        }
        /// <summary>
        /// The returned list comes from whichever of the two attempts succeeded; nothing from the
        /// failed first call is merged into it.
        /// </summary>
        public ArrayList GetRaggruppamentoPrestazioniSA(RaggruppamentoPrestazioniSAQry PQry)
        {
            try
            {
                return pfGetProxy(false).GetRaggruppamentoPrestazioniSA(PQry);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext ctx = new TraceContext())
                {
                    ctx.TraceError(ce, System.Diagnostics.TraceEventType.Warning);
                    return pfGetProxy(true).GetRaggruppamentoPrestazioniSA(PQry);
                }
            }
        }
        /// <summary>
        /// If the first attempt fails with a CommunicationException, the insert is sent a second
        /// time with the same r; nothing here checks whether the service had already stored it
        /// before the failure was seen.
        /// </summary>
        public ResultItem InsertRaggruppamentoPrestazioniSA(RaggruppamentoPrestazioniSA r)
        {
            try
            {
                return pfGetProxy(false).InsertRaggruppamentoPrestazioniSA(r);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext ctx = new TraceContext())
                {
                    ctx.TraceError(ce, System.Diagnostics.TraceEventType.Warning);
                    // The ResultItem from this second attempt is the only outcome the caller
                    // receives.
                    return pfGetProxy(true).InsertRaggruppamentoPrestazioniSA(r);
                }
            }
        }
        /// <summary>
        /// Both attempts use the same r reference, so any change to r on the caller's side has to
        /// be made before the call.
        /// </summary>
        public ResultItem UpdateRaggruppamentoPrestazioniSA(RaggruppamentoPrestazioniSA r)
        {
            try
            {
                return pfGetProxy(false).UpdateRaggruppamentoPrestazioniSA(r);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext ctx = new TraceContext())
                {
                    ctx.TraceError(ce, System.Diagnostics.TraceEventType.Warning);
                    return pfGetProxy(true).UpdateRaggruppamentoPrestazioniSA(r);
                }
            }
        }
        /// <summary>
        /// The delete sends the whole r object, not just a key, and the identical object is sent
        /// again on retry.
        /// </summary>
        public ResultItem DeleteRaggruppamentoPrestazioniSA(RaggruppamentoPrestazioniSA r)
        {
            try
            {
                return pfGetProxy(false).DeleteRaggruppamentoPrestazioniSA(r);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext ctx = new TraceContext())
                {
                    ctx.TraceError(ce, System.Diagnostics.TraceEventType.Warning);
                    return pfGetProxy(true).DeleteRaggruppamentoPrestazioniSA(r);
                }
            }
        }
        /// <summary>
        /// There is no validation here, so a null PQry reaches the proxy unchanged on both
        /// attempts.
        /// </summary>
        public ArrayList GetPersonalizzazioneTariffeOperatoreSA(PersonalizzazionetariffeoperatoreSAQry PQry)
        {
            try
            {
                return pfGetProxy(false).GetPersonalizzazioneTariffeOperatoreSA(PQry);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext ctx = new TraceContext())
                {
                    ctx.TraceError(ce, System.Diagnostics.TraceEventType.Warning);
                    return pfGetProxy(true).GetPersonalizzazioneTariffeOperatoreSA(PQry);
                }
            }
        }
        /// <summary>
        /// Insert, Update and Delete of this type take the same PersonalizzazionetariffeoperatoreSA
        /// object r and differ only in the proxy operation they call.
        /// </summary>
        public ResultItem InsertPersonalizzazioneTariffeOperatoreSA(PersonalizzazionetariffeoperatoreSA r)
        {
            try
            {
                return pfGetProxy(false).InsertPersonalizzazioneTariffeOperatoreSA(r);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext ctx = new TraceContext())
                {
                    ctx.TraceError(ce, System.Diagnostics.TraceEventType.Warning);
                    return pfGetProxy(true).InsertPersonalizzazioneTariffeOperatoreSA(r);
                }
            }
        }
        public ResultItem UpdatePersonalizzazioneTariffeOperatoreSA(PersonalizzazionetariffeoperatoreSA r)
        {
            try
            {
                return pfGetProxy(false).UpdatePersonalizzazioneTariffeOperatoreSA(r);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext ctx = new TraceContext())
                {
                    ctx.TraceError(ce, System.Diagnostics.TraceEventType.Warning);
                    // pfGetProxy is called afresh for the retry; no proxy reference is kept in a
                    // local or a field between the two attempts.
                    return pfGetProxy(true).UpdatePersonalizzazioneTariffeOperatoreSA(r);
                }
            }
        }
        public ResultItem DeletePersonalizzazioneTariffeOperatoreSA(PersonalizzazionetariffeoperatoreSA r)
        {
            try
            {
                return pfGetProxy(false).DeletePersonalizzazioneTariffeOperatoreSA(r);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext ctx = new TraceContext())
                {
                    ctx.TraceError(ce, System.Diagnostics.TraceEventType.Warning);
                    return pfGetProxy(true).DeletePersonalizzazioneTariffeOperatoreSA(r);
                }
            }
        }
        /// <summary>
        /// Same forwarding as the operator query above, with its own query type
        /// PersonalizzazionetariffeclienteSAQry.
        /// </summary>
        public ArrayList GetPersonalizzazioneTariffeClienteSA(PersonalizzazionetariffeclienteSAQry PQry)
        {
            try
            {
                return pfGetProxy(false).GetPersonalizzazioneTariffeClienteSA(PQry);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext ctx = new TraceContext())
                {
                    ctx.TraceError(ce, System.Diagnostics.TraceEventType.Warning);
                    return pfGetProxy(true).GetPersonalizzazioneTariffeClienteSA(PQry);
                }
            }
        }

        #region MasterData
        /// <summary>
        /// pIdStudio is forwarded as the first argument of both attempts; null or empty values are
        /// not checked here and are left to the service.
        /// </summary>
        public ArrayList GetMasterDataSA(string pIdStudio, MasterDataQry pQry)
        {
            try
            {
                return pfGetProxy(false).GetMasterDataSA(pIdStudio, pQry);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext ctx = new TraceContext())
                {
                    ctx.TraceError(ce, System.Diagnostics.TraceEventType.Warning);
                    return pfGetProxy(true).GetMasterDataSA(pIdStudio, pQry);
                }
            }
        }
        /// <summary>
        /// pOperatorCode is declared as String while pIdStudio is string; both are System.String,
        /// so the difference has no effect on the call.
        /// </summary>
        public ArrayList GetMasterDataComp(string pIdStudio, String pOperatorCode, MasterDataCompQry pQry)
        {
            try
            {
                return pfGetProxy(false).GetMasterDataComp(pIdStudio, pOperatorCode, pQry);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext ctx = new TraceContext())
                {
                    ctx.TraceError(ce, System.Diagnostics.TraceEventType.Warning);
                    return pfGetProxy(true).GetMasterDataComp(pIdStudio, pOperatorCode, pQry);
                }
            }
        }
        /// <summary>
        /// Returns a ResultItemCheckMasterData; CheckMasterDataStr below takes the same arguments
        /// but returns a string, and the two are separate calls, each with its own retry.
        /// </summary>
        public ResultItemCheckMasterData CheckMasterData(string pIdStudio, CheckMasterDataQry pQry)
        {
            try
            {
                return pfGetProxy(false).CheckMasterData(pIdStudio, pQry);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext ctx = new TraceContext())
                {
                    ctx.TraceError(ce, System.Diagnostics.TraceEventType.Warning);
                    return pfGetProxy(true).CheckMasterData(pIdStudio, pQry);
                }
            }
        }
        /// <summary>
        /// The string result is returned without parsing, so any interpretation of its content is
        /// left to the caller.
        /// </summary>
        public string CheckMasterDataStr(string pIdStudio, CheckMasterDataQry pQry)
        {
            try
            {
                return pfGetProxy(false).CheckMasterDataStr(pIdStudio, pQry);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext ctx = new TraceContext())
                {
                    ctx.TraceError(ce, System.Diagnostics.TraceEventType.Warning);
                    return pfGetProxy(true).CheckMasterDataStr(pIdStudio, pQry);
                }
            }
        }
        #endregion
        #region Update Fact Set
        /// <summary>
        /// The result is a DataUpdateFactList rather than an ArrayList and is returned without
        /// conversion.
        /// </summary>
        public DataUpdateFactList GetDataUpdateFactList(string pIdStudio, DataUpdateFactGroupQry pQuery)
        {
            try
            {
                return pfGetProxy(false).GetDataUpdateFactList(pIdStudio, pQuery);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext ctx = new TraceContext())
                {
                    ctx.TraceError(ce, System.Diagnostics.TraceEventType.Warning);
                    return pfGetProxy(true).GetDataUpdateFactList(pIdStudio, pQuery);
                }
            }
        }
        /// <summary>
        /// All three arguments are forwarded to both attempts, so a retried UpdateFactSet repeats
        /// the whole pDataUpdateFactElement action for the same pUsername.
        /// </summary>
        public DataUpdateFactResult UpdateFactSet(string pIdStudio, string pUsername, DataUpdateFactAction pDataUpdateFactElement)
        {
            try
            {
                return pfGetProxy(false).UpdateFactSet(pIdStudio, pUsername, pDataUpdateFactElement);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext ctx = new TraceContext())
                {
                    ctx.TraceError(ce, System.Diagnostics.TraceEventType.Warning);
                    // The DataUpdateFactResult of this second call is the one returned; the first
                    // attempt's outcome is not kept.
                    return pfGetProxy(true).UpdateFactSet(pIdStudio, pUsername, pDataUpdateFactElement);
                }
            }
        }
        #endregion
        #region Anagrafiche
        /// <summary>
        /// With no arguments, the retry is exactly the first call repeated.
        /// </summary>
        public SubjectTypeHelper GetSubjectTypeHelper()
        {
            try
            {
                return pfGetProxy(false).GetSubjectTypeHelper();
            }
            catch (CommunicationException ce)
            {
                using (TraceContext ctx = new TraceContext())
                {
                    ctx.TraceError(ce, System.Diagnostics.TraceEventType.Warning);
                    return pfGetProxy(true).GetSubjectTypeHelper();
                }
            }
        }


        /// <summary>
        /// AddressTypeQry is the only argument; unlike GetAddressSA below, no studio id or operator
        /// code is sent.
        /// </summary>
        public ArrayList GetAddressTypeSA(AddressTypeQry pQry)
        {
            try
            {
                return pfGetProxy(false).GetAddressTypeSA(pQry);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext ctx = new TraceContext())
                {
                    ctx.TraceError(ce, System.Diagnostics.TraceEventType.Warning);
                    return pfGetProxy(true).GetAddressTypeSA(pQry);
                }
            }
        }
        /// <summary>
        /// Takes pIdStudio, pOperatorCode and pQry in that order and forwards them in the same
        /// order to both attempts.
        /// </summary>
        public ArrayList GetAddressSA(string pIdStudio, string pOperatorCode, AddressQry pQry)
        {
            try
            {
                return pfGetProxy(false).GetAddressSA(pIdStudio, pOperatorCode, pQry);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext ctx = new TraceContext())
                {
                    ctx.TraceError(ce, System.Diagnostics.TraceEventType.Warning);
                    return pfGetProxy(true).GetAddressSA(pIdStudio, pOperatorCode, pQry);
                }
            }
        }

        /// <summary>
        /// LocalitaGet and the four lookups after it share one shape: a String pIdStudio and a
        /// query object, forwarded unchanged, with an ArrayList returned.
        /// </summary>
        public ArrayList LocalitaGet(String pIdStudio, LocalitaQry pQry)
        {
            try
            {
                return pfGetProxy(false).LocalitaGet(pIdStudio, pQry);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext ctx = new TraceContext())
                {
                    ctx.TraceError(ce, System.Diagnostics.TraceEventType.Warning);
                    return pfGetProxy(true).LocalitaGet(pIdStudio, pQry);
                }
            }
        }
        /// <summary>
        /// pQry is typed ProvinceQry; the proxy method of the same name decides what is matched.
        /// </summary>
        public ArrayList ProvinceGet(String pIdStudio, ProvinceQry pQry)
        {
            try
            {
                return pfGetProxy(false).ProvinceGet(pIdStudio, pQry);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext ctx = new TraceContext())
                {
                    ctx.TraceError(ce, System.Diagnostics.TraceEventType.Warning);
                    return pfGetProxy(true).ProvinceGet(pIdStudio, pQry);
                }
            }
        }
        /// <summary>
        /// No default or fallback list is produced on failure; after two failures the caller gets
        /// an exception, not an empty ArrayList.
        /// </summary>
        public ArrayList CountryGet(String pIdStudio, CountryQry pQry)
        {
            try
            {
                return pfGetProxy(false).CountryGet(pIdStudio, pQry);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext ctx = new TraceContext())
                {
                    ctx.TraceError(ce, System.Diagnostics.TraceEventType.Warning);
                    return pfGetProxy(true).CountryGet(pIdStudio, pQry);
                }
            }
        }
        /// <summary>
        /// The query object is reused as is for the retry, as in the other lookups.
        /// </summary>
        public ArrayList LocFrazioneGet(String pIdStudio, LocFrazioneQry pQry)
        {
            try
            {
                return pfGetProxy(false).LocFrazioneGet(pIdStudio, pQry);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext ctx = new TraceContext())
                {
                    ctx.TraceError(ce, System.Diagnostics.TraceEventType.Warning);
                    return pfGetProxy(true).LocFrazioneGet(pIdStudio, pQry);
                }
            }
        }
        /// <summary>
        /// Returns the proxy's ArrayList unchanged; element types are not checked here.
        /// </summary>
        public ArrayList AppellationGet(String pIdStudio, AppellationQry pQry)
        {
            try
            {
                return pfGetProxy(false).AppellationGet(pIdStudio, pQry);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext ctx = new TraceContext())
                {
                    ctx.TraceError(ce, System.Diagnostics.TraceEventType.Warning);
                    return pfGetProxy(true).AppellationGet(pIdStudio, pQry);
                }
            }
        }
        /// <summary>
        /// pNewLocsAndFrazioni goes out as one object in one call, so on retry all of it is sent
        /// again, not only the part that may have failed.
        /// </summary>
        public ResultItemNewLocAndLocFrazioni InsertNewLocAndFrazioni(String pIdStudio, NewLocsAndFrazioni pNewLocsAndFrazioni)
        {
            try
            {
                return pfGetProxy(false).InsertNewLocAndFrazioni(pIdStudio, pNewLocsAndFrazioni);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext ctx = new TraceContext())
                {
                    ctx.TraceError(ce, System.Diagnostics.TraceEventType.Warning);
                    // The ResultItemNewLocAndLocFrazioni of the retry is returned; there is no
                    // merge with the failed attempt.
                    return pfGetProxy(true).InsertNewLocAndFrazioni(pIdStudio, pNewLocsAndFrazioni);
                }
            }
        }

        #endregion
        #region Import Tariffari
        /// <summary>
        /// The method returns void, so success shows only as returning without an exception;
        /// pXmlcontent and pOverWriteExisting reach both attempts unchanged.
        /// </summary>
        public void ImportListiniFromXml(string pXmlcontent, bool pOverWriteExisting)
        {
            try
            {
                pfGetProxy(false).ImportListiniFromXml(pXmlcontent, pOverWriteExisting);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext ctx = new TraceContext())
                {
                    ctx.TraceError(ce, System.Diagnostics.TraceEventType.Warning);
                    // If this retry throws, the caller sees that exception rather than ce, which
                    // was traced just above.
                    pfGetProxy(true).ImportListiniFromXml(pXmlcontent, pOverWriteExisting);
                }
            }
        }

        /// <summary>
        /// Takes no arguments and returns nothing, so the only observable result is whether an
        /// exception is thrown after one or two attempts.
        /// </summary>
        public void TestImportTariffarioProfessionale()
        {
            try
            {
                pfGetProxy(false).TestImportTariffarioProfessionale();
            }
            catch (CommunicationException ce)
            {
                using (TraceContext ctx = new TraceContext())
                {
                    ctx.TraceError(ce, System.Diagnostics.TraceEventType.Warning);
                    pfGetProxy(true).TestImportTariffarioProfessionale();
                }
            }
        }
        /// <summary>
        /// pStudio and pOperatoreConnesso are forwarded in the same order to both attempts; the
        /// result, if any, stays with the service.
        /// </summary>
        public void TestImportDaAdempimenti(string pStudio, string pOperatoreConnesso)
        {
            try
            {
                pfGetProxy(false).TestImportDaAdempimenti(pStudio, pOperatoreConnesso);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext ctx = new TraceContext())
                {
                    ctx.TraceError(ce, System.Diagnostics.TraceEventType.Warning);
                    pfGetProxy(true).TestImportDaAdempimenti(pStudio, pOperatoreConnesso);
                }
            }
        }
        #endregion
        #region ImportExportParcellazione
        /// <summary>
        /// The answer comes back as a ResultItem rather than a bool; how it is expressed in that
        /// item is decided by the service.
        /// </summary>
        public ResultItem IsPrestazioneUsed(string pStudio, string pCodPre)
        {
            try
            {
                return pfGetProxy(false).IsPrestazioneUsed(pStudio, pCodPre);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext ctx = new TraceContext())
                {
                    ctx.TraceError(ce, System.Diagnostics.TraceEventType.Warning);
                    return pfGetProxy(true).IsPrestazioneUsed(pStudio, pCodPre);
                }
            }
        }
        /// <summary>
        /// pObject is an array passed by reference, so both attempts send the same array; the two
        /// enum arguments are value types copied into each call.
        /// </summary>
        public ResultItem ExportParcellazione(string pStudio, string pOperatore, object[] pObject,
            TypeOperationImportExportDs pTypeOperation, FileTypeParcellazioneImportExportDs pFileType)
        {
            try
            {
                return pfGetProxy(false).ExportParcellazione(pStudio, pOperatore, pObject, pTypeOperation, pFileType);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext ctx = new TraceContext())
                {
                    ctx.TraceError(ce, System.Diagnostics.TraceEventType.Warning);
                    return pfGetProxy(true).ExportParcellazione(pStudio, pOperatore, pObject, pTypeOperation, pFileType);
                }
            }
        }
        #endregion
        #region Prestazioni
        /// <summary>
        /// pIdStudio and pQry are forwarded together; unlike GetLivelloPrezzoSA below, this query
        /// carries a studio id.
        /// </summary>
        public ArrayList GetPrestazioniSA(string pIdStudio, PrestazioneSAQry pQry)
        {
            try
            {
                return pfGetProxy(false).GetPrestazioniSA(pIdStudio, pQry);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext ctx = new TraceContext())
                {
                    ctx.TraceError(ce, System.Diagnostics.TraceEventType.Warning);
                    return pfGetProxy(true).GetPrestazioniSA(pIdStudio, pQry);
                }
            }
        }
        /// <summary>
        /// DeletePrestazioneSA and DeletePrestazioneSATrue take the same PrestazioneSA and call
        /// different proxy operations; the caller chooses which one by which method it calls.
        /// </summary>
        public ResultItem DeletePrestazioneSA(PrestazioneSA p)
        {
            try
            {
                return pfGetProxy(false).DeletePrestazioneSA(p);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext ctx = new TraceContext())
                {
                    ctx.TraceError(ce, System.Diagnostics.TraceEventType.Warning);
                    return pfGetProxy(true).DeletePrestazioneSA(p);
                }
            }
        }
        /// <summary>
        /// Follows the same single-retry path as DeletePrestazioneSA, with its own proxy operation.
        /// </summary>
        public ResultItem DeletePrestazioneSATrue(PrestazioneSA p)
        {
            try
            {
                return pfGetProxy(false).DeletePrestazioneSATrue(p);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext ctx = new TraceContext())
                {
                    ctx.TraceError(ce, System.Diagnostics.TraceEventType.Warning);
                    return pfGetProxy(true).DeletePrestazioneSATrue(p);
                }
            }
        }
        /// <summary>
        /// Both attempts send p as it stands at each moment; nothing here copies it before the
        /// first attempt.
        /// </summary>
        public ResultItem UpdatePrestazioneSA(PrestazioneSA p)
        {
            try
            {
                return pfGetProxy(false).UpdatePrestazioneSA(p);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext ctx = new TraceContext())
                {
                    ctx.TraceError(ce, System.Diagnostics.TraceEventType.Warning);
                    return pfGetProxy(true).UpdatePrestazioneSA(p);
                }
            }
        }
        /// <summary>
        /// As with the other inserts, a CommunicationException on the first attempt makes p be sent
        /// a second time, and the retry's ResultItem is what the caller gets.
        /// </summary>
        public ResultItem InsertPrestazioneSA(PrestazioneSA p)
        {
            try
            {
                return pfGetProxy(false).InsertPrestazioneSA(p);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext ctx = new TraceContext())
                {
                    ctx.TraceError(ce, System.Diagnostics.TraceEventType.Warning);
                    return pfGetProxy(true).InsertPrestazioneSA(p);
                }
            }
        }
        /// <summary>
        /// Takes only a LivelloPrezzoSAQry; no studio id is forwarded.
        /// </summary>
        public ArrayList GetLivelloPrezzoSA(LivelloPrezzoSAQry pQry)
        {
            try
            {
                return pfGetProxy(false).GetLivelloPrezzoSA(pQry);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext ctx = new TraceContext())
                {
                    ctx.TraceError(ce, System.Diagnostics.TraceEventType.Warning);
                    return pfGetProxy(true).GetLivelloPrezzoSA(pQry);
                }
            }
        }
        /// <summary>
        /// The whole LivelloPrezzoSA object is sent for the delete, and the same reference is sent
        /// again on retry.
        /// </summary>
        public ResultItem DeleteLivelloPrezzoSA(LivelloPrezzoSA p)
        {
            try
            {
                return pfGetProxy(false).DeleteLivelloPrezzoSA(p);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext ctx = new TraceContext())
                {
                    ctx.TraceError(ce, System.Diagnostics.TraceEventType.Warning);
                    return pfGetProxy(true).DeleteLivelloPrezzoSA(p);
                }
            }
        }

        /// <summary>
        /// Update and Delete for LivelloPrezzoSA differ only in the proxy operation called;
        /// arguments and error handling are identical.
        /// </summary>
        public ResultItem UpdateLivelloPrezzoSA(LivelloPrezzoSA p)
        {
            try
            {
                return pfGetProxy(false).UpdateLivelloPrezzoSA(p);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext ctx = new TraceContext())
                {
                    ctx.TraceError(ce, System.Diagnostics.TraceEventType.Warning);
                    return pfGetProxy(true).UpdateLivelloPrezzoSA(p);
                }
            }
        }
        #endregion
        #region DocumentInfo
        /// <summary>
        /// pIdDocumento is an int forwarded as given; zero or negative values are not rejected
        /// here.
        /// </summary>
        public DocFileInfo GetDocumentFileInfo(string pIdStudio, int pIdDocumento)
        {
            try
            {
                return pfGetProxy(false).GetDocumentFileInfo(pIdStudio, pIdDocumento);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext ctx = new TraceContext())
                {
                    ctx.TraceError(ce, System.Diagnostics.TraceEventType.Warning);
                    return pfGetProxy(true).GetDocumentFileInfo(pIdStudio, pIdDocumento);
                }
            }
        }
        /// <summary>
        /// Takes the same two arguments as GetDocumentFileInfo but returns DocumentProperties from
        /// a separate proxy operation.
        /// </summary>
        public DocumentProperties GetDocumentInfo(string pIdStudio, int pIdDocumento)
        {
            try
            {
                return pfGetProxy(false).GetDocumentInfo(pIdStudio, pIdDocumento);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext ctx = new TraceContext())
                {
                    ctx.TraceError(ce, System.Diagnostics.TraceEventType.Warning);
                    return pfGetProxy(true).GetDocumentInfo(pIdStudio, pIdDocumento);
                }
            }
        }

        /// <summary>
        /// pContainer is typed as IDocumentContainer and handed to the proxy as received, with no
        /// check or conversion, on both attempts.
        /// </summary>
        public DocumentActionResult DeleteStudioDocument(string pIdStudio, IDocumentContainer pContainer, int pIdDocumento)
        {
            try
            {
                return pfGetProxy(false).DeleteStudioDocument(pIdStudio, pContainer, pIdDocumento);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext ctx = new TraceContext())
                {
                    ctx.TraceError(ce, System.Diagnostics.TraceEventType.Warning);
                    // The DocumentActionResult of this retry is returned; an exception from it
                    // leaves the method after the TraceContext has been disposed.
                    return pfGetProxy(true).DeleteStudioDocument(pIdStudio, pContainer, pIdDocumento);
                }
            }
        }
        #endregion
    }
}
