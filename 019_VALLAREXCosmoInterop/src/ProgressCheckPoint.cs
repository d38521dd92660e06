/*
 * Describes one check point of a progression report: its own id, the id of its report, its
 * sequence, a description and a status that starts as undefined. It also holds an ArrayList of its
 * items, which the CheckPointItemList property exposes without a setter.
 */
using System;
using System.ServiceModel;
using System.Collections;
using System.Xml.Serialization;

namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Classe elemento di un oggetto "Check Point"
    /// </summary>
    [Serializable]
    public class ProgressCheckPoint
    {
        private int _id;
        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        private int _idprogressionreport;
        public int IdProgressionReport
        {
            get { return _idprogressionreport; }
            set { _idprogressionreport = value; }
        }

        private int _sequenza;
        public int Sequenza
        {
            get { return _sequenza; }
            set { _sequenza = value; }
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

        /// <summary>
        /// The field is public and backs the getter-only CheckPointItemList, so both give the same
        /// ArrayList instance, which starts empty when the object is created.
        /// </summary>
        public ArrayList _progressCheckPointItemList = new ArrayList();
        public ArrayList CheckPointItemList
        {
            get { return _progressCheckPointItemList; }
        }
    }
}
