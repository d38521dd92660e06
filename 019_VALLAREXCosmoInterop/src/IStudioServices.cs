/*
 * Defines a single WCF service contract that gathers the remote operations on a studio's data.
 * These cover master data, price lists, draft bills and their finalization, practices and practice
 * templates, calendars and hierarchies, documents, reports, exports and imports. The operations
 * inherited from IARKManagerDirezioneStudio and IDiagnosticsServices join the same contract, so
 * every published operation name must stay unique across all three interfaces. Most calls pass the
 * studio id first, often an operator username next, and then a query or data object. Results come
 * back as ResultItem-style outcomes, typed lists, DataTables, or untyped ArrayList, Hashtable,
 * ICollection and object values whose contents only the implementation defines. The interface
 * keeps no state and imposes no call order of its own.
 */
namespace VALLAREX.Cosmo.Interop
{
    using System;
    using System.Data;
    using System.ServiceModel;
    using System.Collections;
    using VALLAREX.Utils.WCF;

    /// <summary>
    /// No Name or Namespace is set, so WCF takes the contract name from the interface name and uses
    /// its default namespace; renaming the interface changes the contract that clients bind to. The
    /// serializer attribute on the next line comes from the WCF utilities namespace imported above
    /// and covers every operation in the contract, inherited ones included.
    /// </summary>
    [ServiceContract]
    [UseNetDataContractSerializer]
    public interface IStudioServices : IARKManagerDirezioneStudio, IDiagnosticsServices
    {
        // Data Integration
        [OperationContract]
        int DataIntegrationMasterDataUpdate(string pIdStudio, DataIntegrationBackgroundImport pData);
        /// <summary>
        /// Same shape as DataIntegrationMasterDataUpdate above, but it carries the bootstrap
        /// payload type instead of the background one. The meaning of the returned int is set by
        /// the implementation, so callers must follow it rather than assume zero means success.
        /// </summary>
        [OperationContract]
        int DataIntegrationMasterDataUpdateBoostrap(string pIdStudio, DataIntegrationBootstrapImport pData);
        /// <summary>
        /// A test entry point beside the bootstrap import. It receives only a studio id and a
        /// username, so any data it works on is chosen on the service side.
        /// </summary>
        [OperationContract]
        int BootStrapTest(string pIdStudio, string pUsername);
        /// <summary>
        /// Unlike the operations around it, this takes no studio id, so the call cannot name the
        /// studio it applies to; the single flag is its whole input.
        /// </summary>
        [OperationContract]
        int BackGroundTest(bool pActive);
        /// <summary>
        /// Both the keys and the values of the returned Hashtable are untyped. Callers must know
        /// from the implementation which keys to read and what type to cast each value to.
        /// </summary>
        [OperationContract]
        Hashtable GetIntegrationPath(string pIdStudio);
        /// <summary>
        /// A string goes in and a plain object comes back. The runtime type of the result is fixed
        /// only by the implementation, so a caller has to test that type before casting.
        /// </summary>
        [OperationContract]
        object TestIntegration(string pTest);
        // Structure Close
        [OperationContract]
        StructureCloseResult PracticeMassiveClose(string studioId, string username, ArrayList practiceIdList, StructureCloseParams param);
        /// <summary>
        /// Chiude una struttura
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="listOfIdPratica"></param>
        /// <param name="userName"></param>
        /// <param name="tipo"></param>
        /// <param name="chiudi"></param>
        /// <returns></returns>
        [OperationContract]
        StructureCloseResult StructureClose(string studioid, string operatorUsername, ArrayList listOfStructureCloseClass, StructureCloseParams param);

        //Template Reference

        [OperationContract]
        ArrayList TemplateReferenceTreeGet(string pIdStudio, string operatorUsername, TemplateReferenceTreeQry pQry);
        /// <summary>
        /// The whole tree travels to the service together with a filter, and a tree comes back.
        /// Through a WCF channel the argument is serialized, so the caller's own tree instance is
        /// left as it was; the filtered result exists only in the return value.
        /// </summary>
        [OperationContract]
        TemplateReferenceTree TemplateReferenceTreeFilterBy(string pIdStudio, string operatorUsername, TemplateReferenceTree templateReferenceTree, TemplateReferenceTree.Filter filter);
        /// <summary>
        /// The list is an untyped ArrayList, so its items must already be of the types the
        /// implementation casts them to. The outcomes are gathered into one
        /// TemplateReferenceTreeUpdateResultList.
        /// </summary>
        [OperationContract]
        TemplateReferenceTreeUpdateResultList TemplateReferenceTreeUpdateExec(string pIdStudio, string operatorUsername, ArrayList list);
        /// <summary>
        /// Restituisce la collection degli scaglioni per lo studio
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        ArrayList GetScaglioni(ScaglioniQry pQry);
        #region Scaglione-RigoScaglione
        /// <summary>
        /// Inserisce uno scaglione all'interno del database dello studio corrente
        /// </summary>
        /// <param name="s">Oggetto Scaglione da inserire</param>
        /// <returns>Restituisce una struttura che contiene l'esito dell'operazione ed il messaggio di eccezione in caso di errore</returns>
        [OperationContract]
        ResultItem InsertScaglione(Scaglione s);
        /// <summary>
        /// Takes the whole Scaglione rather than a key, with the same parameter shape as
        /// InsertScaglione and UpdateScaglione. No studio id is passed here, so the target database
        /// is not chosen by any argument of this call.
        /// </summary>
        [OperationContract]
        ResultItem DeleteScaglione(Scaglione s);
        /// <summary>
        /// Aggiorna uno scaglione nel database dello studio corrente
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        [OperationContract]
        ResultItem UpdateScaglione(Scaglione s);
        /// <summary>
        /// Inserisce un rigo scaglione all'interno del database dello studio corrente
        /// </summary>
        /// <param name="rs">Oggetto RigoScaglione da inserire</param>
        /// <returns>Restituisce una struttura che contiene l'esito dell'operazione ed il messaggio di eccezione in caso di errore</returns>
        [OperationContract]
        ResultItem InsertRigoScaglione(RigoScaglione rs);
        /// <summary>
        /// Mirrors DeleteScaglione one level down: the full RigoScaglione object identifies the row
        /// to remove, and no studio id parameter is passed.
        /// </summary>
        [OperationContract]
        ResultItem DeleteRigoScaglione(RigoScaglione rs);
        /// <summary>
        /// Aggiorna un rigo scaglione all'interno del database dello studio corrente
        /// </summary>
        /// <param name="rs"></param>
        /// <returns></returns>
        [OperationContract]
        ResultItem UpdateRigoScaglione(RigoScaglione rs);
        /// <summary>
        /// Aggiorna il progressivo di un rigo scaglione all'interno del database dello studio corrente.
        /// </summary>
        /// <param name="rs"></param>
        /// <returns></returns>
        [OperationContract]
        ResultItem UpdateRigoScaglioneProgressivoLivello(RigoScaglione rs);
        /// <summary>
        /// Recupera un rigo scaglione dal database dello studio
        /// </summary>
        /// <param name="pQry">Oggetto RigoScaglioneQry contenente i criteri di ricerca</param>
        /// <returns>Restituisce la collection di oggetti RigoScaglione relativa alla query</returns>
        [OperationContract]
        ArrayList GetRigoScaglione(RigoScaglioneQry pQry);
        /// <summary>
        /// Recupera l'elenco delle unità di misura dal database dello studio
        /// </summary>
        /// <returns>Restituisce la collection di oggetti UnitaMisura</returns>
        [OperationContract]
        ArrayList GetUnitaMisura();
        /// <summary>
        /// Recupera l'elenco dei tipi di tariffa dal database dello studio
        /// </summary>
        /// <returns>Restituisce la collection di oggetti TipoTariffa</returns>
        [OperationContract]
        ArrayList GetTipoTariffa();
        /// <summary>
        /// Legge le personalizzazioni a livello di scaglione per l'operatore SA.
        /// </summary>
        /// <param name="pQry"></param>
        /// <returns></returns>
        [OperationContract]
        ArrayList GetPersonalizzazioneScaglioniOperatoreSA(RigoPersonalizzazioneScaglioneOperatoreQry pQry);
        /// <summary>
        /// Inserisce un personalizzazione a livello di rigo dello scaglione
        /// </summary>
        /// <param name="rs"></param>
        /// <returns></returns>
        [OperationContract]
        ResultItem InsertPersonalizzazioneScaglioniOperatoreSA(RigoPersonalizzazioneScaglioneOperatore rs);
        /// <summary>
        /// Aggiorna una  personalizzazione a livello di rigo dello scaglione
        /// </summary>
        /// <param name="rs"></param>
        /// <returns></returns>
        [OperationContract]
        ResultItem UpdatePersonalizzazioneScaglioniOperatoreSA(RigoPersonalizzazioneScaglioneOperatore rs);
        /// <summary>
        /// Aggiorna una  personalizzazione a livello di rigo dello scaglione
        /// </summary>
        /// <param name="rs"></param>
        /// <returns></returns>
        [OperationContract]
        ResultItem DeletePersonalizzazioneScaglioniOperatoreSA(RigoPersonalizzazioneScaglioneOperatore rs);
        /// <summary>
        /// Legge le personalizzazioni a livello di scaglione per il cliente SA.
        /// </summary>
        /// <param name="pQry"></param>
        /// <returns></returns>
        [OperationContract]
        ArrayList GetPersonalizzazioneScaglioniClienteSA(RigoPersonalizzazioneScaglioneClienteQry pQry);
        /// <summary>
        /// Inserisce un personalizzazione a livello di rigo dello scaglione per il cliente SA
        /// </summary>
        /// <param name="rs"></param>
        /// <returns></returns>
        [OperationContract]
        ResultItem InsertPersonalizzazioneScaglioniClienteSA(RigoPersonalizzazioneScaglioneCliente rs);
        /// <summary>
        /// Aggiorna una  personalizzazione a livello di rigo dello scaglione per il cliente SA
        /// </summary>
        /// <param name="rs"></param>
        /// <returns></returns>
        [OperationContract]
        ResultItem UpdatePersonalizzazioneScaglioniClienteSA(RigoPersonalizzazioneScaglioneCliente rs);
        /// <summary>
        /// Aggiorna una  personalizzazione a livello di rigo dello scaglione per il cliente SA
        /// </summary>
        /// <param name="rs"></param>
        /// <returns></returns>
        [OperationContract]
        ResultItem DeletePersonalizzazioneScaglioniClienteSA(RigoPersonalizzazioneScaglioneCliente rs);
        #endregion Scaglione-RigoScaglione
        #region Bozze all'inglese (new)
        /// <summary>
        /// recupera l'elenco dei dottori dalla tabelle locali
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pIdOperatoreConnesso"></param>
        /// <param name="pQry"></param>
        /// <returns></returns>
        [OperationContract]
        ArrayList GetBozze(string pIdStudio, string pIdOperatoreConnesso, BozzaQry pQry);
        /// <summary>
        /// Shares its parameter list with GeneraBozzeCompleto and DraftGenerateAndFinalize (studio,
        /// connected operator, BozzaSelection4Gen, force flag), so one selection object can drive
        /// the preview here and the actual generation there. The returned BozzaElabList is also the
        /// input type of GeneraBozzeFromList.
        /// </summary>
        [OperationContract]
        BozzaElabList GetMovimentiBozzaGen(string pIdStudio, string pIdOperatoreConnesso, BozzaSelection4Gen pGenBozza, bool pForceGeneration);
        /// <summary>
        /// WCF cannot publish two operations with one name, so this overload goes out as
        /// GetDraftWithMovementsEx while the overload below keeps the plain method name. Changing
        /// either Name breaks clients already bound to it. This variant takes separate draft and
        /// movement queries.
        /// </summary>
        [OperationContract(Name = "GetDraftWithMovementsEx")]
        BozzaElab GetDraftWithMovements(string pIdStudio, string pIdOperatoreConnesso, int pBozzaId, BozzaQry pBozzaQry, BozzaMovQry pBozzaMovQry);
        /// <summary>
        /// The overload published under the plain name GetDraftWithMovements. It takes a single
        /// BozzaMovQryEx in place of the separate BozzaQry and BozzaMovQry of the Ex variant.
        /// </summary>
        [OperationContract]
        BozzaElab GetDraftWithMovements(string pIdStudio, string pIdOperatoreConnesso, int pBozzaId, BozzaMovQryEx pBozzaMovQry);
        /// <summary>
        /// A BozzaElab is passed in as pResult, but through a WCF channel it travels by value.
        /// Anything the service adds to it returns to the caller only through the RighiBozzaList
        /// result.
        /// </summary>
        [OperationContract]
        RighiBozzaList GetDraftMovements(string pIdStudio, string pIdOperatoreConnesso, BozzaMovQryEx pBozzaMovQry, BozzaElab pResult);
        /// <summary>
        /// Takes a BozzaElabList, the same type GetMovimentiBozzaGen returns, so a previewed list
        /// can be sent back unchanged for generation. It returns the same result type as
        /// GeneraBozzeCompleto.
        /// </summary>
        [OperationContract]
        ResultItemGenBozzaResult GeneraBozzeFromList(string pIdStudio, string pUsername, BozzaElabList pBozze);
        /// <summary>
        /// Same inputs as GetMovimentiBozzaGen, but it returns a generation result instead of the
        /// list of drafts to generate. It shares its result type with GeneraBozzeFromList, so both
        /// paths can be handled by one piece of caller code.
        /// </summary>
        [OperationContract]
        ResultItemGenBozzaResult GeneraBozzeCompleto(string pIdStudio, string pIdOperatoreConnesso, BozzaSelection4Gen pGenBozza, bool pForceGeneration);
        /// <summary>
        /// The drafts go in as an untyped ArrayList together with a username rather than a
        /// connected-operator id. Item types are whatever the implementation casts to.
        /// </summary>
        [OperationContract]
        ResultItem SetBozze(string pIdStudio, string pUsername, ArrayList pBozze);
        /// <summary>
        /// Returns a Struttura, the same type GetStruttura and GetStrutturaEx return, so code that
        /// walks a practice structure can consume either result.
        /// </summary>
        [OperationContract]
        Struttura GetPraticheContratto(string pIdStudio, PraticheContrattoQry pPraticheContrattoQry);
        /// <summary>
        /// Cancels drafts listed in an untyped ArrayList. Unlike most draft operations it takes no
        /// operator argument, only the studio id.
        /// </summary>
        [OperationContract]
        ResultItem AnnullaBozze(string pIdStudio, ArrayList pBzCancs);
        /// <summary>
        /// The draft, with the movements to include, is carried entirely inside the BozzaElab
        /// argument. The outcome is reported through a ResultItem rather than an updated draft.
        /// </summary>
        [OperationContract]
        ResultItem IncludiMovimentiBozza(string pIdStudio, string pIdOperatoreConnesso, BozzaElab pBozza);
        /// <summary>
        /// Works on exactly one draft per call, given by pIdBozza. The movement ids to cancel
        /// arrive in an untyped ArrayList.
        /// </summary>
        [OperationContract]
        ResultItem AnnullaMovimentiBozza(string pIdStudio, int pIdBozza, ArrayList pIdMovCancs);
        /// <summary>
        /// As in AnnullaMovimentiBozza, one draft id is paired with an untyped list, here of
        /// movement rows to update.
        /// </summary>
        [OperationContract]
        ResultItem UpdateRigoBozza(string pIdStudio, int pIdBozza, ArrayList pMov);
        /// <summary>
        /// Takes exactly the same parameters as FinalizeDraftGetRows, so the same draft id list and
        /// BillRowsSortEnum value can be passed to both. The sort value decides the order of the
        /// bill rows.
        /// </summary>
        [OperationContract]
        FinalizeDraftResult FinalizeDraft(string pIdStudio, string pIdOperatoreConnesso, ArrayList pDraftIdList, BillRowsSortEnum pRowSort);
        /// <summary>
        /// A read counterpart to FinalizeDraft with identical parameters. It returns rows in a
        /// FinalizeDraftsGetRowsResult instead of performing the finalization.
        /// </summary>
        [OperationContract]
        FinalizeDraftsGetRowsResult FinalizeDraftGetRows(string pIdStudio, string pIdOperatoreConnesso, ArrayList pDraftIdList, BillRowsSortEnum pRowSort);
        /// <summary>
        /// Uses the same BozzaQry type as GetDraftCount, so a caller can get the number of matches
        /// with one call and the drafts with their movements with another.
        /// </summary>
        [OperationContract]
        ArrayList GetDraftListWithMovements(string pIdStudio, string pIdOperatoreConnesso, BozzaQry pQry);
        /// <summary>
        /// Counts drafts for a BozzaQry. Passing the query given to GetDraftListWithMovements
        /// yields the size of that list under the same filter.
        /// </summary>
        [OperationContract]
        int GetDraftCount(string pIdStudio, string pIdOperatoreConnesso, BozzaQry pBozzaQry);
        /// <summary>
        /// Only the studio and connected operator are passed, so the check runs on the state held
        /// by the service, not on data from the caller.
        /// </summary>
        [OperationContract]
        CheckParcellazioneResult CheckParcellazione(string pIdStudio, string pIdOperatoreConnesso);
        /// <summary>
        /// The same two inputs as CheckParcellazione, but the answer is reduced to a ResultItem
        /// rather than a CheckParcellazioneResult.
        /// </summary>
        [OperationContract]
        ResultItem CheckParcellazionePendingItems(string pIdStudio, string pIdOperatoreConnesso);
        /// <summary>
        /// Uses BozzaMovQryEx, the query type of the plain GetDraftWithMovements overload, so a
        /// filter built for a draft can also fetch contract instalments.
        /// </summary>
        [OperationContract]
        ResultItemRateList GetRateContratto(string pIdStudio, string pIdOperatoreConnesso, BozzaMovQryEx pQry);
        /// <summary>
        /// Shares BozzaMovQryExWithEntityType with GetMovSpesa; the entity type carried in the
        /// query separates the two kinds of movement each call reads.
        /// </summary>
        [OperationContract]
        ResultItemMovimList GetMovCons(string pIdStudio, string pIdOperatoreConnesso, BozzaMovQryExWithEntityType pQry);
        /// <summary>
        /// The expense counterpart of GetMovCons, with the same query type. It returns a
        /// ResultItemSpeseList rather than a movement list.
        /// </summary>
        [OperationContract]
        ResultItemSpeseList GetMovSpesa(string pIdStudio, string pIdOperatoreConnesso, BozzaMovQryExWithEntityType pQry);
        /// <summary>
        /// Looks movements up by an explicit ArrayList of ids instead of a query object. It returns
        /// the same list type as GetMovCons.
        /// </summary>
        [OperationContract]
        ResultItemMovimList GetMovConsRif(string pIdStudio, string pIdOperatoreConnesso, ArrayList pMovIdList);
        /// <summary>
        /// Looks expense movements up by id list, like GetMovConsRif. Both return a
        /// ResultItemMovimList, unlike GetMovSpesa, which returns an expense list.
        /// </summary>
        [OperationContract]
        ResultItemMovimList GetMovSpesaRif(string pIdStudio, string pIdOperatoreConnesso, ArrayList pMovIdList);
        #region Status in Parcellazione Express
        /// <summary>
        /// Takes no operator argument; all selection comes from the CheckStatoRighiBozzaQry. The
        /// result is an untyped ArrayList.
        /// </summary>
        [OperationContract]
        ArrayList CheckStatoRighiBozza(string pIdStudio, CheckStatoRighiBozzaQry pQry);
        /// <summary>
        /// Shares CheckParcellazioneExpQry with CheckParcellazioneExpReadFile, so one query object
        /// can drive both the check and the file read.
        /// </summary>
        [OperationContract]
        ResultItem CheckParcellazioneExp(string pIdStudio, string pUsername, CheckParcellazioneExpQry pQry);
        /// <summary>
        /// Same parameters as CheckParcellazioneExp. Both return a ResultItem, so callers tell
        /// their outcomes apart by the fields set in it.
        /// </summary>
        [OperationContract]
        ResultItem CheckParcellazioneExpReadFile(string pIdStudio, string pUsername, CheckParcellazioneExpQry pQry);
        /// <summary>
        /// Raggruppa i righi di bozza in base ai valori indicati
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pIdOperatoreConnesso"></param>
        /// <param name="idBozza"></param>
        /// <param name="mov"></param>
        /// <returns></returns>
        [OperationContract]
        ResultItem RaggruppaMovimenti(string pIdStudio, string pIdOperatoreConnesso, BozzaRaggruppamento pBozzaRaggruppamento
            , RaggruppamentoRighiBozza pRaggruppamentoRighiBozza);
        /// <summary>
        /// Both row parameters are interface types: pRigoDB describes the row as stored, and
        /// pRigoFile describes the data read from the exchange file. Whatever concrete classes are
        /// passed must be serializable by this contract's serializer, or the call fails before it
        /// reaches the service. The target state and the SetExternalId value complete the update.
        /// </summary>
        [OperationContract]
        ResultItem UpdateStatoRigoBozza(string pIdStudio, string pUsername, IRigoBozzaStato pRigoDB
            , IParcellazioneAppRetData pRigoFile, StatoRigoBozzaEnum pStato, SetExternalId pSetExternalId);
        /// <summary>
        /// Only a studio id is passed. Whatever rows it corrects are chosen entirely by the
        /// service.
        /// </summary>
        [OperationContract]
        ResultItem HealRigoBozzaStatus(string pIdStudio);
        /// <summary>
        /// Takes the names of the files to remove as a ListString and returns a ResultItemList, a
        /// list of results rather than a single ResultItem.
        /// </summary>
        [OperationContract]
        ResultItemList BillingRemoveExchangeFiles(string pIdStudio, string pUsername, ListString files);
        /// <summary>
        /// The result is a loosely typed DataTable, so callers must read columns by the names the
        /// implementation produces. Its rows supply the draft and row ids that
        /// MovsInMoreThanOneDrafRemove takes.
        /// </summary>
        [OperationContract]
        DataTable MovsInMoreThanOneDraftGet(string pIdStudio);
        /// <summary>
        /// Acts on one draft row per call, given by pIdBozza and pIdRigoBozza. The method name as
        /// written is also its published operation name, so renaming it changes the wire contract.
        /// </summary>
        [OperationContract]
        ResultItemAnnullaMovimentiBozza MovsInMoreThanOneDrafRemove(string pIdStudio, int pIdBozza, int pIdRigoBozza);
        #endregion Status in Parcellazione Express
        /// <summary>
        /// Same inputs as GeneraBozzeCompleto and GetMovimentiBozzaGen, but generation and
        /// finalization happen in one call and come back as one DraftGenerateAndFinalizeResult.
        /// </summary>
        [OperationContract]
        DraftGenerateAndFinalizeResult DraftGenerateAndFinalize(string pIdStudio, string pIdOperatoreConnesso, BozzaSelection4Gen pGenBozza, bool pForceGeneration);
        /// <summary>
        /// A command string selects the action and an untyped Hashtable carries its parameters.
        /// Both sides must agree on the command names, keys and value types, because the signature
        /// enforces none of them.
        /// </summary>
        [OperationContract]
        ResultItem ParcellazioneDiagnostic(string pIdStudio, string pUsername, string command, Hashtable prms);
        #endregion Bozze all'inglese (new)
        /// <summary>
        /// Restituisce la configurazione relativa allo studio individuato dell'id passato come parametro
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <returns></returns>
        [OperationContract]
        ConfigurazioneGestioneStudio GetConfigurazioneGestioneStudio(string pIdStudio);
        /// <summary>
        /// Restituisce la configurazione relativa allo studio individuato dell'id passato come parametro
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="idstudio"></param>
        /// <returns></returns>
        [OperationContract]
        ConfigurazioneGestioneStudio GetConfigurazioneGestioneStudioEx(string pIdStudio, GetStudioConfigurationParams pParams);
        /// <summary>
        /// Setta la configurazione per lo studio corrente
        /// </summary>
        /// <param name="pConfigurazioneGestioneStudio"></param>
        /// <returns></returns>
        [OperationContract]
        bool SetConfigurazioneGestioneStudio(ConfigurazioneGestioneStudio pConfigurazioneGestioneStudio);
        /// <summary>
        /// Inizializza lo studio
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pParams"></param>
        /// <returns></returns>
        [OperationContract]
        bool StudioInitialize(string pIdStudio, InitializeStudioParams pParams);
        #region Calendario
        /// <summary>
        /// Recupera l'elenco degli anni in cui sono presenti calendari
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pUsername"></param>
        /// <returns></returns>
        [OperationContract]
        ICollection GetAnniCalendario(string pIdStudio, string pUsername);
        /// <summary>
        /// Recupera la pianificazione per lo studio, passandogli la data di riferimento (anno)
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pAnno"></param>
        /// <returns></returns>
        [OperationContract]
        Calendario GetCalendarioStudio(string pIdStudio, int pAnno);
        /// <summary>
        /// Restituisce il calendario relativo allo studio e allo username passato come parametro
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <returns></returns>
        [OperationContract]
        Calendario GetCalendarioOperatore(string pIdStudio, string pUsername, int pAnno);
        /// <summary>
        /// Returns the nested type Calendario.CalendarioGiornalieroList. That is the type
        /// SetRecurringDate accepts and GetRecurringDateStudio returns, so daily lists move between
        /// these calls without conversion.
        /// </summary>
        [OperationContract]
        Calendario.CalendarioGiornalieroList GetCalendarioGiornaliero(string pIdStudio, string pUsername, int pAnno);
        /// <summary>
        /// Recupera l'elenco dei calendari in base ai criteri passati.
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pQry"></param>
        /// <returns></returns>
        [OperationContract]
        CalendarList GetCalendarioOperatori(string pIdStudio, CalendarQry pQry);
        /// <summary>
        /// Setta il calendario per lo studio.
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pCalendario"></param>
        /// <returns></returns>
        [OperationContract]
        int SetCalendarioStudio(string pIdStudio, Calendario pCalendario);
        /// <summary>
        /// Setta il calendario per l'operatore.
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pCalendario"></param>
        /// <returns></returns>
        [OperationContract]
        int SetCalendarioOperatore(string pIdStudio, string pUsername, Calendario pCalendario);

