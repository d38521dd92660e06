/*
 * Four serializable types live here. The first is a list holder pairing one PrestazioneSA with an
 * untyped ArrayList. PersTarCliSA and PersTarOpeSA each pair a TypeOperationImportExportDs value
 * with one record: the cliente record defined below, or the operatore record defined elsewhere.
 * These holders use public fields rather than properties, and none of their fields is initialized,
 * so each starts null or at its type's default.
 */
using System;
using System.Collections;

namespace VALLAREX.Cosmo.Interop
{
    [Serializable]
    public class PersonalizzazionetariffeclienteSAList
    {
        public Interop.PrestazioneSA prestazioneSA;
        /// <summary>
        /// ArrayList is untyped, so the element type is fixed only by the code that fills it, and
        /// readers must cast. The field is null until assigned.
        /// </summary>
        public ArrayList persTarCliSA;
    }

    [Serializable]
    public class PersTarCliSA
    {
        public TypeOperationImportExportDs Type;
        public PersonalizzazionetariffeclienteSA PtcSA;
    }

    [Serializable]
    public class PersTarOpeSA
    {
        public TypeOperationImportExportDs Type;
        public PersonalizzazionetariffeoperatoreSA PtoSA;

    }

    /// <summary>
    /// Nine properties, each forwarding to its own wrapper. The two DateTime? values are stored
    /// independently, with no check that the start date precedes the end date.
    /// </summary>
    [Serializable]
    public class PersonalizzazionetariffeclienteSA
    {
        #region PROPERTIES

        public int? Id
        {
            get { return _id.Get(); }
            set { _id.Set(value); }
        }

        public int? IdCliente
        {
            get { return _idcliente.Get(); }
            set { _idcliente.Set(value); }
        }

        public int? IdAnagrafica
        {
            get { return _idanagrafica.Get(); }
            set { _idanagrafica.Set( value); }
        }

        public int? IdPrestazione
        {
            get { return _idprestazione.Get(); }
            set { _idprestazione.Set( value); }
        }

        public decimal? Sconto
        {
            get { return _sconto.Get(); }
            set { _sconto.Set( value); }
        }

        public decimal? PrezzoImporto
        {
            get { return _prezzoimporto.Get(); }
            set { _prezzoimporto.Set( value); }
        }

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

        public bool? AddebitoCliente
        {
            get { return _addebitocliente.Get(); }
            set { _addebitocliente.Set( value); }
        }


        #endregion
        #region MEMBERS

        private NullableInt _id = new NullableInt();
        private NullableInt _idcliente = new NullableInt();
        private NullableInt _idprestazione = new NullableInt();
        private NullableDatetime _datainiziovalidita = new NullableDatetime();
        private NullableDatetime _datafinevalidita = new NullableDatetime();
        private NullableDecimal _sconto = new NullableDecimal();
        private NullableDecimal _prezzoimporto = new NullableDecimal();
        private NullableBool _addebitocliente = new NullableBool();
        private NullableInt _idanagrafica = new NullableInt();

        #endregion
    }
}
