/*
 * Holds the query parameters for progression reports: an optional id in a NullableInt holder, a
 * description, the QueryStudio setting, which starts as all, and a Level whose values name the
 * report, check point and check point item tiers.
 */
using System;
using System.Xml.Serialization;

namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Parametri di richiesta dei progress reports
    /// </summary>
    [Serializable]
    public class ProgressionReportQry
    {
        private NullableInt _id = new NullableInt();
        public int? Id
        {
            get { return _id.Get(); }
            set { _id.Set(value); }
        }

        public QrueryStudioEnum QueryStudio
        {
            get { return this._qrystudio; }
            set { this._qrystudio = value; }
        }

        private string _descrizione;
        public string Descrizione
        {
            get { return _descrizione; }
            set { _descrizione = value; }
        }

        /// <summary>
        /// With no initializer, Level starts as progressionReport, the first member of LevelEnum.
        /// </summary>
        private LevelEnum _level;
        public LevelEnum Level
        {
            get { return _level; }
            set { _level = value; }
        }

        private QrueryStudioEnum _qrystudio = QrueryStudioEnum.all;

        public enum LevelEnum { progressionReport, checkPoint, checkPointItem };
    }
}
