/*
 * Serializable holder for the key and date properties of PersonalizzazionetariffeclienteSA,
 * leaving out Sconto, PrezzoImporto and AddebitoCliente. Each property forwards to its own
 * NullableInt or NullableDatetime wrapper, created with the object.
 */
using System;
using VALLAREX.Cosmo.Interop.Plugins;

namespace VALLAREX.Cosmo.Interop
{
    [Serializable]
    public class PersonalizzazionetariffeclienteSAQry
    {
        #region PROPERTIES

        public int? Id
        {
            get { return _id.Get(); }
            set { _id.Set( value); }
        }

        public int? IdCliente
        {
            get { return _idcliente.Get(); }
            set { _idcliente.Set( value); }
        }

        /// <summary>
        /// Spelled IdAnagrafico here but IdAnagrafica on PersonalizzazionetariffeclienteSA, so code
        /// that copies values between the two by property name will not pair this one.
        /// </summary>
        public int? IdAnagrafico
        {
            get { return _idanagrafico.Get(); }
            set { _idanagrafico.Set( value); }
        }


        public int? IdPrestazione
        {
            get { return _idprestazione.Get(); }
            set { _idprestazione.Set( value); }
        }

        /// <summary>
        /// The two dates are independent values, and nothing here orders them.
        /// </summary>
        public DateTime? Datainiziovalidita
        {
            get { return _datainiziovalidita.Get(); }
            set { _datainiziovalidita.Set( value); }
        }

        public DateTime? Datafinevalidita
        {
            get { return _datafinevalidita.Get(); }
            set { _datafinevalidita.Set( value); }
        }

        #endregion
        #region MEMBERS

        private NullableInt _id = new NullableInt();
        private NullableInt _idcliente = new NullableInt();
        private NullableInt _idanagrafico = new NullableInt();
        private NullableInt _idprestazione = new NullableInt();
        private NullableDatetime _datainiziovalidita = new NullableDatetime();
        private NullableDatetime _datafinevalidita = new NullableDatetime();

        #endregion
    }
}
