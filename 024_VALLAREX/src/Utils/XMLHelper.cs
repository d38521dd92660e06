/*
 * Converts typed values to and from the strings kept in XML attributes, and flattens lists and
 * string dictionaries into delimited text. AttributeFullRead and AttributeFullWrite dispatch on an
 * RWType descriptor to the matching per-type Attribute*Read/Write helpers. String dictionaries are
 * the exception: they are stored as a child element of p entries, not as an attribute. Empty text
 * maps to null or the supplied default. Most parsers throw on malformed numbers or booleans, while
 * AttributeFloatRead and AttributeEnumRead fall back to the default. The Serialize/DeSerialize
 * methods join and split on a separator, "$$" unless another is passed.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Xml.XPath;
using System.Drawing;

namespace VALLAREX.Utils
{
	public static class XMLHelper
	{
		const string SEPZ = "$$";

		/// <summary>
		/// Describes how one value is stored. T is set only by CreateEnum, giving the enum type to
		/// parse into. The constructor is private, so instances come only from the Create
		/// factories.
		/// </summary>
		public class RWType
		{
			public enum TypeEnum { _string, _dictStringString, _bool, _nbool, _enum, _int, _nint, _nDateTimeYYYYMMDD, _colorRGB }
			TypeEnum _fullRWType;
			public TypeEnum DataType { get { return _fullRWType; } }
			Type _t;
			public Type T { get { return _t; } }
			RWType(TypeEnum fullRWType, Type t)
			{
				this._fullRWType = fullRWType;
				this._t = t;
			}

			public static RWType CreateString() { return new RWType(TypeEnum._string, null); }
			public static RWType CreateEnum(Type t) { return new RWType(TypeEnum._enum, t); }
			public static RWType CreateDictStringString() { return new RWType(TypeEnum._dictStringString, null); }
			public static RWType CreateBool() { return new RWType(TypeEnum._bool, null); }
			public static RWType CreateNBool() { return new RWType(TypeEnum._nbool, null); }
			public static RWType CreateInt() { return new RWType(TypeEnum._int, null); }
            public static RWType CreateNInt() { return new RWType(TypeEnum._nint, null); }
            public static RWType CreateNDateTimeYYYYMMDD() { return new RWType(TypeEnum._nDateTimeYYYYMMDD, null); }
            public static RWType CreateColorRGB() { return new RWType(TypeEnum._colorRGB, null); }
        }

		/// <summary>
		/// Reads the attribute first. Only if there is no attribute, or for a dictionary, does it
		/// look for a child element of the same name, which is how dictionaries are stored. If
		/// neither exists, defaultValue is returned for every type.
		/// </summary>
		public static object AttributeFullRead(XmlNode n, string attbName, RWType fullRWType, object defaultValue)
		{
			object v = defaultValue;
			XmlAttribute a = n.Attributes[attbName];
			// A dictionary skips this branch even when an attribute of that name exists, because
			// AttributeFullWrite also leaves an empty attribute beside the dictionary element.
			if (a != null && fullRWType.DataType != RWType.TypeEnum._dictStringString)
				switch (fullRWType.DataType)
				{
					case RWType.TypeEnum._string: v = a.Value; break;
					// For bool, int and colour, defaultValue is unboxed, so it must then be a
					// boxed value of exactly that type.
					case RWType.TypeEnum._bool: v = XMLHelper.AttributeBRead(a.Value, (bool)defaultValue); break;
					case RWType.TypeEnum._nbool: v = XMLHelper.AttributeNBRead(a.Value); break;
					case RWType.TypeEnum._enum: v = XMLHelper.AttributeEnumRead(fullRWType.T, a.Value, defaultValue); break;
					case RWType.TypeEnum._int: v = XMLHelper.AttributeIntRead(a.Value, (int)defaultValue); break;
                    case RWType.TypeEnum._nint: v = XMLHelper.AttributeNIntRead(a.Value); break;
                    case RWType.TypeEnum._nDateTimeYYYYMMDD: v = XMLHelper.AttributeDateReadAsYYYYMMDD(a.Value); break;
                    case RWType.TypeEnum._colorRGB: v = XMLHelper.AttributeColorRGBRead(a.Value, (Color)defaultValue); break;
                    default:
						throw new NotImplementedException(fullRWType.ToString());
				}
			else
			{
				// attbName is evaluated as an XPath relative to n, so a plain name selects the
				// first child element with that name.
				XmlNode l = n.SelectSingleNode(attbName);
				if (l != null)
					switch (fullRWType.DataType)
					{
						// Only dictionaries are read from a child element. Any other type that
						// reaches here with a matching child element throws
						// NotImplementedException.
						case RWType.TypeEnum._dictStringString:
							{
								Dictionary<string, string> dict = new Dictionary<string, string>();
								v = dict;
								// Each child must be an element with k and v attributes; a
								// repeated k makes Dictionary.Add throw ArgumentException.
								foreach (XmlNode p in l.ChildNodes)
								{
									XmlAttribute ptmp;
									ptmp = p.Attributes["k"];
									string k = ptmp.Value;
									ptmp = p.Attributes["v"];
									string v2 = ptmp.Value;
									dict.Add(k, v2);
								}
							}
							break;
						default:
							throw new NotImplementedException(fullRWType.ToString());
					}
			}
			return v;
		}

		public static void AttributeFullWrite(XmlDocument d, XmlNode n, string attbName, RWType fullRWType, object value)
		{
			// The attribute is appended before the switch, so every type, dictionaries included,
			// leaves an attribute named attbName, which stays empty when nothing is assigned.
			XmlAttribute a = d.CreateAttribute(attbName); n.Attributes.Append(a);
			switch (fullRWType.DataType)
			{
				case RWType.TypeEnum._string:
					if (value != null)
						a.Value = value.ToString();
					break;
				case RWType.TypeEnum._dictStringString:
					// Creates a child element named attbName under n, holding one p element per
					// entry with k and v attributes: the shape AttributeFullRead expects.
					XmlNode nl = d.CreateElement(attbName); n.AppendChild(nl);
					if (value != null)
					{
						Dictionary<string, string> dict = (Dictionary<string, string>)value;
						foreach (string k in dict.Keys)
						{
							XmlNode pn = d.CreateElement("p"); nl.AppendChild(pn);
							XmlAttribute atbK = d.CreateAttribute("k"); atbK.Value = k; pn.Attributes.Append(atbK);
							XmlAttribute atbV = d.CreateAttribute("v"); atbV.Value = dict[k]; pn.Attributes.Append(atbV);
						}
					}
					break;
				case RWType.TypeEnum._bool:
					if (value != null)
						a.Value = AttributeBWrite((bool)value);
					break;
				case RWType.TypeEnum._nbool:
					if (value != null)
						a.Value = AttributeNBWrite((bool?)value);
					break;
				// From here on, value is cast with no null check. Enum, int and colour need a
				// non-null value, while the nullable int and date cases accept null and write an
				// empty string.
				case RWType.TypeEnum._enum: a.Value = AttributeEnumWrite(fullRWType.T, (Enum)value); break;
				case RWType.TypeEnum._int: a.Value = AttributeIntWrite((int)value); break;
				case RWType.TypeEnum._nint: a.Value = AttributeNIntWrite((int?)value); break;
				case RWType.TypeEnum._nDateTimeYYYYMMDD: a.Value = AttributeDateWriteAsYYYYMMDD((DateTime?)value); break;
                case RWType.TypeEnum._colorRGB: a.Value = AttributeColorRGBWrite((Color)value); break;
                default:
					throw new NotImplementedException(fullRWType.ToString());
			}
		}

        /// <summary>
        /// Enum.ToObject converts the value to pType, and ToString yields the member name, or the
        /// number when no member matches. AttributeEnumRead parses either form back.
        /// </summary>
        public static string AttributeEnumWrite(Type pType, Enum pValue)
        {
            return Enum.ToObject(pType, pValue).ToString();
        }

		public static object AttributeEnumRead(Type pType, string pValue, object pDefaultValue)
		{
			// Empty text, or text that Enum.Parse rejects with ArgumentException, yields
			// pDefaultValue.
			if (string.IsNullOrEmpty(pValue)) return pDefaultValue;

			try
			{
				return Enum.Parse(pType, pValue);
			}
			catch (ArgumentException)
			{
				return pDefaultValue;
			}
		}

        /// <summary>
        /// Stores only the date part as a tick count, so noon on a day is written as that day's
        /// midnight ticks. AttributeDateReadAsThicks reads the number back.
        /// </summary>
        public static string AttributeDateWriteAsThicks(DateTime? pDate)
        {
            string v = string.Empty;
            if (pDate.HasValue)
            {
                DateTime d = pDate.Value;
                v = d.Date.Ticks.ToString();
            }
            return v;
        }

		public static int? AttributeIRead(string pValue)
		{
			int? i = null;
			// Only null and empty text give null; non-numeric or out-of-range text makes int.Parse
			// throw.
			if (pValue != null && pValue != string.Empty) i = int.Parse(pValue);
			return i;
		}

        /// <summary>
        /// Null or empty text yields defaultValue. bool.Parse accepts True or False in any letter
        /// case and throws on anything else.
        /// </summary>
        public static bool AttributeBRead(string pValue, bool defaultValue)
        {
            bool? a = AttributeNBRead(pValue);
            if (a == null) return defaultValue;
            else return a.Value;
        }

        public static bool? AttributeNBRead(string pValue)
        {
            bool? b = null;
            if (pValue != null && pValue != string.Empty) b = bool.Parse(pValue);
            return b;
        }

        public static string AttributeBWrite(bool pValue)
        {
            return pValue.ToString();
        }
        
        public static string AttributeNBWrite(bool? pValue)
        {
            string v = string.Empty;
            if (pValue != null) v = pValue.Value.ToString();
            return v;
        }

        /// <summary>
        /// Le vecchie xml usano i ticks come rappresentazione delle date
        /// </summary>
        public static DateTime? AttributeDateReadAsThicks(string pValue)
        {
            DateTime? d = null;
            if (pValue != null && pValue != string.Empty) d = new DateTime(long.Parse(pValue));
            return d;
        }

        /// <summary>
        /// Le nuove xml usano la stringa yyyymmdd come rappresentazione delle date
        /// </summary>
        public static DateTime? AttributeDateReadAsYYYYMMDD(string pValue)
        {
            DateTime? d = null;
            // Text shorter than eight characters gives null. Otherwise the first four characters
            // are the year, the next two the month and the next two the day, anything after is
            // ignored, and non-numeric or out-of-range parts throw.
            if (pValue != null && pValue != string.Empty && pValue.Length >= 8) 
                d = new DateTime(int.Parse(pValue.Substring(0, 4)), int.Parse(pValue.Substring(4, 2)), int.Parse(pValue.Substring(6, 2)));
            return d;
        }

        /// <summary>
        ///Le nuove xml usano la stringa yyyymmdd come rappresentazione delle date
        /// </summary>
        public static string AttributeDateWriteAsYYYYMMDD(DateTime? pDate)
        {
            string v = string.Empty;
            if (pDate.HasValue)
            {
                DateTime d = pDate.Value;
                // Drops the time of day, giving the eight-digit form the reader above expects for
                // four-digit years.
                v = d.Date.ToString("yyyyMMdd");
            }
            return v;
        }

		public static Color AttributeColorRGBRead(string pValue, Color defaultvalue)
		{
			Color c = defaultvalue;
			if (!string.IsNullOrEmpty(pValue))
			{
				// Accepted forms: S;Name and N;Name, looked up by colour name; C;r;g;b; and a bare
				// r;g;b. E.g. "C;0;128;255" splits into four parts and gives FromArgb(0,128,255).
				// A part count that does not fit the prefix keeps defaultvalue, and components
				// outside 0 to 255 make FromArgb throw.
				string[] cc = pValue.Split(new char[] { ';' });
				if (cc.Length > 0)
				{
					switch (cc[0])
					{
						case "S": if (cc.Length == 2) c = System.Drawing.Color.FromName(cc[1]); break;
						case "N": if (cc.Length == 2) c = System.Drawing.Color.FromName(cc[1]); break;
						case "C": if (cc.Length == 4) c = System.Drawing.Color.FromArgb(int.Parse(cc[1]), int.Parse(cc[2]), int.Parse(cc[3])); break;
						default:
							if (cc.Length == 3) return System.Drawing.Color.FromArgb(int.Parse(cc[0]), int.Parse(cc[1]), int.Parse(cc[2]));
							break;
					}
				}
			}
			return c;
		}

        public static string AttributeColorRGBWrite(Color color)
        {
            // System colours are tested first because they also count as named colours.
            if (color.IsSystemColor) return "S;" + color.Name;
            if (color.IsNamedColor) return "N;" + color.Name;
            return "C;" + color.R + ";" + color.G + ";" + color.B;
        }

		public static float AttributeFloatRead(string pValue, float defaultvalue)
		{
			float f = defaultvalue;
			float t = 0;
			// Unparseable or null text keeps defaultvalue. Parsing uses the current culture, as
			// does the ToString in AttributeFloatWrite.
			if (float.TryParse(pValue, out t)) f = t;
			return f;
		}

		public static string AttributeFloatWrite(float value)
		{
			return value.ToString();
		}

		public static string AttributeStringRead(string pValue, string defaultvalue)
		{
			return (string.IsNullOrEmpty(pValue)) ? defaultvalue : pValue;
		}
		public static string AttributeStringWrite(string value)
		{
			return value;
		}

        public static int? AttributeNIntRead(string pValue)
        {
            return AttributeNIntRead(pValue, null);
        }

        /// <summary>
        /// Null or empty text keeps defaultValue; any other text goes through int.Parse and throws
        /// if it is not an integer.
        /// </summary>
        public static int? AttributeNIntRead(string pValue, int? defaultValue)
        {
            int? i = defaultValue;
            if (pValue != null && pValue != string.Empty) i = int.Parse(pValue);
            return i;
        }


        public static string AttributeNIntWrite(int? pValue)
        {
            string v = string.Empty;
            if (pValue != null) v = pValue.Value.ToString();
            return v;
        }


		public static string AttributeIntWrite(int pValue)
		{
			return pValue.ToString();
		}
		public static int AttributeIntRead(string pValue,int defaultValue)
		{
			int v = defaultValue;
			if (!string.IsNullOrEmpty(pValue)) v = int.Parse(pValue);
			return v;
		}


        public static decimal? AttributeNDecRead(string pValue)
        {
            decimal? d = null;
            if (pValue != null && pValue != string.Empty) d = decimal.Parse(pValue);
            return d;
        }

        
        public static string AttributeNDecWrite(decimal? pValue)
        {
            string v = string.Empty;
            if (pValue != null) v = pValue.Value.ToString();
            return v;
        }


        /// <summary>
        /// Joins each item's ToString with "$$"; a null list gives an empty string. DeSerializeList
        /// splits the text back, but into strings.
        /// </summary>
        public static string SerializeList(System.Collections.ArrayList pStringList)
        {
            StringBuilder b = new StringBuilder();
            if (pStringList != null)
            {
                foreach (object s in pStringList)
                {
                    if (b.Length > 0) b.Append(XMLHelper.SEPZ);
                    b.Append(s.ToString());
                }
            }
            return b.ToString();
        }


        public static string SerializeListL(List<string> pStringList)
        {
            return SerializeListL(pStringList, XMLHelper.SEPZ);
        }

		public static string SerializeListL(List<string> pStringList, string sep)
		{
			StringBuilder b = new StringBuilder();
			if (pStringList != null)
			{
				foreach (string s in pStringList)
				{
                    if (b.Length > 0) b.Append(sep);
					b.Append(s);
				}
			}
			return b.ToString();
		}


		public static string SerializeStringArray(string[] pStringList)
		{
			return SerializeStringArray(pStringList, XMLHelper.SEPZ);
		}
		/// <summary>
		/// A null array gives an empty string, the same as an empty array.
		/// </summary>
		public static string SerializeStringArray(string[] pStringList, string sep)
		{
			if (pStringList != null)
			{
				List<string> l = new List<string>(pStringList);
				return SerializeListL(l, sep);
			}
			return string.Empty;
		}

		/// <summary>
		/// Writes key, sepInner, value for each entry and separates pairs with sepPair, in
		/// dictionary enumeration order. E.g. {a:1, b:2} with ";" and "=" gives "a=1;b=2".
		/// </summary>
		static public string SerializeDictSS(Dictionary<string, string> pStringDict, string sepPair, string sepInner)
		{
			StringBuilder b = new StringBuilder();
			if (pStringDict != null)
			{
                foreach (string s in pStringDict.Keys)
				{
                    if (b.Length > 0) b.Append(sepPair);
					b.Append(s);
					b.Append(sepInner);
                    b.Append(pStringDict[s]);
				}
			}
			return b.ToString();
		}




		public static string SerializeListLI(List<int> pIntList)
		{
			if (pIntList != null)
			{
				List<string> l = new List<string>();
				foreach (int i in pIntList)
					l.Add(i.ToString());
				return SerializeListL(l);
			}
			return string.Empty;
		}



		/// <summary>
		/// Splits on sepPair, then cuts each piece at its first sepInner, so values may contain
		/// sepInner: "a=1;b=x=y" gives a→1 and b→x=y. Pieces without sepInner are dropped, and a
		/// repeated key throws.
		/// </summary>
		static public Dictionary<string, string> DeSerializeDictSS(string pStringDict, string sepPair, string sepInner)
		{
            Dictionary<string, string> dict = new Dictionary<string, string>();
			List<string> s = DeSerializeListL(pStringDict, sepPair);
			foreach (string ss in s)
			{
				int i = ss.IndexOf(sepInner);
				if (i >= 0) dict.Add(ss.Substring(0, i), ss.Substring(i + sepInner.Length));
			}
			return dict;
		}






		/// <summary>
		/// Splits on every "$$" from left to right. Inner empty pieces are kept but a trailing one
		/// is not: "a$$$$b" gives a, empty, b, while "a$$" gives only a. An empty string gives an
		/// empty list.
		/// </summary>
		public static System.Collections.ArrayList DeSerializeList(string pList)
		{
			System.Collections.ArrayList a = new System.Collections.ArrayList();
			int si = 0;
			int s = pList.IndexOf(SEPZ, si);
			while (s >= 0)
			{
				a.Add(pList.Substring(si, s - si));
				si = s + SEPZ.Length;
				s = pList.IndexOf(SEPZ, si);
			}
			if (si < pList.Length) a.Add(pList.Substring(si));
			return a;
		}

		public static List<string> DeSerializeListL(string pList)
		{
			return DeSerializeListL(pList, SEPZ);
		}

		public static List<string> DeSerializeListL(string pList, string sep)
		{
			List<string> a = new List<string>();
			int si = 0;
			int s = pList.IndexOf(sep, si);
			while (s >= 0)
			{
				a.Add(pList.Substring(si, s - si));
				si = s + sep.Length;
				s = pList.IndexOf(sep, si);
			}
			if (si < pList.Length) a.Add(pList.Substring(si));
			return a;
		}

		public static List<int> DeSerializeListLI(string pList)
		{
			List<int> a = new List<int>();
			// Every piece must parse as an int, so an empty inner piece throws FormatException.
			List<string> l = DeSerializeListL(pList);
			foreach (string s in l)
				a.Add(int.Parse(s));
			return a;
		}







		public static System.Collections.ArrayList DeSerializeListI(string pList)
		{
			System.Collections.ArrayList a = new System.Collections.ArrayList();
			System.Collections.ArrayList l = DeSerializeList(pList);
			foreach (string s in l)
				a.Add(int.Parse(s));
			return a;
		}


		public static string[] DeSerializeStringArray(string pList)
		{
			return DeSerializeStringArray(pList, XMLHelper.SEPZ);
		}

		/// <summary>
		/// Returns null rather than an empty array when the text yields no pieces, as for an empty
		/// string.
		/// </summary>
		public static string[] DeSerializeStringArray(string pList, string sep)
		{
			string[] a = null;
			List<string> l = DeSerializeListL(pList, sep);
			if (l.Count > 0)
			{
				a = new string[l.Count];
				Array.Copy(l.ToArray(), a, l.Count);
			}
			return a;
		}




	}
}
