/*
 * Holds a service definition extended with price levels and per-customer and per-operator
 * customisations, and resolves them into a plain Prestazione for one customer, operator, invoice
 * issuer and date. Customisations are registered with AddPersCli and AddPersoOpe, or merged from
 * another instance with the Complete methods; GetPrestazione then only reads them. GetPrestazione
 * first picks a price level. It then either copies group tables when ApplyGroups is true, or sets
 * an amount or percentage, trying customer values, then operator values, then the price level,
 * then the base values. Each step it takes is logged as an AnnotationItem on the returned object.
 */
using System;
using System.Collections;
using System.Text;

namespace VALLAREX.Cosmo.Interop
{
    [Serializable]
    public class PrestazioneComplete :Prestazione,IPrestazioneGroups
    {
        /// <summary>
        /// Keyed by customer subject type and code. Every value must be a PersCli, since ToString
        /// and GetPrestazione cast to it.
        /// </summary>
        public Hashtable Customers=new Hashtable();
        /// <summary>
        /// Keyed by operator username. Values must be PersOpe, for the same casting reason.
        /// </summary>
        public Hashtable Operators = new Hashtable();
        /// <summary>
        /// Amounts and percentages per price level, searched by GetPrestazione once a level is
        /// known.
        /// </summary>
        public PriceLevelDefinitionList PriceLevelList = new PriceLevelDefinitionList();
        /// <summary>
        /// Dumps the definition, the price levels and every customisation, in Hashtable enumeration
        /// order, which does not follow insertion order.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("Definition");
            sb.AppendLine(base.ToString());
            sb.AppendLine("Livelli prezzo");
            sb.AppendLine(PriceLevelList.ToString());
            sb.AppendLine("Personalizzazioni clienti");
            foreach (string k in Customers.Keys)
            {
                sb.AppendLine(k);
                PersCli PC = (PersCli)Customers[k];
                sb.AppendLine(PC.ToString());
            }
            sb.AppendLine("Personalizzazioni operatori");
            foreach (string k in Operators.Keys)
            {
                sb.AppendLine(k);
                PersOpe PO = (PersOpe)Operators[k];
                sb.AppendLine(PO.ToString());
            }
            return sb.ToString();
        }
        /// <summary>
        /// Replaces any existing entry for the customer with a fresh, empty PersCli that shares
        /// this service's GroupTableId, so earlier customisations for that customer are dropped.
        /// </summary>
        public PersCli AddPersCli(string customerSubjectTypeAndCode)
        {
            if (Customers.ContainsKey(customerSubjectTypeAndCode))
            {
                Customers.Remove(customerSubjectTypeAndCode);
            }
            PersCli pc = new PersCli(customerSubjectTypeAndCode, this.GroupTableId);
            Customers.Add(customerSubjectTypeAndCode, pc);
            return pc;
        }

        /// <summary>
        /// Unlike AddPersCli, this calls Hashtable.Add directly, so registering the same username
        /// twice throws ArgumentException.
        /// </summary>
        public PersOpe AddPersoOpe(string usernameOperator)
        {
            PersOpe po= new PersOpe(usernameOperator,this.GroupTableId);
            this.Operators.Add(usernameOperator, po);
            return po;
        }

        /// <summary>
        /// Takes over another instance's price levels and group tables. The list entries are shared
        /// references, while the groups come from GroupClass.Clone.
        /// </summary>
        public void CompleteCalcValues(PrestazioneComplete pc)
        {
            this.PriceLevelList.Clear();
            this.PriceLevelList.AddRange(pc.PriceLevelList);
            this._groups = (GroupClass)pc.Groups.Clone();
        }

        /// <summary>
        /// Hashtable.Remove ignores missing keys, so each incoming customer is either added or
        /// overwrites the existing entry. Customers present only here are kept.
        /// </summary>
        public void CompleteCustomers(PrestazioneComplete pc)
        {
            foreach (string k in pc.Customers.Keys)
            {
                Customers.Remove(k);                
                // cliente già presente nel caso di apertura
                this.Customers.Add(k, pc.Customers[k]);
            }
        }

