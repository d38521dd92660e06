/*
 * Serializable holder for a single string, CodiceIva. It is the same property CodiceIvaSA exposes,
 * with no other state.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
    [Serializable]
    public class CodiceIvaSAQry
    {
        public string CodiceIva
        {
            get
            {
                return _codiceiva;
            }
            set
            {
                _codiceiva = value;
            }
        }
        #region --- MEMBERS ---
        private string _codiceiva;
        #endregion
    }
}
