using System;

namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// Esito di un'elaborazione Office.
	/// </summary>
	public enum OfficeResultItem
	{
		/// <summary>
		/// ElabOK is zero, so an unset result reads as success.
		/// </summary>
		ElabOK, ElabKO
	}

	/// <summary>
	/// Enum per la definizione del tipo di ordine nelle query.
	/// </summary>
	public enum OrderByDirectionEnum
	{
		/// <summary>
		/// Ascending, crescente.
		/// </summary>
		ascending,
		/// <summary>
		/// Descending, decrescente.
		/// </summary>
		descending
	}

	/// <summary>
	/// Definizione dello studio in query
	/// </summary>
	public enum QrueryStudioEnum
	{
		/// <summary>
		/// studio
		/// </summary>
		studio,
		/// <summary>
		/// vallarex
		/// </summary>
		vallarex,
		/// <summary>
		/// entrambo
		/// </summary>
		all
	}

	/// <summary>
	/// options of raggruppamentoBozze
	/// </summary>
	public enum RaggruppamentoBozzeNoPraticaEnum
	{
		nessuno,
		modelloAttivitaLavoroPrestazione,
		modelloAttivitaPrestazione,
		modelloPrestazione,
		prestazione,
		prestIndexes
	}
	
	/// <summary>
	/// Tipo di raggruppamento bozze in pratiche
	/// </summary>
	public enum RaggruppamentoBozzePraticaEnum
	{
		nessuno,
		attivita1,
		attivitaLavoroPrestazione,
		attivitaPrestazione,
		prestazione,
		prestIndexes
	}
	
	/// <summary>
	/// Tipo di data ricavata per raggruppamento bozze in pratiche
	/// </summary>
	public enum RaggruppamentoBozzeTipoDataEnum
	{
		primomov,
		ultimomov,
		bozza,
		input
	}

	/// <summary>
	/// Report order
	/// </summary>
	public enum ReportOrdinamento
	{
		DATA,
		OPERATORE
	}
	
	/// <summary>
	/// Report type
	/// </summary>
	[Serializable]
	public enum ReportType
	{
		/// <summary>
		/// Explicit numbers keep existing values stable for serialized data; add new members at the
		/// end.
		/// </summary>
		Movimenti = 0,
		Pratiche = 1,
		Sospesi = 2,
		Bozze = 3,
		Contratti = 4,
		TempiAdempimenti = 5,
		Clienti = 6,
		Brogliaccio = 7,
        /// <summary>
        /// These members have no explicit value and continue from Brogliaccio, so
        /// BpointSpDatiContabili is 8 and BpointSpDatiRedditi is 12. Inserting a member above them
        /// shifts all five.
        /// </summary>
        BpointSpDatiContabili,
        BpointSpDatiLiquid,
        BpointSpDatiPaghe,
        BpointSpDatiF24,
        BpointSpDatiRedditi
	}
	
	/// <summary>
	/// Tipo di azione dell'utente al termine del wizard di stampa report
	/// </summary>
	[Serializable]
	public enum ReportWizardResult
	{
		/// <summary>
		/// Print is zero, so an unset ReportWizardResult means print, not cancel.
		/// </summary>
		Print = 0,
		Cancel = 1
	}

	/// <summary>
	/// specifica quali date di inizio aggiornare: master data, entità o entrambe
	/// </summary>
	public enum StartDateToUpdateEnum
	{
		both,
		entity,
		MD
	}

	/// <summary>
	/// Stati della riga delle di D_PARCELLAZIONI
	/// </summary>
	public enum StatoRigoBozzaEnum
	{
		/// <summary>
		/// undefined is zero, so a row state left unset reads as undefined rather than inbozza.
		/// </summary>
		undefined, 
		inbozza, 
		travasato, 
		parcellatoproforma, 
		parcellatoreale, 
		escluso
	}
	
	/// <summary>
	/// Enum per gli stati degli oggetti
	/// </summary>
	public enum StatusEnum
	{
		/// <summary>
		/// unchanged is zero, so an unset status reads as unchanged; undefined is last (4), not the
		/// default.
		/// </summary>
		unchanged, 
		updated, 
		inserted, 
		deleted, 
		undefined
	}
	
	/// <summary>
	/// Stato di un lavoro
	/// </summary>
	public enum StatusLavoroEnum
	{
		/// <summary>
		/// Values follow declaration order, so reordering members changes their numbers.
		/// </summary>
		noniniziato, 
		iniziato, 
		concluso
	}
	
	/// <summary>
	/// Enum per la PopupQuery di tipo studio
	/// </summary>
	public enum StudioQueryTypeEnum
	{
		all,
		studio,
		wk,
		wkstudio
	}
	
	/// <summary> 
	/// Enum type of Template
	/// </summary>
	public enum TemplateTypeEnum
	{
		vallarex,
		studio
	}
	
	/// <summary>
	/// Tipo di esportazione della query
	/// </summary>
	public enum TipoEsportazioneQuery
	{
		Word,
		Excel,
		Testo,
		Xml
	}
	
	/// <summary>
	/// Tipo di ordinamento della query
	/// </summary>
	public enum TipoOrdinamentoQuery
	{
		Crescente,
		Decrescente
	}

	/// <summary>
	/// Tipo di raggruppamento prestazioni per report flessibile
	/// </summary>
	public enum TipoPrestazioniRaggruppamentoEnum
	{
		onorario,
		onorarioProfessionale,
		anticipazione,
		spese,
		nonSoggetteRitenuteAcconto,
		nonContabilizzate
	}

	/// <summary>
	/// tipo di riferimento
	/// </summary>
	[Serializable]
	public enum TipoRiferimento
	{
		indirizzo = 0,
		contatto = 1,
		altro = 2
	}

	/// <summary>
	/// parcellazione enums
	/// </summary>
	public static class TravasoParcellazioneChkFlag
	{
		/// <summary>
		/// Nested in a static class, so callers must write
		/// TravasoParcellazioneChkFlag.CheckRequestEnum.
		/// </summary>
		public enum CheckRequestEnum
		{
			fromUser,
			fromApplication
		}
	}

	/// <summary>
	/// parcellazione delegates
	/// </summary>
	public static class TravasoParcellazioneExpFlag
	{
		/// <summary>
		/// pParams is typed object, so the handler must cast it to the type it expects; a wrong
		/// type fails only at run time.
		/// </summary>
		public delegate void Over3000ManagerDelegate(String pIdStudio, String pUsername, System.Collections.Generic.List<RigoParcellazione> RighiParcellazione, object pParams);
		public delegate object Over3000ParamClassDelegate(String pIdStudio);
	}
	
	/// <summary>
	/// Enums that indicates the action to perform when exporting or importing items from DataSets
	/// </summary>
	public enum TypeOperationImportExportDs
	{
		/// <summary>
		/// undef is last (3); car is zero and is the default when unset.
		/// </summary>
		car,
		var,
		del,
		undef 
	}
	
	/// <summary>
	/// Actions performed by a service calls (Insert, UpdateRecord, Delete or DeleteByFilter).
	/// </summary>
	public enum UpdateActionEnum
	{
		/// <summary>
		/// none is zero and undefined is 4; an unset action means none.
		/// </summary>
		none, 
		update, 
		insert, 
		delete, 
		undefined
	}
	
	/// <summary>
	/// EN: Indicate whether a user is acting as a responsible or as an Agenda. 
	/// IT: Indica se un utente agisce come responsabile oppure come Agenda. 
	/// </summary>
	public enum UserRelationTypeEnum
	{
		undefined, 
		rispondea, 
		agenda
	}
	
	/// <summary>
	/// stato del timer in ADEMPIMENTO
	/// </summary>
	public enum WorkingStatusEnum
	{
		/// <summary>
		/// closed is zero, so an unset timer state reads as closed, not notstarted.
		/// </summary>
		closed, 
		started, 
		notstarted
	}
	
	/// <summary>
	/// Tipo di delimitatore di campo dei file ASCII
	/// </summary>
	public enum xTextDelimiter
	{
		comma,
		semicolon
	}
}