        /// <summary>
        /// Takes a studio id and a daily list but no username, so any operator scope must come from
        /// the list itself. The int result reports the outcome.
        /// </summary>
        [OperationContract]
        int SetRecurringDate(string pIdStudio, Calendario.CalendarioGiornalieroList pCalendarioGiornaliero);

        /// <summary>
        /// All options for the new calendar are carried in NewCalendarOption. Only the studio id is
        /// passed separately.
        /// </summary>
        [OperationContract]
        int NewCalendario(string pIdStudio, NewCalendarOption pParam);
        /// <summary>
        /// A calendar is identified by username and year, the same pair GetCalendarioOperatore uses
        /// to read one.
        /// </summary>
        [OperationContract]
        int DeleteCalendario(string pIdStudio, string pUsername, int pYear);
        #endregion
        #region Gerarchia
        /// <summary>
        /// Restituisce la collection della gerarchia
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pUsername"></param>
        /// <param name="pSelectedUsername"></param>
        /// <param name="pAddRootUser">true per aggiungere sempre l'utente Admin; false negli altri casi</param>
        /// <returns></returns>
        [OperationContract(Name = "GetGerarchiaAgendaEx")]
        ICollection GetGerarchiaAgenda(string pIdStudio, string pUsername, string pSelectedUsername
            , bool pAddRootUser);
        /// <summary>
        /// Restituisce la collection della gerarchia
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pUsername"></param>
        /// <param name="pSelectedUsername"></param>
        /// <returns></returns>
        [OperationContract]
        ICollection GetGerarchiaAgenda(string pIdStudio, string pUsername, string pSelectedUsername);
        /// <summary>
        /// Setta la gerarchia dello studio
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pUsername"></param>
        /// <param name="pGerarchia"></param>
        /// <returns></returns>
        [OperationContract]
        int SetGerarchiaAgenda(string pIdStudio, string pUsername, ICollection pGerarchia);
        /// <summary>
        /// Restituisce il numero dei lavori aperti associato all'attività e alla pratica passate come parametro
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pIdPratica"></param>
        /// <param name="pUsername"></param>
        /// <param name="pDate"></param>
        /// <returns></returns>
        [OperationContract(Name = "CheckAssignmentPermission1")]
        CheckPermissionResultEnum CheckAssignmentPermission(string pIdStudio, int pIdPratica, string pUsername
            , long pDate /* this is not a date it is time in seconds since java time zero*/);
        /// <summary>
        /// Restituisce il numero dei lavori aperti associato all'attività e alla pratica passate come parametro
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pIdPratica"></param>
        /// <param name="pUsername"></param>
        /// <returns></returns>
        [OperationContract(Name = "CheckAssignmentPermission2")]
        CheckPermissionResultEnum CheckAssignmentPermission(string pIdStudio, int pIdPratica, string pUsername);
        /// <summary>
        /// Setta il file delle gerarchia dello studio
        /// </summary>
        /// <param name="pStudioID"></param>
        /// <param name="pUsername"></param>
        /// <param name="pGerarchiaOperatore"></param>
        /// <returns></returns>
        [OperationContract]
        int SetGerarchiaOperatore(string pIdStudio, ArrayList pGerarchiaOperatore);
        /// <summary>
        /// Ritorna la collection della gerarchia dello studio
        /// </summary>
        /// <param name="pStudioID"></param>
        /// <param name="pQry"></param>
        /// <returns></returns>
        [OperationContract]
        GerarchiaOperatore GetGerarchiaOperatore(string pIdStudio, GerarchiaOperatoreQry pQry);
        /// <summary>
        /// Gerarchia operatore init
        /// </summary>
        /// <param name="pStudio"></param>
        /// <param name="pQry"></param>
        /// <returns></returns>
        [OperationContract]
        ResultItem GerarchiaOperatoreInit(string pStudio, GerarchiaOperatoreInitParams pQry);
        #endregion Gerarchia
        /// <summary>
        /// Legge un operatore di gestione studio. Se privacy per ruolo attiva verifica
        /// che il ruolo usato per login possa leggere l'operatore.
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pUsername"></param>
        /// <returns></returns>
        [OperationContract(Name = "GetDatiOperatore1")]
        OperatoreGestioneStudioBase GetDatiOperatore(string pIdStudio, string pUsername);
        #region Strutture di gestione dello studio
        /// <summary>
        /// Solo ARK_DIREZIONE_STUDIO
        /// Recupera gli operatori dello studio.
        /// </summary>
        /// <param name="pStudio"></param>
        /// <returns></returns>
        [OperationContract]
        ArrayList GetOperatoriGestioneStudioAdmin(string pStudio);
        #endregion
        #region Roles
        /// <summary>
        /// Apre e chiude i ruoli dello studio.
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <returns></returns>
        [OperationContract]
        ICollection GetGerarchiaRuoli(string pIdStudio);
        /// <summary>
        /// Restituisce il report degli operatori.
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pQry"></param>
        /// <returns></returns>
        [OperationContract]
        ReportOperatore GetReportOperatore(string pIdStudio, string pUsername, ReportOperatoreQry pQry);
        /// <summary>
        /// Restituisce il report per TCR.
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pID"></param>
        /// <returns></returns>
        [OperationContract]
        ReportTCR GetReportTCR(string pIdStudio, string pInvoiceIssuerId, string pIdTCR);
        /// <summary>
        /// Produttivita oraria.
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pQry"></param>
        /// <returns></returns>
        [OperationContract]
        ICollection ProduttivitaOrariaGet(string pIdStudio, ProduttivitaOrariaQry pQry);
        /// <summary>
        /// Produttivita oraria.
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pList"></param>
        /// <returns></returns>
        [OperationContract]
        ResultItem ProduttivitaOrariaSet(string pIdStudio, ArrayList pList);
        /// <summary>
        /// Preleva la lista i codici di assenza dallo studio di riferimento.
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pCode"></param>
        /// <returns></returns>
        [OperationContract]
        ArrayList GetLeaveCodes(LeaveCodeQry pQry);
        /// <summary>
        /// Recupera la pianificazione per lo studio tutti i giorni 
        /// che anno una descrizione.
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <returns></returns>
        [OperationContract]
        Calendario.CalendarioGiornalieroList GetRecurringDateStudio(string pIdStudio);

        /// <summary>
        /// The write counterpart of GetRecurringDateStudio, with the same list type. The read
        /// result can be edited and sent back as it is.
        /// </summary>
        [OperationContract]
        int SetRecurringDateStudio(string pIdStudio, Calendario.CalendarioGiornalieroList pDayList);
        #endregion
        #region Operator and Practice
        /// <summary>
        /// Per un array di pratiche torna una hashtable con il risultato del controllo del permesso
        /// come se fosse chiamato checkassignmentpermission.
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pPracticeIdList"></param>
        /// <param name="pUsername"></param>
        /// <param name="pDate"></param>
        /// <returns></returns>
        [OperationContract]
        Hashtable CheckAssignmentPermissionList(string pIdStudio, ArrayList pPracticeIdList
            , string pUsername, long pDate);
        #endregion
        /// <summary>
        /// Ritorna le associazioni tra clienti e soggetti fatturanti surrogabili l'ik puo essere ristretto ad uno o piuc valori per il pk.
        /// I filtri pk sono niente quindi cerca tutti o uno cliente o un numero finito di clienti dove il campo codesterno piglia uno
        /// dei valori contenueti nella lista indicata
        /// Inner Query: il campo tipoIK non e' restringibile ristretto a soggetto fatt e quindi tornano solo associazioni tra clienti senza soggetto fatt associato che hanno il formato cliente codice esterno presente nella lista.
        /// Outer Query: il campo tipoik torna come enumerativo i possibili valori dell'ik: clienti senza soggetto, tipo cliente codice esterno formato cliente 
        /// e torna il valore corrispondente all'accoppiata cliente soggetto nell'associazione.
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="qry"></param>
        /// <returns></returns>
        [OperationContract]
        InvoiceissuerCustomerList InvoiceIssuerXCustomerGet(string pIdStudio, string pUsername, InvoiceIssuerXCustomerQry qry);
        /// <summary>
        /// Customers are given as an untyped ArrayList of subject type and code strings, and the
        /// invoice issuer as one such string. The date selects the links valid at that moment, and
        /// the result type matches InvoiceIssuerXCustomerGet.
        /// </summary>
        [OperationContract]
        InvoiceissuerCustomerList FilterCustomerByInvoiceIssuer(string pIdStudio, string pUsername, ArrayList listOfCustomerSubjectTypeAndCode, string iiSubjectTypeAndCode, DateTime date);
        /// <summary>
        /// Lettura per validate templates.
        /// </summary>
        /// <param name="idstudio"></param>
        /// <param name="operatorUsername"></param>
        /// <param name="query"></param>
        /// <returns></returns>
        [OperationContract]
        TemplateVersions TemplateVersioningGet(string idstudio, string operatorUsername, TemplateVersionsQuery query);
        /// <summary>
        /// Scrittura di azione per validate templates forza, propone.
        /// </summary>
        /// <param name="studioid"></param>
        /// <param name="operatorUsername"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        [OperationContract]
        TemplateVersioningUpdateReport TemplateVersioningSet(string idstudio, string operatorUsername, TemplateVersioningUpdate query);
        /// <summary>
        /// Lettura per TargetContainerView
        /// </summary>
        /// <param name="idstudio"></param>
        /// <param name="opertorUsername"></param>
        /// <param name="query"></param>
        /// <returns></returns>
        [OperationContract]
        ReferenceList TemplateVersionReferenceByVersionGet(string idstudio, string opertorUsername, ReferenceListQuery query);
        /// <summary>
        /// Lettura per ContainerTargetView
        /// </summary>
        /// <param name="idstudio"></param>
        /// <param name="opertorUsername"></param>
        /// <param name="query"></param>
        /// <returns></returns>
        [OperationContract]
        ReferenceList TemplateVersionReferenceByReferenceGet(string idstudio, string opertorUsername, ReferenceListQuery query);
        /// <summary>
        /// Lettura numeri riferimento TCR.
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pIdOperatoreConnesso"></param>
        /// <param name="pQry"></param>
        /// <returns></returns>
        [OperationContract]
        ArrayList TemplateVersionReferenceTreeGet(string pIdStudio, string operatorUsername, TemplateVersionReferenceTreeQry pQry);
        // Status in Express

        /// <summary>
        ///  a.k.a. 'BillingSyncUpdateRowState'.
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pData"></param>
        /// <returns></returns>
        [OperationContract]
        CheckParcellazioneResult BillingSyncUpdateRowState(string pIdStudio, BillingSyncRowState pData);
        /// <summary>
        /// Takes no arguments at all, not even a studio id, so the definition it returns cannot
        /// differ by studio through this signature.
        /// </summary>
        [OperationContract]
        DataIntegrationDefinition DataIntegrationGet();
        /// <summary>
        /// Turns an untyped list of rows into a single string. It mirrors
        /// BillingSyncUpdateStatusRead, which takes a string and returns an ArrayList.
        /// </summary>
        [OperationContract]
        string BillingSyncUpdateStatusWrite(string pIdStudio, ArrayList pRows);
        /// <summary>
        /// The reverse of BillingSyncUpdateStatusWrite at the type level: a string in, an untyped
        /// ArrayList of rows out.
        /// </summary>
        [OperationContract]
        ArrayList BillingSyncUpdateStatusRead(string pIdStudio, string pText);
        /// <summary>
        /// Returns a plain object whose runtime type depends on the implementation and, possibly,
        /// on the query. Callers must check it before casting.
        /// </summary>
        [OperationContract]
        object BillingQueryExchangeFiles(string pIdStudio, BillingInterchangeFilesQuery pQuery);
        #region new customer datasheet
        /// <summary>
        /// Uses a connected-operator id, unlike GetAliases and GetUsedAliases below, which take
        /// only a query. The result is an untyped ArrayList.
        /// </summary>
        [OperationContract]
        ArrayList AliasDefinitionGet(string pIdStudio, string pIdOperatoreConnesso);
        /// <summary>
        /// Shares AliasQry with GetUsedAliases, so the same query yields either all matching
        /// aliases or only the used ones.
        /// </summary>
        [OperationContract]
        ICollection GetAliases(string pIdStudio, AliasQry pAliasQry);
        /// <summary>
        /// Same query type as GetAliases. The returned ICollection has no element type in the
        /// signature.
        /// </summary>
        [OperationContract]
        ICollection GetUsedAliases(string pIdStudio, AliasQry pAliasQry);
        /// <summary>
        /// A void operation that is still request-reply under WCF defaults: the caller waits for
        /// completion and receives any service fault. The list of alias items is untyped.
        /// </summary>
        [OperationContract]
        void SetAliases(string pIdStudio, ArrayList lstAliasQry);
        /// <summary>
        /// Also void, and request-reply as well, since IsOneWay is not set. It differs from
        /// SetAliases only in what the untyped list carries.
        /// </summary>
        [OperationContract]
        void SetAliasValues(string pIdStudio, ArrayList lstAliasQry);
        #endregion new customer datasheet
        #region Bill Stomical Dates - in the end, it should put into eventually new dll service. Their names are prefixed CDS
        /// <summary>
        /// Legge parametri da aggiornare, eventuali erori e warnings dal template da aggiornare.
        /// parametri e warnings sono contenuti nella stessa struttura date update params.
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pIdOperatoreConnesso"></param>
        /// <param name="query"></param>
        /// <param name="pParams"></param>
        /// <returns>Contiene i parametri di ingresso nel caso di errore</returns>
        [OperationContract]
        RIMovimentoStatusUpdateTime UpdateTimeTemplate(string pIdStudio, string pIdOperatoreConnesso, UpdateTimeQuery query, UpdateTimeTestParams pParams);
        /// <summary>
        /// Receives file data as an untyped ArrayList plus a preparation parameter object. It
        /// returns the same CustomerDataSheetExtractResult type as CustomerDataSheetExecImport.
        /// </summary>
        [OperationContract]
        CustomerDataSheetExtractResult CustomerDataSheetPrepareCmdFile(string pIdStudio, string pOperatorUsername
                , ArrayList file, CustomerDataSheetPrepareCmdFile par);
        /// <summary>
        /// Queries a running process through ElabProcessLockQueryParam, the same parameter type
        /// BillingReportExtractProcessQuery takes, so one lock query shape serves both areas.
        /// </summary>
        [OperationContract]
        CustomerDataSheetExtractProcessQueryResult CustomerDataSheetProcessQuery(string studioid, string operatorUsername, ElabProcessLockQueryParam param);
        /// <summary>
        /// Takes file content as an untyped ArrayList and import parameters. It reports through the
        /// same result type as CustomerDataSheetPrepareCmdFile.
        /// </summary>
        [OperationContract]
        CustomerDataSheetExtractResult CustomerDataSheetExecImport(string pIdStudio, string pOperatorUsername
                , ArrayList fileContent, CustomerDataSheetImportParam par);
        /// <summary>
        /// Reads rows of a named view for a ListInt of import ids. The DataTable's columns depend
        /// on that view name.
        /// </summary>
        [OperationContract]
        DataTable CustomerDataSheetGet(string pIdStudio, string operatorUsername, string viewname, ListInt importIdList);
        /// <summary>
        /// Lists the imports for the studio. Its rows supply the ids that CustomerDataSheetGet and
        /// CustomerDataSheetImportListRemove take as ListInt.
        /// </summary>
        [OperationContract]
        DataTable CustomerDataSheetImportListGet(string pIdStudio, string operatorUsername);
        /// <summary>
        /// Removes imports by a ListInt of ids and reports one ResultItem for the whole list.
        /// </summary>
        [OperationContract]
        ResultItem CustomerDataSheetImportListRemove(string pIdStudio, string operatorUsername, ListInt idList);
        /// <summary>
        /// A Hashtable in and a Hashtable out, with no fixed keys. The same pattern appears in
        /// BillingReportExtractUtils.
        /// </summary>
        [OperationContract]
        Hashtable CustomerDataSheetImportUtils(string pIdStudio, string operatorUsername, Hashtable par);
        #endregion Bill Stomical Dates

        //Migrazione su dlldirstudio Servizi database analysis e correzioni varie.
        #region Clienti Sospesi

        /// <summary>
        /// Recupera i dati relativi ai sospesi trattati nella precedente bozza.
        /// </summary>
        /// <param name="IdSospeso"></param>
        /// <param name="pIdOperatoreConnesso"></param>
        /// <param name="pQrySospeso"></param>
        /// <param name="pIdStudio"></param>
        /// <returns></returns>
        [OperationContract]
        ArrayList GetSospesiAsList(int IdSospeso, string pIdOperatoreConnesso
            , QrySospeso pQrySospeso, string pIdStudio);
        /// <summary>
        /// Restituisce un report sui conti clienti sospesi
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="filtro"></param>
        /// <returns></returns>
        [OperationContract]
        DataTable GestSospesiClienteRpt(string pIdStudio, QrySospeso pQrySospeso, string pUsername);
        /// <summary>
        /// Restituisce un report sui movimenti sospesi per cliente
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="filtro"></param>
        /// <returns></returns>
        [OperationContract]
        DataTable GestSospesiClienteMovRpt(string pIdStudio, QrySospeso pQrySospeso, string pUsername);
        /// <summary>
        /// Restituisce un report sui conti operatore sospesi.
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="filtro"></param>
        /// <returns></returns>
        [OperationContract]
        DataTable GestSospesiOperatoreRpt(string pIdStudio, QrySospeso pQrySospeso, string pUsername);
        /// <summary>
        /// Restituisce un report sui sospesi ordinati per data.
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="filtro"></param>
        /// <returns></returns>
        [OperationContract]
        DataTable GestSospesiDataRpt(string pIdStudio, QrySospeso pQrySospeso, string pUsername);
        /// <summary>
        /// Restituisce generico in base ai parametri passati.
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pIdOperatoreConnesso"></param>
        /// <param name="IdSospeso"></param>
        /// <param name="pQrySospeso"></param>
        /// <returns></returns>
        [OperationContract]
        DataTable SospesiGet(string pIdStudio, string pIdOperatoreConnesso, int IdSospeso
            , QrySospeso pQrySospeso);

        /// <summary>
        /// Esegue un insert,update o delete in base alla property della struttura, restituisce l'id.
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pIdOperatoreConnesso"></param>
        /// <param name="pSospeso"></param>
        /// <returns></returns>
        [OperationContract]
        int SospesoSet(string pIdStudio, string pIdOperatoreConnesso, Sospeso pSospeso);
        /// <summary>
        /// The int result is the only outcome of the call; the movement is sent by value, so any id
        /// assigned on the service side is not written back into pMovSospeso.
        /// </summary>
        [OperationContract]
        int SetMovimentoSospeso(string pIdStudio, MovimentoSospeso pMovSospeso);

        /// <summary>
        /// Ottiene i movimenti sospesi!!
        /// </summary>
        /// <param name="pIdOperatoreConnesso"></param>
        /// <param name="pQryMovSospeso"></param>
        /// <returns></returns>
        [OperationContract]
        DataTable GetMovimentiSospeso(string pIdOperatoreConnesso
            , MovimentoSospesoQry pQryMovSospeso);

