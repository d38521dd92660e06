using System;

namespace VALLAREX.Cosmo.Interop
{
    #region ClientiInstanceFilter class
    /// <summary>
    /// classe per filtro operatore su finestra elenco clienti
    /// </summary>
    [Serializable()]
    public class ClientiInstanceFilter
    {
        /// <summary>
        /// Null until the operator picks a preferred firm.
        /// </summary>
        private string studioId;

        public ClientiInstanceFilter()
        {
        }

        /// <summary>
        /// codice studio preferenziale
        /// </summary>
        public string StudioId
        {
            get
            {
                return studioId;
            }
            set
            {
                studioId = value;
            }
        }
    }
    #endregion ClientiInstanceFilter class
}
