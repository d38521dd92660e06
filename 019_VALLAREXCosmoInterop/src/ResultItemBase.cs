/*
 * Holds the outcome of an operation as a three-state result (success, warning, error), an optional
 * integer result code, and an ordered set of detail codes, each mapped to a value. SetResult
 * combines results and only ever raises severity. InitResultFromCode seeds both the state and the
 * code from a raw code, with the sign choosing the state. ToXml and FromXml move the state, the
 * code and the detail codes to and from attributes of one XML node, using the short tokens "ok",
 * "err" and "wrn" for the state; detail values stay in memory only.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

namespace VALLAREX.Cosmo.Interop
{
    [Serializable()]
    public abstract class ResultItemBase : IResult,IResultBase
    {
        #region "Ctor"
        protected ResultItemBase()
        {
        }
        #endregion "Ctor"

        #region "Result enums and obj members"
        /// <summary>
        /// ResultCodeToEnum maps raw codes by their sign, not to these member values, so -1000
        /// passed there yields error, not warning.
        /// </summary>
        public enum ResultCodeEnum
        {
            success = 0,
            error = -1,
            warning = -1000
        }

        public const ResultCodeEnum SUCCESS = ResultCodeEnum.success;
        public const ResultCodeEnum ERRORS = ResultCodeEnum.error;
        public const ResultCodeEnum WARNING = ResultCodeEnum.warning;

        protected ResultCodeEnum _result;
        protected NullableInt _resultCode=new NullableInt();
        /// <summary>
        /// _details keeps the order in which detail codes were set, and _detailsValues holds their
        /// values. ResultDetailSet keeps the two in step, but FromXml refills only _details.
        /// </summary>
        protected ListInt _details = new ListInt();
        protected Hashtable _detailsValues = new Hashtable();
        #endregion "Result enums and obj members"

        #region "Result Property and methos"
        public virtual ResultCodeEnum Result
        {
            get { return _result; }
            set { _result = value; }
        }
        public int? ResultCode
        {
            get
            {
                return _resultCode.Get();
            }
            set
            {
                _resultCode.Set(value);
            }
        }
        #endregion "Result Property and methos"

        #region "Result detail Property and methos"
        /// <summary>
        /// A stored value is returned even when it is null; retValueIfNotPresent is used only when
        /// the code was never set.
        /// </summary>
        public object ResultDetailGet(int code, object retValueIfNotPresent)
        {
            object ret = null;
            if (_detailsValues.ContainsKey(code))
            {
                ret = _detailsValues[code];
            }
            else
            {
                ret = retValueIfNotPresent;
            }
            return ret;
        }
        public bool ResultDetailIsPresent(int code)
        {
            return _detailsValues.ContainsKey(code);
        }
        public List<int> ResultDetailAll
        {
            get
            {
                return _details.ToList();
            }
        }

        /// <summary>
        /// A new dictionary is built on each call. It walks the codes in their set order and skips
        /// any code with no stored value, such as codes restored by FromXml.
        /// </summary>
        public Dictionary<int, object> ResultDetailValuesAll
        {
            get
            {
                Dictionary<int, object> list = new Dictionary<int, object>();

                foreach (int code in ResultDetailAll)
                {
                    if (_detailsValues.ContainsKey(code))
                    {
                        list.Add(code, _detailsValues[code]);
                    }
                }

                return list;
            }
        }
        /// <summary>
        /// Hashtable.Add throws ArgumentException on an existing key, so the Remove just before it
        /// is what lets a code be overwritten. Setting code 5 twice keeps a single entry holding
        /// the second value.
        /// </summary>
        public void ResultDetailSet(int code, object value)
        {
            /* remove and add to manage codes once at a time and mantaining the entering order */
            _details.Remove(code);
            _details.Add(code);
            
            /* dictionary , remove the siged key, and add it again */
            _detailsValues.Remove(code);
            _detailsValues.Add(code, value);
        }
        #endregion "Result detail Property and methos"


        #region "To and From Xml serialization methods"
        const string KEY_RESULT = "Res";
        const string KEY_RESULTCODE = "ResCode";
        const string KEY_RESULTCODEDETAIL = "ResCodeDetail";
        const string KEY_TREERESULT = "TreeRes";

        /// <summary>
        /// Writes attributes onto docroot, not child elements. Res is always written, ResCode only
        /// when a code is set, and ResCodeDetail only when there is at least one detail code.
        /// Detail values are not written.
        /// </summary>
        public void ToXml(XmlDocument pDoc,  System.Xml.XmlNode docroot)
        {
            XmlAttribute attresult;
            attresult = pDoc.CreateAttribute(KEY_RESULT);
            attresult.Value = VALLAREX.Cosmo.Interop.ResultItemBase.ConvXmlResultToAttrib(this.Result);
            docroot.Attributes.Append(attresult);

            if (this.ResultCode != null)
            {
                XmlAttribute attrescode;
                attrescode = pDoc.CreateAttribute(KEY_RESULTCODE);
                attrescode.Value = this.ResultCode.ToString();
                docroot.Attributes.Append(attrescode);
            }

            if (_details.Count > 0)
            {
                XmlAttribute attrdet;
                attrdet = pDoc.CreateAttribute(KEY_RESULTCODEDETAIL);
                attrdet.Value = VALLAREX.Utils.XMLHelper.SerializeListLI(_details.ToList());
                docroot.Attributes.Append(attrdet);
            }
        }

        /// <summary>
        /// Unrecognised input falls through to success, including null and differently cased names
        /// such as "Error". Full names reach Enum.Parse only in lower case, because the switch
        /// labels match exactly.
        /// </summary>
        public static VALLAREX.Cosmo.Interop.ResultItemBase.ResultCodeEnum ConvXmlAttribToResult(string value)
        {
            VALLAREX.Cosmo.Interop.ResultItemBase.ResultCodeEnum ret = VALLAREX.Cosmo.Interop.ResultItemBase.ResultCodeEnum.success;
            switch (value)
            {
                case "ok":
                    {
                        ret = VALLAREX.Cosmo.Interop.ResultItemBase.ResultCodeEnum.success;
                        break;
                    }
                case "err":
                    {
                        ret = VALLAREX.Cosmo.Interop.ResultItemBase.ResultCodeEnum.error;
                        break;
                    }
                case "wrn":
                    {
                        ret = VALLAREX.Cosmo.Interop.ResultItemBase.ResultCodeEnum.warning;
                        break;
                    }
                case "error":
                case "success":
                case "warning":
                    {
                        ret = (VALLAREX.Cosmo.Interop.ResultItemBase.ResultCodeEnum)Enum.Parse(typeof(VALLAREX.Cosmo.Interop.ResultItemBase.ResultCodeEnum), value, true);

                        break;
                    }
            }
            return ret;
        }

        /// <summary>
        /// Any value outside the three members returns an empty string, which ConvXmlAttribToResult
        /// would read back as success.
        /// </summary>
        public static string ConvXmlResultToAttrib(VALLAREX.Cosmo.Interop.ResultItemBase.ResultCodeEnum Result)
        {
            string ret = string.Empty;
            switch (Result)
            {
                case VALLAREX.Cosmo.Interop.ResultItemBase.ResultCodeEnum.success:
                    {
                        ret = "ok";
                        break;
                    }

                case VALLAREX.Cosmo.Interop.ResultItemBase.ResultCodeEnum.error:
                    {
                        ret = "err";
                        break;
                    }

                case VALLAREX.Cosmo.Interop.ResultItemBase.ResultCodeEnum.warning:
                    {
                        ret = "wrn";
                        break;
                    }
            }
            
            return ret;
        }

        /// <summary>
        /// Absent attributes leave the current values untouched, so reading into a used object can
        /// mix old and new state. A non-integer ResCode makes int.Parse throw FormatException. The
        /// detail code list is replaced, not merged, and the detail values are left as they were.
        /// </summary>
        public void FromXml(XmlNode pNode)
        {
            XmlAttribute attresult;
            attresult = pNode.Attributes[KEY_RESULT];
            if (attresult != null)
            {
                this.Result = VALLAREX.Cosmo.Interop.ResultItemBase.ConvXmlAttribToResult(attresult.Value);
            }

            XmlAttribute attrescode;
            attrescode = pNode.Attributes[KEY_RESULTCODE];
            if (attrescode != null && !string.IsNullOrEmpty(attrescode.Value))
            {
                this.ResultCode = int.Parse(attrescode.Value);
            }

            XmlAttribute attrdet;
            attrdet = pNode.Attributes[KEY_RESULTCODEDETAIL];
            if (attrdet != null)
            {
                this._details.Clear();
                this._details.AddRange(VALLAREX.Utils.XMLHelper.DeSerializeListLI(attrdet.Value));
            }


        }

        #endregion "To and From Xml serialization methods"

        #region "Result methods"
        public void SetResult(ResultCodeEnum pErrCode)
        {
            SetResult(this, pErrCode);
        }
        public static void SetResult(IResult pResultItem, ResultCodeEnum pResultFlag)
        {
            pResultItem.Result = SetResult(pResultItem.Result, pResultFlag);
        }

        /// <summary>
        /// Severity only rises: error always wins, warning replaces only success, and success never
        /// lowers anything. Starting from warning, setting success keeps warning and setting error
        /// gives error; starting from error, nothing changes.
        /// </summary>
        public static ResultCodeEnum SetResult(ResultCodeEnum pCurrentResult, ResultCodeEnum pResultToSet)
        {
            ResultCodeEnum ret = pCurrentResult;

            if (pResultToSet == ResultCodeEnum.error)
            {
                ret = ResultCodeEnum.error;
            }
            else if (pResultToSet == ResultCodeEnum.warning && ret == ResultCodeEnum.success)
            {
                ret = ResultCodeEnum.warning;
            }

            return ret;
        }

        /// <summary>
        /// The state comes from the sign of the code, and the raw code is kept as is. For example,
        /// 100 gives warning with ResultCode 100, and -102 gives error with ResultCode -102.
        /// </summary>
        public void InitResultFromCode(int pErrCode)
        {
            Result = ResultCodeToEnum(pErrCode);
            ResultCode = pErrCode;
        }
        
        /// <summary>
        /// Joins the message with the full ToString text of the exception, and adds the inner
        /// exception's text when there is one. A null ex throws NullReferenceException.
        /// </summary>
        public static string GetMessageFromException(Exception ex)
        {
            string message = string.Empty;

            if (ex.InnerException != null)
            {
                message = ex.Message + " - [Inner Exception]" + ex.InnerException.ToString() + " - [Exception]" + ex.ToString();
            }
            else
            {
                message = ex.Message + " - [Exception]" + ex.ToString();
            }

            return message;
        }

        /// <summary>
        /// Goes through StudioClassesUtils.XMLHelper rather than ConvXmlAttribToResult, and passes
        /// defaultVal to it for the fallback case.
        /// </summary>
        public static ResultCodeEnum XmlReadResult(XmlNode n, string attribname, ResultCodeEnum defaultVal)
        {
            return (ResultCodeEnum)VALLAREX.Cosmo.Interop.StudioClassesUtils.XMLHelper.AttributeEnumRead(VALLAREX.Cosmo.Interop.StudioClassesUtils.XMLHelper.AttributeValueGet(n, attribname), typeof(ResultCodeEnum), defaultVal);
        }

        #endregion "Result methods"


        #region "resultcode convert methods"
        /// <summary>
        /// Zero is success, any positive code is a warning and any negative code is an error: 0
        /// gives success, 100 gives warning and -102 gives error.
        /// </summary>
        public static ResultCodeEnum ResultCodeToEnum(int rescode)
        {
            return (rescode == 0) ? ResultCodeEnum.success : ((rescode > 0)? ResultCodeEnum.warning : ResultCodeEnum.error);
        }
        #endregion "resultcode convert methods"
    }
}