        /// <summary>
        /// Same merge as CompleteCustomers, applied to operators: incoming entries win and the
        /// others remain.
        /// </summary>
        public void CompleteOperators(PrestazioneComplete pc)
        {
            foreach (string k in pc.Operators.Keys)
            {
                Operators.Remove(k);
                //operatore già presente nel caso di apertura
                this.Operators.Add(k, pc.Operators[k]);
            }
        }
        /// <summary>
        /// basic copies only the definition fields. calcValues also applies price-level or base
        /// values. customeOperatorCustom first tries customer and operator customisations, and it
        /// is the only value that lets them override groups.
        /// </summary>
        public enum GePrestazioneDataLevelEnum
        {
            basic,
            calcValues,
            customeOperatorCustom
        }

        /// <summary>
        /// Builds a new Prestazione and only reads this instance. forcedPriceLevel beats the
        /// customer's level. A date is needed to pick the customer's level or custom values, while
        /// operator values fall back to the current time. The level is resolved for every
        /// dataToQuery value, even basic.
        /// </summary>
        public Prestazione GetPrestazione(GePrestazioneDataLevelEnum dataToQuery, string iiSubjectTypeAndCode, string customerSubjectTypeAndCode, string operatorUsername, int? forcedPriceLevel, DateTime? date)
        {
            Prestazione pr = new Prestazione();
            #region _CODE
            // Annotation items are added by reference, so the result's log starts with this
            // definition's own entries.
            pr.Annotations.AddRange(this.Annotations);
            pr.ApplyGroups = this.ApplyGroups;
            pr.AzioneSuCassa = this.AzioneSuCassa;
            pr.ChargedToCustomer = this.ChargedToCustomer;
            pr.CodiceIva = this.CodiceIva;
            pr.CodicePrestazione = this.CodicePrestazione;
            pr.ContropartitaContabile = this.ContropartitaContabile;
            pr.DataLevel = this.DataLevel;
            pr.Descrizione = this.Descrizione;
            pr.EndDate = this.EndDate;
            pr.FlagRitenuta = this.FlagRitenuta;
            pr.GroupTableId = this.GroupTableId;
            pr.IdRigaTariffario = this.IdRigaTariffario;
            pr.PriceLevelCustomerInvoiceIssuer = this.PriceLevelCustomerInvoiceIssuer;
            pr.PriceListCode = this.PriceListCode;
            pr.SegnoContabile = this.SegnoContabile;
            pr.SerialId = this.SerialId;
            pr.StartDate = this.StartDate;
            pr.Tipo = this.Tipo;
            pr.TipoTariffa = this.TipoTariffa;
            pr.TipoTrattamento = this.TipoTrattamento;
            #endregion
            // Stays null unless a forced level or a dated customer level is found. A null level
            // sends the price-level branch to the base values and skips operator custom values.
            int? level = null;           
            // cerca livello per cliente
            if (forcedPriceLevel.HasValue)
            {
                level = forcedPriceLevel;
                // A forced level applies whatever the customer is, and the customer's per-issuer
                // list is then not consulted at all.
                pr.Annotations.Add(new AnnotationItem("GetPrestazione", AnnotationItem.KEY_MESSAGE, "Force priceLevel for customer: " + forcedPriceLevel.Value.ToString()));
                // The result's issuer list is replaced by a one-item list built from the forced
                // level, instead of the definition's copy.
                PriceLevelCustomerInvoiceIssuerList MyPriceLevelCustomerInvoiceIssuerList = new PriceLevelCustomerInvoiceIssuerList();
                MyPriceLevelCustomerInvoiceIssuerList.Add(new PriceLevelCustomerInvoiceIssuerItem(forcedPriceLevel.Value,null,null));
                pr.PriceLevelCustomerInvoiceIssuer = MyPriceLevelCustomerInvoiceIssuerList;
            }
            else if (!string.IsNullOrEmpty(customerSubjectTypeAndCode) && Customers.ContainsKey(customerSubjectTypeAndCode))
            {
                // The customer level is looked up only for a non-empty customer key that is
                // present in Customers.
                pr.Annotations.Add(new AnnotationItem("GetPrestazione", AnnotationItem.KEY_MESSAGE, "Search priceLevel for customer: " + customerSubjectTypeAndCode));
                PersCli PC = (PersCli)Customers[customerSubjectTypeAndCode];


                // Get returns null when no list is registered for this invoice issuer, which
                // leaves the level unset.
                PriceLevelCustomerInvoiceIssuerList priceLevelCustomerInvoiceIssuerList = PC.PriceLevelCustomerInvoiceIssuer.Get(iiSubjectTypeAndCode);
                PriceLevelCustomerInvoiceIssuerItem priceLevelItem = null;
                if (priceLevelCustomerInvoiceIssuerList!=null)
                {
                    // The result gets a clone of the customer's list rather than the stored
                    // instance.
                    pr.PriceLevelCustomerInvoiceIssuer = (PriceLevelCustomerInvoiceIssuerList)priceLevelCustomerInvoiceIssuerList.Clone();
                    // Without a date no item can be selected, so the level stays unset.
                    if (date.HasValue)
                    {
                        // GetItem picks the list entry for the date. It can return null, and the
                        // next check handles that.
                        priceLevelItem = priceLevelCustomerInvoiceIssuerList.GetItem(date.Value);
                    }
                }
                // A dated item whose Level has no value counts as not found.
                if (priceLevelCustomerInvoiceIssuerList!=null && priceLevelItem !=null && priceLevelItem.Level.HasValue)
                {
                    pr.Annotations.Add(new AnnotationItem("GetPrestazione", AnnotationItem.KEY_MESSAGE, "PriceLevel found: " + priceLevelItem.Level.Value.ToString()));
                    level = priceLevelItem.Level;

                }
                else 
                {
                    pr.Annotations.Add(new AnnotationItem("GetPrestazione", AnnotationItem.KEY_MESSAGE, "PriceLevel not found"));
                }
            }
            // When ApplyGroups is true, the result carries group tables and returns inside this
            // block with no amount or percentage set. False or null fall through to the pricing
            // steps below.
            if (pr.ApplyGroups.HasValue)
            {
                if (pr.ApplyGroups.Value)
                {
                    pr.Annotations.Add(new AnnotationItem("GetPrestazione", AnnotationItem.KEY_MESSAGE, "ApplyGroups = true"));
                    // found marks that customer groups were used, so operator groups are not
                    // consulted. applyGroup turns false once any customisation has supplied
                    // groups.
                    bool found = false;
                    bool applyGroup = true; 
                    //- se c'è sul cliente
                    if (dataToQuery == GePrestazioneDataLevelEnum.customeOperatorCustom)
                    {
                        if (!string.IsNullOrEmpty(customerSubjectTypeAndCode) && Customers.ContainsKey(customerSubjectTypeAndCode))
                        {
                            PersCli PC = (PersCli)Customers[customerSubjectTypeAndCode];
                            // An empty customer group set is treated as absent, so the operator
                            // check still runs.
                            if (PC.Groups.Count > 0)
                            {
                                found = true;
                                applyGroup = false;
                                // AssignFrom fills the result's own GroupClass from the customer's
                                // groups.
                                pr.Groups.AssignFrom(PC.Groups);
                            }
                        }
                        //- se c'è sull'operatore
                        if (!found && !string.IsNullOrEmpty(operatorUsername) && Operators.ContainsKey(operatorUsername))
                        {
                            // Operator groups need no price level here, unlike the operator custom
                            // values below.
                            PersOpe PO = (PersOpe)Operators[operatorUsername];
                            if (PO.Groups.Count > 0)
                            {
                                applyGroup = false;
                                pr.Groups.AssignFrom(PO.Groups);
                            }
                        }
                    }
                    //- Se non c'è sulla prestazione (in teoria non potrebbe non esserci)
                    if (applyGroup)
                    {
                        // Runs for every dataToQuery other than customeOperatorCustom, and as the
                        // fallback when neither the customer nor the operator has groups.
                        pr.Groups.AssignFrom(Groups);
                    }
                    // Returning here skips every pricing step below, so the level found above only
                    // shows in the annotations and the issuer list.
                    return pr;
                }
            }
            // CUSTOM
            bool personalizzazioneFound = false;
            // personalizzazioneFound stops the price-level search once a customer or operator
            // value has been applied. useBase asks for the definition's own Importo or Percentuale
            // at the end.
            bool useBase = false;

            if (dataToQuery == GePrestazioneDataLevelEnum.customeOperatorCustom)
            {
                #region Cliente
                if (!string.IsNullOrEmpty(customerSubjectTypeAndCode) && Customers.ContainsKey(customerSubjectTypeAndCode))
                {
                    PersCli pc = (PersCli)Customers[customerSubjectTypeAndCode];
                    // Without a date no customer custom item is searched, but operator values may
                    // still apply.
                    if (pc.PersoList.Count > 0 && date.HasValue)
                    {
                        // Takes the first item whose validity range contains the date, so list
                        // order decides between overlapping ranges.
                        PersCli.PersItem pi = PersCli.PersItem.FindByDate(pc.PersoList, (DateTime)date);
                        if (pi != null)
                        {
                            pr.Annotations.Add(new AnnotationItem("GetPrestazione", AnnotationItem.KEY_MESSAGE, "Custom values for customer: " + customerSubjectTypeAndCode + " found"));
                            // Percentage tariffs set only Percentuale, and every other TipoTariffa
                            // sets only Importo. The operator, price-level and base branches use
                            // the same split.
                            switch (pr.TipoTariffa)
                            {
                                case TipoTariffaEnum.percentuale:
                                    pr.Percentuale = pi.Percentuale;
                                    break;
                                default:
                                    pr.Importo = pi.PrezzoImporto;
                                    break;
                            }
                            personalizzazioneFound = true;
                        }
                        else
                        {
                            pr.Annotations.Add(new AnnotationItem("GetPrestazione", AnnotationItem.KEY_MESSAGE, "Custom values for customer: " + customerSubjectTypeAndCode + " not found"));
                        }
                    }
                    if (!personalizzazioneFound)
                    {
                        #region cerco se c'è una personalizzazione per operatore
                        // Operator values are tried only for a customer present in Customers, and
                        // only with a resolved level, because items are matched by level as well
                        // as by date.
                        if (!string.IsNullOrEmpty(operatorUsername) && Operators.ContainsKey(operatorUsername) && level.HasValue)
                        {
                            PersOpe po = (PersOpe)Operators[operatorUsername];
                            // A missing date falls back to DateTime.Now.
                            PersOpe.PersoItem pi = PersOpe.PersoItem.FindByDateLevel(po.PersoList, date.HasValue ? date.Value : System.DateTime.Now, level.HasValue ? level.Value : 1);
                            if (pi != null)
                            {
                                pr.Annotations.Add(new AnnotationItem("GetPrestazione", AnnotationItem.KEY_MESSAGE, "Found custom for operator: " + operatorUsername));
                                switch (pr.TipoTariffa)
                                {
                                    case TipoTariffaEnum.percentuale:
                                        pr.Percentuale = pi.Percentuale;
                                        break;
                                    default:
                                        pr.Importo = pi.PrezzoImporto;
                                        break;
                                }
                                personalizzazioneFound = true;
                            }
                            else
                            {
                                pr.Annotations.Add(new AnnotationItem("GetPrestazione", AnnotationItem.KEY_MESSAGE, "Custom for operator " + operatorUsername + " not found"));
                            }
                        }
                        #endregion
                    }
                }
                else
                {
                    // An unknown or empty customer skips operator values entirely and goes
                    // straight to the price level.
                    pr.Annotations.Add(new AnnotationItem("GetPrestazione", AnnotationItem.KEY_MESSAGE, "Custom for customer " + customerSubjectTypeAndCode + " not found"));
                }
                #endregion
            }
            // For basic, neither this branch nor the base branch runs, so no amount or percentage
            // is assigned to the result.
            if (dataToQuery == GePrestazioneDataLevelEnum.calcValues || (dataToQuery == GePrestazioneDataLevelEnum.customeOperatorCustom && !personalizzazioneFound))
            {
                #region cerco un livello prezzo
                // Example: forced level 2, with PriceLevelList holding level 2 at Importo 10 and a
                // non-percentage tariff, gives Importo 10. If level 3 is forced and the list has
                // no entry for it, or if there is no level at all, the base Importo is used.
                if (level.HasValue)
                {
                    LivelliPrezzo lp = PriceLevelList.FindByLevel(level.Value);
                    if (lp != null)
                    {
                        pr.Annotations.Add(new AnnotationItem("GetPrestazione", AnnotationItem.KEY_MESSAGE, "Found values for price level:" + level.Value));
                        switch (pr.TipoTariffa)
                        {
                            case TipoTariffaEnum.percentuale:
                                pr.Percentuale = lp.Percentuale;
                                break;
                            default:
                                pr.Importo = lp.Importo;
                                break;
                        }
                    }
                    else
                    {
                        useBase = true;
                    }
                }
                else
                {
                    useBase = true;
                }
                #endregion
            }
            if (useBase)
            {
                // Base values come from this definition. They are used when no level is known or
                // when the level has no entry in PriceLevelList.
                pr.Annotations.Add(new AnnotationItem("GetPrestazione", AnnotationItem.KEY_MESSAGE,"Standard values used"));
                switch (pr.TipoTariffa)
                {
                    case TipoTariffaEnum.percentuale:
                        pr.Percentuale = this.Percentuale;
                        break;
                    default:
                        pr.Importo = this.Importo;
                        break;
                }
            }
            return pr;
        }
        
