using System;

namespace VALLAREX.Cosmo.Interop {
	
	/// <summary>
	/// Summary description for PianificazioneQry.
	/// </summary>
    [Serializable]
    public class PianificazioneQry
    {
        /// <summary>
        /// An ArrayList of StructItem whose allowed Add method depends on the level fixed at
        /// construction.
        /// </summary>
        [Serializable]
        public class StructItemList : System.Collections.ArrayList
        {
            public enum LevelEnum { pratica, attivita, lavoro };

            private LevelEnum _level;
        

            /// <summary>
            /// The parameterless constructor leaves the level at its default, pratica, so only
            /// AddPractice is accepted.
            /// </summary>
            public StructItemList()
            {
            }

            public StructItemList(LevelEnum level):this()
            {
                _level = level;
            }

            /// <summary>
            /// Each Add method throws unless the list level matches, so one list never mixes item
            /// depths. Every message names AddPractice whatever the method.
            /// </summary>
            public  void AddPractice(int practiceId)
            {
                if (_level == LevelEnum.pratica) this.Add(new StructItem(practiceId));
                else throw new Exception("AddPractice not valid for current level: " + _level);
            }

            public void AddActivity(int practiceId, int activityId)
            {
                if (_level == LevelEnum.attivita) this.Add(new StructItem(practiceId, activityId));
                else throw new Exception("AddPractice not valid for current level: " + _level);
            }

            public void AddTask(int practiceId, int activityId, int taskId)
            {
                if (_level == LevelEnum.lavoro) this.Add(new StructItem(practiceId, activityId, taskId));
                else throw new Exception("AddPractice not valid for current level: " + _level);
            }

            /// <summary>
            /// Returns the first id of each item, which is the practice id at every level. An empty
            /// list gives an empty result.
            /// </summary>
            public System.Collections.ArrayList GetPracticeIdList()
            {
                System.Collections.ArrayList l = new System.Collections.ArrayList();

                foreach (object o in this)
                {
                    l.Add(((StructItem)o).l[0]);
                }

                return l;
            }

            /// <summary>
            /// Holds the ids in order: practice, then activity, then task. The number of ids is 1,
            /// 2 or 3 depending on the level.
            /// </summary>
            [Serializable]
            public class StructItem
            {
                public System.Collections.ArrayList l = new System.Collections.ArrayList();

                /// <summary>
                /// Zero ids are possible here, and l[0] in GetPracticeIdList would then throw.
                /// </summary>
                public StructItem(params int[] id)
                {
                    l.AddRange(id);
                }
            }
        }
        // end of struct start of objects


        // Begin of object
        #region status
        private bool _StatusPraticaAvanzamentoChiuso;
        public bool StatusPraticaAvanzamentoChiuso
        {
            get { return _StatusPraticaAvanzamentoChiuso; }
            set { _StatusPraticaAvanzamentoChiuso = value; }
        }

        private bool _StatusPraticaAvanzamentoInCorso;
        public bool StatusPraticaAvanzamentoInCorso
        {
            get { return _StatusPraticaAvanzamentoInCorso; }
            set { _StatusPraticaAvanzamentoInCorso = value; }
        }

        private bool _StatusPraticaAvanzamentoNonIniziato;
        public bool StatusPraticaAvanzamentoNonIniziato
        {
            get { return _StatusPraticaAvanzamentoNonIniziato; }
            set { _StatusPraticaAvanzamentoNonIniziato = value; }
        }

        #endregion

        #region Pratica dal-Pratica a, cliente

        /// <summary>
        /// Pratica from 
        /// </summary>
        private AnnoNr _nrPraticaDa = null;
        public AnnoNr NrPraticaDa
        {
            get { return _nrPraticaDa; }
            set { _nrPraticaDa = value; }
        }

        /// <summary>
        /// Pratica to
        /// </summary>
        private AnnoNr _nrPraticaA = null;
        public AnnoNr NrPraticaA
        {
            get { return _nrPraticaA; }
            set { _nrPraticaA = value; }
        }


        /// <summary>
        /// anno pratica da
        /// </summary>
        private NullableInt _annoDa = new NullableInt();
        public int? AnnoDa
        {
            get { return _annoDa.Get(); }
            set { _annoDa.Set(value); }
        }


        /// <summary>
        /// anno pratica a
        /// </summary>
        private NullableInt _annoA = new NullableInt();
        public int? AnnoA
        {
            get { return _annoA.Get(); }
            set { _annoA.Set(value); }
        }

