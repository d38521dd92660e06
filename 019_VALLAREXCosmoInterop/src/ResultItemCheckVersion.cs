using System;
using System.Xml;

namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// Result entry for a version check. WARNING_SUCCESSIVE1 names a value that the class's own
	/// comment treats as an error that is nonetheless expected.
	/// </summary>
	[Serializable()]
	public class ResultItemCheckVersion : ResultItem {
		
		/// <summary>
		/// Costante che idenenifica l'item del risultato
		/// </summary>
		public const string TYPE = "CheckVersion";

		// valore errore ma previsto
		public const string WARNING_SUCCESSIVE1 = "successive1";

		/// <summary>
		/// Costruttore di default
		/// </summary>
		public ResultItemCheckVersion(){
			// Type is assigned after the base constructor runs, so CheckVersion is always the
			// final value.
			this.Type = TYPE;
		}
		/// <summary>
		/// Costruttore a partire dalla chiave 
		/// </summary>
		/// <param name="pKey">istanza di <see cref="T:string"/>Chiave</param>
		public ResultItemCheckVersion(string pKey) : base(pKey) {
			this.Type = TYPE;
		}
        #region ResultItem overrides
        /// <summary>
        ///  Istanza di <see cref="ResultItemCheckVersion"/> a partire dal nodo XML
        /// </summary>
        /// <param name="pNode">nodo di <see cref="XmlNode"/>XML</param>
        /// <returns>istanza di <see cref="ResultItemCheckVersion"/></returns>
        new public static ResultItemCheckVersion BuildFromXml(XmlNode pNode) {
            ResultItemCheckVersion pRes = null;
            if (pNode != null) {
                pRes = new ResultItemCheckVersion();
                // Fields come from the node only when it exists. Otherwise null is returned and
                // FillFromXml is not called.
                ResultItem.FillFromXml(pRes, pNode);
            }
            return pRes;
        }
        #endregion
	}
}
