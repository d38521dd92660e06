/*
 * Rapportino is a serializable work report tied to a practice, activity and task. It carries
 * operator, client, start date, duration, approval and template details. Optional numbers are held
 * in NullableInt wrappers, and the start date is stored as a long through _Date. The MovimentoEx
 * constructor turns a movement into a report: it copies the identifiers, summarises the movement
 * in a nested LinkedMovement, and starts the report with zero duration and unchanged status.
 * EntityReference works out whether the report points to a practice or a template, and Clone makes
 * a deep copy through binary serialization.
 */
using System;

using VALLAREX.Utils;

namespace VALLAREX.Cosmo.Interop
{
  [Serializable()]
  public class Rapportino : IItemLavoro
  {
    private Rapportino.StatusEnum _status;
    private int _id;
    /// <summary>
    /// The wrappers are created up front so the nullable properties can call Get and Set without
    /// null checks. The setters change the wrapper in place.
    /// </summary>
    private NullableInt _idMovimento = new NullableInt();
    private NullableInt _idAgenda = new NullableInt();
    private string _idstudio;
    private string _operatoreusername;
    private string _operatoredescrizione;
    private int _praticaid;
    private int _attivitaid;
    private int _lavoroid;
    private string _praticadesc;
    private string _attivitadesc;
    private string _lavorodesc;
    private string _clienteId;
    private string _clienteDesc;
    private bool _automatico;
    /// <summary>
    /// This long is read and written only through _Date.Get and _Date.Set in DataInizio.
    /// </summary>
    private long _datainizio;
    private int _durata;
    private string _descrizione;
    private int _avanzamento;
    private bool _closeTask;
    private bool _visibile;
    private bool _approvato;
    private string _approvatoDa;
    private NullableInt _praticaAnno = new NullableInt();
    private NullableInt _praticaNr = new NullableInt();
    private NullableInt _templateId = new NullableInt();
    private NullableInt _templateActivityId = new NullableInt();
    private NullableInt _templateTaskId = new NullableInt();
    private NullableInt _templateVer = new NullableInt();

    private Rapportino.TypeEnum _type;
    /// <summary>
    /// GeneraMovimento and MovimentoDaGenerare travel together with the report. Whether a movement
    /// is actually produced is up to the code that reads them.
    /// </summary>
    private bool _generaMovimento;
    private Movimento _movimento;
    private Rapportino.LinkedMovement _linkedMov;
    private bool _statoLavoroChanged;
    private bool _statoLavoroCanBeChanged;

    private string _templateDesc;
    private string _templateName;
    private string _templateActivityDesc;
    private string _templateTaskDesc;
    private string _templateVerDesc;

    public Rapportino()
    {

    }

    /// <summary>
    /// pMov must be non-null. IdStudio, Id, the approval fields and the template fields are not
    /// copied and keep their defaults.
    /// </summary>
    public Rapportino(MovimentoEx pMov)
    {
      this.AttivitaDesc       = pMov.AttivitaDesc;
      this.AttivitaId         = pMov.AttivitaId;
      this.ClienteDesc        = pMov.ClienteDesc;
      this.ClienteId          = pMov.ClienteId;
      this.DataInizio         = pMov.DataOraInizio;

      // The movement's own duration, description and type go into this summary, kept apart from
      // the report's fields.
      this.MovimentoCollegato = new Rapportino.LinkedMovement();
      this.MovimentoCollegato.Durata  = pMov.Durata;
      this.MovimentoCollegato.Descrizione = pMov.Descrizione;
      // The movement counts as a draft exactly when it has a BozzaId.
      this.MovimentoCollegato.InBozza     = pMov.BozzaId.HasValue;
      this.MovimentoCollegato.Tipo    = pMov.TipoMovimento;
      this.MovimentoCollegato.DetailType = pMov.DetailType;

      // The report's duration starts at 0. The movement's duration survives only in
      // MovimentoCollegato.Durata.
      this.Durata             = 0;
      this.Descrizione        = pMov.Descrizione;
      this.AgendaId           = pMov.AgendaId;
      this.MovimentoId        = pMov.Id;
      this.LavoroDesc         = pMov.LavoroDesc;
      this.LavoroId           = pMov.LavoroId;
      this.OperatoreDescrizione = pMov.OperatoreDesc;
      this.OperatoreUsername  = pMov.OperatoreUsername;
      this.PraticaDesc        = pMov.PraticaDesc;
      this.PraticaId          = pMov.PraticaId;

      // A report built from a movement starts as unchanged and not visible.
      this.Status             = StatusEnum.unchanged;
      this.Visibile           = false;      
      this.Automatico         = pMov.TipoMovimento == "A"; // se il movimento e' automatico
      this.PraticaAnno        = pMov.PraticaAnno;
      this.PraticaNr          = pMov.PraticaNr;
    }