        /// <summary>
        /// Inserisce i sospesi in un'entità sospesi.
        /// E' previsto un aggiornamento, in tal caso la procedura considera per l'aggiornamento la
        /// primary key n.b. secondo logiche prestabilite. non esegue delete delle occorenze non presenti nel
        /// set di update.
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pIdOperatoreConnesso"></param>
        /// <param name="pSospesi"></param>
        /// <returns></returns>
        [OperationContract]
        ArrayList SospesiSet(string pIdStudio, string pIdOperatoreConnesso, ArrayList pSospesi);
        #endregion Clienti Sospesi
        #region Progressione Lavori
        /// <summary>
        /// Restituisce un array dei check point disponibili.
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pQry"></param>
        /// <returns></returns>
        [OperationContract]
        ArrayList GetProgressCheckPointItem(string pIdStudio, ProgressCheckPointItemQry pQry);
        /// <summary>
        /// Restituisce un array dei check point disponibili.
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pQry"></param>
        /// <returns></returns>
        [OperationContract]
        ArrayList GetProgressCheckPoint(string pIdStudio, ProgressCheckPointQry pQry);
        /// <summary>
        /// Like the two check point reads above, this takes a studio id and a query object and
        /// returns an untyped ArrayList.
        /// </summary>
        [OperationContract]
        ArrayList GetProgressionReport(string pIdStudio, ProgressionReportQry pQry);
        /// <summary>
        /// Writes check point items from an untyped list. The outcome of the whole list is reported
        /// in one ResultItem.
        /// </summary>
        [OperationContract]
        ResultItem SetProgressCheckPointItem(string pIdStudio, ArrayList pProgressCheckPointItemList);
        /// <summary>
        /// Same pattern as SetProgressCheckPointItem, one level up: an untyped list of check points
        /// with one ResultItem.
        /// </summary>
        [OperationContract]
        ResultItem SetProgressCheckPoint(string pIdStudio, ArrayList pProgressCheckPointList);
        /// <summary>
        /// Completes the set of three writers; each takes the list type read by its matching Get
        /// operation.
        /// </summary>
        [OperationContract]
        ResultItem SetProgressionReport(string pIdStudio, ArrayList pProgressionReportList);
        #endregion (Progressione Lavori)
        #region FileManagerulico
        /// <summary>
        /// pName and pFileArray are ref parameters. Over WCF they are sent in the request and
        /// replaced with the values from the reply, so the caller's variables hold the document
        /// name and bytes afterwards. The DocumentReadBytesResult reports how the read went.
        /// </summary>
        [OperationContract]
        DocumentReadBytesResult GetStudioDocumentBytes(string pIdStudio, int pIDDocument, IDocumentPropertyLockFields documentLock, ref string pName, ref byte[] pFileArray);
        /// <summary>
        /// The new content and the lock fields both travel as interface-typed arguments, whose
        /// concrete classes must be serializable by this contract.
        /// </summary>
        [OperationContract]
        DocumentActionResult UpdateStudioDocumentBytes(string pIdStudio, int pIdDocument, IDocumentFileContent pFileContent, IDocumentPropertyLockFields pLock);
        /// <summary>
        /// Takes no studio id; the container argument is the only context for locating document
        /// pIdDoc. The UpdateElabOperationCheck value comes with the properties to apply.
        /// </summary>
        [OperationContract]
        DocumentActionResult UpdateDocElabProperties(IDocumentContainer pContainer, int pIdDoc, IDocumentOperationProperty pDocElabProperty
            , UpdateElabOperationCheck pDocElabOpCheck);
        /// <summary>
        /// Shares DocumentTemplateQry with GetTemplate: this returns every match in an ArrayList,
        /// while GetTemplate returns a single FileDocumento.
        /// </summary>
        [OperationContract]
        ArrayList GetTemplateList(string pIdStudio, DocumentTemplateQry pQry);
        /// <summary>
        /// Returns one FileDocumento for a DocumentTemplateQry, whereas GetTemplateList returns all
        /// matches.
        /// </summary>
        [OperationContract]
        FileDocumento GetTemplate(string pIdStudio, DocumentTemplateQry pQry);
        /// <summary>
        /// Reads file-level information for a document id. GetDocumentInfo below takes the same
        /// inputs but returns DocumentProperties.
        /// </summary>
        [OperationContract]
        DocFileInfo GetDocumentFileInfo(string pIdStudio, int pIdDocumento);
        /// <summary>
        /// Same inputs as GetDocumentFileInfo, with a different result type.
        /// </summary>
        [OperationContract]
        DocumentProperties GetDocumentInfo(string pIdStudio, int pIdDocumento);
        /// <summary>
        /// The document is located by its container and id. A DocumentActionResult reports the
        /// outcome instead of an exception.
        /// </summary>
        [OperationContract]
        DocumentActionResult DeleteStudioDocument(string pIdStudio, IDocumentContainer pContainer, int pIdDocumento);
        /// <summary>
        /// Checks one document identified through IDocumentIdentification inside a container.
        /// Check4ExistenceMulti does the same for a list.
        /// </summary>
        [OperationContract]
        DocumentActionResult Check4Existence(string pIdStudio, IDocumentContainer pContainer, IDocumentIdentification pDoc);
        /// <summary>
        /// The list form of Check4Existence. The identifications go in, and the results come back,
        /// as untyped ArrayLists.
        /// </summary>
        [OperationContract]
        ArrayList Check4ExistenceMulti(string pIdStudio, IDocumentContainer pContainer
            , ArrayList listOfIDocumentIdentification);
        /// <summary>
        /// Each aspect of the new document travels in its own interface-typed argument: lock,
        /// container, identification, custom properties, operation properties, file properties and
        /// content. DocumentActionUpdateOption selects how an existing match is treated. Every
        /// concrete class passed must be serializable by this contract.
        /// </summary>
        [OperationContract]
        DocumentActionResult InsertStudioDocument(string pIdStudio
            , IDocumentPropertyLockFields docLock
            , IDocumentContainer pContainer
            , IDocumentIdentification pDocumentIdentification
            , IDocumentPropertyCustom pDocumentPropertyCustom
            , IDocumentOperationProperty pDocumentOperationProperty
            , IDocumentFileProperties pDocumentFileProperties
            , IDocumentFileContent pDocumentFileContent
            , DocumentActionUpdateOption pActionUpdateOption
            );
        /// <summary>
        /// Batch form of InsertStudioDocument. Lock and container are shared by all items, and each
        /// item's remaining properties sit in the untyped list. The results come back as an untyped
        /// ArrayList.
        /// </summary>
        [OperationContract]
        ArrayList InsertStudioDocuments(string pIdStudio
            , IDocumentPropertyLockFields docLock
            , IDocumentContainer pContainer
            , ArrayList listOfDocumentInsertProperties);
        // Template
        [OperationContract]
        DocumentActionResult InsertStudioTemplate(string pIdStudio
            , IDocumentPropertyLockFields docLock
            , IDocumentContainer pContainer
            , IDocumentIdentification pDocumentIdentification
            , IDocumentPropertyCustom pDocumentPropertyCustom
            , IDocumentOperationProperty pDocumentOperationProperty
            , IDocumentFileProperties pDocumentFileProperties
            , IDocumentFileContent pDocumentFileContent
            , DocumentActionUpdateOption pActionUpdateOption
            );
        /// <summary>
        /// Batch form of InsertStudioTemplate, built like InsertStudioDocuments: one lock and one
        /// container for the whole list.
        /// </summary>
        [OperationContract]
        ArrayList InsertStudioTemplates(string pIdStudio
            , IDocumentPropertyLockFields docLock
            , IDocumentContainer pContainer
            , ArrayList listOfDocumentInsertProperties);
        /// <summary>
        /// Unlike InsertStudioTemplate, this takes no lock, file properties or file content, only
        /// identification, custom and operation properties with the update option.
        /// </summary>
        [OperationContract]
        DocumentActionResult InsertDeployedVallarexTemplate(string pIdStudio, IDocumentContainer pContainer
            , IDocumentIdentification pDocumentIdentification
            , IDocumentPropertyCustom pDocumentPropertyCustom
            , IDocumentOperationProperty pDocumentOperationProperty
            , DocumentActionUpdateOption pActionUpdateOption
            );

        /// <summary>
        /// The document to change is given by id inside a container. Each property group and the
        /// file content are passed separately alongside the update option.
        /// </summary>
        [OperationContract]
        DocumentActionResult UpdateStudioDocument(string pIdStudio
            , IDocumentContainer pContainer
            , int pIdDocument
            , IDocumentPropertyCustom pDocProp
            , IDocumentOperationProperty pDocOpeProp
            , IDocumentFileProperties pDocFileProp
            , IDocumentFileContent pDocFileContent
            , DocumentActionUpdateOption pActionUpdateOption
            );
        // Template
        [OperationContract]
        DocumentActionResult AddReplaceTemplateFile(string pIdStudio, DocumentContainerTypeEnum pContainerType, IDocumentIdentification pIdentification, IDocumentFileProperties pDocumentFileProperties, IDocumentFileContent pDocumentFileContent, bool pReplace);

        /// <summary>
        /// One of two LinkTemplate2Container overloads; WCF requires distinct operation names, so
        /// this one is published as LinkTemplate2ContainerEx. It passes operation properties for
        /// the link instead of a source container.
        /// </summary>
        [OperationContract(Name = "LinkTemplate2ContainerEx")]
        DocumentActionResult LinkTemplate2Container(string pIdStudio, int pSourceDocumentId
            , IDocumentContainer pDestinationContainer
            , IDocumentOperationProperty pDocOpProp
            , IDocumentActionUpdateOptionLink pActionUpdateOption);
        /// <summary>
        /// Published under the plain method name. It names the source container explicitly, where
        /// the Ex overload passes operation properties.
        /// </summary>
        [OperationContract]
        DocumentActionResult LinkTemplate2Container(string pIdStudio
            , int pSourceDocumentId
            , IDocumentContainer pSourceContainer
            , IDocumentContainer pDestinationContainer
            , IDocumentActionUpdateOptionLink pActionUpdateOption);
        #region DocumentEngine
        /// <summary>
        /// Definisce i percorsi per i backup seconda lingua, oneid, parti, ecc.
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pLanguages"></param>
        /// <param name="pShowDocType"></param>
        /// <param name="pShowBackup"></param>
        /// <param name="pShowParts"></param>
        /// <returns></returns>
        [OperationContract]
        Hashtable GetDocumentEnginePaths(string pIdStudio, ArrayList pLanguages
            , bool pShowDocType, bool pShowBackup, bool pShowParts);
        #endregion DocumentEngine
        #endregion
        #region Documenti
        /// <summary>
        /// Restituisce la collection DocumentoStudio con i parametri passati
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pQry"></param>
        /// <returns></returns>
        [OperationContract]
        ArrayList GetDocumenti(string pIdStudio, DocumentStudioQry pQry);
        /// <summary>
        /// Restituisce la collection DocumentoStudioBase con i parametri passati
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pQry"></param>
        /// <returns></returns>
        [OperationContract]
        ArrayList GetDocumentBase(string pIdStudio, DocumentStudioQryBase pQry);
        /// <summary>
        /// Same query as GetDocumentBase, and also returns an ArrayList. The name marks it as the
        /// variant that includes instances.
        /// </summary>
        [OperationContract]
        ArrayList GetDocumentBaseWithInstances(string pIdStudio, DocumentStudioQryBase pQry);
        /// <summary>
        /// A contract letter is picked by contract id and DocumentTypeDetailEnum, returning a
        /// single DocumentoStudio.
        /// </summary>
        [OperationContract]
        DocumentoStudio GetContractLetter(string pIdStudio, int pContractId, DocumentTypeDetailEnum pDocumentTypeDetail);
        /// <summary>
        /// The studio parameter here is named IdStudio, not pIdStudio; only the parameter order
        /// matters to callers.
        /// </summary>
        [OperationContract]
        MailMergeData GetDatiMM(string IdStudio, string pUsername, MailMergeDataQuery pQuery);
        /// <summary>
        /// A contract query with a username returns an untyped ArrayList.
        /// </summary>
        [OperationContract]
        ArrayList GetContractInfo(string IdStudio, string pUsername, ContractInfoQry pQry);
        /// <summary>
        /// The whole update is carried in one ContractDocumentInfo object. The outcome comes back
        /// as a ResultItem.
        /// </summary>
        [OperationContract]
        ResultItem UpdateContractDocumentInfo(string IdStudio, ContractDocumentInfo pContractDocumentInfo);
        #region DocumentElabData
        /// <summary>
        /// Estrae le propietà di lavorazione del modello.
        /// </summary>
        /// <param name="pContainer"></param>
        /// <param name="pIdSourceDoc"></param>
        /// <returns></returns>
        [OperationContract]
        IDocumentOperationProperty GetDocElabProperties(IDocumentContainer pContainer, int pIdSourceDoc);
        #endregion DocumentElabData

        #region Documento CO
        /// <summary>
        /// Restituisce la collection CustomerDocument con i parametri passati
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pIdCliente"></param>
        /// <param name="pQry"></param>
        /// <returns></returns>
        [OperationContract]
        ArrayList GetCustomerDocuments(string pIdStudio, string pUsername, string pCustomerId, DocumentStudioQry pQry);
        #endregion Documento CO
        /// <summary>
        /// Richiama la stored getSoggettiMM, usata per la Mail Merge
        /// </summary>
        /// <param name="pStudioID"></param>
        /// <returns></returns>
        [OperationContract]
        DataTable GetSoggettiMM(string pStudioID);

        #region ARKS!!!!!!
        /// <summary>
        /// Aggiorna singola occorrenza di archiviazione.
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pDocumenti"></param>
        /// <returns></returns>
        [OperationContract]
        int UpdateArchiviazioneDocumento(string pIdStudio, ARKDocumentoFullWS pDocumentoArk);
        /// <summary>
        /// Crea nuova occorrenza di archiviazione - Il parametro documentoArk deve avere valorizzato il campo FILENAME
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pDocumenti"></param>
        /// <returns></returns>
        [OperationContract]
        int CreateArchiviazioneDocumento(string pIdStudio, ARKDocumentoFullWS pDocumentoArk);
        #endregion
        /// <summary>
        /// The Hashtable maps each document id to a document lock. Both key and value types are
        /// fixed only by the implementation.
        /// </summary>
        [OperationContract]
        int DocumentLockReset(string pIdStudio, string operatorUsername, Hashtable docIdXDocumentLock);
        #endregion (Documenti)
        #region Anagrafiche
        /// <summary>
        /// The result is an untyped ArrayList selected by MasterDataQry.
        /// </summary>
        [OperationContract]
        ArrayList GetMasterDataSA(string pIdStudio, MasterDataQry pQry);
        // bill 10
        [OperationContract]
        ArrayList GetMasterDataComp(string pIdStudio, string pOperatorCode, MasterDataCompQry pQry);
        #region Check Master Data
        /// <summary>
        /// Shares CheckMasterDataQry with CheckMasterDataStr. This returns a structured
        /// ResultItemCheckMasterData, and the other returns a string for the same query.
        /// </summary>
        [OperationContract]
        ResultItemCheckMasterData CheckMasterData(string pIdStudio, CheckMasterDataQry pQry);
        /// <summary>
        /// A string form of CheckMasterData for the same query type.
        /// </summary>
        [OperationContract]
        string CheckMasterDataStr(string pIdStudio, CheckMasterDataQry pQry);
        #endregion Check Master Data
        #region Data Master Transfer
        /// <summary>
        /// Reads facts grouped by a DataUpdateFactGroupQry. Each entry is a candidate for the
        /// actions that UpdateFactSet applies.
        /// </summary>
        [OperationContract]
        DataUpdateFactList GetDataUpdateFactList(string pIdStudio, DataUpdateFactGroupQry pQuery);
        /// <summary>
        /// Applies one DataUpdateFactAction per call, on behalf of the given username.
        /// </summary>
        [OperationContract]
        DataUpdateFactResult UpdateFactSet(string pIdStudio, string pUsername, DataUpdateFactAction pDataUpdateFactElement);
        /// <summary>
        /// Takes no arguments, so the helper is the same for every studio.
        /// </summary>
        [OperationContract]
        SubjectTypeHelper GetSubjectTypeHelper();
        #endregion
        /// <summary>
        /// Legge dalla tabella TIPO_INDIRIZZO o TIPO_DOMICILIO400 dello studio o di ARK se specificato 
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pQry"></param>
        /// <returns></returns>
        [OperationContract]
        ArrayList GetAddressTypeSA(AddressTypeQry pQry);

        // bill 10
        [OperationContract]
        ArrayList GetAddressSA(string pIdStudio, string pOperatorCode, AddressQry pQry);
        /// <summary>
        /// Like ProvinceGet, CountryGet and LocFrazioneGet below, this pairs a studio id with a
        /// query of its own type and returns an untyped ArrayList.
        /// </summary>
        [OperationContract]
        ArrayList LocalitaGet(string pIdStudio, LocalitaQry pQry);
        /// <summary>
        /// Province lookup with the same shape as LocalitaGet.
        /// </summary>
        [OperationContract]
        ArrayList ProvinceGet(string pIdStudio, ProvinceQry pQry);
        /// <summary>
        /// Country lookup with the same shape as LocalitaGet.
        /// </summary>
        [OperationContract]
        ArrayList CountryGet(string pIdStudio, CountryQry pQry);
        /// <summary>
        /// Hamlet (frazione) lookup with the same shape as LocalitaGet.
        /// </summary>
        [OperationContract]
        ArrayList LocFrazioneGet(string pIdStudio, LocFrazioneQry pQry);
        /// <summary>
        /// Recupera dalla tabella DENOMINAZIONE dello studio o di ARK se specificato 
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pQry"></param>
        /// <returns></returns>
        [OperationContract]
        ArrayList AppellationGet(string pIdStudio, AppellationQry pQry);
        /// <summary>
        /// New localities and their frazioni travel together in one NewLocsAndFrazioni, and the
        /// result type is specific to that insert.
        /// </summary>
        [OperationContract]
        ResultItemNewLocAndLocFrazioni InsertNewLocAndFrazioni(string pIdStudio, NewLocsAndFrazioni pNewLocsAndFrazioni);
        #endregion (Anagrafiche)
        //Parcellazione TO DEL 
        #region Parcellazione
        #region ListinoXml
        //bill 20
        [OperationContract]
        void ImportListiniFromXml(string pXmlcontent, bool pOverWriteExisting);
        #endregion
        // tariffario professionale
        void TestImportTariffarioProfessionale();
        /// <summary>
        /// Neither this method nor the one above carries OperationContract, so WCF does not publish
        /// them. They can be reached only by code that holds an implementation of the interface
        /// directly, not through a client proxy.
        /// </summary>
        void TestImportDaAdempimenti(string pStudio, string pOperatoreConnesso);
        /// <summary>
        /// A studio id and a service code go in; whether the code is in use is reported through the
        /// ResultItem rather than a bool.
        /// </summary>
        [OperationContract]
        ResultItem IsPrestazioneUsed(string pStudio, string pCodPre);
        /// <summary>
        /// Export dei fogli di parcellazione e/o casse/banche
        /// </summary>
        /// <param name="Object"></param>
        /// <param name="pStudio"></param>
        /// <param name="pObject"></param>
        /// <param name="pTypeOperation"></param>
        /// <param name="pFileType"></param>
        /// <returns></returns>
        [OperationContract]
        ResultItem ExportParcellazione(string pStudio, string pOperatore, object[] pObject, TypeOperationImportExportDs pTypeOperation, FileTypeParcellazioneImportExportDs pFileType);
        //import parcellazione (import casse banche)
        [OperationContract]
        ArrayList GetPrestazioniSA(string pIdStudio, PrestazioneSAQry pQry);

        /// <summary>
        /// The normal delete of a PrestazioneSA. DeletePrestazioneSATrue below has the same
        /// signature and is the forced variant.
        /// </summary>
        [OperationContract]
        ResultItem DeletePrestazioneSA(PrestazioneSA p);

        /// <summary>
        /// Cancellazione forzata
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        [OperationContract]
        ResultItem DeletePrestazioneSATrue(PrestazioneSA p);

        /// <summary>
        /// Update, insert and the two deletes for PrestazioneSA all take the full object and return
        /// a ResultItem, with no studio id parameter.
        /// </summary>
        [OperationContract]
        ResultItem UpdatePrestazioneSA(PrestazioneSA p);
        /// <summary>
        /// Insert counterpart in the same group. No studio id is passed.
        /// </summary>
        [OperationContract]
        ResultItem InsertPrestazioneSA(PrestazioneSA p);
        /// <summary>
        /// Gestisce i livelli di prezzo della tabella LIVELLO_PREZZO
        /// </summary>
        /// <param name="pQry"></param>
        /// <returns></returns>
        [OperationContract]
        ArrayList GetLivelloPrezzoSA(LivelloPrezzoSAQry pQry);

        /// <summary>
        /// LivelloPrezzoSA uses the same delete, update and insert pattern as PrestazioneSA: full
        /// object in, ResultItem out.
        /// </summary>
        [OperationContract]
        ResultItem DeleteLivelloPrezzoSA(LivelloPrezzoSA p);

        /// <summary>
        /// Update in the price level group.
        /// </summary>
        [OperationContract]
        ResultItem UpdateLivelloPrezzoSA(LivelloPrezzoSA p);

        /// <summary>
        /// Insert in the price level group.
        /// </summary>
        [OperationContract]
        ResultItem InsertLivelloPrezzoSA(LivelloPrezzoSA p);

        // bill 16
        /// <summary>
        /// Gestisce i livelli di prezzo della tabella LIVELLO_SCONTO
        /// </summary>
        /// <param name="pQry"></param>
        /// <returns></returns>
        [OperationContract]
        ArrayList GetLivelloScontoSA(LivelloScontoSAQry pQry);

        /// <summary>
        /// The discount level group repeats the price level pattern with LivelloScontoSA.
        /// </summary>
        [OperationContract]
        ResultItem DeleteLivelloScontoSA(LivelloScontoSA p);

        /// <summary>
        /// Update in the discount level group.
        /// </summary>
        [OperationContract]
        ResultItem UpdateLivelloScontoSA(LivelloScontoSA p);

        /// <summary>
        /// Insert in the discount level group.
        /// </summary>
        [OperationContract]
        ResultItem InsertLivelloScontoSA(LivelloScontoSA p);

        /// <summary>
        /// Takes the old and new price lists plus the rows to carry over as an untyped ArrayList.
        /// The result is a ResultItem.
        /// </summary>
        [OperationContract]
        ResultItem DuplicaListino(string pIdStudio, Listino pListinoOld, Listino pListinoNew, ArrayList pPrestazioniGrid);
        /// <summary>
        /// Query-based read of price lists with a studio id. GetListinoByCode below takes only a
        /// code.
        /// </summary>
        [OperationContract]
        ArrayList GetListino(string pIdStudio, ListinoQry pQry);
        /// <summary>
        /// Takes a price list code and no studio id, unlike GetListino.
        /// </summary>
        [OperationContract]
        ArrayList GetListinoByCode(string sCodListino);
        /// <summary>
        /// Codice errore 2 per la cancellazione per riferimenti esterni
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        [OperationContract]
        ResultItem DeleteListino(Listino l);
        /// <summary>
        /// Insert for Listino, following the full object in, ResultItem out pattern of the other
        /// price tables.
        /// </summary>
        [OperationContract]
        ResultItem InsertListino(Listino l);
        /// <summary>
        /// Update for Listino, with the same pattern.
        /// </summary>
        [OperationContract]
        ResultItem UpdateListino(Listino l);
        // tariffario professionale
        [OperationContract]
        ArrayList GetTariffarioProfessionale(TariffarioProfessionaleQry pQry);
        /// <summary>
        /// Each level of the professional tariff (tariff, article, article row) has its own query
        /// type and returns an untyped ArrayList.
        /// </summary>
        [OperationContract]
        ArrayList GetArticoliTariffarioProfessionale(ArticoloTariffarioProfessionaleQry pQry);
        /// <summary>
        /// The row level of the professional tariff reads.
        /// </summary>
        [OperationContract]
        ArrayList GetRigheArticoliTariffarioProfessionale(RigoArticoloTariffarioProfessionaleQry pQry);
        /// <summary>
        /// A query object alone selects the service types; no studio id is passed.
        /// </summary>
        [OperationContract]
        ArrayList GetTipoPrestazioneSA(TipoPrestazioneSAQry pQry);
        /// <summary>
        /// Aggiorna il codice listino dalla tabella CLIENTE
        /// </summary>
        /// <param name="pQry"></param>
        /// <returns></returns>
        [OperationContract]
        ResultItem UpdateSoggettoFatturanteListinoSA(int IdAnagrafica, string CodListino);
        /// <summary>
        /// Reads invoice-issuer price list links by query. UpdateSoggettoFatturanteListinoSA above
        /// writes them by id and code.
        /// </summary>
        [OperationContract]
        ArrayList GetSoggettoFatturanteListinoSA(SoggettoFatturanteListinoSAQry pQry);
        /// <summary>
        /// VAT code lookup by query, returning an untyped ArrayList.
        /// </summary>
        [OperationContract]
        ArrayList GetCodiceIvaSA(CodiceIvaSAQry pQry);
        /// <summary>
        /// The parameter is named PQry here; like all names, it carries no meaning on the wire
        /// beyond the value order.
        /// </summary>
        [OperationContract]
        ArrayList GetContributoIntegrativoSA(ContributoIntegrativoQry PQry);
        /// <summary>
        /// Reads service groupings; the insert, update and delete below take the same
        /// RaggruppamentoPrestazioniSA type.
        /// </summary>
        [OperationContract]
        ArrayList GetRaggruppamentoPrestazioniSA(RaggruppamentoPrestazioniSAQry PQry);
        /// <summary>
        /// Insert for service groupings.
        /// </summary>
        [OperationContract]
        ResultItem InsertRaggruppamentoPrestazioniSA(RaggruppamentoPrestazioniSA r);
        /// <summary>
        /// Update for service groupings.
        /// </summary>
        [OperationContract]
        ResultItem UpdateRaggruppamentoPrestazioniSA(RaggruppamentoPrestazioniSA r);
        /// <summary>
        /// Delete for service groupings; the whole object is passed, as for the other tables.
        /// </summary>
        [OperationContract]
        ResultItem DeleteRaggruppamentoPrestazioniSA(RaggruppamentoPrestazioniSA r);

        //import parcellazione (export tariffe)
        /// <summary>
        /// Restituisce la collection per la tabella personalizzazione_tariffe_operatore con i parametri passati
        /// </summary>
        /// <param name="pQry"></param>
        /// <returns></returns>
        [OperationContract]
        ArrayList GetPersonalizzazioneTariffeOperatoreSA(PersonalizzazionetariffeoperatoreSAQry PQry);
        /// <summary>
        /// Insert for operator tariff customizations, with the same object type the read above
        /// returns in its list.
        /// </summary>
        [OperationContract]
        ResultItem InsertPersonalizzazioneTariffeOperatoreSA(PersonalizzazionetariffeoperatoreSA r);
        /// <summary>
        /// Update for operator tariff customizations.
        /// </summary>
        [OperationContract]
        ResultItem UpdatePersonalizzazioneTariffeOperatoreSA(PersonalizzazionetariffeoperatoreSA r);
        /// <summary>
        /// Delete for operator tariff customizations.
        /// </summary>
        [OperationContract]
        ResultItem DeletePersonalizzazioneTariffeOperatoreSA(PersonalizzazionetariffeoperatoreSA r);
        //import parcellazione (export tariffe cliente)
        /// <summary>
        /// Restituisce la collection per la tabella personalizzazione_tariffe_cliente con i parametri passati
        /// </summary>
        /// <param name="pQry"></param>
        /// <returns></returns>
        [OperationContract]
        ArrayList GetPersonalizzazioneTariffeClienteSA(PersonalizzazionetariffeclienteSAQry PQry);
        /// <summary>
        /// Codici restituiti:
        /// 0 = ok;
        /// 1 = Prezzo gia' presente nella tabella PRESTAZIONE
        /// -1 = errore;
        /// </summary>
        /// <param name="r"></param>
        /// <returns></returns>
        [OperationContract]
        ResultItem InsertPersonalizzazioneTariffeClienteSA(PersonalizzazionetariffeclienteSA r);

