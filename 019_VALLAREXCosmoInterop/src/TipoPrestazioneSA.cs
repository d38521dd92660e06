/*
 * Serializable record of three plain strings, TipoPrestazione, Descrizione and Classificazione,
 * with no wrappers. Each starts null and accepts null or empty values as given.
 */
using System;
using VALLAREX.Cosmo.Interop.Plugins;

namespace VALLAREX.Cosmo.Interop
{
    [Serializable]
    public class TipoPrestazioneSA        
    {
        #region PROPERTIES

        /// <summary>
        /// TipoPrestazione is the only property that TipoPrestazioneSAQry also carries.
        /// </summary>
        public string TipoPrestazione
        {
            get
            {
                return _tipoprestazione;
            }
            set
            {
                _tipoprestazione = value;
            }
        }

        public string Descrizione
        {
            get
            {
                return _descrizione;
            }
            set
            {
                _descrizione = value;
            }
        }

        /// <summary>
        /// Classificazione is free text, and the class does not restrict its values.
        /// </summary>
        public string Classificazione
        {
            get
            {
                return _classificazione;
            }
            set
            {
                _classificazione = value;
            }
        }

        #endregion

        #region MEMBERS

        private string _tipoprestazione;
        private string _descrizione;
        private string _classificazione;

        #endregion
    }
}