        /// <summary>
        /// id pratica da
        /// </summary>
        private NullableInt _idPratica = new NullableInt();
        public int? IdPratica
        {
            get { return _idPratica.Get(); }
            set { _idPratica.Set(value); }
        }

        /// <summary>
        /// id attivita
        /// </summary>
        private NullableInt _idAttivita = new NullableInt();
        public int? IdAttivita
        {
            get { return _idAttivita.Get(); }
            set { _idAttivita.Set(value); }
        }

        /// <summary>
        /// id lavoro
        /// </summary>
        private NullableInt _idLavoro = new NullableInt();
        public int? IdLavoro
        {
            get { return _idLavoro.Get(); }
            set { _idLavoro.Set(value); }
        }

        private string _soggettoFatturante = null;
        public string SoggettoFatturante
        {
            get { return _soggettoFatturante; }
            set { _soggettoFatturante = value; }
        }

        private string _titolareCostiRicavi = null;
        public string TitolareCostiRicavi
        {
            get { return _titolareCostiRicavi; }
            set { _titolareCostiRicavi = value; }
        }

        #endregion

        #region Operatori
		private string _idCliente;
		public string IdCliente
		{
			get { return _idCliente;	}
			set { _idCliente = value; }
		}




		private string _idOperatoreAgenda;
		public string IdOperatoreAgenda
		{
			get { return _idOperatoreAgenda;	}
			set { _idOperatoreAgenda = value; }
		}

		private string _idOperatoreLavoro;
		public string IdOperatoreLavoro
		{
			get { return _idOperatoreLavoro;	}
			set { _idOperatoreLavoro = value; }
		}


        #endregion

        #region Pianificato, avanzamento, responsabile

        /// <summary>
        /// True se ha pianificazione (?)-- false se non ha pianificazione (?), unset nessuna condition (?)
        /// </summary>
		
        public enum ConditionEnum {unset, yes, no, username, differentFromUsername}
        /// <summary>
        /// The "username" and "differentFromUsername" values carry no username in this enum, so
        /// their meaning rests on other fields.
        /// </summary>
        private ConditionEnum _pianificato;
		public ConditionEnum Pianificato
		{
			get { return _pianificato;	}
			set { _pianificato = value; }
		}


		/// <summary>
		/// stato avanzamento enum tutti, non chiuso, chiuso, in corso etc
		/// da completare con possibilita di condizionare chiuso/non chiuso,in corso
		/// etc delle unita da che sono ordinate
		/// /// unset, yes, no, username
		/// </summary>
		[Flags]
		public enum StatusEnum {tutti = 0, nonchiuso = (1 << 0), chiuso = (1 << 1), incorso = (1 << 2),
								noniniziato = (1 << 3), tuttielab = (1 << 4),}
		/// <summary>
		/// Flags value. tutti is 0, so it cannot be tested with HasFlag or &amp;, and combinations
		/// such as nonchiuso | incorso give 5.
		/// </summary>
		private StatusEnum _avanzamento;
		public StatusEnum Avanzamento
		{
			get { return _avanzamento;	}
			set { _avanzamento = value; }
		}

		/// <summary>
		/// indica idResponsabile associato alla pratica legata alla pianificazione
		/// </summary>
		private string _idResponsabile;
		public string IdResponsabile
		{
			get { return _idResponsabile;	}
			set { _idResponsabile = value; }
		}

		/// <summary>
		/// stringa composta dagli username separati da , conentente le pratiche associate alla pianifcizione
		/// </summary>
		private string _usernamePraticheAssociate;
		public string UsernamePraticheAssociate
		{
			get { return _usernamePraticheAssociate;	}
			set { _usernamePraticheAssociate = value; }
        }

        #endregion

        #region Descrizione note pratica
        private string _descrizione;
        public string Descrizione
        {
            get { return _descrizione; }
            set { _descrizione = value; }
        }
        #endregion


		#region scadenze operative periodo di pianificazione, periodo di esecuzione

		#region date inizio da-a
		/// <summary>
		/// data inizio da per ricerca a intervallo
		/// </summary>
        private NullableDatetime _dataInizioDa = new NullableDatetime();
		public DateTime? DataInizioDa
		{
			get { return _dataInizioDa.Get();	}
			set { _dataInizioDa.Set(value); }
		}

