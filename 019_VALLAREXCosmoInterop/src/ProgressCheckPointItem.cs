/*
 * Models one item of a check point, linking a model, an activity and a job (each by id and
 * description) to its check point. Each item also has a sequence, a status that starts as
 * undefined and a query-studio setting that starts as all. The model version is kept both as text
 * and as an optional number, and ModelloDescWithVersionDesc combines them with the model
 * description for display.
 */
using System;
using System.ServiceModel;
using System.Xml.Serialization;

namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Classe elemento di un oggetto derivante da un "Check Point".  Mappa un progress "point item".
    /// </summary>
    [Serializable]
    public class ProgressCheckPointItem
    {
        public QrueryStudioEnum QueryStudio
        {
            get { return this._qrystudio; }
            set { this._qrystudio = value; }
        }

        private int _id = 0;
        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }        

        private int _idmodello = 0;
        public int ModelloId
        {
            get { return _idmodello; }
            set { _idmodello = value; }
        }

        private string _modellodesc;
        public string ModelloDesc
        {
            get { return _modellodesc; }
            set { _modellodesc = value; }
        }

        private string _modelloVerDesc;
        public string ModelloVerDesc
        {
            get { return this._modelloVerDesc; }
            set { this._modelloVerDesc = value; }
        }


        /// <summary>
        /// The holder is created with the object; ModelloVer goes through Get and Set, and the
        /// display property checks its HasValue.
        /// </summary>
        private NullableInt _modelloVer = new NullableInt();
        public int? ModelloVer
        {
            get { return _modelloVer.Get(); }
            set { _modelloVer.Set(value); }
        }

        /// <summary>
        /// The text version takes priority over the numeric one. For example, description "Mod"
        /// with empty text and number 3 gives "Mod (3)", and text "rev B" gives "Mod (rev B)"
        /// whatever the number is.
        /// </summary>
        public string ModelloDescWithVersionDesc
        {
            get 
            {
                if (string.IsNullOrEmpty(ModelloVerDesc))
                {
                    // With neither form of version, the bare description is returned, and it is
                    // null if it was never set.
                    if (!_modelloVer.HasValue) return _modellodesc;
                    return _modellodesc + " (" + _modelloVer.Get() + ")";
                }                
                else
                {
                    // An empty description returns only the version text, so the result is never
                    // something like " (rev B)".
                    if (string.IsNullOrEmpty(_modellodesc)) return _modelloVerDesc;
                    return _modellodesc + " (" + _modelloVerDesc + ")";
                }
            }
        }

        private int _idattivita = 0;
        public int AttivitaId
        {
            get { return _idattivita; }
            set { _idattivita = value; }
        }

        private string _attivitadesc;
        public string AttivitaDesc
        {
            get { return _attivitadesc; }
            set { _attivitadesc = value; }
        }

        private int _idlavoro = 0;
        public int LavoroId
        {
            get { return _idlavoro; }
            set { _idlavoro = value; }
        }

        private string _lavorodesc;
        public string LavoroDesc
        {
            get { return _lavorodesc; }
            set { _lavorodesc = value; }
        }

        private int _idprogresscheckpoint;
        public int IdProgressCheckPoint
        {
            get { return _idprogresscheckpoint; }
            set { _idprogresscheckpoint = value; }
        }

        private int _sequenza;
        public int Sequenza
        {
            get { return _sequenza; }
            set { _sequenza = value; }
        }

        private StatusEnum _status = StatusEnum.undefined;
        public StatusEnum Status
        {
            get { return _status; }
            set { _status = value; }
        }

        /// <summary>
        /// QueryStudio returns all until it is assigned.
        /// </summary>
        private QrueryStudioEnum _qrystudio = QrueryStudioEnum.all;

        //--------------------------------------------------------------------------------//
        // Additional fields retrieved when COSMO Collector reads the runtime data
        //--------------------------------------------------------------------------------//
        private int _idprogressionreport = 0;
        public int IdProgressionReport
        {
            get { return _idprogressionreport; }
            set { _idprogressionreport = value; }
        }

        // Not stored in DB
        private int _checkpointsequenza;
        /// <summary>
        /// These hold a check point's sequence and description next to IdProgressCheckPoint, and
        /// nothing in this class keeps them in step with that check point, so whoever fills the
        /// item must set them.
        /// </summary>
        public int CheckPointSequenza
        {
            get { return _checkpointsequenza; }
            set { _checkpointsequenza = value; }
        }

        // Not stored in DB
        private string _checkpointdescrizione;
        public string CheckPointDescrizione
        {
            get { return _checkpointdescrizione; }
            set { _checkpointdescrizione = value; }
        }

    }
}
