/*
 * Holds named alias values in two shapes and converts between them. AliasForQuery keeps one item
 * per alias name, each with a list of values, in a hashtable. It can flatten itself into
 * AliasForEntity, an ordered list whose Add keeps one value per name. AliasForQuery also writes
 * itself to XML and reads it back, and produces a separator-joined string. AliasDefinition maps
 * slot indexes 0 to 3 to value column, code column and alias names, which
 * AliasForEntity.InitFromRow uses to read a DataRow. Alias rows that share a Tipo can be gathered
 * into one AliasForQuery.AliasItem, and CurrentAliasValues is a plain holder of strings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Xml;
using static VALLAREX.Cosmo.Interop.StudioClassesUtils;

namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// A class to read/handle alias<br/>
    /// </summary>
    public static class AliasDefinition
    {
        public enum EntityTypeEnum { practice, customer }
        /// <summary>
        /// Number of alias slots: the three getters below accept indexes 0 to 3 and return null for
        /// anything else.
        /// </summary>
        public const int PRACTICE_COUNT = 4;
        public const string ALIAS_FIELD_BASE = "alias";
        public const string ALIAS_NAME_BASE = "Alias";
        public const string ALIAS_FIELDCODE_BASE= "aliascode";
        /// <summary>
        /// Slot 0 gets the bare base name and the other slots get their index appended, so 0 gives
        /// "alias", 2 gives "alias2", and 4 or -1 give null.
        /// </summary>
        public static string ColNameGet(int index)
        {
            if(index >= 0 && index < PRACTICE_COUNT)
            {
                if(index == 0) 
                    return ALIAS_FIELD_BASE;
                else
                    return ALIAS_FIELD_BASE + index.ToString();
            }

            return null;
        }
        /// <summary>
        /// Same scheme for the column holding an alias code: 0 gives "aliascode", 3 gives
        /// "aliascode3".
        /// </summary>
        public static string ColCodeGet(int index)
        {
            if (index >= 0 && index < PRACTICE_COUNT)
            {
                if (index == 0)
                    return ALIAS_FIELDCODE_BASE;
                else
                    return ALIAS_FIELDCODE_BASE + index.ToString();
            }

            return null;
        }
        /// <summary>
        /// Alias names built this way ("Alias", "Alias1"…"Alias3") are the keys used by the item
        /// lists and AliasForEntity, and slot 0's name is the one skipped by both
        /// IsNullOrEmptyExcept0 properties.
        /// </summary>
        public static string AliasNameGet(int index)
        {
            if (index >= 0 && index < PRACTICE_COUNT)
            {
                if (index == 0)
                    return ALIAS_NAME_BASE;
                else
                    return ALIAS_NAME_BASE + index.ToString();
            }

            return null;
        }
    }

    /// <summary>
    /// Set of alias items keyed by name, where each item may carry several values.
    /// </summary>
    [Serializable]
    public class AliasForQuery : ICloneable
    {
        public const string ALIAS = "Alias";
        public const string ALIAS1 = "Alias1";
        public const string ALIAS2 = "Alias2";
        public const string ALIAS3 = "Alias3";
        public const string XML_ROOT = "AliasForQuery";
        /// <summary>
        /// Owned by this instance: Initialize(AliasForQuery) and Clone replace it with a deep copy,
        /// so two instances never share items.
        /// </summary>
        AliasItemList _alias = new AliasItemList();

        public AliasForQuery()
        {
        }
        /// <summary>
        /// Clears, then builds one single-value item per entry with its name, code and required
        /// flag. A later entry with the same name replaces the earlier one, because
        /// AliasItemList.Add removes first. A null or empty list leaves the set empty.
        /// </summary>
        public void Initialize(List<AliasForEntity.AliasValue> l)
        {
            Clear();
            if (l != null && l.Count > 0)
            {
                foreach (AliasForEntity.AliasValue a in l)
                {
                    _alias.Add(new AliasItem(a.Name, a.Code, a.Required, a.Value));
                }
            }
        }
        /// <summary>
        /// Same as the list overload, reading the entity's values through ValuesGet.
        /// </summary>
        public void Initialize(AliasForEntity l)
        {
            Clear();
            if (l != null && l.Count > 0)
            {
                foreach (AliasForEntity.AliasValue a in l.ValuesGet())
                {
                    _alias.Add(new AliasItem(a.Name, a.Code, a.Required, a.Value));
                }
            }
        }
        /// <summary>
        /// Deep copy of another query's items; null just clears.
        /// </summary>
        public void Initialize(AliasForQuery afq)
        {
            if (afq != null)
                _alias = (AliasItemList)afq._alias.Clone();
            else 
                Clear();
        }

        /// <summary>
        /// Returns the live list, so changes through it alter this object.
        /// </summary>
        public AliasItemList AliasList { get { return _alias; } }
        /// <summary>
        /// Returns only the first value, even if it is an empty string; null when the name is
        /// missing or has no values.
        /// </summary>
        public string SingleValueGet(string aliasname)
        {
            AliasForQuery.AliasItem ai = _alias.Get(aliasname);
            if(ai != null && ai.Values.Count > 0)
            {
                return ai.Values[0];
            }

            return null;
        }
        public void SingleValueSet(string aliasname, string value)
        {
            _alias.Remove(aliasname);

            SingleValueAdd(aliasname, value);
        }
        /// <summary>
        /// Replaces any existing item for the name with a new single-value item whose code is null
        /// and required is false. An item holding [A, B] becomes [X] after SingleValueAdd("Alias1",
        /// "X"). A null or empty value removes the name instead.
        /// </summary>
        public void SingleValueAdd(string aliasname, string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                AliasItem newai = new AliasItem(aliasname, null, false, value);
                _alias.Add(newai);
            }
            else
                _alias.Remove(aliasname);
        }


        public void Clear() { _alias.Clear(); }
        public bool IsNullOrEmpty { get { return _alias.IsNullOrEmpty; } }
        /// <summary>
        /// Ignores the slot-0 item named "Alias" and reports whether every other item is empty.
        /// </summary>
        public bool IsNullOrEmptyExcept0 { get { return _alias.IsNullOrEmptyExcept0; } }

        /// <summary>
        /// Uses the default separators: "&lt;|&gt;" between items, "==" after the name, "," between
        /// values.
        /// </summary>
        public string Serialize()
        {
            return Serialize(AliasForQuery.AliasItemList.SEP
                , AliasForQuery.AliasItemList.SEP1
                , AliasForQuery.AliasItemList.SEP2);
        }
        public string Serialize(string sep, string sep1, string sep2)
        {
            return _alias.Serialize(sep, sep1, sep2);
        }
        public void Deserialize(string value)
        {
            _alias.Deserialize(value
                , AliasForQuery.AliasItemList.SEP
                , AliasForQuery.AliasItemList.SEP1
                , AliasForQuery.AliasItemList.SEP2);
        }
        public void Deserialize(string value, string sep)
        {

        }

        /// <summary>
        /// Flattens every non-empty value into its own AliasValue carrying the item's name and
        /// code; the required flag is not carried over. Order follows hashtable enumeration, not
        /// insertion.
        /// </summary>
        public List<AliasForEntity.AliasValue> ToList()
        {
            List<AliasForEntity.AliasValue> result = new List<AliasForEntity.AliasValue>();
            foreach (string k in _alias.Keys)
            {
                AliasItem i = _alias.Get(k);
                if (!i.IsNullOrEmpty)
                {
                    foreach (string v in i.Values)
                    {
                        if (!string.IsNullOrEmpty(v))
                        {
                            AliasForEntity.AliasValue av = new AliasForEntity.AliasValue(i.AliasName, i.AliasCode, v);
                            result.Add(av);
                        }
                    }
                }
            }

            return result;
        }
        /// <summary>
        /// Adding through AliasForEntity.Add keeps one value per name. An item "Alias1" with values
        /// [A, B] yields two list entries, and the result keeps only a copy of B.
        /// </summary>
        public AliasForEntity ToAliasValues()
        {
            AliasForEntity result = new AliasForEntity();
            List<AliasForEntity.AliasValue> l = ToList();
            foreach(AliasForEntity.AliasValue a in l)
                result.Add(a);

            return result;
        }

        /// <summary>
        /// Each item with non-empty values becomes "name: v1,v2", skipping empty values, and items
        /// are joined with sep. With Alias1 holding [A, "", B] and Alias2 holding [C], the result
        /// is "Alias1: A,B" and "Alias2: C" joined by sep, in hashtable order.
        /// </summary>
        public string ToString(string sep)
        {
            StringBuilder result = new StringBuilder();
            foreach (string k in _alias.Keys)
            {
                AliasItem i = _alias.Get(k);
                if (i.Values.Count > 0)
                {
                    StringBuilder v = new StringBuilder();
                    string s = k + ": ";
                    foreach (string value in i.Values)
                    {
                        if (!string.IsNullOrEmpty(value))
                        {
                            v.Append(s);
                            v.Append(value);
                            s = ",";
                        }
                    }
                    if (v.Length > 0)
                    {
                        if (result.Length > 0) result.Append(sep);
                        result.Append(v);
                    }
                }
            }

            return result.ToString();
        }
        /// <summary>
        /// Builds an "AliasForQuery" element with one child per item that has a non-empty value;
        /// empty items are left out.
        /// </summary>
        public XmlNode ToXml(XmlDocument d)
        {
            XmlNode result = d.CreateElement(XML_ROOT);
            foreach (string k in _alias.Keys)
            {
                AliasItem i = _alias.Get(k);
                if(!i.IsNullOrEmpty)
                    result.AppendChild(i.ToXml(d));
            }
            return result;
        }
        /// <summary>
        /// Merges rather than replaces: existing items stay unless a child element "AliasItem" has
        /// the same name. A node with any other name is ignored.
        /// </summary>
        public void FillFromXml(XmlNode n)
        {
            if (n != null && n.Name == XML_ROOT)
            {
                XmlNodeList nl = n.SelectNodes(AliasItem.XML_ROOT);

                foreach (XmlNode nli in nl)
                {
                    _alias.Add(new AliasItem(nli));
                }
            }
        }

        /// <summary>
        /// MemberwiseClone copies the reference to the item list, so the list is cloned again to
        /// keep the copy independent.
        /// </summary>
        public object Clone()
        {
            AliasForQuery result = (AliasForQuery)MemberwiseClone();
            result._alias = (AliasItemList)_alias.Clone();
            return result;
        }


        [Serializable]
        public class AliasItemList:ICloneable
        {
            public const string SEP = "<|>";
            public const string SEP1 = "==";
            public const string SEP2 = ",";
            /// <summary>
            /// Keyed by AliasItem.AliasName; Hashtable rejects null keys, so an item with a null
            /// name cannot be stored.
            /// </summary>
            private Hashtable _alias = new Hashtable();

            public AliasItemList()
            {

            }

            /// <summary>
            /// True when there are no items, or when every item except "Alias" has no non-empty
            /// value. For example, {"Alias": [X], "Alias1": [""]} gives true, while adding
            /// "Alias2": [Y] gives false.
            /// </summary>
            public bool IsNullOrEmptyExcept0
            {
                get
                {
                    bool result = false;
                    if (_alias.Count == 0)
                        result = true;
                    else
                    {
                        string k0 = AliasDefinition.AliasNameGet(0);
                        result = true;
                        foreach (string k in _alias.Keys)
                        {
                            if (k != k0)
                            {
                                AliasItem i = (AliasItem)_alias[k];
                                result = i.IsNullOrEmpty;
                                if (!result)
                                    break;
                            }
                        }
                    }

                    return result;
                }
            }
            /// <summary>
            /// True when there are no items or every item has only null or empty values; the loop
            /// stops at the first item with a real value.
            /// </summary>
            public bool IsNullOrEmpty
            {
                get
                {
                    bool result = false;
                    if (_alias.Count == 0)
                        result = true;
                    else
                    {
                        foreach (string k in _alias.Keys)
                        {
                            AliasItem i = (AliasItem)_alias[k];
                            result = i.IsNullOrEmpty;
                            if (!result)
                                break;
                        }
                    }

                    return result;
                }
            }
            public void Clear()
            {
                _alias.Clear();
            }
            /// <summary>
            /// Remove then Add turns this into replace-by-name, since Hashtable.Add throws on a
            /// duplicate key.
            /// </summary>
            public void Add(AliasItem aliasItem)
            {
                _alias.Remove(aliasItem.AliasName);
                _alias.Add(aliasItem.AliasName, aliasItem);
            }
            public void Remove(string aliasName)
            {
                _alias.Remove(aliasName);
            }
            public AliasItem Get(string aliasName)
            {
                if (_alias.ContainsKey(aliasName))
                {
                    AliasItem result = (AliasItem)_alias[aliasName];
                    return result;
                }
                return null;
            }
            /// <summary>
            /// Returns a snapshot copy of the keys, so callers can add or remove items while
            /// looping over it without breaking the hashtable's enumerator.
            /// </summary>
            public List<string> Keys
            {
                get
                {
                    List<string> result = new List<string>();
                    ArrayList l = new ArrayList(_alias.Keys);
                    result.AddRange((string[])l.ToArray(typeof(string)));
                    return result;
                }
            }
            public string Serialize()
            {
                return Serialize(SEP, SEP1, SEP2);
            }
            /// <summary>
            /// Joins non-empty items with sep, each written as name, sep1, then values joined by
            /// sep2. Alias1 [A, B] and Alias2 [C] give "Alias1==A,B&lt;|&gt;Alias2==C", in
            /// hashtable order.
            /// </summary>
            public string Serialize(string sep, string sep1, string sep2)
            {
                StringBuilder result = new StringBuilder();
                foreach (AliasItem i in _alias.Values)
                {
                    if (!i.IsNullOrEmpty)
                    {
                        if (result.Length > 0) result.Append(sep);
                        result.Append(i.Serialize(sep1, sep2));
                    }
                }

                return result.ToString();
            }
            public void Deserialize(string value)
            {
                Deserialize(value, SEP, SEP1, SEP2);
            }
            public void Deserialize(string value, string sep, string sep1, string sep2)
            {
            }

            /// <summary>
            /// Each AliasItem is cloned, so the copy's items and their value lists are separate
            /// from this one's.
            /// </summary>
            public object Clone()
            {
                AliasItemList result = (AliasItemList)MemberwiseClone();
                result._alias = new Hashtable();
                foreach (DictionaryEntry e in _alias)
                {
                    result._alias.Add(e.Key, e.Value != null ? ((AliasItem)e.Value).Clone() : null);
                }
                return result;
            }
        }

        /// <summary>
        /// One alias name with its code, required flag and list of values.
        /// </summary>
        [Serializable]
        public class AliasItem:ICloneable
        {
            public const string SEP1 = "==";
            public const string SEPLIST = ",";
            public const string XML_ROOT = "AliasItem";
            public const string XML_ATT_ALIASNAME = "Name";
            public const string XML_ATT_ALIASVALUES = "Values";

            private string _name;
            public string _code;
            public bool _required;
            /// <summary>
            /// Chains to the list constructor, so the item holds exactly that one value even when
            /// it is null or empty.
            /// </summary>
            public AliasItem(string name, string code, bool required, string value):this(name, code, required, new List<string>(new string[]{value})) { }
            /// <summary>
            /// Field initializers run before any constructor body, so _values already exists when
            /// the constructors add to it.
            /// </summary>
            private ListString _values = new ListString();
            public AliasItem(string name, string code, bool required, List<string> values)
            {
                _name = name;
                _code = code;
                _required = required;
                _values.AddRange(values);
            }
            public AliasItem(XmlNode n)
            {
                FillFromXml(n);
            }

            public string AliasName { get { return _name; } set { _name = value; } }
            public string AliasCode { get { return _code; } set { _code = value; } }
            public bool AliasRequired { get { return _required; } set { _required = value; } }
            public ListString Values { get { return _values; } }

            /// <summary>
            /// True with no values or when every value is null or empty; one non-empty value makes
            /// it false.
            /// </summary>
            public bool IsNullOrEmpty
            {
                get 
                {
                    bool result = true;
                    if (_values.Count > 0)
                    {
                        foreach (string v in _values)
                        {
                            result = string.IsNullOrEmpty(v);
                            if (!result) break;
                        }
                    }

                    return result;
                }
            }

            public string Serialize()
            {
                return Serialize(SEP1, SEPLIST);
            }
            /// <summary>
            /// Writes the name, sep, then every value joined by seplist, keeping empty values: [A,
            /// ""] gives "Alias1==A,".
            /// </summary>
            public string Serialize(string sep, string seplist)
            {
                StringBuilder result = new StringBuilder();
                result.Append(AliasName);
                result.Append(sep);
                bool first = true;
                foreach (string v in _values)
                {
                    if (first)
                        first = false;
                    else
                        result.Append(seplist);
                    result.Append(v);
                }
                return result.ToString();
            }
            public void Deserialize(string value)
            {
                Deserialize(value, SEP1, SEPLIST);
            }
            /// <summary>
            /// Splits once at sep into name and rest. When that succeeds, it sets the name and
            /// appends the rest, split by seplist, to the existing values without clearing them.
            /// </summary>
            public void Deserialize(string value, string sep, string seplist)
            {
                if (!string.IsNullOrEmpty(value))
                {
                    string name = string.Empty;
                    string valueRest = string.Empty;
                    if (Text.SplitStringSingle(value, sep, out name, out valueRest))
                    {
                        AliasName = name;
                        List<string> values = Text.SplitString(valueRest, seplist);
                        _values.AddRange(values);
                    }
                }
            }
            /// <summary>
            /// Only the name and the comma-joined values are written, so code and required are not
            /// restored by FillFromXml.
            /// </summary>
            public XmlNode ToXml(XmlDocument d)
            {
                XmlNode result;
                result = d.CreateElement(XML_ROOT);

                XMLHelper.AttributeAppend(d, result, XML_ATT_ALIASNAME, _name);
                XMLHelper.AttributeAppend(d, result, XML_ATT_ALIASVALUES, XMLHelper.AttributeALStringWrite(new ArrayList(_values), SEPLIST));

                return result;
            }
            /// <summary>
            /// Clears the values first, even when the node does not match. It then reads only the
            /// name and values, leaving code and required as they were (null and false for an item
            /// built from XML).
            /// </summary>
            public void FillFromXml(XmlNode n)
            {
                _values.Clear();
                if (n != null && n.Name == XML_ROOT)
                {
                    _name = XMLHelper.AttributeValueGet(n, XML_ATT_ALIASNAME);
                    ArrayList l = XMLHelper.AttributeALStringRead(XMLHelper.AttributeValueGet(n, XML_ATT_ALIASVALUES), SEPLIST);
                    _values.AddRange((string[])l.ToArray(typeof(string)));

                }
            }

            /// <summary>
            /// Joins only the non-empty values with sep.
            /// </summary>
            public string ToString(string sep)
            {
                StringBuilder result = new StringBuilder();
                foreach (string s in _values)
                {
                    if (!string.IsNullOrEmpty(s))
                    {
                        if (result.Length > 0) result.Append(sep);
                        result.Append(s);
                    }
                }

                return result.ToString();
            }
            /// <summary>
            /// Gives the copy its own value list so changes to one item's values do not show in the
            /// other.
            /// </summary>
            public object Clone()
            {
                AliasItem result = (AliasItem)MemberwiseClone();
                result._values = new ListString();
                result._values.AddRange(new ArrayList(_values));
                return result;
            }

        }

    }

    /// <summary>
    /// Ordered list of AliasValue entries in which Add and ValueSet keep one entry per name.
    /// </summary>
    [Serializable]
    public class AliasForEntity:ICloneable
    {
        private ArrayList _values = new ArrayList();

        public AliasForEntity()
        {
        }
        /// <summary>
        /// Takes copies of the source's values, so no AliasValue is shared; a null source throws
        /// when Clone is called on it.
        /// </summary>
        public void Init(AliasForEntity values)
        {
            _values.Clear();
            _values.AddRange(((AliasForEntity)values.Clone()).ValuesGet());
        }
        /// <summary>
        /// Clones each entry but appends directly, so unlike Add, duplicate names in the input are
        /// all kept.
        /// </summary>
        public void InitFromList(List<AliasValue> values)
        {
            _values.Clear();
            foreach (AliasValue a in values)
            {
                _values.Add((AliasValue)a.Clone());
            }
        }
        /// <summary>
        /// For each slot whose value column exists and is not DBNull, it adds the slot's alias
        /// name, the code if its code column exists and is not DBNull, and the value. A row with
        /// alias1 = "X" and aliascode1 = "C" gives ("Alias1", "C", "X"). The casts assume string
        /// columns.
        /// </summary>
        public void InitFromRow(DataRow row)
        {
            _values.Clear();
            for (int i = 0; i < AliasDefinition.PRACTICE_COUNT; i++)
            {
                string aliasField = AliasDefinition.ColNameGet(i);
                if (row.Table.Columns.Contains(aliasField) && row[aliasField] != DBNull.Value)
                {
                    string aliasCode = null;
                    string aliasCodeField = AliasDefinition.ColCodeGet(i);
                    if (row.Table.Columns.Contains(aliasCodeField) && row[aliasCodeField] != DBNull.Value)
                    {
                        aliasCode = (string)row[aliasCodeField];
                    }
                    _values.Add(new AliasValue(AliasDefinition.AliasNameGet(i), aliasCode, (string)row[aliasField]));
                }
            }
        }
        /// <summary>
        /// Goes through ToAliasValues, so a query item with several values contributes only its
        /// last one.
        /// </summary>
        public void InitFromAliasForQuery(AliasForQuery values)
        {
            _values.Clear();
            AliasForEntity v = values.ToAliasValues();
            List<AliasValue> l = v.ValuesGet();
            foreach (AliasValue a in l)
                Add((AliasValue)a.Clone());
        }
        public void Clear() { _values.Clear(); }
        public int Count { get { return _values.Count; } }
        /// <summary>
        /// A new list holding the same AliasValue instances, so editing an entry changes this
        /// object.
        /// </summary>
        public List<AliasValue> ValuesGet()
        {
            List<AliasValue> result = new List<AliasValue>();
            foreach (AliasValue a in _values) result.Add(a);
            return result;

        }
        public void AddRange(List<AliasValue> list)
        {
            foreach (AliasValue a in list) Add(a);
        }
        /// <summary>
        /// A matching name is replaced by a clone of v, while a new name stores the caller's
        /// instance itself.
        /// </summary>
        public void Add(AliasValue v)
        {
            bool added = false;
            for (int i = 0; i < _values.Count; i++)
            {
                AliasValue a = (AliasValue)_values[i];
                if (a.Name == v.Name)
                {
                    _values[i] = v.Clone();
                    added = true;
                    break;
                }
            }
            if (!added)
                _values.Add(v);
        }
        /// <summary>
        /// Value of the first entry with that name, or null when none matches.
        /// </summary>
        public string ValueGet(string aliasName)
        {
            string result = null;
            foreach (AliasValue a in _values)
            {
                if (a.Name == aliasName)
                {
                    result = a.Value;
                    break;
                }
            }
            return result;

        }
        /// <summary>
        /// A null, empty or whitespace-only value removes an existing entry and never creates one.
        /// For an existing entry only Value changes and aliasCode is ignored. ValueSet("Alias1",
        /// "C", "  ") removes Alias1.
        /// </summary>
        public void ValueSet(string aliasName, string aliasCode, string aliasValue)
        {
            AliasValue old = null;

            foreach (AliasValue a in _values)
            {
                if (a.Name == aliasName)
                {
                    old = a;
                    break;
                }
            }
            if (old == null)
            {
                if (aliasValue != null && aliasValue.Trim() != string.Empty)
                {
                    _values.Add(new AliasValue(aliasName, aliasCode, aliasValue));
                }
            }
            else
            {
                if (aliasValue != null && aliasValue.Trim() != string.Empty)
                {
                    old.Value = aliasValue;
                }
                else
                {
                    _values.Remove(old);
                }
            }
        }
        /// <summary>
        /// True when the list is empty or every entry lacks a name or a value.
        /// </summary>
        public bool IsNullOrEmpty
        {
            get
            {
                bool result = false;
                if (_values.Count == 0)
                    result = true;
                else
                {
                    foreach (AliasValue a in _values)
                    {
                        result = a.IsNullOrEmpty;
                        if (!result)
                            break;
                    }
                }

                return result;
            }
        }
        /// <summary>
        /// True when the list is empty or every entry other than the slot-0 "Alias" lacks a name or
        /// a value.
        /// </summary>
        public bool IsNullOrEmptyExcept0
        {
            get
            {
                bool result = false;
                if (_values.Count == 0)
                    result = true;
                else
                {
                    string k0 = AliasDefinition.AliasNameGet(0);
                    result = true;
                    foreach (AliasValue a in _values)
                    {
                        if (a.Name != k0)
                        {
                            result = a.IsNullOrEmpty;
                            if (!result)
                                break;
                        }
                    }
                }

                return result;
            }

        }


        /// <summary>
        /// Clones each entry so the copy and the original do not share AliasValue instances.
        /// </summary>
        public object Clone()
        {
            AliasForEntity result = (AliasForEntity)MemberwiseClone();
            result._values = new ArrayList();
            foreach (AliasValue a in _values)
                result._values.Add(a != null ? a.Clone() : null);
            return result;
        }

        public override string ToString()
        {
            return ToString(",");
        }
        /// <summary>
        /// Skips entries without a name or value and adds the trimmed code in parentheses when
        /// present. The result reads like "Alias1 (C): X,Alias2: Y" with the default comma.
        /// </summary>
        public string ToString(string sep)
        {
            StringBuilder result = new StringBuilder();
            string code = null;
            foreach (AliasValue i in _values)
            {
                if (!string.IsNullOrEmpty(i.Name) && !string.IsNullOrEmpty(i.Value))
                {
                    code = null;
                    if (!string.IsNullOrEmpty(i.Code))
                    {
                        code = " (" + i.Code.Trim() + ")";
                    }
                    if (result.Length > 0) result.Append(sep);
                    result.Append(i.Name + code + ": " + i.Value);
                }
            }

            return result.ToString();
        }
        /// <summary>
        /// One name, code and value; Required is not set by the constructor and starts false.
        /// </summary>
        [Serializable]
        public class AliasValue : ICloneable
        {
            public const string ALIAS = "Alias";
            public const string ALIAS1 = "Alias1";
            public const string ALIAS2 = "Alias2";
            public const string ALIAS3 = "Alias3";
            private string _name;
            private string _value;
            private string _code;
            private bool _required;
            public AliasValue(string name, string code, string value)
            {
                _name = name;
                _value = value;
                _code = code;
            }

            public string Name { get { return _name; } set { _name = value; } }
            public string Value { get { return _value; } set { _value = value; } }
            public string Code { get { return _code; } set { _code = value; } }
            public bool Required { get { return _required; } set { _required = value; } }
            public Object Clone()
            {
                return (AliasValue)MemberwiseClone();
            }
            /// <summary>
            /// An entry counts as empty when either its name or its value is null or empty.
            /// </summary>
            public bool IsNullOrEmpty
            {
                get { return string.IsNullOrEmpty(Name) || string.IsNullOrEmpty(Value); }
            }

        }

    }



    [Serializable]
    public class Alias : ICloneable
    {
        private int _id;
        /// <summary>
        /// isInUse starts as "No", and Username, Valore and Active start as empty strings; the
        /// other string fields start null.
        /// </summary>
        private string _isInUse = "No";
        private string _username = string.Empty;
        private string _tipo;
        private string _valore = "";
        private string _descrizione;
        private string _codice;
        private bool _required;
        private string _active = "";

        public int Id
        {
            get { return _id; }
            set
            {
                if (value != _id)
                {
                    _id = value;
                }
            }
        }

        public string isInUse
        {
            get { return _isInUse; }
            set
            {
                if (value != _isInUse)
                {
                    _isInUse = value;
                }
            }
        }

        public string Tipo
        {
            get { return _tipo; }
            set
            {
                if (value != _tipo)
                {
                    _tipo = value;
                }
            }
        }

        public string Codice
        {
            get { return _codice; }
            set
            {
                if (value != _codice)
                {
                    _codice = value;
                }
            }
        }

        public string Valore
        {
            get { return _valore; }
            set
            {
                if (value != _valore)
                {
                    _valore = value;
                }
            }
        }

        public bool Required
        {
            get { return _required; }
            set
            {
                if (value != _required)
                {
                    _required = value;
                }
            }
        }

        public string Descrizione
        {
            get { return _descrizione; }
            set
            {
                if (value != _descrizione)
                {
                    _descrizione = value;
                }
            }
        }

        public string Username
        {
            get { return _username; }
            set
            {
                if (value != _username)
                {
                    _username = value;
                }
            }
        }

        public string Active
        {
            get { return _active; }
            set
            {
                if (value != _active)
                {
                    _active = value;
                }
            }
        }




        /// <summary>
        /// Matches entries whose Tipo equals aliasName exactly (ordinal, case-sensitive).
        /// </summary>
        public static List<Alias> GetAliasByName(List<Alias> lstAlias, string aliasName)
        {
            List<Alias> lst = lstAlias.FindAll(delegate(Alias item) { return item.Tipo == aliasName; });
            return lst;
        }
        /// <summary>
        /// Non-empty Valore values are collected in list order, the code comes from the last
        /// matching entry, and required from the first. Entries (Alias1, C1, "A", true) and
        /// (Alias1, C2, "", false) give an item Alias1 with code C2, required true and values [A].
        /// With no matches, the result is null unless createIfNoValues, which gives an empty item
        /// with a null code.
        /// </summary>
        public static AliasForQuery.AliasItem GetItemByName(List<Alias> lstAlias, string aliasName, bool createIfNoValues)
        {
            AliasForQuery.AliasItem result = null;
            List<Alias> lst = GetAliasByName(lstAlias, aliasName);
            List<string> list = new List<string>();
            string code = null;
            bool? req = null;
            foreach (Alias i in lst)
            {
                code = i.Codice;
                if(!string.IsNullOrEmpty(i.Valore))
                    list.Add(i.Valore);
                if(!req.HasValue)
                    req = i.Required;
            }
            if (createIfNoValues || lst.Count>0)
                result = new AliasForQuery.AliasItem(aliasName, code, req.GetValueOrDefault(), list);
            
            return result;
        }
        public Object Clone()
        {
            return (Alias)MemberwiseClone();
        }

    }

    /// <summary>
    /// Plain holder of an alias Tipo and Valore together with the id strings they belong to.
    /// </summary>
    [Serializable]
    public class CurrentAliasValues
    {
        private string _tipo;
        private string _valore;

        private string _idpratica;
        private string _idrigocontratto;
        private string _idcontratto;
        private string _idcliente;

        public string Tipo
        {
            get { return _tipo; }
            set
            {
                if (value != _tipo)
                {
                    _tipo = value;
                }
            }
        }

        public string Valore
        {
            get { return _valore; }
            set
            {
                if (value != _valore)
                {
                    _valore = value;
                }
            }
        }

        public string IdPratica
        {
            get { return _idpratica; }
            set
            {
                if (value != _idpratica)
                {
                    _idpratica = value;
                }
            }
        }

        public string IdRigoContratto
        {
            get { return _idrigocontratto; }
            set
            {
                if (value != _idrigocontratto)
                {
                    _idrigocontratto = value;
                }
            }
        }

        public string IdContratto
        {
            get { return _idcontratto; }
            set
            {
                if (value != _idcontratto)
                {
                    _idcontratto = value;
                }
            }
        }

        public string IdCliente
        {
            get { return _idcliente; }
            set
            {
                if (value != _idcliente)
                {
                    _idcliente = value;
                }
            }
        }
    }

}
