/*
 * Stores one row of an article: Id, tariffario code, Articolo, minimum, maximum and fixed values,
 * TipoAttivita and TipoTariffa. The three values and TipoTariffa are optional and go through
 * NullableDecimal and NullableInt wrappers via Get and Set. No check ties ValoreMinimo to
 * ValoreMassimo, so a row can hold a minimum above its maximum.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
    [Serializable()]   
    public class RigoArticoloTariffarioProfessionale
    {
        private int _id;

        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        private string _codtariffarioprofessionale;

        public string CodTariffarioProfessionale
        {
            get { return _codtariffarioprofessionale; }
            set { _codtariffarioprofessionale = value; }
        }

        private string _articolo;

        public string Articolo
        {
            get { return _articolo; }
            set { _articolo = value; }
        }

        /// <summary>
        /// The wrapper is created at construction, so the first Set needs no null check; the same
        /// holds for the other wrappers in this class.
        /// </summary>
        private NullableDecimal _valoreminimo = new NullableDecimal();
        public decimal? ValoreMinimo
        {
            get { return _valoreminimo.Get(); }
            set { _valoreminimo.Set(value); }
        }

        private NullableDecimal _valoremassimo = new NullableDecimal();
        public decimal? ValoreMassimo
        {
            get { return _valoremassimo.Get(); }
            set { _valoremassimo.Set(value); }
        }

        private string _tipoattivita;
        public string TipoAttivita
        {
            get { return _tipoattivita; }
            set { _tipoattivita = value; }
        }

        private NullableInt _tipotariffa = new NullableInt();
        public int? TipoTariffa
        {
            get { return _tipotariffa.Get(); }
            set { _tipotariffa.Set(value); }
        }

        /// <summary>
        /// Declared without an access modifier, so it is private like the other fields.
        /// </summary>
        NullableDecimal _valorefisso = new NullableDecimal();
        public decimal? ValoreFisso
        {
            get { return _valorefisso.Get(); }
            set { _valorefisso.Set(value); }
        }

    }
}
