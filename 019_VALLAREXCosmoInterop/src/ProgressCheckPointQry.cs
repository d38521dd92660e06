/*
 * Holds the query parameters for check points: an optional id, progression report id and sequence,
 * plus a studio id, a description and the QueryStudio setting, which starts as all. The optional
 * numbers are NullableInt holders created with the object and used through Get and Set, while the
 * strings are plain fields that stay null until they are set.
 */
using System;
using System.ServiceModel;
using System.Xml.Serialization;

namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Parametri di richiesta degli oggetti "Check Point"
    /// </summary>
    [Serializable]
    public class ProgressCheckPointQry
    {
        public QrueryStudioEnum QueryStudio
        {
            get { return this._qrystudio; }
            set { this._qrystudio = value; }
        }

        private NullableInt _id = new NullableInt();
        public int? Id
        {
            get { return _id.Get(); }
            set { _id.Set(value); }
        }

        private string _idstudio;
        public string IdStudio
        {
            get { return _idstudio; }
            set { _idstudio = value; }
        }

        private NullableInt _idprogressionreport = new NullableInt();
        public int? IdProgressionReport
        {
            get { return _idprogressionreport.Get(); }
            set { _idprogressionreport.Set(value); }
        }

        /// <summary>
        /// Sequenza is named after ProgressCheckPoint.Sequenza, which is a plain int there.
        /// </summary>
        private NullableInt _sequenza = new NullableInt();
        public int? Sequenza
        {
            get { return _sequenza.Get(); }
            set { _sequenza.Set(value); }
        }

        private string _descrizione;
        public string Descrizione
        {
            get { return _descrizione; }
            set { _descrizione = value; }
        }

        /// <summary>
        /// QueryStudio returns this default until it is assigned.
        /// </summary>
        private QrueryStudioEnum _qrystudio = QrueryStudioEnum.all;
    }
}
