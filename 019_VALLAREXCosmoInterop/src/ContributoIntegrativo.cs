/*
 * Serializable record of two strings and three nullable values. Code is backed by the field
 * _contributointegrativo, and the nullable properties forward to NullableDecimal and NullableBool
 * wrappers created with the object. Binary serialization walks these wrapper fields too, so their
 * types must themselves be serializable.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
    [Serializable]
    public class ContributoIntegrativo
    {
        #region PROPERTIES

        /// <summary>
        /// This value is exposed as Code here, while ContributoIntegrativoQry exposes its matching
        /// string under the name ContributoIntegrativo.
        /// </summary>
        public string Code
        {
            get
            {
                return _contributointegrativo;
            }
            set
            {
                _contributointegrativo = value;
            }
        }

        public decimal? Percentuale
        {
            get
            {
                return _percentuale.Get();
            }
            set
            {
                _percentuale.Set( value);
            }
        }

        public bool? SoggettoRitenuta
        {
            get
            {
                return _soggettoritenuta.Get();
            }
            set
            {
                _soggettoritenuta.Set( value);
            }
        }

        /// <summary>
        /// Percentuale1 has its own wrapper, separate from Percentuale, so setting one leaves the
        /// other unchanged.
        /// </summary>
        public decimal? Percentuale1
        {
            get
            {
                return _percentuale1.Get();
            }
            set
            {
                _percentuale1.Set( value);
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
        #endregion
        #region MEMBERS
        private string _contributointegrativo;
        private string _descrizione;
        private NullableDecimal _percentuale = new NullableDecimal();
        private NullableBool _soggettoritenuta = new NullableBool();
        private NullableDecimal _percentuale1 = new NullableDecimal();
        #endregion
    }

}
