/*
 * Holds in-memory lookup caches around server calls passed in as delegates, a helper that puts
 * reference links in chain order, and serializable property holders for queries, export settings
 * and phone numbers. ReferenceList collects links one at a time, in any order, and arranges them
 * into a chain starting at a known bottom id. ManagePracticeInvoiceIssuer, ServiceCodeCache,
 * ManageEcoData and ManagePracticeXCustomer each store delegate results in dictionaries keyed by
 * their inputs, so a repeated lookup on the same instance does not call the delegate again. The
 * caches live as long as their instance and are never emptied by the code here. The remaining
 * classes are plain property bags, and PhoneNumber also formats its parts with a separator.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using System.Xml.Serialization;
using VALLAREX.DataAccess;
using VALLAREX.Utils;
using VALLAREX.Utils.Trace;
using Microsoft.Win32;
using VALLAREX.Cosmo.Interop.Plugins;

namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Puts Reference links into a chain held in InChain, with the link whose Id is BottomId at
    /// index 0 and each later link reached through the previous link's AncestorId. Links that
    /// cannot be attached yet wait in NotInChain and are retried whenever a link is placed.
    /// </summary>
    [Serializable]
    public class ReferenceList
    {
        /// <summary>
        /// One edge of the chain, from a child Id to its AncestorId.
        /// </summary>
        [Serializable]
        public class Reference
        {
            public BaseIdStructure Id;
            public BaseIdStructure AncestorId;

            public Reference(BaseIdStructure ancestorId, BaseIdStructure id)
            {
                Id = id;
                AncestorId = ancestorId;
            }
        }

        public BaseIdStructure AncestorId;
        public BaseIdStructure BottomId;
        /// <summary>
        /// Ordered bottom first: in a well-formed chain, the AncestorId of element i equals the Id
        /// of element i+1.
        /// </summary>
        public List<Reference> InChain = new List<Reference>();
        /// <summary>
        /// Links whose neighbours are not in the chain yet; InsertRef moves them into InChain once
        /// they can be attached.
        /// </summary>
        public List<Reference> NotInChain = new List<Reference>();

        public ReferenceList(BaseIdStructure ancestorId, BaseIdStructure bottomId)
        {
            AncestorId = ancestorId;
            BottomId = bottomId;
        }

        /// <summary>
        /// Returns the index at which f belongs in InChain, or -1 if it does not touch the chain
        /// yet. The bottom link always goes to index 0. Any other link goes just after an element
        /// whose ancestor is f, or just before an element that is f's ancestor, and the first match
        /// wins. Example: BottomId A, InChain [A-&gt;B], f = B-&gt;C: the AncestorId B of element 0
        /// equals f.Id, so pos = 1. With InChain empty and f not the bottom link, the result is -1.
        /// </summary>
        int InsertRef0(Reference f)
        {
            int pos = -1;
            // The bottom link is placed at the front whatever the chain already holds.
            if (f.Id.Equal(BottomId))
            {
                pos = 0;
            }
            else
            {
                for (int i = 0; i < InChain.Count; ++i)
                {
                    Reference r = InChain[i];
                    if (r.AncestorId.Equal(f.Id))
                    {
                        pos = i + 1;
                        break;
                    }
                    else if (f.AncestorId.Equal(r.Id))
                    {
                        pos = i;
                        break;
                    }
                }
            }
            return pos;
        }

        /// <summary>
        /// Places f if it attaches and then drains NotInChain, because every placed link can make
        /// waiting links attachable. Example: BottomId A. Inserting B-&gt;C first parks it, since
        /// the chain is empty. Inserting A-&gt;B then puts it at 0, and the retry loop finds
        /// B-&gt;C at position 1. Waiting links are retried only when f itself was placed; a parked
        /// f triggers no retry.
        /// </summary>
        public void InsertRef(Reference f)
        {
            int pos = InsertRef0(f);
            if (pos >= 0)
            {
                InChain.Insert(pos, f);
                // Set when the last pass placed a link. The loop stops after a full pass that
                // places nothing, or when nothing is left waiting.
                bool prev = true;
                while (NotInChain.Count > 0 && prev)
                {
                    prev = false;
                    for (int i = 0; i < NotInChain.Count; ++i)
                    {
                        pos = InsertRef0(NotInChain[i]);
                        if (pos >= 0)
                        {
                            Reference r = NotInChain[i];
                            // Removing shifts the later indexes of NotInChain, so the scan must
                            // not go on from i.
                            NotInChain.Remove(r);
                            InChain.Insert(pos, r);
                            prev = true;
                            // Restart the scan from the start, because the link just placed may
                            // let an earlier waiting link attach.
                            break;
                        }
                    }
                }
            }
            else
            {
                NotInChain.Add(f);
            }
        }

        /// <summary>
        /// True only when the chain is non-empty, AncestorId is set, the first link's Id is
        /// BottomId and the last link's Id equals AncestorId. Waiting links in NotInChain do not
        /// affect the result.
        /// </summary>
        public bool Check()
        {
            bool ret = false;
            if (AncestorId != null && InChain.Count > 0)
            {
                ret = InChain[0].Id.Equal(BottomId) && InChain[InChain.Count - 1].Id.Equal(AncestorId);
            }
            return ret;
        }

        /// <summary>
        /// Lists the Id of every link bottom first, then adds the top link's AncestorId, so n links
        /// give n+1 ids. Example: [A-&gt;B, B-&gt;C] gives A, B, C. An empty chain gives an empty
        /// list.
        /// </summary>
        public List<BaseIdStructure> GetChainIdList()
        {
            List<BaseIdStructure> chain = new List<BaseIdStructure>();
            if (InChain.Count > 0)
            {
                foreach (Reference r in InChain)
                {
                    chain.Add(r.Id);
                }
                chain.Add(InChain[InChain.Count - 1].AncestorId);
            }
            return chain;
        }

        /// <summary>
        /// Same walk as GetChainIdList, but collects PracticeTemplateId cast to int for each id, so
        /// n links give n+1 values.
        /// </summary>
        public List<int> GetChainTemplateIdList()
        {
            List<int> chain = new List<int>();
            if (InChain.Count > 0)
            {
                foreach (Reference r in InChain)
                {
                    chain.Add((int) r.Id.PracticeTemplateId);
                }
                chain.Add((int) InChain[InChain.Count - 1].AncestorId.PracticeTemplateId);
            }
            return chain;
        }
    }

    /// <summary>
    /// Query parameters for a template version reference tree: an Id and an optional limit for the
    /// first level.
    /// </summary>
    [Serializable]
    public class TemplateVersionReferenceTreeQry : ICloneable
    {
        int _id;
        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// The optional limit goes through a NullableInt wrapper, which Clone replaces with a new
        /// instance.
        /// </summary>
        NullableInt _levelLimit = new NullableInt();
        public int? FirstLevelLimit
        {
            get { return _levelLimit.Get(); }
            set { _levelLimit.Set(value); }
        }

        ///<summary>
        ///Metodo per effettuare la deep copy dell'istanza
        ///corrente
        ///</summary>
        /// <returns>Deep copy della istanza</returns>
        public object Clone()
        {
            // MemberwiseClone copies _id. The copy then gets a new NullableInt holding the same
            // value, so the original and the copy do not share the wrapper object.
            TemplateVersionReferenceTreeQry oCopy = (TemplateVersionReferenceTreeQry)MemberwiseClone();
            oCopy._levelLimit = new NullableInt();
            oCopy._levelLimit.Set(_levelLimit.Get());

            return oCopy;
        }
    }

    /// <summary>
    /// Finds the invoice issuer id for a practice by asking the structure delegate for that
    /// practice at practice level, with the pIdSoggettoFatturante dynamic field requested. Each
    /// answer is kept per practice id for the life of the instance.
    /// </summary>
    public class ManagePracticeInvoiceIssuer
    {
        string _studioId;
        string _operatorUsername;
        /// <summary>
        /// Practice id to issuer id. A null issuer read from the practice is stored as well, so it
        /// is not fetched again.
        /// </summary>
        Dictionary<int, string> _invoiceIssuer4Practice = new Dictionary<int, string>();
        GetStrutturaDelegate _getStruttura;
        public delegate Struttura GetStrutturaDelegate(string studioId, string operatorUsername, StrutturaQry qry);

        public ManagePracticeInvoiceIssuer(string studioId, string operatorUsername, GetStrutturaDelegate getStruttura)
        {
            _studioId = studioId;
            _operatorUsername = operatorUsername;
            _getStruttura = getStruttura;
        }

        /// <summary>
        /// A cached practice returns at once, even when the stored value is null. On a miss, if the
        /// delegate returns no structure or the structure has no such practice, the method returns
        /// null and stores nothing, so the next call asks the delegate again.
        /// </summary>
        public string GetInvoiceIssuer(int practiceId)
        {
            string invoiceIssuerId = null;
            if (_invoiceIssuer4Practice.ContainsKey(practiceId))
            {
                invoiceIssuerId = _invoiceIssuer4Practice[practiceId];
            }
            else
            {
                StrutturaQry qry = new StrutturaQry();
                qry.Livello = PianificazioneQry.LivelloEnum.pratica;
                qry.DynamicFields.Add(StrutturaQry.DynamicFieldEnum.pIdSoggettoFatturante);
                qry.IdPratica = practiceId;
                Struttura livelliStruttura = _getStruttura.Invoke(_studioId, _operatorUsername, qry);
                if (livelliStruttura != null)
                {
                    Struttura.Pratica pratica = livelliStruttura.PraticaGet(practiceId);
                    if (pratica != null)
                    {
                        invoiceIssuerId = (string)pratica.DynamicFields[StrutturaQry.DynamicFieldEnum.pIdSoggettoFatturante];
                        // Add cannot hit a duplicate key here, because this branch runs only when
                        // practiceId was absent.
                        _invoiceIssuer4Practice.Add(practiceId, invoiceIssuerId);
                    }
                }
            }
            return invoiceIssuerId;
        }
    }

    /// <summary>
    /// Caches Prestazione records by service code under three key shapes: general by invoice
    /// issuer, per customer by invoice issuer, and general by price list. Misses are loaded through
    /// the delegate. Results not found on the server are not cached, so they are queried again on
    /// each lookup.
    /// </summary>
    public class ServiceCodeCache
    {
        public delegate ArrayList GetPrestazioneDelegate(string studioId, string operatorUsername, PrestazioneQry qrypres);

        const string NULLCUSTOMER = "?????";
        string _studioId;
        string _operatorUsername;
        GetPrestazioneDelegate _getPrestazione;
        /// <summary>
        /// Holds both general invoice-issuer keys and price-list keys. The $II$ and $PL$ prefixes
        /// keep the two kinds apart in this one dictionary.
        /// </summary>
        Dictionary<string, Prestazione> _prestGen = new Dictionary<string, Prestazione>();
        /// <summary>
        /// Customer-specific entries, keyed by invoice issuer, customer and code.
        /// </summary>
        Dictionary<string, Prestazione> _prestPers = new Dictionary<string, Prestazione>();

        public ServiceCodeCache(string studioId, string operatorUsername, GetPrestazioneDelegate getPrestazione)
        {
            _studioId = studioId;
            _operatorUsername = operatorUsername;
            _getPrestazione = getPrestazione;
        }

        /// <summary>
        /// Seeds the cache with a known record and overwrites any entry under the same key. A null
        /// or empty customer stores it as the general entry for the issuer, and any other customer
        /// stores it as a customer entry. A null record, or a record with a null code, is ignored.
        /// Any exception is traced and rethrown.
        /// </summary>
        public void AddPrest(string pInvoiceIssuer, string pClienteId, Prestazione pPrestazione)
        {
            using (TraceContext t = new TraceContext())
            {
                try
                {
                    if (pPrestazione != null && pPrestazione.CodicePrestazione != null)
                    {
                        if (string.IsNullOrEmpty(pClienteId))
                        {
                            string key = GetPrestKeyGenByII(pInvoiceIssuer, pPrestazione.CodicePrestazione);
                            // Removing first gives overwrite behaviour, because Dictionary.Add
                            // throws on an existing key.
                            if (_prestGen.ContainsKey(key))
                            {
                                _prestGen.Remove(key);
                            }
                            _prestGen.Add(key, pPrestazione);
                        }
                        else
                        {
                            string key = GetPrestKeyPersByII(pInvoiceIssuer, pClienteId, pPrestazione.CodicePrestazione);
                            if (_prestPers.ContainsKey(key))
                            {
                                _prestPers.Remove(key);
                            }
                            _prestPers.Add(key, pPrestazione);
                        }
                    }
                }
                catch (Exception e)
                {
                    t.TraceError(e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Passes a null customer, so only the general cache and the general server query are used.
        /// </summary>
        public Prestazione GetServiceCodeByInvoiceIssuer(string pInvoiceIssuer, string pCodPrest)
        {
            return GetServiceCodeByInvoiceIssuerCustomer(pInvoiceIssuer, null, pCodPrest);
        }

        /// <summary>
        /// Returns null without a query when the code is null or empty. Otherwise it returns the
        /// cached price-list entry or loads it. Exceptions are traced and rethrown.
        /// </summary>
        public Prestazione GetServiceCodeByPriceList(string priceListCode, string pCodPrest)
        {
            using (TraceContext t = new TraceContext())
            {
                Prestazione ret = null;
                try
                {
                    if (!string.IsNullOrEmpty(pCodPrest))
                    {
                        string key = GetPrestKeyGenByPL(priceListCode, pCodPrest);
                        if (!_prestGen.ContainsKey(key))
                        {
                            ret = LoadServiceCodeFromServerByPriceList(priceListCode, pCodPrest);
                        }
                        else
                        {
                            ret = _prestGen[key];
                        }
                    }
                }
                catch (Exception e)
                {
                    t.TraceError(e);
                    throw;
                }
                return ret;
            }
        }

        /// <summary>
        /// Queries by code and price list and takes the first record returned. It caches that
        /// record under the same key that GetServiceCodeByPriceList checks, so the next lookup
        /// hits. Add relies on the caller having found the key absent. An empty or null result
        /// returns null and caches nothing.
        /// </summary>
        private Prestazione LoadServiceCodeFromServerByPriceList(string priceListCode, string pCode)
        {
            Prestazione ret = null;
            using (TraceContext t = new TraceContext())
            {
                try
                {
                    PrestazioneQry qrypres = new PrestazioneQry();
                    qrypres.Codice = pCode;
                    qrypres.PriceListCode = priceListCode;
                    ArrayList prestList = _getPrestazione.Invoke(_studioId, _operatorUsername, qrypres);
                    if (prestList != null && prestList.Count > 0)
                    {
                        ret = (Prestazione)prestList[0];
                        _prestGen.Add(GetPrestKeyGenByPL(priceListCode, pCode), ret);
                    }
                }
                catch (Exception e)
                {
                    t.TraceError(e);
                    throw;
                }
            }
            return ret;
        }

        /// <summary>
        /// Looks up a service code for an invoice issuer, using the customer-specific cache when a
        /// customer is given and the general cache otherwise. A miss in either cache is loaded from
        /// the server. A null or empty code returns null. Exceptions are traced and rethrown.
        /// </summary>
        public Prestazione GetServiceCodeByInvoiceIssuerCustomer(string pInvoiceIssuer, string pClienteId, string pCodPrest)
        {
            using (TraceContext t = new TraceContext())
            {
                Prestazione ret = null;
                try
                {
                    if (!string.IsNullOrEmpty(pCodPrest))
                    {
                        // Normalises an empty string to null, so "" and null both take the general
                        // path and share the same keys.
                        string customer = string.IsNullOrEmpty(pClienteId) ? null : pClienteId;

                        if (customer == null)
                        {
                            string key = GetPrestKeyGenByII(pInvoiceIssuer, pCodPrest);
                            if (!_prestGen.ContainsKey(key))
                            {
                                ret = LoadServiceCodeFromServerByInvoiceIssuer(pInvoiceIssuer, customer, pCodPrest);
                            }
                            else
                            {
                                ret = _prestGen[key];
                            }
                        }
                        else
                        {
                            string key = GetPrestKeyPersByII(pInvoiceIssuer, customer, pCodPrest);
                            if (!_prestPers.ContainsKey(key))
                            {
                                ret = LoadServiceCodeFromServerByInvoiceIssuer(pInvoiceIssuer, customer, pCodPrest);
                            }
                            else
                            {
                                ret = _prestPers[key];
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    t.TraceError(e);
                    throw;
                }
                return ret;
            }
        }

        /// <summary>
        /// Builds the server query, adding the customer filter only for a customer lookup, and
        /// keeps the first record. It stores that record under the key the caller checked, so
        /// general and customer results never mix. With no result it returns null and caches
        /// nothing.
        /// </summary>
        private Prestazione LoadServiceCodeFromServerByInvoiceIssuer(string pInvoiceIssuer, string pCustomer, string pCode)
        {
            using (TraceContext t = new TraceContext())
            {
                Prestazione ret = null;
                try
                {
                    bool pers = !string.IsNullOrEmpty(pCustomer);
                    PrestazioneQry qrypres = new PrestazioneQry();
                    if (pers)
                    {
                        qrypres.CustomerSubjectTypeAndCode = pCustomer;
                    }
                    qrypres.Codice = pCode;
                    qrypres.InvoiceIssuerCode = pInvoiceIssuer;
                    ArrayList prestList = _getPrestazione.Invoke(_studioId, _operatorUsername, qrypres);
                    if (prestList != null && prestList.Count > 0)
                    {
                        ret = (Prestazione)prestList[0];
                        if (pers)
                        {
                            _prestPers.Add(GetPrestKeyPersByII(pInvoiceIssuer, pCustomer, pCode), ret);
                        }
                        else
                        {
                            _prestGen.Add(GetPrestKeyGenByII(pInvoiceIssuer, pCode), ret);
                        }
                    }
                }
                catch (Exception e)
                {
                    t.TraceError(e);
                    throw;
                }
                return ret;
            }
        }

        /// <summary>
        /// Example: issuer "X" and code "P1" give "$II$X$II$P1". A null part concatenates as an
        /// empty string, so issuer null gives "$II$$II$P1".
        /// </summary>
        private string GetPrestKeyGenByII(string pInvoiceIssuer, string pCode)
        {
            return "$II$" + pInvoiceIssuer + "$II$" + pCode;
        }

        /// <summary>
        /// Example: issuer "X", customer "C" and code "P1" give "$II$X$II$C$II$P1". The extra
        /// segment keeps these keys apart from general ones even in a shared map.
        /// </summary>
        private string GetPrestKeyPersByII(string pInvoiceIssuer, string pCustomer, string pCode)
        {
            return "$II$" + pInvoiceIssuer + "$II$" + pCustomer + "$II$" + pCode;
        }

        /// <summary>
        /// Example: price list "L" and code "P1" give "$PL$L$PL$P1". The $PL$ prefix keeps these
        /// keys apart from $II$ keys in _prestGen.
        /// </summary>
        private string GetPrestKeyGenByPL(string priceListCode, string pCode)
        {
            return "$PL$" + priceListCode + "$PL$" + pCode;
        }
    }

    /// <summary>
    /// Resolves an operator's hourly cost and revenue. A rate set on the practice wins; otherwise
    /// the operator's dated rate is used. Practice rates are cached per username and practice,
    /// operator rates per username and date.
    /// </summary>
    public class ManageEcoData
    {
        string _studioId;
        GetDatiEconomiciOperatoreDelegate _getDatiEconomiciOperatore;
        DatiEconomiciPraticaGetDelegate _datiEconomiciPraticaGet;
        /// <summary>
        /// Operator rate lists keyed by username + "$" + date.Ticks, so two dates differing only in
        /// time of day are cached and fetched separately.
        /// </summary>
        Dictionary<string, DatiEconomiciOperatoreList> _datiOperatoreList = new Dictionary<string, DatiEconomiciOperatoreList>();
        /// <summary>
        /// Username to practice id to practice rate. A null rate from the delegate is stored too,
        /// so a practice without its own rate is not fetched again.
        /// </summary>
        Dictionary<string, Dictionary<int, DatiEconomiciOperatorePratica>> _datiPratica = new Dictionary<string, Dictionary<int,DatiEconomiciOperatorePratica>>();

        public ManageEcoData(
            string studioId, 
            DatiEconomiciPraticaGetDelegate datiEconomiciPraticaGet,
            GetDatiEconomiciOperatoreDelegate getDatiEconomiciOperatore)
        {
            _studioId = studioId;
            _datiEconomiciPraticaGet = datiEconomiciPraticaGet;
            _getDatiEconomiciOperatore = getDatiEconomiciOperatore;
        }

        /// <summary>
        /// Result of GetEconomicData. Source records which path supplied Cost and Revenue; undef is
        /// only the default of a new instance, and GetEconomicData always sets one of the other two
        /// values.
        /// </summary>
        public class EcoData
        {
            public enum SourceEnum
            {
                undef,
                practice,
                operatorUsername
            }
            public decimal Cost;
            public decimal Revenue;
            public SourceEnum Source;
        }

        public delegate DatiEconomiciOperatorePratica DatiEconomiciPraticaGetDelegate(string studioId, string username, int practiceId);
        public delegate DatiEconomiciOperatoreList GetDatiEconomiciOperatoreDelegate(string _studioId, DatiEconomiciOperatoreQuery qry);

        /// <summary>
        /// Returns null when neither a practice rate nor an operator rate for the date is found.
        /// With practiceId null, the practice step is skipped entirely.
        /// </summary>
        public EcoData GetEconomicData(string username, DateTime date, int? practiceId)
        {
            EcoData datiEconomici = null;
            if (practiceId != null)
            {
                DatiEconomiciOperatorePratica practiceRate;
                // The first practice lookup for a username creates that user's inner dictionary
                // and fetches the rate in the same step.
                if (!_datiPratica.ContainsKey(username))
                {
                    Dictionary<int, DatiEconomiciOperatorePratica> dict = new Dictionary<int,DatiEconomiciOperatorePratica>();
                    _datiPratica.Add(username, dict);
                    practiceRate = _datiEconomiciPraticaGet(_studioId, username, (int)practiceId);
                    dict.Add((int) practiceId, practiceRate);
                }
                else
                {
                    Dictionary<int, DatiEconomiciOperatorePratica> dict = _datiPratica[username];
                    if (!dict.ContainsKey((int) practiceId))
                    {
                        practiceRate = _datiEconomiciPraticaGet(_studioId, username, (int)practiceId);
                        dict.Add((int)practiceId, practiceRate);
                    }
                    else
                    {
                        practiceRate = dict[(int)practiceId];
                    }
                }
                // A null practice rate leaves datiEconomici null, so the operator rate below is
                // used instead.
                if (practiceRate != null)
                {
                    datiEconomici = new EcoData();
                    datiEconomici.Source = EcoData.SourceEnum.practice;
                    datiEconomici.Cost = practiceRate.CostoOrario;
                    datiEconomici.Revenue = practiceRate.RicavoOrario;
                }
            }

            if (datiEconomici == null)
            {
                DatiEconomiciOperatoreList datiOperatoreList = null;
                string operatorKey = username + "$" + date.Ticks;
                if (_datiOperatoreList.ContainsKey(operatorKey))
                {
                    datiOperatoreList = _datiOperatoreList[operatorKey];
                }
                else
                {
                    // The operator list is fetched once per username and date, and cached under
                    // that pair so each date searches a list fetched for it.
                    DatiEconomiciOperatoreQuery qryDatiEconomici = new DatiEconomiciOperatoreQuery();
                    qryDatiEconomici.Username = username;
                    qryDatiEconomici.DataDa = date;
                    qryDatiEconomici.DataA = date;
                    // The query covers the single day date to date. Whatever the delegate returns
                    // is cached, so the delegate is not called again for the same username and
                    // ticks.
                    datiOperatoreList = _getDatiEconomiciOperatore(_studioId, qryDatiEconomici);
                    _datiOperatoreList.Add(operatorKey, datiOperatoreList);
                }
                // Searches the cached list with the same date. A null item leaves the result null,
                // which the method returns.
                DatiEconomiciOperatoreItem rate = datiOperatoreList.Find(date);
                if (rate != null)
                {
                    datiEconomici = new EcoData();
                    datiEconomici.Source = EcoData.SourceEnum.operatorUsername;
                    datiEconomici.Cost = rate.CostoOrario;
                    datiEconomici.Revenue = rate.RicavoOrario;
                }
            }

            return datiEconomici;
        }
    }

    /// <summary>
    /// Maps practice ids to customer ids through the delegate and keeps each mapping in
    /// CustomerPractice. Validity flags per customer are kept in ValidCustomer.
    /// </summary>
    public class ManagePracticeXCustomer
    {
        public delegate PracticeXCustomer PracticeXCustomerGetDelegate(string studioId, string operatorUsername, ArrayList practiceId, bool checkCustomerValidity, long date);
        string _studioId;
        string _operatorUsername;
        PracticeXCustomerGetDelegate _practiceXCustomerGet;

        /// <summary>
        /// Practice id to customer id, filled by CustomerGet and also writable by callers because
        /// it is public.
        /// </summary>
        public Dictionary<int, string> CustomerPractice = new Dictionary<int, string>();
        /// <summary>
        /// Customer id to a validity flag. The shown methods only read it, in IsValid.
        /// </summary>
        public Dictionary<string, bool> ValidCustomer = new Dictionary<string, bool>();

        public ManagePracticeXCustomer(string studioId, string operatorUsername, PracticeXCustomerGetDelegate practiceXCustomerGet)
        {
            _studioId = studioId;
            _operatorUsername = operatorUsername;
            _practiceXCustomerGet = practiceXCustomerGet;
        }

        /// <summary>
        /// Throws KeyNotFoundException unless the practice is already in CustomerPractice and its
        /// customer is in ValidCustomer, so the mapping must be loaded and the flag set before this
        /// call.
        /// </summary>
        public bool IsValid(int practiceId)
        {
            return ValidCustomer[CustomerPractice[practiceId]];
        }

        /// <summary>
        /// On a miss, asks the delegate for this single practice with checkCustomerValidity false
        /// and date 0, then adds every pair in the reply. The final indexer throws
        /// KeyNotFoundException if the reply did not contain practiceId.
        /// </summary>
        public string CustomerGet(int practiceId)
        {
            if (!CustomerPractice.ContainsKey(practiceId))
            {
                ArrayList qryPracticeIdList = new ArrayList();
                qryPracticeIdList.Add(practiceId);
                PracticeXCustomer prclist = _practiceXCustomerGet.Invoke(_studioId, _operatorUsername, qryPracticeIdList, false, 0);
                foreach(int id in prclist.CustomerPracticeKeys)
                {
                    CustomerPractice.Add(id, prclist.CustomerPracticeGet(id));
                }
            }
            return CustomerPractice[practiceId];
        }
    }

    /// <summary>
    /// One saved query entry: a checked flag, code, description, export type, an optional date and
    /// the sort field and direction.
    /// </summary>
    [Serializable]
    public class Query
    {
        bool _Checked;
        public bool Checked
        {
            get { return _Checked; }
            set { _Checked = value; }
        }

        string _CodiceQuery;
        public string CodiceQuery
        {
            get { return _CodiceQuery; }
            set { _CodiceQuery = value; }
        }

        string _DescrizioneQuery;
        public string DescrizioneQuery
        {
            get { return _DescrizioneQuery; }
            set { _DescrizioneQuery = value; }
        }

        TipoEsportazioneQuery _TipoEsportazione;
        public TipoEsportazioneQuery TipoEsportazione
        {
            get { return _TipoEsportazione; }
            set { _TipoEsportazione = value; }
        }

        /// <summary>
        /// The optional date goes through a NullableDatetime wrapper behind a DateTime? property.
        /// </summary>
        NullableDatetime _Data = new NullableDatetime();
        public DateTime? Data
        {
            get { return _Data.Get(); }
            set { _Data.Set(value); }
        }

        string _Ordinamento;
        public string Ordinamento
        {
            get { return _Ordinamento; }
            set { _Ordinamento = value; }
        }

        TipoOrdinamentoQuery _TipoOrdinamento;
        public TipoOrdinamentoQuery TipoOrdinamento
        {
            get { return _TipoOrdinamento; }
            set { _TipoOrdinamento = value; }
        }
    }

    /// <summary>
    /// Id and text pair for a repeated-data display option.
    /// </summary>
    [Serializable]
    public class EsposizioneDatiRipetuti
    {
        string _IdEsposizioneDati;
        public string IdEsposizioneDati
        {
            get { return _IdEsposizioneDati; }
            set { _IdEsposizioneDati = value; }
        }

        string _EsposizioneDati;
        public string EsposizioneDati
        {
            get { return _EsposizioneDati; }
            set { _EsposizioneDati = value; }
        }
    }

    /// <summary>
    /// Id and text pair for a field header option.
    /// </summary>
    [Serializable]
    public class IntestazioneCampi
    {
        string _IdIntestazioneCampi;
        public string IdIntestazioneCampi
        {
            get { return _IdIntestazioneCampi; }
            set { _IdIntestazioneCampi = value; }
        }

        string _Intestazione;
        public string Intestazione
        {
            get { return _Intestazione; }
            set { _Intestazione = value; }
        }
    }

    /// <summary>
    /// Id and text pair for a field separator option.
    /// </summary>
    [Serializable]
    public class SeparatoriCampi
    {
        string _IdSeparatoreCampi;
        public string IdSeparatoreCampi
        {
            get { return _IdSeparatoreCampi; }
            set { _IdSeparatoreCampi = value; }
        }

        string _Separatore;
        public string Separatore
        {
            get { return _Separatore; }
            set { _Separatore = value; }
        }
    }

    /// <summary>
    /// Id and text pair for a general format option.
    /// </summary>
    [Serializable]
    public class FormatoGeneralita
    {
        string _IdFormato;
        public string IdFormato
        {
            get { return _IdFormato; }
            set { _IdFormato = value; }
        }

        string _Formato;
        public string Formato
        {
            get { return _Formato; }
            set { _Formato = value; }
        }
    }

    /// <summary>
    /// Id and text pair for a data treatment option.
    /// </summary>
    [Serializable]
    public class Trattamento
    {
        string _IdTrattamentoDati;
        public string IdTrattamentoDati
        {
            get { return _IdTrattamentoDati; }
            set { _IdTrattamentoDati = value; }
        }

        string _TrattamentoDati;
        public string TrattamentoDati
        {
            get { return _TrattamentoDati; }
            set { _TrattamentoDati = value; }
        }
    }

    /// <summary>
    /// Holds the option ids chosen from the lists above, linked through the matching Id properties,
    /// plus the export file name and the template name.
    /// </summary>
    [Serializable]
    public class GeneralitaQuery
    {
        string _IdFormato;
        public string IdFormato
        {
            get { return _IdFormato; }
            set { _IdFormato = value; }
        }

        string _IdTrattamentoDati;
        public string IdTrattamentoDati
        {
            get { return _IdTrattamentoDati; }
            set { _IdTrattamentoDati = value; }
        }

        string _IdIntestazioneCampi;
        public string IdIntestazioneCampi
        {
            get { return _IdIntestazioneCampi; }
            set { _IdIntestazioneCampi = value; }
        }

        string _IdSeparatoreCampi;
        public string IdSeparatoreCampi
        {
            get { return _IdSeparatoreCampi; }
            set { _IdSeparatoreCampi = value; }
        }

        string _IdEsposizioneDati;
        public string IdEsposizioneDati
        {
            get { return _IdEsposizioneDati; }
            set { _IdEsposizioneDati = value; }
        }

        string _NomeFileEsportazione;
        public string NomeFileEsportazione
        {
            get { return _NomeFileEsportazione; }
            set { _NomeFileEsportazione = value; }
        }

        string _NomeModello;
        public string NomeModello
        {
            get { return _NomeModello; }
            set { _NomeModello = value; }
        }
    }

    /// <summary>
    /// Holds the And/Or connector as a string, the same value Campi.And_Or holds.
    /// </summary>
    [Serializable]
    public class TipiAndOr
    {
        string _And_Or;
        public string And_Or
        {
            get { return _And_Or; }
            set { _And_Or = value; }
        }
    }

    /// <summary>
    /// Id and text pair for a first-criterion type, referenced by Campi.IdTipoCriterio1.
    /// </summary>
    [Serializable]
    public class TipiCriteri1
    {
        string _IdTipoCriterio1;
        public string IdTipoCriterio1
        {
            get { return _IdTipoCriterio1; }
            set { _IdTipoCriterio1 = value; }
        }

        string _TipoCriterio;
        public string TipoCriterio
        {
            get { return _TipoCriterio; }
            set { _TipoCriterio = value; }
        }
    }

    /// <summary>
    /// Id and text pair for a second-criterion type, referenced by Campi.IdTipoCriterio2.
    /// </summary>
    [Serializable]
    public class TipiCriteri2
    {
        string _IdTipoCriterio2;
        public string IdTipoCriterio2
        {
            get { return _IdTipoCriterio2; }
            set { _IdTipoCriterio2 = value; }
        }

        string _TipoCriterio;
        public string TipoCriterio
        {
            get { return _TipoCriterio; }
            set { _TipoCriterio = value; }
        }
    }

    /// <summary>
    /// Id and text pair for a format, referenced by Campi.IdFormato.
    /// </summary>
    [Serializable]
    public class Formati
    {
        string _IdFormato;
        public string IdFormato
        {
            get { return _IdFormato; }
            set { _IdFormato = value; }
        }

        string _Formato;
        public string Formato
        {
            get { return _Formato; }
            set { _Formato = value; }
        }
    }

    /// <summary>
    /// One field row: topic, table, field, format id and length as a string, plus two criteria,
    /// each with a type id and value, joined by And_Or.
    /// </summary>
    [Serializable]
    public class Campi
    {
        string _Argomento;
        public string Argomento
        {
            get { return _Argomento; }
            set { _Argomento = value; }
        }

        string _Tabella;
        public string Tabella
        {
            get { return _Tabella; }
            set { _Tabella = value; }
        }

        string _Campo;
        public string Campo
        {
            get { return _Campo; }
            set { _Campo = value; }
        }

        string _IdFormato;
        public string IdFormato
        {
            get { return _IdFormato; }
            set { _IdFormato = value; }
        }

        string _Lunghezza;
        public string Lunghezza
        {
            get { return _Lunghezza; }
            set { _Lunghezza = value; }
        }

        string _IdTipoCriterio1;
        public string IdTipoCriterio1
        {
            get { return _IdTipoCriterio1; }
            set { _IdTipoCriterio1 = value; }
        }

        string _Criterio1;
        public string Criterio1
        {
            get { return _Criterio1; }
            set { _Criterio1 = value; }
        }

        string _And_Or;
        public string And_Or
        {
            get { return _And_Or; }
            set { _And_Or = value; }
        }

        string _IdTipoCriterio2;
        public string IdTipoCriterio2
        {
            get { return _IdTipoCriterio2; }
            set { _IdTipoCriterio2 = value; }
        }

        string _Criterio2;
        public string Criterio2
        {
            get { return _Criterio2; }
            set { _Criterio2 = value; }
        }
    }

    /// <summary>
    /// A phone number kept either whole in Number or split into international prefix, national
    /// prefix and number, with Format recording which form was used.
    /// </summary>
    [Serializable]
    public class PhoneNumber
    {
        string _intprefix;
        string _natprefix;
        string _number;
        /// <summary>
        /// Defaults to joined, which is also what the parameterless constructor leaves in place.
        /// </summary>
        FormatEnum _format = FormatEnum.joined;

        public enum FormatEnum
        {
            splitted,
            joined
        }

        public PhoneNumber()
        {
        }

        /// <summary>
        /// The whole number goes into Number, and both prefixes stay null.
        /// </summary>
        public PhoneNumber(string pJoinedNumber)
        {
            _format = FormatEnum.joined;
            _number = pJoinedNumber;
        }

        public PhoneNumber(string pIntPrefix, string pNatPrefix, string pNumber)
        {
            _format = FormatEnum.splitted;
            _intprefix = pIntPrefix;
            _natprefix = pNatPrefix;
            _number = pNumber;
        }

        /// <summary>
        /// Only a flag: ToString ignores it and prints whichever parts are set, so changing it does
        /// not change the output.
        /// </summary>
        public FormatEnum Format
        {
            get { return _format; }
            set { _format = value; }
        }

        public string IntPrefix
        {
            get { return _intprefix; }
            set { _intprefix = value; }
        }

        public string NatPrefix
        {
            get { return _natprefix; }
            set { _natprefix = value; }
        }

        public string Number
        {
            get { return _number; }
            set { _number = value; }
        }

        /// <summary>
        /// Uses a single space as the separator.
        /// </summary>
        public override string ToString()
        {
            return ToString(null);
        }

        /// <summary>
        /// Joins the parts that are set, in the order international prefix, national prefix,
        /// number, skipping null or empty ones, and puts the separator only between parts that
        /// appear. Example: "+1", "02", "1234" with "-" gives "+1-02-1234". Only IntPrefix "+1" and
        /// Number "1234" with the default separator gives "+1 1234". With nothing set the result is
        /// "". A null pSep becomes one space, while "" joins the parts with no separator.
        /// </summary>
        public string ToString(string pSep)
        {
            if (pSep == null)
            {
                pSep = " ";
            }
            StringBuilder sb = new StringBuilder();
            if (!string.IsNullOrEmpty(IntPrefix))
            {
                sb.Append(IntPrefix);
            }
            if (!string.IsNullOrEmpty(NatPrefix))
            {
                if (sb.Length > 0)
                {
                    sb.Append(pSep);
                }
                sb.Append(NatPrefix);
            }
            if (!string.IsNullOrEmpty(Number))
            {
                if (sb.Length > 0)
                {
                    sb.Append(pSep);
                }
                sb.Append(Number);
            }
            return sb.ToString();
        }
    }
}