		/// <summary>
		/// data inizio a per ricerca a intervallo
		/// </summary>
        private NullableDatetime _dataInizioA = new NullableDatetime();
		public DateTime? DataInizioA
		{
            get { return _dataInizioA.Get(); }
            set { _dataInizioA.Set(value); }
		}
		#endregion
		
		#region date fine da-a
		/// <summary>
		/// data fine da per ricerca a intervallo
		/// </summary>
        private NullableDatetime _dataFineDa = new NullableDatetime();
		public DateTime? DataFineDa
		{
            get { return _dataFineDa.Get(); }
            set { _dataFineDa.Set(value); }
        }

		/// <summary>
		/// data fine a per ricerca a intervallo
		/// </summary>
        private NullableDatetime _dataFineA = new NullableDatetime();
		public DateTime? DataFineA
		{
            get { return _dataFineA.Get(); }
            set { _dataFineA.Set(value); }
		}
		#endregion
		
		#region date scadenze operative da-a
		/// <summary>
		/// data scadenza operativa da per ricerca a intervallo
		/// </summary>
        private NullableDatetime _scadenzaOperativaDa = new NullableDatetime();
		public DateTime? ScadenzaOperativaDa
		{
            get { return _scadenzaOperativaDa.Get(); }
            set { _scadenzaOperativaDa.Set(value); }
        }

		/// <summary>
		/// data scadenza operativa a per ricerca a intervallo
		/// </summary>
        private NullableDatetime _scadenzaOperativaA = new NullableDatetime();
		public DateTime? ScadenzaOperativaA
		{
            get { return _scadenzaOperativaA.Get(); }
            set { _scadenzaOperativaA.Set(value); }
		}
		#endregion

		#region date scadenze fiscali da-a
		/// <summary>
		/// data scadenze fiscali da per ricerca a intervallo
		/// </summary>
        private NullableDatetime _scadenzaFiscaleDa = new NullableDatetime();
		public DateTime? ScadenzaFiscaleDa
		{
            get { return _scadenzaFiscaleDa.Get(); }
            set { _scadenzaFiscaleDa.Set(value); }
        }

		/// <summary>
		/// data scadenze fiscali a per ricerca a intervallo
		/// </summary>
        private NullableDatetime _scadenzaFiscaleA = new NullableDatetime();
		public DateTime? ScadenzaFiscaleA
		{
            get { return _scadenzaFiscaleA.Get(); }
            set { _scadenzaFiscaleA.Set(value); }
		}
		#endregion
		

		#region date inizio-fine periodo di pianificazione da-a
		/// <summary>
		/// data di inizio del periodo di pianificazione a partire dalla quale
		/// reperire il lavoro di pianificazione	
		/// </summary>
        private NullableDatetime _periodoDa = new NullableDatetime();
		public DateTime? DataPeriodoPianificazioneDa
		{
            get { return _periodoDa.Get(); }
            set { _periodoDa.Set(value); }
        }

		/// <summary>
		/// data di fine del periodo di pianificazione a partire dalla quale
		/// reperire il lavoro di pianificazione	
		/// </summary>
        private NullableDatetime _periodoA = new NullableDatetime();
		public DateTime? DataPeriodoPianificazioneA
		{
            get { return _periodoA.Get(); }
            set { _periodoA.Set(value); }
		}
		#endregion

		#region date inizio-fine periodo di esecuzione/chiusura da-a
		/// <summary>
		/// data di inizio del periodo di esecuzione/chiusura a partire dalla quale
		/// reperire il lavoro di pianificazione	
		/// </summary>
        private NullableDatetime _periodoChiusuraDa = new NullableDatetime();
		public DateTime? DataPeriodoAvanzamentoDa
		{
            get { return _periodoChiusuraDa.Get(); }
            set { _periodoChiusuraDa.Set(value); }
        }

		/// <summary>
		/// data di fine del periodo di esecuzione/chiusura a partire dalla quale
		/// reperire il lavoro
		/// </summary>
        private NullableDatetime _periodoChiusuraA = new NullableDatetime();
		public DateTime? DataPeriodoAvanzamentoA
		{
            get { return _periodoChiusuraA.Get(); }
            set { _periodoChiusuraA.Set(value); }
		}


        /// <summary>
        /// ListPratiche and PracticeIdList return the same list instance, so changes through one
        /// show in the other.
        /// </summary>
        private System.Collections.ArrayList _listPratiche = new System.Collections.ArrayList();

