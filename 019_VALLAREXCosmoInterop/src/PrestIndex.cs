/*
 * Models service indexes: PrestIndex pairs a key with a description, PrestIndexCombo is an ordered
 * list of PrestIndex under its own key, and PrestIndexValues maps index keys to values.
 * GetGroupValue takes a key list like the one GetKeys returns and builds one composite string from
 * the values, so the combo's order fixes the string's layout.
 */
using System;
using System.Collections;
using System.Text;

namespace VALLAREX.Cosmo.Interop
{
    #region PrestIndex
    [Serializable]
    public class PrestIndex
    {
        public const string KEY = "index";
        private string _key;
        private string _desc;
        public PrestIndex()
        {
        }
        public PrestIndex(string pKey, string pDescription)
        {
            _key = pKey;
            _desc = pDescription;
        }
        public string Key
        {
            get
            {
                return _key;
            }
            set
            {
                _key = value;
            }
        }
        public string Description
        {
            get
            {
                return _desc;
            }
            set
            {
                _desc = value;
            }
        }
        /// <summary>
        /// Both fields are immutable strings, so a new instance over the same references is an
        /// independent copy.
        /// </summary>
        public PrestIndex Clone()
        {
            return new PrestIndex(_key, _desc);
        }
    }
    #endregion
    #region PrestIndexValues

    [Serializable]
    public class PrestIndexValues : Hashtable
    {
        public PrestIndexValues()
        {

        }

        /// <summary>
        /// Hashtable implements ISerializable, so a derived class needs this constructor to be
        /// rebuilt during deserialization.
        /// </summary>
        protected PrestIndexValues(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Wraps each key's value in dollar signs and writes % for a missing key. For keys [a, b]
        /// with only a mapped to 1, the result is "$1$$%$"; an empty key list gives an empty
        /// string.
        /// </summary>
        public string GetGroupValue(ArrayList pKeys)
        {
            StringBuilder sb = new StringBuilder();
            foreach (string key in pKeys)
            {
                sb.Append("$");
                if (ContainsKey(key))
                {
                    sb.Append(this[key].ToString());
                }
                else
                {
                    sb.Append("%");
                }
                sb.Append("$");
            }
            return sb.ToString();
        }
        /// <summary>
        /// Copies the entries into a new table. Values are shared, not cloned, and every key must
        /// be a string or the loop cast throws.
        /// </summary>
        public PrestIndexValues Clone()
        {
            PrestIndexValues res = new PrestIndexValues();
            foreach (string k in Keys)
            {
                res.Add(k, this[k]);
            }
            return res;
        }
    }
    #endregion
    #region PrestIndexCombo
    [Serializable]
    public class PrestIndexCombo : ArrayList
    {
        private string _key;
        public PrestIndexCombo()
        { 
        }
        public PrestIndexCombo(string pKey)
        {
            _key = pKey;
        }
        public PrestIndexCombo(string pKey, params PrestIndex[] pPrestIndexes) : this(pKey)
        {
            AddRange(pPrestIndexes);
        }
        /// <summary>
        /// Returns the keys in list order, which is the order GetGroupValue then follows.
        /// </summary>
        public ArrayList GetKeys()
        {
            ArrayList res = new ArrayList();
            foreach (PrestIndex pi in this)
            {
                res.Add(pi.Key);
            }
            return res;
        }
        public string Key
        {
            get
            {
                return _key;
            }
            set
            {
                _key = value;
            }
        }
        /// <summary>
        /// Clones each PrestIndex, so the copy can be edited without touching this list.
        /// </summary>
        public PrestIndexCombo Clone()
        {
            PrestIndexCombo res = new PrestIndexCombo(_key);
            foreach (PrestIndex pIndex in this)
            {
                res.Add(pIndex.Clone());
            }
            return res;
        }
    }
    #endregion
}
