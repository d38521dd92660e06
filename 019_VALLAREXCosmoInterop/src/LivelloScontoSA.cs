/*
 * Serializable record with the same Id, IdPrestazione and Livello wrappers as LivelloPrezzoSA, but
 * its decimal is Sconto rather than PrezzoImporto. Every property forwards to its own wrapper's
 * Get and Set, so null handling lives in those wrapper types.
 */
using System;
using VALLAREX.Cosmo.Interop;

namespace VALLAREX.Cosmo.Interop
{
    [Serializable]
    public class LivelloScontoSA
    {
        #region Properties

        public int? Id
        {
            get
            {
                return _id.Get();
            }
            set
            {
                _id.Set(value);

            }
        }

        public int? IdPrestazione
        {
            get
            {
                return _idprestazione.Get();
            }
            set
            {
                _idprestazione.Set( value);
            }
        }

        public int? Livello
        {
            get
            {
                return _livello.Get();
            }
            set
            {
                _livello.Set( value);
            }
        }

        /// <summary>
        /// Sconto is held in a NullableDecimal and this class puts no range on it, so any limit has
        /// to come from the wrapper or from callers.
        /// </summary>
        public decimal? Sconto
        {
            get
            {
                return _sconto.Get();
            }
            set
            {
                _sconto.Set(value);
            }
        }


        #endregion

        #region Members

        private NullableInt _id = new NullableInt();
        private NullableInt _idprestazione = new NullableInt();
        private NullableInt _livello = new NullableInt();
        private NullableDecimal _sconto = new NullableDecimal();

        #endregion
    }
}
