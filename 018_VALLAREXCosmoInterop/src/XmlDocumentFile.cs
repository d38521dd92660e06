/*
 * Pairs a string value with a URL, both settable after construction.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Summary description for XmlDocumentFile.
    /// </summary>
    [Serializable]
    public class XmlDocumentFile
    {
        /// <summary>
        /// Field initializers run before this body, so the arguments overwrite the empty defaults,
        /// and passing null leaves that field null.
        /// </summary>
        public XmlDocumentFile(String stringValue, String url)
        {
            this.stringValue = stringValue;
            this.url = url;
        }

        #region Properties
        public String Url
        {
            set { url = value; }
            get { return url; }
        }

        public String StringValue
        {
            set { stringValue = value; }
            get { return stringValue; }
        }
        #endregion // Properties

        private String url = String.Empty;
        private String stringValue = String.Empty;
    }
}
