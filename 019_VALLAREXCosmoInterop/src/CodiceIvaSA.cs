/*
 * Serializable data holder pairing two string values with a nullable decimal. The strings sit in
 * plain fields, while Aliquota reads and writes go through a NullableDecimal wrapper object.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
    [Serializable]
    public class CodiceIvaSA        
    {
        #region --- PROPERTIES ---


        public string CodiceIva
        {
            get { return _codiceiva; }
            set { _codiceiva = value; }
        }

        public string Descrizione
        {
            get { return _descrizione; }
            set { _descrizione = value; }
        }

        /// <summary>
        /// The getter and setter only forward to the wrapper's Get and Set, so any null handling
        /// for this property lives in NullableDecimal.
        /// </summary>
        public decimal? Aliquota
        {
            get
            {
                return _aliquota.Get();
            }
            set
            {
                _aliquota.Set(value);
            }
        }

        #endregion
        #region --- MEMBERS ---

        private string _codiceiva;        
        private string _descrizione;
        private NullableDecimal _aliquota = new NullableDecimal();
        
        #endregion
    }

}
