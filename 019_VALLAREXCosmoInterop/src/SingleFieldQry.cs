/*
 * Serializes one string search condition (value, case flag, search mode and, for bounded searches,
 * a second value) to and from the attributes of an XML element. It also converts to and from flat
 * text made of name=value pairs joined by "##". The text form goes through the XML form in both
 * directions: SerializeToString renders the element built by GetXml, and FillFromString builds a
 * detached element and passes it to FillFromXml. Both string entry points catch exceptions and
 * return either the message or null.
 */
using System;
using System.Text;
using System.Xml;


namespace VALLAREX.Cosmo.Interop
{
    [Serializable]
    public class SingleFieldQry : StringSearchParams
    {
        private const string XMLK_VALUE = "Value";
        private const string XMLK_IGNORECASE = "IgnoreCase";
        private const string XMLK_VALUE2FORBOUNDED = "Value2ForBounded";
        private const string XMLK_SEARCHMODE = "SearchMode";
        private const string SEPARATOR= "##";
        /// <summary>
        /// FillFromXml uses this constructor when no target object is passed.
        /// </summary>
        public SingleFieldQry(){} /*da usare in remoting*/
        public SingleFieldQry(StringSearchParams.SearchModeEnum pSearchMode, string pValue)
            :
                base(pSearchMode, pValue)
            
        {}

        /// <summary>
        /// 
        /// </summary>
        /// <param name="pXDoc"></param>
        /// <param name="pXmlRootNodeName"></param>
        /// <returns></returns>
        public XmlNode GetXml(XmlDocument pXDoc, string pXmlRootNodeName)
        {
            //se il documento XML non è passato, ne creo uno qui
            XmlDocument lXDoc = pXDoc;
            // The element is created but never appended, so the caller must insert the returned
            // node whether or not pXDoc was given.
            if (lXDoc == null)
            {
                lXDoc = new XmlDocument();
            }
            
            //creo il tag root 
            XmlNode lNRoot = lXDoc.CreateElement(pXmlRootNodeName);

            // An empty or null Value yields a bare element with no attributes at all; reading such
            // an element back changes nothing on the target object.
            if (!String.IsNullOrEmpty(this.Value))
            {
                //creo gli attributi del tag
                XmlAttribute lAValue = lXDoc.CreateAttribute(XMLK_VALUE);
                lAValue.Value = this.Value;
                lNRoot.Attributes.Append(lAValue);
                XmlAttribute lAIgnc =lXDoc.CreateAttribute(XMLK_IGNORECASE);
                lAIgnc.Value=this.IgnoreCase.ToString();
                lNRoot.Attributes.Append(lAIgnc);
                // The second bound is written only for bounded searches, and only when it is
                // non-empty.
                if (this.SearchMode == StringSearchParams.SearchModeEnum.bounded && !String.IsNullOrEmpty(this.Value2ForBounded))
                {
                    XmlAttribute lAVal2ForBounded =lXDoc.CreateAttribute(XMLK_VALUE2FORBOUNDED);
                    lAVal2ForBounded.Value=this.Value2ForBounded;
                    lNRoot.Attributes.Append(lAVal2ForBounded);
                }
                XmlAttribute lASrchMod =lXDoc.CreateAttribute(XMLK_SEARCHMODE);
                lASrchMod.Value=this.SearchMode.ToString();
                lNRoot.Attributes.Append(lASrchMod);

            }
            return (lNRoot);
        }
        
