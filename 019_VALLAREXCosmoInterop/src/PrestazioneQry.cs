/*
 * Carries the criteria for a Prestazione search: codes, customer, price list, operator, date,
 * price level, lists of types and of included and excluded tariff types, filters on code and
 * description, sort order and an optional help query. Callers fill scalar properties through
 * setters and fill collection properties by adding to the live lists that the getters return.
 * ToString flattens the criteria into one line of text. Clone makes an independent deep copy
 * through binary serialization, which is why all nested types are marked Serializable.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Data.OleDb;
using VALLAREX.Utils;
using VALLAREX.DataAccess.Interop;

namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Base class for PrestazioneCompleteQry; both classes carry Serializable, so Clone can copy
    /// either type through BinaryFormatter.
    /// </summary>
    [Serializable()]
    public class PrestazioneQry : ExtendedProp
    {
        #region Fields
        private string _invoiceIssuerCode;
        private string _customerCode;
        private string _priceListCode;
        private string _operator;
        private bool _readValues;
        private string _codice;
        /// <summary>
        /// Type codes are kept as an untyped ArrayList and are exposed through Tipo only as a
        /// copied List&lt;string&gt;.
        /// </summary>
        private ArrayList _tipi = new ArrayList();
        private ArrayList _tipoTariffaInclusi = new ArrayList();
        private ArrayList _tipoTariffaEsclusi = new ArrayList();
        /// <summary>
        /// Date and PriceLevel read and write these wrapper values only through their Get and Set
        /// methods.
        /// </summary>
        private NullableDatetime _date = new NullableDatetime();
        private ArrayList _codiceList = new ArrayList();
        private NullableInt _priceLevel = new NullableInt();
        private ArrayList _innerFilterList = new ArrayList();
        private SingleFieldQry _codiceLikeEx = new SingleFieldQry();
        private SingleFieldQry _descLikeEx = new SingleFieldQry();
        private SortFieldCollection _sortFieldList = new SortFieldCollection();
        /// <summary>
        /// Stays null until a caller assigns it; nothing in this class creates it.
        /// </summary>
        private HelpQueryClass _helpQuery;
        #endregion Fields

        #region Constructor
        /// <summary>
        /// All lists and wrappers are created at field declaration, so a new query starts with
        /// empty, non-null collections, and only the strings and HelpQuery are null.
        /// </summary>
        public PrestazioneQry()
        {
        }

        #endregion Constructor

        #region Public Methods
        /// <summary>
        /// The getter builds a new List&lt;string&gt; on every read, so adding to the returned list
        /// does not change the query; ToArray(typeof(string)) works because the setter only ever
        /// stores strings. The setter copies value into a new ArrayList and throws on null.
        /// </summary>
        public List<string> Tipo
        {
            get { return new List<string>((string[])_tipi.ToArray(typeof(string))); }
            set { _tipi = new ArrayList(value.ToArray()); }
        }
        /// <summary>
        /// Getter-only: callers add codes to this live list rather than replacing it, and the same
        /// holds for the other getter-only list properties below.
        /// </summary>
        public ArrayList CodiceList
        {
            get { return _codiceList; }
        }
        public string Codice
        {
            get { return _codice; }
            set { _codice = value; }
        }
        public string Operator
        {
            get { return _operator; }
            set { _operator = value; }
        }
        public string InvoiceIssuerCode
        {
            get { return _invoiceIssuerCode; }
            set { _invoiceIssuerCode = value; }
        }
        public string CustomerSubjectTypeAndCode
        {
            get { return _customerCode; }
            set { _customerCode = value; }
        }
        public string PriceListCode
        {
            get { return _priceListCode; }
            set { _priceListCode = value; }
        }
        public Nullable<int> PriceLevel
        {
            get { return _priceLevel.Get(); ; }
            set { _priceLevel.Set(value); }
        }
        /// <summary>
        /// Entries are expected to be InnerFilter objects; ToString and InnerFilter.CustomerList
        /// cast each element and throw InvalidCastException otherwise.
        /// </summary>
        public ArrayList InnerFilterList
        {
            get { return _innerFilterList; }
        }
        public ArrayList TipoTariffaInclusi
        {
            get { return _tipoTariffaInclusi; }
        }
        public ArrayList TipoTariffaEsclusi
        {
            get { return _tipoTariffaEsclusi; }
        }
        public SingleFieldQry CodiceLikeEx
        {
            get { return _codiceLikeEx; }
        }
        public SingleFieldQry DescLikeEx
        {
            get { return _descLikeEx; }
        }
        public Nullable<DateTime> Date
        {
            get { return _date.Get(); }
            set { _date.Set(value); }
        }
        public bool ReadValues
        {
            get { return _readValues; }
            set { _readValues = value; }
        }
        public SortFieldCollection SortFieldList
        {
            get { return _sortFieldList; }
        }
        /// <summary>Query di help, viene valorizzata con la query utilizzata nella query di help in modo da poter gestire criteri di ricerca esterni agli WS (es. in lookup verso autocomplete)</summary>    
        public HelpQueryClass HelpQuery
        {
            get { return _helpQuery; }
            set { _helpQuery = value; }
        }
        #endregion Public Methods

        #region Object Overides

        /// <summary>
        /// Builds a single line of " -Name: value" segments in a fixed order and lists each
        /// collection's items inline; an empty collection leaves just its label.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" -Codice: " + this.Codice);
            sb.Append(" -CodiceLikeEx: [" + this.CodiceLikeEx.ToString() + "]");
            sb.Append(" -CustomerSubjectTypeAndCode: " + this.CustomerSubjectTypeAndCode);
            sb.Append(" -Date: " + NullableDatetime.ToShortDateString(this.Date) );
            sb.Append(" -DescLikeEx: " + this.DescLikeEx.ToString());
            // ExtendedProperties comes from the ExtendedProp base class.
            sb.Append(" -ExtendedProperties: " + this.ExtendedProperties);
            // InnerFilter
            {
                sb.Append(" -InnerFilterList: ");
                if (this.InnerFilterList.Count > 0)
                {
                    string sep = "";
                    foreach (InnerFilter innerF in this.InnerFilterList)
                    {
                        sb.Append(innerF.ToString() + sep);
                        sep = ",";
                    }
                }
            }
            sb.Append(" -InvoiceIssuerCode: " + this.InvoiceIssuerCode);
            sb.Append(" -Operator: " + this.Operator);
            sb.Append(" -PriceLevel: " + this.PriceLevel);
            sb.Append(" -PriceListCode: " + this.PriceListCode);
            sb.Append(" -ReadValues: " + this.ReadValues);
            sb.Append(" -SortFieldList: " + this.SortFieldList.ToString());
            sb.Append(" -Tipo: " + this.Tipo);
            // TipoTariffaEsclusi
            {
                sb.Append(" -TipoTariffaEsclusi: ");
                if (this.TipoTariffaEsclusi.Count > 0)
                {
                    string sep = "";
                    foreach (Object tmpTipoTarif in this.TipoTariffaEsclusi)
                    {
                        sb.Append(tmpTipoTarif.ToString() + sep);
                        sep = ",";
                    }
                }
            }
            // TipoTariffaInclusi
            {
                sb.Append(" -TipoTariffaInclusi: ");
                if (this.TipoTariffaInclusi.Count > 0)
                {
                    string sep = "";
                    foreach (Object tmpTipoTarif in this.TipoTariffaInclusi)
                    {
                        sb.Append(tmpTipoTarif.ToString() + sep);
                        sep = ",";
                    }
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Deep copy through BinaryFormatter: the runtime type is serialized, so calling this on a
        /// PrestazioneCompleteQry returns a PrestazioneCompleteQry with its DataToQuery flags. The
        /// stream must be rewound to 0 before Deserialize, which would otherwise start at the end.
        /// Every object reachable from the query, including list items and HelpQuery, must be
        /// serializable or Serialize throws.
        /// </summary>
        public object Clone()
        {
            // Copio via serializzazione
            BinaryFormatter formatter = new BinaryFormatter();
            MemoryStream mem = new MemoryStream();
            formatter.Serialize(mem, this);
            mem.Flush();
            mem.Position = 0;
            return formatter.Deserialize(mem);
        }
        #endregion Object Overides

        #region Inner Class
        /// <summary>
        /// One entry of InnerFilterList, carrying a single CustomerSubjectTypeAndCode value.
        /// </summary>
        [Serializable()]
        public class InnerFilter
        {
            #region Fields
            private string _customerCode;
            #endregion Fields

            #region Constructor
            public InnerFilter()
            {
            }

            public InnerFilter(string customerSubjectTypeAndCode)
            {
                this._customerCode = customerSubjectTypeAndCode;
            }
            #endregion Constructor

            #region Public Methods
            public string CustomerSubjectTypeAndCode
            {
                get { return _customerCode; }
                set { _customerCode = value; }
            }
            /// <summary>
            /// Projects each entry's CustomerSubjectTypeAndCode into a new list in the same order,
            /// keeping null values; an empty ArrayList gives an empty list and a null one throws
            /// NullReferenceException.
            /// </summary>
            public static List<string> CustomerList(ArrayList listOfInnerFilter)
            {
                List<string> lst = new List<string>();
                foreach (InnerFilter innerFilter in listOfInnerFilter)
                {
                    lst.Add(innerFilter.CustomerSubjectTypeAndCode);
                }
                return lst;
            }
            #endregion Public Methods
            #region Object Overides
            public override string ToString()
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("-CustomerSubjectTypeAndCode: " + CustomerSubjectTypeAndCode);
                return sb.ToString();
            }
            #endregion Object Overides

        }
        #endregion Inner Class

        #region Public Inner Class
        /// <summary>
        /// ArrayList meant to hold SortField entries; both members below cast every element to
        /// SortField.
        /// </summary>
        [Serializable()]
        public class SortFieldCollection : System.Collections.ArrayList
        {
            #region Public Methods
            /// <summary>
            /// Overload taking a field enum, chosen over ArrayList.Contains(object) when a
            /// FieldEnum is passed. It scans linearly, ignores Direction, returns true at the first
            /// entry whose Field matches, and returns false for an empty collection.
            /// </summary>
            public bool Contains(SortField.FieldEnum pField)
            {
                bool bReturn = false;
                foreach (SortField itemSortField in this)
                {
                    if (itemSortField.Field == pField)
                    {
                        bReturn = true;
                        break;
                    }
                }
                return bReturn;
            }
            #endregion Public Methods
            #region Object Overides
            public override string ToString()
            {
                StringBuilder sb = new StringBuilder();
                string sep = "";
                foreach (SortField itemSortField in this)
                {
                    sb.Append(itemSortField.ToString());
                    sb.Append(sep);
                    sep = ",";
                }
                return sb.ToString();
            }
            #endregion Object Overides
        }

        /// <summary>
        /// Pairs a sortable field with a direction; Field and Direction are public fields, so they
        /// are set directly or through the constructors.
        /// </summary>
        [Serializable()]
        public class SortField
        {
            #region Public Inner Enum
            public enum FieldEnum
            {
                code, description
            }
            #endregion Public Inner Enum

            #region Fields
            public FieldEnum Field;
            public OrderByDirectionEnum Direction;
            #endregion Fields

            #region Constructor
            /// <summary>
            /// Leaves Field at its default, code, the first FieldEnum value.
            /// </summary>
            public SortField()
            {
            }
            /// <summary>
            /// Defaults the direction to ascending by chaining to the two-argument constructor.
            /// </summary>
            public SortField(FieldEnum pField) : this(pField, OrderByDirectionEnum.ascending)
            {
            }

            public SortField(FieldEnum pField, OrderByDirectionEnum pDirection)
            {
                this.Field = pField;
                this.Direction = pDirection;
            }
            #endregion Constructor

            #region Object Overides
            public override string ToString()
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("-Field: " + this.Field);
                sb.Append(" -Direction: " + this.Direction);
                return sb.ToString();
            }
            #endregion Object Overides
        }
        #endregion Public Inner Class

        #region Inner Enum
        /// <summary>
        /// none is the first member, so an unset SortFieldEnum is none.
        /// </summary>
        public enum SortFieldEnum
        {
            none, code, description
        }
        /// <summary>
        /// Explicit values start at 1, so a default of 0 matches neither member.
        /// </summary>
        public enum HelpQueryClassFieldEnum
        {
            code=1, description=2
        }
        #endregion Inner Enum
    }
}
