/*
 * Provides serializable result containers for bozza generation and CP update operations, built on
 * ResultItem and ResultItemList. Scalar fields live in key/value tables inherited from ResultItem
 * and are exposed as typed properties. Each setter removes and then re-adds its key, so a repeated
 * set replaces the value instead of colliding with the existing key. Child collections sit at
 * fixed positions of the inherited List and are reached through casting accessors. Dates are
 * written through _Date.Set and read back through _Date.Get.
 */
using System;
using System.Collections;

namespace VALLAREX.Cosmo.Interop
{
    #region ResultDataBozza
    [Serializable]
    public class ResultItemGenBozzaResult : ResultItem
    {
        private const string KEY_BozzeIdList = "BozzeIdList";
        private const string KEY_ERRORS = "errors";

        public const string KEY_ID_BOZZAID = "idbozza";

        /// <summary>
        /// Both lists are placed in Data at construction, so the casting getters always find an
        /// ArrayList under their key. Callers fill the returned lists in place.
        /// </summary>
        public ResultItemGenBozzaResult()
        {
            // initizalize only list as property manage list content
            this.Data.Add(KEY_BozzeIdList, new ArrayList());
            this.Data.Add(KEY_ERRORS, new ArrayList());
        }

        public ArrayList BozzeIdList
        {
            get { return (ArrayList)Data[KEY_BozzeIdList]; }
        }

        public ArrayList Errors
        {
            get { return (ArrayList)Data[KEY_ERRORS]; }
        }
    }

    #region ResultDataReloadHourBozza
    [Serializable]
    public class ResultItemGenBozza : ResultItem
    {
        /// <summary>
        /// Exposes the inherited List itself under another name, so anything added through Bozze
        /// lands in List.
        /// </summary>
        public ArrayList Bozze
        {
            get { return this.List; }
        }
    }
    #endregion 

    #region ResultDataCP
    /// <summary>
    /// oggetti risultanti da operazioni di aggiornamento CP
    /// </summary>
    [Serializable]
    public abstract class ResultItemCP : ResultItem
    {
        /// <summary>
        /// These are the key names under which each property stores its value in the inherited Id
        /// table. Any code that reads that table directly must use the same strings.
        /// </summary>
        public const string KEY_ID = "id";
        public const string KEY_ANNO = "anno";
        public const string KEY_NR = "nr";
        public const string KEY_CLIENTE = "cliente";
        public const string KEY_CLIENTEDESC = "clientedesc";
        public const string KEY_SOGGETTOFATTURANTE = "soggettofatturante";
        public const string KEY_SOGGETTOFATTURANTEDESC = "soggettofatturantedesc";
        public const string KEY_TCR = "tcr";
        public const string KEY_TCRDESC = "tcrdesc";
        public const string KEY_CUMULATIVO = "cumulativo";
        public const string KEY_DESCRIZIONE = "description";
        public const string KEY_DATAINIZIO = "datainizio";
        public const string KEY_DATAFINE = "datafine";
        public const string KEY_CODICEPRESTAZIONE = "codiceprest";

        /// <summary>
        /// Seeds both date keys so their getters, which unbox the stored entry as a long, have a
        /// value to read. A missing key would yield a null entry, and unboxing null to long throws.
        /// </summary>
        public ResultItemCP() 
        {
            this.DataInizio = _Date.Get(0);
            this.DataFine = _Date.Get(0);
        }

        /// <summary>
        /// The getter casts the stored object to int?, so an unset key reads as null. The setter
        /// removes the key first because Hashtable.Add throws on an existing key, and Remove on a
        /// missing key does nothing.
        /// </summary>
        public int? Id
        {
            get { return (int?)base.Id[KEY_ID]; }
            set
            {
                base.Id.Remove(KEY_ID);
                base.Id.Add(KEY_ID, value);
            }
        }

        public int? Anno
        {
            get { return (int?)base.Id[KEY_ANNO]; }
            set
            {
                base.Id.Remove(KEY_ANNO);
                base.Id.Add(KEY_ANNO, value);
            }
        }

