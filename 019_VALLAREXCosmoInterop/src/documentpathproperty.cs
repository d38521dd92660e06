using System;

namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Holds the file name and the virtual archive path separately. They are not combined here.
    /// </summary>
    [Serializable]
    public class DocumentPathProperty : IDocumentPathProperty, IDocumentPathPropertyRead
    {
        #region FileName
        /// <summary>
        /// Field che memorizza il valore del file name.
        /// </summary>
        private string _fileName;
        /// <summary>
        /// Restituisce o imposta il nome file del documento.
        /// </summary>
        public string FileName
        {
            get { return this._fileName; }
            set { this._fileName = value; }
        }
        #endregion

        #region PathDb
        /// <summary>
        /// Field del path dei documenti in archivio del db(directory virtuale).
        /// </summary>
        private string _pathDb;
        /// <summary>
        /// Restituisce o imposta il path in archivio del documento.
        /// </summary>
        public string PathDb
        {
            get { return this._pathDb; }
            set { this._pathDb = value; }
        }
        #endregion
    }
}
