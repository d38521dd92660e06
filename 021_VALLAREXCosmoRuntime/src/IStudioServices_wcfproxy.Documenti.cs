/*
 * Forwards each call in this part of the class to the object returned by pfGetProxy, with one
 * automatic retry. Every method first calls pfGetProxy(false) and passes its arguments through
 * unchanged, returning the result as is. If that attempt throws a CommunicationException, the
 * method opens a TraceContext, records the exception at Warning level, then calls pfGetProxy(true)
 * and repeats the same call with the same arguments, returning that second result. An exception
 * from the second attempt, or an exception of any other type from the first, propagates to the
 * caller.
 */
using System.Collections;
using System.ServiceModel;
using VALLAREX.Cosmo.Interop;
using VALLAREX.Utils.Trace;
using System.Diagnostics;
using System.Data;

namespace VALLAREX.Cosmo.Runtime
{
    public partial class IStudioServices_wcfproxy : IStudioServices, IARKManagerDirezioneStudio, IDiagnosticsServices
    {   
        /// <summary>
        /// Returns the DocumentActionResult the proxy produces for this container and document
        /// identification. No arguments are checked locally, so null or invalid values are handled,
        /// or rejected, only by the proxy call.
        /// </summary>
        public DocumentActionResult Check4Existence(string pIdStudio, IDocumentContainer pContainer, IDocumentIdentification pDoc)
        {
            // The try covers only the first attempt. The retry inside the catch block is outside
            // it, so an exception from the second attempt is not caught again and leaves the
            // method.
            try
            {
                // The flag passed to pfGetProxy is the only difference between this normal-path
                // call and the retry below; the arguments are identical.
                return pfGetProxy(false).Check4Existence(pIdStudio, pContainer, pDoc);
            }
            catch (CommunicationException ce)
            {
                // TraceContext is disposed when this block ends, including when the retry throws,
                // because using expands to try/finally.
                using (TraceContext stc = new TraceContext())
                {
                    // FaultException derives from CommunicationException, so a fault reported by
                    // the service also lands here. It is logged as a warning and the call is
                    // repeated, just as for a transport failure.
                    stc.TraceError(ce, TraceEventType.Warning);
                    // Example: the first call throws CommunicationException and this call returns
                    // a result. The caller receives only this result, and the first failure is
                    // visible only in the trace.
                    return pfGetProxy(true).Check4Existence(pIdStudio, pContainer, pDoc);
                }
            }
        }

        /// <summary>
        /// Batch form of the existence check. The caller's ArrayList instance is handed to both
        /// attempts. The ArrayList returned by whichever attempt completes is passed back without
        /// inspecting its elements.
        /// </summary>
        public ArrayList Check4ExistenceMulti(string pIdStudio, IDocumentContainer pContainer, ArrayList listOfIDocumentIdentification)
        {
            try
            {
                return pfGetProxy(false).Check4ExistenceMulti(pIdStudio, pContainer, listOfIDocumentIdentification);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext stc = new TraceContext())
                {
                    stc.TraceError(ce, TraceEventType.Warning);
                    // The retry sends the whole list again, not only the identifications the first
                    // attempt may have handled.
                    return pfGetProxy(true).Check4ExistenceMulti(pIdStudio, pContainer, listOfIDocumentIdentification);
                }
            }
        }

