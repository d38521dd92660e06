/*
 * Describes one progression report: its id, studio id and description, a status that starts as
 * undefined, a periodicity number and an ArrayList named for its check points. Check points refer
 * back to their report through their IdProgressionReport field, and items refer to their check
 * point through IdProgressCheckPoint.
 */
using System;
using System.ServiceModel;
using System.Collections;
using System.Xml.Serialization;

namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Classe elemento di un oggetto ("Report").  Mappa un progress report.
    /// </summary>
    [Serializable]
    public class ProgressionReport
    {
        private int _id;
        public int Id
        {
            get { return this._id; }
            set { this._id = value; }
        }

        private string _idstudio;
        public string IdStudio
        {
            get { return _idstudio; }
            set { _idstudio = value; }
        }

        private string _descrizione;
        public string Descrizione
        {
            get { return _descrizione; }
            set { _descrizione = value; }
        }

        private StatusEnum _status = StatusEnum.undefined;
        public StatusEnum Status
        {
            get { return _status; }
            set { _status = value; }
        }

        private int _periodicita;
        public int Periodicita
        {
            get { return _periodicita; }
            set { _periodicita = value; }
        }

        /// <summary>
        /// The field is public and backs the getter-only CheckPointList, and the list starts empty
        /// when the object is created.
        /// </summary>
        public ArrayList _checkPointList = new ArrayList();
        public ArrayList CheckPointList
        {
            get { return _checkPointList; }
        }
    }
}
