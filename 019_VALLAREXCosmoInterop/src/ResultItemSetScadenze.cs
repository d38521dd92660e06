using System;
using System.Xml;

namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Questo e' il risultato dell'azione sulle scadenze di un particolare documento esterno determinato da Key
    /// </summary>
	[Serializable()]
	public class ResultItemSetScadenze : ResultItem 
	{
		#region Constants

		/// <summary>
		/// Type tag for the outcome of a due-dates action on the external document identified by
		/// Key.
		/// </summary>
		public const string TYPE = "SetDues";

		#endregion


		/// <summary>
		/// Only Type is set. Key is left to the base class or to later filling from XML.
		/// </summary>
		public ResultItemSetScadenze()
		{
			this.Type = TYPE;
		}
		public ResultItemSetScadenze(string pKey) : base(pKey)
		{
			this.Type = TYPE;
		}

        #region Overrides

        /// <summary>
        /// Restituisce una nuova istanza di <see cref="ResultItemSetScadenze"/> a partire dal nodo XML, oppure riferimento null se il nodo XML e' nullo
        /// </summary>
        /// <param name="pNode"><see cref="XmlNode"/>Nodo XML</param>
        public new static ResultItemSetScadenze BuildFromXml(XmlNode pNode)
        {
            ResultItemSetScadenze pRes = null;
            if (pNode != null)
            {
                pRes = new ResultItemSetScadenze();
                // Filling runs only inside the null check, so a null node yields null without
                // touching FillFromXml.
                ResultItem.FillFromXml(pRes, pNode);
            }
            return pRes;
        }

        #endregion
    }
}