        /// <summary>
        /// Modifica o inserisce lista di personalizzazioni
        /// </summary>
        /// <param name="ll">Collection di oggetti di tipo PersonalizzazioneTariffeClienteSA </param>
        /// <returns></returns>
        [OperationContract]
        ResultItem InsertUpdatePersonalizzazioneTariffeClienteSAList(string pIdStudio, string pOperatorUsername, ArrayList ll);
        /// <summary>
        /// Modifica o inserisce lista di personalizzazioni
        /// </summary>
        /// <param name="ll">Collection di oggetti di tipo PersonalizzazioneTariffeOperatoreSA </param>
        /// <returns></returns>
        [OperationContract]
        ResultItem InsertUpdatePersonalizzazioneTariffeOperatoriSAList(string pIdStudio, string pOperatorUsername, ArrayList ll);
        /// <summary>
        /// Single-item update for customer tariff customizations.
        /// InsertUpdatePersonalizzazioneTariffeClienteSAList handles lists.
        /// </summary>
        [OperationContract]
        ResultItem UpdatePersonalizzazioneTariffeClienteSA(PersonalizzazionetariffeclienteSA r);
        /// <summary>
        /// Single-item delete for customer tariff customizations.
        /// </summary>
        [OperationContract]
        ResultItem DeletePersonalizzazioneTariffeClienteSA(PersonalizzazionetariffeclienteSA r);
        #endregion Parcellazione TO DEL 
        #region Operatori di Gestione Studio
        /// <summary>
        /// Recupera gli operatori di gestione studio in base ai parametri passati ed alla privacy
        /// per ruolo.
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pQry"></param>
        /// <returns></returns>
        [OperationContract]
        ArrayList GetOperatoriGestioneStudio(string pIdStudio, OperatoriGestioneStudioQry pQry);
        /// <summary>
        /// Importa gli operatori sullo studio.
        /// </summary>
        /// <param name="pStudioID"></param>
        /// <param name="pStudioOriginaleID"></param>
        /// <returns></returns>
        [OperationContract]
        bool SetOperatoriGestioneStudio(string pStudioID);
        /// <summary>
        /// Setta l'operatore nel database di gestione dello studio
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pOperatoreGestioneStudio"></param>
        /// <returns></returns>
        [OperationContract]
        bool UpdateOperatoreGestioneStudio(string pIdStudio, OperatoreGestioneStudio pOperatoreGestioneStudio);
        /// <summary>
        /// Operator relations are read through OperatoreRelazioneQry into a typed
        /// OperatoreRelazioneList.
        /// </summary>
        [OperationContract]
        OperatoreRelazioneList GetOperatoreRelazione(string pIdStudio, OperatoreRelazioneQry pQry);
        #endregion Operatori di Gestione Studio
        #region Soggetto Fatturante
        /// <summary>
        /// Restituisce il report del Soggetto Fatturante
        /// </summary>
        /// <param name="pIdStudioo"></param>
        /// <param name="pUsername"></param>
        /// <param name="pIdSgoggettoFatturante"></param>
        /// <param name="pQry"></param>
        /// <returns></returns>
        [OperationContract]
        ReportSoggettoFatturante GetReportSoggettoFatturante(string pIdStudioo, string pUsername, string pIdSgoggettoFatturante, ReportSoggettoFatturanteQry pQry);
        /// <summary>
        /// Returns the same ListOfInvoiceIssuerOperator type as GetOperatoriSoggettoFatturante,
        /// selected here by a studio-level query.
        /// </summary>
        [OperationContract]
        ListOfInvoiceIssuerOperator GetCostRevenueOwner(string pIdStudio, CostRevenueOwnerStudioQry pQry);
        #endregion Soggetto Fatturante
        #region Operator preferences
        /// <summary>
        /// Reads preferences for one operator. The result type pairs with OperatorPreferencesSet
        /// and OperatorPreferencesRemove below.
        /// </summary>
        [OperationContract]
        OperatorPreferenceList OperatorPreferencesGet(string pIdStudio, string operatorUsername, OperatorPreferencesQuery pQry);

        /// <summary>
        /// Values arrive as an untyped ArrayList, and each value's result comes back in a
        /// ResultItemList.
        /// </summary>
        [OperationContract]
        ResultItemList OperatorPreferencesSet(string pIdStudio, string operatorUsername, ArrayList values);

        /// <summary>
        /// Removes a preference located by the same OperatorPreferencesQuery type the read takes.
        /// The value to remove is a plain object whose type must match the stored one.
        /// </summary>
        [OperationContract]
        ResultItem OperatorPreferencesRemove(string pIdStudio, string operatorUsername, OperatorPreferencesQuery query, object valueToRemove);

        #endregion
        #region Template Service Code access
        /// <summary>
        /// Reads template service codes by query. TemplateServiceCodeSet below writes lists of
        /// them.
        /// </summary>
        [OperationContract]
        TemplateServiceCodeList TemplateServiceCodeGet(string idstudio, string usernameoperator, TemplateServiceCodeQry qry);
        /// <summary>
        /// Takes the PrestazioneQry used by GetPrestazione and reports availability grouped by
        /// price list.
        /// </summary>
        [OperationContract]
        ServiceCodeByPriceLists TemplateServiceCodeAvailability(string idstudio, string usernameoperator, PrestazioneQry qry);
        /// <summary>
        /// An untyped list of template service codes goes in. It returns
        /// TemplateServiceCodeSetResult, the same type TemplateOperatorSet returns.
        /// </summary>
        [OperationContract]
        TemplateServiceCodeSetResult TemplateServiceCodeSet(string idstudio, string usernameoperator, ArrayList list);
        /// <summary>
        /// Resolves one TemplateServiceCode for an invoice issuer from a dedicated query.
        /// </summary>
        [OperationContract]
        TemplateServiceCode ServiceCodeFromTemplateForInvoiceIssuer(string idstudio, string usernameoperator, TemplateServiceCodeForInvoiceIssuerQry qry);
        #endregion Template Service Code access
        #region Operatore Movimento (2009 new template access)
        /// <summary>
        /// Get the operation identification. In the case of chargeable, getting from the studio.
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pLavoro"></param>
        /// <returns></returns>
        [OperationContract]
        StudioOperation GetCosmoOperation(string pIdStudio, Struttura.Lavoro pLavoro);
        /// <summary>
        /// Direct lookup by operation id, where GetCosmoOperation above starts from a
        /// Struttura.Lavoro.
        /// </summary>
        [OperationContract]
        StudioOperation GetCosmoOperationById(string pIdStudio, int pIdOperation);
        /// <summary>
        /// Goes the other way from GetCosmoOperationById: from operation details to an id and
        /// description.
        /// </summary>
        [OperationContract]
        IdDescription GetIdOperationByInfo(string pIdStudio, IOperation pOperation);
        /// <summary>
        /// A name may match several operations, so the result is a list rather than one
        /// StudioOperation.
        /// </summary>
        [OperationContract]
        ArrayList GetOperationByName(string pIdStudio, string pOperationName);
        /// <summary>
        /// Legge le operazioni per effetuare le sostituzioni.
        /// </summary>
        /// <param name="pQry"></param>
        /// <returns></returns>
        [OperationContract]
        ICollection GetReferentiableOperations(StudioOperationQry pQry);
        /// <summary>
        /// Esegue il replace delle operazioni.
        /// </summary>
        /// <param name="pList"></param>
        /// <returns></returns>
        [OperationContract]
        Hashtable SetReferentiableOperations(ICollection pList);
        /// <summary>
        /// Esegue update sulla tabella referenzia.
        /// </summary>
        /// <param name="pOperationReplace"></param>
        /// <returns></returns>
        [OperationContract]
        int UpdateOperationRefModel(GestStuOperationReplace pOperationReplace);
        /// <summary>
        /// Esegue update sulla tabella referenzia.
        /// </summary>
        /// <param name="pOperationReplace"></param>
        /// <returns></returns>
        [OperationContract]
        int UpdateOperationRefPratiche(GestStuOperationReplace pOperationReplace);
        #endregion OM
        /// <summary>
        /// Legge l'accesso verso il dataBank.
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pQry"></param>
        /// <returns></returns>
        [OperationContract]
        DataBankAccess GetDataBankAccess(string pIdStudio, DataBankAccessQry pQry);

        /// <summary>
        /// Restituisce l'operazione dello studio in base all id passato.
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pOperationId"></param>
        /// <returns></returns>
        [OperationContract]
        ArrayList GetOperationById(string pIdStudio, int pOperationId);

        /// <summary>
        /// Ping
        /// </summary>
        /// <param name="pIn"></param>
        /// <returns></returns>
        [OperationContract]
        string Ping(string pIn);

        /// <summary>
        /// restituisce statistiche su varie componenti, a rotazione.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        Hashtable GetStatisticsInfo();

        #region  Gestione import studio
        #region  Base import
        /// <summary>
        /// Raccoglie informazione sui dati / file di studio trovati su file system, legge dati dell'ultimo import da database
        /// </summary>
        /// <param name="pStudioID"></param>
        /// <param name="pSkipHashCheck"></param>
        /// <returns></returns>
        [OperationContract(Name = "ImportVallarexS1")]
        ArrayList ImportVallarexS(string pLogFileName, bool pSkipHashCheck, bool pRaiseExceptionifOneFails);
        /// <summary>
        /// Raccoglie informazione sui dati / file di studio trovai su file system, legge dati dell'ultimo import da database
        /// </summary>
        /// <param name="pStudioID"></param>
        /// <param name="pSkipHashCheck"></param>
        /// <returns></returns>
        [OperationContract(Name = "ImportVallarexS2")]
        ArrayList ImportVallarexS(bool pSkipHashCheck, bool pRaiseExceptionifOneFails, out string plogfilename);
        #endregion
        #region DataSet import runtime/wizard based
        /// <summary>
        /// Importa i dati inclusi in una dataset.
        /// </summary>
        /// <param name="pData"></param>
        /// <param name="pLogFileName"></param>
        [OperationContract(Name = "ImportVallarexS3")]
        ArrayList ImportVallarexS(DataSet pData, string pLogFileName);
        #endregion
        #endregion Gestione import studio
        #region Preferences and capabilities
        /// <summary>
        /// Globals.
        /// </summary>
        /// <param name="pParams"></param>
        /// <returns></returns>
        [OperationContract]
        GlobalPreferencesAncCapabilitiesSettings GetGlobalPreferencesAndCapabilities();
        /// <summary>
        /// Globals plus Alternative index judgement.
        /// </summary>
        /// <returns></returns>
        [OperationContract(Name = "GetStudioPreferencesAndCapabilitiesEx")]
        StudioPreferencesAncCapabilitiesSettings GetStudioPreferencesAndCapabilities(string pIdStudio);
        /// <summary>
        /// Globals plus Alternative index judgement.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        StudioPreferencesAncCapabilitiesSettings GetStudioPreferencesAndCapabilities();
        #endregion Preferences and capabilities
        /// <summary>
        /// Legge l'archivio storico dati economici.
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pQry"></param>
        /// <returns></returns>
        [OperationContract]
        DatiEconomiciOperatoreList GetDatiEconomiciOperatore(string pIdStudio, DatiEconomiciOperatoreQuery pQry);
        /// <summary>
        /// Torna un flusso che contiene le informazioni sui dati economici per pratica, raggruppati per mese,
        /// o anno (uno dei due).
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pQry"></param>
        /// <param name="pIdPratica"></param>
        /// <returns></returns>
        [OperationContract]
        DatiEconomiciOperatorePraticaFull GetDatiEconomiciOperatorePratica(string pIdStudio
            , string pUsername, DatiEconomiciOperatoreQuery pQry, int pIdPratica);
        /// <summary>
        /// Torna i dati economici pratica insert update.
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pUsername"></param>
        /// <param name="pIdPratica"></param>
        /// <returns></returns>
        [OperationContract]
        DatiEconomiciOperatorePratica DatiEconomiciPraticaGet(string pIdStudio, string pUsername, int pIdPratica);
        /// <summary>
        /// Esegue lop della collection per i dati del study economico incluso il subform dettaglio.
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pDatiEconomiciOperatore"></param>
        [OperationContract]
        int SetDatiEconomiciOperatore(string pIdStudio, ArrayList pDatiEconomiciOperatore);

        #region Anagrafiche       

        /// <summary>
        /// Elenco soggetti/anni per daa in formato datasource
        /// </summary>
        /// <param name="pIdStudio"></param>   
        /// <param name="filtro"></param>
        /// <param name="strLoc"></param>
        /// <returns></returns>
        [OperationContract]
        DataTable GetAnagByPage(ref CFindAnag ParamSearch);

        /// <summary>
        /// Same parameter list as ReadInvoiceIssuerAnag: studio, operator, a key code and an entity
        /// type string. It returns a MasterDataList for customers.
        /// </summary>
        [OperationContract]
        MasterDataList ReadCustomerAnag(string pIdStudio, string ope, string keyCod, string pAnagtype);

        /// <summary>
        /// Invoice-issuer counterpart of ReadCustomerAnag, with the identical signature and result
        /// type.
        /// </summary>
        [OperationContract]
        MasterDataList ReadInvoiceIssuerAnag(string pIdStudio, string ope, string keyCod, string pAnagtype);

        /// <summary>
        /// Genera un campo in DOCUMENTO con allegato per ARK a partire dal campo del DB!
        /// </summary>
        /// <param name="pTest"></param>
        /// <returns></returns>
        [OperationContract]
        ResultItem ConvertDocuments2Multistudio(bool pTest);
        #endregion Anagrafiche
        /// <summary>
        /// Richiamo la chiamata la funzione di test del databank
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <returns></returns>
        [OperationContract]
        ResultItem TestFunction(string pIdStudio, object pParam);

        /// <summary>
        /// Controlla se è in data più aggiornata rispetto al dowsizing
        /// </summary>
        /// <param name="pIDStudio"></param>
        /// <returns></returns>
        [OperationContract]
        bool CheckIfDsAnagSyncIsRequired(string pIDStudio);

        /// <summary>
        /// Se richiesto aggiorna i dati anagrafici e servizio
        /// </summary>
        /// <param name="pIDStudio"></param>
        /// <returns></returns>
        [OperationContract]
        DoDSSyncIfRequiredResponse DoDSSyncIfRequired(string pIDStudio);

        /// <summary>
        /// Dato che le strutture da passare per l'importazione sono delel dataset non posso usare
        /// l'obj per incapsularle e la chiamata è statica
        /// </summary>
        /// <param name="studio"></param>
        /// <param name="TipoImport"></param>
        /// <param name="OverWrite"></param>
        [OperationContract]
        void ForceImport(bool masterData, bool serviceCode, object masterDataParams, object serviceCodeParams);

        #region Modello gestione contratti
        /// <summary>
        /// Lettura dei contratti.
        /// </summary>
        /// <param name="idstudio"></param>
        /// <param name="operatorUsername"></param>
        /// <param name="qry"></param>
        /// <returns></returns>
        [OperationContract]
        ArrayList ContractGet(string idstudio, string operatorUsername, ContractQry qry);
        /// <summary>
        /// A numeric checkId selects the check and an untyped object carries its argument. Both
        /// sides must agree on the id values and argument types, and the result is untyped as well.
        /// </summary>
        [OperationContract]
        object GenericCheck(string idstudio, string operatorUsername, int checkId, object param);
        /// <summary>
        /// Funzione generica di lettura di informazioni di specifici contratti.
        /// </summary>
        /// <param name="studioid"></param>
        /// <param name="operatorUsername"></param>
        /// <param name="query"></param>
        /// <returns>Un hashtable i cui i valori sono di tipo ArrayList o su cui cerca di castare valori nelle chiavi GenericDataQuery.Property</returns>
        [OperationContract]
        Hashtable GenericDataGet(string studioid, string operatorUsername, GenericDataQuery query);
        #endregion
        #region ReportRPT
        /// <summary>
        /// The report calls in this group each return a DataTable. strLoc is an untyped Hashtable
        /// of localized texts or labels, matched by key.
        /// </summary>
        [OperationContract]
        DataTable RPTGetPratiche(string pStudio, string pOperatoreUsr
            , ArrayList pListPratiche, MovimentoQry qrym
            , Hashtable strLoc);
        /// <summary>
        /// Takes the same practice list and strLoc as the other practice reports, without a
        /// movement query.
        /// </summary>
        [OperationContract]
        DataTable RPTDettagliControlloPratica(string pStudio, string pOperatoreUsr
            , ArrayList pListPratiche, Hashtable strLoc);
        /// <summary>
        /// Same inputs as RPTDettagliControlloPratica.
        /// </summary>
        [OperationContract]
        DataTable RPTScadenzeNormative(string pStudio, string pOperatoreUsr
            , ArrayList pListPratiche, Hashtable strLoc);
        /// <summary>
        /// Same inputs as RPTDettagliControlloPratica.
        /// </summary>
        [OperationContract]
        DataTable RPTDettagliEconomiciPratica(string pStudio, string pOperatoreUsr
            , ArrayList pListPratiche, Hashtable strLoc);
        /// <summary>
        /// Adds a sort order, a flag for showing movements, and a MovimentoQry to the practice
        /// list. The two variants below take exactly the same parameters.
        /// </summary>
        [OperationContract]
        DataTable RPTDettagliEconomiciMovimenti(string pStudio, string pOperatoreUsr
            , ArrayList pListPratiche, ReportOrdinamento p_ord
            , bool p_ShowMov, MovimentoQry qrym, Hashtable strLoc);
        /// <summary>
        /// Identical parameters to RPTDettagliEconomiciMovimenti, published under its own name.
        /// </summary>
        [OperationContract]
        DataTable RPTDettagliEconomiciMovimentiDT(string pStudio, string pOperatoreUsr
            , ArrayList pListPratiche, ReportOrdinamento p_ord
            , bool p_ShowMov, MovimentoQry qrym, Hashtable strLoc);
        /// <summary>
        /// Identical parameters to RPTDettagliEconomiciMovimenti, again as a separate operation.
        /// </summary>
        [OperationContract]
        DataTable RPTDettagliEconomiciMovimentiOpe(string pStudio, string pOperatoreUsr
            , ArrayList pListPratiche, ReportOrdinamento p_ord
            , bool p_ShowMov, MovimentoQry qrym, Hashtable strLoc);
        /// <summary>
        /// Takes only the practice list, with no localization table.
        /// </summary>
        [OperationContract]
        DataTable RPTGetModelliPratica(string pStudio, string pOperatoreUsr
            , ArrayList pListPratiche);

        /// <summary>
        /// Same inputs as RPTGetModelliPratica.
        /// </summary>
        [OperationContract]
        DataTable RPTDettagliModelliPratica(string pStudio, string pOperatoreUsr
            , ArrayList pListPratiche);

        /// <summary>
        /// A single contract id is passed beside a customer id, the localization table and an
        /// invoice issuer.
        /// </summary>
        [OperationContract]
        DataTable RPTElencoContrattiCliente(string pStudio, string pOperatoreUsr
            , string idCliente, int idContratto, Hashtable strLoc, string pSoggettoFatturante);
        /// <summary>
        /// Same customer and contract keys as RPTElencoContrattiCliente, without localization or
        /// invoice issuer.
        /// </summary>
        [OperationContract]
        DataTable RPTDettaglioContrattiCliente(string pStudio, string pOperatoreUsr
            , string idCliente, int idContratto);

        /// <summary>
        /// A void operation with a ref argument. The report object is sent, and the caller's
        /// variable is replaced by the copy returned in the reply, which is where the results
        /// appear.
        /// </summary>
        [OperationContract]
        void RPTMovimentiAddizionali(ref MovimentiAddizionaliRpt pRptMov);
        /// <summary>
        /// Same ref pattern as RPTMovimentiAddizionali, for the draft variant.
        /// </summary>
        [OperationContract]
        void RPTMovimentiAddizionaliBozze(ref MovimentiAddizionaliRpt pRptMov);
        /// <summary>
        /// The due-date range is passed as two longs, with a percentage and a rounding code for the
        /// renewal figures. pAll is passed on beside the customer list.
        /// </summary>
        [OperationContract]
        DataTable RPTElencoContrattiDaRinnovare(string pIdStudio, Contratto pContratto
            , string pOperatoreUsr, ArrayList pClienti
            , long pDataScadenzaDa, long pDataScadenzaA, string pModello, decimal pPercentuale
            , string pArrotondamento
            , bool pAll);
        /// <summary>
        /// Selects practices through FiltroPraticheQry instead of a date range; otherwise it
        /// matches RPTElencoContrattiDaRinnovare.
        /// </summary>
        [OperationContract]
        DataTable RPTElencoPraticheDaRinnovare(string pIdStudio, FiltroPraticheQry pFiltroQry
            , string pOperatoreUsr, ArrayList pClienti, string pModello, decimal pPercentuale
            , string pArrotondamento
            , bool pAll);
        /// <summary>
        /// Nella forma bidimensionale idPratica ad idRighiBozza AssociatiAllaPratica torna i dati economici
        /// (usato storicamente per il report delle pratica).
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pIdOperatoreConnesso"></param>
        /// <param name="pListPratiche"></param>
        /// <returns></returns>
        [OperationContract]
        Hashtable GetBozzeDatiEconomiciPraticaRPT(string pIdStudio, string pIdOperatoreConnesso
            , ArrayList pListPratiche);
        #region Rpt fatti ma non collegati
        /// <summary>
        /// Report Elenco Prestazioni in Listino.
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pQry"></param>
        /// <returns></returns>
        [OperationContract]
        DataTable GetPrestazioniDaListinoRPT(string pIdStudio, PrestazioneSAQry pQry, string pOrderBy);
        /// <summary>
        /// Report Scaglioni per le Prestazioni.
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pQry"></param>
        /// <returns></returns>
        [OperationContract]
        DataTable GetScaglioniPrestazioneRPT(string pIdStudio, ScaglioniQry pQry);
        /// <summary>
        /// Report Elenco Soggetti fatturanti per Listino.
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pQry"></param>
        /// <returns></returns>
        [OperationContract]
        DataTable GetSoggettiFattutrantiDaListinoRPT(string pIdStudio, PrestazioneSAQry pQry);

        #endregion
        #endregion
        #region Websertvice dl import tariffe cliente.
        #region Esportazione gestione Studio
        /// <summary>
        /// Each export in this group has two forms. The plain form returns the whole DataSet in the
        /// reply; the Ex form is void and returns only a file identifier through an out parameter.
        /// WCF requires distinct operation names, hence the Name on each Ex overload.
        /// </summary>
        [OperationContract]
        DataSet GetMovimentiRPT(DataFilter pDataFilter);
        /// <summary>
        /// The out parameter is carried in the reply, so the call still waits for the service.
        /// Nothing else comes back.
        /// </summary>
        [OperationContract(Name = "GetMovimentiRPTEx")]
        void GetMovimentiRPT(DataFilter pDataFilter, out string pFileIdentifier);

        /// <summary>
        /// DataSet form of the practices export.
        /// </summary>
        [OperationContract]
        DataSet GetPraticheRPT(DataFilter pDataFilter);
        /// <summary>
        /// File-identifier form of the practices export.
        /// </summary>
        [OperationContract(Name = "GetPraticheRPTEx")]
        void GetPraticheRPT(DataFilter pDataFilter, out string pFileIdentifier);

        /// <summary>
        /// DataSet form of the suspended-items export.
        /// </summary>
        [OperationContract]
        DataSet GetSospesiRPT(DataFilter pDataFilter);
        /// <summary>
        /// File-identifier form of the suspended-items export.
        /// </summary>
        [OperationContract(Name = "GetSospesiRPTEx")]
        void GetSospesiRPT(DataFilter pDataFilter, out string pFileIdentifier);

