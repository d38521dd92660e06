using System;

namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// Classe contenente le proprietà di identificazione di un documento.
	/// </summary>
    [Serializable]
    public class DocumentOperationProperty : IDocumentOperationProperty, IDocumentOperationPropertyRead
    {
        private string _queryestrapolazionedadbbpoint;
        public string QueryEstrapolazioneBpoint
        {
            get { return _queryestrapolazionedadbbpoint; }
            set { _queryestrapolazionedadbbpoint = value; }
        }
        #region InstanceUsage
        /// <summary>
        /// Restituisce o imposta l'utilizzo dell'istanza sul documento
        /// </summary>
        public DocumentUsageEnum InstanceUsage
        {
            get { return _utilizzo; }
            set { _utilizzo = value; }
        }
        /// <summary>
        /// Reads notspecified until a value is set.
        /// </summary>
        private DocumentUsageEnum _utilizzo = DocumentUsageEnum.notspecified;
        
        #endregion
	}
}