    public int Id
    {
      get { return this._id; }
      set { this._id = value; }
    }

		public string IdStudio
		{
			get { return this._idstudio; }
			set { this._idstudio = value; }
		}

    public string OperatoreUsername
    {
      get { return this._operatoreusername; }
      set { this._operatoreusername = value; }
    }

    public string OperatoreDescrizione
    {
      get { return this._operatoredescrizione; }
      set { this._operatoredescrizione = value; }
    }

		public int LavoroId
		{
			get { return this._lavoroid; }
			set { this._lavoroid = value; }
		}

		public int PraticaId
		{
			get { return this._praticaid; }
			set { this._praticaid = value; }
		}

		public int AttivitaId
		{
			get { return this._attivitaid; }
			set { this._attivitaid = value; }
		}

    public string LavoroDesc
    {
      get { return this._lavorodesc; }
      set { this._lavorodesc = value; }
    }

    public string PraticaDesc
    {
      get { return this._praticadesc; }
      set { this._praticadesc = value; }
    }

    public int? PraticaAnno
    {
      get { return _praticaAnno.Get(); }
      set { _praticaAnno.Set(value); }
    }

    public int? PraticaNr
    {
      get { return _praticaNr.Get(); }
      set { _praticaNr.Set(value); }
    }

    public string AttivitaDesc
    {
      get { return this._attivitadesc; }
      set { this._attivitadesc = value; }
    }

    public string ClienteId
    {
      get { return this._clienteId; }
      set { this._clienteId = value; }
    }

    public string ClienteDesc
    {
      get { return this._clienteDesc; }
      set { this._clienteDesc = value; }
    }

    public string Descrizione
    {
      get { return this._descrizione; }
      set { this._descrizione = value; }
    }

    public int Avanzamento
    {
      get { return this._avanzamento; }
      set { this._avanzamento = value; }
    }

    public int Durata
    {
      get { return this._durata; }
      set { this._durata = value; }
    }

    public bool Automatico
    {
      get { return this._automatico; }
      set { this._automatico = value; }
    }

    public bool CloseTask
    {
      get { return this._closeTask; }
      set { this._closeTask = value; }
    }

    /// <summary>
    /// Indica che il lavoro del rapportino è visibile all'operatore
    /// </summary>
    public bool Visibile
    {
      get { return this._visibile; }
      set { this._visibile = value; }
    }

    /// <summary>
    /// Indica se il rapportino è stato approvato
    /// </summary>
    public bool Approvato
    {
      get { return this._approvato; }
      set { this._approvato = value; }
    }

    /// <summary>
    /// Username di chi ha approvato il rapportino
    /// </summary>
    public string ApprovatoDa
    {
      get { return this._approvatoDa; }
      set { this._approvatoDa = value; }
    }

    public DateTime? DataInizio
    {
      get { return _Date.Get(_datainizio); }
      set { _datainizio = _Date.Set(value); }
    }

    public StatusEnum Status
    {
      get { return this._status; }
      set { this._status = value; }
    }

    public int? MovimentoId
    {
      get { return this._idMovimento.Get(); }
      set { this._idMovimento.Set(value); }
    }

    public int? AgendaId
    {
      get { return this._idAgenda.Get(); }
      set { this._idAgenda.Set(value); }
    }

    public Rapportino.TypeEnum Type
    {
      get { return this._type; }
      set { this._type = value; }
    }

    public bool GeneraMovimento
    {
      get { return this._generaMovimento; }
      set { this._generaMovimento = value; }
    }

    public Movimento MovimentoDaGenerare
    {
      get { return this._movimento; }
      set { this._movimento = value; }
    }

    public Rapportino.LinkedMovement MovimentoCollegato
    {
      get { return this._linkedMov; }
      set { this._linkedMov = value; }
    }

