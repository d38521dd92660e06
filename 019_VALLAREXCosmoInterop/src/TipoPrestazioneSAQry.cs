/*
 * Serializable holder for the single string TipoPrestazione, the same property TipoPrestazioneSA
 * exposes, stored in a plain field that starts null.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
    [Serializable]
    public class TipoPrestazioneSAQry
    {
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
        #region --- MEMBERS ---

        private string _tipoprestazione;

        #endregion
    }
}
