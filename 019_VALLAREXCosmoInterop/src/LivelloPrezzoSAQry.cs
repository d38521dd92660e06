/*
 * Serializable holder for Id, IdPrestazione and Livello, the same three nullable ints as
 * LivelloPrezzoSA. Each one forwards to its own NullableInt wrapper.
 */
using System;
using VALLAREX.Cosmo.Interop;

namespace VALLAREX.Cosmo.Interop
{
    [Serializable]
    public class LivelloPrezzoSAQry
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
                _id.Set( value);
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

        #endregion

        #region MEMBERS

        /// <summary>
        /// Each property has a separate wrapper instance. Sharing one instance between two
        /// properties would make a write to one change the other.
        /// </summary>
        private NullableInt _id = new NullableInt();
        private NullableInt _idprestazione = new NullableInt();
        private NullableInt _livello = new NullableInt();

        #endregion
    }
}
