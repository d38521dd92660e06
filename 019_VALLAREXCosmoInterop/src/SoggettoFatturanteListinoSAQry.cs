/*
 * Serializable holder for IdAnagrafica and IdSoggFatt, each read and written through its own
 * NullableInt wrapper, created with the object.
 */
using System;
using VALLAREX.Cosmo.Interop;

namespace VALLAREX.Cosmo.Interop
{
    [Serializable]
    public class SoggettoFatturanteListinoSAQry
    {
        #region PROPERTIES

        public int? IdAnagrafica
        {
            get
            {
                return _idanagrafica.Get();
            }
            set
            {
                _idanagrafica.Set(value);
            }
        }

        public int? IdSoggFatt
        {
            get
            {
                return _idsoggfatt.Get();
            }
            set
            {
                _idsoggfatt.Set( value);
            }
        }

        #endregion

        #region MEMBERS

        /// <summary>
        /// Binary serialization stores these fields by name, so renaming one breaks the reading of
        /// data written under the old name.
        /// </summary>
        private NullableInt _idanagrafica = new NullableInt();
        private NullableInt _idsoggfatt = new NullableInt();

        #endregion

    }
}
