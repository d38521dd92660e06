using System;
using System.Xml;


namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// Result entry for a model features update. Type is always UpdModelFeatures, whichever
	/// constructor is used.
	/// </summary>
	[Serializable()]
	public class ResultItemUpdateModelFeatures : ResultItem {
		/// <summary>
		/// Costante che idenenifica l'item del risultato
		/// </summary>
		public const string TYPE = "UpdModelFeatures";

		/// <summary>
		/// Costruttore di default
		/// </summary>
		public ResultItemUpdateModelFeatures(){
			// Every constructor assigns Type after any base construction, so the value here is the
			// one that remains.
			this.Type = TYPE;
		}
		/// <summary>
		/// Costruttore a partire dalla chiave 
		/// </summary>
		/// <param name="pKey">istanza di <see cref="T:string"/>Chiave</param>
		public ResultItemUpdateModelFeatures(string pKey) : base(pKey) {
			this.Type = TYPE;
		}
        #region ResultItem overrides
        /// <summary>
        ///  Istanza di <see cref="ResultItemUpdateModelFeatures"/> a partire dal nodo XML
        /// </summary>
        /// <param name="pNode">nodo di <see cref="XmlNode"/>XML</param>
        /// <returns>istanza di <see cref="ResultItemUpdateModelFeatures"/></returns>
        new public static ResultItemUpdateModelFeatures BuildFromXml(XmlNode pNode) {
            ResultItemUpdateModelFeatures pRes = null;
            if (pNode != null) {
                pRes = new ResultItemUpdateModelFeatures();
                // Only a non-null node is filled. A null node returns null, matching the summary.
                ResultItem.FillFromXml(pRes, pNode);
            }
            return pRes;
        }
        #endregion
	}
}
