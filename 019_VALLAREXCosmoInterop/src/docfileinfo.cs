/*
 * Carries file metadata copied from a System.IO.FileInfo: creation and last-write times, length,
 * name, and an optional error code. MapToDocFileInfoFill does the copying, and both
 * MapToDocFileInfo and the DocFileInfoExt constructor go through it. DocFileInfoExt adds a
 * language id and a list of instances.
 */
using System;
using System.Collections;
using System.IO;

namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// DocFileInfo base class.
	/// </summary>
	[Serializable()]
    public class DocFileInfo : IDocumentFileProperties, IDocumentFilePropertiesRead
	{
		#region CreationTime
		/// <summary>
		/// Times are kept as raw ticks. The getter rebuilds a DateTime with Kind Unspecified, so
		/// the local or UTC kind of the source time is lost, and an unset value reads as
		/// DateTime.MinValue.
		/// </summary>
		private long m_CreationTime;
		public DateTime CreationTime 
		{
            get { return new DateTime(m_CreationTime); }
            set { m_CreationTime = value.Ticks; }
		} 
		#endregion

		#region LastWriteTime
		private long m_LastWriteTime;
		public DateTime LastWriteTime 
		{
			get { return new DateTime(m_LastWriteTime); } 
            set{ m_LastWriteTime = value.Ticks; }
		} 
		#endregion

		#region Length
		private long m_size;
		public long Length 
		{ 
			get{ return m_size; } 
            set{ m_size = value; }
		}
		#endregion

		#region Name
		private string _name;
		public string Name 
		{ 
			get{ return _name; } 
            set{ _name = value; }
		}
		#endregion
        
        #region ErrCode
        NullableInt _errCode = new NullableInt();
        public int? ErrCode
        {
            get { return _errCode.Get(); }
            set { _errCode.Set(value); }
        }
        #endregion
        
        /// <summary>
        /// A null FileInfo throws a plain Exception, not ArgumentNullException. ErrCode is never
        /// set by this mapping.
        /// </summary>
        public static DocFileInfo MapToDocFileInfo(FileInfo pfileInfo)
        {
            if (pfileInfo == null)
                throw new Exception("Provided pfileInfo is null");
            DocFileInfo dfi = new DocFileInfo();
            DocFileInfo.MapToDocFileInfoFill(dfi, pfileInfo);
            return dfi;
        }

        /// <summary>
        /// FileInfo.Length throws FileNotFoundException when the file does not exist, which leaves
        /// the target with both times already set but Length and Name unchanged. A null
        /// pDocFileInfo throws only after the FileInfo check has passed.
        /// </summary>
        public static void MapToDocFileInfoFill(DocFileInfo pDocFileInfo, FileInfo pfileInfo)
        {
            if (pfileInfo == null)
                throw new Exception("Provided pfileInfo is null");
            pDocFileInfo.CreationTime = pfileInfo.CreationTime;
            pDocFileInfo.LastWriteTime = pfileInfo.LastWriteTime;
            pDocFileInfo.Length = pfileInfo.Length;
            pDocFileInfo.Name = pfileInfo.Name;
        }
	}

    [Serializable()]
    public class DocFileInfoExt : DocFileInfo
    {
        #region InstanceCount
        NullableInt _instanceCount = new NullableInt();
        #endregion

        #region Instances File <-> Documento
        /// <summary>
        /// The list is created once per instance and returned by reference, so callers add to or
        /// clear it directly; the property never replaces it.
        /// </summary>
        ArrayList _instances = new ArrayList();
        public ArrayList Instances
        {
            get { return _instances; }
        }

        #endregion
        
        #region LanguageId
        /// <summary>
        /// Field che memorizza il valore della language id.
        /// </summary>
        private string _languageId;

        /// <summary>
        /// Identificativo della lingua
        /// </summary>
        public string LanguageId
        {
            get
            {
                return this._languageId;
            }
            set
            {
                this._languageId = value;
            }
        }
        #endregion

        #region DocumentProperty
        /// <summary>
        /// Field che memorizza il valore della proprietà del documento.
        /// </summary>
        private IDocumentProperties _documentProperty;
        /// <summary>
        /// Recupera o imposta la proprietà del documento.
        /// </summary>
        private IDocumentProperties DocumentProperty
        {
            get { return this._documentProperty; }
            set { this._documentProperty = value; }

        }

        #endregion

        #region Constructor
        public DocFileInfoExt()
        { }

        /// <summary>
        /// This check runs before LanguageId is assigned, so a null FileInfo throws before any
        /// field is written.
        /// </summary>
        public DocFileInfoExt(string pLanguageId, FileInfo pfileInfo)
        {
            if (pfileInfo == null)
                throw new Exception("Provided pfileInfo is null");
            this.LanguageId = pLanguageId;
            DocFileInfo.MapToDocFileInfoFill(this, pfileInfo);

        }

        #endregion

    }

}
