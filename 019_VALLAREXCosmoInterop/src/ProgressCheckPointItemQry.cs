/*
 * Holds the query parameters for check point items. Every numeric filter is an optional int stored
 * in a NullableInt holder that is created with the object and read and written through Get and
 * Set. QueryStudio starts as all.
 */
using System;
using System.Xml.Serialization;

namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Parametri di richiesta degli item di obbligazione
    /// </summary>
    [Serializable]
    public class ProgressCheckPointItemQry
    {
        public QrueryStudioEnum QueryStudio
        {
            get { return this._qrystudio; }
            set { this._qrystudio = value; }
        }

        /// <summary>
        /// Id, ModelloId, AttivitaId and LavoroId match the ids of ProgressCheckPointItem, where
        /// the same values are plain ints that start at 0 rather than being nullable.
        /// </summary>
        private NullableInt _id = new NullableInt();
        public int? Id
        {
            get { return _id.Get(); }
            set { _id.Set(value); }
        }

        private NullableInt _idmodello = new NullableInt();
        public int? ModelloId
        {
            get { return _idmodello.Get(); }
            set { _idmodello.Set(value); }
        }

        private NullableInt _idattivita = new NullableInt();
        public int? AttivitaId
        {
            get { return _idattivita.Get(); }
            set { _idattivita.Set(value); }
        }

        private NullableInt _idlavoro = new NullableInt();
        public int? LavoroId
        {
            get { return _idlavoro.Get(); }
            set { _idlavoro.Set(value); }
        }

        /// <summary>
        /// IdProgressCheckPoint and IdProgressionReport match the item's link fields of the same
        /// names.
        /// </summary>
        private NullableInt _idprogresscheckpoint = new NullableInt();
        public int? IdProgressCheckPoint
        {
            get { return this._idprogresscheckpoint.Get(); }
            set { this._idprogresscheckpoint.Set(value); }
        }

        private NullableInt _idProgressionReport = new NullableInt();
        public int? IdProgressionReport
        {
            get { return this._idProgressionReport.Get(); }
            set { this._idProgressionReport.Set(value); }
        }

        private NullableInt _sequenza = new NullableInt();

        private QrueryStudioEnum _qrystudio = QrueryStudioEnum.all;

    }
}
