/*
 * Builds and reads an XML form of operation results and collects error reports from them.
 * ResultItemSingle holds a key, a type, a message, warnings and two Hashtables, Id and Data.
 * GetXml writes these as one element named after Key, and BuildFromXml/FillFromXml read such an
 * element back into an item. GetErrors flattens an item into a list of strings, and it descends
 * into Data values that implement IResultTrace. SetResult and ResultItemList.Result reduce many
 * results to the most severe code, where error outranks warning and warning outranks success.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

namespace VALLAREX.Cosmo.Interop
{
    public static class NumericPrecision
    {
        /// <summary>
        /// These are public static fields rather than constants, so any code can reassign them at
        /// runtime, and callers read the current value at each use instead of a compiled-in copy.
        /// </summary>
        public static int QUANTITY = 3;
        public static int AMOUNT = 2;
    }

    /// <summary>
    /// Serves as a base for results whose code a subclass computes; it stores no code of its own
    /// and only writes the computed one.
    /// </summary>
    [Serializable]
    public abstract class ResultItemAggregateBase : IResultBase
    {
        private const string KEY_RESULT = "Result";

        protected ResultItemAggregateBase()
        {
        }

        public abstract ResultItemBase.ResultCodeEnum Result { get; }

        /// <summary>
        /// Adds a Result attribute to docroot, holding Result converted by
        /// ResultItemBase.ConvXmlResultToAttrib; docroot must be an element of pDoc, because Append
        /// rejects an attribute created by another document.
        /// </summary>
        public void ToXml(XmlDocument pDoc, XmlNode docroot)
        {
            XmlAttribute resultAttrib = pDoc.CreateAttribute(KEY_RESULT);
            resultAttrib.Value = ResultItemBase.ConvXmlResultToAttrib(Result);
            docroot.Attributes.Append(resultAttrib);
        }
    }


    /////////////////////
    /// ResultItemSingle
    [Serializable]
    public class ResultItemSingle : ResultItemBase, IResultTrace
    {
        /// <summary>
        /// GetXml and FillFromXml share these names, so renaming one changes the XML format in both
        /// directions at once.
        /// </summary>
        private const string KEY_MESSAGE = "Message";
        private const string KEY_WARNING = "Warning";
        private const string KEY_ID = "Id";
        private const string KEY_DATA = "Data";
        public const string KEY_TYPE = "Type";

        /// <summary>
        /// These are key names for the Id and Data tables; GetXml turns keys into element or
        /// attribute names, so they must stay valid XML names, and a leading underscore is allowed.
        /// </summary>
        public const string IDKEY_PRATICA = "_idpratica";
        public const string IDKEY_ATTIVITA = "_idattivita";
        public const string IDKEY_DATAFINE = "_datafine";
        public const string IDKEY_LAVORO = "_idlavoro";
        public const string IDKEY_TEMPLATENAME = "_templatename";
        public const string DATAKEY_COUNT = "_count";

        public const string KEY_EXCEPTION = "Exception";
        public const string KEY_ROOTLIST = "Root";
        
        public const string DESCKEY_RESULT = "Result";
        public const string DESCKEY_MESSAGE = "Message";
        public const string DESCKEY_WARNING = "Warning";
        public const string DESCKEY_RESULTCODE = "Code";

        /// <summary>
        /// Holds the options for GetXml: where Id entries go and whether an empty collection in
        /// Data still produces an element; the defaults are nodeInIdNode and true.
        /// </summary>
        [Serializable]
        public class GetXmlParams
        {
            public IdDisplayModeEnum IdDisplayMode = IdDisplayModeEnum.nodeInIdNode;
            public bool DataAddVoidCollection = true;

            /// <summary>
            /// nodeInIdNode writes each Id entry as a child element of an Id element;
            /// attributeInIdNode writes each entry as an attribute of the Id element;
            /// attributeInRootNode puts each entry on the item element itself and drops the Id
            /// element.
            /// </summary>
            public enum IdDisplayModeEnum
            {
                nodeInIdNode,
                attributeInIdNode,
                attributeInRootNode
            }


            public GetXmlParams() {}

            /// <summary>
            /// Keeps DataAddVoidCollection at true, matching the parameterless constructor.
            /// </summary>
            public GetXmlParams(IdDisplayModeEnum pIdDisplayMode)
                : this(pIdDisplayMode, true)
            { }

            public GetXmlParams(IdDisplayModeEnum pIdDisplayMode, bool pDataAddVoidCollection)
            {
                IdDisplayMode = pIdDisplayMode;
                DataAddVoidCollection = pDataAddVoidCollection;
            }
        }

        ////////////
        // Public properties
        ////////////
        private string _message = null;
        private string _key = null;
        private string _desc = null;

        /// <summary>
        /// Entries may be any objects; GetXml and GetErrors write them with ToString, while
        /// FillFromXml reads them back only as strings.
        /// </summary>
        public ArrayList Warnings = new ArrayList();
        /// <summary>
        /// Zero capacity with load factor 1.0 lets the table grow only as entries arrive; Hashtable
        /// enumeration does not follow insertion order, so the order of Id and Data entries in the
        /// XML and in GetErrors is not fixed.
        /// </summary>
        public Hashtable Id = new Hashtable(0, 1.0f);
        public Hashtable Data = new Hashtable(0, 1.0f);
        public ArrayList DataKeyList = new ArrayList();
        private Exception _exception = null;
        private string _type;
        private string _exception2String;
        
        public ResultItemSingle()
            : base()
        {
        }
        /// <summary>
        /// Key becomes the element name in GetXml, so it must be a valid XML name, or CreateElement
        /// throws XmlException.
        /// </summary>
        public ResultItemSingle(string pKey)
        {
            Key = pKey;
        }

        public string Type
        {
            get { return _type; }
            set { _type = value; }
        }

        public string Message
        {
            get { return _message; }
            set { _message = value; }
        }
        public string Description
        {
            get { return _desc; }
            set { _desc = value; }
        }
        public string Key
        {
            set { _key = value; }
            get { return _key; }
        }
        public System.Exception Exception
        {
            get { return _exception; }
            set { _exception = value; }
        }
        /// <summary>
        /// Gives a second path to the same table as the public Id field; setting it replaces Id,
        /// and IdGet/IdSet work through it.
        /// </summary>
        public Hashtable IdList
        {
            get { return Id; }
            set { Id = value; }
        }

        /// <summary>
        /// Returns null for a null node; otherwise it returns a new item filled by FillFromXml.
        /// </summary>
        public static ResultItemSingle BuildFromXml(XmlNode pNode)
        {
            ResultItemSingle res = null;
            if (pNode != null)
            {
                res = new ResultItemSingle();
                FillFromXml(res, pNode);
            }
            return res;
        }

        /// <summary>
        /// Reads the layout that GetXml writes: the element name becomes Key, the Type and Message
        /// attributes are copied, the result is read by FromXml, and the Warning, Id and Data
        /// children are loaded. Entries are added to the existing tables, so filling an item that
        /// already has a key of the same name throws ArgumentException.
        /// </summary>
        public static void FillFromXml(ResultItemSingle result, XmlNode pNode)
        {
            if (pNode != null)
            {
                // Key
                result.Key = pNode.Name;

                // Type
                XmlAttribute typeAttrib = pNode.Attributes[KEY_TYPE];
                if (typeAttrib != null)
                {
                    result.Type = typeAttrib.Value;
                }

                // Result
                result.FromXml(pNode);
                // Message
                XmlAttribute messageAttrib = pNode.Attributes[KEY_MESSAGE];
                if (messageAttrib != null)
                {
                    result.Message = messageAttrib.Value;
                }

                // Children with any other name are ignored.
                foreach (XmlNode node in pNode.ChildNodes)
                {
                    // Warning
                    if (node.Name == KEY_WARNING)
                    {
                        foreach (XmlNode childNode in node.ChildNodes)
                        {
                            // This takes childNode.InnerText, so both element children and text
                            // children of the Warning node yield a string.
                            result.Warnings.Add(childNode.InnerText);
                        }
                    }
                    else
                    {
                        // Id
                        if (node.Name == KEY_ID)
                        {
                            // Only child elements of Id are read, so Id entries written as
                            // attributes in attributeInIdNode or attributeInRootNode mode are not
                            // restored.
                            foreach (XmlNode childNode in node.ChildNodes)
                            {
                                // A repeated child name makes Hashtable.Add throw
                                // ArgumentException; a null value written as the text "null" comes
                                // back as the string "null".
                                result.Id.Add(childNode.Name, childNode.InnerText);
                            }
                        }
                        else
                        {
                            // Data
                            if (node.Name == KEY_DATA)
                            {
                                foreach (XmlNode childNode in node.ChildNodes)
                                {
                                    // Values come back as InnerText strings: a nested result comes
                                    // back as the joined text of its subtree, and a collection
                                    // comes back as an empty string, because its values were
                                    // written as attributes.
                                    result.Data.Add(childNode.Name, childNode.InnerText);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies each entry through DataSet, so keys become strings, existing keys are
        /// overwritten, and null values remove the key instead of being stored.
        /// </summary>
        public void DataCopy(Hashtable h)
        {
            if (h != null)
            {
                foreach (Object key in h.Keys)
                {
                    DataSet(key.ToString(), h[key]);
                }
            }
        }

        /// <summary>
        /// Returns null both for a missing key and for a key stored with a null value through
        /// direct writes to the public Data table.
        /// </summary>
        public object DataGet(string pKey)
        {
            if (Data.ContainsKey(pKey))
            {
                return Data[pKey];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Removing first means Add never throws for an existing key; a null value only removes the
        /// entry, so the "null" text branch in GetXml is reached only through direct writes to
        /// Data.
        /// </summary>
        public void DataSet(string pKey, object pValue)
        {
            Data.Remove(pKey);
            if (pValue != null)
            {
                Data.Add(pKey, pValue);
            }
        }

        public object IdGet(string pKey)
        {
            if (IdList.ContainsKey(pKey))
            {
                return IdList[pKey];
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Follows the same rule as DataSet, applied to the table that IdList currently refers to.
        /// </summary>
        public void IdSet(string pKey, object pValue)
        {
            IdList.Remove(pKey);
            if (pValue != null)
            {
                IdList.Add(pKey, pValue);
            }
        }



        public virtual XmlNode GetXml(XmlDocument pDoc)
        {
            return GetXml(pDoc, new GetXmlParams());
        }

        /// <summary>
        /// Writes the item as one element: Type, the result from ToXml and Message as attributes,
        /// then Warning, Id and Data children, each only when it has entries. Nested IResultTrace
        /// values are written with their own GetXml(pDoc), so pGetXmlParams does not reach them.
        /// </summary>
        public virtual XmlNode GetXml(XmlDocument pDoc, GetXmlParams pGetXmlParams)
        {
            // Result
            XmlNode node = null;
            if (Key != null)
            {
                node = pDoc.CreateElement(Key);
            }
            else
            {
                // This element name is used when Key is null.
                node = pDoc.CreateElement("ResultItem");
            }
            if (!string.IsNullOrEmpty(Type))
            {
                XmlAttribute attrib = pDoc.CreateAttribute(KEY_TYPE);
                attrib.Value = Type;
                node.Attributes.Append(attrib);
            }

            // ToXml adds its content to node before Message is appended.
            ToXml(pDoc, node);

            // Message
            if (Message != null)
            {
                XmlAttribute msg = pDoc.CreateAttribute(KEY_MESSAGE);
                msg.Value = Message;
                node.Attributes.Append(msg);
            }

            // Warnings
            if (Warnings.Count > 0)
            {
                XmlElement list = pDoc.CreateElement(KEY_WARNING);
                // Children are named w1, w2 and so on; FillFromXml ignores these names and keeps
                // only the text.
                int i = 1;
                foreach (object s in Warnings)
                {
                    XmlNode warningNode = pDoc.CreateElement("w" + i.ToString());
                    warningNode.AppendChild(pDoc.CreateTextNode(s.ToString()));
                    list.AppendChild(warningNode);
                    i++;
                }
                node.AppendChild(list);
            }

            // Id
            if (Id.Count > 0)
            {
                // Stays true unless an entry goes onto the item element; in attributeInRootNode
                // mode every entry clears it, so the then empty Id element is not added. Example:
                // Id {_idpratica: 5} gives an item element with the attribute _idpratica="5".
                bool addIdNode = true;
                XmlElement list = pDoc.CreateElement(KEY_ID);
                foreach (object s in Id.Keys)
                {
                    object oValue = Id[s];
                    string sValue = null;
                    if (oValue != null)
                    {
                        sValue = oValue.ToString();
                    }
                    else
                    {
                        // A null value is written as the text "null", so it is read back as that
                        // string.
                        sValue = "null";
                    }

                    if (pGetXmlParams.IdDisplayMode == GetXmlParams.IdDisplayModeEnum.attributeInIdNode || pGetXmlParams.IdDisplayMode == GetXmlParams.IdDisplayModeEnum.attributeInRootNode)
                    {
                        // Keys become attribute or element names, so each key's ToString must be a
                        // valid XML name. In attributeInRootNode mode, a key equal to Type, Result
                        // or Message replaces that attribute, because Append removes an existing
                        // attribute of the same name.
                        XmlAttribute attrib = pDoc.CreateAttribute(s.ToString());
                        attrib.Value = sValue;
                        if (pGetXmlParams.IdDisplayMode == GetXmlParams.IdDisplayModeEnum.attributeInIdNode)
                        {
                            list.Attributes.Append(attrib);
                        }
                        else
                        {
                            node.Attributes.Append(attrib);
                            addIdNode = false;
                        }
                    }
                    else
                    {
                        XmlNode idNode = pDoc.CreateElement(s.ToString());
                        idNode.AppendChild(pDoc.CreateTextNode(sValue));
                        list.AppendChild(idNode);
                    }
                }
                if (addIdNode)
                {
                    node.AppendChild(list);
                }
            }

            // Data
            if (Data.Count > 0)
            {
                XmlElement list = pDoc.CreateElement(KEY_DATA);
                foreach (object s in Data.Keys)
                {
                    bool appendNode = true;

                    object ov = Data[s];
                    XmlNode dataNode = pDoc.CreateElement(s.ToString());

                    if (ov != null)
                    {
                        // The nested element sits inside the key element: Data["child"] holding an
                        // item with Key "Sub" gives <child><Sub .../></child>.
                        if (ov is IResultTrace)
                        {
                            dataNode.AppendChild(((IResultTrace) ov).GetXml(pDoc));
                        }
                        else if (ov is ICollection)
                        {
                            ICollection collection = ((ICollection) ov);
                            if (collection.Count > 0)
                            {
                                int i = 1;
                                foreach (object o in collection)
                                {
                                    // Entries are numbered from 1 as value1, value2, and so on,
                                    // as in ResultItem, because element names cannot start with a
                                    // digit.
                                    XmlNode valueNode = pDoc.CreateElement("value" + i.ToString());
                                    // A list {7, 9} under key "ids" gives <ids><value1
                                    // value="7"/><value2 value="9"/></ids>.
                                    XmlAttribute att = pDoc.CreateAttribute("value");
                                    att.Value = o.ToString();
                                    valueNode.Attributes.Append(att);

                                    dataNode.AppendChild(valueNode);
                                    i++;
                                }
                            }
                            else
                            {
                                // When DataAddVoidCollection is true, an empty collection still
                                // yields an empty element for its key; when false, the key is
                                // skipped.
                                if (!pGetXmlParams.DataAddVoidCollection)
                                {
                                    // elimina {}
                                    appendNode = false;
                                }
                            }
                        }
                        else
                        {
                            dataNode.AppendChild(pDoc.CreateTextNode(ov.ToString()));
                        }
                    }
                    else
                    {
                        dataNode.AppendChild(pDoc.CreateTextNode("null"));
                    }
                    if (appendNode)
                    {
                        list.AppendChild(dataNode);
                    }
                }
                // This checks the children rather than Data.Count, because every entry may have
                // been skipped as an empty collection, and then no Data element is written.
                if (list.ChildNodes.Count > 0)
                {
                    node.AppendChild(list);
                }
            }

            return node;
        }

        /// <summary>
        /// Returns an empty list unless this item's code is error, or warning with pAddWarnings. It
        /// then lists Key, code, message, exception text, warnings (only with pAddWarnings) and Id
        /// pairs, then the errors of nested IResultTrace values, which apply the same filter
        /// themselves. Nested results are visited only when this item qualifies.
        /// </summary>
        public ArrayList GetErrors(bool pAddWarnings)
        {
            ArrayList errors = new ArrayList();
            if (_result == ResultCodeEnum.error || (pAddWarnings && (_result == ResultCodeEnum.warning)))
            {
                if (!string.IsNullOrEmpty(Key))
                {
                    errors.Add("Key= " + Key);
                }
                if (_resultCode.HasValue)
                {
                    errors.Add("Code= " + _resultCode.Get());
                }
                if (!string.IsNullOrEmpty(Message))
                {
                    errors.Add("Message = " + Message);
                }
                // Exception2String is reported only when no Exception object is present.
                if (Exception != null)
                {
                    errors.Add("Exception = " + Exception.ToString());
                }
                else
                {
                    if (!string.IsNullOrEmpty(Exception2String))
                    {
                        errors.Add("Exception = " + Exception2String);
                    }
                }
                if (pAddWarnings && Warnings.Count > 0)
                {
                    for (int i = 0; i < Warnings.Count; i++)
                    {
                        if (Warnings[i] != null)
                        {
                            errors.Add(Warnings[i].ToString());
                        }
                    }
                }
                // Id
                if (Id.Count > 0)
                {
                    foreach (object s in Id.Keys)
                    {
                        object oValue = Id[s];
                        string sValue = null;
                        if (oValue != null)
                        {
                            sValue = oValue.ToString();
                        }
                        else
                        {
                            sValue = string.Empty;
                        }
                        // A null value gives the key followed by an empty value, for example
                        // "_idlavoro:".
                        errors.Add(s + ":" + sValue);
                    }
                }
                // Data
                foreach (object o in Data.Values)
                {
                    if (o is IResultTrace)
                    {
                        errors.AddRange(((IResultTrace) o).GetErrors(pAddWarnings));
                    }
                }
            }
            return errors;
        }

        /// <summary>
        /// fa una sintesi del risultato e la mette in ResultItem. Il record complessivo ha il errore piu' grave
        /// 
        /// </summary>
        /// <param name="pResultItem"></param>
        /// <param name="pIResultList"></param>
        public static void SetResult(IResult pResultItem, ICollection pIResultList)
        {
            // Raises pResultItem.Result to the worst code in the list and never lowers it: a
            // success item with {success, warning} becomes warning, and an item already in error
            // stays error. Each element is cast to IResult by the foreach, which throws
            // InvalidCastException for any other type.
            foreach (IResult result in pIResultList)
            {
                if (result.Result == ResultCodeEnum.error)
                {
                    pResultItem.Result = ResultCodeEnum.error;
                }
                else
                {
                    if (result.Result == ResultCodeEnum.warning && pResultItem.Result == ResultCodeEnum.success)
                    {
                        pResultItem.Result = ResultCodeEnum.warning;
                    }
                }
            }
        }

        /// <summary>
        /// Merges the other item's code into this one through the SetResult overload that takes a
        /// code, then overwrites this item's ResultCode with the other's.
        /// </summary>
        public void SetResultEx(IResult pResultItem)
        {
            SetResult(this, pResultItem.Result);
            ResultCode = pResultItem.ResultCode;
        }

        /// <summary>
        /// trasforma un data che potrebbe essere null
        /// 
        /// </summary>
        /// <param name="pValue"></param>
        /// <returns></returns>
        public static DateTime? GetDateTime(long pValue)
        {
            // Zero or negative ticks mean no date, matching SetDateTime, which stores null as 0;
            // DateTime.MinValue also has 0 ticks, so it reads back as null.
            if (pValue > 0)
            {
                return new DateTime(pValue);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// trasforma un data che potrebbe essere null
        /// 
        /// </summary>
        /// <param name="pValue"></param>
        /// <returns></returns>
        public static long SetDateTime(DateTime? pValue)
        {
            if (pValue == null)
            {
                return 0;
            }
            else
            {
                return pValue.Value.Ticks;
            }
        }

        /// <summary>
        /// Holds the text form of an exception; GetErrors uses it only when Exception is null.
        /// </summary>
        public string Exception2String
        {
            get { return _exception2String; }
            set { _exception2String = value; }
        }

        ///<summary>
        /// concatena due stringhe in modo da visualizzare il massimo delle informazioni
        ///</summary>
        ///<param name="pCurrent"></param>
        ///<param name="pPartToAdd"></param>
        ///<returns></returns>
        public static string CombineMessage(string pCurrent, string pPartToAdd)
        {
            // Joins with " *" only when both parts are non-empty: ("A", "B") gives "A *B", ("",
            // "B") gives "B", and ("A", null) gives "A".
            if (string.IsNullOrEmpty(pPartToAdd))
            {
                return pCurrent;
            }
            else
            {
                if (string.IsNullOrEmpty(pCurrent))
                {
                    return pPartToAdd;
                }
                else
                {
                    return pCurrent + " *" + pPartToAdd;
                }
            }
        }


    }


    /// ResultItemList
    ///////////////////
    [Serializable]
    public class ResultItemList : ArrayList, ISubtreeResult
    {
        /// <summary>
        /// Used as the element name by GetXml; when it is null, the element is named "key".
        /// </summary>
        public string Key;
        private bool _sameTypeItems = false;

        public ResultItemBase.ResultCodeEnum SubTreeResult
        {
            get { return Result; }
        }

        /// <summary>
        /// Recomputed on each read: the first error ends the scan, otherwise any warning yields
        /// warning, and an empty list yields success. The foreach casts each element to ResultItem,
        /// so another element type throws InvalidCastException.
        /// </summary>
        public ResultItemBase.ResultCodeEnum Result
        {
            get
            {
                ResultItemBase.ResultCodeEnum exitResult = ResultItemBase.ResultCodeEnum.success;
                foreach (ResultItem item in this)
                {
                    if (item.Result == ResultItemBase.ResultCodeEnum.error)
                    {
                        exitResult = ResultItemBase.ResultCodeEnum.error;
                        break;
                    }
                    else
                    {
                        if (item.Result == ResultItemBase.ResultCodeEnum.warning && exitResult == ResultItemBase.ResultCodeEnum.success)
                        {
                            exitResult = ResultItemBase.ResultCodeEnum.warning;
                        }
                    }
                }
                return exitResult;
            }
        }

        public ResultItemList() : base()
        {
        }

        public bool SameTypeItems
        {
            get { return _sameTypeItems; }
            set { _sameTypeItems = value; }
        }

        public ResultItemList(string pKey)
        {
            Key = pKey;
        }

        /// <summary>
        /// obtains only errors
        /// 
        /// </summary>
        /// <returns></returns>
        public ArrayList GetErrorItems()
        {
            // Checks each element's type: ResultItem and nested ResultItemList elements add their
            // error items, and any other object is skipped.
            ArrayList al = new ArrayList();
            foreach (Object obj in this)
            {
                if (obj is ResultItem)
                {
                    al.AddRange(((ResultItem) obj).GetErrorItems());
                }
                else
                {
                    if (obj is ResultItemList)
                    {
                        al.AddRange(((ResultItemList) obj).GetErrorItems());
                    }
                }
            }
            return al;
        }

        /// <summary>
        /// Finds results by key
        /// 
        /// </summary>
        /// <param name="pKey"></param>
        /// <returns></returns>
        public ArrayList FindResult(string pKey)
        {
            ArrayList al = new ArrayList();
            // Concatenates each item's matches in list order.
            foreach (ResultItem result in this)
            {
                al.AddRange(result.FindResult(pKey));
            }
            return al;
        }

        /// <summary>
        /// Finds and item in Id, compares strings
        /// 
        /// </summary>
        /// <param name="pIdKey"></param>
        /// <param name="pIdValue"></param>
        /// <returns></returns>
        public ArrayList FindResultByIdKey(string pIdKey, string pIdValue)
        {
            ArrayList al = new ArrayList();
            foreach (ResultItem result in this)
            {
                al.AddRange(result.FindResultByIdKey(pIdKey, pIdValue));
            }
            return al;
        }

        /// <summary>
        /// Finds and item in Id, uses a specific compare function
        /// 
        /// </summary>
        /// <param name="pIdKey"></param>
        /// <param name="pIdValue"></param>
        /// <returns></returns>
        public ArrayList FindResultByIdKey(string pIdKey, object pIdValue, ResultItem.IsEqualDelegate isEqual)
        {
            ArrayList al = new ArrayList();
            foreach (ResultItem result in this)
            {
                al.AddRange(result.FindResultByIdKey(pIdKey, pIdValue, isEqual));
            }
            return al;
        }

        /// <summary>
        /// Writes Result.ToString(), the enum member name, as the attribute, then each item's
        /// default GetXml output as children in list order.
        /// </summary>
        public XmlNode GetXml(XmlDocument pDoc)
        {
            XmlNode node = null;
            if (Key != null)
            {
                node = pDoc.CreateElement(Key);
            }
            else
            {
                node = pDoc.CreateElement("key");
            }
            XmlAttribute result = pDoc.CreateAttribute("Result");
            result.Value = Result.ToString();
            node.Attributes.Append(result);

            foreach (ResultItem item in this)
            {
                node.AppendChild(item.GetXml(pDoc));
            }
            return node;
        }

        /// <summary>
        /// Estrae un report dei messaggi di errore come ArrayList di strings
        /// </summary>
        public ArrayList GetErrors(bool pAddWarnings)
        {
            ArrayList errors = new ArrayList();
            ResultItemBase.ResultCodeEnum myres = Result;
            // Tests the combined Result first, so a list whose worst code is success yields no
            // entries at all.
            if (myres == ResultItemBase.ResultCodeEnum.error || (pAddWarnings && myres == ResultItemBase.ResultCodeEnum.warning))
            {
                foreach (ResultItem result in this)
                {
                    errors.AddRange(result.GetErrors(pAddWarnings));
                }
            }
            return errors;
        }
    }


}