        public int? Nr
        {
            get { return (int?)base.Id[KEY_NR]; }
            set
            {
                base.Id.Remove(KEY_NR);
                base.Id.Add(KEY_NR, value);
            }
        }

        public string ClienteId
        {
            get { return (string)base.Id[KEY_CLIENTE]; }
            set
            {
                base.Id.Remove(KEY_CLIENTE);
                base.Id.Add(KEY_CLIENTE, value);
            }
        }

        public string ClienteDesc
        {
            get { return (string)base.Id[KEY_CLIENTEDESC]; }
            set
            {
                base.Id.Remove(KEY_CLIENTEDESC);
                base.Id.Add(KEY_CLIENTEDESC, value);
            }
        }

        public string SoggettoFatturante
        {
            get { return (string)base.Id[KEY_SOGGETTOFATTURANTE]; }
            set
            {
                base.Id.Remove(KEY_SOGGETTOFATTURANTE);
                base.Id.Add(KEY_SOGGETTOFATTURANTE, value);
            }
        }

        public string SoggettoFatturanteDesc
        {
            get { return (string)base.Id[KEY_SOGGETTOFATTURANTEDESC]; }
            set
            {
                base.Id.Remove(KEY_SOGGETTOFATTURANTEDESC);
                base.Id.Add(KEY_SOGGETTOFATTURANTEDESC, value);
            }
        }

        public string Tcr
        {
            get { return (string)base.Id[KEY_TCR]; }
            set
            {
                base.Id.Remove(KEY_TCR);
                base.Id.Add(KEY_TCR, value);
            }
        }

        public string TcrDesc
        {
            get { return (string)base.Id[KEY_TCRDESC]; }
            set
            {
                base.Id.Remove(KEY_TCRDESC);
                base.Id.Add(KEY_TCRDESC, value);
            }
        }

        /// <summary>
        /// Unlike the nullable properties, this one is never seeded. Reading it before it is set
        /// unboxes null to bool and throws NullReferenceException.
        /// </summary>
        public bool OnorarioCumulativo
        {
            get { return (bool)base.Id[KEY_CUMULATIVO]; }
            set
            {
                base.Id.Remove(KEY_CUMULATIVO);
                base.Id.Add(KEY_CUMULATIVO, value);
            }
        }

        public string Descrizione
        {
            get { return (string)base.Id[KEY_DESCRIZIONE]; }
            set
            {
                base.Id.Remove(KEY_DESCRIZIONE);
                base.Id.Add(KEY_DESCRIZIONE, value);
            }
        }

        /// <summary>
        /// The value is stored as whatever _Date.Set returns. It is read back by unboxing that
        /// entry as a long and passing it to _Date.Get, so only a value written through this setter
        /// or the constructor can be read.
        /// </summary>
        public DateTime? DataInizio
        {
            get { return _Date.Get((long)base.Id[KEY_DATAINIZIO]); }
            set
            {
                base.Id.Remove(KEY_DATAINIZIO);
                base.Id.Add(KEY_DATAINIZIO, _Date.Set(value));
            }
        }

        public DateTime? DataFine
        {
            get { return _Date.Get((long)base.Id[KEY_DATAFINE]); }
            set
            {
                base.Id.Remove(KEY_DATAFINE);
                base.Id.Add(KEY_DATAFINE, _Date.Set(value));
            }
        }

        /// <summary>
        /// Returns the inherited Id table itself, so changes made through it affect every property
        /// above.
        /// </summary>
        public Hashtable _idList
        {
            get { return base.Id; }
        }

        // properties setted during bozze generation

        public string CodicePrestazione
        {
            // Stored in IdList rather than through base.Id, as are all the ResultItemBozza fields
            // below. The setter uses the same remove-then-add pattern.
            get { return (string)IdList[KEY_CODICEPRESTAZIONE]; }
            set
            {
                IdList.Remove(KEY_CODICEPRESTAZIONE);
                IdList.Add(KEY_CODICEPRESTAZIONE, value);
            }
        }        
    }

