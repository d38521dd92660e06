using System;
using System.Xml;

namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Result entry for placing a template in the tree. Unlike the other entries, it has only a
    /// parameterless constructor, and that constructor always passes the fixed KEY to the base
    /// class.
    /// </summary>
    [Serializable()]
	public class ResultItemTemplateTreePosition : ResultItem
	{
		#region Constants

        /// <summary>
        /// TYPE and KEY hold the same text here, so the entry's type and key are always identical.
        /// </summary>
        public const string TYPE = "TemplateTreePosition";
        public const string KEY = "TemplateTreePosition";

		#endregion

        public ResultItemTemplateTreePosition() : base(KEY)
		{
            this.Type = TYPE;
		}

		#region Overrides

        /// <summary>
        /// Restituisce una nuova istanza di <see cref="ResultItemTemplateTreePosition"/> a partire dal nodo XML, oppure riferimento null se il nodo XML e' nullo
        /// </summary>
        /// <param name="pNode"><see cref="XmlNode"/>Nodo XML</param>
        public new static ResultItemTemplateTreePosition BuildFromXml(XmlNode pNode)
        {
            // Stays null unless a node is supplied, which is the null result the summary promises.
            ResultItemTemplateTreePosition pRes = null;
            if (pNode != null)
            {
                pRes = new ResultItemTemplateTreePosition();
            }

            ResultItem.FillFromXml(pRes, pNode);
            return pRes;
        }

		#endregion
	}

}