        /// <summary>
        /// Values for one price level. The two-argument constructor leaves Percentuale at 0.
        /// </summary>
        [Serializable]
        public class LivelliPrezzo
        {
            public int Livello;
            public decimal Importo;
            public decimal Percentuale;
            public LivelliPrezzo()
            {

            }
            public LivelliPrezzo(int livello, decimal importo)
            {
                Livello = livello;
                Importo = importo;
            }
            public override string ToString()
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("-Livello: " + Livello.ToString());
                sb.Append(" -Importo: " + Importo.ToString());
                sb.Append(" -Percentuale: " + Percentuale.ToString());
                return sb.ToString();
            }
        }
        [Serializable]
        public class PriceLevelDefinitionList :ArrayList
        {
            /// <summary>
            /// Scans the whole list without stopping, so if several entries share a level the last
            /// one wins. Returns null when none match.
            /// </summary>
            public LivelliPrezzo FindByLevel(int level)
            {
                LivelliPrezzo lp = null;
                foreach (LivelliPrezzo item in this)
                {
                    if (item.Livello == level)
                    {
                        lp = item;
                    }
                }
                return lp;
            }
            /// <summary>
            /// One line per level, in list order. An empty list gives an empty string.
            /// </summary>
            public override string ToString()
            {
                StringBuilder sb = new StringBuilder();
                foreach(LivelliPrezzo item in this)
                {
                    sb.AppendLine(item.ToString());
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// Customisation for one customer: price-level lists per invoice issuer, dated custom
        /// values in PersoList, and groups inherited from PersBase.
        /// </summary>
        [Serializable]
        public class PersCli : PersBase
        {
            public string CustomerSubjectTypeAndCode;
            /// <summary>
            /// Looked up by GetPrestazione with the invoice issuer code, to find the customer's
            /// dated price level.
            /// </summary>
            public PriceLevelCustomerInvoiceIssuerListDefinition PriceLevelCustomerInvoiceIssuer = new PriceLevelCustomerInvoiceIssuerListDefinition();
            /// <summary>
            /// Holds PersItem entries. FindByDate casts each element, so nothing else may be stored
            /// here.
            /// </summary>
            public ArrayList PersoList = new ArrayList();
            public PersCli(string customerSubjectTypeAndCode,int? groupTableId): base(groupTableId)
            {
                CustomerSubjectTypeAndCode = customerSubjectTypeAndCode;
            }
            /// <summary>
            /// Prints the GroupTableId but not the group contents that PersBase.ToString would add.
            /// </summary>
            public override string ToString()
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("Dati cliente");
                #region ii-level
                sb.AppendLine("PriceLevelCustomerInvoiceIssuer:");
                sb.AppendLine(PriceLevelCustomerInvoiceIssuer.ToString());
                #endregion
                #region groups
                sb.AppendLine("Scaglioni:");
                sb.AppendLine(" -GroupTableId:" + GroupTableId.ToString());
                #endregion
                #region custom
                sb.AppendLine("Personalizzazioni:");
                if (PersoList.Count > 0)
                {
                    foreach (PersItem pi in PersoList)
                    {
                        sb.AppendLine(pi.ToString());
                    }
                }
                else
                {
                    sb.AppendLine("--");
                }
                #endregion
                return sb.ToString();
            }
            #region i-level
            /// <summary>
            /// Maps an invoice-issuer subject type and code to that issuer's
            /// PriceLevelCustomerInvoiceIssuerList for this customer.
            /// </summary>
            [Serializable]
            public class PriceLevelCustomerInvoiceIssuerListDefinition
            {
                private Hashtable _priceLevelCustomerInvoiceIssuer = new Hashtable();
                /// <summary>
                /// Remove before Add makes this an overwrite: a second list for the same issuer
                /// replaces the first instead of throwing.
                /// </summary>
                public void Add(string IIsubjectTypeAndCode,PriceLevelCustomerInvoiceIssuerList list)
                {
                    _priceLevelCustomerInvoiceIssuer.Remove(IIsubjectTypeAndCode);
                    _priceLevelCustomerInvoiceIssuer.Add(IIsubjectTypeAndCode, list);        
                }
                /// <summary>
                /// Returns the stored list itself, or null when the issuer has none.
                /// </summary>
                public PriceLevelCustomerInvoiceIssuerList Get(string IIsubjectTypeAndCode)
                {    
                    PriceLevelCustomerInvoiceIssuerList res = null;
                    if (_priceLevelCustomerInvoiceIssuer.ContainsKey(IIsubjectTypeAndCode))
                    {
                        res = (PriceLevelCustomerInvoiceIssuerList)_priceLevelCustomerInvoiceIssuer[IIsubjectTypeAndCode];
                    }
                    return res;
                }
                /// <summary>
                /// Lists each issuer key followed by its list's text, in Hashtable order.
                /// </summary>
                public override string ToString()
                {
                    StringBuilder sb = new StringBuilder();
                    foreach (string ii in _priceLevelCustomerInvoiceIssuer.Keys)
                    {
                        sb.AppendLine(ii);
                        sb.AppendLine(_priceLevelCustomerInvoiceIssuer[ii].ToString());
                    }
                    return sb.ToString();
                }
            }
            #endregion
            /// <summary>
            /// A dated custom value for a customer. The range comes from ValidityRange, and
            /// GetPrestazione reads PrezzoImporto or Percentuale from it.
            /// </summary>
            [Serializable]
            public class PersItem : ValidityRange
            {
                #region variable
                private decimal _sconto;
                private decimal _prezzoimporto;
                private decimal _pecentuale;
                private bool _addebitocliente;
                #endregion
                #region property
                public decimal Sconto
                {
                    get
                    {
                        return _sconto;
                    }
                    set
                    {
                        _sconto = value;
                    }
                }
                public decimal PrezzoImporto
                {
                    get
                    {
                        return _prezzoimporto;
                    }
                    set
                    {
                        _prezzoimporto = value;
                    }
                }
                public decimal Percentuale
                {
                    get
                    {
                        return _pecentuale;
                    }
                    set
                    {
                        _pecentuale = value;
                    }
                }
                public bool AddebitoCliente
                {
                    get
                    {
                        return _addebitocliente;
                    }
                    set
                    {
                        _addebitocliente = value;
                    }
                }
                #endregion

                /// <summary>
                /// A linear scan that returns the first match or null, so earlier items win where
                /// ranges overlap. Every element must be a PersItem, or the loop cast throws.
                /// </summary>
                public static PersItem FindByDate(ArrayList persoList, DateTime d)
                {
                    PersItem pif = null;
                    foreach (PersItem pi in persoList)
                    {
                        if (pi.Contains(d, true))
                        {
                            pif = pi;
                            break;
                        }
                    }
                    return pif;
                }
                public override string ToString()
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append(base.ToString());
                    sb.Append(" -Sconto: " + Sconto.ToString());
                    sb.Append(" -PrezzoImporto: " + PrezzoImporto.ToString());
                    sb.Append(" -Percentuale: " + Percentuale.ToString());
                    sb.Append(" -AddebitoCliente: " + AddebitoCliente.ToString());
                    return sb.ToString();
                }
            }
        }
        /// <summary>
        /// Customisation for one operator: dated, level-specific values in PersoList, plus groups
        /// inherited from PersBase.
        /// </summary>
        [Serializable]
        public class PersOpe:PersBase
        {
            public string Username;
            /// <summary>
            /// Holds PersoItem entries, which FindByDateLevel casts while scanning.
            /// </summary>
            public ArrayList PersoList =new ArrayList();
            public PersOpe(string username, int? groupTableId)
                : base(groupTableId)
            {
                Username = username;
            }
            public override string ToString()
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("Personalizzazioni operatore");
                #region groups
                sb.AppendLine("Scaglioni:");
                sb.AppendLine(" -GroupTableId:" + GroupTableId.ToString());
                #endregion
                #region custom
                sb.AppendLine("Personalizzazioni:");
                if (PersoList.Count > 0)
                {
                    foreach (PersoItem pi in PersoList)
                    {
                        sb.AppendLine(pi.ToString());
                    }
                }
                else
                {
                    sb.AppendLine("--");
                }
                #endregion
                return sb.ToString();
            }
            /// <summary>
            /// Like PersItem, but tied to a price level, so an operator can have different values
            /// per level.
            /// </summary>
            [Serializable]
            public class PersoItem : ValidityRange
            {
                #region variable
                private decimal _sconto;
                private decimal _prezzoimporto;
                private decimal _pecentuale;
                private bool _addebitocliente;
                private int _level;
                #endregion
                #region properties
                public decimal Sconto
                {
                    get
                    {
                        return _sconto;
                    }
                    set
                    {
                        _sconto = value;
                    }
                }
                public decimal PrezzoImporto
                {
                    get
                    {
                        return _prezzoimporto;
                    }
                    set
                    {
                        _prezzoimporto = value;
                    }
                }
                public decimal Percentuale
                {
                    get
                    {
                        return _pecentuale;
                    }
                    set
                    {
                        _pecentuale = value;
                    }
                }
                public bool AddebitoCliente
                {
                    get
                    {
                        return _addebitocliente;
                    }
                    set
                    {
                        _addebitocliente = value;
                    }
                }
                public int Level
                {
                    get
                    {
                        return _level;
                    }
                    set
                    {
                        _level = value;
                    }
                }
                #endregion

                /// <summary>
                /// Returns the first item that matches both level and date, or null. An item for
                /// another level is never used, even if its range fits the date.
                /// </summary>
                public static PersoItem FindByDateLevel(ArrayList persoList, DateTime d, int level)
                {
                    PersoItem pif = null;
                    foreach (PersoItem pi in persoList)
                    {
                        if (pi.Level == level && pi.Contains(d, true))
                        {
                            pif = pi;
                            break;
                        }
                    }
                    return pif;
                }
                public override string ToString()
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append(base.ToString());
                    sb.Append(" -Level: " + Level.ToString());
                    sb.Append(" -Sconto: " + Sconto.ToString());
                    sb.Append(" -PrezzoImporto: " + PrezzoImporto.ToString());
                    sb.Append(" -Percentuale: " + Percentuale.ToString());
                    sb.Append(" -AddebitoCliente: " + AddebitoCliente.ToString());
                    return sb.ToString();
                }
            }
        }

        /// <summary>
        /// Shared group data for customer and operator customisations. GroupTableId is fixed at
        /// construction, and Groups starts empty; it is filled through the returned GroupClass.
        /// </summary>
        [Serializable]
        public abstract class PersBase : IPrestazioneGroups
        {
            protected int? _groupTableId = null;

            protected GroupClass _groups = new GroupClass();
            public PersBase(int? groupTableId)
            {
                _groupTableId = groupTableId;
            }
            public GroupClass Groups
            {
                get
                {
                    return _groups;
                }
            }
            public int? GroupTableId
            {
                get
                {
                    return _groupTableId;
                }
            }
            public override string ToString()
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("Scaglioni:");
                sb.AppendLine(" -GroupTableId:" + GroupTableId.ToString());
                // _groups is protected, so a subclass can set it to null; in that case "--" is
                // printed instead.
                if (_groups != null)
                {
                    sb.AppendLine(_groups.ToString());
                }
                else
                {
                    sb.AppendLine("--");
                }
                return sb.ToString();
            }
        }
    }
}
