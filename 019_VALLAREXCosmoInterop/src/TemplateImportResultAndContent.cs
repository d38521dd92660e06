using System;
using System.Collections;
using System.Xml;

namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Result and content class
    /// </summary>
    [Serializable()]
    public class TemplateImportResultAndContent: IResultXml
	{
        /// <summary>
        /// Left at the enum's default value until Result is set.
        /// </summary>
        private ResultItemBase.ResultCodeEnum _result;
        /// <summary>
        /// Result value
        /// </summary>
        public ResultItemBase.ResultCodeEnum Result
        {
            get { return _result; }
            set { _result = value; }
        }
        /// <summary>
        /// May hold any object; GetXml writes IResultXml entries through their own GetXml and the
        /// rest only by type name.
        /// </summary>
        ArrayList _resultCodeList = new ArrayList();
        /// <summary>
        /// List of errors found
        /// </summary>
        public ArrayList Errors
        {
            get { return _resultCodeList; }
        }


        /// <summary>
        /// May be null; GetXml then writes an empty TemplateImportContent element instead.
        /// </summary>
        private TemplateImportContent _content;
        /// <summary>
        /// Result content
        /// </summary>
        public TemplateImportContent Content
        {
            get { return _content; }
            set { _content = value; }
        }

        /// <summary>
        /// File not found in storage
        /// </summary>
        public const int ERR_INFO_FILENOTFOUND = -200;
        /// <summary>
        /// Info items to search in storage is empty
        /// </summary>
        public const int ERR_INFO_NULL = -201;
        /// <summary>
        /// File not found in document store
        /// </summary>
        public const int ERR_DATA_FILENOTFOUND = -202;
        /// <summary>
        /// Document data is null (empty)
        /// </summary>
        public const int ERR_DATA_NULL = -203;

        #region IResultXml Members

        /// <summary>
        /// Get xml result data
        /// </summary>
        public XmlNode GetXml(XmlDocument d)
        {
            // The node is created but not attached; the caller must append it to the document.
            XmlNode r = d.CreateElement("root");
            
            XmlAttribute a = d.CreateAttribute("result");
            a.Value = _result.ToString();
            r.Attributes.Append(a);
            
            XmlNode errors = d.CreateElement("errors");
            r.AppendChild(errors);
            foreach (Object o in _resultCodeList)
            {
                // Entries that are not IResultXml lose their data and keep only their runtime type
                // name.
                if (o is IResultXml)
                {
                    errors.AppendChild(((IResultXml)o).GetXml(d));
                }
                else
                {
                    // Written as an element with one attribute, type, holding the full type name.
                    XmlNode e = d.CreateElement("error");
                    XmlAttribute t = d.CreateAttribute("type");
                    t.Value = o.GetType().ToString();
                    e.Attributes.Append(t);
                    errors.AppendChild(e);
                }
            }

            // An empty element is written in its place so readers always find a content node.
            if (_content != null)
            {
                r.AppendChild(_content.GetXml(d));
            }
            else
            {
                // The name must match TemplateImportContent.XML_ROOT so output has the same shape
                // with or without content.
                XmlNode cnt = d.CreateElement("TemplateImportContent");
                r.AppendChild(cnt);
            }
            
            return r;
        }

        #endregion
    }//end class
}//end namespace
