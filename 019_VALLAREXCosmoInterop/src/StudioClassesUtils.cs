/*
 * Collects static helpers used by the interop classes: typed get and set wrappers over untyped
 * Hashtables, comparisons for nullable ints, strings and sorted ints, a lookup for
 * language-suffixed field names, and string splitting. Its XMLHelper readers and writers turn
 * decimals, dates, ints, booleans, enums and ArrayLists into attribute strings and back. The
 * Get...SafeI accessors store a default under any missing key, so reading a Hashtable through them
 * changes it; GetObject does not. Readers and writers come in pairs, each reader parsing its
 * writer's format, and decimals and nullable ints use the en-US culture, so the text does not
 * depend on the machine's culture.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Text;
using System.Xml;
using VALLAREX.DataAccess.Globalization;
using System.Collections.Generic;

namespace VALLAREX.Cosmo.Interop 
{
    public static class StudioClassesUtils
    {
        
        /// <summary>
        /// Throws a NullReferenceException if o is null, because it calls GetType.
        /// </summary>
        public static string ExcetptionInvalidTypeMsg(Object o)
        {
            return "Invalid type: " + o.GetType();
        }

        /// <summary>
        /// A read-only lookup: a missing key gives null and the table is left as it was, unlike the
        /// Safe accessors below.
        /// </summary>
        public static Object GetObject(Hashtable h, string key)
        {
            if (h.ContainsKey(key))
            {
                return h[key];
            }
            return null;
        }
        /// <summary>
        /// A missing key is added with 0 and 0 is returned, so later reads find the key. A present
        /// value must be a boxed int, or the cast throws.
        /// </summary>
        public static int GetIntSafeI(Hashtable h, string key)
        {
            if (h.ContainsKey(key)) 
            {
                return (int) h[key];
            }
            h.Add(key, 0);
            return 0;
        }
        /// <summary>
        /// A missing key is added with a null value. A present entry may be null or a boxed int,
        /// and both unbox to int?.
        /// </summary>
        public static int? GetNIntSafeI(Hashtable h, string key)
        {
            if (h.ContainsKey(key))
            {
                return (int?)h[key];
            }
            h.Add(key, null);
            return null;
        }
        public static DateTime? GetNDateTimeSafeI(Hashtable h, string key)
        {
            if (h.ContainsKey(key))
            {
                return (DateTime?)h[key];
            }
            h.Add(key, null);
            return null;
        }

        /// <summary>
        /// Builds the field name for the current language. For a single-language product the field
        /// name is returned unchanged; otherwise an underscore and the language's position are
        /// appended, so "Descr" with a language at position 2 gives "Descr_2". With no language id,
        /// the suffix is used only when exactly one language is available; when no language
        /// matches, the result is null.
        /// </summary>
        public static string GetLanguagedField(ProductLanguagesInfo productLanguagesInfo, string currentLanguageId, string field)
        {
            string lField = null;
            LanguageInfo f = null;
            if (!productLanguagesInfo.MultiLanguage)
            {
                lField = field;
            }
            else
            {
                //innanzitutto verifico che ci sia un languageID
                if (currentLanguageId == null)
                {
                    //non c'è ID quindi si cerca se ce ne sono
                    if (productLanguagesInfo.LanguagesInfoAvailable.Count == 1)
                    {
                        ICollection languageInfoCollection = productLanguagesInfo.LanguagesInfoAvailable.Values;

                        //se ce n'è solo una è quella da ritornare
                        IEnumerator languageEnumerator = languageInfoCollection.GetEnumerator();
                        if (languageEnumerator.MoveNext())
                        {
                            f = (LanguageInfo)languageEnumerator.Current;
                        }
                    }
                }
                else
                {
                    //bisogna cercare il positional code della lingua
                    if (productLanguagesInfo.LanguagesInfoAvailable.ContainsKey(currentLanguageId))
                    {
                        f = (LanguageInfo) productLanguagesInfo.LanguagesInfoAvailable[currentLanguageId];
                    }
                }
                if (f != null)
                {
                    lField = field + "_" + f.Position;
                }
            }
            return lField;
        }
        /// <summary>
        /// Remove followed by Add replaces any existing value; Hashtable.Remove does nothing when
        /// the key is missing, so this also inserts new keys.
        /// </summary>
        public static void SetIntI(Hashtable h, string key, int value)
        {
            h.Remove(key);
            h.Add(key, value);
        }

        public static void SetObject(Hashtable h, string key, object value)
        {
            h.Remove(key);
            h.Add(key, value);
        }

        public static string GetStringSafeI(Hashtable h, string key)
        {
            if (h.ContainsKey(key))
            {
                return (string) h[key];
            }
            h.Add(key, null);
            return null;
        }
        
        public static void SetStringI(Hashtable h, string key, string value)
        {
            h.Remove(key);
            h.Add(key, value);
        }

        
        /// <summary>
        /// A missing key gets a new empty list, which is stored before it is returned, so items
        /// added to the result stay in the table; ArrayListAddValueI relies on this.
        /// </summary>
        public static ArrayList GetArrayListSafeI(Hashtable h, string key)
        {
            if (h.ContainsKey(key)) 
            {
                return (ArrayList) h[key];
            }
            else
            {
                ArrayList lAl = new ArrayList();
                h.Add(key, lAl);
                return lAl;
            }
        }
        
        public static void ArrayListAddValueI(Hashtable h, string key, object value)
        {
            ArrayList lAl = GetArrayListSafeI(h, key);
            lAl.Add(value);
        }

        /// <summary>
        /// Two nulls count as equal; a null and a value do not.
        /// </summary>
        public static bool CompareNInt(int? v1, int? v2)
        {
            return
                (!v1.HasValue && !v2.HasValue) ||
                (v1.HasValue && v2.HasValue && (v1.Value == v2.Value));
        }

        public static string ToStringNInt(int? v, string nulltext)
        {
            if (v.HasValue)
                return v.Value.ToString();
            else
                return nulltext;
        }


        /// <summary>
        /// Returns 1, -1 or 0, with the sign flipped for any direction other than ascending, for
        /// use as a sort comparison. For example, v1=5 and v2=3 give 1 ascending and -1 descending.
        /// </summary>
        public static int IntCompare(int v1, int v2, OrderByDirectionEnum dir)
        {
            int res = 0;
            int sign = (dir == OrderByDirectionEnum.ascending ? 1 : -1);
            if (v1 == v2)
            {
                res = 0;
            }
            else if (v1 > v2)
            {
                res = sign;
            }
            else if (v1 < v2)
            {
                res = -sign;
            }
            return res;
        }

        /// <summary>
        /// Drops the sub-millisecond ticks (10,000 per millisecond), so 1,234,567 ticks become
        /// 1,230,000. The Kind is not carried over, because the new DateTime is built from ticks
        /// alone.
        /// </summary>
        public static DateTime DateTimeMillisPrecision(DateTime dt)
        {
            long ticks = dt.Ticks;
            return new DateTime(ticks - ticks % TimeSpan.TicksPerMillisecond);
        }


        public static class Text
        {
            
            /// <summary>
            /// Null and empty count as the same value, so null against "" is true; any other pair
            /// is compared with ordinal ==.
            /// </summary>
            public static bool StringCompare(string s1, string s2)
            {
                if ((String.IsNullOrEmpty(s1)) && (String.IsNullOrEmpty(s2))) 
                {
                    return true;
                }
                if ((String.IsNullOrEmpty(s1)) || (String.IsNullOrEmpty(s2))) 
                {
                    return false;
                }
                return (s1 == s2);
            }

            /// <summary>
            /// Splits on the whole separator string. Empty pieces between separators are kept, but
            /// a trailing empty piece is not: "a,,b," with "," gives "a", "", "b", and an empty
            /// input gives an empty list. pList must not be null.
            /// </summary>
            public static List<string> SplitString(string pList, string sep)
            {
                List<string> lRes = new List<string>();
                
                int start = 0;
                int pos = pList.IndexOf(sep, start);
                while (pos >= 0)
                {
                    lRes.Add(pList.Substring(start, pos - start));
                    start = pos + sep.Length;
                    pos = pList.IndexOf(sep, start);
                }
                if (start < pList.Length)
                {
                    lRes.Add(pList.Substring(start));
                }
                return lRes;
            }

            /// <summary>
            /// Splits at the first occurrence only and reports whether one was found. When none is
            /// found, before holds the whole input and after is empty; "k=v=w" with "=" gives "k"
            /// and "v=w".
            /// </summary>
            public static bool SplitStringSingle(string pList, string sep, out string before, out string after)
            {
                bool lRes = false;
                
                int pos = pList.IndexOf(sep);
                if (pos >= 0)
                {
                    lRes = true;
                    before = pList.Substring(0, pos);
                    // Skips the whole separator after the match, so "after" starts right after it.
                    after = (pos < pList.Length ? pList.Substring(pos+sep.Length) : String.Empty);
                }
                else
                {
                    before = pList;
                    after = String.Empty;
                }
                return lRes;
            }
        }
            
        public static class XMLHelper
        {
            
            /// <summary>
            /// Creates the attribute from d, which must be the document that owns n.
            /// </summary>
            public static void AttributeAppend(XmlDocument d, XmlNode n, string attributeName, string attributeValue)
            {
                XmlAttribute newAttribute = d.CreateAttribute(attributeName);
                newAttribute.Value = attributeValue;
                n.Attributes.Append(newAttribute);
                
            }
            
            public static string AttributeValueGet(XmlNode n, string attributeName)
            {
                string res = null;
                XmlAttribute att = n.Attributes[attributeName];
                if (att != null) {
                    res = att.Value;
                }
                return res;
            }
        
            
            /// <summary>
            /// Parses with en-US rules, so "." is the decimal separator whatever the thread
            /// culture. Empty or null text gives null, and unparsable text throws FormatException.
            /// </summary>
            public static decimal? AttributeNDecRead(string pValue)
            {
                IFormatProvider lFrm = new CultureInfo("en-US", true);
                decimal? lRes = null;
                if (!String.IsNullOrEmpty(pValue))
                {
                    lRes = decimal.Parse(pValue, lFrm);
                }
                
                //esco
                return lRes;
            }
            
            public static string AttributeNDecWrite(decimal? pValue)
            {
                string lRes = String.Empty;
                if (pValue.HasValue)
                {
                    lRes = StudioClassesUtils.XMLHelper.AttributeDecWrite(pValue.Value);
                }
                
                //esco
                return lRes;
                
            }

            
            /// <summary>
            /// The default is used both when the attribute is missing and when its value is empty.
            /// </summary>
            public static decimal AttributeDecReadFromNode(XmlNode n, string attributeName, decimal defaultValue)
            {
                XmlAttribute att = n.Attributes[attributeName];
                if (att != null) {
                    return AttributeDecRead(att.Value, defaultValue);
                }
                return defaultValue;
            }
        
            
            public static decimal AttributeDecRead(string pValue, decimal defaultValue)
            {
                IFormatProvider lFrm = new CultureInfo("en-US", true);
                decimal lRes = defaultValue;
                if (!String.IsNullOrEmpty(pValue))
                {
                    lRes = decimal.Parse(pValue, lFrm);
                }
                
                //esco
                return lRes;
            }
            
            public static string AttributeDecWrite(decimal pValue)
            {
                IFormatProvider lFrm = new CultureInfo("en-US", true);
                return pValue.ToString(lFrm);
                
            }

            
            /// <summary>
            /// Reads the first eight characters as a four-digit year, a two-digit month and a
            /// two-digit day. Shorter text gives null and extra characters are ignored, while
            /// non-digits or an invalid date throw.
            /// </summary>
            public static DateTime? AttributeDateReadAsYYYYMMDD(string pValue)
            {
                DateTime? lRes = null;
                if ((pValue != null) && (pValue != String.Empty) && (pValue.Length >= 8))
                {
                    lRes = new DateTime(int.Parse(pValue.Substring(0,4))
                                        , int.Parse(pValue.Substring(4,2))
                                        , int.Parse(pValue.Substring(6,2))
                                        );
                }
                
                //esco
                return lRes;
            }
            
            /// <summary>
            /// Only the date part is written, as eight digits in yyyyMMdd form, which
            /// AttributeDateReadAsYYYYMMDD reads back.
            /// </summary>
            public static string AttributeDateWriteAsYYYYMMDD(DateTime? pDate)
            {
                string lRes = String.Empty;
                if (pDate.HasValue)
                {
                    DateTime lDate = pDate.Value;
                    lRes = lDate.Date.ToString("yyyyMMdd");
                }
                
                //esco
                return lRes;
            }

            
            public static DateTime? AttributeDateReadAsThicks(string pValue)
            {
                DateTime? lRes = null;
                if ((pValue != null) && (pValue != String.Empty))
                {
                    lRes = new DateTime(Int64.Parse(pValue));
                }
                
                //esco
                return lRes;
            }
            
            /// <summary>
            /// Writes the ticks of the date part only, so the time of day is dropped and
            /// AttributeDateReadAsThicks reads back midnight of the same day.
            /// </summary>
            public static string AttributeDateWriteAsThicks(DateTime? pDate)
            {
                string lRes = String.Empty;
                if (pDate.HasValue)
                {
                    DateTime lDate = pDate.Value;
                    lRes = lDate.Date.Ticks.ToString();
                }
                
                //esco
                return lRes;
            }

            
            /// <summary>
            /// Parses with the current culture, unlike AttributeNIntRead, which uses en-US. Null or
            /// empty text gives the default, and any other bad text throws.
            /// </summary>
            public static int AttributeIntRead(string pValue, int defaultValue)
            {
                int lRes = defaultValue;
                if ((pValue != null) && (pValue != String.Empty))
                {
                    lRes = int.Parse(pValue);
                }
                
                //esco
                return lRes;
            }
            
            public static string AttributeIntWrite(int pValue)
            {
                return pValue.ToString();
                
            }

            public static int? AttributeNIntRead(string pValue)
            {
                IFormatProvider lFrm = new CultureInfo("en-US", true);
                int? lRes = null;
                if (!String.IsNullOrEmpty(pValue))
                {
                    lRes = int.Parse(pValue, lFrm);
                }
                
                //esco
                return lRes;
            }
            
            public static string AttributeNIntWrite(int? pValue)
            {
                string lRes = String.Empty;
                if (pValue.HasValue)
                {
                    lRes = StudioClassesUtils.XMLHelper.AttributeIntWrite(pValue.Value);
                }
                
                //esco
                return lRes;
                
            }
            
            /// <summary>
            /// Unlike AttributeDecRead, invalid text does not throw but falls back to the default;
            /// bool.TryParse accepts true and false in any letter case.
            /// </summary>
            public static bool AttributeBoolRead(string pValue, bool defaultValue)
            {
                bool lRes = defaultValue;
                if ((pValue != null) && (pValue != String.Empty))
                {
                    if (!bool.TryParse(pValue, out lRes))
                    {
                        lRes = defaultValue;
                    }
                }
                return lRes;
            }
            
            /// <summary>
            /// Writes lower-case "true" or "false", whereas AttributeBoolWrite keeps the "True" and
            /// "False" of bool.ToString; the TryParse-based readers accept both.
            /// </summary>
            public static string AttributeBoolNWrite(bool? pValue)
            {
                if (!pValue.HasValue)
                {
                    return String.Empty;
                }
                return pValue.Value.ToString().ToLower();
            }

            /// <summary>
            /// Null, empty and unparsable text all give null.
            /// </summary>
            public static bool? AttributeBoolNRead(string pValue)
            {
                bool? lRes = null;
                bool lVal;
                if ((pValue != null) && (pValue != String.Empty))
                {
                    if (bool.TryParse(pValue, out lVal))
                    {
                        lRes = lVal;
                    }
                }
                return lRes;
            }

            public static string AttributeBoolWrite(bool pValue)
            {
                return pValue.ToString();
            }
            
            /// <summary>
            /// Enum.Parse is case-sensitive here and throws on a name that is not in the enum; null
            /// or empty text returns the default unchanged.
            /// </summary>
            public static object AttributeEnumRead(string pValue, System.Type type, object defaultValue)
            {
                object lRes = defaultValue;
                if ((pValue != null) && (pValue != String.Empty))
                {
                    lRes = Enum.Parse(type, pValue);
                }
                
                //esco
                return lRes;
            }
            
            public static string AttributeEnumWrite(object pValue)
            {
                return pValue.ToString();
                
            }

            /// <summary>
            /// Joins each item's ToString with commas, so 1, 2, 3 gives "1,2,3" and an empty list
            /// gives an empty string.
            /// </summary>
            public static string AttributeALintWrite(ArrayList l)
            {
                StringBuilder lSb = new StringBuilder();
                string separator = "";
                foreach (object item in l)
                {
                    lSb.Append(separator + item.ToString());
                    separator = ",";
                }
                
                return lSb.ToString();
            }
            
            /// <summary>
            /// Items that are empty or not valid ints are skipped without error, so "1,,x,3" gives
            /// 1 and 3; the list holds boxed ints.
            /// </summary>
            public static ArrayList AttributeALintRead(string s)
            {
                ArrayList l = new ArrayList();
                if (s != null)
                {
                    string[] splittedString = s.Split(new char[] {','});
                    foreach(string item in splittedString)
                    {
                        if (!String.IsNullOrEmpty(item))
                        {
                            int res = 0;
                            if (int.TryParse(item, out res))
                            {
                                l.Add(res);
                            }
                        }
                    }
                }
                return l;
            }

            public static string AttributeALStringWrite(ArrayList l, string pSep)
            {
                StringBuilder lSb = new StringBuilder();
                string separator = "";
                foreach (object item in l)
                {
                    lSb.Append(separator + item.ToString());
                    separator = pSep;
                }
                
                return lSb.ToString();
            }
            
            /// <summary>
            /// Uses Text.SplitString, so the separator may be several characters long and a
            /// trailing empty piece is dropped.
            /// </summary>
            public static ArrayList AttributeALStringRead(string s, string sep)
            {
                ArrayList l = new ArrayList();
                if (s != null)
                {
                    l.AddRange(Text.SplitString(s, sep));
                }
                return l;
            }
            
        }
        

        
    }
        /// <summary>
        /// Every field starts as an empty string, so a new instance has no null members.
        /// </summary>
        public class InvoiceIssuerAddressInfo
    {
        public string Via = "";
        public string Num = "";
        public string CodComune = "";
        public string Provincia = "";
        public string CAP = "";
        public string Email = "";
        public string Fax = "";
        public string Tel = "";
    }
}