        /// <summary>
        /// DataSet form of the compliance-times export.
        /// </summary>
        [OperationContract]
        DataSet GetTempiAdempimentiRPT(DataFilter pDataFilter);
        /// <summary>
        /// File-identifier form of the compliance-times export.
        /// </summary>
        [OperationContract(Name = "GetTempiAdempimentiRPTEx")]
        void GetTempiAdempimentiRPT(DataFilter pDataFilter, out string pFileIdentifier);

        /// <summary>
        /// DataSet form of the drafts export.
        /// </summary>
        [OperationContract]
        DataSet GetBozzeRPT(DataFilter pDataFilter);
        /// <summary>
        /// File-identifier form of the drafts export.
        /// </summary>
        [OperationContract(Name = "GetBozzeRPTEx")]
        void GetBozzeRPT(DataFilter pDataFilter, out string pFileIdentifier);

        /// <summary>
        /// DataSet form of the contracts export.
        /// </summary>
        [OperationContract]
        DataSet GetContrattiRPT(DataFilter pDataFilter);
        /// <summary>
        /// File-identifier form of the contracts export.
        /// </summary>
        [OperationContract(Name = "GetContrattiRPTEx")]
        void GetContrattiRPT(DataFilter pDataFilter, out string pFileIdentifier);

        /// <summary>
        /// DataSet form of the customers export.
        /// </summary>
        [OperationContract]
        DataSet GetRPTClienti(DataFilter pDataFilter);
        /// <summary>
        /// File-identifier form of the customers export.
        /// </summary>
        [OperationContract(Name = "GetRPTClientiEx")]
        void GetRPTClienti(DataFilter pDataFilter, out string pFileIdentifier);

        /// <summary>
        /// DataSet form of this export.
        /// </summary>
        [OperationContract]
        DataSet GetBrogliaccioRPT(DataFilter pDataFilter);
        /// <summary>
        /// File-identifier form of the same export.
        /// </summary>
        [OperationContract(Name = "GetBrogliaccioRPTEx")]
        void GetBrogliaccioRPT(DataFilter pDataFilter, out string pFileIdentifier);

        /// <summary>
        /// DataSet form of this export.
        /// </summary>
        [OperationContract]
        DataSet GetBpointSpRPT(DataFilter pDataFilter);
        /// <summary>
        /// Unlike the other Ex forms, the published name here is GetBpointSpContabRPTEx rather than
        /// the method name plus Ex. Clients must call it by that exact string.
        /// </summary>
        [OperationContract(Name = "GetBpointSpContabRPTEx")]
        void GetBpointSpRPT(DataFilter pDataFilter, out string pFileIdentifier);
        #endregion

        // rif : bill n° 24
        #endregion

        /// <summary>
        /// Metodo per l'elimnazione di una pratica
        /// </summary>
        /// <param name="idpratica"></param>
        /// <param name="All"></param>
        /// <param name="info"></param>
        /// <returns></returns>
        [OperationContract]
        [Obsolete]
        bool DeletePratica(int idPratica, bool All, string info);

        /// <summary>
        /// The studio-aware overload, published as DeletePraticaEx. The Obsolete overload above
        /// keeps the plain name on the wire; Obsolete only raises compile-time warnings for C#
        /// callers and does not change the contract.
        /// </summary>
        [OperationContract(Name = "DeletePraticaEx")]
        bool DeletePratica(string pIdStudio, int idPratica, bool All, string info);

        /// <summary>
        /// Metodo per la cancellazione di una attività
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [Obsolete]
        bool DeleteAttivita(int idPratica, int idAttivita);

        /// <summary>
        /// Studio-aware form of DeleteAttivita, published as DeleteAttivitaEx beside the Obsolete
        /// plain one.
        /// </summary>
        [OperationContract(Name = "DeleteAttivitaEx")]
        bool DeleteAttivita(string pIdStudio, int idPratica, int idAttivita);

        /// <summary>
        /// Metodo per la cancellazione di un lavoro
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [Obsolete]
        bool DeleteLavoro(int idPratica, int idAttivita,
          int idLavoro);

        /// <summary>
        /// Studio-aware form of DeleteLavoro, published as DeleteLavoroEx.
        /// </summary>
        [OperationContract(Name = "DeleteLavoroEx")]
        bool DeleteLavoro(string pIdStudio, int idPratica, int idAttivita,
          int idLavoro);

        /// <summary>
        /// Aggiorna dello responsabile della pratica.
        /// </summary>
        /// <param name="pIdPratica"></param>
        /// <param name="pUsername"></param>
        /// <returns></returns>
        [OperationContract]
        bool SetResponsabilePratica(int pIdPratica, string pUsernameResp
            , string pIdStudio, string pOldUsernameResp);
        /// <summary>
        /// Aggiorna la percentuale di avanzamento della pratica.
        /// </summary>
        /// <param name="pIdPratica"></param>
        /// <param name="pPercAvanzamento"></param>
        /// <returns></returns>
        [OperationContract]
        bool SetPercentualeAvanzamentoPratica(int pIdPratica, int pPercAvanzamento);

        /// <summary>
        /// Same signature as PracticeUpdateNocheck. The two differ only in the checks the
        /// implementation runs before saving.
        /// </summary>
        [OperationContract]
        ResultItem PracticeUpdate(string idstudio, string operatorUsername, Pratica pPratica);

        /// <summary>
        /// Takes identical arguments to PracticeUpdate, so callers choose the checked or unchecked
        /// path by operation name alone.
        /// </summary>
        [OperationContract]
        ResultItem PracticeUpdateNocheck(string idstudio, string operatorUsername, Pratica pPratica);


        /// <summary>
        /// Returns only a bool. An activity changed on the service is not sent back.
        /// </summary>
        [OperationContract]
        bool UpdateAttivita(string pIdStudio, Struttura.Attivita pAttivita);

        /// <summary>
        /// Metodo per l'aggiornamento di un lavoro
        /// </summary>
        /// <param name="pLavoro"></param>
        /// <returns></returns>
        [OperationContract]
        bool UpdateLavoro(Struttura.Lavoro pLavoro);

        /// <summary>
        /// Metodo per il recupero dei dati di una pratica
        /// </summary>
        /// <param name="pStudio"></param>
        /// <param name="pCriteria"></param>
        /// <returns></returns>
        [OperationContract]
        DataTable GetPratiche(string pStudio, string idoperatore, int idPratica,
          string pCriteria);

        /// <summary>
        /// Counts practices for a FiltroPraticheQry. The idPratica argument is passed beside the
        /// filter.
        /// </summary>
        [OperationContract]
        int GetNumeroPratiche(string pStudio, string idoperatore, int idPratica,
          FiltroPraticheQry fpq);

        /// <summary>
        /// Metodo per ottenere un oggetto di tipo Attività.
        /// </summary>
        /// <param name="pPratica"></param>
        /// <param name="pIdAtt"></param>
        /// <returns></returns>
        [OperationContract]
        DataTable GetAttivita(Pratica pPratica, int pIdAtt);

        /// <summary>
        /// Metodo per ottenere un oggetto di tipo Lavoro
        /// </summary>
        /// <param name="pAttivita"></param>
        /// <param name="pIdLavoro"></param>
        /// <returns></returns>
        [OperationContract]
        DataTable GetLavoro(Struttura.Attivita pAttivita, int pIdLavoro);

        /// <summary>
        /// Metodo per reperire i documenti di una pratica
        /// </summary>
        /// <param name="pDoc">Struttura DocumentoStudio</param>
        /// <param name="pTipoDocumento"
        ///             ></param>
        /// <param name="AllDocuments">bool</param>
        /// <returns>DataTable</returns>
        [OperationContract]
        DataTable getDocumenti(DocumentoStudio pDoc,
          DocumentTypeEnum pTipoDocumento, bool AllDocuments);

        /// <summary>
        /// Takes a table selector, practice, activity and year beside the studio. Which of them
        /// matter depends on the IdTabella value.
        /// </summary>
        [OperationContract]
        int getMaxId(IdTabella pTabella, int pIdPratica, int pIdAtt,
          int Anno, string pIdStudio);

        /// <summary>
        /// No studio id is passed, only the three numeric keys of the task.
        /// </summary>
        [OperationContract]
        DataTable GetLavoroAgenda(int pidPratica, int pidAttivita, int pidLavoro);

        /// <summary>
        /// The operation id here is a long, while other operation lookups take an int id.
        /// </summary>
        [OperationContract]
        DataTable GetOperazione(long id);


        /// <summary>
        /// Returns an int, the only way a caller learns about the new activity, since the argument
        /// is sent by value.
        /// </summary>
        [OperationContract]
        int InsertAttivita(string pIdStudio, Struttura.Attivita pAttivita);
        /// <summary>
        /// Metodo per l'inserimento di un lavoro
        /// </summary>
        /// <param name="pLavoro"></param>
        /// <returns></returns>
        [OperationContract]
        int InsertLavoro(string pIdStudio, Struttura.Lavoro pLavoro);

        /// <summary>
        /// Passes an end date and a not-relevant flag for one activity located by practice and
        /// activity ids.
        /// </summary>
        [OperationContract]
        bool UpdateStatoAttivita(int pIdPratica, int pIdAtt, DateTime pDf, bool pNrilevante);

        /// <summary>
        /// Sets one activity's sequence number. UpdateSequenzaLavoro below does the same one level
        /// down.
        /// </summary>
        [OperationContract]
        bool UpdateSequenzaAttivita(int pIdPratica, int pIdAtt, int pSeq);

        /// <summary>
        /// Sequence update for a task, located by practice, activity and task ids.
        /// </summary>
        [OperationContract]
        bool UpdateSequenzaLavoro(int pIdPratica, int pIdAtt, int pIdLav, int pSeq);
        /// <summary>
        /// Ottiene la lista delle UIC
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        DataTable GetUIC();

        #region Task type e sezione dati generali
        /// <summary>
        /// Metodo che restituisce la collection di oggetti ActivityTaskType
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        DataTable ActivityTaskTypeGet(string idstudio, string operatorUsername);
        /// <summary>
        /// metodo che esegue l'insert di nuove occorrenze nella tabella GESTSTU_ACTIVITY_TASK_TYPE
        /// </summary>
        /// <param name="idstudio"></param>
        /// <param name="operatorUsername"></param>
        /// <param name="codice"></param>
        /// <param name="descrizione"></param>
        /// <returns></returns>
        [OperationContract]
        int ActivityTaskTypeInsert(string idstudio, string operatorUsername, string codice, string descrizione);
        /// <summary>
        /// metodo che esegue l'update degli oggetti presenti nella tabella GESTSTU_OPERATORE_ROLE
        /// </summary>
        /// <param name="idstudio"></param>
        /// <param name="operatorUsername"></param>
        /// <param name="roleownerid"></param>
        /// <param name="roleiniglevel"></param>
        /// <param name="roleboundarylevel"></param>
        /// <returns></returns>
        [OperationContract]
        int ActivityTaskTypeUpdate(string idstudio, string operatorUsername, string oldcodice, string codice, string descrizione);
        /// <summary>
        /// metodo che esegue l'update degli oggetti presenti nella tabella GESTSTU_OPERATORE_ROLE
        /// </summary>
        /// <param name="idstudio"></param>
        /// <param name="operatorUsername"></param>
        /// <param name="roleownerid"></param>
        /// <param name="roleiniglevel"></param>
        /// <param name="roleboundarylevel"></param>
        /// <returns></returns>
        [OperationContract]
        int ActivityTaskTypeDelete(string idstudio, string operatorUsername, string codice);
        #endregion Task type e sezione dati generali
        #region Operatore Pratica
        /// <summary>
        /// Inserisce un operatore pratica
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pOperatore"></param>
        /// <returns></returns>
        [OperationContract]
        int OperatorePraticaInsert(string pIdStudio, OperatorePraticheRigoContratto pOperatore);
        /// <summary>
        /// A void operation that takes an untyped ICollection of operators. Being request-reply, it
        /// still returns faults to the caller.
        /// </summary>
        [OperationContract]
        void OperatorPracticeInsertAll(string pIdStudio, ICollection pArrayOperatori);
        /// <summary>
        /// Torna gli operatori associati alla pratica più il flag che dice se e' responsabile.
        /// </summary>
        /// <param name="pIdPratica"></param>
        /// <param name="pIdStudio"></param>
        /// <returns></returns>
        [OperationContract]
        DataTable GetOperatoriPratiche(OperatoriPraticaQry pOperatore);

        /// <summary>
        /// An operator is unlinked from a practice by practice id, studio and username; the result
        /// is a bool.
        /// </summary>
        [OperationContract]
        bool DeleteOperatoriPratica(int idPratica, string idStudio, string username);
        /// <summary>
        /// Verifica se Username è il responsabile della pratica
        /// </summary>
        /// <param name="idPratica"></param>
        /// <param name="idStudio"></param>
        /// <param name="username"></param>
        /// <returns></returns>
        [OperationContract]
        bool CheckIsRespPratica(int idPratica, string idStudio, string username);
        #endregion

        #region Lavori aperti e filtri
        /// <summary>
        /// Ottiene il numero dei lavori aperti della pratica.
        /// </summary>
        /// <param name="pIdPratica"></param>
        /// <param name="pIdAtt"></param>
        /// <returns></returns>
        [OperationContract]
        int GetLavoriAperti(int pIdPratica, int pIdAtt);
        /// <summary>
        /// Returns the activities and tasks of one practice for one operator as a DataTable.
        /// </summary>
        [OperationContract]
        DataTable GetOperAttivitaLavoro(string pIdStudio, int pIdPratica,
          string pOperatore);
        // x la parte dei filtri
        [OperationContract]
        DataTable GetFiltri(Filtro pFiltro);

        /// <summary>
        /// InsertFiltro, UpdateFiltro and DeleteFiltro all take the same Filtro object as GetFiltri
        /// and report success as a bool.
        /// </summary>
        [OperationContract]
        bool InsertFiltro(Filtro pFiltro);

        /// <summary>
        /// Update for saved filters.
        /// </summary>
        [OperationContract]
        bool UpdateFiltro(Filtro pFiltro);

        /// <summary>
        /// Delete for saved filters.
        /// </summary>
        [OperationContract]
        bool DeleteFiltro(Filtro pFiltro);
        #endregion
        #region Dati economici
        /// <summary>
        /// Cost and revenue are floats here, so values with many decimal places are rounded to
        /// single precision before they reach the service.
        /// </summary>
        [OperationContract]
        bool UpdateDatiEconomiciOperatore(Pratica pPratica, string pUsername,
        float pCosto, float pRicavo);
        /// <summary>
        /// Economic data for a practice, activity or task, selected by three ids.
        /// </summary>
        [OperationContract]
        DataTable GetDatiEconomici(string pIdStudio, int pidPratica, int pidAttivita,
          int pidLavoro);
        #endregion
        /// <summary>
        /// Metodo che ritorna una datatable con la lista delle pratiche
        /// </summary>
        /// <param name="p_Page"></param>
        /// <param name="p_RecordXPage"></param>
        /// <param name="IdStudio"></param>
        /// <param name="idoperatore"></param>
        /// <param name="pFiltroPratiche"></param>
        /// <returns></returns>
        [OperationContract]
        DataTable NEWGotoPratichePaged(int pPage, int pRecordxPage,
          string pIdStudio, string idoperatore,
          FiltroPraticheQry pFiltroPratiche);
        /// <summary>
        /// Takes the same filter as NEWGotoPratichePaged but no paging arguments, returning the
        /// practice ids for the whole filter.
        /// </summary>
        [OperationContract]
        DataTable NEWPratichePagedGetIds(
            string pIdStudio
            , string idoperatore
            , FiltroPraticheQry pFiltroPratiche);

        /// <summary>
        /// Page comes before records per page here, as in NEWGotoPratichePaged. The customer paging
        /// calls further down take the reverse order, so passing (3, 20) here means page 3 of 20
        /// rows, while GetCustomerPaged would need (20, 3).
        /// </summary>
        [OperationContract]
        int NEWGetNrPratichePaged(int pPage, int pRecordxPage,
          string pStudio, FiltroPraticheQry pFiltroPratiche);

        /// <summary>
        /// Given a practice, page size and filter, it returns the page number on which that record
        /// falls.
        /// </summary>
        [OperationContract]
        int NEWGetPageFromRecord(Pratica pRecord, int pRecordxPage, string pStudio,
          FiltroPraticheQry pFiltroPratiche);
        /// <summary>
        /// Report Elenco Pratiche.
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="filtro"></param>
        /// <param name="pFiltroPratiche"></param>
        /// <returns></returns>
        [OperationContract]
        ArrayList GetPraticheReport(string pIdStudio, string filtro,
          FiltroPraticheQry pFiltroPratiche);
        /// <summary>
        /// legge i dati di un operatore, corregge username con il db, solo se non richiamato x recuperare l'operatore corrente
        /// altrimenti devo cmq controllare il nome lettere maiuscole minuscole, credo che questo errore c'era pure prima.
        /// </summary>
        /// <param name="pStudioID"></param>
        /// <param name="pQry"></param>
        /// <returns></returns>
        [OperationContract(Name = "GetDatiOperatore2")]
        DataTable GetDatiOperatore(string pStudioID, OperatoriGestioneStudioQry pQry);
        #region LavoriInScadenza
        /// <summary>
        /// Shares LavoriInScadenzaQry with GetNrLavoriInScadenza, so the same query gives both the
        /// rows and their count.
        /// </summary>
        [OperationContract]
        DataTable GetLavoriInScadenza(string pIdStudio, string pIdOperatoreConnesso
            , LavoriInScadenzaQry pLavInScadenzaQry);
        /// <summary>
        /// The count counterpart of GetLavoriInScadenza.
        /// </summary>
        [OperationContract]
        int GetNrLavoriInScadenza(string pIdStudio, string pIdOperatoreConnesso
            , LavoriInScadenzaQry pLavInScadenzaQry);
        /// <summary>
        /// Carica Lavori In Scadenza dalla struttura di pratica cis.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        int CaricaLavoriInScadenzaStudioDaCIsam(string pIdStudio, string pIdOperatore);
        /// <summary>
        /// Ottiene il la lista delle scadenze LavoriInScadenzaStudio.
        /// Se id null o -1 torna tutto altrimenti torna il LavoriInScadenzaStudio passato.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        ArrayList GetLavoriInScadenzaStudio(string pIdStudio, Int32? pId);
        /// <summary>
        ///  Inserisce una scadenza(tipo) all'interno del database dello studio
        /// </summary>
        /// <param name="pStudio"></param>
        /// <param name="p"></param>
        /// <returns></returns>
        [OperationContract]
        ResultItem InsertScadenzaStudio(LavoriInScadenzaStudio p);
        /// <summary>
        /// Cancella Una scadenza con linkedscd relativo... sia la master che le detail
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        [OperationContract]
        ResultItem DeleteScadenzaStudio(int pIdScadenza);
        /// <summary>
        /// Takes the same id as DeleteScadenzaStudio but is a separate operation for the child
        /// entries.
        /// </summary>
        [OperationContract]
        ResultItem DeleteScadenzaStudioFiglie(int pIdScadenza);
        /// <summary>
        /// Takes the full LavoriInScadenzaStudio, the same type InsertScadenzaStudio takes.
        /// </summary>
        [OperationContract]
        ResultItem UpdateScadenzaStudio(LavoriInScadenzaStudio p);
        /// <summary>
        /// A code string selects the due-date types; the result is an untyped ArrayList.
        /// </summary>
        [OperationContract]
        ArrayList GetTipoScadenza(string pCodice);
        /// <summary>
        /// Insert, update and delete of due-date types all take the full TipoScadenza and return a
        /// ResultItem.
        /// </summary>
        [OperationContract]
        ResultItem InsertTipoScadenza(TipoScadenza p);
        /// <summary>
        /// Update for due-date types.
        /// </summary>
        [OperationContract]
        ResultItem UpdateTipoScadenza(TipoScadenza p);
        /// <summary>
        /// Delete for due-date types.
        /// </summary>
        [OperationContract]
        ResultItem DeleteTipoScadenza(TipoScadenza p);
        /// <summary>
        /// Takes no arguments at all.
        /// </summary>
        [OperationContract]
        ArrayList GetTipoRicorrenza();
        /// <summary>
        /// Role types are read by code, like GetTipoScadenza.
        /// </summary>
        [OperationContract]
        ArrayList GetTipoCarica(string pCodice);
        #endregion LavoriInScadenza
        /// <summary>
        /// Only the studio id is passed; the DataTable groups practice counts by operator.
        /// </summary>
        [OperationContract]
        DataTable GetNrPratichePerOperatore(string pIdStudio);
        // Aggiorna date scadenza
        [OperationContract]
        void SetDataRicalcoloPratica(Int32 pidPratica, Int64 pDate);


        /// <summary>
        /// Recupera le pratiche con stato da rinnovare "R"
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pClienti"></param>
        /// <param name="pFiltroPratiche"></param>
        /// <param name="pAll"></param>
        /// <returns></returns>
        [OperationContract]
        DataTable GetPraticheDaRinnovare(
            string pIdStudio
            , ArrayList pClienti
            , FiltroPraticheQry pFiltroPratiche
            , bool pAll);
        /// <summary>
        /// Returns ResultItemRenewal from a RenewalObj, the same pair of types GeneraContratto uses
        /// for contracts.
        /// </summary>
        [OperationContract]
        ResultItemRenewal GeneraRinnovoPratica(string pStudio, string pUsername
            , RenewalObj pRenewalObj);

        /// <summary>
        /// Practices are given as an untyped ArrayList of ids, and all of their data comes back in
        /// one PracticeData.
        /// </summary>
        [OperationContract]
        PracticeData GetPracticeData(string pStudio, string idoperatore //login esp
            , ArrayList pPraticeIdList);

        /// <summary>
        /// A template id and a service code select the practices to update. The untyped ArrayList
        /// result is whatever the implementation reports per practice.
        /// </summary>
        [OperationContract]
        ArrayList UpdatePraticheSpot(string pIdStudio
              , Int32 pIdModello
              , string pPrestazione);

        /// <summary>
        /// Uses the MovimentoContrattoQry type that GetMovimentiContratto also takes.
        /// </summary>
        [OperationContract]
        ICollection GetMovimentiParcelleEmesse(string pIdStudio, string pOperatoreConnesso, MovimentoContrattoQry pQry);

        /// <summary>
        /// Takes an interface-typed practice argument and no studio id. The concrete class passed
        /// must be serializable by this contract.
        /// </summary>
        [OperationContract]
        ICollection GeneraMovimentiPraticaChiusura(IGeneraMovimentiPraticaChiusura pPratica, string pUsername);

        /// <summary>
        /// The new invoice issuer is given as a subject type and code string, and the new cost and
        /// revenue owner as a username. Each finding comes back in a ResultItemList.
        /// </summary>
        [OperationContract]
        ResultItemList PracticeCheckChangeInvoiceIssuerOrCro(string idstudio, string operatorUsername, int practiceId, string newIISubjectTypeAndCode, string newTcrUsername);


        //rif: bill numero 15
        [OperationContract]
        RetNuovaPratica GeneraPratica(string StudioID, string UserName, Pratica pPraticaTo, Int32 IdPraticaFrom
            , EnumInsPratica pTipoGen, bool AlsoDoc, bool AlsoScad
            , DataTable dtAnnidate, ArrayList pTemplateList, RenewalObj pRenewalObj);
        /// <summary>
        /// A studio and an OperatoriPraticaQry return an untyped ArrayList.
        /// </summary>
        [OperationContract]
        ArrayList GetOperatoriPratica(string pStudio, OperatoriPraticaQry pQry);
        //bill 26
        #region contratto
        [OperationContract]
        ArrayList GetAdempimentiCliente(string pIdStudio, string pIdCliente);
        /// <summary>
        /// Takes many customers at once in an ArrayList plus one invoice issuer string, and returns
        /// a Hashtable rather than the list GetAdempimentiCliente gives for a single customer.
        /// </summary>
        [OperationContract]
        Hashtable GetAdempimentiClienteEx(string pIdStudio, string iiSubjectTypeAndCode, ArrayList pIdCliente);
        /// <summary>
        /// Single-customer form narrowed by invoice issuer and owner ids.
        /// </summary>
        [OperationContract]
        ArrayList GetAdempimentiClienteSf(string pIdStudio, string pIdCliente, string pIdSoggettoFatturante,
          string pIdTitolare);
        #endregion
        /// <summary>
        /// Writes the list read by GetAdempimentiCliente; the int result reports the outcome.
        /// </summary>
        [OperationContract]
        int SetAdempimentiCliente(string pIdStudio, ArrayList pAdempimenti);

