/*
 * Defines result records whose typed properties read and write entries of an inherited key table
 * (IdList or _idList) under string keys instead of fields. Each setter removes the key and adds it
 * again, and each getter casts the stored object back. ResultItemPratica keeps three sublists at
 * fixed positions of its inherited List and merges their errors on demand. ResultItemRata derives
 * TipoRata and TipoRigo from which ids are set. ResultItemMovim and ResultItemSpese are filled by
 * copying the fields of a MovimentoEx, and TipoMovimento is fixed to "R" and "S" for rate and
 * spese but stored for movimenti.
 */
using System;
using System.Xml.Serialization;
using System.Collections;
using VALLAREX.Utils;
using StudioClassesUtils = VALLAREX.Utils;

namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// Riassume le informazioni di un ritorno di elaborazione relativa ad una pratica.
	/// </summary>
	[Serializable]
	public class ResultItemPratica : ResultItemCP
	{
		/// <summary>
		/// These are positions in List and must match the order of the Add calls in the
		/// constructor, which the Rate, Movimenti and Spese properties rely on.
		/// </summary>
		private const int INDEX_RATE = 0 ; 
		private const int INDEX_MOVIM = 1 ; 
		private const int INDEX_SPESE = 2 ; 

        private const string KEY_IDCONTRATTO = "idcontratto";
        private const string KEY_IDRCONTRATTO = "idrcontratto";
        private const string KEY_TIPOLOGIA = "tipologia" ; 
        private const string KEY_INCLUSOINCUMULATIVO = "inccumulativo";
        
        private const string KEY_HASMOV_SPESE = "movspese";
        private const string KEY_HASMOV_RATE = "movrate";
        private const string KEY_HASMOV_RATEPRATICA = "movratepratica";
        private const string KEY_HASMOV_CONS = "movcons";
		
		
		/// <summary>
		/// Creates the three sublists so the positional properties can cast them without a null
		/// check. Reordering these calls would break the casts in the getters.
		/// </summary>
		public ResultItemPratica() 
		{
			List.Add( new ResultItemRateList() )  ;
			List.Add( new ResultItemMovimList() )  ;
			List.Add( new ResultItemSpeseList() )  ;
		}
		
		public ResultItemRateList Rate 
		{
			get 
			{
				return (ResultItemRateList)List[ INDEX_RATE ] ; 
			}
			set
			{
				// The setter replaces the list at its position, so assigning null makes later
				// reads of Errors fail when they dereference it.
				List[ INDEX_RATE ] = value ;
			}
		}
		
		public ResultItemMovimList Movimenti
		{
			get 
			{
				return (ResultItemMovimList)List[ INDEX_MOVIM ] ; 
			}
			set
			{
				List[ INDEX_MOVIM ] = value ;
			}
		}
		public ResultItemSpeseList Spese
		{
			get 
			{
				return (ResultItemSpeseList)List[ INDEX_SPESE ] ; 
			}
			set
			{
				List[ INDEX_SPESE ] = value ;
			}
		}
		
		
		
		/// <summary>
		/// Riceve tutti gli errori dalla pratica riferiti ai movimenti, alle spese e alle rate
		/// </summary>
		public ErrorClassList Errors 
		{
			get 
			{
				// Builds a new ErrorClassList on each read and adds the errors of Movimenti, then
				// Spese, then Rate.
				ErrorClassList e = new ErrorClassList() ; 
				e.AddList( Movimenti.Errors ) ;
				e.AddList( Spese.Errors ) ;
				e.AddList( Rate.Errors ) ;
				return e ; 
			}
		}

        public int? IdContratto
        {
            get
            {
                return (int?)_idList[KEY_IDCONTRATTO];
            }
            // Remove before Add makes a repeated set replace the value under the key. Every setter
            // in this file that writes the key table follows the same pattern.
            set
            {
                _idList.Remove(KEY_IDCONTRATTO);
                _idList.Add(KEY_IDCONTRATTO, value);
            }
        }

        public int? IdRContratto
        {
            get
            {
                return (int?)_idList[KEY_IDRCONTRATTO];
            }
            set
            {
                _idList.Remove(KEY_IDRCONTRATTO);
                _idList.Add(KEY_IDRCONTRATTO, value);
            }
        }

        public string Tipologia
        {
            get 
            { 
                return (string)_idList[KEY_TIPOLOGIA];
            }
            set
            {
                _idList.Remove(KEY_TIPOLOGIA);
                _idList.Add(KEY_TIPOLOGIA, value);
            }
        }

        /// <summary>
        /// The bool getters here unbox whatever is stored under the key, and the constructor sets
        /// none of these flags, so each flag must be assigned before it is read.
        /// </summary>
        public bool InclusoInForfaitCumulativo
        {
            get
            {
                return (bool)_idList[KEY_INCLUSOINCUMULATIVO];
            }
            set
            {
                _idList.Remove(KEY_INCLUSOINCUMULATIVO);
                _idList.Add(KEY_INCLUSOINCUMULATIVO, value);
            }
        }

        public bool HasMovSpese
        {
            get
            {
                return (bool)_idList[KEY_HASMOV_SPESE];
            }
            set
            {
                _idList.Remove(KEY_HASMOV_SPESE);
                _idList.Add(KEY_HASMOV_SPESE, value);
            }
        }

        public bool HasMovRate  
        {
            get
            {
                return (bool)_idList[KEY_HASMOV_RATE];
            }
            set
            {
                _idList.Remove(KEY_HASMOV_RATE);
                _idList.Add(KEY_HASMOV_RATE, value);
            }
        }

        public bool HasMovRatePratica  
        {
            get
            {
                return (bool)_idList[KEY_HASMOV_RATEPRATICA];
            }
            set
            {
                _idList.Remove(KEY_HASMOV_RATEPRATICA);
                _idList.Add(KEY_HASMOV_RATEPRATICA, value);
            }
        }

        public bool HasMovCons
        {
            get
            {
                return (bool)_idList[KEY_HASMOV_CONS];
            }
            set
            {
                _idList.Remove(KEY_HASMOV_CONS);
                _idList.Add(KEY_HASMOV_CONS, value);
            }
        }

    }

	/// <summary>
	/// A typed view over ResultItemMSRList whose indexer casts elements to ResultItemSpese.
	/// </summary>
	[Serializable]
	public class ResultItemSpeseList : ResultItemMSRList
	{
		public new ResultItemSpese this[int index] 
		{
			get 
			{
				return (ResultItemSpese)base[index] ; 
			}
			set 
			{
				base[index] = value ; 
			}
		}

		/// <summary>
		/// Appends another list's items and then its errors; a null argument is ignored.
		/// </summary>
		public void AddList( ResultItemSpeseList pResultItemSpeseList )
		{
			if( pResultItemSpeseList != null )
			{
				AddRange( (ICollection)pResultItemSpeseList ) ; 
				AddErrors( pResultItemSpeseList.Errors );
			}
		}
	}

	/// <summary>
	/// Riassume le informazioni di una rata nel formato di esportazione
	/// </summary>
	[Serializable]
	public class ResultItemRata : ResultItemMovBase
	{
        public const string KEY_PRATICADESC = "praticadesc";
        public const string KEY_PRATICAID = "praticaid";
        public const string KEY_CONTRATTOID = "contrattoid";
        public const string KEY_CONTRATTODESC = "contrattodesc";
        public const string KEY_RIGOCONTRATTOID = "rigocontrattoid";
        public const string KEY_MOVIMENTORIFID = "movimentorif";
        public const string KEY_MOVIMENTORIFDESCRITTIVO = "descrittivorif";
        public const string KEY_MOVIMENTORIFIDMOVIMENTOCONTRATTORIF = "idmovimentocontrattorif";

		public ResultItemRata()
		{
            Descrittivo = false ; 
			KeyLinkId4Insert = null ;
		}
		
		public int? PraticaId
		{
			get 
			{
                return (int?)IdList[KEY_PRATICAID];
			}
			set 
			{
                IdList.Remove(KEY_PRATICAID);
                IdList.Add(KEY_PRATICAID, value);
			}
		}

        public string PraticaDesc
        {
            get
            {
                return (string)IdList[KEY_PRATICADESC];
            }
            set
            {
                IdList.Remove(KEY_PRATICADESC);
                IdList.Add(KEY_PRATICADESC, value);
            }
        }
		
		public int? RigoContrattoId
		{
			get 
			{
                return (int?)IdList[KEY_RIGOCONTRATTOID];
			}
			set 
			{
                IdList.Remove(KEY_RIGOCONTRATTOID);
                IdList.Add(KEY_RIGOCONTRATTOID, value);
			}
		}

		public int? ContrattoId
		{
			get 
			{
                return (int?)IdList[KEY_CONTRATTOID];
			}
			set 
			{
                IdList.Remove(KEY_CONTRATTOID);
                IdList.Add(KEY_CONTRATTOID, value);
			}
		}

        public string ContrattoDesc
        {
            get
            {
                return (string)IdList[KEY_CONTRATTODESC];
            }
            set
            {
                IdList.Remove(KEY_CONTRATTODESC);
                IdList.Add(KEY_CONTRATTODESC, value);
            }
        }
		
		public int? MovimentoRifId
		{
			get 
			{
                return (int?)IdList[KEY_MOVIMENTORIFID];
			}
			set
			{
                IdList.Remove(KEY_MOVIMENTORIFID);
                IdList.Add(KEY_MOVIMENTORIFID, value);
			}
		}

		/// <summary>
		/// Derived from which ids are set, with ContrattoId taking priority. ContrattoId 4 with
		/// RigoContrattoId 9 gives rigocontratto, ContrattoId 4 alone gives contratto, PraticaId 7
		/// alone gives pratica, and no id gives undefinded. A RigoContrattoId without ContrattoId
		/// is ignored.
		/// </summary>
		public TipoRataEnum TipoRata
		{
			get
			{
				TipoRataEnum tRata = TipoRataEnum.undefinded ;
				if( ContrattoId != null )
				{
					if( RigoContrattoId != null )
					{
						tRata = TipoRataEnum.rigocontratto ; 
					}
					else
					{
						tRata = TipoRataEnum.contratto ; 
					}
				}
				else if( PraticaId != null )
				{
					tRata = TipoRataEnum.pratica ; 
				}
				return tRata ; 
			}
		}

		/// <summary>
		/// Stored wrapped in a NullableInt, unlike the neighbouring ids, which are stored as int?.
		/// The getter calls Get on the cast entry, so the property must be set, even to null,
		/// before it is read.
		/// </summary>
		public int? MovimentoRifIdMovimentoContrattoRif
		{
			get 
			{
                return ((NullableInt)IdList[KEY_MOVIMENTORIFIDMOVIMENTOCONTRATTORIF]).Get();
			}
			set
			{
                IdList.Remove(KEY_MOVIMENTORIFIDMOVIMENTOCONTRATTORIF);
                IdList.Add(KEY_MOVIMENTORIFIDMOVIMENTOCONTRATTORIF, new NullableInt(value));
			}
		}
		
		public bool? MovimentoRifDescrittivo
		{
			get 
			{
                return (bool?)IdList[KEY_MOVIMENTORIFDESCRITTIVO];
			}
			set
			{
                IdList.Remove(KEY_MOVIMENTORIFDESCRITTIVO);
                IdList.Add(KEY_MOVIMENTORIFDESCRITTIVO, value);
			}
		}
		
		/// <summary>
		/// Applies the same decision as TipoRata but maps to DraftRowTypeEnum: contractrow,
		/// contract, practice or undefined.
		/// </summary>
		public DraftRowTypeEnum TipoRigo
		{
			get
			{
				DraftRowTypeEnum tRigo = DraftRowTypeEnum.undefined ; 
				if ( ContrattoId != null )
				{
					if( RigoContrattoId != null )
					{
						tRigo = DraftRowTypeEnum.contractrow ; 
					}
					else
					{
						tRigo = DraftRowTypeEnum.contract ; 
					}		
				}
				else if( PraticaId != null )
				{
					tRigo = DraftRowTypeEnum.practice ; 
				}
                return tRigo;
			}
		}

        /// <summary>
        /// Always R; the setter discards assignments, so this property never reports another kind.
        /// </summary>
        public override string TipoMovimento { get { return "R"; } set { } }

        public enum TipoRataEnum
        {
            contratto
            , rigocontratto
            , pratica
            , undefinded
        }

    }

	/// <summary>
	/// Riassume le informazioni di un erogato nel formato di esportazione
	/// </summary>
	[Serializable]
	public class ResultItemMovim : ResultItemMS
	{
        public const string KEY_COSTOUNITARIO = "costounitario";
        public const string KEY_RICAVOUNITARIO = "ricavounitario";
        public const string KEY_DURATA = "durata";
        public const string KEY_TIPOMOVIMENTO = "tipomovimento";
        public const string KEY_TIPOCALC = "tipocalc";

		/// <summary>
		/// Seeds Durata, both unit values and TipoCalcolo so their unboxing getters work on a fresh
		/// object. The MovimentoEx constructor runs this first and then overwrites the values.
		/// </summary>
		public ResultItemMovim()
		{
			Durata = 0 ; 
            CostoUnitario = 0;
            RicavoUnitario = 0;
            TipoCalcolo = Movimento.TipoCalcoloEnum.tariffario;  
		}
		
        /// <summary>
        /// m and m.PrestIndexValues must not be null, since both are dereferenced. TipoMovimento is
        /// taken from m and stored, unlike the fixed values of ResultItemRata and ResultItemSpese.
        /// </summary>
        public ResultItemMovim(string pIdStudio, MovimentoEx m)
            : this()
        {
            IdStudio = pIdStudio;
            Description = m.Descrizione;
            Date = m.DataOraInizio;
            Durata = m.Durata;
            AttivitaId = m.AttivitaId;
            AttivitaDesc = m.AttivitaDesc;
            PraticaId = m.PraticaId;
            PraticaDesc = m.PraticaDesc;
            LavoroId = m.LavoroId;
            LavoroDesc = m.LavoroDesc;
            Operatore = m.OperatoreUsername;   
            OperatoreDesc = m.OperatoreDesc;
            CodicePrestazione = m.CodicePrestazione; 
            TipoTariffa = m.TipoTariffa;
            SoggettoFatturante = m.InvoiceIssuerId;
            SoggettoFatturanteDesc = m.InvoiceIssuerDesc;
            Tcr = m.TcrUsername;   
            TcrDesc = m.TcrUsernameDesc;
            PraticaTipo = m.PraticaTipo;
            TipoMovimento = m.TipoMovimento;
            Quantita = m.Quantita;
            Importo = m.Importo;
            TotalAmount = m.TotalAmount;
            CostoUnitario = m.CostoUnitario;
            RicavoUnitario = m.RicavoUnitario;
            GruppoPrestazioni = m.GruppoPrestazioni;
            ServiceCodeTypeGroup = m.ServCodeTypeGroups;
            TipoCalcolo = m.TipoCalcolo ;
            PrestIndexValues = m.PrestIndexValues.Clone();
            CustomerSubjectTypeAndCode = m.ClienteId;
            TemplateId = m.TemplateId;
            TemplateDesc = m.TemplateDesc;
            TemplateName = m.TemplateName;
            TemplateActivityId = m.TemplateActivityId;
            TemplateActivityDesc = m.TemplateActivityDesc;
            TemplateTaskId = m.TemplateTaskId;
            TemplateTaskDesc = m.TemplateTaskDesc;
            TemplateVer = m.TemplateVer;
            TemplateVerDesc = m.TemplateVerDesc;
        }

		public decimal CostoUnitario
		{
			get 
			{
                // The cast needs a boxed decimal under the key. The setter always stores one, and
                // the constructor seeds 0.
                return (decimal)IdList[KEY_COSTOUNITARIO];
			}
			set
			{
                IdList.Remove(KEY_COSTOUNITARIO);
                IdList.Add(KEY_COSTOUNITARIO, value);
			}
		}
		
		public decimal RicavoUnitario
		{
			get 
			{
				return (decimal)IdList[KEY_RICAVOUNITARIO];
			}
			set
			{
                IdList.Remove(KEY_RICAVOUNITARIO);
                IdList.Add(KEY_RICAVOUNITARIO, value);
			} 
		}
		
		public int Durata
		{
			get
			{
				return (int)IdList[KEY_DURATA];
			}
			set
			{
                IdList.Remove(KEY_DURATA);
                IdList.Add(KEY_DURATA, value);
			}
		}

        public override string TipoMovimento
        {
            get
            {
                return (string)IdList[KEY_TIPOMOVIMENTO];
            }
            set
            {
                IdList.Remove(KEY_TIPOMOVIMENTO);
                IdList.Add(KEY_TIPOMOVIMENTO, value);
            }
        }

        public Movimento.TipoCalcoloEnum TipoCalcolo
        {
            get
            {
                return (Movimento.TipoCalcoloEnum)IdList[KEY_TIPOCALC];
            }
            set
            {
                IdList.Remove(KEY_TIPOCALC);
                IdList.Add(KEY_TIPOCALC,value);
            }
        }
        

		/// <summary>
		/// Rounds the base amounts first, then CostoUnitario and RicavoUnitario through
		/// ImportoRound, writing each back through its setter.
		/// </summary>
		public override void RoundDecimal()
		{
			base.RoundDecimal();
			CostoUnitario = ImportoRound(CostoUnitario);
			RicavoUnitario = ImportoRound(RicavoUnitario);
		}

    }

	[Serializable]
	public class ResultItemSpese : ResultItemMS
	{
		private const string KEY_EXPENSECHARGEABLE = "expensechargeable";
		
		/// <summary>
		/// Seeds ExpenseChargeable to false so its getter can unbox before any assignment; the
		/// MovimentoEx constructor runs this first.
		/// </summary>
		public ResultItemSpese()
		{
			ExpenseChargeable = false;
		}

		/// <summary>
		/// Copies m much like the ResultItemMovim constructor, but fills ActivityId, PracticeId and
		/// TaskId and sets no TipoMovimento, which stays fixed at S.
		/// </summary>
		public ResultItemSpese(string pIdStudio, MovimentoEx m)
            : this()
        {
			IdStudio = pIdStudio;
			Description = m.Descrizione;
			Quantita = m.Quantita;
			Importo = m.Importo;
            TotalAmount = m.TotalAmount;
			Date = m.DataOraInizio;
			ActivityId = m.ActivityId;
			AttivitaDesc = m.AttivitaDesc;
			PracticeId = m.PracticeId;
			PraticaDesc = m.PraticaDesc;
			TaskId = m.TaskId;
			LavoroDesc = m.LavoroDesc;
			Operatore = m.OperatoreUsername;				
			OperatoreDesc = m.OperatoreDesc;				
			CodicePrestazione = m.CodicePrestazione; 				
			TipoTariffa = m.TipoTariffa;
			SoggettoFatturante = m.InvoiceIssuerId;
			SoggettoFatturanteDesc = m.InvoiceIssuerDesc;			
			Tcr = m.TcrUsername;
			TcrDesc = m.TcrUsernameDesc;
			PraticaTipo = m.PraticaTipo;
			// ExpenseChargeable is taken through Movimento.GetChargeableSafeValue rather than
			// directly from m, yielding the bool this property stores.
			ExpenseChargeable = Movimento.GetChargeableSafeValue(m.ExpenseChargeable);			
			GruppoPrestazioni = m.GruppoPrestazioni;						
			ServiceCodeTypeGroup = m.ServCodeTypeGroups;
            PrestIndexValues = m.PrestIndexValues.Clone();            
            CustomerSubjectTypeAndCode = m.ClienteId;
            TemplateId = m.TemplateId;
            TemplateDesc = m.TemplateDesc;
            TemplateName = m.TemplateName;
            TemplateActivityId = m.TemplateActivityId;
            TemplateActivityDesc = m.TemplateActivityDesc;
            TemplateTaskId = m.TemplateTaskId;
            TemplateTaskDesc = m.TemplateTaskDesc;            
		}
		
		/// <summary>
		/// Fixed to S; assignments are discarded.
		/// </summary>
		public override string TipoMovimento 
		{ 
			get { return "S"; } 
			set {}
		}
		
		public bool ExpenseChargeable
		{
			get 
			{
				return (bool)IdList[KEY_EXPENSECHARGEABLE];
			}
			set
			{
				IdList.Remove(KEY_EXPENSECHARGEABLE);
				IdList.Add(KEY_EXPENSECHARGEABLE, value);
			}
		}
	}

    
}
