/*
 * Serializable record of three nullable ints and a nullable decimal. Each property reads and
 * writes through its own wrapper object, created at construction. LivelloPrezzoSAQry carries the
 * same three int properties but not PrezzoImporto.
 */
using System;
using VALLAREX.Cosmo.Interop;

namespace VALLAREX.Cosmo.Interop
{
    [Serializable]
    public class LivelloPrezzoSA
    {
        #region PROPERTIES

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
                _idprestazione.Set(value);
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

        public decimal? PrezzoImporto
        {
            get
            {
                return _prezzoimporto.Get();
            }
            set
            {
                _prezzoimporto.Set( value);
            }
        }


        #endregion
        #region MEMBERS

        /// <summary>
        /// Inline initializers make every wrapper non-null after a constructor runs. Binary
        /// deserialization skips constructors and restores the wrappers from the stream instead, so
        /// any field added here must be serializable as well.
        /// </summary>
        private NullableInt _id = new NullableInt();
        private NullableInt _idprestazione = new NullableInt();
        private NullableInt _livello = new NullableInt();
        private NullableDecimal _prezzoimporto = new NullableDecimal();

        #endregion
    }
}
