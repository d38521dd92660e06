/*
 * Caches service-code definitions (PrestazioneComplete) and fills them in lazily as callers ask
 * for more detail. A request names a code and an invoice issuer. ManagePriceList turns the issuer
 * into a price list code, and the code plus the price list form the cache key. Each key holds a
 * list of entries that may cover different validity periods. A lookup picks the entry valid on the
 * requested date and works out which extra parts are missing: calculated values, customer detail
 * or operator detail. It fetches only those parts through the caller's GetPrestazioneDelegate,
 * then either appends the result to the list or merges it into the cached entry. Trace lines go to
 * any number of optional log delegates.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using VALLAREX.Utils;
using VALLAREX.Cosmo.Interop;
using VALLAREX.Cosmo.Interop.Plugins.AnnotationPlugins;
using VALLAREX.Utils.Extensions;
using VALLAREX.Utils.Trace;


namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// questa classe gestisce la "cache" delle prestazioni
    /// per funzionare 
    /// 1 - ha bisogno di sapere
    /// a - se type<enum> == enum.Basic chi è l'Invoice Issuer e se non presente il listino . +
    ///     la data di riferimento (datedecorrenza = data della prestazione o se mancante alla data di oggi) +
    ///     indicazione di cercare solo nella cache o eseguire la query
    /// b - il type<enum>
    /// c - il subject_code altrimenti restituisce null
    /// 2 - se non è presente prestazione (cache) 
    ///     > esegue la query per recuperare la prestazione con il dettaglio chiesto "AND" data decorrenza in linea con i criteri richiesti
    ///     
    /// </summary>
    public class ManagePrestazione
    {
        /// <summary>
        /// Log headers. Each WriteLog call passes one of these, or an ad hoc header, as the first
        /// argument to every log delegate.
        /// </summary>
        private const string HEADER_GetPrestazioneCompleteByII = "GetPrestazioneCompleteByII";
        private const string HEADER_QueryPrestazioneFromDb = "QueryPrestazioneFromDb";
        
        /// <summary>
        /// Runs the actual lookup. Callers here treat a result with exactly one element as a hit
        /// and only log or ignore any other count.
        /// </summary>
        public delegate ArrayList GetPrestazioneDelegate(string idStudio, string idOperatoreConnesso, PrestazioneCompleteQry qry);
        public delegate string GetInvoiceIssuerPriceListDelegate(string pIdStudio, InvoiceIssuerPriceListQry pQry);
        /// <summary>
        /// Log sink. It receives a header and a batch of lines.
        /// </summary>
        public delegate void WriteLogDelegate(string pHeader, List<string> pMessage);

        private string _idStudio;

        private string _idOperatoreConnesso;

        private GetPrestazioneDelegate _getPrestazioneMethod;

        private ManagePriceList.GetInvoiceIssuerPriceListDelegate _getInvoiceIssuerPriceList;

        /// <summary>
        /// Resolves invoice issuers to price list codes and keeps its own cache, which Clear does
        /// not empty.
        /// </summary>
        private ManagePriceList _manageServiceCodeAndPriceList;

        /// <summary>
        /// May be null. The four-argument constructor passes null for the params array, and
        /// WriteLog then does nothing.
        /// </summary>
        private WriteLogDelegate[] _writeLogs;

        /// <summary>
        /// Same as the next constructor, but with no log delegates.
        /// </summary>
        public ManagePrestazione(GetPrestazioneDelegate getPrestazioneMethod, ManagePriceList.GetInvoiceIssuerPriceListDelegate getInvoiceIssuerPriceList, string pIdStudio, string pIdOperatoreConnesso)
            : this(getPrestazioneMethod, getInvoiceIssuerPriceList, pIdStudio, pIdOperatoreConnesso, null) { }
        
        /// <summary>
        /// The price list helper is built here with the same studio id and delegate. Its issuer
        /// cache lives as long as this instance and is shared by every lookup made through it.
        /// </summary>
        public ManagePrestazione(GetPrestazioneDelegate getPrestazioneMethod, ManagePriceList.GetInvoiceIssuerPriceListDelegate getInvoiceIssuerPriceList, string pIdStudio, string pIdOperatoreConnesso, params WriteLogDelegate[] writeLog)
        {
            _idStudio = pIdStudio;
            _idOperatoreConnesso = pIdOperatoreConnesso;
            _getPrestazioneMethod = getPrestazioneMethod;
            _getInvoiceIssuerPriceList = getInvoiceIssuerPriceList;
            _writeLogs = writeLog;
            _manageServiceCodeAndPriceList = new ManagePriceList(_idStudio, getInvoiceIssuerPriceList);
        }

        /// <summary>
        /// Callers here pass the resolved price list code as the second argument. For example, code
        /// "S1" with price list "L1" gives "S1$L1".
        /// </summary>
        public static string GetKey(string pCodicePrestazione, string pIdSoggettoFatturante)
        {
            string key = pCodicePrestazione + "$" + pIdSoggettoFatturante;
            return key;
        }

        /// <summary>
        /// Builds the key used by GetPrestazioneByPriceList, for example "S1££L1££". Its layout
        /// differs from GetKey, so the same code and price list produce two different keys, and two
        /// separate cache entries, in the same dictionary.
        /// </summary>
        public static string GetKeyForPriceList(string pCodicePrestazione, string pPriceListCode)
        {
            string key = pCodicePrestazione + "££" + pPriceListCode + "££";
            return key;
        }

        /// <summary>
        /// The cache maps each key to every entry loaded for it, one per validity period found.
        /// These lists are handed to callers and filled in place.
        /// </summary>
        private Dictionary<string, List<PrestazioneComplete>> _prestazioni = new Dictionary<string, List<PrestazioneComplete>>();

        /// <summary>
        /// Returns the first entry in the key's list that is valid on pDate, comparing calendar
        /// dates only. An entry with no StartDate matches any date. An entry with a StartDate but
        /// no EndDate is open-ended. A null pDate takes the first entry. If the key is missing, an
        /// empty list is created and registered, so prList is always a live cache list the caller
        /// can append to.
        /// </summary>
        private PrestazioneComplete FindPrestazione(string key, out List<PrestazioneComplete> prList, DateTime? pDate)
        {
            PrestazioneComplete prestazione = null;
            prList = null;
            if (_prestazioni.ContainsKey(key))
            {
                prList = _prestazioni[key];
                if (pDate != null)
                {
                    // Order matters because the first match wins: an undated entry earlier in the
                    // list hides any dated entries after it.
                    foreach (PrestazioneComplete item in prList)
                    {
                        if (item.StartDate != null)
                        {
                            if (item.StartDate.Value.Date <= pDate.Value.Date)
                            {
                                if (item.EndDate != null)
                                {
                                    if (item.EndDate.Value.Date >= pDate.Value.Date)
                                    {
                                        prestazione = item;
                                        break;
                                    }
                                }
                                else
                                {
                                    prestazione = item;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            //Non ha mai avuto un intervallo temporale
                            prestazione = item;
                            break;
                        }
                    }
                }
                else if (prList.Count > 0)
                {
                    prestazione = prList[0];
                }
            }
            else
            {
                prList = new List<PrestazioneComplete>();
                _prestazioni.Add(key, prList);
            }
            return prestazione;

        }

        /// <summary>
        /// Drops every cached service code. The price list codes held by ManagePriceList survive,
        /// so the next lookup re-queries service codes but not price lists.
        /// </summary>
        public void Clear()
        {
            _prestazioni.Clear();
        }

        /// <summary>
        /// Looks up by code and an explicit price list, without going through an invoice issuer. An
        /// empty code or price list returns null without querying.
        /// </summary>
        public PrestazioneComplete GetPrestazioneByPriceList(string pCodicePrestazione, string pPriceListCode, DateTime? pDate)
        {
            using (TraceContext context = new TraceContext())
            {
                PrestazioneComplete prestazione = null;
                try
                {
                    if (!string.IsNullOrEmpty(pCodicePrestazione) && !string.IsNullOrEmpty(pPriceListCode))
                    {

                        string key = GetKeyForPriceList(pCodicePrestazione, pPriceListCode);
                        List<PrestazioneComplete> prList = null;
                        prestazione = FindPrestazione(key, out prList, pDate);

                        if (prestazione == null)
                        {

                            PrestazioneCompleteQry qry = new PrestazioneCompleteQry();
                            qry.Codice = pCodicePrestazione;
                            qry.PriceListCode = pPriceListCode;
                            qry.Date = pDate;

                            ArrayList pList = _getPrestazioneMethod.Invoke(_idStudio, _idOperatoreConnesso, qry);
                            // Only a single match is cached and returned. Zero or several matches
                            // return null and cache nothing, so the same request queries again
                            // next time.
                            if (pList.Count == 1)
                            {
                                prestazione = (PrestazioneComplete)pList[0];
                                prList.Add(prestazione);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The error is traced and then rethrown, so the caller still receives it.
                    context.TraceError(ex);
                    throw;
                }
                return prestazione;
            }
        }

        /// <summary>
        /// Shortcut for the basic data level: no customer, operator or forced price level. As a
        /// result, readValues is false further down.
        /// </summary>
        public Prestazione GetPrestazioneByIIBase(string pCodicePrestazione, string pInvoiceIssuerAnagId, DateTime? pDate)
        {
            return GetPrestazioneByII(PrestazioneComplete.GePrestazioneDataLevelEnum.basic, pCodicePrestazione, pInvoiceIssuerAnagId, null, null, null, pDate);
        }

        /// <summary>
        /// Prende una prestazione di un soggetto fatturante identificata da codice
        /// </summary>
        public Prestazione GetPrestazioneByII(PrestazioneComplete.GePrestazioneDataLevelEnum dataLevel, string pCodicePrestazione, string pInvoiceIssuerAnagId, string pCustomerAnagId, string operatorUsername, int? forcedPriceLevel, DateTime? pDate1)
        {
            Prestazione prestazione = null;
            // Without a date, the current time is used both for choosing the price list and for
            // choosing the validity period. The Date log line below still prints empty in that
            // case.
            DateTime date = DateTime.Now;
            if (pDate1 != null)
            {
                date = pDate1.Value;
            }
            // Every level other than basic asks for values to be read, which changes what
            // SearchCachedData flags as missing.
            PrestazioneComplete prestazioneComplete = GetPrestazioneCompleteByII(pCodicePrestazione, pInvoiceIssuerAnagId, pCustomerAnagId, operatorUsername, date, dataLevel == PrestazioneComplete.GePrestazioneDataLevelEnum.basic ? false : true);
            if (prestazioneComplete != null)
            {
                // The complete entry stays in the cache. GetPrestazione builds the returned
                // Prestazione from it for the given issuer, customer, operator, price level and
                // date.
                prestazione = prestazioneComplete.GetPrestazione(dataLevel, pInvoiceIssuerAnagId, pCustomerAnagId, operatorUsername, forcedPriceLevel, date);
                if (prestazione != null)
                {
                    string header = "Retreive SC";
                    WriteLog(header, "- BEGIN -");
                    WriteLog(header, "Code: " + pCodicePrestazione);
                    WriteLog(header, "DataLevel: " + dataLevel.ToString());
                    WriteLog(header, "II: " + pInvoiceIssuerAnagId);
                    WriteLog(header, "Cust: " + pCustomerAnagId);
                    WriteLog(header, "Oper: " + operatorUsername);
                    WriteLog(header, "ForcedPriceLevel: " + (forcedPriceLevel != null ? forcedPriceLevel.Value.ToString() : string.Empty));
                    WriteLog(header, "Date: " + (pDate1 != null ? pDate1.Value.ToShortDateString() : string.Empty));
                    // Logging happens only when a Prestazione was built. Annotations are copied
                    // into a typed array first, and ArrayList.ToArray(Type) throws
                    // InvalidCastException if any element is not an AnnotationItem.
                    if (prestazione.Annotations.Count > 0)
                    {
                        //Dumps the annotations.
                        WriteLogAnnotations(new List<AnnotationItem>(((AnnotationItem[])prestazione.Annotations.ToArray(typeof(AnnotationItem)))));
                    }
                    WriteLog(header, "- END -");
                }
            }
            return prestazione;
        }

        /// <summary>
        /// Returns the cached entry for the code, issuer and date, completing it from the database
        /// first when needed. An empty code or issuer returns null without touching the cache. The
        /// returned instance is the one held in the cache, so later merges show up in it.
        /// </summary>
        public PrestazioneComplete GetPrestazioneCompleteByII(string pCodicePrestazione, string pInvoiceIssuerAnagId, string pCustomerAnagId, string operatorUsername, DateTime? pDate, bool readValues)
        {
            PrestazioneComplete prestazione = null;

            if (!string.IsNullOrEmpty(pCodicePrestazione) && !string.IsNullOrEmpty(pInvoiceIssuerAnagId))
            {
                try
                {
                    // The price list is resolved first because it, not the issuer, is part of the
                    // cache key.
                    string priceListCode = _manageServiceCodeAndPriceList.GetPriceList(pInvoiceIssuerAnagId, pDate.HasValue ? pDate.Value : DateTime.Now);
                    WriteLog(HEADER_GetPrestazioneCompleteByII, "PriceListCode : " + priceListCode);

                    //Brings the service code in cache(if present)
                    SearchCachedDataResult result = SearchCachedData(pCodicePrestazione, priceListCode, pInvoiceIssuerAnagId, pCustomerAnagId, operatorUsername, pDate, readValues);
                    prestazione = result.prestazione;
                    List<PrestazioneComplete> prList = result.prList;
                    PrestazioneCompleteQry.DataToQueryEnum data2Query = result.data2Query;

                    // Queries when nothing is cached for the date, or when the cached entry lacks
                    // requested detail. A cached entry with readValues false leaves no flags set
                    // and is returned as is.
                    if (prestazione == null || result.toBeCompleted)
                    {
                        ArrayList prestazioniList = QueryPrestazioneFromDb(pCodicePrestazione, pInvoiceIssuerAnagId, priceListCode, pCustomerAnagId, pDate, readValues, operatorUsername, data2Query, prestazione, prList, null);
                        // A count other than one is only logged. Whatever SearchCachedData found
                        // is returned: the cached entry, complete or not, or null.
                        if (prestazioniList.Count == 1)
                        {
                            PrestazioneComplete prestazioneFromDb = (PrestazioneComplete)prestazioniList[0];
                            if (prestazioneFromDb.Annotations.Count > 0)
                            {
                                //Dumps the annotations.
                                WriteLogAnnotations(new List<AnnotationItem>(((AnnotationItem[])prestazioneFromDb.Annotations.ToArray(typeof(AnnotationItem)))));
                            }
                            
                            // A new entry is appended to the key's list, which SearchCachedData
                            // has already registered in the cache, so the next lookup finds it.
                            if (prestazione == null)
                            {
                                //It is changed the instance or added.
                                prestazione = prestazioneFromDb;
                                //Add
                                prList.Add(prestazione);
                                WriteLog(HEADER_GetPrestazioneCompleteByII, "Add service code to cache");
                            }
                            else
                            {
                                //It is merged the instance.
                                prestazione.DataLevel = prestazioneFromDb.DataLevel;
                                // For example, a cached basic entry asked for customer C1 gives
                                // calcValues|completeCustomer. CompleteCalcValues and
                                // CompleteCustomers then run, and CompleteOperators does not.
                                if ((data2Query & PrestazioneCompleteQry.DataToQueryEnum.calcValues) == PrestazioneCompleteQry.DataToQueryEnum.calcValues)
                                {
                                    prestazione.CompleteCalcValues(prestazioneFromDb);
                                    WriteLog(HEADER_GetPrestazioneCompleteByII, "CompleteCalcValues");
                                }
                                if ((data2Query & PrestazioneCompleteQry.DataToQueryEnum.completeCustomer) == PrestazioneCompleteQry.DataToQueryEnum.completeCustomer)
                                {
                                    prestazione.CompleteCustomers(prestazioneFromDb);
                                    WriteLog(HEADER_GetPrestazioneCompleteByII, "CompleteCustomers");
                                }
                                if ((data2Query & PrestazioneCompleteQry.DataToQueryEnum.completeOperator) == PrestazioneCompleteQry.DataToQueryEnum.completeOperator)
                                {
                                    prestazione.CompleteOperators(prestazioneFromDb);
                                    WriteLog(HEADER_GetPrestazioneCompleteByII, "CompleteOperators");
                                }
                            }
                        }
                        else
                        {
                            WriteLog(HEADER_GetPrestazioneCompleteByII, string.Format("Found {0} service codes", prestazioniList.Count));
                        }
                    }
                    else
                    {
                        WriteLog(HEADER_GetPrestazioneCompleteByII, "Nothing to search in DB");
                    }
                }
                catch (Exception ex)
                {
                    // The error is traced and then rethrown.
                    using (TraceContext context = new TraceContext())
                    {
                        context.TraceError(ex);
                    }
                    throw;
                }
            }
            return prestazione;
        }

        /// <summary>
        /// Brackets the annotation lines with start and end markers under the same header as the
        /// surrounding lines.
        /// </summary>
        private void WriteLogAnnotations(List<AnnotationItem> anns)
        {
            WriteLog(HEADER_GetPrestazioneCompleteByII, "annotations -->");
            foreach (AnnotationItem item in anns)
            {
                WriteLog(HEADER_GetPrestazioneCompleteByII, item.ToString());
            }
            WriteLog(HEADER_GetPrestazioneCompleteByII, "<-- annotations");
        }

        /// <summary>
        /// Sends one message to every non-null log delegate, wrapping it in a fresh one-element
        /// list for each delegate. With no delegates it does nothing.
        /// </summary>
        private void WriteLog(string pHeader, string pMessage)
        {
            if (_writeLogs != null && _writeLogs.Length > 0)
            {
                foreach (WriteLogDelegate wl in _writeLogs)
                {
                    if (wl != null)
                    {
                        wl(pHeader, new List<string> { pMessage });
                    }
                }
            }
        }

        /// <summary>
        /// Same fan-out for a batch of lines. Every delegate receives the same list instance.
        /// </summary>
        private void WriteLog(string pHeader, List<string> pMessage)
        {
            if (_writeLogs != null && _writeLogs.Length > 0)
            {
                foreach (WriteLogDelegate wl in _writeLogs)
                {
                    if (wl != null)
                    {
                        wl(pHeader, pMessage);
                    }
                }
            }
        }

        /// <summary>
        /// Result of a cache search. "no" means the key is absent. "differentPeriod" means the key
        /// exists but no entry is valid on the date. "yes" carries the matching entry.
        /// </summary>
        private class PrestazioneDefinitionPresent
        {
            public enum DefinitionPresentEnum { no, differentPeriod, yes }
            /// <summary>
            /// Stays "no", the first enum member, unless a search changes it.
            /// </summary>
            public DefinitionPresentEnum DefinitionPresent;
            public PrestazioneComplete prestazione;
        }

        /// <summary>
        /// Applies the same date rules as FindPrestazione but never creates a list. A present key
        /// starts as differentPeriod and is raised to yes only when an entry matches. A key with an
        /// empty list and a null date stays differentPeriod.
        /// </summary>
        private PrestazioneDefinitionPresent SearchCachedDefinition(string pCodicePrestazione, string priceListCode, DateTime? pDate)
        {
            PrestazioneDefinitionPresent pResult = new PrestazioneDefinitionPresent();

            string key = GetKey(pCodicePrestazione, priceListCode);
            
            if (_prestazioni.ContainsKey(key))
            {
                pResult.DefinitionPresent = PrestazioneDefinitionPresent.DefinitionPresentEnum.differentPeriod;

                List<PrestazioneComplete> pList = _prestazioni[key];
                if (pDate != null)
                {
                    foreach (PrestazioneComplete item in pList)
                    {
                        if (item.StartDate != null)
                        {
                            if (item.StartDate.Value.Date <= pDate.Value.Date)
                            {
                                if (item.EndDate != null)
                                {
                                    if (item.EndDate.Value.Date >= pDate.Value.Date)
                                    {
                                        pResult.prestazione = item;
                                        pResult.DefinitionPresent = PrestazioneDefinitionPresent.DefinitionPresentEnum.yes;
                                        break;
                                    }
                                }
                                else
                                {
                                    pResult.prestazione = item;
                                    pResult.DefinitionPresent = PrestazioneDefinitionPresent.DefinitionPresentEnum.yes;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            //Non ha mai avuto un intervallo temporale
                            pResult.prestazione = item;
                            pResult.DefinitionPresent = PrestazioneDefinitionPresent.DefinitionPresentEnum.yes;
                            break;
                        }
                    }
                }
                else if (pList.Count > 0)
                {
                    pResult.prestazione = pList[0];
                    pResult.DefinitionPresent = PrestazioneDefinitionPresent.DefinitionPresentEnum.yes;
                }
            }

            return pResult;
        }

        /// <summary>
        /// Describes what a cached entry still lacks. data2Query collects the DataToQueryEnum flags
        /// to fetch, and toBeCompleted says whether a query is needed.
        /// </summary>
        private class SearchCachedCustomResult
        {
            public PrestazioneCompleteQry.DataToQueryEnum data2Query = PrestazioneCompleteQry.DataToQueryEnum.none;
            public bool toBeCompleted;
        }

        /// <summary>
        /// A basic-level entry always needs its calculated values, plus customer and operator
        /// detail when those are given, and it is always marked toBeCompleted. At any other level,
        /// calculated values are taken as present. Only a customer or operator missing from the
        /// entry's Customers or Operators dictionary is flagged. For example, level calcValues,
        /// customer C1 not in Customers and no operator gives completeCustomer alone.
        /// </summary>
        private SearchCachedCustomResult SearchCachedCustom(PrestazioneComplete prestazione, string pCustomerAnagId, string operatorUsername)
        {
            SearchCachedCustomResult pResult = new SearchCachedCustomResult();

            switch (prestazione.DataLevel)
            {
                case PrestazioneComplete.GePrestazioneDataLevelEnum.basic:
                    //Qui devo interrogare il db per fotere leggere cosa è stato precalcolato
                    pResult.data2Query = PrestazioneCompleteQry.DataToQueryEnum.calcValues;
                    if (!string.IsNullOrEmpty(pCustomerAnagId))
                    {
                        pResult.data2Query |= PrestazioneCompleteQry.DataToQueryEnum.completeCustomer;
                    }
                    if (!string.IsNullOrEmpty(operatorUsername))
                    {
                        pResult.data2Query |= PrestazioneCompleteQry.DataToQueryEnum.completeOperator;
                    }
                    pResult.toBeCompleted = true;
                    break;
                default:
                    //O il customer non è compromesso o l'operator non è compromesso
                    if (!string.IsNullOrEmpty(pCustomerAnagId) && !prestazione.Customers.ContainsKey(pCustomerAnagId))
                    {
                        //Customer is not empty and the current item does not have a customer object in the list
                        pResult.data2Query |= PrestazioneCompleteQry.DataToQueryEnum.completeCustomer;
                        pResult.toBeCompleted = true;
                    }
                    if (!string.IsNullOrEmpty(operatorUsername) && !prestazione.Operators.ContainsKey(operatorUsername))
                    {
                        //Operator is not empty and the current item does not have an operator object in the list
                        pResult.data2Query |= PrestazioneCompleteQry.DataToQueryEnum.completeOperator;
                        pResult.toBeCompleted = true;
                    }
                    break;
            }

            return pResult;
        }


        /// <summary>
        /// Adds the cached entry, which may be null, and the key's list to the inherited flags.
        /// </summary>
        private class SearchCachedDataResult : SearchCachedCustomResult
        {
            public PrestazioneComplete prestazione;
            public List<PrestazioneComplete> prList;
        }

        /// <summary>
        /// Finds the entry for the code, price list and date, and decides what to fetch. On return,
        /// prList is always a list registered in the cache. An absent key gets a new empty list
        /// added here, so the caller can append the fetched entry.
        /// </summary>
        private SearchCachedDataResult SearchCachedData(string pCodicePrestazione, string priceListCode, string pInvoiceIssuerAnagId, string pCustomerAnagId, string operatorUsername, DateTime? pDate, bool readValues)
        {
            SearchCachedDataResult pResult = new SearchCachedDataResult();

            // Built with GetKey so it matches the key that SearchCachedDefinition looks up.
            string key = GetKey(pCodicePrestazione, priceListCode);

            PrestazioneDefinitionPresent pdp = SearchCachedDefinition(pCodicePrestazione, priceListCode, pDate);
            WriteLog(null, "isDefinitionPresent: " + pdp.DefinitionPresent);

            switch (pdp.DefinitionPresent)
            {
                case PrestazioneDefinitionPresent.DefinitionPresentEnum.differentPeriod:
                    pResult.prList = _prestazioni[key];
                    pResult.prestazione = null;
                    break;
                case PrestazioneDefinitionPresent.DefinitionPresentEnum.yes:
                    pResult.prList = _prestazioni[key];
                    pResult.prestazione = pdp.prestazione;
                    break;
                default:
                    pResult.prList = new List<PrestazioneComplete>();
                    _prestazioni.Add(key, pResult.prList);
                    pResult.prestazione = null;
                    break;
            }

            // A cached entry is checked for missing parts only when values are to be read;
            // otherwise the flags stay none. With no entry, the query asks for calcValues when
            // values are read and basedefinition otherwise. toBeCompleted stays false because a
            // null entry alone already triggers the query.
            if (pResult.prestazione != null)
            {
                if (readValues)
                {
                    SearchCachedCustomResult pRes = SearchCachedCustom(pResult.prestazione, pCustomerAnagId, operatorUsername);
                    pResult.data2Query = pRes.data2Query;
                    pResult.toBeCompleted = pRes.toBeCompleted;
                    WriteLog(HEADER_GetPrestazioneCompleteByII, "SearchCachedCustomResult: (" + pResult.toBeCompleted + ")" + pResult.data2Query);
                }
            }
            else
            {
                //Caso definizione non trovata
                pResult.data2Query = readValues ? PrestazioneCompleteQry.DataToQueryEnum.calcValues : PrestazioneCompleteQry.DataToQueryEnum.basedefinition;
            }

            return pResult;
        }

        /// <summary>
        /// Logs the query, then runs it through the caller's delegate. A customer list becomes one
        /// inner filter per customer, so several customers are fetched in one call. Exceptions pass
        /// straight to the caller.
        /// </summary>
        private ArrayList QueryPrestazioneFromDb(string pCodicePrestazione, string pInvoiceIssuerAnagId, string priceListCode, string pCustomerAnagId, DateTime? pDate, bool readValues, string operatorUsername, PrestazioneCompleteQry.DataToQueryEnum data2Query, PrestazioneComplete prestazione, List<PrestazioneComplete> prList, List<string> customerList)
        {
            PrestazioneCompleteQry qry = new PrestazioneCompleteQry();
            qry.Codice = pCodicePrestazione;
            qry.InvoiceIssuerCode = pInvoiceIssuerAnagId;
            qry.PriceListCode = priceListCode;
            qry.CustomerSubjectTypeAndCode = pCustomerAnagId;
            qry.Date = pDate;
            qry.Operator = operatorUsername;
            qry.ReadValues = readValues;
            qry.DataToQuery = data2Query;
            if(customerList != null)
            {
                foreach (string item in customerList)
                {
                    qry.InnerFilterList.Add(new PrestazioneQry.InnerFilter(item));
                }
            }
            WriteLog(HEADER_QueryPrestazioneFromDb, qry.ToString());
            return _getPrestazioneMethod(_idStudio, _idOperatoreConnesso, qry);
        }

        /// <summary>
        /// Maps a data level to the cumulative set of parts to load. Basic loads the base
        /// definition, calcValues adds calculated values, and customeOperatorCustom adds customer
        /// and operator detail. Any other level gives none.
        /// </summary>
        private PrestazioneCompleteQry.DataToQueryEnum QueryFlag(PrestazioneComplete.GePrestazioneDataLevelEnum dataLevel)
        {
            PrestazioneCompleteQry.DataToQueryEnum flag = PrestazioneCompleteQry.DataToQueryEnum.none;
            switch (dataLevel)
            {
                case PrestazioneComplete.GePrestazioneDataLevelEnum.basic:
                    flag = PrestazioneCompleteQry.DataToQueryEnum.basedefinition;
                    break;
                case PrestazioneComplete.GePrestazioneDataLevelEnum.calcValues:
                    flag = PrestazioneCompleteQry.DataToQueryEnum.basedefinition | PrestazioneCompleteQry.DataToQueryEnum.calcValues;
                    break;
                case PrestazioneComplete.GePrestazioneDataLevelEnum.customeOperatorCustom:
                    flag = PrestazioneCompleteQry.DataToQueryEnum.basedefinition | PrestazioneCompleteQry.DataToQueryEnum.calcValues | PrestazioneCompleteQry.DataToQueryEnum.completeCustomer | PrestazioneCompleteQry.DataToQueryEnum.completeOperator;
                    break;
            }
            return flag;
        }

        /// <summary>
        /// Preloads customer-specific detail for several customers with one query instead of one
        /// per customer. customerList must not be null, and an empty list does nothing.
        /// </summary>
        public void LoadPrestazioneForCustomersByII(PrestazioneComplete.GePrestazioneDataLevelEnum dataLevel, string pInvoiceIssuerAnagId, string pCodicePrestazione, List<string> customerList, string operatorUsername, DateTime? pDate)
        {
            if (customerList.Count > 0)
            {
                List<string> customersToQuery = new List<string>();
                string priceListCode = _manageServiceCodeAndPriceList.GetPriceList(pInvoiceIssuerAnagId, pDate.HasValue ? pDate.Value : DateTime.Now);
                PrestazioneDefinitionPresent pdp = SearchCachedDefinition(pCodicePrestazione, priceListCode, pDate);
                PrestazioneCompleteQry.DataToQueryEnum data2Query = PrestazioneCompleteQry.DataToQueryEnum.none;
                List<PrestazioneComplete> prList = new List<PrestazioneComplete>();
                string key = GetKey(pCodicePrestazione, priceListCode);
                PrestazioneComplete prestazione = null;

                // A query runs below only if customersToQuery is filled. Customers are collected
                // only in the yes branch, for a non-basic level, when the cached entry is not
                // itself at basic level.
                switch (pdp.DefinitionPresent)
                {
                    case PrestazioneDefinitionPresent.DefinitionPresentEnum.differentPeriod:
                        prList = _prestazioni[key];
                        prestazione = null;
                        data2Query = QueryFlag(dataLevel);
                        break;
                    case PrestazioneDefinitionPresent.DefinitionPresentEnum.yes:
                        prList = _prestazioni[key];
                        prestazione = pdp.prestazione;
                        if (dataLevel != PrestazioneComplete.GePrestazioneDataLevelEnum.basic)
                        {
                            // Passing no customer or operator isolates the level check:
                            // toBeCompleted is true only while the cached entry is still basic.
                            SearchCachedCustomResult baseResult = SearchCachedCustom(prestazione, null, null);
                            if (baseResult.toBeCompleted)
                            {
                                data2Query = QueryFlag(dataLevel);
                            }
                            else
                            {
                                // Operator detail is requested once for the whole batch when the
                                // entry lacks it.
                                SearchCachedCustomResult operatorResult = SearchCachedCustom(prestazione, null, operatorUsername);
                                if (operatorResult.toBeCompleted && (operatorResult.data2Query & PrestazioneCompleteQry.DataToQueryEnum.completeOperator) == PrestazioneCompleteQry.DataToQueryEnum.completeOperator)
                                {
                                    data2Query |= PrestazioneCompleteQry.DataToQueryEnum.completeOperator;
                                }
                                SearchCachedCustomResult customerResult;
                                // For example, with customers A, B and C where only B is already
                                // in the entry's Customers, A and C are queried and
                                // completeCustomer is set.
                                foreach (string customer in customerList)
                                {
                                    customerResult = SearchCachedCustom(prestazione, customer, null);
                                    if (customerResult.toBeCompleted && (customerResult.data2Query & PrestazioneCompleteQry.DataToQueryEnum.completeCustomer) == PrestazioneCompleteQry.DataToQueryEnum.completeCustomer)
                                    {
                                        customersToQuery.Add(customer);
                                        data2Query |= PrestazioneCompleteQry.DataToQueryEnum.completeCustomer;
                                    }
                                }
                            }
                        }
                        break;
                    default:
                        prList = new List<PrestazioneComplete>();
                        _prestazioni.Add(key, prList);
                        prestazione = null;
                        break;
                }

                if (customersToQuery.Count > 0)
                {
                    // The customers go in as inner filters rather than as a single customer code.
                    // readValues follows the level, as in GetPrestazioneByII.
                    ArrayList prestazioniList = QueryPrestazioneFromDb(pCodicePrestazione, pInvoiceIssuerAnagId, priceListCode, null, pDate, dataLevel == PrestazioneComplete.GePrestazioneDataLevelEnum.basic ? false : true, operatorUsername, data2Query, null, prList, customersToQuery);
                    // Each returned record is merged into the same cached entry. That entry is
                    // non-null here because customers are only collected when one was found. Each
                    // record's DataLevel overwrites the previous one.
                    foreach (PrestazioneComplete prestazioneFromDb in prestazioniList)
                    {
                        //It is merged the instance.
                        prestazione.DataLevel = prestazioneFromDb.DataLevel;
                        if ((data2Query & PrestazioneCompleteQry.DataToQueryEnum.calcValues) == PrestazioneCompleteQry.DataToQueryEnum.calcValues)
                        {
                            prestazione.CompleteCalcValues(prestazioneFromDb);
                        }
                        if ((data2Query & PrestazioneCompleteQry.DataToQueryEnum.completeCustomer) == PrestazioneCompleteQry.DataToQueryEnum.completeCustomer)
                        {
                            prestazione.CompleteCustomers(prestazioneFromDb);
                        }
                        if ((data2Query & PrestazioneCompleteQry.DataToQueryEnum.completeOperator) == PrestazioneCompleteQry.DataToQueryEnum.completeOperator)
                        {
                            prestazione.CompleteOperators(prestazioneFromDb);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Produces a text dump of the whole cache, one block per cached entry.
        /// </summary>
        public string DumpContent()
        {
            Dump dump = new Dump(_prestazioni);
            return dump.DumpContent();
        }

        /// <summary>
        /// Returns a snapshot of the keys; later cache changes do not alter the returned list.
        /// </summary>
        public List<string> DumpPrestazioneCompleteKeys()
        {
            return new List<string>(_prestazioni.Keys);
        }

        /// <summary>
        /// Returns the cache's own list, not a copy, so changing it changes the cache. An unknown
        /// key gives null.
        /// </summary>
        public List<PrestazioneComplete> DumpPrestazioneComplete(string key)
        {
            if(_prestazioni.ContainsKey(key))
            {
                return _prestazioni[key];
            }
            return null;
        }

        /// <summary>
        /// Holds the live dictionary, so it shows the cache as it is when DumpContent runs.
        /// </summary>
        private class Dump
        {
            private Dictionary<string, List<PrestazioneComplete>> _prestazioni;

            public Dump(Dictionary<string, List<PrestazioneComplete>> prestazioni)
            {
                _prestazioni = prestazioni;
            }

            public string DumpContent()
            {
                StringBuilder builder = new StringBuilder();
                List<PrestazioneComplete> pList;
                // Keys whose list is empty produce no output.
                foreach (string key in _prestazioni.Keys)
                {
                    pList = _prestazioni[key];
                    foreach (PrestazioneComplete pComplete in pList)
                    {
                        builder.AppendLine("===============================");
                        builder.AppendLine(key);
                        builder.AppendLine("-------------------------------");
                        builder.AppendLine(pComplete.ToString());
                        builder.AppendLine("===============================");
                    }
                }
                return builder.ToString();
            }
        }
    }
}
