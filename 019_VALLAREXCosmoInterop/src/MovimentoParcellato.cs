using System;
using VALLAREX.DataAccess.Interop;
using System.Collections.Generic;

namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Serializable because Movimento derives from this class and clones itself through
    /// BinaryFormatter, so every field here must stay serializable.
    /// </summary>
    [Serializable]
    public class MovimentoParcellato : IMovimentoParcellato, IReportable
    {
        /// <summary>
        /// Nullable wrappers are created up front so the properties can call Get and Set without a
        /// null check.
        /// </summary>
        protected NullableInt _bozzaId = new NullableInt();
        /// <summary>
        /// Identificativo dell'anteprima contenente il movimento. E' undefined se il movimento è stato fatturato.
        /// </summary>
        public int? BozzaId
        {
            get { return this._bozzaId.Get(); }
            set { this._bozzaId.Set(value); }
        }

        protected AnnoNr _bozzaAnnoNr;
        /// <summary>
        /// Anno/nr risolto dell'anteprima. E' undefined se il movimento è stato fatturato.
        /// </summary>
        public AnnoNr BozzaAnnoNr
        {
            get { return this._bozzaAnnoNr; }
            set { this._bozzaAnnoNr = value; }
        }

        protected NullableInt _rigobozzaId = new NullableInt();
        /// <summary>
        /// ID del rigo bozza, undefined se il movimento è stato fatturato.
        /// </summary>
        public int? RigoBozzaId
        {
            get { return this._rigobozzaId.Get(); }
            set { this._rigobozzaId.Set(value); }
        }

        protected NullableDatetime _bozzadata = new NullableDatetime();
        /// <summary>
        /// Data anteprima, undefined se il movimento è stato fatturato.
        /// </summary>
        public DateTime? BozzaData
        {
            get { return this._bozzadata.Get(); }
            set { this._bozzadata.Set(value); }
        }

        protected string _parcellaNr;
        /// <summary>
        /// Nr. parcella, se il movimento è stato fatturato.
        /// </summary>
        public string ParcellaNr
        {
            get { return this._parcellaNr; }
            set { this._parcellaNr = value; }
        }

        protected NullableDatetime _parcellaData = new NullableDatetime();
        /// <summary>
        /// Data emissione parcella.
        /// </summary>
        public DateTime? ParcellaData
        {
            get { return this._parcellaData.Get(); }
            set { this._parcellaData.Set(value); }
        }

        protected NullableDecimal _parcellaImporto = new NullableDecimal();
        /// <summary>
        /// Imponibile della parcella.
        /// </summary>
        public decimal? ParcellaImporto
        {
            get { return this._parcellaImporto.Get(); }
            set { this._parcellaImporto.Set(value); }
        }

        protected string _parcellatipo;

        public string ParcellaTipo
        {
            get { return this._parcellatipo; }
            set { this._parcellatipo = value; }
        }

        protected NullableDecimal _bozzaImporto = new NullableDecimal();
        /// <summary>
        /// Imponibile dall'anteprima, undefined se il movimento è stato fatturato.
        /// </summary>
        public decimal? BozzaImporto
        {
            get { return this._bozzaImporto.Get(); }
            set { this._bozzaImporto.Set(value); }
        }

        protected string _descrizione;
        public string Descrizione
        {
            get { return this._descrizione; }
            set { this._descrizione = value; }
        }

        protected NullableInt _userReportId = new NullableInt();
        /// <summary>
        /// Non persistita. Utilizzata dal "motore di estrazione".
        /// </summary>
        public int? UserReportId
        {
            get { return _userReportId.Get(); }
            set { _userReportId.Set(value); }
        }

        /// <summary>
        /// Metodo esposto attraverso l'interfaccia IReportable.
        /// </summary>
        /// <returns>Elenco delle colonne.</returns>
        public List<IReportableColumn> ColumnsGet()
        {
            // This list is never used; the result comes from Reportable.ColumnsGet.
            List<IReportableColumn> l = new List<IReportableColumn>();

            // GetType() gives the runtime type, but ColumnsList is static and resolves to this
            // class's list, so a subclass must hide ColumnsGet to add its own columns.
            return Reportable.ColumnsGet(GetType(), ColumnsList());
        }

        /// <summary>
        /// Each entry names a public property, with the sort field and the optional group-by field
        /// to use for it; null means the column cannot be sorted.
        /// </summary>
        protected static List<Reportable.R> ColumnsList()
        {
            // Movimento.ColumnsList calls this method and appends to the list, so it must return a
            // new list on every call.
            return new List<Reportable.R>(new Reportable.R[] {
        new Reportable.R("BozzaAnnoNr", MovimentoQryBase.SortField.FieldEnum.draftYrNr,MovimentoQryBase.GroupByFieldEnum.draftYrNr),
        new Reportable.R("BozzaData", MovimentoQryBase.SortField.FieldEnum.draftDate),
        new Reportable.R("BozzaId", null),
        new Reportable.R("BozzaImporto", null),
        new Reportable.R("Descrizione", MovimentoQryBase.SortField.FieldEnum.description),
        new Reportable.R("ParcellaData", MovimentoQryBase.SortField.FieldEnum.billdate),
        new Reportable.R("ParcellaImporto", null),
        new Reportable.R("ParcellaNr", MovimentoQryBase.SortField.FieldEnum.billnr),
        new Reportable.R("RigoBozzaId", null),
        new Reportable.R("UserReportId", null),
      });
        }

    }
}