        /// <remarks>pwer sessione loop/wizard etc diventa praticaIdList poi alla fine</remarks>
        [Obsolete]
        public System.Collections.ArrayList ListPratiche
        {
            get { return _listPratiche; }
        }

        /// <summary>
        /// the same as ListPratiche ([Obsolete] when rempve the user lop and wizard)
        /// </summary>
        public System.Collections.ArrayList PracticeIdList
        {
            get { return _listPratiche; }
        }

		#endregion
		#endregion


		#region livello
		public enum LivelloEnum { pratica, attivita, lavoro}
        
        /// <summary>
        /// The default level is lavoro, and _structItems starts as an empty lavoro-level list
        /// until Livello is set.
        /// </summary>
        private LivelloEnum _livello = LivelloEnum.lavoro;
		public LivelloEnum Livello
		{
			get { return _livello;	}
			// Every set replaces _structItems with a new empty list, even when the level is
			// unchanged, so items added earlier are lost. Set Livello before adding items.
			set 
			{ 
				_livello = value; 
				switch (_livello)
				{
					case (LivelloEnum.pratica):
						_structItems = new StructItemList(StructItemList.LevelEnum.pratica);
						break;
					case (LivelloEnum.attivita):
						_structItems = new StructItemList(StructItemList.LevelEnum.attivita);
						break;
					case (LivelloEnum.lavoro):
						_structItems = new StructItemList(StructItemList.LevelEnum.lavoro);
						break;
				}
			}
		}
        #endregion


        #region StructItems
        private StructItemList _structItems = new StructItemList(StructItemList.LevelEnum.lavoro);
        public StructItemList StructItems
        {
            // There is no setter; the list is only replaced through Livello.
            get { return _structItems; }
        }


        // fine oggetto




        #endregion


        #region NonRilevante
        private NullableBool _nonRilevante = new NullableBool();
        public bool? NonRilevante
        {
            get { return _nonRilevante.Get(); }
            set { _nonRilevante.Set(value); }
        }
        #endregion

        #region stato, non chiuso, nonchiuso
        /// <summary>
        /// permette di selezionare le pratiche in stato chiuso, non chiuso, tutte
        /// </summary>
        [Flags]
        public enum StatusPraticaEnum {chiuso = 0, nonchiuso = (1 << 0), incorso = (1 << 1), noniniziato = (1 << 2),  tutti = (1 << 3)}
		/// <summary>
		/// Defaults to tutti. In this enum chiuso is 0, so chiuso cannot be detected as a flag
		/// inside a combination.
		/// </summary>
		private StatusPraticaEnum _statoPratica = StatusPraticaEnum.tutti;
		public StatusPraticaEnum StatoPratica
		{
			get { return _statoPratica; }
			set { _statoPratica = value; }
		}
		#endregion



        #region modello
        private NullableInt _modelloId = new NullableInt();
        public int? ModelloId
        {
            get { return _modelloId.Get(); }
            set { _modelloId.Set(value); }
        }

        private NullableInt _modelloattivitaId = new NullableInt();
        public int? ModelloAttivitaId
        {
            get { return _modelloattivitaId.Get(); }
            set { _modelloattivitaId.Set(value); }
        }

        private NullableInt _modellolavoroId = new NullableInt();
        public int? ModelloLavoroId
        {
            get { return _modellolavoroId.Get(); }
            set { _modellolavoroId.Set(value); }
        }
        #endregion

        #region placeholder, queryplaceholder
        /// <summary>
        /// to be used to call the server side placeholder caching mechanism
        /// </summary>
        private bool _placeholder;

        /// <summary>
        /// if true the server cache all the data should be available on the server side 
        /// then a placeholder need to be created on server side and sent to the client side
        /// </summary>
        public bool PlaceHolder 
        {
            get { return _placeholder; }
            set { _placeholder = value; }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Restituisce un clone della pianificazione query
        /// </summary>
        public PianificazioneQry Clone()
        {
            // Deep copy through binary serialization. Every referenced type, such as AnnoNr and
            // the StructItemList contents, must be [Serializable], or Serialize throws. The copy
            // shares no lists with the original.
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            bf.Serialize(ms, this);
            ms.Flush();
            // The position must be rewound to 0, otherwise Deserialize would start reading at the
            // end of the stream.
            ms.Position = 0;
            return (PianificazioneQry)bf.Deserialize(ms);
        }

        #endregion
    }
}
