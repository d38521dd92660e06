/*
 * PACKey identifies a permission by three parts: ServiceID, ApplicationID and PacID. It can be
 * built from the three parts directly or from one of the underscore-joined constants below.
 * Equality, both through Equals and through the == and != operators, compares only those three
 * ids, so folder, description and Tipo do not take part. KeyCollection is a typed list of these
 * keys built on CollectionBase. Its Contains, IndexOf and Remove find entries through that same
 * Equals, so a newly built key matches a stored one with the same three ids. ToString joins the
 * ids with dots for display.
 */
using System;
using System.Collections;

namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// Summary description for PACKEY.
	/// </summary>
	[Serializable]public class PACKey
	{
		#region CONST

		/// <summary>
		/// Every constant uses the form service_application_pac. The string constructor splits it
		/// at the first two underscores. For PAC_NULL that gives ServiceID "NA", ApplicationID "NA"
		/// and PacID "NA".
		/// </summary>
		public const string PAC_NULL = "NA_NA_NA";

		public const string PAC_COMUNI_Amministrazione_mailing_list = "COMUNI_COMUNI_AMMAILIST";
		public const string PAC_COMUNI_Banche_CBI = "COMUNI_COMUNI_CBI";
		public const string PAC_COMUNI_CCIAA = "COMUNI_COMUNI_CCIAA";
		public const string PAC_COMUNI_Casella_di_posta_certificata = "COMUNI_COMUNI_LEGALMAIL";
		public const string PAC_COMUNI_Entratel_min_finanze = "COMUNI_COMUNI_ENTRATEL";
		public const string PAC_COMUNI_Extranet = "COMUNI_COMUNI_COMAMEXT";
		public const string PAC_COMUNI_Fax = "COMUNI_COMUNI_COMFAX";
		public const string PAC_COMUNI_Inail = "COMUNI_COMUNI_INAIL";
		public const string PAC_COMUNI_Inps = "COMUNI_COMUNI_INPS";
		public const string PAC_COMUNI_Intranet = "COMUNI_COMUNI_COMAMINT";
		public const string PAC_COMUNI_Mail = "COMUNI_COMUNI_COMMAIL";
		public const string PAC_COMUNI_Newsletters_clienti = "COMUNI_COMUNI_NEWSLETC";
		public const string PAC_COMUNI_SMS = "COMUNI_COMUNI_COMSMS";
		public const string PAC_COMUNI_Videoconferenza = "COMUNI_COMUNI_COMVIDEO";
		public const string PAC_COMUNI_Voip = "COMUNI_COMUNI_COMVOIP";
		public const string PAC_COMUNI_Web_pages = "COMUNI_COMUNI_COMAMWEB";
		public const string PAC_FORMAZ_Approfondimenti = "FORMAZ_FORMAZ_APPROF";
		public const string PAC_FORMAZ_Banche_Dati_GALLEVEX = "FORMAZ_FORMAZ_IPSOABD";
		public const string PAC_FORMAZ_Riviste_Online_GALLEVEX = "FORMAZ_FORMAZ_IPSOARIV";
		public const string PAC_FORMAZ_Supporto_normativo = "FORMAZ_FORMAZ_QA";
		public const string PAC_FORMAZ_Guide_Operativa_Bilancio = "FORMAZ_FORMAZ_GUIOPEB";
		public const string PAC_FORMAZ_Guide_Operativa_Contabile = "FORMAZ_FORMAZ_GUIOPEC";
		public const string PAC_FORMAZ_Guide_Operativa_Fiscale = "FORMAZ_FORMAZ_GUIOPEF";
		public const string PAC_FORMAZ_Informazioni_camerali = "FORMAZ_FORMAZ_INFOCCIAA";
		public const string PAC_FORMAZ_Informazioni_catastali = "FORMAZ_FORMAZ_INFOCATA";
		public const string PAC_FORMAZ_Informazioni_societarie = "FORMAZ_FORMAZ_INFOSOC";
		public const string PAC_FORMAZ_Newsletters = "FORMAZ_FORMAZ_NEWSLET";
		public const string PAC_FORMAZ_Rassegna_stampa = "FORMAZ_FORMAZ_RASSEGNA";
		public const string PAC_FORMAZ_Tgfiscal = "FORMAZ_FORMAZ_TGFISCAL";
		public const string PAC_GESDOC_Firma_digitale = "GESDOC_GESDOC_DIGISIGN";
		public const string PAC_GESDOC_Archiviazione_documenti_da_Office = "GESDOC_GESDOC_DOCOFF";
		public const string PAC_GESDOC_Funzione_oggi_in_Storm_x_anno_corrente = "GESDOC_GESDOC_DOCOPER";
		public const string PAC_GESDOC_Funzione_oggi_in_Storm_x_anni_precedenti = "GESDOC_GESDOC_DOCSTOR";
		public const string PAC_GESDOC_Acquisizione_documenti_da_Mail = "GESDOC_GESDOC_DOCMAIL";
		public const string PAC_GESDOC_Consultazione_archivio_corrente = "GESDOC_GESDOC_DOCSI";
		public const string PAC_HOMEPA_Aggiornamento_installazione_server = "HOMEPA_HOMEPA_UPDSRV";
		public const string PAC_MENUST_Accesso_a_Help_Desk = "MENUST_MENUST_HELPDESK";
		public const string PAC_MENUST_Amministrazione_bacheca = "MENUST_MENUST_AMMBACH";
		public const string PAC_MENUST_Gestione_bacheca = "MENUST_MENUST_GESTBACH";
		public const string PAC_MENUST_Area_clienti = "MENUST_MENUST_WEBAREAC";
		public const string PAC_MENUST_Backup = "MENUST_MENUST_BACKUP";
		public const string PAC_MENUST_Creazione_Processi = "MENUST_MENUST_NEWPROC";
		public const string PAC_MENUST_Esecuzione_Processi = "MENUST_MENUST_EXEPROC";
		public const string PAC_MENUST_Intranet = "MENUST_MENUST_WEBAREAS";
		public const string PAC_MENUST_Modifica_Processi = "MENUST_MENUST_VARPROC";
		public const string PAC_MENUST_Modifica_password_operatore = "MENUST_MENUST_CHPWD";
		public const string PAC_MENUST_Novita_sui_prodotti = "MENUST_MENUST_NEWSPRO";
		public const string PAC_MENUST_Segnalazioni_anomalie = "MENUST_MENUST_ANOMALIA";
		public const string PAC_MENUST_Storico_aggiornamenti_prodotto = "MENUST_MENUST_STOAGGPR";
		public const string PAC_MENUST_Storico_documentazione = "MENUST_MENUST_STODOC";
		public const string PAC_MENUST_Storico_novita_fiscali = "MENUST_MENUST_STONEWSF";
		public const string PAC_MENUST_Storico_supporto_normativo = "MENUST_MENUST_STOSUPNO";
		public const string PAC_MENUST_Teleassistenza = "MENUST_MENUST_TELEASS";
		public const string PAC_MENUST_Variazione_dati_licenza = "MENUST_MENUST_WKINSLIC";
		public const string PAC_MENUST_Visualizza_configurazione_studio = "MENUST_MENUST_WKVWCONS";
		public const string PAC_MENUST_Visualizza_licenza = "MENUST_MENUST_WKVWLIC";
		public const string PAC_MENUST_Web = "MENUST_MENUST_WEBSTUDIO";
		public const string PAC_ORGSTU_Assegnazione_operatori = "ORGSTU_CONCLI_ASSOPERA";
		public const string PAC_ORGSTU_Visualizzazione_modelli_di_pratica = "ORGSTU_GESMOD_VISMODEL";
		public const string PAC_ORGSTU_Creazione_nuovo_modello_di_pratica = "ORGSTU_GESMOD_CREAMODE";
		public const string PAC_ORGSTU_GESTIONECONTRATTI_DELETECONTRATTI = "ORGSTU_GESCON_DELCNTR";
		public const string PAC_ORGSTU_GESTIONECONTRATTI_EDITCONTRATTI = "ORGSTU_GESCON_EDITCNTR";
		public const string PAC_ORGSTU_GESTIONECONTRATTI_NEWCONTRATTI = "ORGSTU_GESCON_NEWCNTR";
		public const string PAC_ORGSTU_GESTIONECONTRATTI_RINNOVOCONTRATTI = "ORGSTU_GESCON_RNEWCNTR";
		public const string PAC_ORGSTU_GESTIONECONTRATTI_VIEWCONTRATTI = "ORGSTU_GESCON_VIEWCNTR";
		public const string PAC_ORGSTU_Cancellazione_pratiche = "ORGSTU_GESPRA_CANCPRAT";
		public const string PAC_ORGSTU_Creazione_nuove_pratiche = "ORGSTU_GESPRA_CREAPRAT";
		public const string PAC_ORGSTU_Esecuzione_lavori = "ORGSTU_GESPRA_ESECLAVO";
		public const string PAC_ORGSTU_Modifica_pratiche = "ORGSTU_GESPRA_MODIPRAT";
		public const string PAC_ORGSTU_Pianificazione_lavori = "ORGSTU_GESPRA_PIANLAVO";
		public const string PAC_ORGSTU_Stampa_report_pratiche = "ORGSTU_GESPRA_STAMPRAT";
		public const string PAC_ORGSTU_Visualizzazione_pratiche = "ORGSTU_GESPRA_VISUPRAT";
		public const string PAC_ORGSTU_Privacy_Dati_Anagrafici = "ORGSTU_GESPRI_PRIANAG";
		public const string PAC_ORGSTU_Privacy_Banche_Dati = "ORGSTU_GESPRI_PRIBD";
		public const string PAC_ORGSTU_Privacy_Concetti_Generali = "ORGSTU_GESPRI_PRICONG";
		public const string PAC_ORGSTU_Privacy_Documentazione = "ORGSTU_GESPRI_PRIDOC";
		public const string PAC_ORGSTU_Privacy_Piano_formazione = "ORGSTU_GESPRI_PRIFORM";
		public const string PAC_ORGSTU_Privacy_Hardware = "ORGSTU_GESPRI_PRIHW";
		public const string PAC_ORGSTU_Privacy_Organigramma = "ORGSTU_GESPRI_PRIORG";
		public const string PAC_ORGSTU_Privacy_Gestione_dei_rischi = "ORGSTU_GESPRI_PRIRISK";
		public const string PAC_ORGSTU_Privacy_Ruoli_di_responsabilita = "ORGSTU_GESPRI_PRIROLE";
		public const string PAC_ORGSTU_Privacy_Software = "ORGSTU_GESPRI_PRISW";
		public const string PAC_ORGSTU_Gestione_report_operatore = "ORGSTU_ORGCON_GESTREPO";
		public const string PAC_ORGSTU_Modifica_agenda = "ORGSTU_ORGCON_MODIAGEN";
		public const string PAC_ORGSTU_Modifica_movimenti = "ORGSTU_ORGCON_MODIMOVI";
		public const string PAC_ORGSTU_Modifica_pianificazione = "ORGSTU_ORGCON_MODIPIAN";
		public const string PAC_ORGSTU_Validazione_report_operatore = "ORGSTU_ORGCON_VALIREPO";
		public const string PAC_ORGSTU_Visualizzazione_agenda = "ORGSTU_ORGCON_VISUAGEN";
		public const string PAC_ORGSTU_Visualizzazione_movimenti = "ORGSTU_ORGCON_VISUMOVI";
		public const string PAC_ORGSTU_Visualizzazione_pianificazione = "ORGSTU_ORGCON_VISUPIAN";
		public const string PAC_ORGSTU_Visualizzazione_report_operatore = "ORGSTU_ORGCON_VISUREPO";
		public const string PAC_ORGSTU_Trasferimento_Movimenti_Pratiche = "ORGSTU_ORGCON_TRASMOV";
		public const string PAC_ORGSTU_Calendario_di_studio = "ORGSTU_PARTAB_CALENSTU";
		public const string PAC_ORGSTU_Gestione_dati_di_studio = "ORGSTU_PARTAB_DATISTU";
		public const string PAC_ORGSTU_Funzioni_richiamabili = "ORGSTU_PARTAB_FUNZRICH";
		public const string PAC_ORGSTU_Gestione_operatori = "ORGSTU_PARTAB_GESTOPER";
		public const string PAC_ORGSTU_Gestione_profili_operatori = "ORGSTU_PARTAB_GESTPROF";
		public const string PAC_ORGSTU_Soggetti_fatturanti = "ORGSTU_PARTAB_SOGGFATT";
		public const string PAC_ORGSTU_Statistiche_tempi_operatori = "ORGSTU_STATIS_STATTIME";
		public const string PAC_ORGSTU_Statistiche_parcellazione = "ORGSTU_STATIS_STATPARC";
		public const string PAC_ORGSTU_Statistiche_studio = "ORGSTU_STATIS_STATSTU";
		public const string PAC_ORGSTU_Gestione_Bozze = "ORGSTU_GESTBOZZ_GESTBZPAR";
		public const string PAC_ORGSTU_Gestione_Bozze_Righe_Escluse = "ORGSTU_GESTBOZZ_ESCLRBZ";
		public const string PAC_ORGSTU_Gestione_Movimenti = "ORGSTU_CONGES_REPMOV";
		
		/// <summary>
		/// The first part here is "SERVIZI" while the names say SERVIC, so the ServiceID of these
		/// keys is "SERVIZI".
		/// </summary>
		public const string PAC_SERVIC_Analisi_di_bilancio = "SERVIZI_TUTMOD_ANABIL";
		public const string PAC_SERVIC_Basilea2 = "SERVIZI_TUTMOD_BASILEA2";
		public const string PAC_SERVIC_Contabilita_analitica = "SERVIZI_TUTMOD_CONTANA";
		public const string PAC_SERVIC_Procedure_fallimentari = "SERVIZI_TUTMOD_PROCFAL";
		public const string PAC_SERVIC_Valutazione_di_azienda = "SERVIZI_TUTMOD_VALAZI";
		public const string PAC_TOOLBA_Cerca = "TOOLBA_TOOLBA_FIND";
		public const string PAC_TOOLBA_Elenco_aggiornamenti_eseguiti = "TOOLBA_TOOLBA_ELEAGG";
		public const string PAC_TOOLBA_Installazione_aggiornamenti_documenti_ = "TOOLBA_TOOLBA_INSTAGDOC";
		public const string PAC_TOOLBA_Installazione_aggiornamenti_query = "TOOLBA_TOOLBA_INSTAGQRY";
		public const string PAC_TOOLBA_Installazione_aggiornamenti_sw = "TOOLBA_TOOLBA_INSTAGSW";
		public const string PAC_TOOLBA_Installazione_aggiornamenti_tabelle = "TOOLBA_TOOLBA_INSTAGTAB";
		public const string PAC_TOOLBA_ConfigurazioiOpzioni= "TOOLBA_TOOLBA_CONFOPZ";

		#endregion

		/// <summary>
		/// These three fields are the identity used by Equals and ToString. They are public and
		/// mutable, so changing one on a key already in a KeyCollection changes which lookups match
		/// it.
		/// </summary>
		public string ServiceID;
		public string ApplicationID;
		public string PacID;

		/// <summary>
		/// PacFolder and PacDesc are descriptive only. The string constructor sets them to empty
		/// strings.
		/// </summary>
		public string PacFolder;
		public string PacDesc;

		/// <summary>
		/// Tipo is set by neither constructor, so it stays null until a caller assigns it.
		/// </summary>
		public string Tipo;

		/// <summary>
		/// The parameterless constructor leaves every field null. Two such keys still compare
		/// equal, because null == null holds for each id.
		/// </summary>
		public PACKey()
		{
		}

		public PACKey(string pKeyConst)
		{
			int lPosService;
			int lPosApplication;
			// The first underscore ends ServiceID and the next one ends ApplicationID. Everything
			// after it is PacID, including any further underscores. For example,
			// "ORGSTU_GESTBOZZ_GESTBZPAR" gives "ORGSTU", "GESTBOZZ" and "GESTBZPAR", and
			// "A_B_C_D" gives PacID "C_D". With no underscore, Substring(0, -1) throws
			// ArgumentOutOfRangeException, and with only one the computed length is negative and
			// throws the same. A null argument throws NullReferenceException at IndexOf.
			lPosService = pKeyConst.IndexOf("_");
			lPosApplication = pKeyConst.IndexOf("_", lPosService + 1);
			Init(pKeyConst.Substring(0, lPosService), pKeyConst.Substring(lPosService + 1, lPosApplication - lPosService - 1), pKeyConst.Substring(lPosApplication + 1, pKeyConst.Length - lPosApplication - 1), string.Empty, string.Empty);
		}

		public PACKey(string pServiceID, string pApplicationID, string pPacID, string pPacFolder, string pPacDesc)
		{
			Init(pServiceID, pApplicationID, pPacID, pPacFolder, pPacDesc);
		}

		/// <summary>
		/// Both public constructors funnel through here, and it only assigns. Tipo is not a
		/// parameter and is left untouched.
		/// </summary>
		private void Init(string pServiceID, string pApplicationID, string pPacID, string pPacFolder, string pPacDesc)
		{
			ServiceID = pServiceID;
			ApplicationID = pApplicationID;
			PacID = pPacID;
			PacFolder = pPacFolder;
			PacDesc = pPacDesc;
		}

		/// <summary>
		/// Verifica se due PACKey sono uguali
		/// </summary>
		public static bool operator ==(PACKey pKey1, PACKey pKey2)
		{
			// object.Equals returns true when both are null and false when only one is null.
			// Otherwise it calls the override below on pKey1. This lets a key be compared with
			// null safely.
			return object.Equals(pKey1, pKey2);
		}

		public static bool operator !=(PACKey pKey1, PACKey pKey2)
		{
			return !object.Equals(pKey1, pKey2);
		}


		/// <summary>
		/// Ridefinisce il metodo Equals, per gestire uguaglianze tra oggetti
		///  utilizzata per sovrascrivere gli operatori == e != 
		/// </summary>
		public override bool Equals(object obj)
		{
			// The check uses the is operator, so null or another type gives false. The ids are
			// compared with string ==, which is ordinal and case-sensitive. For example, "orgstu"
			// does not equal "ORGSTU".
			if (obj is PACKey)
			{
				PACKey lKey = (PACKey)obj;
				if (lKey.ServiceID == this.ServiceID && lKey.ApplicationID == this.ApplicationID && lKey.PacID == this.PacID)
				{
					return true;
				}
				else
					return false;
			}
			else
				return false;
		}

		/// <summary>
		/// Serve perche' ridefinito l'operatore ==
		/// </summary>
		/// <returns></returns>
		public override int GetHashCode()
		{
			return base.GetHashCode ();
		}

		public override string ToString()
		{
			// For the constant PAC_MENUST_Backup this gives "MENUST.MENUST.BACKUP". A null id adds
			// nothing between its dots.
			return ServiceID + "." + ApplicationID + "." + PacID;
		}
	}

	/// <summary>
	/// Summary description for KeyCollection.
	/// </summary>
	[Serializable]
	public class KeyCollection : CollectionBase
	{

		/// <summary>
		/// The indexer is read-only. Replacing an element means Remove and Insert, or RemoveAt from
		/// CollectionBase.
		/// </summary>
		public PACKey this[int pIndex]
		{
			get{return (PACKey)List[pIndex];}
		}
		/// <summary>
		/// Add returns the same instance it was given, so a caller can add and keep the reference
		/// in one expression. CollectionBase's default validation rejects a null key with
		/// ArgumentNullException.
		/// </summary>
		public PACKey Add(PACKey pKey)
		{
			List.Add(pKey);
			return pKey;
		}

		/// <summary>
		/// AddRange adds the keys in array order and returns how many were added, which is always
		/// pKeys.Length. A null array throws when foreach starts.
		/// </summary>
		public int AddRange(PACKey[] pKeys)
		{
			int lTot=0;
			foreach (PACKey lKey in pKeys)
			{
				Add(lKey);
				lTot++;
			}
			return lTot;
		}

		/// <summary>
		/// An index outside 0..Count throws ArgumentOutOfRangeException.
		/// </summary>
		public void Insert(int pIndex, PACKey pKey)
		{
			List.Insert(pIndex, pKey);		
		}
		/// <summary>
		/// Remove deletes the first entry equal to pKey by ServiceID, ApplicationID and PacID. If
		/// no entry matches, CollectionBase throws ArgumentException, so call Contains first when
		/// the key may be absent.
		/// </summary>
		public void Remove(PACKey pKey)
		{
			List.Remove(pKey);
		}

		/// <summary>
		/// Contains matches by value through the overridden Equals, not by reference.
		/// </summary>
		public bool Contains(PACKey pKey)
		{
			return List.Contains(pKey);
		}

		/// <summary>
		/// IndexOf returns the index of the first value-equal entry, or -1 if none matches.
		/// </summary>
		public int IndexOf(PACKey pKey)
		{
			return List.IndexOf(pKey);
		}
	}
}
