using System;


namespace VALLAREX.Cosmo.Interop {
	/// <summary>
	/// Summary description for Pianificazione.
	/// </summary>
	[Serializable]
	public class Pianificazione : PianificazioneBase, IPianificazionePlaceHolder, IPianificazioneKey
	{
		#region Variabili Private

		///< prima parte della chiave, elenco delle pratiche altra parte nella superclasse
		private NullableInt _idPratica = new NullableInt();
		/// <summary>
		/// Descriptions are display text only; IsKeyEqual ignores them.
		/// </summary>
		private string _descPratica;

		/// <summary>
		/// The model ids are not part of the key compared by IsKeyEqual.
		/// </summary>
		private NullableInt _idModello = new NullableInt();

		///< prima parte della chiave, elenco delle attivita' altra parte nella superclasse
		private NullableInt _idAttivitaModello = new NullableInt();

		///< terza parte della chiave, elenco delle lavori altra parte nella superclasse
		private NullableInt _idLavoroModello = new NullableInt();

		private NullableInt _idAttivita = new NullableInt();
		private string _descAttivita;

		private NullableInt _idLavoro = new NullableInt();
		private string _descLavoro;

		///< numero anno della pratica
		private NullableInt _praticaAnno = new NullableInt();

		///< numero progressivo della pratica 
		private NullableInt _praticaNr = new NullableInt();


		///< codice cliente associato alla pratica legata alla riga di pianificazione
		private string _idCliente;

		///< descrizione cliente
		private string _descCliente;

		/// <summary>
		/// Not part of the key.
		/// </summary>
		private NullableInt _idOperation = new NullableInt();

        /* Row aggeiunta pwer arimozibe associazione dalla griglia qunado non ci sono casi */
        private string _lavoroUsername;

        /* Placeholder sevrono per non mandare listati interi per prestazioni */
        bool _placeholder;

        /* Stato Non Rilevante nella griglia */
        bool _nonrilevante;
         

		#endregion

		#region Constructors
		/// <summary>
		/// Constructor 
		/// </summary>
		public Pianificazione()
		{ 
		}
		#endregion

		#region Properties
        public int? PraticaId
        {
            get
            {
                return _idPratica.Get();
            }
            set
            {
                _idPratica.Set(value);
            }

        }

        /// <summary>
        /// descrizione della pratica associato alla pianificazione
        /// </summary>
		public string PraticaDesc
		{
			get { return _descPratica;	}
			set { _descPratica = value; }
		}

        /// <summary>
        /// descrizione dell'attivita' associato alla pianificazione
        /// </summary>
		public string AttivitaDesc
		{
			get { return _descAttivita;	}
			set { _descAttivita = value; }
		}

		/// <summary>
		/// ID del modello associato dalla pianificazione
		/// </summary>
        public int? ModelloId
        {
            get
            {
                return _idModello.Get();
            }
            set
            {
                _idModello.Set(value);
            }

        }

        public int? AttivitaModelloId
        {
            get
            {
                return _idAttivitaModello.Get();
            }
            set
            {
                _idAttivitaModello.Set(value);
            }

        }

        public int? LavoroModelloId
        {
            get
            {
                return _idLavoroModello.Get();
            }
            set
            {
                _idLavoroModello.Set(value);
            }
        }


        public int? AttivitaId
        {
            get
            {
                return _idAttivita.Get();
            }
            set
            {
                _idAttivita.Set(value);
            }

        }

        public int? LavoroId
        {
            get
            {
                return _idLavoro.Get();
            }
            set
            {
                _idLavoro.Set(value);
            }
        }

        public int? IdOperation
        {
            get
            {
                return _idOperation.Get();
            }
            set
            {
                _idOperation.Set(value);
            }
        }

		public string LavoroDesc
		{
			get { return _descLavoro;	}
			set { _descLavoro = value; }
		}

		public string ClienteId
		{
			get { return _idCliente;	}
			set { _idCliente = value; }
		}

		public string ClienteDesc
		{
			get { return _descCliente;	}
			set { _descCliente = value; }
		}


        public int? PraticaAnno
        {
            get
            {
                return _praticaAnno.Get();
            }
            set
            {
                _praticaAnno.Set(value);
            }
        }


        public int? PraticaNr
        {
            get
            {
                return _praticaNr.Get();
            }
            set
            {
                _praticaNr.Set(value);
            }
        }

		

        /// <summary>
        /// Username elab
        /// </summary>
		public string LavoroUsername {
			get { return _lavoroUsername; }
			set { _lavoroUsername = value; }
		}

        /// <summary>
        /// Placeholder per cache dati griglia , pagination server side
        /// </summary>
        public bool Placeholder
        {
            // Unlike PianificazionePlaceHolder, this flag is settable, so a full row can be marked
            // as a placeholder.
            get { return _placeholder; }
            set { _placeholder = value; }
        }

        public bool NonRilevante
        {
            get { return _nonrilevante; }
            set { _nonrilevante = value; }
        }

		#endregion

		#region IsKeyEqual
		/// <summary>
		/// confronta la chiave della pianificazione con quella indicata
		/// </summary>
		/// <param name="pKey">oggetto con cui confrontare chiave atta ad identificare pianificazione</param>
		/// <returns>true se chiave identica</returns>
		public bool IsKeyEqual(IPianificazioneKey pKey)
		{
			// Compares only the pratica, attivita and lavoro ids, using the same null rules as the
			// placeholder. This lets a full row and a placeholder with the same ids be treated as
			// equal.
			return (PianificazionePlaceHolder.IsIdEqual(PraticaId, pKey.PraticaId) && PianificazionePlaceHolder.IsIdEqual(AttivitaId, pKey.AttivitaId) && PianificazionePlaceHolder.IsIdEqual(LavoroId, pKey.LavoroId)) ;
		}
		#endregion

	}
}