        #region Contratti
        /// <summary>
        /// Inserisce o aggiorna il contenuto del contratto
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pRc"></param>
        /// <returns></returns>
        [OperationContract]
        int SetRigoContratto(string pIdStudio, string operatorUsername, RigoContratto pRc);
        /// <summary>
        /// Recupera il contratto secondo i parametri inseriti.
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pRc"></param>
        /// <returns></returns>
        [OperationContract]
        DataTable GetRigoContratto(string pIdStudio, RigoContratto pRc);
        /// <summary>
        /// Inserisce o aggiorna il contenuto del contratto master
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pRc"></param>
        /// <returns></returns>
        [OperationContract]
        int SetContratto(string studioId, Contratto pContratto);
        /// <summary>
        /// Recupera il contratto secondo i parametri inseriti.
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pRc"></param>
        /// <returns></returns>
        [OperationContract]
        DataTable GetContratto(string pIdStudio, Contratto pContratto);
        /// <summary>
        /// Recupera il dettaglio del contratto.
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pQad"></param>
        /// <returns></returns>
        [OperationContract]
        DataTable GetDettagliContratto(string pIdStudio, QryAdempimento pQad);
        /// <summary>
        /// Recupera i movimenti di un contratto.
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pOperatoreConnesso"></param>
        /// <param name="pMovimento"></param>
        /// <returns></returns>
        [OperationContract]
        ICollection GetMovimentiContratto(string pIdStudio, string pOperatoreConnesso, MovimentoContrattoQry pMovimento);
        /// <summary>
        /// Writes contract movements from an untyped ICollection, such as the one
        /// GetMovimentiContratto returns.
        /// </summary>
        [OperationContract]
        ResultItem SetMovimentiContratto(string pIdStudio, ICollection pMovimenti);
        /// <summary>
        /// Aggiorna uno specifico rigo movimento, eventualmente copiando la pratica da contratto o
        /// copiando il contratto da la pratica, se lo passano come parametro.
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pMovimenti"></param>
        /// <returns></returns>
        [OperationContract]
        ResultItem ModificaMovimentiContratto(string pIdStudio, ICollection pMovimenti);

        /// <summary>
        /// Chiusura del rigo contratto
        /// </summary>
        /// <param name="pContratto"></param>
        /// <returns></returns>
        [OperationContract]
        bool UpdateRigoContratto(int pIdContratto, int pIdAdempimento, DateTime pDataChiusura,
          int pNrPratica, bool pCreaCambioAnno, bool pDatiEconomici);

        /// <summary>
        /// Recupera i record dei contratti Scaduti per un determinato intervallo di tempo.
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pContratto"></param>
        /// <param name="pClienti"></param>
        /// <param name="pDataScadenzaDa"></param>
        /// <param name="pDataScadenzaA"></param>
        /// <param name="pAll"></param>
        /// <returns></returns>
        [OperationContract]
        DataTable GetContrattiDaRinnovare(string pIdStudio, Contratto pContratto
            , ArrayList pClienti, long pDataScadenzaDa, long pDataScadenzaA, string pModello, bool pAll);
        /// <summary>
        /// Genera il rinnovo del contratto selezionato
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pIdContratto"></param>
        /// <param name="pRinnovo"></param>
        /// <param name="pPercentuale"></param>
        /// <returns></returns>
        [OperationContract]
        ResultItemRenewal GeneraContratto(string pStudio, string pUsername, RenewalObj pRenewal);
        /// <summary>
        /// pCumulativo is a nullable bool, so null goes to the service as a third value, separate
        /// from false. Date bounds are passed as longs.
        /// </summary>
        [OperationContract]
        int GetClienteModello(string pIdStudio, string pIdModello, string pIdCliente, long pDataDa,
          long pDataA, bool? pCumulativo);
        /// <summary>
        /// Copies operators in one direction. CopiaOperatoriPraticaToContratto below takes the same
        /// five arguments and copies the other way.
        /// </summary>
        [OperationContract]
        bool CopiaOperatoriContrattoToPratica(string pIdStudio, int pIdContratto, int pIdAdempimento, int pIdPratica, string pIdSoggFatt);
        /// <summary>
        /// The reverse of CopiaOperatoriContrattoToPratica, with an identical parameter list.
        /// </summary>
        [OperationContract]
        bool CopiaOperatoriPraticaToContratto(string pIdStudio, int pIdContratto, int pIdAdempimento, int pIdPratica, string pIdSoggFatt);

        /// <summary>
        /// Returns a single RetNuovaPratica, while GeneraContrattoCumulativoMultiplo below takes
        /// the same inputs and returns a list.
        /// </summary>
        [OperationContract]
        RetNuovaPratica GeneraContrattoMultiplo(string idStudio, string operatorUsername, Contratto pContratto, ExInfoMultipleContract pExInfo);

        /// <summary>
        /// Same inputs as GeneraContrattoMultiplo, with a RetNuovaPraticaList as the result.
        /// </summary>
        [OperationContract]
        RetNuovaPraticaList GeneraContrattoCumulativoMultiplo(string idStudio, string operatorUsername, Contratto pContratto, ExInfoMultipleContract pExInfo);
        #endregion Contratti
        /// <summary>
        /// Questa funzione recupera l'elenco dei nomi dei contatti del cliente
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pCodAnag"></param>
        /// <returns></returns>
        [OperationContract]
        ArrayList GetContattiClienti(CustomerContactsQuery pCustomerContactsQuery);
        /// <summary>
        /// Restituisce la lista dei consulenti del cliente
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pSoggettoFatturante"></param>
        /// <returns></returns>
        [OperationContract]
        DataTable GetClientiRpt(string pIdStudio, string pSoggettoFatturante);

        #region Pratiche Standard
        /// <summary>
        /// Genera le pratiche standard sul singolo cliente 
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pIdCliente"></param>
        /// <param name="pAnno"></param>
        [OperationContract]
        int GenerazionePraticheStandardAll(string pIdStudio, string pIdCliente, int pAnno);
        #endregion
        #region Operatori collegati al rigo del contratto
        /// <summary>
        /// Recupera i collaboratori in base ai parametri passati
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pRigo"></param>
        /// <returns></returns>
        [OperationContract]
        DataTable GetOperatoriRigoContratto(string pIdStudio, RigoContratto pRigo);
        /// <summary>
        /// Inserisce gli operatori indicati nella pratica
        /// </summary>
        /// <param name="pStudio"></param>
        /// <param name="pOldIdPratica"></param>
        /// <param name="pNewIdPratica"></param>
        /// <returns></returns>
        [OperationContract]
        int InsertOperatoreRigoContratto(string pIdStudio, OperatorePraticheRigoContratto pOperatore);
        /// <summary>
        /// Cancella record della tabella operatore_pratica per identificativo di righi contratto
        /// </summary>
        /// <param name="pStudio"></param>
        /// <param name="pRigo"></param>
        /// <returns></returns>
        [OperationContract]
        bool DeleteOperatoriRigoContratto(string pIdStudio, RigoContratto pRigo);
        /// <summary>
        /// Aggiorna il costo e ricavo pratica associato all'operatore
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pRigo"></param>
        /// <param name="pCosto"></param>
        /// <param name="pRicavo"></param>
        /// <returns></returns>
        [OperationContract]
        bool UpdateDatiEconomiciOperatoreRigo(string pIdStudio, RigoContratto pRigo
            , float pCosto, float pRicavo);
        #endregion
        #region Help Form
        /// <summary>
        /// Takes no studio id. An enum picks the help table, and two codes narrow it.
        /// </summary>
        [OperationContract]
        DataTable GetHelpGenerico(HelpClientiEnum pHelp, string pCodiceMaster, string pCodiceDetail);
        #endregion

        /// <summary>
        /// Shares its signature with CheckAnagraficaEsterna; the master data travels as an
        /// interface type whose concrete class must be serializable.
        /// </summary>
        [OperationContract]
        ResultItem CheckAnagrafica(string pIdStudio, string pOperatore, IMasterDataEx pAnagrafica);

        /// <summary>
        /// Same inputs as CheckAnagrafica, published separately for the external source.
        /// </summary>
        [OperationContract]
        ResultItem CheckAnagraficaEsterna(string pIdStudio, string pOperatore, IMasterDataEx pAnagrafica);

        /// <summary>
        /// Returns an IMasterDataEx. Through a WCF channel this is a new instance, not the one
        /// passed in.
        /// </summary>
        [OperationContract]
        IMasterDataEx ImportAnagraficaEsterna(string pIdStudio, string pOperatore, IMasterDataEx pAnagrafica);
        #region Anagrafica Cliente Set
        /// <summary>
        /// Gestisce le anagrafiche dei clienti.
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pOperatore"></param>
        /// <param name="pCliente"></param>
        /// <param name="pTipoUpdateMain"></param>
        /// <param name="pTipoUpdateLinked"></param>
        /// <returns></returns>
        [OperationContract]
        int AnagraficaClienteSet(string pIdStudio, string pOperatore, AnagraficaClienteSaConfig pCliente
            , DataUpdateParam pTipoUpdateMain, DataUpdateParam pTipoUpdateLinked);
        #endregion Anagrafica Cliente Set
        #region Anagrafica Cliente Get
        /// <summary>
        /// Utilizzata per leggere le anagrafiche dei clienti.
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pOperatore"></param>
        /// <param name="pQryCliente"></param>
        /// <returns></returns>
        [OperationContract]
        ArrayList AnagraficaClienteGet(string pIdStudio, string pOperatore
            , AnagraficaClienteSaQry pQryCliente);
        /// <summary>
        /// Uses the same AnagraficaClienteSaQry as AnagraficaClienteGet, but returns a typed
        /// MasterDataExList instead of an ArrayList.
        /// </summary>
        [OperationContract]
        MasterDataExList AnagraficaGenericaGet(string pIdStudio, string pOperatore
            , AnagraficaClienteSaQry pQryCliente);

        #endregion Anagrafica Cliente Get
        #region Aggiornamento fd
        /// <summary>
        /// Esegue update dei campi di MSA in tutti gli studi.
        /// </summary>
        [OperationContract]
        void MoveDatesFromAnagAllStudios();
        #endregion Aggiornamento fd
        #region Indirizzo
        /// <summary>
        /// Usata per gestire gli indirizzi del cliente.
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pIndirizzoCliente"></param>
        /// <returns></returns>
        [OperationContract]
        ResultItemIndirizzo SetIndirizzoCliente(string pIdStudio, string pOperatore
            /* flessibilità al massimo*/, IndirizzoCliente pIndirizzoCliente);

        /// <summary>
        /// Recupera gli indirizzi del cliente secondo i criteri passati.
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pIndirizzoCliente"></param>
        /// <returns></returns>
        [OperationContract]
        ArrayList GetIndirizzoCliente(IndirizzoClienteQry pQryIndirizzo);
        #endregion Indirizzo
        #region Personalizzazione Cliente
        /// <summary>
        /// Void and takes no studio id; everything is carried by the PersonalizzazioneCliente
        /// object.
        /// </summary>
        [OperationContract]
        void SetPersonalizzazioneCliente(PersonalizzazioneCliente pPersCliente);
        /// <summary>
        /// The query type is the one used for customer tariff customizations. The studio id comes
        /// last here, after the query.
        /// </summary>
        [OperationContract]
        ArrayList GetPersonalizzazioneCliente(PersonalizzazionetariffeclienteSAQry pPersonalizzazione
            , string pIdStudio);
        #endregion Personalizzazione Cliente
        #region Contatto Cliente
        /// <summary>
        /// Serve per gestire i contatti del cliente
        /// </summary>
        /// <param name="pContattoCliente"></param>
        /// <returns></returns>
        [OperationContract]
        int SetContattoCliente(ContattoCliente pContattoCliente);

        /// <summary>
        /// Restituisce la lista dei contatti cliente
        /// </summary>
        /// <param name="pContatto"></param>
        /// <returns></returns>
        [OperationContract]
        ArrayList GetContattoCliente(ContattoClienteQry pContatto, string pIdStudio);
        #endregion Contatto Cliente
        #region Estremi Cliente
        /// <summary>
        /// Usata per gestire gli estremi del cliente
        /// </summary>
        /// <param name="pTariffarioCliente"></param>
        /// <returns></returns>
        [OperationContract]
        void CustomerSaSet(string pIdStudio, EstremiTariffarioCliente pTariffarioCliente);
        /// <summary>
        /// recupera gli  estremi  parcellazione a partire dal cliente e prestazione
        /// </summary>
        /// <param name="pCodiceAnagrafica"></param>
        /// <param name="pPrestazione"></param>
        /// <returns></returns>
        [OperationContract]
        ArrayList GetEstremiParcellazioneCliente(string pIdStudio, int pCodiceAnagrafica, int pCodiceEstremi);
        #endregion Estremi Cliente
        #region Frazioni
        /// <summary>
        /// Serve per gestire le frazioni
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        [OperationContract]
        int SetFrazione(Int32 pIdLocalita, Int32 pIdFrazione, StatusEnum pOperazione
            , string pNomeFrazione, DateTime pDataInizio);
        #endregion Frazioni

        #region Recapiti contatto
        /// <summary>
        /// Serve per gestire i recapiti del contatto.
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        [OperationContract]
        void SetRecapitoContatto(RecapitoContattoCliente pRecapito);
        #endregion Recapiti contatto
        #region Soggetto fatturante
        /// <summary>
        /// Restituisce lo tesso output di Soggetti Fatturanti, eleborati in una struttura semplificata
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pOperatore"></param>
        /// <param name="pSoggetto"></param>
        /// <returns></returns>
        [OperationContract]
        void SetAbbClienteSoggetto(string pIdStudio, string pOperatore
            , SoggettoFatturanteCliente pSoggetto);
        /// <summary>
        /// Restituisce lo tesso output di Soggetti Fatturanti, eleborati in una struttura semplificata
        /// Perchè modificare anche la classe SoggettoFatturanteCliente (old) è più complicato.
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pQrySoggetto"></param>
        /// <returns></returns>
        [OperationContract]
        ArrayList GetAbbClienteSoggetto(string pIdStudio, SoggettoFatturanteClienteQry pQrySoggetto);

        /// <summary>
        /// Recupera i listini associati al soggetto.
        /// </summary>
        /// <param name="pQrySoggettoCliente"></param>
        /// <returns></returns>
        [OperationContract]
        ListinoEx GetListinoSoggetto(SoggettoFatturanteClienteQry pQrySoggettoCliente, string pIdStudio);
        #endregion Soggetto fatturante
        #region Disabilitazione cliente
        /// <summary>
        /// The customer can be given by numeric id or by code; both are passed together with the
        /// studio id last.
        /// </summary>
        [OperationContract]
        bool IsCustomerDisabled(int pIdAnagrafica, string pCodiceAnagrafica, string pIdStudio);
        #endregion Disabilitazione cliente
        /// <summary>
        /// pIdStudio is an out parameter here. The caller does not choose the studio, and receives
        /// it in the reply.
        /// </summary>
        [OperationContract]
        void TestImportAnagraficheXML(out string pIdStudio, string fileXML, string flag);
        #region AnagrafichePagine

        /// <summary>
        /// Shares its paging arguments and query with GetNrAnagrafichePaged, with page before
        /// records per page.
        /// </summary>
        [OperationContract]
        ArrayList GetAnagraficaClientePaged(int pPage, int pRecordxPage,
          IAnagraficaClientePagedQry pQryCliente, string pIdStudio, string pOperatore);

        /// <summary>
        /// Count counterpart of GetAnagraficaClientePaged, with the same argument list.
        /// </summary>
        [OperationContract]
        int GetNrAnagrafichePaged(int pPage, int pRecordxPage,
          IAnagraficaClientePagedQry pQryCliente, string pIdStudio, string pOperatore);

        #endregion AnagrafichePagine
        /// <summary>
        /// Metodo Genrico
        /// Per la FirsOccurrence!!
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pIdAnagraficaCorrente"></param>
        /// <param name="pIdAnagraficaFirstOccurrence"></param>
        /// <param name="pDataIniziovaliditaa"></param>
        /// <param name="startDateToUpdate"></param>
        [OperationContract]
        void FirstOccurrenceInitDateUpdate(string pIdStudio, Int32 pIdAnagraficaCorrente, Int32 pIdAnagraficaFirstOccurrence,
            Int64 pDataIniziovaliditaa, StartDateToUpdateEnum startDateToUpdate
            , ExportObjMasterData.EntityTypeEnum pEntity);
        #region High IntimacyObject item fast manipulation
        /// <summary>
        /// Serve per restituire l'ultimo HPitem inserito nei dati anagrafici.
        /// </summary>
        /// <param name="pUpdateQry"></param>
        /// <returns></returns>
        [OperationContract]
        ArrayList GetLastHPItemObject(HPItemObject pUpdateQry);
        /// <summary>
        /// Serve per restituire l'ultimo HPitem inserito nei dati anagrafici senza codice interno.
        /// </summary>
        /// <param name="pUpdateQry"></param>
        /// <returns></returns>
        [OperationContract]
        ArrayList GetLastHPItemObjectComplete(HPItemObjectQry pUpdateQry);
        /// <summary>
        /// Serve per impostare il nuovo HPItem.
        /// Se codiceinterno = -1 inserisce il nuovo HPItem con le stesse caratteristiche di quello che ha il codice interno più grande
        /// con ISCTRL = TRUE, altrimenti serve per aggiornare (in version possibilitè di inserimento)
        /// il codiceinterno.
        /// Il controllo viene fatto in base al MasterfileID, NomeTabella e CodEsterno.
        /// Inserisce il campo: Se codInterno è < 0 è un inserimento; x Version (> 0)
        /////// Inserisce il campo Iniziovalidita per la version
        /// </summary>
        /// <param name="pUpdate"></param>
        [OperationContract]
        void SetLastHPItemObject(HPItemObject pUpdate);

        /// <summary>
        /// Reads contract rows with a QryAdempimento, the query type GetDettagliContratto also
        /// takes. The result is an untyped ICollection.
        /// </summary>
        [OperationContract]
        ICollection GetRigoDaContratto(string pIdStudio, QryAdempimento pQryRc);
        /// <summary>
        /// Serve per eliminare ultimo HPItem.
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pStringaFlusso"></param>
        [OperationContract]
        void DeleteLastHPItemObject(HPItemObject pHPItem);
        #endregion High IntimacyObject item fast manipulation
        #region Anagrafiche - Gestione Cliente blacklist
        /// <summary>
        /// Aggiorna o inserisce il cliente in tabella cliente_blacklist dependentoperator
        /// </summary>
        /// <param name="pCliente"></param>
        [OperationContract()]
        void CustomerBlackListSet(string studioId, string operatorUsername, ClienteBlackList pCliente);
        #endregion
        #region Genera Movimenti
        /// <summary>
        /// Movements, contract, contract row and practice are passed together. The new movements
        /// come back as an untyped ArrayList.
        /// </summary>
        [OperationContract]
        ArrayList GeneraMovimenti(string pStudio, string pUsername, ArrayList pMovimenti, Contratto pContratto, RigoContratto pRigoContratto, Pratica pPratica);
        #endregion
        // Cliente soggetto lingua
        #region Associazione tra cliente e soggetto fatturante.
        /// <summary>
        /// setta l'associazione tra il cliente e il soggetto fatturante se non esiste gia' una linea attuale.
        /// </summary>
        /// <param name="studioId"></param>
        /// <param name="operatorUsername"></param>
        /// <param name="invoiceIssuer"></param>
        /// <param name="customer"></param>
        /// <param name="tcr"></param>
        /// <returns></returns>
        [OperationContract()]
        ResultItem InvoiceIssuerCustomerLinkSetIfEmpty(string studioId
            , string operatorUsername, string customerSubjctTypeAndCode
            , string iiSubjctTypeAndCode, string tcrUsername, DateTime dataInizioValidita);
        /// <summary>
        /// set o interrompe l'associazione tra il cliente e il soggetto fatturante a seconda che
        /// dataInizioValidita sia al piu' uguale all'ultimo inizio validita o maggiorino.
        /// </summary>
        /// <param name="studioId"></param>
        /// <param name="operatorUsername"></param>
        /// <param name="invoiceIssuer"></param>
        /// <param name="customer"></param>
        /// <param name="tcr"></param>
        /// <returns></returns>
        [OperationContract()]
        ResultItem InvoiceIssuerCustomerLinkResume(string studioId
            , string operatorUsername, string customerSubjctTypeAndCode
            , string iiSubjctTypeAndCode, string tcrUsername, DateTime dataInizioValidita);
        #endregion Associazione tra cliente e soggetto fatturante.
        #region Redditivita
        /// <summary>
        /// The four profitability reports share RedditivitaQry and differ only in the grouping each
        /// name states.
        /// </summary>
        [OperationContract]
        ArrayList GetRedditivitaPratica(string pIdStudio, RedditivitaQry pQry);
        /// <summary>
        /// Profitability grouped by customer.
        /// </summary>
        [OperationContract]
        ArrayList GetRedditivitaCliente(string pIdStudio, RedditivitaQry pQry);
        /// <summary>
        /// Profitability grouped by template.
        /// </summary>
        [OperationContract]
        ArrayList GetRedditivitaModello(string pIdStudio, RedditivitaQry pQry);
        /// <summary>
        /// Profitability grouped by practice manager.
        /// </summary>
        [OperationContract]
        ArrayList GetRedditivitaResponsabile(string pIdStudio, RedditivitaQry pQry);
        #endregion Redditivita
        #region Soggetti Fatturanti
        /// <summary>
        /// Ottiene i soggetti fatturanti sulla base dell'operatore che si logga.
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pOperatoreConnesso"></param>
        /// <param name="pUsernameOperatore"></param>
        /// <returns></returns>
        [OperationContract]
        SoggettiFatturanti GetSoggettiFatturantiDaOperatore(string pIdStudio, string pOperatoreConnesso, string pUsernameOperatore);
        /// <summary>
        /// Same result type as GetSoggettiFatturantiDaOperatore, selected by a full
        /// SoggettoFatturanteQry instead of one operator username.
        /// </summary>
        [OperationContract]
        SoggettiFatturanti GetSoggettiFatturantiCompleto(string pIdStudio, string pOperatoreConnesso, SoggettoFatturanteQry pQry);

