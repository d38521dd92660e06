using System;
using System.Xml;

namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Tipologia generale del documento contrassegnato da una determinata classe
    /// 
    /// Tipologia gestionale (classe) dei documenti esterni al repository di Cosmo (non Cosmo.Enterprise),
    /// raggruppati per Template oppure secondo le proprieta' specificate del modello
    /// 
    /// L'Id univoco del documento e' l'Id del Thread!
    /// </summary>
    [Serializable()]
    public class ResultItemTipologia : ResultItem
    {
        #region Constants

        /// <summary>
        /// This TYPE is set by both constructors. KEY_UPDATE is a separate constant that is not
        /// applied by either constructor.
        /// </summary>
        public const string TYPE = "TemplateTypeClassification";
        public const string KEY_UPDATE = "UpdateTemplateTypeClassification";

        #endregion

        /// <summary>
        /// With no key argument, the key is whatever the parameterless ResultItem constructor
        /// leaves. Only Type is fixed here.
        /// </summary>
        public ResultItemTipologia()
        {
            this.Type = TYPE;
        }
        /// <summary>
        /// Per the class summary, the key identifying the document is the Thread Id.
        /// </summary>
        public ResultItemTipologia(string pKey)
            : base(pKey)
        {
            this.Type = TYPE;
        }

        #region Overrides

        /// <summary>
        /// Restituisce una nuova istanza di <see cref="ResultItemTipologia"/> a partire dal nodo XML, oppure riferimento null se il nodo XML e' nullo
        /// </summary>
        /// <param name="pNode"><see cref="XmlNode"/>Nodo XML</param>
        public new static ResultItemTipologia BuildFromXml(XmlNode pNode)
        {
            // Built with the parameterless constructor, so any key comes from the filled XML
            // rather than from a constructor argument.
            ResultItemTipologia pRes = null;
            if (pNode != null)
            {
                pRes = new ResultItemTipologia();
            }

            ResultItem.FillFromXml(pRes, pNode);
            return pRes;
        }

        #endregion
    }
}