    /// <summary>
    /// bozza di fatturazione
    /// </summary>
    [Serializable]
    public class ResultItemBozza : ResultItemCP
    {
        #region INDEX
        /// <summary>
        /// These are the positions of the three child lists in the inherited List, and they must
        /// match the order of the Add calls in the constructor.
        /// </summary>
        private const int INDEX_CONTRATTI = 0;
        private const int INDEX_PRATICHE = 1;
        private const int INDEX_NOPRACTICE = 2;
        #endregion

        public const string KEY_PRATICAID = "praticaid";
        public const string KEY_CONTRATTOID = "contrattoid";
        public const string KEY_PRATICAANNO = "PraticaAnnoNr";
        public const string KEY_PRATICANR = "PraticaNr";
        public const string KEY_IDSTUDIO = "idstudio";
        public const string KEY_DATADEFINITIVA = "DataDefinitiva";
        public const string KEY_DATACREAZIONE = "DataCreazione";
        public const string KEY_CONTRATTOANNO = "contrattoAnno";
        public const string KEY_CONTRATTONR = "contrattoNr";
        
        /// <summary>
        /// The base constructor runs first and seeds DataInizio and DataFine. The lists are then
        /// appended in index order, so the typed accessors below find them at 0, 1 and 2 only if
        /// List is empty before this runs. The two dates are seeded for the same unboxing reason as
        /// in ResultItemCP.
        /// </summary>
        public ResultItemBozza() 
        {            
            this.List.Add(new ResultItemContrattiList());
            this.List.Add(new ResultItemPraticheList());
            this.List.Add(new ResultItemMovExpNoPracticeList());
            this.DataCreazione = _Date.Get(0);
            this.DataDefinitiva = _Date.Get(0);
        }

        /// <summary>
        /// Casts by position, so reordering or shortening List after construction makes these casts
        /// fail or sends the index out of range.
        /// </summary>
        public ResultItemContrattiList Contratti
        {
            get { return (ResultItemContrattiList)this.List[INDEX_CONTRATTI]; }
        }

        public ResultItemPraticheList Pratiche
        {
            get { return (ResultItemPraticheList)this.List[INDEX_PRATICHE]; }
        }

        public ResultItemMovExpNoPracticeList NoPractice
        {
            get { return (ResultItemMovExpNoPracticeList)this.List[INDEX_NOPRACTICE]; }
        }

        public int? PraticaId
        {
            get { return (int?)IdList[KEY_PRATICAID]; }
            set
            {
                IdList.Remove(KEY_PRATICAID);
                IdList.Add(KEY_PRATICAID, value);
            }
        }

        public int? ContrattoId
        {
            get { return (int?)IdList[KEY_CONTRATTOID]; }
            set
            {
                IdList.Remove(KEY_CONTRATTOID);
                IdList.Add(KEY_CONTRATTOID, value);
            }
        }

        public int? PraticaAnno
        {
            get { return (int?)IdList[KEY_PRATICAANNO]; }
            set
            {
                IdList.Remove(KEY_PRATICAANNO);
                IdList.Add(KEY_PRATICAANNO, value);
            }
        }

        public int? PraticaNr
        {
            get { return (int?)IdList[KEY_PRATICANR]; }
            set
            {
                IdList.Remove(KEY_PRATICANR);
                IdList.Add(KEY_PRATICANR, value);
            }
        }

        public string IdStudio
        {
            get { return (string)IdList[KEY_IDSTUDIO]; }
            set
            {
                IdList.Remove(KEY_IDSTUDIO);
                IdList.Add(KEY_IDSTUDIO, value);
            }
        }

        public DateTime? DataDefinitiva
        {
            get { return _Date.Get((long)IdList[KEY_DATADEFINITIVA]); }
            set
            {
                IdList.Remove(KEY_DATADEFINITIVA);
                IdList.Add(KEY_DATADEFINITIVA, _Date.Set(value));
            }
        }