        /// <summary>
        /// Lettura dei dati di configurazione di una chiamata indipendente dalla
        /// SSC. Sostituisce le chiamate su applicazioni ARK e DEL.
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pOperatoreConnesso"></param>
        /// <param name="pDmQry"></param>
        /// <param name="pQry"></param>
        /// <returns></returns>
        [OperationContract]
        SoggettiFatturanti InvoiceIssuerBaseGetConfig(string pIdStudio, string pOperatoreConnesso, object pDmQry, SoggettoFatturanteQry pQry);
        /// <summary>
        /// SA counterpart of InvoiceIssuerBaseGetConfig. It takes a typed SoggettoFatturanteSAQry
        /// in place of the untyped pDmQry.
        /// </summary>
        [OperationContract]
        SoggettiFatturanti InvoiceIssuerSAGetConfig(string pIdStudio, string pOperatoreConnesso, SoggettoFatturanteSAQry pQry);
        /// <summary>
        /// Restituisce il report del Soggetto Fatturante completo.
        /// </summary>
        /// <param name="pIdStudioo"></param>
        /// <param name="pIdSgoggettoFatturante"></param>
        /// <param name="pQry"></param>
        /// <returns></returns>        
        [OperationContract]
        ReportSoggettoFatturanteSa GetInvoiceIssuerReportSa(string pIdStudio, string pIdSgoggettoFatturante, ReportSoggettoFatturanteQry pQry);
        /// <summary>
        /// Restituisce i TCR associati al soggetto fatturante passato.
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pIdSoggettoFatturante"></param>
        /// <param name="pQry"></param>
        /// <returns></returns>
        [OperationContract]
        ListOfInvoiceIssuerOperator GetOperatoriSoggettoFatturante(string pIdStudio, string pIdSoggettoFatturante
            , OperatoriSoggettoFatturanteQry pQueryParam);
        /// <summary>
        /// Setta il soggetto fatturante.
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pMsg"></param>
        /// <param name="pTitolareCostiRicaviList"></param>
        /// <returns></returns>        
        [OperationContract]
        ResultItemList SetTCRSoggettoFatturante(string pIdStudio, ArrayList pTitolareCostiRicaviList);
        /// <summary>
        /// Per il Wizard.
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pOperatorCode"></param>
        /// <param name="pQry"></param>
        /// <returns></returns>
        [OperationContract]
        ArrayList GetInvoiceIssuerAddress(string pIdStudio, string pOperatorCode, AddressQry pQry);
        /// <summary>
        /// Legge la tabella data in ark o dello studio in base al parametro pIdStudio
        /// </summary>
        /// <param name="studio"></param>
        /// <returns></returns>
        [OperationContract]
        ArrayList GetSubjectTypeSA(string pIdStudio, string pSubjectType);
        /// <summary>
        /// Legge dalla tabella RITENUTA dello studio o di ARK se specificato
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pRitenutaId"></param>
        /// <returns></returns>
        [OperationContract]
        ArrayList GetRitenutaAcconto(string pIdStudio, string pRitenutaId);
        /// <summary>
        /// Legge dalla tabella TIPO_CONTR_INTEGR dello studio o di ARK se specificato
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pCode"></param>
        /// <returns></returns>
        [OperationContract]
        ArrayList GetTipoContributoIntegrativo(string pIdStudio, string pCode);
        /// <summary>
        /// Legge dalla tabella CCIAA dello studio o di ARK se specificato
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pCode"></param>
        /// <param name="pIgnoreCase"></param>
        /// <returns></returns>
        [OperationContract]
        ArrayList GetCciaa(string pIdStudio, string pCode, bool pIgnoreCase);
        #region Natura Giuridica tabella gs_natura_gi tolta natura giuridica
        /// <summary>
        /// Legal forms are read by query, returning an untyped ArrayList.
        /// </summary>
        [OperationContract]
        ArrayList GetNaturaGiuridica(string pIdStudio, NaturaGiuridicaQry pQry);
        #endregion
        /// <summary>
        /// Aggiorna gli operatori dei soggetti fatturanti
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pMsg"></param>
        /// <param name="pListOfInvoiceIssuerOperator"></param>
        /// <returns></returns>
        [OperationContract]
        ResultItemList SetInvoiceIssuerOperator(string pIdStudio, ArrayList pListOfInvoiceIssuerOperator);
        #region InvoiceIssuerDelete
        /// <summary>
        /// Cancella da database base dello studio il soggetto fatturante.
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pInvoiceIssuerId"></param>
        /// <returns></returns>
        [OperationContract]
        ResultItemSoggettoFatturante InvoiceIssuerDeleteBase(string pIdStudio, string pInvoiceIssuerId);
        /// <summary>
        /// Elimina il soggetto fatturante.
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pUsername"></param>
        /// <param name="pInvoiceIssuerId"></param>
        /// <param name="pParam"></param>
        /// <returns>0 = ok; dettagli errore in struttura.</returns>
        [OperationContract]
        ResultItemSoggettoFatturante InvoiceIssuerDeleteSA(string pIdStudio, string pUsername, string pInvoiceIssuerId
            , DataUpdateParam pParam);
        #endregion InvoiceIssuerDelete
        #region InvoiceIssuerInsert
        /// <summary>
        /// Aggiunge a database base dello studio il soggetto fatturante.
        /// </summary>
        /// <param name="pStudio"></param>
        /// <param name="pSoggettoFatturante"></param>
        /// <returns>-1 = errore; 0 = ok.</returns>
        [OperationContract]
        ResultItemSoggettoFatturante InvoiceIssuerInsertBase(string pStudio, InvoiceIssuerConfig pSoggettoFatturante);
        /// <summary>
        /// SA form of the insert, which adds a username and InsertInvoiceIssuerParams to the
        /// InvoiceIssuerConfig the base form takes.
        /// </summary>
        [OperationContract]
        ResultItemSoggettoFatturante InvoiceIssuerInsertSA(string pStudio, string pUsername, InvoiceIssuerConfig pSoggettoFatturante
            , InsertInvoiceIssuerParams pInsertInvoiceissuerParams);
        #endregion InvoiceIssuerInsert
        #region UpdateInvoiceIssuer
        /// <summary>
        /// Base form of the update, with the same two inputs as InvoiceIssuerInsertBase.
        /// </summary>
        [OperationContract]
        ResultItemSoggettoFatturante InvoiceIssuerUpdateBase(string pStudio, InvoiceIssuerConfig pSoggettoFatturante);
        /// <summary>
        /// SA form of the update, with a username and InvoiceIssuerUpdateParams.
        /// </summary>
        [OperationContract]
        ResultItemSoggettoFatturante InvoiceIssuerUpdateSA(string pStudio, string pUsername, InvoiceIssuerConfig pSoggettoFatturante,
            InvoiceIssuerUpdateParams pInvoiceIssuerUpdateParams);
        #endregion UpdateInvoiceIssuer
        /// <summary>
        /// Shares SoggettoFatturanteSAQry and the result type with InvoiceIssuerSAGetConfig.
        /// </summary>
        [OperationContract]
        SoggettiFatturanti GetInvoiceIssuerSA(string pIdStudio, string pOperatoreConnesso, SoggettoFatturanteSAQry pQry);

        /// <summary>
        /// The price list comes back as a single string.
        /// </summary>
        [OperationContract]
        string GetInvoiceIssuerPriceList(string pIdStudio, InvoiceIssuerPriceListQry pQry);

        /// <summary>
        /// Starts an extraction from a query and parameters. BillingReportExtractProcessQuery below
        /// follows it through ElabProcessLockQueryParam.
        /// </summary>
        [OperationContract]
        BillingReportExtractResult BillingReportExtract(string studioid, string operatorUsername, BillingReportExtractQuery qry, BillingReportExtractParam par);
        /// <summary>
        /// Uses the same ElabProcessLockQueryParam as CustomerDataSheetProcessQuery.
        /// </summary>
        [OperationContract]
        BillingReportExtractProcessQueryResult BillingReportExtractProcessQuery(string studioid, string operatorUsername, ElabProcessLockQueryParam param);
        /// <summary>
        /// Reads a BillingReportStatus from its own query type.
        /// </summary>
        [OperationContract]
        BillingReportStatus BillingReportStatusGet(string studioid, string operatorUsername, BillingReportStatusQuery query);
        /// <summary>
        /// The report to delete is selected by a BillingReportYearIIQuery.
        /// </summary>
        [OperationContract]
        ResultItem BillingReportDelete(string studioid, string operatorUsername, BillingReportYearIIQuery query);
        /// <summary>
        /// Untyped Hashtable in and out, as in CustomerDataSheetImportUtils.
        /// </summary>
        [OperationContract]
        Hashtable BillingReportExtractUtils(string studioid, string operatorUsername, Hashtable par);
        #endregion
        #region Anagrafiche - Get to WS bill_1082 Barrier
        /// <summary>
        /// Obsolete only raises compile-time warnings for C# callers; the operation stays published
        /// under its name.
        /// </summary>
        [Obsolete]
        [OperationContract]
        Customers GetExternalCustomers(string pIdStudio, string pIdOperatore
            , Customer pQueryParam);
        #endregion Anagrafiche - Get to WS bill_1082 Barrier
        #region Anagrafiche - Clienti
        /// <summary>
        /// Shares CustomerStudioQry with GetCustomerPagedCount and GetCustomerPaged, so one query
        /// gives the full list, the count and any page.
        /// </summary>
        [OperationContract]
        ArrayList GetClientiEx(string pIdStudio, string pOperatoreConnesso
            , CustomerStudioQry PQuery);
        /// <summary>
        /// Takes the query without paging arguments. The count it returns applies to that same
        /// query in GetCustomerPaged.
        /// </summary>
        [OperationContract]
        int GetCustomerPagedCount(string pIdStudio, string pOperatoreConnesso
            , CustomerStudioQry PQuery);
        /// <summary>
        /// Records per page come before the page number here, the reverse of NEWGotoPratichePaged
        /// and GetAnagraficaClientePaged. Both are ints, so a swapped pair compiles and runs:
        /// asking for page 3 of 20 rows must be written (20, 3).
        /// </summary>
        [OperationContract]
        ArrayList GetCustomerPaged(string pIdStudio, string pOperatoreConnesso
            , CustomerStudioQry PQuery, int pRecordXPage, int pPage);
        /// <summary>
        /// Function that determine if a customer on a specific studio exist
        /// </summary>
        /// <param name="pIdStudio">Source studio</param>
        /// <param name="pIdCliente">Customer Code</param>
        /// <returns>1 customer exist, 0 customer don't exist</returns>
        [OperationContract]
        int GetClienteBase(string pIdStudio, string customeSubjectTypeAndCode);
        /// <summary>
        /// Takes a studio id and a customer id, and reports only a bool.
        /// </summary>
        [OperationContract]
        bool InsertCliente(string pIdStudio, string pIdCliente);
        /// <summary>
        /// Practice ids come as an untyped ArrayList. When checkCustomerValidity is set, the long
        /// date is passed as the reference moment.
        /// </summary>
        [OperationContract]
        PracticeXCustomer PracticeXCustomerGet(string studioid, string operatorUsername, ArrayList practiceId, bool checkCustomerValidity, long date);
        #endregion Anagrafiche - Clienti
        #region Prestazioni

        #region Prestazioni non paginate
        /// <summary>
        /// Restituisce le prestazioni dallo studio in base con filtro prezzo.
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pQry"></param>
        /// <returns></returns>
        [OperationContract]
        ICollection GetPrestazioneByTipo(string pIdStudio, string pOperatore, PrestazioneQry pQry);

        #region Prestazioni Standard
        /// <summary>
        /// Restituisce lista prestazioni filtrate per soggetto fatturante e cliente.
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pOperatore"></param>
        /// <param name="pQryPrestazione"></param>
        /// <returns></returns>
        [OperationContract]
        ArrayList GetPrestazione(string pIdStudio, string pOperatore, PrestazioneQry pQry);
        /// <summary>
        /// Recupera le prestazioni senza filtro di prezzo a differenza di <see cref="GetPrestazione"/>
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pOperatore"></param>
        /// <param name="pQry"></param>
        /// <returns></returns>
        [OperationContract]
        ArrayList GetPrestazioneComplete(string pIdStudio, string pOperatore
            , PrestazioneCompleteQry pQry);
        #endregion Prestazioni Standard
        #endregion Prestazioni non paginate
        #region Prestazioni per tipo record (alleggerimento del carico sul db)
        /// <summary>
        /// Ottiene i tipi prestazioni
        /// </summary>
        /// <returns></returns>
        [OperationContract(Name = "GetTipoPrestazioniOnorari")]
        TipoPrestazioneList GetTipoPrestazioniOnorari();
        /// <summary>
        /// Each of these operations sets Name to the method's own name, so renaming the method in
        /// code leaves the published name as it is.
        /// </summary>
        [OperationContract(Name = "GetTipoPrestazioniOnorariProfessionali")]
        TipoPrestazioneList GetTipoPrestazioniOnorariProfessionali();
        /// <summary>
        /// Fixed published name, as for the other service type lists.
        /// </summary>
        [OperationContract(Name = "GetTipoPrestazioniAnticipazioni")]
        TipoPrestazioneList GetTipoPrestazioniAnticipazioni();
        /// <summary>
        /// Fixed published name, as above.
        /// </summary>
        [OperationContract(Name = "GetTipoPrestazioniSpese")]
        TipoPrestazioneList GetTipoPrestazioniSpese();
        /// <summary>
        /// Fixed published name, as above.
        /// </summary>
        [OperationContract(Name = "GetTipoPrestazioniNonSoggetteRitenuteAcconto")]
        TipoPrestazioneList GetTipoPrestazioniNonSoggetteRitenuteAcconto();
        /// <summary>
        /// Fixed published name, as above.
        /// </summary>
        [OperationContract(Name = "GetTipoPrestazioniNonContabilizzate")]
        TipoPrestazioneList GetTipoPrestazioniNonContabilizzate();
        #endregion Prestazioni per tipo record
        #region Prestazioni per finestra cliente.
        /// <summary>
        /// Restituisce la lista degli indici delle colonne custom.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        ArrayList GetPrestIndexes();
        /// <summary>
        /// Restituisce la lista degli indici delle prest index combo.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        ArrayList GetPrestIndexCombo();
        /// <summary>
        /// Restituisce la lista dei valori per un indice di prestazioni
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pOperatore"></param>
        /// <param name="pPrestIndexKey"></param>
        /// <param name="pPrestIndexValueList"></param>
        /// <returns></returns>
        [OperationContract]
        Hashtable GetPrestIndexDesc(string pIdStudio, string pOperatore, string pPrestIndexKey
            , ArrayList pPrestIndexValueList);
        /// <summary>
        /// Restituisce la struttura serviceCodeKey
        /// </summary>
        /// <param name="pBag"></param>
        /// <param name="pIdStudio"></param>
        /// <param name="pCodicePrestazione"></param>
        /// <param name="pInvoiceIssuer"></param>
        /// <param name="pDate"></param>
        /// <returns></returns>
        [OperationContract]
        ServiceCodeKey GetServiceCodeKey(Hashtable pBag, string pIdStudio, string pIdOperatoreConnesso
            , string pServiceCode//IdentificatorePrestazione parcelleToStudioDef
            , string pInvoiceIssuer
            , DateTime pDate);
        #endregion Prestazioni per finestra cliente
        #endregion Prestazioni
        #region Data Attributes
        /// <summary>
        /// Takes no arguments and returns an interface type, whose concrete class must be
        /// serializable by this contract.
        /// </summary>
        [OperationContract]
        IDataAttributes GetDataAttribute();
        #endregion Data Attributes
        #region Operators [From Template]
        /// <summary>
        /// Reads template operators. TemplateOperatorSet below writes a list of them.
        /// </summary>
        [OperationContract]
        TemplateOperatorList TemplateOperatorGet(string studioId, string operatorUsername, TemplateOperatorQry qry);
        /// <summary>
        /// Returns TemplateServiceCodeSetResult, the same result type TemplateServiceCodeSet
        /// returns.
        /// </summary>
        [OperationContract]
        TemplateServiceCodeSetResult TemplateOperatorSet(string studioId, string operatorUsername, ArrayList list);
        /// <summary>
        /// Shares TemplateOperatorAvailableQry with OperatorFromTemplateGetBestFit: this returns
        /// every candidate, and that one returns a single choice.
        /// </summary>
        [OperationContract]
        TemplateOperatorResult OperatorFromTemplateGetAll(string studioId, string operatorUsername, TemplateOperatorAvailableQry qry);
        /// <summary>
        /// Picks one TemplateOperator for the same query OperatorFromTemplateGetAll takes.
        /// </summary>
        [OperationContract]
        TemplateOperator OperatorFromTemplateGetBestFit(string studioId, string operatorUsername, TemplateOperatorAvailableQry qry);
        #endregion Service Code [From Template]
        #region Movimenti
        /// <summary>
        /// Several queries go in one untyped ArrayList, and the matches come back the same way.
        /// </summary>
        [OperationContract]
        ArrayList SearchMovimenti(string pIdStudio, string pOperatoreConnesso
            , ArrayList pQrys);
        /// <summary>
        /// Prende i movimenti dello studio nuova versione per la nuova finestra movimento.
        /// </summary>
        /// <param name="pStudioID"></param>
        /// <param name="pUsername"></param>
        /// <param name="IdPratica"></param>
        /// <returns></returns>
        [OperationContract]
        ICollection GetMovimenti(string pIdStudio, string pOperatoreConnesso
            , MovimentoQry pMovimentiQry);
        /// <summary>
        /// metodo che effettua l'update della struttura tabella movimento
        /// </summary>
        /// <param name="pMovimenti"></param>
        /// <param name="pIdStudio"></param>
        /// <param name="pIdOperatoreConnesso"></param>
        /// <param name="tipoUpdateSpese"></param>
        /// <param name="tipoUpdateIva"></param>
        /// <returns></returns>
        [OperationContract]
        ResultItem SetMovimenti(string pIdStudio, string pIdOperatoreConnesso
            , ICollection pMovimenti, MovementSetParams pMovementSetParams);

        /// <summary>
        /// Takes the same movement collection as SetMovimenti but no operator or parameters.
        /// </summary>
        [OperationContract]
        ResultItem SetMovimentiCheck(string pIdStudio, ICollection pMovimenti);

        /// <summary>
        /// bill 1078 metodo che effettua l'update del tempo movimento
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pMovimenti"></param>
        [OperationContract]
        RIMovimentoStatusUpdateTime UpdateTime(string pIdStudio, string pIdOperatoreConnesso
            , int pIdPratica, UpdateTimeReadParams.SourceEnum source);

        /// <summary>
        /// Second UpdateTime overload, published as UpdateTimeEx. It replaces the source enum with
        /// an UpdateTimeTestParams object.
        /// </summary>
        [OperationContract(Name = "UpdateTimeEx")]
        RIMovimentoStatusUpdateTime UpdateTime(string pIdStudio, string pIdOperatoreConnesso
            , int pIdPratica, UpdateTimeTestParams pParams);

        /// <summary>
        /// Chiude l'operatore associato alla pratica
        /// </summary>
        /// <param name="pStudioID"></param>
        /// <param name="pIdPratica"></param>
        /// <param name="pUsername"></param>
        /// <param name="pData"></param>
        /// <returns></returns>
        [OperationContract]
        ResultItem CloseAttivita(string pIdStudio, string pOperatorUsername, ICollection pListOfAttivita);

        /// <summary>
        /// Takes only an untyped ICollection of practices, with no studio id or operator.
        /// </summary>
        [OperationContract]
        ResultItem ClosePractice(ICollection pListOfPratica);


        /// <summary>
        /// Torna il movimento ed il dettaglio parcella associato se il movimento risulta parcellato.
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pIdOperatoreConnesso"></param>
        /// <param name="pQry"></param>
        /// <returns></returns>
        [OperationContract]
        MovimentiParcellati GetMovimentiParcellati(string pIdStudio, string pIdOperatoreConnesso, MovimentoParcellatoQry pQry);
        #endregion Movimenti
        #region Movimenti & Rapportini
        /// <summary>
        /// Recupera dati relativi ai rapportini e file collegati
        /// </summary>
        /// <param name="pStudioID"></param>
        /// <param name="pIdPratica"></param>
        /// <param name="pUsername"></param>
        /// <returns></returns>
        [OperationContract]
        ICollection GetRapportini(string pIdStudio, string pOperatoreConnesso
            , RapportinoQry pRapportiniQry);
        /// <summary>
        /// Statistics counterpart of GetRapportini, with its own query type.
        /// </summary>
        [OperationContract]
        ICollection GetRapportiniStat(string pIdStudio, string pOperatoreConnesso
            , RapportinoStatQry pRapportiniQry);
        /// <summary>
        /// Metodo per l'update o insert del rapportino
        /// </summary>
        /// <param name="pMovimenti"></param>
        /// <param name="pIdStudio"></param>
        /// <param name="pIdOperatoreConnesso"></param>
        /// <param name="tipoUpdateSpese"></param>
        /// <param name="tipoUpdateIva"></param>
        /// <returns></returns>
        [OperationContract]
        ResultItem SetRapportini(string pIdStudio, string pOperatoreConnesso
            , ICollection pRapportini, MovementSetParams pMovementSetParams);
        /// <summary>
        /// Shares its signature with GetLavoriGiorno below. The day is passed as an Int64.
        /// </summary>
        [OperationContract]
        ICollection GetRapportiniGiorno(string pIdStudio, string pOperatoreConnesso
            , string pOperatore, Int64 pGiorno);
        /// <summary>
        /// Same inputs as GetRapportiniGiorno, returning tasks instead of reports.
        /// </summary>
        [OperationContract]
        ICollection GetLavoriGiorno(string pIdStudio, string pOperatoreConnesso
            , string pOperatore, Int64 pGiorno);

        /// <summary>
        /// Aggiorna lo status del tempi per i giorni indicati
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pUsername"></param>
        /// <param name="pFromDay"></param>
        /// <param name="pToDay"></param>
        /// <param name="pRapportinoStatus"></param>
        /// <returns></returns>
        [OperationContract]
        ResultItem SetRapportinoStatus(string pIdStudio, string pUsername, Int64 pFromDay, Int64 pToDay
            , RapportinoStatus pRapportinoStatus);

        /// <summary>
        /// Restituisce lo status del tempi per il giorno indicato
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pUsername"></param>
        /// <param name="pDay"></param>
        /// <returns></returns>
        [OperationContract]
        RapportinoStatus GetRapportinoStatus(string pIdStudio, string pUsername, Int64 pDay);
        #endregion Movimenti & Rapportini
        /// <summary>
        /// Restituisce l'elenco dei conti cassa e banca in base all'operatore
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pIdPratica"></param>
        /// <param name="pUsername"></param>
        /// <returns></returns>
        [OperationContract]
        ICollection GetCassaBanca(string pIdStudio, string pOperatore
            , CassaBancaQry pQry);
        /// <summary>
        /// Restituisce numero di operatori con lo stesso id pratica ed id operatore
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pIdPratica"></param>
        /// <param name="pIdOperatore"></param>
        /// <returns></returns>
        [OperationContract]
        int GetOperatorInMovimenti(string pIdStudio, int pIdPratica, string pIdOperatore);
        /// <summary>
        /// Esegue update dello status del lavoro relevant del lavoro padre senza toccare la data fine operatore.
        /// Inaccessibile a Customer relashionship per cambiamenti con versione esp.
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pIdOperatoreConnesso"></param>
        /// <param name="pIdPratica"></param>
        /// <param name="pIdAttivita"></param>
        /// <param name="pIdLavoro"></param>
        /// <param name="pSetNotRelevant"></param>
        /// <returns></returns>
        [OperationContract]
        ResultItem SetNotRelevant(string pIdStudio, string pIdOperatoreConnesso, TaskRelevantUpdate pTaskRelevantUpdate);

        /// <summary>
        /// The status change is carried by one TaskStatusUpdate, in the same shape SetNotRelevant
        /// uses for its update object.
        /// </summary>
        [OperationContract]
        ResultItem SetTaskStatus(string pIdStudio, string pIdOperatoreConnesso, TaskStatusUpdate pTaskStatus);


        /// <summary>
        /// Sposta movimenti da pratica a pratica.
        /// </summary>
        /// <param name="pStudio"></param>
        /// <param name="pOperatoreUsr"></param>
        /// <param name="idmovDaSpostare"></param>
        /// <param name="idPrat"></param>
        /// <returns></returns>
        [OperationContract]
        TransferMovementResultList TransferMovement(string pIdStudio, string pIdOperatore
            , TransferMovementQryList pQueryList);

        /// <summary>
        /// Reads the movements to show before a transfer, selected by a
        /// TransferMovementPresentationQry.
        /// </summary>
        [OperationContract]
        ArrayList TransferGetMovement(
            string pIdStudio, string pIdOperatore
            , TransferMovementPresentationQry pQuery);


        /// <summary>
        /// Builds the TransferMovementQryList that TransferMovement takes, so a caller can prepare
        /// a list and then run the transfer with it.
        /// </summary>
        [OperationContract]
        TransferMovementQryList TransferMovementListPrepare(string pIdStudio, string pOperatorId, TransferMovementPrepareQry pQuery);

        #region Movement exclusion
        /// <summary>
        /// Reads exclusions. MovementExcludeSet below writes an untyped list of them.
        /// </summary>
        [OperationContract]
        ArrayList MovementExcludeGet(string pIdStudio, string pOperatorId, MovementExcludeQry qry);
        /// <summary>
        /// Writes exclusions from an untyped list and reports through a MovementExcludeResult.
        /// </summary>
        [OperationContract]
        MovementExcludeResult MovementExcludeSet(string pIdStudio, string pOperatorId, ArrayList list);
        /// <summary>
        /// Applies exclusions to one draft given by draftId.
        /// </summary>
        [OperationContract]
        ResultItem MovementExcludeFromDraftSet(string pIdStudio, string pOperatorId, int draftId, ArrayList list);
        #endregion Movement exclusion
        /// <summary>
        /// A flag string goes in and a string comes back.
        /// </summary>
        [OperationContract]
        string GetProgressionWizardImportMov(string pFlag);
        /// <summary>
        /// Ritorna gli idmovimenti appena inseriti dal wizard.
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pOperatore"></param>
        /// <param name="_movimenti"></param>
        /// <returns></returns>
        [OperationContract]
        ArrayList WriteMovFromWizard(string pIdStudio, string pOperatore, ArrayList _movimenti);