        /// <summary>
        /// Inserts use the same single retry. If the first attempt throws CommunicationException,
        /// the second call carries identical arguments, and the returned DocumentActionResult is
        /// the outcome of that second call alone.
        /// </summary>
        public DocumentActionResult InsertStudioDocument(string pIdStudio, IDocumentPropertyLockFields docLock, IDocumentContainer pContainer, IDocumentIdentification pDocumentIdentification, IDocumentPropertyCustom pDocumentPropertyCustom, IDocumentOperationProperty pDocumentOperationProperty, IDocumentFileProperties pDocumentFileProperties, IDocumentFileContent pDocumentFileContent, DocumentActionUpdateOption pActionUpdateOption)
        {
            try
            {
                return pfGetProxy(false).InsertStudioDocument(pIdStudio, docLock, pContainer, pDocumentIdentification, pDocumentPropertyCustom, pDocumentOperationProperty, pDocumentFileProperties, pDocumentFileContent, pActionUpdateOption);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext stc = new TraceContext())
                {
                    stc.TraceError(ce, TraceEventType.Warning);
                    return pfGetProxy(true).InsertStudioDocument(pIdStudio, docLock, pContainer, pDocumentIdentification, pDocumentPropertyCustom, pDocumentOperationProperty, pDocumentFileProperties, pDocumentFileContent, pActionUpdateOption);
                }
            }
        }

        /// <summary>
        /// Multi-document insert. listOfDocumentInsertProperties is passed untouched, so its
        /// element type and the empty-list case are left to the proxy. A failing first attempt
        /// resends the entire list.
        /// </summary>
        public ArrayList InsertStudioDocuments(string pIdStudio, IDocumentPropertyLockFields docLock, IDocumentContainer pContainer, ArrayList listOfDocumentInsertProperties)
        {
            try
            {
                return pfGetProxy(false).InsertStudioDocuments(pIdStudio, docLock, pContainer, listOfDocumentInsertProperties);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext stc = new TraceContext())
                {
                    stc.TraceError(ce, TraceEventType.Warning);
                    return pfGetProxy(true).InsertStudioDocuments(pIdStudio, docLock, pContainer, listOfDocumentInsertProperties);
                }
            }
        }

        /// <summary>
        /// The nine-argument list appears twice here, once per attempt. When a parameter is added
        /// or reordered, both calls must change together so the retry sends the same request as the
        /// first attempt.
        /// </summary>
        public DocumentActionResult InsertStudioTemplate(string pIdStudio, IDocumentPropertyLockFields docLock, IDocumentContainer pContainer, IDocumentIdentification pDocumentIdentification, IDocumentPropertyCustom pDocumentPropertyCustom, IDocumentOperationProperty pDocumentOperationProperty, IDocumentFileProperties pDocumentFileProperties, IDocumentFileContent pDocumentFileContent, DocumentActionUpdateOption pActionUpdateOption)
        {
            try
            {
                return pfGetProxy(false).InsertStudioTemplate(pIdStudio, docLock, pContainer, pDocumentIdentification, pDocumentPropertyCustom, pDocumentOperationProperty, pDocumentFileProperties, pDocumentFileContent, pActionUpdateOption);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext stc = new TraceContext())
                {
                    stc.TraceError(ce, TraceEventType.Warning);
                    return pfGetProxy(true).InsertStudioTemplate(pIdStudio, docLock, pContainer, pDocumentIdentification, pDocumentPropertyCustom, pDocumentOperationProperty, pDocumentFileProperties, pDocumentFileContent, pActionUpdateOption);
                }
            }
        }

        /// <summary>
        /// Batch template insert. Like InsertStudioDocuments, it returns the proxy's ArrayList
        /// directly, so a null return from the proxy reaches the caller unchanged.
        /// </summary>
        public ArrayList InsertStudioTemplates(string pIdStudio, IDocumentPropertyLockFields docLock, IDocumentContainer pContainer, ArrayList listOfDocumentInsertProperties)
        {
            try
            {
                return pfGetProxy(false).InsertStudioTemplates(pIdStudio, docLock, pContainer, listOfDocumentInsertProperties);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext stc = new TraceContext())
                {
                    stc.TraceError(ce, TraceEventType.Warning);
                    return pfGetProxy(true).InsertStudioTemplates(pIdStudio, docLock, pContainer, listOfDocumentInsertProperties);
                }
            }
        }

        /// <summary>
        /// Unlike the other insert methods, this one takes no lock fields and no file properties or
        /// content. Only the container, identification, custom and operation properties and the
        /// update option are forwarded.
        /// </summary>
        public DocumentActionResult InsertDeployedVallarexTemplate(string pIdStudio, IDocumentContainer pContainer, IDocumentIdentification pDocumentIdentification, IDocumentPropertyCustom pDocumentPropertyCustom, IDocumentOperationProperty pDocumentOperationProperty, DocumentActionUpdateOption pActionUpdateOption)
        {
            try
            {
                return pfGetProxy(false).InsertDeployedVallarexTemplate(pIdStudio, pContainer, pDocumentIdentification, pDocumentPropertyCustom, pDocumentOperationProperty, pActionUpdateOption);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext stc = new TraceContext())
                {
                    stc.TraceError(ce, TraceEventType.Warning);
                    return pfGetProxy(true).InsertDeployedVallarexTemplate(pIdStudio, pContainer, pDocumentIdentification, pDocumentPropertyCustom, pDocumentOperationProperty, pActionUpdateOption);
                }
            }
        }

        /// <summary>
        /// Targets the document by the integer pIdDocument rather than by an identification object.
        /// The id is forwarded as given, so zero or negative values are not screened here.
        /// </summary>
        public DocumentActionResult UpdateStudioDocument(string pIdStudio, IDocumentContainer pContainer, int pIdDocument, IDocumentPropertyCustom pDocProp, IDocumentOperationProperty pDocOpeProp, IDocumentFileProperties pDocFileProp, IDocumentFileContent pDocFileContent, DocumentActionUpdateOption pActionUpdateOption)
        {
            try
            {
                return pfGetProxy(false).UpdateStudioDocument(pIdStudio, pContainer, pIdDocument, pDocProp, pDocOpeProp, pDocFileProp, pDocFileContent, pActionUpdateOption);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext stc = new TraceContext())
                {
                    stc.TraceError(ce, TraceEventType.Warning);
                    return pfGetProxy(true).UpdateStudioDocument(pIdStudio, pContainer, pIdDocument, pDocProp, pDocOpeProp, pDocFileProp, pDocFileContent, pActionUpdateOption);
                }
            }
        }

        /// <summary>
        /// pReplace is forwarded unchanged, so the choice between adding and replacing the file is
        /// made entirely by the proxy. A container type enum value is sent instead of a container
        /// object.
        /// </summary>
        public DocumentActionResult AddReplaceTemplateFile(string pIdStudio, DocumentContainerTypeEnum pContainerType, IDocumentIdentification pIdentification, IDocumentFileProperties pDocumentFileProperties, IDocumentFileContent pDocumentFileContent, bool pReplace)
        {
            try
            {
                return pfGetProxy(false).AddReplaceTemplateFile(pIdStudio, pContainerType, pIdentification, pDocumentFileProperties, pDocumentFileContent, pReplace);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext stc = new TraceContext())
                {
                    stc.TraceError(ce, TraceEventType.Warning);
                    return pfGetProxy(true).AddReplaceTemplateFile(pIdStudio, pContainerType, pIdentification, pDocumentFileProperties, pDocumentFileContent, pReplace);
                }
            }
        }

        /// <summary>
        /// First of two LinkTemplate2Container overloads: destination container plus an operation
        /// property. C# selects the overload from the static type of the fourth argument, so an
        /// IDocumentContainer in that position selects the next overload instead.
        /// </summary>
        public DocumentActionResult LinkTemplate2Container(string pIdStudio, int pSourceDocumentId, IDocumentContainer pDestinationContainer, IDocumentOperationProperty pDocOpProp, IDocumentActionUpdateOptionLink pActionUpdateOption)
        {
            try
            {
                return pfGetProxy(false).LinkTemplate2Container(pIdStudio, pSourceDocumentId, pDestinationContainer, pDocOpProp, pActionUpdateOption);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext stc = new TraceContext())
                {
                    stc.TraceError(ce, TraceEventType.Warning);
                    return pfGetProxy(true).LinkTemplate2Container(pIdStudio, pSourceDocumentId, pDestinationContainer, pDocOpProp, pActionUpdateOption);
                }
            }
        }

        /// <summary>
        /// Second overload, with source and destination containers and no operation property. Both
        /// attempts bind to the matching proxy overload because the argument types are the same in
        /// each call.
        /// </summary>
        public DocumentActionResult LinkTemplate2Container(string pIdStudio, int pSourceDocumentId, IDocumentContainer pSourceContainer, IDocumentContainer pDestinationContainer, IDocumentActionUpdateOptionLink pActionUpdateOption)
        {
            try
            {
                return pfGetProxy(false).LinkTemplate2Container(pIdStudio, pSourceDocumentId, pSourceContainer, pDestinationContainer, pActionUpdateOption);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext stc = new TraceContext())
                {
                    stc.TraceError(ce, TraceEventType.Warning);
                    return pfGetProxy(true).LinkTemplate2Container(pIdStudio, pSourceDocumentId, pSourceContainer, pDestinationContainer, pActionUpdateOption);
                }
            }
        }

        /// <summary>
        /// The pLanguages list and the three boolean flags pass through without validation. The key
        /// and value types of the returned Hashtable are set by the proxy, not here.
        /// </summary>
        public Hashtable GetDocumentEnginePaths(string pIdStudio, ArrayList pLanguages, bool pShowDocType, bool pShowBackup, bool pShowParts)
        {
            try
            {
                return pfGetProxy(false).GetDocumentEnginePaths(pIdStudio, pLanguages, pShowDocType, pShowBackup, pShowParts);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext stc = new TraceContext())
                {
                    stc.TraceError(ce, TraceEventType.Warning);
                    return pfGetProxy(true).GetDocumentEnginePaths(pIdStudio, pLanguages, pShowDocType, pShowBackup, pShowParts);
                }
            }
        }

        /// <summary>
        /// Forwards a DocumentStudioQry and returns the proxy's ArrayList. The query object is
        /// shared by both attempts.
        /// </summary>
        public ArrayList GetDocumenti(string pIdStudio, DocumentStudioQry pQry)
        {
            try
            {
                return pfGetProxy(false).GetDocumenti(pIdStudio, pQry);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext stc = new TraceContext())
                {
                    stc.TraceError(ce, TraceEventType.Warning);
                    return pfGetProxy(true).GetDocumenti(pIdStudio, pQry);
                }
            }
        }

        /// <summary>
        /// Same pattern as GetDocumenti but with the narrower DocumentStudioQryBase query type and
        /// a different proxy method.
        /// </summary>
        public ArrayList GetDocumentBase(string pIdStudio, DocumentStudioQryBase pQry)
        {
            try
            {
                return pfGetProxy(false).GetDocumentBase(pIdStudio, pQry);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext stc = new TraceContext())
                {
                    stc.TraceError(ce, TraceEventType.Warning);
                    return pfGetProxy(true).GetDocumentBase(pIdStudio, pQry);
                }
            }
        }

        /// <summary>
        /// Takes the same query type as GetDocumentBase; only the proxy method called differs, so
        /// any difference in the returned list comes from the proxy.
        /// </summary>
        public ArrayList GetDocumentBaseWithInstances(string pIdStudio, DocumentStudioQryBase pQry)
        {
            try
            {
                return pfGetProxy(false).GetDocumentBaseWithInstances(pIdStudio, pQry);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext stc = new TraceContext())
                {
                    stc.TraceError(ce, TraceEventType.Warning);
                    return pfGetProxy(true).GetDocumentBaseWithInstances(pIdStudio, pQry);
                }
            }
        }

        /// <summary>
        /// Returns a single DocumentoStudio for pContractId. No null check is applied, so the case
        /// of no matching letter is represented however the proxy represents it.
        /// </summary>
        public DocumentoStudio GetContractLetter(string pIdStudio, int pContractId, DocumentTypeDetailEnum pDocumentTypeDetail)
        {
            try
            {
                return pfGetProxy(false).GetContractLetter(pIdStudio, pContractId, pDocumentTypeDetail);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext stc = new TraceContext())
                {
                    stc.TraceError(ce, TraceEventType.Warning);
                    return pfGetProxy(true).GetContractLetter(pIdStudio, pContractId, pDocumentTypeDetail);
                }
            }
        }

        /// <summary>
        /// The first parameter is named IdStudio without the usual p prefix. It still occupies the
        /// same leading position as pIdStudio in the other methods, and pUsername is forwarded
        /// alongside the query.
        /// </summary>
        public MailMergeData GetDatiMM(string IdStudio, string pUsername, MailMergeDataQuery pQuery)
        {
            try
            {
                return pfGetProxy(false).GetDatiMM(IdStudio, pUsername, pQuery);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext stc = new TraceContext())
                {
                    stc.TraceError(ce, TraceEventType.Warning);
                    return pfGetProxy(true).GetDatiMM(IdStudio, pUsername, pQuery);
                }
            }
        }

        /// <summary>
        /// Uses the same studio-id, username, query argument order as GetDatiMM. The result is the
        /// proxy's ArrayList, returned without inspection.
        /// </summary>
        public ArrayList GetContractInfo(string IdStudio, string pUsername, ContractInfoQry pQry)
        {
            try
            {
                return pfGetProxy(false).GetContractInfo(IdStudio, pUsername, pQry);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext stc = new TraceContext())
                {
                    stc.TraceError(ce, TraceEventType.Warning);
                    return pfGetProxy(true).GetContractInfo(IdStudio, pUsername, pQry);
                }
            }
        }

        /// <summary>
        /// Returns the proxy's ResultItem. A CommunicationException on the first attempt causes the
        /// whole ContractDocumentInfo to be sent again.
        /// </summary>
        public ResultItem UpdateContractDocumentInfo(string IdStudio, ContractDocumentInfo pContractDocumentInfo)
        {
            try
            {
                return pfGetProxy(false).UpdateContractDocumentInfo(IdStudio, pContractDocumentInfo);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext stc = new TraceContext())
                {
                    stc.TraceError(ce, TraceEventType.Warning);
                    return pfGetProxy(true).UpdateContractDocumentInfo(IdStudio, pContractDocumentInfo);
                }
            }
        }

        /// <summary>
        /// One of the few methods with no studio id: only the container and the source document id
        /// are forwarded.
        /// </summary>
        public IDocumentOperationProperty GetDocElabProperties(IDocumentContainer pContainer, int pIdSourceDoc)
        {
            try
            {
                return pfGetProxy(false).GetDocElabProperties(pContainer, pIdSourceDoc);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext stc = new TraceContext())
                {
                    stc.TraceError(ce, TraceEventType.Warning);
                    return pfGetProxy(true).GetDocElabProperties(pContainer, pIdSourceDoc);
                }
            }
        }

        public ArrayList GetCustomerDocuments(string pIdStudio, string pUsername, string pCustomerId, DocumentStudioQry pQry)
        {
            try
            {
                return pfGetProxy(false).GetCustomerDocuments(pIdStudio, pUsername, pCustomerId, pQry);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext stc = new TraceContext())
                {
                    stc.TraceError(ce, TraceEventType.Warning);
                    return pfGetProxy(true).GetCustomerDocuments(pIdStudio, pUsername, pCustomerId, pQry);
                }
            }
        }

        /// <summary>
        /// The DataTable returned comes from a single attempt. When the first attempt throws,
        /// nothing from it reaches the caller, only the table from the retry.
        /// </summary>
        public DataTable GetSoggettiMM(string pStudioID)
        {
            try
            {
                return pfGetProxy(false).GetSoggettiMM(pStudioID);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext stc = new TraceContext())
                {
                    stc.TraceError(ce, TraceEventType.Warning);
                    return pfGetProxy(true).GetSoggettiMM(pStudioID);
                }
            }
        }

        /// <summary>
        /// The int from the proxy is returned without interpretation. Any meaning of zero or
        /// negative values is defined by the proxy.
        /// </summary>
        public int UpdateArchiviazioneDocumento(string pIdStudio, ARKDocumentoFullWS pDocumentoArk)
        {
            try
            {
                return pfGetProxy(false).UpdateArchiviazioneDocumento(pIdStudio, pDocumentoArk);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext stc = new TraceContext())
                {
                    stc.TraceError(ce, TraceEventType.Warning);
                    return pfGetProxy(true).UpdateArchiviazioneDocumento(pIdStudio, pDocumentoArk);
                }
            }
        }

        /// <summary>
        /// Same arguments as UpdateArchiviazioneDocumento, forwarded to the proxy's create
        /// operation. Its int result is likewise passed back unread.
        /// </summary>
        public int CreateArchiviazioneDocumento(string pIdStudio, ARKDocumentoFullWS pDocumentoArk)
        {
            try
            {
                return pfGetProxy(false).CreateArchiviazioneDocumento(pIdStudio, pDocumentoArk);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext stc = new TraceContext())
                {
                    stc.TraceError(ce, TraceEventType.Warning);
                    return pfGetProxy(true).CreateArchiviazioneDocumento(pIdStudio, pDocumentoArk);
                }
            }
        }

        /// <summary>
        /// The Hashtable of document ids to locks is forwarded by reference to both attempts. Its
        /// contents are neither read nor checked here.
        /// </summary>
        public int DocumentLockReset(string pIdStudio, string operatorUsername, Hashtable docIdXDocumentLock)
        {
            try
            {
                return pfGetProxy(false).DocumentLockReset(pIdStudio, operatorUsername, docIdXDocumentLock);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext stc = new TraceContext())
                {
                    stc.TraceError(ce, TraceEventType.Warning);
                    return pfGetProxy(true).DocumentLockReset(pIdStudio, operatorUsername, docIdXDocumentLock);
                }
            }
        }

        /// <summary>
        /// The parameter par has the type CustomerDataSheetPrepareCmdFile, which shares the
        /// method's name. C# allows this because one is a type and the other a method.
        /// </summary>
        public CustomerDataSheetExtractResult CustomerDataSheetPrepareCmdFile(string pIdStudio, string pOperatorUsername, ArrayList file, CustomerDataSheetPrepareCmdFile par)
        {
            try
            {
                return pfGetProxy(false).CustomerDataSheetPrepareCmdFile(pIdStudio, pOperatorUsername, file, par);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext stc = new TraceContext())
                {
                    stc.TraceError(ce, TraceEventType.Warning);
                    return pfGetProxy(true).CustomerDataSheetPrepareCmdFile(pIdStudio, pOperatorUsername, file, par);
                }
            }
        }

        /// <summary>
        /// Forwards a lock query parameter and returns the proxy's query result object. The
        /// method's first parameter is named studioid but plays the studio-id role.
        /// </summary>
        public CustomerDataSheetExtractProcessQueryResult CustomerDataSheetProcessQuery(string studioid, string operatorUsername, ElabProcessLockQueryParam param)
        {
            try
            {
                return pfGetProxy(false).CustomerDataSheetProcessQuery(studioid, operatorUsername, param);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext stc = new TraceContext())
                {
                    stc.TraceError(ce, TraceEventType.Warning);
                    return pfGetProxy(true).CustomerDataSheetProcessQuery(studioid, operatorUsername, param);
                }
            }
        }

        /// <summary>
        /// The fileContent ArrayList is forwarded whole on each attempt, so a retried import
        /// resends all of it.
        /// </summary>
        public CustomerDataSheetExtractResult CustomerDataSheetExecImport(string pIdStudio, string pOperatorUsername, ArrayList fileContent, CustomerDataSheetImportParam par)
        {
            try
            {
                return pfGetProxy(false).CustomerDataSheetExecImport(pIdStudio, pOperatorUsername, fileContent, par);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext stc = new TraceContext())
                {
                    stc.TraceError(ce, TraceEventType.Warning);
                    return pfGetProxy(true).CustomerDataSheetExecImport(pIdStudio, pOperatorUsername, fileContent, par);
                }
            }
        }

        /// <summary>
        /// viewname and importIdList are forwarded unchanged. Which view is read, and what an empty
        /// id list returns, are decided by the proxy.
        /// </summary>
        public DataTable CustomerDataSheetGet(string pIdStudio, string operatorUsername, string viewname, ListInt importIdList)
        {
            try
            {
                return pfGetProxy(false).CustomerDataSheetGet(pIdStudio, operatorUsername, viewname, importIdList);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext stc = new TraceContext())
                {
                    stc.TraceError(ce, TraceEventType.Warning);
                    // When the first attempt failed, the DataTable returned here comes only from
                    // this second call.
                    return pfGetProxy(true).CustomerDataSheetGet(pIdStudio, operatorUsername, viewname, importIdList);
                }
            }
        }

        /// <summary>
        /// Takes only the studio id and operator username, and returns the proxy's DataTable.
        /// </summary>
        public DataTable CustomerDataSheetImportListGet(string pIdStudio, string operatorUsername)
        {
            try
            {
                return pfGetProxy(false).CustomerDataSheetImportListGet(pIdStudio, operatorUsername);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext stc = new TraceContext())
                {
                    stc.TraceError(ce, TraceEventType.Warning);
                    return pfGetProxy(true).CustomerDataSheetImportListGet(pIdStudio, operatorUsername);
                }
            }
        }

        /// <summary>
        /// The ListInt of ids to remove is forwarded as given. The ResultItem reports the proxy's
        /// outcome, and duplicates in the list are not filtered here.
        /// </summary>
        public ResultItem CustomerDataSheetImportListRemove(string pIdStudio, string operatorUsername, ListInt idList)
        {
            try
            {
                return pfGetProxy(false).CustomerDataSheetImportListRemove(pIdStudio, operatorUsername, idList);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext stc = new TraceContext())
                {
                    stc.TraceError(ce, TraceEventType.Warning);
                    return pfGetProxy(true).CustomerDataSheetImportListRemove(pIdStudio, operatorUsername, idList);
                }
            }
        }

        /// <summary>
        /// Both the parameter and the result are untyped Hashtables. The keys and values expected
        /// on each side are set by the proxy, since this method neither reads nor builds them.
        /// </summary>
        public Hashtable CustomerDataSheetImportUtils(string pIdStudio, string operatorUsername, Hashtable par)
        {
            try
            {
                return pfGetProxy(false).CustomerDataSheetImportUtils(pIdStudio, operatorUsername, par);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext stc = new TraceContext())
                {
                    stc.TraceError(ce, TraceEventType.Warning);
                    return pfGetProxy(true).CustomerDataSheetImportUtils(pIdStudio, operatorUsername, par);
                }
            }
        }

        /// <summary>
        /// Argument order differs from most methods here: the studio id comes last, after
        /// IdSospeso, pIdOperatoreConnesso and pQrySospeso. The same order is repeated in both
        /// attempts.
        /// </summary>
        public ArrayList GetSospesiAsList(int IdSospeso, string pIdOperatoreConnesso, QrySospeso pQrySospeso, string pIdStudio)
        {
            try
            {
                return pfGetProxy(false).GetSospesiAsList(IdSospeso, pIdOperatoreConnesso, pQrySospeso, pIdStudio);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext stc = new TraceContext())
                {
                    stc.TraceError(ce, TraceEventType.Warning);
                    return pfGetProxy(true).GetSospesiAsList(IdSospeso, pIdOperatoreConnesso, pQrySospeso, pIdStudio);
                }
            }
        }

        /// <summary>
        /// Studio id first and username last, unlike GetSospesiAsList. The same QrySospeso object
        /// goes to both attempts, and the proxy's DataTable is returned.
        /// </summary>
        public DataTable GestSospesiClienteRpt(string pIdStudio, QrySospeso pQrySospeso, string pUsername)
        {
            try
            {
                return pfGetProxy(false).GestSospesiClienteRpt(pIdStudio, pQrySospeso, pUsername);
            }
            catch (CommunicationException ce)
            {
                using (TraceContext stc = new TraceContext())
                {
                    stc.TraceError(ce, TraceEventType.Warning);
                    return pfGetProxy(true).GestSospesiClienteRpt(pIdStudio, pQrySospeso, pUsername);
                }
            }
        }
    }
}
