/*
 * Holds the criteria of a prestazione query. Each criterion is either a string, which can be left
 * null, or an Int32?, DateTime? or Boolean? property backed by a Nullable wrapper created at
 * construction. Unlike in PrestazioneSA, the start date is nullable here too, and
 * CheckDataFineValiditaNull is a switch kept apart from the datafinevalidita value.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Classe di query di recupero delle prestazioni (NON IN DETTAGLIO)
    /// </summary>
    [Serializable()]
    public class PrestazioneSAQry
    {
        private NullableInt _id = new NullableInt();
        private string _codprestazione;
        private string _codlistino;
        private string _codiceiva;
        private string _tipoprestazione;
        private NullableInt _tipotariffa = new NullableInt();
        private NullableDatetime _datainiziovalidita = new NullableDatetime();
        private NullableDatetime _datafinevalidita = new NullableDatetime();
        /// <summary>
        /// Built with the parameterless constructor, whereas other queries in this namespace pass
        /// an explicit initial value to their NullableBool.
        /// </summary>
        private NullableBool _checkDataFineValiditaNull = new NullableBool();

        public Int32? id
        {
            get { return _id.Get(); }
            set { _id.Set(value); }
        }

        public String codprestazione
        {
            get { return _codprestazione; }
            set { _codprestazione = value; }
        }

        public String codlistino
        {
            get { return _codlistino; }
            set { _codlistino = value; }
        }

        public String codiceiva
        {
            get { return _codiceiva; }
            set { _codiceiva = value; }
        }

        public String tipoprestazione
        {
            get { return _tipoprestazione; }
            set { _tipoprestazione = value; }
        }

        public Int32? tipotariffa
        {
            get { return _tipotariffa.Get(); }
            set { _tipotariffa.Set(value); }
        }

        public DateTime? datainiziovalidita
        {
            get { return _datainiziovalidita.Get(); }
            set { _datainiziovalidita.Set(value); }
        }

        public DateTime? datafinevalidita
        {
            get { return _datafinevalidita.Get(); }
            set { _datafinevalidita.Set(value); }
        }

        /// <summary>
        /// Typed Boolean?, so a caller can pass true, false or null to the wrapper's Set.
        /// </summary>
        public Boolean? CheckDataFineValiditaNull
        {
            get { return _checkDataFineValiditaNull.Get(); }
            set { _checkDataFineValiditaNull.Set(value); }
        }


    }
}
