/*
 * Keeps an entity's fields as named values in the inherited keyed collections base.Id and IdList,
 * with typed properties that read and replace entries under the KEY_ constants. The constructor
 * seeds defaults so that getters which unbox flags and totals without checking find a value. Year
 * and number pairs are stored in two ways: as one shared AnnoNr object for the entity's own
 * number, or as two separate integer keys for the linked practice and contract. StatoDettaglio and
 * StatoFull refine a closed state from the transfer flags, and EntityReference derives what the
 * entity is linked to. Select applies client, billing-subject and practice-range filters, then
 * marks each rate, expense and movement row.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;

namespace VALLAREX.Cosmo.Interop {
	/// <summary>
	/// No property in this class has a backing field; each reads and writes an entry in base.Id or
	/// IdList, so the KEY_ constants are the real storage layout and must stay unique within each
	/// collection.
	/// </summary>
	[Serializable()]
	public class BozzaElab : RighiBozzaList, IBozza, IBozzaBase, IBozzaElabPlaceholder {

		public const string ONORARIO_FORFAIT = "F";
		public const string ONORARIO_CUMULATIVO = "C";
		
		/***************************************************/
		/* Stati possibili della bozza:
			* N: nuova
			* W: in corso
			* C: chiusa
			/***************************************************/
		public const string ST_NEW = "N";
		public const string ST_CLOSED = "C";
		public const string ST_WORKING = "W";		
		/// <summary>
		/// StatoDettaglio returns these two codes, and ST_CLOSED, as refinements of a stored
		/// ST_CLOSED state.
		/// </summary>
		public const string ST_CLOSEDWARNING = "CW";
		public const string ST_CLOSEDNORECORDS = "CV";
		/***************************************************/
		public const string ACTION_INSERT = "I";
		public const string ACTION_UPDATE = "U";
		public const string ACTION_DELETE = "D";

		/// <summary>
		/// Id della bozza
		/// </summary>
		public const string KEY_ID = "id";
		/// <summary>
		/// Azione sulla bozza:
		/// crezione, modifica, cancellazione
		/// </summary>
		public const string KEY_ACTION = "action"; // I, U, D 
		public const string KEY_STATO = "stato";
		/// <summary>
		/// Del nr pratica. Valorizzato se la bozza è collegata a una pratica
		/// </summary>		
		public const string KEY_PRATICAID = "praticaid";
		public const string KEY_PRATICADESC = "praticadesc";
		/// <summary>
		/// Del nr contratto. Valorizzato se la bozza è collegata ad un contratto
		/// </summary>		
		public const string KEY_CONTRATTOID = "contrattoid";
		public const string KEY_CONTRATTODESC = "contrattodesc";
		public const string KEY_CONTRATTOANNO = "contrattoAnno";
		public const string KEY_CONTRATTONR = "contrattoNr";
		public const string KEY_PRATICAANNO = "PraticaAnnoNr";
		public const string KEY_PRATICANR = "PraticaNr";
		public const string KEY_PRATICATIPOONORARIO = "PraticaTipoOnorario";
		public const string KEY_CONTRATTOTIPOONORARIO = "ContrattoTipoOnorario";
		public const string KEY_IDSTUDIO = "idstudio";


		public const string KEY_DATADEFINITIVA = "DataDefinitiva";
		public const string KEY_DATACREAZIONE = "DataCreazione";
		public const string KEY_ANNONR = "AnnoNr";

		public const string KEY_DESCRIZIONE = "description";		
		public const string KEY_CLIENTE = "cliente";
		public const string KEY_CLIENTECODICE = "clientecodice";
		public const string KEY_CLIENTEDESC = "clientedesc";
		public const string KEY_SOGGETTOFATTURANTE = "soggettofatturante";
		public const string KEY_SOGGETTOFATTURANTEDESC = "soggettofatturantedesc";
		
		public const string KEY_TCR = "tcr";
		public const string KEY_TCRDESC = "tcrdesc";
		public const string KEY_CODICEPRESTAZIONE = "codiceprest";
		public const string KEY_PLACEHOLDER = "placeholder";
		public const string KEY_RIGHINONTRASFERITI = "righinontraferiti";
		public const string KEY_RIGHITRASFERITI = "righitraferiti";
		public const string KEY_TOTALEPARC = "totaleparc";
		public const string KEY_TOTALEINBOZZA = "totaleinbozza";
		public const string KEY_TOTALETRASF = "totaletrasf";
		public const string KEY_TIPOONORARIO = "tipoonorario";		
		public const string KEY_CREATIONPARAMS = "creationParams";

		/// <summary>
		/// Totale Costo bozza
		/// </summary>
		public const string KEY_TOTALECOSTO = "totalecosto";
		/// <summary>
		/// Totale Durata in Minuti bozza
		/// </summary>
		public const string KEY_TOTALEDURATA = "totaledurata";
		/// <summary>
		/// Totale Costo totale pratica escluse altre bozze
		/// </summary>
		public const string KEY_TOTALECOSTOPRATICA = "totalecostopratica";
		/// <summary>
		/// Totale Durata totale pratica escluse altre bozze
		/// </summary>
		public const string KEY_TOTALEDURATAPRATICA = "totaleduratapratica";
		
		/// <summary>
		/// Seeds the flag and total keys whose getters cast straight to bool or decimal, because
		/// unboxing a missing or null entry to a value type would throw. Dates start from
		/// _Date.Get(0), which the setters turn back into stored longs.
		/// </summary>
		public BozzaElab(string pCreationParams)
		{
			Action = ACTION_UPDATE;
			PlaceHolder = false;
			DataCreazione = _Date.Get(0);
			DataDefinitiva = _Date.Get(0);
			RighiNonTrasferiti = false;
			CreationParams = pCreationParams;
			TotaleInBozza = 0.0M;
			TotaleParc = 0.0M;
			TotaleTrasf = 0.0M;

			TotaleCosto = 0.0M;
			TotaleDurataInMin = 0.0M;

			RighiNonTrasferiti = false;
			RighiTrasferiti = false;
			Errors = new ErrorClassList();
		}

		/// <summary>
		/// Reading casts the stored entry to int?, so the entry must hold an int or null.
		/// </summary>
		public int? Id 
		{
			get 
			{
				return (int?)base.Id[KEY_ID];
			}
			set 
			{
				// Removing before adding replaces any existing entry, so a key holds only the
				// latest value instead of failing or duplicating on Add.
				base.Id.Remove(KEY_ID); 
				base.Id.Add(KEY_ID, value); 
			}
		}


		public string Action 
		{
			get
			{
				string v;
				v = (string)IdList[KEY_ACTION];
				return v;
			}
			set 
			{ 
				IdList.Remove(KEY_ACTION);
				IdList.Add(KEY_ACTION, value);
			}
		}

		/// <summary>
		/// Anno and Nr share one AnnoNr object under KEY_ANNONR. Setting either one on an empty
		/// list creates the pair with the other part at 0; for example, Nr = 7 first stores
		/// AnnoNr(0, 7), and a later Anno set updates that same object. Both read 0 when the key is
		/// absent.
		/// </summary>
		public int Anno
		{
			get
			{
				if (IdList.ContainsKey(KEY_ANNONR))
				{
					return ((AnnoNr)IdList[KEY_ANNONR]).Anno;
				}
				return 0;
			}
			set
			{
				lock (new object()) { 
				if (IdList.ContainsKey(KEY_ANNONR))
				{
					((AnnoNr)IdList[KEY_ANNONR]).Anno = value;
				}
				else 
				{
					IdList.Add(KEY_ANNONR, new AnnoNr(value, 0));
				}
			    }
			}
		}
		/// <summary>
		/// Mirrors Anno: it edits the Nr half of the shared AnnoNr, or creates AnnoNr(0, value)
		/// when there is none yet.
		/// </summary>
		public int Nr
		{
			get
			{
				if (IdList.ContainsKey(KEY_ANNONR))
				{
					return ((AnnoNr)IdList[KEY_ANNONR]).Nr;
				}
				return 0;
			}
			set
			{
				lock (new object())
				{
					if (IdList.ContainsKey(KEY_ANNONR))
					{
						((AnnoNr)IdList[KEY_ANNONR]).Nr = value;
					}
					else
					{
						IdList.Add(KEY_ANNONR, new AnnoNr(0, value));
					}
				}
			}
		}

		public string Stato 
		{
			get
			{
				string v;				
				v = (string)IdList[KEY_STATO];								
				return v;
			}
			set 
			{ 
				lock (new object()) { 
				IdList.Remove(KEY_STATO);
				IdList.Add(KEY_STATO, value);
				}			
			}
		}
		/// <summary>
		/// Yields a value only when Stato is ST_CLOSED, and an empty string otherwise. With no
		/// transferred rows it gives ST_CLOSEDNORECORDS, whatever RighiNonTrasferiti says. With
		/// transferred rows plus some not transferred it gives ST_CLOSEDWARNING, and with all rows
		/// transferred it gives plain ST_CLOSED.
		/// </summary>
		public string StatoDettaglio 
		{
			get
			{
				string st = string.Empty;
				if (Stato == ST_CLOSED)
				{          
					if (!RighiTrasferiti)
					{						
						st = ST_CLOSEDNORECORDS;
					}
					else if (RighiNonTrasferiti)
					{
						st = ST_CLOSEDWARNING;
					}
					else 
					{
						st = ST_CLOSED;
					}
				}
				return st;
			}
		}

		/// <summary>
		/// Returns Stato unchanged for open states; for ST_CLOSED it substitutes the detailed code,
		/// for example "CW" when some rows were left untransferred.
		/// </summary>
		public string StatoFull
		{
			get
			{				
				var stato = Stato;
				if (stato == ST_CLOSED)
				{
					stato = StatoDettaglio;
				}			
				return stato;
			}
		}
		public int? PraticaId
		{
			get
			{
				int? v;
				v = (int?)IdList[KEY_PRATICAID];
				return v;
			}
			set
			{
				lock (new object())
				{
					IdList.Remove(KEY_PRATICAID);
					IdList.Add(KEY_PRATICAID, value);
				}			
			}
		}
		public string PraticaDesc
		{
			get
			{
				string v;
				v = (string)IdList[KEY_PRATICADESC];
				return v;
			}
			set
			{
				lock (new object())
				{
					IdList.Remove(KEY_PRATICADESC);
					IdList.Add(KEY_PRATICADESC, value);
				}			
			}
		}		
		public int? ContrattoId
		{
			get
			{
				int? v;
				v = (int?)IdList[KEY_CONTRATTOID];
				return v;
			}
			set
			{
				lock (new object())
				{
					IdList.Remove(KEY_CONTRATTOID);
					IdList.Add(KEY_CONTRATTOID, value);
				}			
			}
		}
		public string ContrattoDesc
		{
			get
			{
				string v;
				v = (string)IdList[KEY_CONTRATTODESC];
				return v;
			}
			set
			{
				lock (new object())
				{
					IdList.Remove(KEY_CONTRATTODESC);
					IdList.Add(KEY_CONTRATTODESC, value);
				}			
			}
		}	
		public int? ContrattoAnno
		{
			get
			{
				int? v;
				v = (int?)IdList[KEY_CONTRATTOANNO];
				return v;
			}
			set
			{		
				IdList.Remove(KEY_CONTRATTOANNO);
				IdList.Add(KEY_CONTRATTOANNO, value);
			}
		}
		public int? ContrattoNr
		{
			get
			{
				int? v;
				v = (int?)IdList[KEY_CONTRATTONR];
				return v;
			}
			set
			{
				lock (new object())
				{
					IdList.Remove(KEY_CONTRATTONR);
					IdList.Add(KEY_CONTRATTONR, value);
				}			
			}
		}
		public int? PraticaAnno
		{
			get
			{
				int? v;
				v = (int?)IdList[KEY_PRATICAANNO];
				return v;
			}
			set
			{
				lock (new object())
				{
					IdList.Remove(KEY_PRATICAANNO);
					IdList.Add(KEY_PRATICAANNO, value);
				}			
			}
		}
		public int? PraticaNr
		{
			get
			{
				int? v;
				v = (int?)IdList[KEY_PRATICANR];
				return v;
			}
			set
			{
				IdList.Remove(KEY_PRATICANR);
				IdList.Add(KEY_PRATICANR, value);
			}
		}
		public string IdStudio
		{
			get
			{
				string v;
				v = (string)IdList[KEY_IDSTUDIO];
				return v;
			}
			set
			{
				IdList.Remove(KEY_IDSTUDIO);
				IdList.Add(KEY_IDSTUDIO, value);
			}
		}
		/// <summary>
		/// The getter hands back the stored instance itself, and the setter stores the caller's
		/// instance, so later Anno or Nr sets change that object. Assigning null removes the key,
		/// after which Anno and Nr read 0.
		/// </summary>
		public AnnoNr AnnoNr
		{
			get
			{
				return IdList.ContainsKey(KEY_ANNONR) ? (AnnoNr)IdList[KEY_ANNONR] : null;
			}
			set
			{
				lock (new object())
				{
					IdList.Remove(KEY_ANNONR);
					if (value != null)
						IdList.Add(KEY_ANNONR, value);
				}
			}
		}
		/// <summary>
		/// Unlike AnnoNr, this pair lives in the separate KEY_PRATICAANNO and KEY_PRATICANR entries
		/// that PraticaAnno and PraticaNr also use. Each get builds a new AnnoNr, so changing the
		/// returned object does not update the stored values. The getter gives null unless both
		/// entries are non-null.
		/// </summary>
		public AnnoNr PraticaAnnoNr
		{
			get
			{
				return IdList[KEY_PRATICAANNO] != null && IdList[KEY_PRATICANR] != null
					? new AnnoNr((int)IdList[KEY_PRATICAANNO], (int)IdList[KEY_PRATICANR])
					: null;
			}
			set
			{
				IdList.Remove(KEY_PRATICAANNO);
				IdList.Remove(KEY_PRATICANR);
				if (value != null)
				{
					IdList.Add(KEY_PRATICAANNO, value.Anno);
					IdList.Add(KEY_PRATICANR, value.Nr);
				}
			}
		}

		/// <summary>
		/// Builds a fresh AnnoNr from two separate integer entries, or returns null if either entry
		/// is null.
		/// </summary>
		private AnnoNr AnnoNrGet(string yearKey, string nrKey)
		{
			return IdList[yearKey] != null && IdList[nrKey] != null
				? new AnnoNr((int)IdList[yearKey], (int)IdList[nrKey])
				: null;
		}
		/// <summary>
		/// Always clears both keys first, so assigning null leaves neither half behind. A non-null
		/// pair is split back into its two integer entries.
		/// </summary>
		private void AnnoNrSet(AnnoNr value, string yearKey, string nrKey)
		{
			IdList.Remove(yearKey);
			IdList.Remove(nrKey);
			if (value != null)
			{
				IdList.Add(yearKey, value.Anno);
				IdList.Add(nrKey, value.Nr);
			}
		}

		public AnnoNr ContrattoAnnoNr
		{
			get
			{
				return AnnoNrGet(KEY_CONTRATTOANNO, KEY_CONTRATTONR);
			}
			set
			{
				AnnoNrSet(value, KEY_CONTRATTOANNO, KEY_CONTRATTONR);
			}
		}

		/// <summary>
		/// Data definitiva della bozza. Nel caso non sia assegnata la data di definitiva allora la bozza può essere ritornata in base ad un criterio diverso. 
		/// </summary>
		public DateTime? DataDefinitiva 
		{
			get 
			{
				DateTime? v;
				// Dates are stored as long values produced by _Date.Set and converted back by
				// _Date.Get, so anything written directly under these keys must also be a long.
				v = _Date.Get((long)IdList[KEY_DATADEFINITIVA]);
				return v;
			}
			set 
			{
				IdList.Remove(KEY_DATADEFINITIVA);
				IdList.Add(KEY_DATADEFINITIVA, _Date.Set(value));
			}
		}
		public DateTime? DataCreazione
		{
			get
			{
				DateTime? v;
				v = _Date.Get((long)IdList[KEY_DATACREAZIONE]);
				return v;
			}
			set
			{
				IdList.Remove(KEY_DATACREAZIONE);
				IdList.Add(KEY_DATACREAZIONE, _Date.Set(value));
			}
		}

		public string ClienteId
		{
			get
			{
				string v;
				v = (string)base.Id[KEY_CLIENTE];
				return v;
			}
			set
			{
				base.Id.Remove(KEY_CLIENTE);
				base.Id.Add(KEY_CLIENTE, value);
			}
		}
		public string ClienteCodice
		{
			get
			{
				string v;
				v = (string)base.Id[KEY_CLIENTECODICE];
				return v;
			}
			set
			{
				base.Id.Remove(KEY_CLIENTECODICE);
				base.Id.Add(KEY_CLIENTECODICE, value);
			}
		}
		public string ClienteDesc
		{
			get
			{
				string v;
				v = (string)base.Id[KEY_CLIENTEDESC];
				return v;
			}
			set
			{
				base.Id.Remove(KEY_CLIENTEDESC);
				base.Id.Add(KEY_CLIENTEDESC, value);
			}
		}
		public string SoggettoFatturante
		{
			get
			{
				string v;
				v = (string)base.Id[KEY_SOGGETTOFATTURANTE];
				return v;
			}
			set
			{
				base.Id.Remove(KEY_SOGGETTOFATTURANTE);
				base.Id.Add(KEY_SOGGETTOFATTURANTE, value);
			}
		}
		public string SoggettoFatturanteDesc
		{
			get
			{
				string v;
				v = (string)base.Id[KEY_SOGGETTOFATTURANTEDESC];
				return v;
			}
			set
			{
				base.Id.Remove(KEY_SOGGETTOFATTURANTEDESC);
				base.Id.Add(KEY_SOGGETTOFATTURANTEDESC, value);
			}
		}
		public string Tcr
		{
			get
			{
				string v;
				v = (string)base.Id[KEY_TCR];
				return v;
			}
			set
			{
				base.Id.Remove(KEY_TCR);
				base.Id.Add(KEY_TCR, value);
			}
		}
		public string TcrDesc
		{
			get
			{
				string v;
				v = (string)base.Id[KEY_TCRDESC];
				return v;
			}
			set
			{
				base.Id.Remove(KEY_TCRDESC);
				base.Id.Add(KEY_TCRDESC, value);
			}
		}		
		public string Descrizione 
		{
			get
			{
				string v;
				v = (string)base.Id[KEY_DESCRIZIONE];
				return v;
			}
			set 
			{ 				
				base.Id.Remove(KEY_DESCRIZIONE);
				base.Id.Add(KEY_DESCRIZIONE, value);
			}
		}
		public string CodicePrestazione
		{
			get
			{
				string v;
				v = (string)IdList[KEY_CODICEPRESTAZIONE];
				return v;
			}
			set
			{				
				IdList.Remove(KEY_CODICEPRESTAZIONE);
				IdList.Add(KEY_CODICEPRESTAZIONE, value);
			}
		}
		/// <summary>
		/// Together with RighiTrasferiti, this flag drives StatoDettaglio. Both are seeded to false
		/// in the constructor because the getters unbox without a presence check.
		/// </summary>
		public bool RighiNonTrasferiti
		{
			get
			{
				bool v;
				v = (bool)base.Id[KEY_RIGHINONTRASFERITI];
				return v;
			}
			set { 
				base.Id.Remove(KEY_RIGHINONTRASFERITI);
				base.Id.Add(KEY_RIGHINONTRASFERITI, value); 
			}
		}
		public bool RighiTrasferiti
		{
			get
			{
				bool v;

				v = (bool)base.Id[KEY_RIGHITRASFERITI];
				return v;
			}
			set
			{
				base.Id.Remove(KEY_RIGHITRASFERITI);
				base.Id.Add(KEY_RIGHITRASFERITI, value);
			}
		}
		public bool PlaceHolder 
		{
			get 
			{
				bool v;
				v = (bool)base.Id[KEY_PLACEHOLDER];
				return v;
			}
			set 
			{ 
				base.Id.Remove(KEY_PLACEHOLDER);
				base.Id.Add(KEY_PLACEHOLDER, value);
			}
		}
		public decimal TotaleParc
		{
			get
			{
				decimal v;
				v = (decimal)base.Id[KEY_TOTALEPARC];
				return v;
			}
			set { 
				base.Id.Remove(KEY_TOTALEPARC);
				base.Id.Add(KEY_TOTALEPARC, value); 
			}
		}
		public decimal TotaleTrasf
		{
			get
			{
				decimal v;
				v = (decimal)base.Id[KEY_TOTALETRASF];
				return v;
			}
			set
			{
				base.Id.Remove(KEY_TOTALETRASF);
				base.Id.Add(KEY_TOTALETRASF, value);
			}
		}

		public decimal TotaleInBozza
		{
			get
			{
				decimal v;
				v = (decimal)base.Id[KEY_TOTALEINBOZZA];
				return v;
			}
			set
			{
				base.Id.Remove(KEY_TOTALEINBOZZA);
				base.Id.Add(KEY_TOTALEINBOZZA, value);
			}
		}

		public decimal TotaleCosto
		{
			get
			{
				decimal v;
				v = (decimal)base.Id[KEY_TOTALECOSTO];
				return v;
			}
			set
			{
				base.Id.Remove(KEY_TOTALECOSTO);
				base.Id.Add(KEY_TOTALECOSTO, value);
			}
		}
		/// <summary>
		/// Unlike TotaleCosto, this getter checks for the key and returns 0 when it is absent, so
		/// it also works on instances whose entries were filled from elsewhere.
		/// </summary>
		public decimal TotaleDurataInMin
		{
			get
			{
				decimal v = 0.0M;
				if (base.Id.ContainsKey(KEY_TOTALEDURATA))
					v = (decimal)base.Id[KEY_TOTALEDURATA];
				return v;
			}
			set
			{
				base.Id.Remove(KEY_TOTALEDURATA);
				base.Id.Add(KEY_TOTALEDURATA, value);
			}
		}

		/// <summary>
		/// Returns null when the key is absent, which is distinct from a stored zero. The same
		/// holds for TotaleDurataInMinPratica.
		/// </summary>
		public decimal? TotaleCostoPratica
		{
			get
			{
				decimal? v = null;
				if (base.Id.ContainsKey(KEY_TOTALECOSTOPRATICA))
					v = (decimal?)base.Id[KEY_TOTALECOSTOPRATICA];
				return v;
			}
			set
			{
				base.Id.Remove(KEY_TOTALECOSTOPRATICA);
				base.Id.Add(KEY_TOTALECOSTOPRATICA, value);
			}
		}
		public decimal? TotaleDurataInMinPratica
		{
			get
			{
				decimal? v = null;
				if (base.Id.ContainsKey(KEY_TOTALEDURATAPRATICA))
					v = (decimal?)base.Id[KEY_TOTALEDURATAPRATICA];
				return v;
			}
			set
			{
				base.Id.Remove(KEY_TOTALEDURATAPRATICA);
				base.Id.Add(KEY_TOTALEDURATAPRATICA, value);
			}
		}
		
		/// <summary>
		/// ONORARIO_FORFAIT, ONORARIO_CUMULATIVO
		/// </summary>
		public string TipoOnorario
		{
			get
			{
				string v;
				v = (string)base.Id[KEY_TIPOONORARIO];
				return v;
			}
			set
			{
				base.Id.Remove(KEY_TIPOONORARIO);
				base.Id.Add(KEY_TIPOONORARIO, value);
			}
		}



		public string CreationParams
		{
			get
			{
				string v;
				v = (string)base.Id[KEY_CREATIONPARAMS];
				return v;
			}
			set
			{
				base.Id.Remove(KEY_CREATIONPARAMS);
				base.Id.Add(KEY_CREATIONPARAMS, value);
			}
		}

		public string PraticaTipoOnorario
		{
			get
			{
				string v;
				v = (string)IdList[KEY_PRATICATIPOONORARIO];
				return v;
			}
			set
			{
				lock (new object())
				{
					IdList.Remove(KEY_PRATICATIPOONORARIO);
					IdList.Add(KEY_PRATICATIPOONORARIO, value);
				}
			}
		}
		public string ContrattoTipoOnorario
		{
			get
			{
				string v;
				v = (string)IdList[KEY_CONTRATTOTIPOONORARIO];
				return v;
			}
			set
			{
				lock (new object())
				{
					IdList.Remove(KEY_CONTRATTOTIPOONORARIO);
					IdList.Add(KEY_CONTRATTOTIPOONORARIO, value);
				}
			}
		}
		/// <summary>
		/// A practice link takes precedence: if PraticaId and ContrattoId are both set, the result
		/// is practice. With neither set, the result is template.
		/// </summary>
		public EntityReferenceEnum EntityReference
		{
			get
			{
				return PraticaId.HasValue ? EntityReferenceEnum.practice : ContrattoId.HasValue ? EntityReferenceEnum.contract : EntityReferenceEnum.template;
			}
		}
		/// <summary>
		/// A null draft and a contract-linked draft both map to undefined. Practice and template
		/// map to the Movimento values of the same name.
		/// </summary>
		public static Interop.Movimento.EntityReferenceEnum EntityReferenceToMovementReference(BozzaElab draft)
		{
			var toReturn = Movimento.EntityReferenceEnum.undefined;
			if (draft != null)
			{
				switch (draft.EntityReference)
				{
					case BozzaElab.EntityReferenceEnum.contract:
						toReturn = Movimento.EntityReferenceEnum.undefined;
						break;
					case BozzaElab.EntityReferenceEnum.practice:
						toReturn = Movimento.EntityReferenceEnum.practice;
						break;
					case BozzaElab.EntityReferenceEnum.template:
						toReturn = Movimento.EntityReferenceEnum.template;
						break;
					default:
						break;
				}
			}
			return toReturn;
		}
		/// <summary>
		/// retituisce false se la Bozza non rispetta tutte le condizioni in Select
		/// true se la bozza rispetto tutte le condizioni in Select e imposta le proprietà Selected di rate, spese e movimenti
		/// </summary>
		/// <param name="pSelect"></param>
		public bool Select(BozzaSelection pSelect)
		{
			// Filters run in order, and each later filter is tested only while Select is still
			// true. The row-marking pass at the end therefore runs only when every header filter
			// passed; otherwise the rows keep whatever Selected values they already had.
			bool Select = true;
			bool b = true;
			// The client filter applies only when the selection lists at least one client and this
			// instance has a ClienteId. A null ClienteId passes the filter, and an empty or null
			// list accepts every client.
			if (pSelect.Clienti != null && pSelect.Clienti.Count > 0 && ClienteId != null)
			{
				b = false;
				foreach (string cli in pSelect.Clienti)
				{
					if (ClienteId == cli)
					{
						b = true; break;
					}
				}
			}
			Select = Select && b;

			if (Select)
			{
				b = true;
				// The billing-subject filter applies only when both sides are non-empty, and then
				// requires an exact string match; a blank on either side passes.
				if (pSelect.Soggettofatturante != null && pSelect.Soggettofatturante != string.Empty
					&& SoggettoFatturante != null && SoggettoFatturante != string.Empty)
				{
					b = (SoggettoFatturante == pSelect.Soggettofatturante);
				}
				Select = Select && b;
			}

			if (Select)
			{
				b = true;
				// This is an inclusive upper bound compared by year first, then number. With a
				// bound of year 10, number 5: year 9 with any number passes, year 10 number 5
				// passes, and year 10 number 6 fails. Instances missing either practice part skip
				// the check.
				if (pSelect.NrPraticaA != null)
				{
					if (PraticaAnno != null && PraticaNr != null)
					{
						b = PraticaAnno < pSelect.NrPraticaA.Anno
											|| (PraticaAnno == pSelect.NrPraticaA.Anno && PraticaNr <= pSelect.NrPraticaA.Nr);
					}
				}
				Select = Select && b;
			}
			if (Select)
			{

				b = true;
				// This is an inclusive lower bound, checked whenever PraticaId is set. Because
				// lifted comparisons with a null PraticaAnno or PraticaNr yield false, such an
				// instance fails this bound rather than skipping it.
				if (pSelect.NrPraticaDa != null)
				{
					if (PraticaId != null)
					{
						b = PraticaAnno > pSelect.NrPraticaDa.Anno
											|| (PraticaAnno == pSelect.NrPraticaDa.Anno && PraticaNr >= pSelect.NrPraticaDa.Nr);
					}
				}
				Select = Select && b;
			}

			if (Select)
			{
				if (Select)
				{
					// Every rate, expense and movement row is marked "Y" or "N" through
					// ResultItemMovBase.Select, and k counts the "Y" rows across all three lists.
					int k = 0;
					foreach (ResultItemRata r in Rate)
					{
						if (ResultItemMovBase.Select(r, pSelect))
						{							
							r.Selected = "Y";
							k++;
						}
						else r.Selected = "N";
					}
					foreach (ResultItemSpese r in Spese)
					{
						if (ResultItemMovBase.Select(r, pSelect))
						{
							r.Selected = "Y";
							k++;
						}
						else r.Selected = "N";
					}
					foreach (ResultItemMovim r in Movimenti)
					{
						if (ResultItemMovBase.Select(r, pSelect))
						{
							r.Selected = "Y";
							k++;
						}
						else r.Selected = "N";
					}
					// Even when every header filter passed, the result is false if no row at all
					// matched.
					if (k == 0)
						Select = false;
				}
			}
			return Select;
		}
		/// <summary>
		/// EntityReference derives these values from PraticaId and ContrattoId.
		/// EntityReferenceToMovementReference translates them into Movimento values.
		/// </summary>
		public enum EntityReferenceEnum
		{
			contract, practice, template
		}
		public enum MovActionEnum
		{
			link, unlink, parcell
		}

	}
}
