/*
 * Holds the results of dataset validation and the exception types that carry them. ValidationInfo
 * maps each source name, either the dataset or a table, to an ErrorInfo whose code and joined
 * message sum up that source's checks. SmartDSValidationErrorInfo entries are the single items
 * that ErrorInfo joins. SmartDSException and SmartDSValidationException add an error code and a
 * column name to the base exception.
 */
namespace VALLAREX.DataAccess.Interop.SmartDataSet {
    using System;
    using System.Collections;
    using System.Text;
    using VALLAREX.DataAccess.Core;

    [Serializable]
    public class ValidationInfo {
        /// <summary>
        /// Keyed by source name, and a repeated name replaces the earlier entry.
        /// </summary>
        private Hashtable m_ErrorInfo = new Hashtable();
        public void AddInfo(string p_Source,ErrorInfo p_ErrorInfo) {
            m_ErrorInfo[p_Source] = p_ErrorInfo;
        }
        public Hashtable ErrorInfos {
            get {
                return m_ErrorInfo;
            }
        }
        /// <summary>
        /// True if any entry holds a nonzero code, and false for an empty map.
        /// </summary>
        public bool HasErrors {
            get {
                foreach(DictionaryEntry d in this.ErrorInfos) {
                    if(((ErrorInfo) d.Value).ErrorCode != 0) {
                        return true;
                    }
                }
                return false;
            }
        }
    }
    
    [Serializable]
    public class ErrorInfo {

        public int ErrorCode;
        public string ErrorDescription = "";

        public ErrorInfo(int p_ErrorCode,string p_ErrorDescription) {
            this.ErrorCode = p_ErrorCode;
            this.ErrorDescription = p_ErrorDescription;
        }

        /// <summary>
        /// Appends each entry's message followed by "; ", so messages "A" and "B" give "A; B; " and
        /// an empty list gives "". Each element must be a SmartDSValidationErrorInfo, or the cast
        /// throws InvalidCastException.
        /// </summary>
        public ErrorInfo(int p_ErrorCode,ArrayList p_ErrorDescriptionList) {     
            this.ErrorCode = p_ErrorCode;
            StringBuilder buffer = new StringBuilder();
            foreach(SmartDSValidationErrorInfo i in p_ErrorDescriptionList) {
                buffer.Append(i.Message + "; ");
            }
            this.ErrorDescription = buffer.ToString();
        }
    }


    /// <summary>
    /// Names of the table properties for occurrence limits. The private constructor stops the class
    /// from being instantiated.
    /// </summary>
    public class SmartDSConstants {
        public const string c_minOccursSet = "minOccursset";
        public const string c_maxOccursSet = "maxOccursset";
        public const string c_minOccurs = "minOccurs";
        public const string c_maxOccurs = "maxOccurs";
        public const string c_CreateMinOnNew = "createminonnew";
        private SmartDSConstants() {

        }
    }

    /// <summary>
    /// A value type, so an ArrayList stores boxed copies. SmartDS uses "*" as the column name for
    /// errors that are not tied to one column.
    /// </summary>
    public struct SmartDSValidationErrorInfo {
        public SmartDSErrorCodes SmartDSErrorCode;
        public string Message;
        public string ColumnName;

        public SmartDSValidationErrorInfo(SmartDSErrorCodes p_SmartDSErrorCode,string p_Message,string p_ColumnName) {
            this.SmartDSErrorCode = p_SmartDSErrorCode;
            this.Message = p_Message;
            this.ColumnName = p_ColumnName; 
        }
    }

    /// <summary>
    /// List validation exception.
    /// Validation errors are assembled in <b>ValidationInfo</b> object.
    /// </summary>
    public class SmartDSValidationListException : SmartException  {
        private ValidationInfo m_ValidationInfo;

        public SmartDSValidationListException(string message,ValidationInfo p_ValidationInfo):
            base(message,SmartExceptionCodes.GENERIC_DATA_ERROR) {
            m_ValidationInfo = p_ValidationInfo;
        }
        public ValidationInfo ValidationInfo {
            get {
                return m_ValidationInfo;
            }
        }
    }

    public class SmartDSException : SmartException  {
        /// <summary>
        /// Kept beside the generic data-error code that the base exception receives.
        /// </summary>
        protected SmartDSErrorCodes m_ErrorCode;
        public SmartDSException(SmartDSErrorCodes p_SmartDSErrorCode,string message):
            base(message,SmartExceptionCodes.GENERIC_DATA_ERROR) {
            m_ErrorCode = p_SmartDSErrorCode;
        }
        public SmartDSException(SmartDSErrorCodes p_SmartDSErrorCodes,string message,Exception p_InnerException):
            base(message,SmartExceptionCodes.GENERIC_DATA_ERROR,p_InnerException) {
            m_ErrorCode = p_SmartDSErrorCodes;
        }
    }

    public class SmartDSValidationException : SmartDSException  {
        protected string m_ColumnName = "";

        public SmartDSValidationException(SmartDSErrorCodes p_SmartDSErrorCode,string message,string p_columnName):
            base(p_SmartDSErrorCode,message) {
            m_ColumnName = p_columnName;
        }
        public SmartDSValidationException(SmartDSErrorCodes p_SmartDSErrorCode,string message,string p_columnName,Exception p_InnerException):
            base(p_SmartDSErrorCode,message,p_InnerException) {
            m_ColumnName = p_columnName;
        }

        public string ColumnName {
            get {
                return m_ColumnName;
            }
        }
    }
}