    public string ClienteCodMnemo
    {
      get
      {
        // Drops the first character of the client id, so "C123" gives "123". A null or empty id
        // gives an empty string.
        if (this._clienteId != null && this._clienteId != String.Empty)
        {
          return this._clienteId.Substring(1); // toglie la prima lettera
        }
        else
        {
          return String.Empty;
        }
      }
    }

    public bool StatoLavoroChanged
    {
      get { return this._statoLavoroChanged; }
      set { this._statoLavoroChanged = value; }
    }
    public bool StatoLavoroCanBeChanged
    {
      get { return this._statoLavoroCanBeChanged; }
      set { this._statoLavoroCanBeChanged = value; }
    }
    public int? TemplateId
    {
      get { return this._templateId.Get(); }
      set { this._templateId.Set(value); }
    }
    public string TemplateDesc
    {
      get { return this._templateDesc; }
      set { this._templateDesc = value; }
    }
    public string TemplateName
    {
      get { return this._templateName; }
      set { this._templateName = value; }
    }

    public int? TemplateActivityId
    {
      get { return this._templateActivityId.Get(); }
      set { this._templateActivityId.Set(value); }
    }
    public int? TemplateTaskId
    {
      get { return this._templateTaskId.Get(); }
      set { this._templateTaskId.Set(value); }
    }

    public string TemplateActivityDesc
    {
      get { return this._templateActivityDesc; }
      set { this._templateActivityDesc = value; }
    }

    public string TemplateTaskDesc
    {
      get { return this._templateTaskDesc; }
      set { this._templateTaskDesc = value; }
    }
    public int? TemplateVer
    {
      get { return this._templateVer.Get(); }
      set { this._templateVer.Set(value); }
    }
    public string TemplateVerDesc
    {
      get { return this._templateVerDesc; }
      set { this._templateVerDesc = value; }
    }

    public Movimento.EntityReferenceEnum EntityReference
    {
      get { 
        // The practice check comes first. A practice id of 0, which is the default for a new
        // instance, already counts as a practice. The template id is consulted only when the
        // practice id is negative.
        Movimento.EntityReferenceEnum type = Movimento.EntityReferenceEnum.undefined;
        if (this._praticaid >= 0)
        {
          type = Movimento.EntityReferenceEnum.practice;
        }
        else if (this._templateId.HasValue)
        {
          type = Movimento.EntityReferenceEnum.template;
        }
        return type;
      }
    }

    #region enums

    /// <summary>
    /// The values are numbered explicitly. BinaryFormatter stores an enum as its number, so
    /// renumbering would change how previously serialized reports read back.
    /// </summary>
    public enum StatusEnum
    {
      unchanged = 0,
      updated = 1, 
      inserted = 2, 
      deleted = 3,
      movimento = 4,
      undefined = 5,
      movimento_deleted = 6
    }

    public enum TypeEnum
    {
      normal = 0,
      notplanned = 1,
      notstarted = 2,
      assigned = 3
    }

    #endregion

    [Serializable()]
    public class LinkedMovement
    {
      /// <summary>
      /// These hold only a summary of the movement, not the movement object itself.
      /// </summary>
      private NullableInt _durata = new NullableInt();
      private NullableBool _inBozza = new NullableBool();
      private string _desc;
      private string _tipo;
      private Movimento.DetailTypeEnum _tipodetail;

      public int? Durata
      {
        get { return this._durata.Get(); }
        set { this._durata.Set(value); }
      }

      public bool? InBozza
      {
        get { return this._inBozza.Get(); }
        set { this._inBozza.Set(value); }
      }

      public string Descrizione
      {
        get { return this._desc; }
        set { this._desc = value; }
      }

      public string Tipo
      {
        get { return this._tipo; }
        set { this._tipo = value; }
      }

      public Movimento.DetailTypeEnum DetailType
      {
        get { return this._tipodetail; }
        set { this._tipodetail = value; }
      }
    }

    public Rapportino Clone()
    {
      Rapportino r = new Rapportino();
      // The binary round trip also deep-copies MovimentoDaGenerare and MovimentoCollegato. Every
      // type reachable from this object must be [Serializable], or Serialize throws.
      System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
      System.IO.MemoryStream stream = new System.IO.MemoryStream();
      formatter.Serialize(stream, this);
      stream.Flush( );
      // The stream is rewound so deserialization starts from the first byte written.
      stream.Position = 0;
      r = (Rapportino)formatter.Deserialize(stream);
      return r;
    }
  }
}