        #region ModelloPratica
        #region Insert
        /// <summary>
        /// infine deprecable
        /// </summary>
        /// <param name="idPratica"></param>
        /// <param name="pIdAtt"></param>
        /// <returns></returns>
        [OperationContract]
        ArrayList GetAttivitaModello(int idPratica, int pIdAtt);
        /// <summary>
        /// Task-level form of GetAttivitaModello, with a task id added and no studio id.
        /// </summary>
        [OperationContract]
        ArrayList GetLavoroModello(int idPratica, int pIdAtt, int pIdLavoro);
        /// <summary>
        /// Returns templates as an ArrayList. GetModelliPraticheDt below takes the same inputs and
        /// returns a DataTable.
        /// </summary>
        [OperationContract]
        ArrayList GetModelliPratiche(string pStudio, int idPratica);
        /// <summary>
        /// DataTable form of GetModelliPratiche.
        /// </summary>
        [OperationContract]
        DataTable GetModelliPraticheDt(string pStudio, int idPratica);
        /// <summary>
        /// Templates are found by name and returned in a DataTable.
        /// </summary>
        [OperationContract]
        DataTable GetModelliPraticheByName(string pIdStudio, string pName);
        /// <summary>
        /// The whole template structure goes in, and only an int comes back to the caller.
        /// </summary>
        [OperationContract]
        int TemplateStudioInsert(string pIdStudio, StrutturaModelloPratica.Modello pModelloPratica);
        /// <summary>
        /// The pivot type decides which task deadlines are referenced to. UpdateModelloLavoro takes
        /// the same three arguments.
        /// </summary>
        [OperationContract]
        int InsertModelloLavoro(string idstudio, StrutturaModelloPratica.Lavoro pModelloLavoro, StrutturaModelloPratica.Modello.DeadLineReferenceTypeEnum pTipoPivot);
        /// <summary>
        /// Insert NON RIOBUST DONT USE IN CODICE NUOVO
        /// </summary>
        /// <param name="pModelloAtt"></param>
        /// <returns></returns>
        [OperationContract]
        int InsertModelloAttivita(StrutturaModelloPratica.Attivita pModelloAtt);

        /// <summary>
        /// Inserts an activity with its task list in one call. The tasks arrive in an untyped
        /// ArrayList, with the pivot type and tree parameters alongside.
        /// </summary>
        [OperationContract]
        int InsertModelloAttivitaTree(string pIdStudio, ModelloAttivitaCopy pTemplateActivity, ArrayList pTemplateTaskList
            , StrutturaModelloPratica.Modello.DeadLineReferenceTypeEnum pTipoPivot
            , InsertModelloAttivitaTreeParams pInsertModelloAttivitaTreeParams);

        #endregion
        #region Update
        /// <summary>
        /// Checks a task against a pivot type and returns a DataTable. No studio id is passed.
        /// </summary>
        [OperationContract]
        DataTable ControlPivot(StrutturaModelloPratica.Lavoro pLav, StrutturaModelloPratica.Modello.DeadLineReferenceTypeEnum pTipoPivot);
        /// <summary>
        /// The task is given as an ILavoroPivot interface type, which must be serializable like the
        /// other interface arguments.
        /// </summary>
        [OperationContract]
        bool UpdateGerarchia(ILavoroPivot pModelloLavoro, StrutturaModelloPratica.Modello.DeadLineReferenceTypeEnum pTipoPivot);
        /// <summary>
        /// Takes only a template id and returns a bool.
        /// </summary>
        [OperationContract]
        bool IsNested(int pIdModello);

        /// <summary>
        /// Update counterpart of InsertModelloLavoro, with identical parameters.
        /// </summary>
        [OperationContract]
        bool UpdateModelloLavoro(string idstudio, StrutturaModelloPratica.Lavoro pModelloLavoro, StrutturaModelloPratica.Modello.DeadLineReferenceTypeEnum pTipoPivot);
        /// <summary>
        /// When insertNewIfChanged is set, a changed index may be added as new rather than
        /// overwritten.
        /// </summary>
        [OperationContract]
        bool TemplateAltIndexUpdate(string idstudio, StrutturaModelloPratica.Lavoro pModelloLavoro
            , bool insertNewIfChanged);
        /// <summary>
        /// Takes only the activity object, with no studio id.
        /// </summary>
        [OperationContract]
        bool UpdateModelloAttivita(StrutturaModelloPratica.Attivita pModelloAttivita);

        /// <summary>
        /// Update parameters are passed beside the template structure.
        /// </summary>
        [OperationContract]
        bool UpdateModelloPratica(StrutturaModelloPratica.Modello pModelloPratica, ModelloPraticaUpdateParams updatePar);
        #endregion

        /// <summary>
        /// allTreeDocument widens the read from one document level to the whole tree.
        /// </summary>
        [OperationContract]
        DataTable getDocumentiModello(DocumentoStudio pDoc, bool allTreeDocument);

        /// <summary>
        /// The template counterpart of getMaxId, without the year and studio arguments.
        /// </summary>
        [OperationContract]
        int getMaxIdModelli(IdTabella pTabella, int pIdPratica, int pIdAtt);

        /// <summary>
        /// Deletes a template task given as a full object, on behalf of an operator.
        /// </summary>
        [OperationContract]
        bool DeleteModelloLavoro(string pIdStudio, string operatorUsername, StrutturaModelloPratica.Lavoro pModelloLavoro);

        /// <summary>
        /// Deletes a template activity by ids, unlike the task delete, which takes a full object.
        /// </summary>
        [OperationContract]
        bool DeleteModelloAttivita(string pIdStudio, string operatorUsername, int idPratica, int idAttivita);

        /// <summary>
        /// Funzione che per un id template cancella tutte le versioni di quel template
        /// </summary>
        /// <param name="idstudio"></param>
        /// <param name="operatorUsername"></param>
        /// <param name="idTemplateId"></param>
        /// <returns></returns>
        [OperationContract]
        bool TemplateDeleteAllVersions(string idstudio, string operatorUsername, int idTemplateId);

        /// <summary>
        /// Three string codes pick the operation. The first carries an inline constraint comment in
        /// the signature.
        /// </summary>
        [OperationContract]
        DataTable GetOperazioneModello(string idservizio, /* MUST BE A*/
          string idapplicativo, string idadempimento);

        /// <summary>
        /// Returns the whole theme tree for a filter in a typed ThemeList.
        /// </summary>
        [OperationContract]
        ThemeList GetFullTree(string pIdStudio, string operatorUsername, FiltroModelliQry pFmq);
        /// <summary>
        /// Metodo che retituisce la DataTable con la lista dei temi
        /// </summary>
        /// <returns>DataTable</returns>
        [OperationContract]
        ThemeTreeDataTable GetTemiTree(string pIdStudio, FiltroModelliQry pFmq,
          ThemeTreeDataTable.SortFieldEnum pSortField);
        /// <summary>
        /// Metodo per la cancellazone di un tema
        /// </summary>
        /// <param name="pTema">Struttura Tema</param>
        /// <returns></returns>
        [OperationContract]
        bool DeleteTema(Tema pTema);
        #region Tema

        /// <summary>
        /// Metodo che esegue l'insert di un tema
        /// </summary>
        /// <param name="pIdStudio">string</param>
        /// <param name="pTema">Struttura Tema</param>
        /// <returns>int</returns>
        [OperationContract]
        int InsertTema(string pIdStudio, Tema pTema);
        /// <summary>
        /// Metodo che esegue l'update di un tema
        /// </summary>
        /// <param name="oldId"></param>
        /// <param name="pTema">Struttura Tema</param>
        /// <returns>bool</returns>
        [OperationContract]
        bool UpdateTema(string oldId, Tema pTema);

        /// <summary>
        /// Themes read by TemaQry, returned as an untyped ArrayList.
        /// </summary>
        [OperationContract]
        ArrayList ThemeGet(string pIdStudio, TemaQry qry);
        #endregion

        #region Argomenti
        /// <summary>
        /// Subjects read by ArgomentoQry, returned as an untyped ArrayList.
        /// </summary>
        [OperationContract]
        ArrayList SubjectGet(string pIdStudio, ArgomentoQry qry);
        /// <summary>
        /// Themes, subjects and templates for one template id.
        /// </summary>
        [OperationContract]
        ArrayList GetTAMfromModelli(string pIdStudio, int idModello);
        /// <summary>
        /// Metodo che restituisce la DataTable con la lista dei modelli e dei temi e argomenti che conetene
        /// </summary>
        /// <returns>DataTable</returns>
        [OperationContract]
        TemplateTreeDataTable GetTree(string pIdStudio, FiltroModelliQry pFmq);

        //Utilizzato per debugging

        [OperationContract]
        ArrayList GetTemplateTree(string pIdStudio, FiltroModelliQry pFmq);

        /// <summary>
        /// Sequence update located by theme, subject and template ids.
        /// </summary>
        [OperationContract]
        bool UpdateSequenzaTree(string pidTema, string pIdArgomento, Int32 pIdModello, Int32 pSeq);
        /// <summary>
        /// Metodo pre la cancellazione di un argomento
        /// </summary>
        /// <param name="pArgomento">Struttura Argomento</param>
        /// <returns>bool</returns>      
        [OperationContract]
        bool DeleteArgomento(Argomento pArgomento);
        /// <summary>
        /// Metodo per l'insert di un nuovo argomento
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pArgomento">Struttura Argomento</param>
        /// <returns>int</returns>
        [OperationContract]
        int InsertArgomento(string pIdStudio, Argomento pArgomento);
        /// <summary>
        /// oldId locates the subject to update, so a changed key can be applied from the new
        /// Argomento.
        /// </summary>
        [OperationContract]
        bool UpdateArgomento(string oldId, Argomento pArgomento);
        /// <summary>
        /// Sorted subject tree. The sort field enum is nested in the returned table type.
        /// </summary>
        [OperationContract]
        SubjectTreeDataTable GetArgomentiTree(string pIdStudio, FiltroModelliQry pFmq, SubjectTreeDataTable.SortFieldEnum pSortField);
        /// <summary>
        /// Metodo per il recupero del max valore della sequenza per l'oggetto comando passato
        /// </summary>
        /// <param name="pTabella"></param>
        /// <param name="pIdStudio"></param>
        /// <param name="pIdTema"></param>
        /// <param name="pIdArg"></param>
        /// <returns></returns>
        [OperationContract]
        int getMaxSeq(IdTabellaM pTabella, string pIdStudio,
          string pIdTema, string pIdArg);
        #endregion

        #region LavoroModello

        /// <summary>
        /// Template-side form of UpdateSequenzaLavoro, taking a template id in place of the
        /// practice id.
        /// </summary>
        [OperationContract]
        bool UpdateSequenzaLavoroModello(int pIdModello, int pIdAtt, int pIdLav, int pSeq);

        /// <summary>
        /// Template-side form of UpdateSequenzaAttivita.
        /// </summary>
        [OperationContract]
        bool UpdateSequenzaAttivitaModello(int pIdModello, int pIdAtt, int pSeq);

        /// <summary>
        /// Only a type enum from FiltroModelliQry filters the templates.
        /// </summary>
        [OperationContract]
        ICollection GetModelli(string pIdStudio, FiltroModelliQry.TypeEnum type);

        #endregion
        /// <summary>
        /// Returns the pivot task for a template activity under the given pivot type, with no
        /// studio id.
        /// </summary>
        [OperationContract]
        StrutturaModelloPratica.Lavoro GetPivot(int pTemplateId, int pActivityId, StrutturaModelloPratica.Modello.DeadLineReferenceTypeEnum pTipoPivot);
        /// <summary>
        /// Deadlines of the practices that come from one template.
        /// </summary>
        [OperationContract]
        DataTable GetScadenzePratiche(int idModPratica);
        /// <summary>
        /// Deadlines defined on the template itself.
        /// </summary>
        [OperationContract]
        DataTable GetScadenzeModello(int pIdModello);
        /// <summary>
        /// Practices nested under one practice id, in the form GeneraPratica takes in its DataTable
        /// argument.
        /// </summary>
        [OperationContract]
        DataTable GetPraticheAnnidate(int idPratica);
        /// <summary>
        /// Deadline rows arrive in an untyped ArrayList, and only a bool comes back.
        /// </summary>
        [OperationContract]
        bool PopolaScadenze(ArrayList ArScad);
        /// <summary>
        /// Reads practices to recompute, using the LavoriInScadenzaQry that the due-date reads
        /// take.
        /// </summary>
        [OperationContract]
        DataTable GetPraticheScadRicalcolo(LavoriInScadenzaQry pLavori);
        /// <summary>
        /// Writes recomputed dates from a DataTable. UpdateDateScadRicalcolo below adds studio and
        /// operator.
        /// </summary>
        [OperationContract]
        bool UpdateDateScad(DataTable DtScad, Pratica pPratica);
        /// <summary>
        /// Same data as UpdateDateScad, with the studio id and operator username passed explicitly.
        /// </summary>
        [OperationContract]
        bool UpdateDateScadRicalcolo(string studioId, string operatorUsername, DataTable DtScad, Pratica pPratica);
        /// <summary>
        /// Modelli con Riferimento.
        /// </summary>
        /// <param name="pIdModelloRif"></param>
        /// <returns></returns>
        [OperationContract]
        DataTable GetModelliAttivitaLavoriStudioDaModelloRif(int pIdModelloRif);
        #region Export/Import templates
        /// <summary>
        /// Produces a TemplateImportExportCheck from an export selection. The two operations below
        /// take a TemplateImportExport.
        /// </summary>
        [OperationContract]
        TemplateImportExportCheck TemplateBinaryExport(string pIdStudio, string operatorUsername, TemplateExportSelection pParam);
        /// <summary>
        /// Shares TemplateImportExport with TemplateBinaryGetInfo, so one payload can be checked
        /// and inspected.
        /// </summary>
        [OperationContract]
        TemplateImportResultAndContent TemplateBinaryCheck(string pIdStudio, string operatorUsername, TemplateImportExport pData);
        /// <summary>
        /// Reads the content of the same payload TemplateBinaryCheck takes.
        /// </summary>
        [OperationContract]
        TemplateImportContent TemplateBinaryGetInfo(string pIdStudio, string operatorUsername, TemplateImportExport pData);
        #endregion Export/Import templates
        /// <summary>
        /// Single-branch read. GetTSTTreeList below takes a list of queries and returns a list of
        /// branches.
        /// </summary>
        [OperationContract]
        TSTBranch GetTSTTree(string pIdStudio, TSTBranchQry pQry);
        /// <summary>
        /// List form of GetTSTTree.
        /// </summary>
        [OperationContract]
        TSTBranchList GetTSTTreeList(string pIdStudio, TSTBranchQryList pQry);
        /// <summary>
        /// A ThemeList goes in and a checked ThemeList comes back, the same type GetFullTree
        /// returns.
        /// </summary>
        [OperationContract]
        ThemeList TemplateImportTreeCheck(string pIdStudio, ThemeList pThemeList);
        #region ScriptValidation
        /// <summary>
        /// Returns the template structure for a StrutturaModelloQry. The PH variant below has its
        /// own query and result types.
        /// </summary>
        [OperationContract]
        StrutturaModelloPratica GetStrutturaModelli(string pIdStudio, StrutturaModelloQry pQry);
        /// <summary>
        /// PH counterpart of GetStrutturaModelli.
        /// </summary>
        [OperationContract]
        StrutturaModelloPraticaPH GetStrutturaModelliPH(string pIdStudio, StrutturaModelloPHQry pQry);
        #endregion ScriptValidation
        #region Reference
        /// <summary>
        /// Takes no arguments; each call returns a key string.
        /// </summary>
        [OperationContract]
        string CreateTemplateIndentKey();
        /// <summary>
        /// Takes a StrutturaReferenceQuery with studio and operator.
        /// </summary>
        [OperationContract]
        StrutturaReferenceResult GetStrutturaReference(string pIdStudio, string operatorUsername, StrutturaReferenceQuery query);
        #endregion Reference
        /// <summary>
        /// Copia Modello VALLAREX
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pIdModello"></param>
        /// <returns></returns>
        [OperationContract]
        ResultItem CopiaDaModelloVallarex(string pIdStudio, ModelloVallarex pModello);


        #region PracticeTemplateSet
        /// <summary>
        /// The explicit parentheses on the attribute change nothing; the links travel in one
        /// PracticeReferenceToTemplateSet.
        /// </summary>
        [OperationContract()]
        ResultItem PracticeTemplateReferenceSet(string pIdStudio, string operatorUsername, PracticeReferenceToTemplateSet links);
        #endregion PracticeTemplateSet


        #region Export
        //esportazione
        [OperationContract]
        DataSet ExportModelli(string pIdStudio, string operatorUsername, ArrayList pList);

        /// <summary>
        /// Operations are exported by an OperationExportQry into an ExportOperationsResult.
        /// </summary>
        [OperationContract]
        ExportOperationsResult ExportOperations(string pIdStudio, OperationExportQry pQry);

        #endregion //esportazione
        #region Import
        //importa
        [OperationContract]
        ImportReport ImportVallarex(DataSet pData, string pLogFileName);
        /// <summary>
        /// Same DataSet as ImportVallarex, with an ImportVallarexParam in place of the log file
        /// name.
        /// </summary>
        [OperationContract]
        ImportReport ImportVallarexEx(DataSet pData, ImportVallarexParam pImportVallarexParam);
        /// <summary>
        /// Lists the templates contained in an import DataSet.
        /// </summary>
        [OperationContract]
        ICollection ImportModelliVallarexList(DataSet pData);
        /// <summary>
        /// Builds a template structure from the DataSet, limited to the templates named in the
        /// untyped list.
        /// </summary>
        [OperationContract]
        StrutturaModelloPratica ImportModelliVallarexStruct(DataSet pData, ArrayList pListaModelli);
        #region Check import
        /// <summary>
        /// WCF needs distinct names for the two overloads, so this one is published as
        /// ImportCheckModelli1. It takes a single CheckModelImportParam.
        /// </summary>
        [OperationContract(Name = "ImportCheckModelli1")]
        CheckModelImport ImportCheckModelli(string pIdStudio, CheckModelImportParam pParam);
        /// <summary>
        /// Published as ImportCheckModelli2. It takes the list form of the parameter.
        /// </summary>
        [OperationContract(Name = "ImportCheckModelli2")]
        CheckModelImport ImportCheckModelli(string pIdStudio, CheckModelImportListParam pParam);
        /// <summary>
        /// Takes no studio id; it filters a CheckModelImport by two untyped lists, versions and
        /// filters.
        /// </summary>
        [OperationContract]
        CheckModelImport Filter(CheckModelImport pchk, ArrayList pVersionList, ArrayList pFilter);
        /// <summary>
        /// Several DataSets arrive in an untyped ArrayList. pShowDiff asks for differences in the
        /// returned tree.
        /// </summary>
        [OperationContract]
        CheckTreeImport ImportCheckTree(string pIdStudio, ArrayList pDataSetList, bool pShowDiff);
        /// <summary>
        /// The payload and the chosen action travel together, and the outcome is an ImportReport,
        /// as for the other imports.
        /// </summary>
        [OperationContract]
        ImportReport ImportTemplate(string pIdStudio, TemplateImportExport pTemplateImportExport, TemplateSelectedAction pSelection);
        #endregion Check import
        #endregion
        #endregion Modelli
        #region Operatore movimento
        /// <summary>
        /// Replica la struttura pianificazione per lo studio fino al livello di Movimento
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pIdOperatoreConnesso"></param>
        /// <param name="pPianificazioneQry"></param>
        /// <returns></returns>
        [OperationContract]
        Struttura GetStruttura(string pIdStudio, string pIdOperatoreConnesso
            , StrutturaQry pPianificazioneQry);

        /// <summary>
        /// Same as GetStruttura with an extra StrutturaGlobParamQry for global options.
        /// </summary>
        [OperationContract]
        Struttura GetStrutturaEx(string pIdStudio, string pIdOperatoreConnesso
            , StrutturaQry pPianificazioneQry, StrutturaGlobParamQry pStrutturaGlobParamQry);

        /// <summary>
        /// PH variant with its own query and result types.
        /// </summary>
        [OperationContract]
        StrutturaPH GetStrutturaPH(string pIdStudio, string pIdOperatoreConnesso
            , StrutturaPHQry pPianificazioneQry);
        /// <summary>
        /// Recupera gli operatori sull'agenda di gestione studio.
        /// Se la profondità è 3 accede alla struttura di PianificazioneAgenda.
        /// Se la profondità è 4 recupera anche i lavori fatti da quell'operatore quel giorno.
        /// </summary>
        /// <param name="pIdStudio"></param>
        /// <param name="pIdOperatoreConnesso"></param>
        /// <param name="pUsername"></param>
        /// <param name="pPianificazioneQry"></param>
        /// <returns></returns>
        [OperationContract]
        ICollection GetPianificazioneOperatoreAgenda(string pIdStudio, string pIdOperatoreConnesso, string pUsername
            , PianificazioneAgendaQry pPianificazioneQry);
        /// <summary>
        /// Metodo da pianificazione lavori devo tirare su solo la prima pagina.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        ICollection GetPianificazioneLavori(string pIdStudio, string pIdOperatoreConnesso, PianificazioneQry pPianificazioneQry);
        /// <summary>
        /// Shares PianificazioneQry with GetPianificazioneLavori. The page call below takes an
        /// untyped list of codes instead.
        /// </summary>
        [OperationContract]
        ICollection GetPianificazioneOperatore(string pIdStudio, string pIdOperatoreConnesso, PianificazioneQry pPianificazioneQry);
        /// <summary>
        /// Reads a page by an untyped ArrayList of codes rather than a query.
        /// </summary>
        [OperationContract]
        ICollection GetPianificazioneOperatorePage(string pIdStudio, string pIdOperatoreConnesso, ArrayList pCodeList);
        /// <summary>
        /// Metodo per l'agenda personale
        /// </summary>
        /// <param name="pStudioID"></param>
        /// <param name="pUsername"></param>
        /// <param name="pIdPratica"></param>
        /// <returns></returns>
        [OperationContract]
        ICollection GetAgendaOperatore(string pIdStudio, string pIdOperatoreConnesso, string pUsername
            , AgendaQry pAgendaQry);
        /// <summary>
        /// Metodo per l'update della tabella che gestisce l'agenda
        /// </summary>
        /// <param name="pAgenda"></param>
        /// <param name="pIdStudio"></param>
        /// <returns></returns>
        [OperationContract]
        ResultItem SetAgendaOperatore(string pIdStudio, string pUsername, ICollection pAgenda);
        /// <summary>
        /// Metodo per il recupero dell'elenco Agenda Personale
        /// </summary>
        /// <param name="pStudioID"></param>
        /// <param name="pQry"></param>
        /// <returns></returns>
        [OperationContract]
        ICollection GetAgendaOperatoreSort(string pIdStudio, string pIdOperatoreConnesso, string pUsername,
          AgendaQry pAgendaQry);
        /// <summary>
        /// Theme, subject and template for one practice, returned together.
        /// </summary>
        [OperationContract]
        ThemeSubjectTemplate GetTAMFromPratica(string pIdStudio, int pIdPratica);
        /// <summary>
        /// Restituisce la lista degli appuntamenti
        /// </summary>
        /// <param name="pIdStudio">Gestionale studio</param>
        /// <param name="pIdOperatoreConnesso">Operatore</param>
        /// <param name="pPianificazioneQry">Struttura</param>
        /// <returns></returns>
        [OperationContract]
        ArrayList GetReminder(string pIdStudio, string pIdOperatoreConnesso, ReminderQry pReminderQry);
        /// <summary>
        /// Metodo per l'update della tabella che gestisce l'agenda
        /// </summary>
        /// <param name="pAgenda"></param>
        /// <param name="pIdStudio"></param>
        /// <returns></returns>
        [OperationContract]
        ResultItem SetReminder(string pIdStudio, string pUsername, ArrayList pReminderList);
        #endregion OM
    }
}
