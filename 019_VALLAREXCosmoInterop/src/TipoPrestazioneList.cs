/*
 * Wraps an ArrayList of service-type code strings behind add, copy and lookup methods, and
 * enumerates them for foreach. Intersect tells whether any code of another list is present here.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace VALLAREX.Cosmo.Interop
{
    [Serializable]
    public class TipoPrestazioneList : IEnumerable
    {
        ArrayList _codeList = new ArrayList();

        public void Initialize(List<string> pList)
        {
            _codeList.Clear();
            _codeList.AddRange(pList);
        }
        /// <summary>
        /// Clears before copying, so passing this same instance leaves it empty.
        /// </summary>
        public void Initialize(TipoPrestazioneList pList)
        {
            _codeList.Clear();
            AddRange(pList);
        }
        public void Clear()
        {
            _codeList.Clear();
        }
        public int Count
        {
            get
            {
                return _codeList.Count;
            }
        }
        public bool Contains(string value)
        {
            return _codeList.Contains(value);
        }
        /// <summary>
        /// Duplicates are allowed. Returns the index where the code was stored.
        /// </summary>
        public int Add(string value)
        {
            return _codeList.Add(value);
        }
        public void AddRange(List<string> values)
        {
            _codeList.AddRange(values);
        }
        public void AddRange(TipoPrestazioneList values)
        {
            foreach (string pCode in values)
            {
                _codeList.Add(pCode);
            }
        }
        /// <summary>
        /// Returns a new List, so changes to it do not affect this instance.
        /// </summary>
        public List<string> ToList()
        {
            List<string> res = new List<string>();
            foreach (string pCode in _codeList)
            {
                res.Add(pCode);
            }
            return res;
        }
        /// <summary>
        /// Returns true at the first code of pList found here; a null or empty pList gives false.
        /// Elements of pList must be strings.
        /// </summary>
        public bool Intersect(ArrayList pList)
        {
            bool res = false;
            if (pList != null)
            {
                foreach (string pCode in pList)
                {
                    if (_codeList.Contains(pCode))
                    {
                        res = true;
                        break;
                    }
                }
            }
            return res;
        }
        /// <summary>
        /// Joins the codes with commas, so A and B give "A,B". An empty list gives an empty string.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            foreach(string s in _codeList)
            {
                if (sb.Length > 0)
                {
                    sb.Append(",");
                }
                sb.Append(s);
            }
            return sb.ToString();
        }

        #region IEnumerable Members

        public IEnumerator GetEnumerator()
        {
            return _codeList.GetEnumerator();
        }

        #endregion
    }
}
