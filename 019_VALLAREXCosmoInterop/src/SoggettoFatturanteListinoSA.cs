/*
 * Serializable record pairing two nullable ints, held in NullableInt wrappers, with a plain string
 * CodListino. SoggettoFatturanteListinoSAQry has the two ints but not the string.
 */
using System;
using VALLAREX.Cosmo.Interop;

namespace VALLAREX.Cosmo.Interop
{
    [Serializable]
    public class SoggettoFatturanteListinoSA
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
                _idanagrafica.Set( value);
            }
        }

        /// <summary>
        /// IdSoggFatt is backed by _soggfatt, while SoggettoFatturanteListinoSAQry names its field
        /// _idsoggfatt. The public property names still match.
        /// </summary>
        public int? IdSoggFatt
        {
            get
            {
                return _soggfatt.Get();
            }
            set
            {
                _soggfatt.Set( value);
            }
        }

        public string CodListino
        {
            get
            {
                return _codlistino;
            }
            set
            {
                _codlistino = value;
            }
        }


        #endregion

        #region MEMBERS

        private NullableInt _idanagrafica = new NullableInt();
        private NullableInt _soggfatt = new NullableInt();
        private string _codlistino;

        #endregion

    }


}
