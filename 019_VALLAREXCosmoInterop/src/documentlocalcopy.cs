using System;
using System.Text;

namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Paths of the local working copy of a document.
    /// </summary>
    [Serializable]
    public class DocumentLocalCopy : IDocumentLocalCopy, IDocumentLocalCopyRead
    {
        #region LocalFileName
        private string _localfileName;

        /// <summary>
        /// Restituisce o imposta il nome del file in locale del documento in Studio
        /// </summary>
        public string LocalFileName
        {
            get { return _localfileName; }
            set { _localfileName = value; }
        }
        #endregion

        #region LocalSourcePath
        private string _sourcepath;

        /// <summary>
        /// Restituisce o imposta il percorso sorgente del documento documento in Studio
        /// </summary>
        public string LocalSourcePath
        {
            get { return _sourcepath; }
            set { _sourcepath = value; }
        }
        #endregion

        #region LocalPath
        private string _localPath;

        /// <summary>
        /// Restituisce o imposta il percorso del file in locale
        /// </summary>
        public string LocalPath
        {
            get { return _localPath; }
            set { _localPath = value; }
        }
        #endregion

        #region LocalFullPath
        public string LocalFullPath
        {
            // Joins the path and file name with a backslash and does no checking. For example,
            // "C:\doc" and "a.pdf" give "C:\doc\a.pdf". Null parts become empty, so two null parts
            // give just "\".
            get { return _localPath + "\\" + _localfileName; }
        }
        #endregion

        #region LocalDownloadPath
        private string _localDownloadPath;

        /// <summary>
        /// Restituisce o imposta il percorso della cartella di destinazione del download in locale 
        /// </summary>
        public string LocalDownloadPath
        {
            get { return _localDownloadPath; }
            set { _localDownloadPath = value; }
        }
        #endregion
        
        /// <summary>
        /// Multi-line dump for tracing. The file name appears only inside LocalFullPath.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("-LocalSourcePath:" + LocalSourcePath);
            sb.AppendLine(" -LocalPath:" + LocalPath);
            sb.AppendLine(" -LocalFullPath:" + LocalFullPath);
            sb.AppendLine(" -LocalDownloadPath:" + LocalDownloadPath);
            return sb.ToString();
        }
    }
}
