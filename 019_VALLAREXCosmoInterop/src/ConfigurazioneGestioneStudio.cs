/*
 * Keeps one studio's configuration switches as a flat set of fields behind get/set properties,
 * together with a refresh interval and three movement settings of enum-named types. No property
 * checks or updates another; each setter just stores its value. Several switches start true and
 * the interval starts at 90000, so a freshly built instance is not all-default. Clone returns a
 * memberwise copy that callers can change without touching the original's fields.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Dati di configurazione specifici per studio
    /// </summary>
    [Serializable()]
    public class ConfigurazioneGestioneStudio : ICloneable
    {
        /// <summary>
        /// String codes named for the percentuale-avanzamento mode; the class itself keeps that
        /// mode as the bool PercentualeAvanzamentoAutomatica, and nothing here converts between the
        /// codes and the bool.
        /// </summary>
        public const String PERCENTUALEAV_AUTOMATICA = "A";
        public const String PERCENTUALEAV_MANUALE = "M";

        private string _idStudio;
        /// <summary>
        /// Each switch is read and written only through its own property, and no combination is
        /// enforced: for example, CollegamentoGestioneSpeseCassa can be true while GestioneCassa is
        /// false.
        /// </summary>
        private bool _gestioneSoggettiFatturanti;
		/// <summary>
		/// Starts true, like _authomaticTimerStart, _gestionestimacostiricavi,
		/// _startNewMovementOnTaskExecution, _RefeshElencoPraticheAutomatico and
		/// _firstEnterInAgenda; every other bool field starts false.
		/// </summary>
		private bool _percentualeAvanzamentoAutomatica= true;
        private bool _authomaticTimerStart = true;
        private bool _gestioneTitolariCostiRicavi;
        private bool _gestionestimacostiricavi=true;
        private bool _generazioneAutoPratica;
        private bool _gestioneRapportini;
        /// <summary>
        /// CntrlOperatoreRapportini and CntrlOperatoreResponsabileRapportini are separate flags;
        /// neither is set from the other or from GestioneRapportini.
        /// </summary>
        private bool _cntrlOperatoreRapportini;
        private bool _cntrlOperatoreResponsabileRapportini; 
        private bool _startNewMovementOnTaskExecution = true;
        private bool _gestionecassa;
        private bool _collegamentogestionespesecassa;
        private bool _generazioneAvvisiAScadenzaLavori;
        private bool _generazioneImpegniScadenzaLavori;
        private bool _invioEmailPromemoriaScadenzaLavori;
        private bool _gestioneproduttivitaoraria;
        private bool _bozzeTravasoDescrizioniAggiuntive;
        private bool _gestioneRateDecimali;
        private bool _RefeshElencoPraticheAutomatico = true;
        private bool _firstEnterInAgenda = true;
        /// <summary>
        /// Default of 90000; the setter accepts any int, zero and negatives included, with no range
        /// check.
        /// </summary>
        private int _intervalloRefeshElencoPratiche = 90000;
        /// <summary>
        /// These three fields have no initializer, so each starts at its type's default value until
        /// its setter is called.
        /// </summary>
        private Interop.MovementDefinitions.InitializeStructForNewEnum _movementInitializeStruct;
        private bool _gestioneMovimentiSenzaPratica;
        /// <summary>
        /// Backing field of the MovementCalcUseOperatorValues property, even though the two names
        /// differ.
        /// </summary>
        private MovementCalcUseOperatorValuesEnum _ricavoUnitario;
        private MovementTimerRunningOneAtATimeEnum _movementTimerRunningOneAtATime;

        public string IdStudio
        {
            get { return _idStudio; }
            set { _idStudio = value; }
        }

        /// <summary>
        /// The properties below all follow one pattern: the getter returns the field unchanged and
        /// the setter overwrites it.
        /// </summary>
        public bool GestioneSoggettiFatturanti
        {
            get { return _gestioneSoggettiFatturanti; }
            set { _gestioneSoggettiFatturanti = value; }
        }

        public bool GestioneRateDecimali
        {
            get { return _gestioneRateDecimali; }
            set { _gestioneRateDecimali = value; }
        }
        
        public bool GestioneTitolariCostiRicavi
        {
            get { return _gestioneTitolariCostiRicavi; }
            set { _gestioneTitolariCostiRicavi = value; }
        }

        public bool GenerazioneAutoPratica
        {
            get { return _generazioneAutoPratica; }
            set { _generazioneAutoPratica = value; }
        }

        public bool GestioneRapportini
        {
            get { return _gestioneRapportini; }
            set { _gestioneRapportini = value; }
        }

        public bool CntrlOperatoreRapportini
        {
            get { return _cntrlOperatoreRapportini; }
            set { _cntrlOperatoreRapportini = value; }
        }

		public bool CntrlOperatoreResponsabileRapportini
		{
			get { return _cntrlOperatoreResponsabileRapportini; }
			set { _cntrlOperatoreResponsabileRapportini = value; }
		}

        public bool PercentualeAvanzamentoAutomatica
        {
            get { return _percentualeAvanzamentoAutomatica; }
            set { _percentualeAvanzamentoAutomatica = value; }
        }

        public bool AuthomaticTimerStart
        {
            get { return _authomaticTimerStart; }
            set { _authomaticTimerStart = value; }
        }

        public bool StartNewMovementOnTaskExecution
        {
            get { return _startNewMovementOnTaskExecution; }
            set { _startNewMovementOnTaskExecution = value; }
        }

        public bool GestioneStimaCostiRicavi
        {
            get { return _gestionestimacostiricavi; }
            set { _gestionestimacostiricavi = value; }
        }

        public bool GestioneCassa
        {
            get { return _gestionecassa; }
            set { _gestionecassa = value; }
        }

        public bool CollegamentoGestioneSpeseCassa
        {
            get { return _collegamentogestionespesecassa; }
            set { _collegamentogestionespesecassa = value; }
        }

        public bool GenerazioneAvvisiAScadenzaLavori
        {
            get { return _generazioneAvvisiAScadenzaLavori; }
            set { _generazioneAvvisiAScadenzaLavori = value; }
        }

        public bool GenerazioneImpegniScadenzaLavori
        {
            get { return _generazioneImpegniScadenzaLavori; }
            set { _generazioneImpegniScadenzaLavori = value; }
        }

        public bool InvioEmailPromemoriaScadenzaLavori
        {
            get { return _invioEmailPromemoriaScadenzaLavori; }
            set { _invioEmailPromemoriaScadenzaLavori = value; }
        }

        /// <summary>
        /// Gestione della produttività oraria
        /// </summary>
        public bool GestioneProduttivitaOraria
        {
            get { return _gestioneproduttivitaoraria; }
            set { _gestioneproduttivitaoraria = value; }
        }

        /// <summary>
        /// Gestione delle descrizioni aggiuntive tra prestazioni del tipo: "Come da S.A. del..."
        /// </summary>
        public bool BozzeTravasoDescrizioniAggiuntive
        {
            get { return _bozzeTravasoDescrizioniAggiuntive; }
            set { _bozzeTravasoDescrizioniAggiuntive = value; }
        }
        
        public bool GestioneMovimentiSenzaPratica
        {
            get { return _gestioneMovimentiSenzaPratica; }
            set { _gestioneMovimentiSenzaPratica = value; }
        }

        /// <summary>
        /// Starts true and shares a name stem with IntervalloRefeshElencoPratiche, but neither
        /// property reads the other.
        /// </summary>
        public bool RefeshElencoPraticheAutomatico
        {
            get { return _RefeshElencoPraticheAutomatico; }
            set { _RefeshElencoPraticheAutomatico = value; }
        }

        public bool FirstEnterInAgenda
        {
            get { return _firstEnterInAgenda; }
            set { _firstEnterInAgenda = value; }
        }

        public MovementDefinitions.InitializeStructForNewEnum MovementInitializeStruct
        {
            get { return _movementInitializeStruct; }
            set { _movementInitializeStruct = value; }
        }

        public int IntervalloRefeshElencoPratiche
        {
            get { return _intervalloRefeshElencoPratiche; }
            set { _intervalloRefeshElencoPratiche = value; }

        }

        /// <summary>
        /// Reads and writes _ricavoUnitario, so a search by the property name won't find its field.
        /// </summary>
        public MovementCalcUseOperatorValuesEnum MovementCalcUseOperatorValues
        {
            get { return _ricavoUnitario; }
            set { _ricavoUnitario = value; }
        }

        public MovementTimerRunningOneAtATimeEnum MovementTimerRunningOneAtATime
        {
            get { return _movementTimerRunningOneAtATime; }
            set { _movementTimerRunningOneAtATime = value; }
        }

        /// <summary>
        /// MemberwiseClone copies every field's value into a new instance, so later setter calls on
        /// either object leave the other unchanged; the return type is object, so callers must cast
        /// it back to ConfigurazioneGestioneStudio.
        /// </summary>
        public object Clone()
        {
            return (ConfigurazioneGestioneStudio)this.MemberwiseClone();
        }

    }
}
