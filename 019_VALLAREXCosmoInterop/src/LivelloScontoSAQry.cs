/*
 * Serializable holder for the three nullable int properties of LivelloScontoSA, with Sconto left
 * out. Its shape matches LivelloPrezzoSAQry field for field.
 */
using System;
using VALLAREX.Cosmo.Interop;

namespace VALLAREX.Cosmo.Interop
{
    [Serializable]
    public class LivelloScontoSAQry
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

        #endregion

        #region Members

        /// <summary>
        /// The wrappers are created inline, so the getters can call Get on a newly constructed
        /// object without a null check.
        /// </summary>
        private NullableInt _id = new NullableInt();
        private NullableInt _idprestazione = new NullableInt();
        private NullableInt _livello = new NullableInt();

        #endregion
    }

}
