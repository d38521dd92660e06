/*
 * Holds the movement filters shared by draft queries: studio, operators, paired Da/A date, invoice
 * number and year properties, row and transfer state, templates, referenced movement ids and an
 * optional billing query. Most fields are protected so subclasses can reach them. Nullable values
 * sit in NullableInt, NullableDatetime or NullableBool wrappers behind nullable properties. The
 * class has no Clone of its own; subclass Clone methods serialize these fields along with their
 * own.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
	[Serializable]
	public class BozzaMovQryBase
	{
		/// <summary>
		/// The state fields below have no initializer, so they start at tutti, the first member of
		/// each enum.
		/// </summary>
		public enum StatoRigoEnum { tutti, inbozza, travasato, reale, proforma };
		public enum StatoTravasoRigoEnum { tutti, travasato, nontravasato };
		public enum ParcellaTipoEnum { tutti, reale, proforma };

		protected bool _placeholder = false;
		protected string _idstudio;
		/// <summary>
		/// Operatori has a setter, so a caller can replace this list or set it to null, unlike the
		/// get-only lists further down.
		/// </summary>
		protected System.Collections.ArrayList _operatori=new System.Collections.ArrayList() ;
		protected NullableDatetime _movimentoDa=new NullableDatetime();
		protected NullableDatetime _movimentoA=new NullableDatetime();

		protected string _titolarecostiricavi;
		protected string _invoiceIssuerId;

		private StatoTravasoRigoEnum _statoTravasoRigo;
		private StatoRigoEnum _statoRigo;

		/// <summary>
		/// It is set explicitly to tutte, matching the default of TipoPratica on
		/// BozzaSelectionBase.
		/// </summary>
		private StrutturaQry.TipoPraticaEnum _tipoPratica= StrutturaQry.TipoPraticaEnum.tutte;
		private ParcellaTipoEnum _parcellaTipo;
		/// <summary>
		/// Invoice numbers are kept as strings, and nothing here checks that the Da value comes
		/// before the A value.
		/// </summary>
		private string _parcellaNrDa;
		private string _parcellaNrA;
		private NullableDatetime _parcellaDataDa= new NullableDatetime();
		private NullableDatetime _parcellaDataA= new NullableDatetime();
		private NullableInt _annofatturazioneDa= new NullableInt();
		private NullableInt _annofatturazioneA= new NullableInt();

		private System.Collections.ArrayList _modelli = new System.Collections.ArrayList();

		private NullableBool _descrittivo = new NullableBool();

		/// <summary>
		/// The three reference-id lists are get-only through their properties, so callers add ids
		/// to these instances. Reflective copies that only write settable properties pass them by.
		/// </summary>
		protected System.Collections.ArrayList _movimentoRifIdMS = new System.Collections.ArrayList();
		protected System.Collections.ArrayList _movimentoRifId = new System.Collections.ArrayList();
		protected System.Collections.ArrayList _movimentoRifIdRate = new System.Collections.ArrayList();
		protected RaggruppamentoBozzePraticaEnum _raggruppamento;

		private string _externalId;
		private string _description;
		
		/// <summary>
		/// It is held through an interface. When a subclass clones by binary serialization,
		/// whatever object is assigned here is serialized too and must itself be serializable.
		/// </summary>
		protected IMovimentoQryForBilling _movimentoQryForBilling;

		private NullableBool _readExcluded = new NullableBool();
		private NullableInt _rigoid = new NullableInt();

		
		#region ---
		public BozzaMovQryBase()
		{
		}
		#region Properties
		public bool PlaceHolder 
		{
			get {return _placeholder;}
			set {_placeholder = value;}
		}
		public string IdStudio 
		{
			get { return _idstudio; }
			set { _idstudio = value; }
		}
		public System.Collections.ArrayList Operatori
		{
			get {return _operatori;}
			// Setting this swaps the reference, so two queries given the same ArrayList share any
			// later changes to it.
			set {_operatori=value;}
		}
		public  DateTime? MovimentoDa
		{
			get {return _movimentoDa.Get();}
			set {_movimentoDa.Set(value);}
		}
		public  DateTime? MovimentoA
		{
			get {return _movimentoA.Get();}
			set {_movimentoA.Set(value);}
		}
		
		public System.Collections.ArrayList MovimentoRifIdMS
		{
			get {return _movimentoRifIdMS;}
		}
		public System.Collections.ArrayList MovimentoRifId
		{
			get {return _movimentoRifId;}
		} 
		public System.Collections.ArrayList MovimentoRifIdRate
		{
			get {return _movimentoRifIdRate;}
		}
		/// <summary>
		/// Apart from subclasses, which see the protected field, this property is the only way to
		/// reach the billing query.
		/// </summary>
		public IMovimentoQryForBilling MovimentoQryForBillingMS
		{
			get {return _movimentoQryForBilling;}
			set {_movimentoQryForBilling=value;}
		}
		public RaggruppamentoBozzePraticaEnum Raggruppamento
		{
			get {return _raggruppamento;}
			set {_raggruppamento=value;}
		}
		public string TitolareCostiRicavi 
		{
			get { return _titolarecostiricavi; }
			set { _titolarecostiricavi = value; }
		}
		public string InvoiceIssuerId 
		{
			get { return _invoiceIssuerId; }
			set { _invoiceIssuerId = value; }
		}
		#region StatoRigo
		/// <summary>
		/// tutti=lo stato non viene gestito
		/// inbozza = rigo in bozza
		/// travasato: Rigo travasato in parcella
		/// reale: Rigo relativo a parcelle reale
		/// proforma: Rigo relativo a parcelle proforma
		/// </summary>
		public StatoRigoEnum StatoRigo 
		{
			get { return _statoRigo; }
			set { _statoRigo = value; }
		}
		#endregion
		#region StatoTravasoRigo
		  
		/// <summary>
		/// tutti: Non filtrare i rigo in base al fatto che siano travasati o meno
		/// travasati
		/// nontravasati: Rigo non travasati in parcella
		/// </summary>
		public StatoTravasoRigoEnum StatoTravasoRigo 
		{
			get { return _statoTravasoRigo; }
			set { _statoTravasoRigo = value; }
		} 
		#endregion
		#region ParcellaTipo
		/// <summary>
		/// Indica il tipo di parcelle sulle quali filtrare
		/// tutti: Tutti i tipi di parcella
		/// reale: Reale
		/// proforma: Proforma
		/// </summary>
		public ParcellaTipoEnum ParcellaTipo
		{
			get {return _parcellaTipo;}
			set {_parcellaTipo=value;}
		} 
		#endregion
		public string ParcellaNrDa
		{
			get {return _parcellaNrDa;}
			set {_parcellaNrDa=value;}
		}
		public string ParcellaNrA
		{
			get {return _parcellaNrA;}
			set {_parcellaNrA=value;}
		}
		public  DateTime? ParcellaDataDa
		{
			get {return _parcellaDataDa.Get();}
			set {_parcellaDataDa.Set(value);}
		}
		public  DateTime? ParcellaDataA
		{
			get {return _parcellaDataA.Get();}
			set {_parcellaDataA.Set(value);}
		}
		/// <summary>
		/// AnnofatturazioneDa and AnnofatturazioneA are independent int? values, so either can be
		/// set without the other.
		/// </summary>
		public  int? AnnofatturazioneDa 
		{
			get {return _annofatturazioneDa.Get();}
			set {_annofatturazioneDa.Set(value);}
		}
		public  int? AnnofatturazioneA 
		{
			get {return _annofatturazioneA.Get();}
			set {_annofatturazioneA.Set(value);}
		}
		public StrutturaQry.TipoPraticaEnum TipoPratica
		{
			get { return _tipoPratica; }
			set { _tipoPratica = value; }
		}

		 
		public System.Collections.ArrayList Modelli
		{
			get {return _modelli;}
		}

		/// <summary>
		/// Descrittivo and Excluded are exposed as bool?, so null is a third value distinct from
		/// false.
		/// </summary>
		public  bool? Descrittivo
		{
			get { return _descrittivo.Get(); }
			set { _descrittivo.Set(value); }
		}

		/// <summary>
		/// Attributo di ExternalId memorizzato sulla tabella della Bozza se presente l'attributo
		/// </summary>
		public string ExternalId 
		{
			get { return _externalId; }
			set { _externalId = value; }
		}
		/// <summary>
		/// Attributo di Description memorizzato sulla tabella della Bozza se presente l'attributo
		/// </summary>
		public string Description 
		{
			get { return _description; }
			set { _description = value; }
		}
		/// <summary>
		/// Legge i rigoo della bozza che hanno il flg escluse
		/// </summary>
		public  bool? Excluded
		{
			get { return _readExcluded.Get(); }
			set { _readExcluded.Set(value); }
		}
		/// <summary>
		/// RigoId is a single nullable row id, separate from the id lists above.
		/// </summary>
		public  int? RigoId 
		{
			get {return _rigoid.Get();}
			set {_rigoid.Set(value);}
		}
		#endregion
		
		#endregion
	}
}