        public DateTime? DataCreazione
        {
            get { return _Date.Get((long)IdList[KEY_DATACREAZIONE]); }
            set
            {
                IdList.Remove(KEY_DATACREAZIONE);
                IdList.Add(KEY_DATACREAZIONE, _Date.Set(value));
            }
        }

        public int? ContrattoAnno
        {
            get { return (int?)IdList[KEY_CONTRATTOANNO]; }
            set
            {
                IdList.Remove(KEY_CONTRATTOANNO);
                IdList.Add(KEY_CONTRATTOANNO, value);
            }
        }

        public int? ContrattoNr
        {
            get { return (int?)IdList[KEY_CONTRATTONR]; }
            set
            {
                IdList.Remove(KEY_CONTRATTONR);
                IdList.Add(KEY_CONTRATTONR, value);
            }
        }

        /// <summary>
        /// Example: PraticaAnno 7 and PraticaNr 15 give "7/15". If either value is null, the result
        /// is an empty string.
        /// </summary>
        public string PraticaAnnoNr
        {
            get 
            {
                if (this.PraticaAnno != null && this.PraticaNr != null)
                    return this.PraticaAnno.ToString() + "/" + this.PraticaNr.ToString();
                return String.Empty;
            }
        }
    }
    #endregion

    #region ResultDataMov
    /// <summary>
    /// spese no pratica trasformate in movimenti
    /// </summary>
    [Serializable]
    public class ResultItemMovExpNoPractice
    {
        string _customerSubjectTypeAndCode;
        string _iiSubjectTypeAndCode;
        /// <summary>
        /// Each list is created once per instance and exposed without a setter; callers add to
        /// these lists in place.
        /// </summary>
        ResultItemSpeseList _expenses = new ResultItemSpeseList();
        ResultItemMovimList _movs = new ResultItemMovimList();

        /// <summary>
        /// The parameter order is invoice issuer first and customer second, so swapping the
        /// arguments stores codes that FindByCustomer will then fail to match.
        /// </summary>
        public ResultItemMovExpNoPractice(            
            string invoiceissuerSubjectTypeAndCode,
            string customerSubjectTypeAndCode)
        {
            this._iiSubjectTypeAndCode = invoiceissuerSubjectTypeAndCode;
            this._customerSubjectTypeAndCode = customerSubjectTypeAndCode;
        }

        public string CustomerSubjectTypeAndCode
        {
            get { return _customerSubjectTypeAndCode; }
            set { _customerSubjectTypeAndCode = value; }
        }

        public string IISubjectTypeAndCode
        {
            get { return _iiSubjectTypeAndCode; }
            set { _iiSubjectTypeAndCode = value; }
        }

        public ResultItemSpeseList Expenses
        {
            get { return _expenses; }
        }

        public ResultItemMovimList Movements
        {
            get { return _movs; }
        }
    }

    /// <summary>
    /// lista delle spese no pratica trasformate in movimenti
    /// </summary>
    [Serializable]
    public class ResultItemMovExpNoPracticeList : ResultItemList
    {
        /// <summary>
        /// Hides the base indexer with a typed one. The getter casts, so an element of another type
        /// throws InvalidCastException, and the setter accepts only this type.
        /// </summary>
        public new ResultItemMovExpNoPractice this[int index]
        {
            get { return (ResultItemMovExpNoPractice)base[index]; }
            set { base[index] = value; }
        }

        /// <summary>
        /// A linear search that returns the first entry whose customer code equals the argument by
        /// ordinal string comparison, or null when none matches. A null argument matches an entry
        /// whose code is null. The foreach casts every element it visits, so an element of another
        /// type met before the match throws.
        /// </summary>
        public ResultItemMovExpNoPractice FindByCustomer(string customerSubjectTypeAndCode)
        {
            ResultItemMovExpNoPractice res = null;
            foreach (ResultItemMovExpNoPractice mov in this)
            {
                if (mov.CustomerSubjectTypeAndCode == customerSubjectTypeAndCode)
                {
                    res = mov;
                    break;
                }
            }
            return res;
        }
    }
    #endregion
}
#endregion
