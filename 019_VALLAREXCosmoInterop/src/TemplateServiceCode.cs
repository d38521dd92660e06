/*
 * Picks the service code that applies to a template, activity and task position and to an invoice
 * issuer and price list, and defines the query and result types around that choice.
 * TemplateServiceCodeList.GetPathTopDown stores a CompareTree on each TemplateServiceCode and
 * orders the matches task, activity, template. GetBestFit then ranks candidates within one Level
 * using DefinitionCompareMethod and returns the list element itself with CompareDefinition set.
 * The two query classes hold filter values, TemplateServiceCodeSetResult names result data keys,
 * and ServiceCodeByPriceLists removes duplicate Prestazione codes and expands services into one
 * SCLPII row per invoice issuer on the same price list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Text;

namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Contains a list of TemplateServiceCode
    /// </summary>
    [Serializable]
    public class TemplateServiceCodeList : ArrayList, ICloneable, ITemplateServiceCodeList
    {
        /// <summary>
        /// Optional trace sink; when LogWriter is null, WriteLog skips all formatting and output.
        /// </summary>
        public delegate void LogWriterDelegate(string value);

        public LogWriterDelegate LogWriter;


        /// <summary>
        /// Filter 
        /// </summary>
        /// <param name="templateId">Id of object Template</param>
        /// <param name="activityId">Id of object Activity</param>
        /// <param name="taskId">Id of object Task</param>
        /// <returns>ITemplateServiceCodeList</returns>
        public ITemplateServiceCodeList Filter(int templateId, int? activityId, int? taskId, bool defined)
        {

            // Filtering is done by TemplateStructBase.Filter; the matches are copied into a new
            // TemplateServiceCodeList so the caller gets this concrete type behind
            // ITemplateServiceCodeList.
            TemplateServiceCodeList list = new TemplateServiceCodeList();

            list.AddRange(TemplateStructBase.Filter(this, templateId, activityId, taskId, defined));

            return list;
        }


        /// <summary>
        /// Deep copy through BinaryFormatter instead of ArrayList's shallow Clone: the returned
        /// list holds new TemplateServiceCode instances, so setting CompareTree or
        /// CompareDefinition on the copy leaves this list's items untouched. Every element must be
        /// serializable, or Serialize throws.
        /// </summary>
        public override object Clone()
        {
            BinaryFormatter b = new BinaryFormatter();
            MemoryStream m = new MemoryStream();
            b.Serialize(m, this);
            m.Flush();
            // Serialize leaves the stream at its end; without the rewind, Deserialize would start
            // reading past the data.
            m.Position = 0;
            return b.Deserialize(m);
        }


        /// <summary>
        /// Get all element od the List in "path-down" order 
        /// </summary>
        /// <param name="templateId">Id of object Template</param>
        /// <param name="activityId">Id of object Activity</param>
        /// <param name="taskId">Id of object Task</param>
        /// <returns>List of TemplateServiceCode</returns>
        public List<TemplateServiceCode> GetPathTopDown(int templateId, int? activityId, int? taskId)
        {

            // Three buckets, one per tree depth, are filled in a single pass and joined at the
            // end, so the result keeps list order inside each depth.
            List<TemplateServiceCode> listTemplate = new List<TemplateServiceCode>();

            List<TemplateServiceCode> listActivity = new List<TemplateServiceCode>();

            List<TemplateServiceCode> listTask = new List<TemplateServiceCode>();

            TemplateStructBase.CompareTreeEnum comparePart;

            foreach (TemplateServiceCode TSC in this)
            {


                comparePart = TSC.TreeContains(templateId, activityId, taskId);

                // CompareTree is stored on every element, including ones that are notContained, so
                // each call overwrites the value left on the items by the previous call.
                TSC.CompareTree = comparePart;

                if (comparePart != TemplateStructBase.CompareTreeEnum.notContained)
                {

                    // Any CompareTree value not named in these cases is left out of every bucket,
                    // just like notContained.
                    switch (comparePart)
                    {

                        case TemplateStructBase.CompareTreeEnum.containedTemplate:
                        case TemplateStructBase.CompareTreeEnum.equalTemplate:

                            listTemplate.Add(TSC);

                            break;

                        case TemplateStructBase.CompareTreeEnum.containedActivity:
                        case TemplateStructBase.CompareTreeEnum.equalActivity:

                            listActivity.Add(TSC);

                            break;

                        case TemplateStructBase.CompareTreeEnum.equalTask:

                            listTask.Add(TSC);

                            break;
                    }
                }

            }

            // The result runs task matches first, then activity, then template. For example, items
            // S1 (template match), S2 (equalTask) and S3 (activity match) give S2, S3, S1.
            List<TemplateServiceCode> listGlobal = new List<TemplateServiceCode>();

            //change to Bottom Up order
            listGlobal.AddRange(listTask);
            listGlobal.AddRange(listActivity);
            listGlobal.AddRange(listTemplate);

            return listGlobal;
        }


        /// <summary>
        /// Returns -1 only when c1 is greater than c2. With the enum values below, (servicecode 3,
        /// invoiceissuer 1) gives -1, while (1, 3) and (2, 2) give 0, so only a strictly lower
        /// value, meaning a closer definition match, replaces the current pick.
        /// </summary>
        private int BestDefinitionCheck(TemplateServiceCode.CompareDefinitionEnum c1, TemplateServiceCode.CompareDefinitionEnum c2)
        {

            if (c1 == c2)
                return 0;
            else
                if (c1 < c2)
                return 0;
            else
                return -1;
        }

        /// <summary>
        /// Get Best Fit (order: Tree, Definition) element of the list
        /// </summary>
        /// <param name="iiSubjectTypeAndCode">Invoice Issuer Code</param>
        /// <param name="priceListCode">PriceList code</param>
        /// <param name="templateId">Id of object Template</param>
        /// <param name="activityId">Id of object Activity</param>
        /// <param name="taskId">Id of object Task</param>
        /// <returns>TemplateServiceCode</returns>
        public TemplateServiceCode GetBestFit(string iiSubjectTypeAndCode, string priceListCode, int templateId, int? activityId, int? taskId)
        {


            // Logs the inputs, and later each candidate, only when LogWriter is set; the candidate
            // ToString calls below run either way.
            WriteLog("GetBestFits ON :", iiSubjectTypeAndCode, priceListCode, templateId, activityId, taskId);

            List<TemplateServiceCode> toDo = GetPathTopDown(templateId, activityId, taskId);


            foreach (TemplateServiceCode p in toDo)
            {
                WriteLog("PathTopDown :", p.ToString());
            }

            // Stays null until a candidate passes the definition filter, so an empty path or no
            // matching definition returns null.
            TemplateServiceCode ret = null;

            // Example: the path holds task-level items A (no issuer, no price list) and B (issuer
            // X, price list P), then an activity-level C, and the call passes X and P. A is taken
            // as servicecode 3; B scores invoiceissuer 1, BestDefinitionCheck(3, 1) is -1, so B
            // replaces A; C has a different Level, so the loop stops and B is returned.
            foreach (TemplateServiceCode t in toDo)
            {

                WriteLog("Loop ON: " + t.ToString());

                //only one level
                if (ret != null && ret.Level != t.Level)
                {
                    // After a selection exists, the first candidate whose Level differs from it
                    // ends the search, so an item on a later level can never beat one already
                    // chosen.
                    break;
                }

                TemplateServiceCode.CompareDefinitionEnum compDef = t.DefinitionCompareMethod(iiSubjectTypeAndCode, priceListCode);

                // Candidates that compare as different or invaliddata are skipped and never become
                // the selection.
                if (compDef != TemplateServiceCode.CompareDefinitionEnum.different && compDef != TemplateServiceCode.CompareDefinitionEnum.invaliddata)
                {
                    //first or Best
                    if (ret == null || BestDefinitionCheck(ret.CompareDefinition, compDef) < 0)
                    {
                        WriteLog("Selected ", t.CompareTree, compDef, " ON ", templateId, activityId, taskId);

                        // The returned object is the list's own element, not a copy;
                        // CompareDefinition is written onto it, and the next iteration's
                        // BestDefinitionCheck reads the previous pick's score from there.
                        ret = t;
                        ret.CompareTree = t.CompareTree;
                        ret.CompareDefinition = compDef;
                    }
                }

                WriteLog("Loop iteration end");

            }

            WriteLog("GetBestFits exit");


            // Returns null when nothing qualified; otherwise returns a list element whose
            // CompareTree and CompareDefinition describe why it was chosen.
            return ret;

        }

        /// <summary>
        /// Appends every argument followed by a space, writing null arguments as "null ", then
        /// hands the single joined string to LogWriter.
        /// </summary>
        private void WriteLog(params object[] text)
        {

            if (LogWriter != null)
            {

                StringBuilder b = new StringBuilder();

                foreach (object obj in text)
                {
                    if (obj == null)
                    {
                        b.Append("null ");
                    }
                    else
                    {
                        b.Append(obj.ToString());
                        b.Append(" ");
                    }
                }

                LogWriter(b.ToString());


            }
        }

        /// <summary>
        /// Find element inside the List by id
        /// </summary>
        /// <param name="id">Id of inside element</param>
        /// <returns>TemplateServiceCode</returns>
        public TemplateServiceCode FindBySerial(int id)
        {

            // Linear search by Id; returns the first match in list order, or null when no item has
            // that Id.
            foreach (TemplateServiceCode t in this)
            {

                if (t.Id == id)
                {
                    return t;
                }
            }
            return null;
        }

    }

    /// <summary>
    /// One service code bound to a tree position held by TemplateStructBase, with an optional
    /// invoice issuer and price list whose presence decides how closely it can match in
    /// DefinitionCompareMethod.
    /// </summary>
    [Serializable]
    public class TemplateServiceCode : TemplateStructBase, ITemplateStructItem
    {

        /// <summary>
        /// The PROP_ constants hold the property names below as strings; PROP_IISbjectTypeAndCode
        /// still holds "IISubjectTypeAndCode", the actual property name.
        /// </summary>
        public const string PROP_Id = "Id";

        public const string PROP_ServiceCode = "ServiceCode";

        public const string PROP_PriceListCode = "PriceListCode";

        public const string PROP_ServiceCodeDescription = "ServiceCodeDescription";

        public const string PROP_IISbjectTypeAndCode = "IISubjectTypeAndCode";

        public const string PROP_Status = "Status";

        /// <summary>
        /// Id
        /// </summary>
        private int _id;

        /// <summary>
        /// ServiceCode
        /// </summary>        
        private string _codiceprestazione;

        /// <summary>
        /// PriceList
        /// </summary>        
        private string _codlistino;

        private string _description;

        private string _invoiceIssuerSubjectTypeAndCode;

        /// <summary>
        /// Studio id
        /// </summary>        
        private string _idstudio;

        private StatusEnum _status;

        //********************************************************
        //
        //  Public Properties
        //
        //********************************************************
        public string IdStudio
        {
            get { return _idstudio; }
            set { _idstudio = value; }
        }

        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public string ServiceCode
        {
            get
            {
                return _codiceprestazione;
            }
            set
            {
                _codiceprestazione = value;
            }
        }

        public string PriceListCode
        {
            get
            {
                return _codlistino;
            }
            set
            {
                _codlistino = value;
            }
        }

        public string IISubjectTypeAndCode
        {
            get
            {
                return _invoiceIssuerSubjectTypeAndCode;
            }
            set
            {
                _invoiceIssuerSubjectTypeAndCode = value;
            }
        }

        public string ServiceCodeDescription
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value;
            }
        }

        public StatusEnum Status
        {
            get
            {
                return _status;
            }
            set
            {
                _status = value;
            }
        }

        /// <summary>
        /// Written by TemplateServiceCodeList.GetBestFit on the element it selects; it starts as
        /// different, the worst value, until a selection sets it.
        /// </summary>
        public CompareDefinitionEnum CompareDefinition
        {
            get { return _compareDefinition; }
            set { _compareDefinition = value; }
        }

        private CompareDefinitionEnum _compareDefinition = CompareDefinitionEnum.different;

        //********************************************************
        //
        //  Public Method
        //
        //********************************************************


        /// <summary>
        /// Compare Tree
        /// </summary>
        /// <param name="templateId">id of template</param>
        /// <param name="activityId">id of activity</param>
        /// <param name="taskId">id of task</param>
        /// <returns>True if this part of tree is equal</returns>
        public bool TreeIsEqual(int templateId, int? activityId, int? taskId)
        {

            // True only when the template ids match and the activity and task ids each match
            // exactly: both null, or both set to the same value. For example, the item (5, 7,
            // null) against (5, null, null) gives false because the activity side differs.
            if (TemplateId == templateId)
            {
                // && binds tighter than ||, so this reads as (both set and equal) or (both null);
                // one null and one set never counts as equal.
                if (ActivityId != null && activityId != null && ActivityId.Value == activityId.Value || ActivityId == null && activityId == null)
                {
                    if (TaskId != null && taskId != null && TaskId.Value == taskId.Value || TaskId == null && taskId == null)
                    {
                        return true;
                    }
                }
            }

            return false;
        }


        /// <summary>
        /// Definition and tree position, Id excluded
        /// </summary>
        public override string ToString()
        {
            // Produces issuer-pricelist-servicecode-[template,activity,task] for log lines; Id is
            // left out, so two items with the same definition and position print the same.
            StringBuilder b = new StringBuilder();
            b.Append(IISubjectTypeAndCode + "-" + PriceListCode + "-" + ServiceCode + "-");
            b.Append("[" + _idmodello + "," + _idattivita + "," + _idlavoro + "]");
            return b.ToString();
        }

        /// <summary>
        /// Scores how this item's own issuer and price list fit the requested pair: neither set
        /// gives servicecode; both set needs both inputs non-empty and equal, giving invoiceissuer;
        /// issuer only needs an equal non-empty issuer and ignores priceList; price list only needs
        /// an equal price list and ignores the issuer. For example, an item with issuer A and list
        /// P scores invoiceissuer for (A, P) and different for (A, Q).
        /// </summary>
        public CompareDefinitionEnum DefinitionCompareMethod(string iiSubjectTypeAndCode, string priceList)
        {
            CompareDefinitionEnum res = CompareDefinitionEnum.different;

            // An item with no issuer and no price list matches any request, but only at the
            // weakest accepted level.
            if (string.IsNullOrEmpty(IISubjectTypeAndCode) && string.IsNullOrEmpty(PriceListCode))
            {
                res = CompareDefinitionEnum.servicecode;
            }
            else
                if (!string.IsNullOrEmpty(IISubjectTypeAndCode) && !string.IsNullOrEmpty(PriceListCode))
                {
                    // Both inputs must be present; a missing issuer or price list in the request
                    // rules out an item that defines both.
                    if (!string.IsNullOrEmpty(iiSubjectTypeAndCode) && !string.IsNullOrEmpty(priceList))
                    {
                        if (IISubjectTypeAndCode == iiSubjectTypeAndCode && PriceListCode == priceList)
                        {

                            res = CompareDefinitionEnum.invoiceissuer;
                        }
                        else
                        {
                            res = CompareDefinitionEnum.different;
                        }
                    }
                    else
                    {
                        res = CompareDefinitionEnum.different;
                    }
                }
                else
                    if (!string.IsNullOrEmpty(IISubjectTypeAndCode) && string.IsNullOrEmpty(PriceListCode))
                    {
                        // An item that names only an issuer ignores the requested price list
                        // entirely.
                        if (!string.IsNullOrEmpty(iiSubjectTypeAndCode))
                        {
                            if (IISubjectTypeAndCode == iiSubjectTypeAndCode)
                            {
                                res = CompareDefinitionEnum.invoiceissuer;
                            }
                            else
                            {
                                res = CompareDefinitionEnum.different;
                            }
                        }
                        else
                        {
                            res = CompareDefinitionEnum.different;
                        }
                    }
                    else
                        if (string.IsNullOrEmpty(IISubjectTypeAndCode) && !string.IsNullOrEmpty(PriceListCode))
                        {
                            // The item's price list is non-empty here, so a null or empty
                            // requested price list can never be equal to it and gives different.
                            if (PriceListCode == priceList)
                            {
                                res = CompareDefinitionEnum.pricelist;
                            }
                            else
                            {
                                res = CompareDefinitionEnum.different;
                            }
                        }
                        else
                        {
                            res = CompareDefinitionEnum.invaliddata;
                        }

            return res;
        }

        /// <summary>
        /// Lower values mean a closer definition match: invoiceissuer 1 beats pricelist 2, which
        /// beats servicecode 3, and different 4 is the worst; GetBestFit relies on this order
        /// through BestDefinitionCheck.
        /// </summary>
        public enum CompareDefinitionEnum
        {
            invaliddata = -1,
            different = 4,
            servicecode = 3,
            pricelist = 2,
            invoiceissuer = 1
        }
    }

    /// <summary>
    /// Class to exchange result between DLL and Interface
    /// </summary>
    [Serializable]
    public class TemplateServiceCodeSetResult : ResultItem
    {

        /// <summary>
        /// This parametrer is an element of data dictionary
        /// </summary>
        public const string DATA_KEY_INSERTEDIDMaster = "insertedIdMaster";

        /// <summary>
        /// This parametrer is an element of data dictionary
        /// </summary>
        public const string DATA_KEY_INSERTEDID = "insertedId";

        /// <summary>
        /// This parametrer is an element of data dictionary
        /// </summary>
        public const string DATA_KEY_DELETEDID = "deletedId";

    }

    /// <summary>
    /// Use for generic query parameters
    /// </summary>
    [Serializable]
    public class TemplateServiceCodeQry
    {

        /// <summary>
        /// Id (parameter used in configurator)
        /// </summary>
        private ArrayList _id = new ArrayList();

        /// <summary>
        /// IdModello
        /// </summary>
        private NullableInt _idmodello = new NullableInt();

        /// <summary>
        /// IdAttivita
        /// </summary>
        private NullableInt _idattivita = new NullableInt();

        /// <summary>
        /// IdLavoro
        /// </summary>
        private NullableInt _idlavoro = new NullableInt();

        /// <summary>
        /// Codice Prestazione
        /// </summary>
        private String _codiceprestazione;

        /// <summary>
        /// Codice Listino
        /// </summary>
        private String _codlistino;

        /// <summary>
        /// SoggettoEmittente
        /// </summary>
        private String _IISubjectTypeAndCode;

        /// <summary>
        /// Queries default to the lavoro level unless Level is set.
        /// </summary>
        private PianificazioneQry.LivelloEnum _level = PianificazioneQry.LivelloEnum.lavoro;

        //********************************************************
        //
        //  Public Properties
        //
        //********************************************************

        public ArrayList Id
        {
            // Only a getter exists; callers add ids into this same ArrayList rather than replacing
            // it.
            get
            {
                return _id;
            }
        }

        /// <summary>
        /// The three tree ids are kept in NullableInt fields and exposed as int? through their Get
        /// and Set calls.
        /// </summary>
        public Int32? Idmodello
        {
            get
            {
                return _idmodello.Get();
            }
            set
            {
                _idmodello.Set(value);
            }
        }

        public Int32? Idattivita
        {
            get
            {
                return _idattivita.Get();
            }
            set
            {
                _idattivita.Set(value);
            }
        }

        public Int32? Idlavoro
        {
            get
            {
                return _idlavoro.Get();
            }
            set
            {
                _idlavoro.Set(value);
            }
        }

        public String Codiceprestazione
        {
            get { return _codiceprestazione; }
            set { _codiceprestazione = value; }
        }

        public String Codlistino
        {
            get { return _codlistino; }
            set { _codlistino = value; }
        }

        public String IISubjectTypeAndCode
        {
            get { return _IISubjectTypeAndCode; }
            set { _IISubjectTypeAndCode = value; }
        }

        public PianificazioneQry.LivelloEnum Level
        {
            get { return _level; }
            set { _level = value; }
        }

    }


    /// <summary>
    /// Use for generic query parameters
    /// </summary>
    [Serializable]
    public class TemplateServiceCodeForInvoiceIssuerQry : ValidityQryAt
    {

        /// <summary>
        /// IdModello
        /// </summary>
        private Int32 _idmodello;

        /// <summary>
        /// IdAttivita
        /// </summary>
        private NullableInt _idattivita = new NullableInt();

        /// <summary>
        /// IdLavoro
        /// </summary>
        private NullableInt _idlavoro = new NullableInt();

        /// <summary>
        /// SoggettoEmittente
        /// </summary>
        private String _IISubjectTypeAndCode;

        /// <summary>
        /// Codice Listino
        /// </summary>
        private String _codlistino;


        //********************************************************
        //
        //  Public Properties
        //
        //********************************************************

        public Int32 IdModello
        {
            // IdModello is a plain int, so it always has a value (0 when never set), unlike the
            // nullable activity and task ids.
            get
            {
                return _idmodello;
            }
            set
            {
                _idmodello = value;
            }
        }

        public Int32? Idattivita
        {
            get
            {
                return _idattivita.Get();
            }
            set
            {
                _idattivita.Set(value);
            }
        }

        public Int32? Idlavoro
        {
            get
            {
                return _idlavoro.Get();
            }
            set
            {
                _idlavoro.Set(value);
            }
        }

        public String IISubjectTypeAndCode
        {
            get { return _IISubjectTypeAndCode; }
            set { _IISubjectTypeAndCode = value; }
        }

        public String Codlistino
        {
            get { return _codlistino; }
            set { _codlistino = value; }
        }

    }


    /// <summary>
    /// Class used to Custom Calc Invoice Row Template
    /// </summary>
    [Serializable]
    public class ServiceCodeByPriceLists
    {

        #region "CUSTOM READ"

        /// <summary>
        /// This Class is a reference to invoice issuer / price list result
        /// to PII 
        /// </summary>
        [Serializable]
        public class SCLPII
        {
            /// <summary>
            /// Service code
            /// </summary>
            private string _serviceCode;

            /// <summary>
            /// Price 
            /// </summary>
            private string _priceList;

            /// <summary>
            /// Invoice Issuer
            /// </summary>
            private string _invoiceIssuer;

            public string ServiceCode
            {
                get { return _serviceCode; }
                set { _serviceCode = value; }
            }

            public string PriceListCode
            {
                get { return _priceList; }
                set { _priceList = value; }
            }

            public string IISubjectTypeAndCode
            {
                get { return _invoiceIssuer; }
                set { _invoiceIssuer = value; }
            }
        }
        #endregion

        /// <summary>
        /// Holds Prestazione items; FindByCode, ExtractNoPriceList and ProduceSCLPII all read them
        /// in insertion order.
        /// </summary>
        private ArrayList _prestazioni = new ArrayList();

        /// <summary>
        /// Must be set before ProduceSCLPII runs, because that method iterates it directly.
        /// </summary>
        public SoggettiFatturanti InvoiceIssuers;

        /// <summary>
        /// DLL reference
        /// </summary>
        public ArrayList Prestazioni
        {
            get {
                return _prestazioni;
            }
        }

        /// <summary>
        /// Find Service Code BY code
        /// </summary>
        /// <param name="serviceCode">Serivce Code</param>
        /// <returns>Reference to Prestazione item or NULL if not present</returns>
        public Prestazione FindByCode(string serviceCode)
        {

            // Linear search that returns the first Prestazione whose CodicePrestazione equals
            // serviceCode, or null when none does.
            Prestazione p = null;


            foreach (Prestazione px in Prestazioni) {
                if (px.CodicePrestazione == serviceCode) {
                    p = px;
                    break;
                }
            }

            return p;
        }


        /// <summary>
        /// Extract all service code without price list
        /// </summary>
        /// <returns>List of Prestazione</returns>
        public ServiceCodeByPriceLists ExtractNoPriceList()
        {


            // Builds a new instance holding the first Prestazione seen for each service code,
            // keeping list order. For example, S1/P1, S1/P2 and S2 give S1/P1 and S2. The same
            // objects are shared, not copied, and InvoiceIssuers is not carried over.
            ServiceCodeByPriceLists n = new ServiceCodeByPriceLists();

            Prestazione np;

            foreach (Prestazione prestaz in this.Prestazioni)
            {
                np = n.FindByCode(prestaz.CodicePrestazione);

                // FindByCode is run on the growing result, so any later entry with an already-seen
                // code is dropped.
                if (np == null) {
                    //first copy
                    n.Prestazioni.Add(prestaz);
                }
            }

            return n;

        }


        /// <summary>
        /// Produce Service Code PriceList Invoice Issuers list
        /// </summary>
        /// <returns>ArrayList of SCLPII</returns>
        public ArrayList ProduceSCLPII()
        {

            // Maps each price list code to the SubjectTypeAndCode of every invoice issuer billed
            // on it, in issuer order; duplicates are kept.
            Dictionary<string, List<string>> dicPriceList = new Dictionary<string, List<string>>();

            foreach (SoggettoFatturante soggettoFatturante in InvoiceIssuers)
            {

                // Issuers with a null or empty price list are left out, so no key is ever empty.
                if (!string.IsNullOrEmpty(soggettoFatturante._billingdata.PriceListCode))
                {
                    if (dicPriceList.ContainsKey(soggettoFatturante._billingdata.PriceListCode))
                    {
                        dicPriceList[soggettoFatturante._billingdata.PriceListCode].Add(soggettoFatturante.SubjectTypeAndCode);
                    }
                    else
                    {
                        List<string> l = new List<string>();
                        l.Add(soggettoFatturante.SubjectTypeAndCode);
                        dicPriceList.Add(soggettoFatturante._billingdata.PriceListCode, l);
                    }
                }

            }

            ArrayList prod = new ArrayList();

            SCLPII sclpii;

            foreach (Prestazione p in Prestazioni)
            {

                // A service with a null PriceListCode gets a single entry without an invoice issuer.
                if (p.PriceListCode != null && dicPriceList.ContainsKey(p.PriceListCode))
                {
                    // One row is produced per issuer on the service's price list. For example,
                    // issuers X and Y both on P1 and a service S1 on P1 give (S1, P1, X) and (S1,
                    // P1, Y).
                    foreach (string iisbj in dicPriceList[p.PriceListCode])
                    {
                        sclpii = new SCLPII();
                        sclpii.ServiceCode = p.CodicePrestazione;
                        sclpii.PriceListCode = p.PriceListCode;
                        sclpii.IISubjectTypeAndCode = iisbj;
                        prod.Add(sclpii);
                    }
                }
                else
                {
                    // This branch is also reached when the price list has no issuer in the map,
                    // e.g. S2 on P9 gives (S2, P9) with IISubjectTypeAndCode left null; the null
                    // check above also keeps ContainsKey from throwing on a null key.
                    sclpii = new SCLPII();
                    sclpii.ServiceCode = p.CodicePrestazione;
                    sclpii.PriceListCode = p.PriceListCode;
                    prod.Add(sclpii);
                }
            }

            // Rows follow Prestazioni order, with each service's issuer rows kept together.
            return prod;
        }
    }

}