        /// <summary>
        /// When pField is given, it is updated in place and returned. Attributes with other names
        /// are ignored, and a missing attribute leaves the matching property as it was.
        /// </summary>
        public static SingleFieldQry FillFromXml(XmlNode pNode, SingleFieldQry pField)
        {
            if (pField==null) 
            {
                pField = new SingleFieldQry();
            }
            
            
            foreach (XmlAttribute lAt in pNode.Attributes)
            {
                switch (lAt.Name)
                {
                    case XMLK_VALUE: 
                        pField.Value = lAt.Value;
                        break;
                    case XMLK_IGNORECASE: 
                        // Boolean.Parse throws on any text other than true or false in any letter
                        // case; FillFromString catches this and returns null.
                        pField.IgnoreCase = Boolean.Parse(lAt.Value);
                        break;
                    case XMLK_VALUE2FORBOUNDED: 
                        pField.Value2ForBounded = lAt.Value;
                        break;
                    case XMLK_SEARCHMODE: 
                            pField.SearchMode = DeserializeSeachMode(lAt.Value);
                        break;
                }
            }
            return pField;
            
        }
        /// <summary>
        /// Compares the text against each enum member's ToString, case-sensitively; any
        /// unrecognised text, including null, falls back to exact.
        /// </summary>
        private static StringSearchParams.SearchModeEnum DeserializeSeachMode(string pString)
        {
            SearchModeEnum lRes = SearchModeEnum.exact;
            if (pString == SearchModeEnum.begins.ToString())
            {
                lRes = SearchModeEnum.begins;
            }
            else
                if(pString == SearchModeEnum.bounded.ToString())
                {
                    lRes = SearchModeEnum.bounded;
                }
            else
                if (pString == SearchModeEnum.contains.ToString())
                {
                    lRes = SearchModeEnum.contains;
                }
            else
                if (pString == SearchModeEnum.ends.ToString())
                {
                    lRes = SearchModeEnum.ends;
                }
            else
                if (pString == SearchModeEnum.exact.ToString())
                {
                    lRes = SearchModeEnum.exact;
                }
            //esco
            return lRes;
        }
        
        /// <summary>
        /// serializzazione in formato nome=valore del chunk
        /// </summary>
        /// <returns></returns>
        public string SerializeToString()
        {
            try
            {
                StringBuilder lSB = new StringBuilder();

                // Attributes come out in the order GetXml appends them. For example, a begins
                // search on "ab" with IgnoreCase false gives
                // "Value=ab##IgnoreCase=False##SearchMode=begins", and an empty Value gives an
                // empty string.
                XmlNode lField = GetXml(new XmlDocument(), "Root");
                string lSep = String.Empty;
                foreach (XmlAttribute lAt in lField.Attributes)
                {
                    lSB.Append(lSep);
                    lSB.Append(lAt.Name);
                    lSB.Append("=");
                    lSB.Append(lAt.Value);
                    lSep = SEPARATOR;
                }
                string lRes = lSB.ToString();
                return (lRes);
            }
            catch (Exception lE)
            {
                // On any exception, the message text is returned as the result instead of the
                // exception propagating.
                return (lE.Message);
            }
        }
        
        /// <summary>
        /// Deserializza da formato nome=valore a oggetto SingleFieldQry 
        /// </summary>
        /// <param name="pString"></param>
        /// <returns></returns>
        public static SingleFieldQry FillFromString(string pString, SingleFieldQry pField)
        {
            
            try
            {
                // A null string returns null without touching pField. An item with no "=" becomes
                // an attribute with an empty value. A name that is not a valid XML name makes
                // CreateAttribute throw, which also ends in null.
                if (pString != null)
                {
                    XmlDocument lXDoc = new XmlDocument();
                    XmlNode lField = lXDoc.CreateElement("Root");
                    // Splitting on the whole "##" separator; empty pieces are skipped
                    // below.
                    string[] lsta = pString.Split(new string[] { SEPARATOR }, StringSplitOptions.None);
                    foreach (string item in lsta)
                    {
                        if(!String.IsNullOrEmpty(item))
                        {
                            string[] lnv = item.Split("=".ToCharArray());
                            if(lnv.Length>0)
                            {
                                XmlAttribute lA = lXDoc.CreateAttribute(lnv[0]);
                                if(lnv.Length>1)
                                {
                                    lA.Value = lnv[1];
                                    // Pieces after a further "=" are joined back with the "=",
                                    // so "a=b" inside a value comes back as "a=b".
                                    for (int i = 2; i < lnv.Length; i++)
                                    {
                                        lA.Value = lA.Value + "=" + lnv[i];
                                    }
                                }
                                lField.Attributes.Append(lA);

                            }
                        }
                    }
                    return (FillFromXml(lField, pField));

                    
                }
                return(null);
            }
            catch (Exception)
            {
                return (null);
            }
        }
        
        public override string ToString()
        {
            return base.ToString();
        }
        
        /// <summary>
        /// MemberwiseClone makes a shallow copy of the fields.
        /// </summary>
        public object Clone()
        {
            return ((SingleFieldQry)this.MemberwiseClone());
        }
    }
}
