using System;

namespace VALLAREX.Cosmo.Interop
{
  #region OperatorePraticheRigoContratto

  /// <summary>
  /// Represents the operator associated with the practice operators<br></br>
  /// also the operator can be associated with a service of a contract row
  /// </summary>
  /// <seealso cref="StudioOperatoreWCF.FindOperatorePraticheRigoContratto"/>
  /// <seealso cref="PracticePermission"/>
	[Serializable]
  public class OperatorePraticheRigoContratto
  {
    #region constant

    /// <summary>
    /// When tipoaccesso is equals at TIPOACCESSO_WRITE is authorized to modify practice info 
    /// </summary>
    public const string TIPOACCESSO_WRITE = "W";

    /// <summary>
    /// Operator type code for an internal operator, compared against Tipo.
    /// </summary>
    public const string TIPOOPERATORE_INTERNO = "I";

    /// <summary>
    /// Says whether the row belongs to a practice or to a contract row. It is fixed at construction
    /// and has no accessor.
    /// </summary>
    public enum entityEnum
    {
      practice = 0
      , contractRow = 1
    }
    #endregion

    #region variable

    private entityEnum _entity;
    private Int32 _idpratica;
    private Int32 _idrigocontratto;
    private Int32 _idcontratto;
    private string _username;
    private string _denominazione;
    private string _tipo;
    private string _tipoaccesso;
    private bool _ischecked;
    private bool _isresponsabile;
    private bool _istcr;
    /// <summary>
    /// Hourly cost and revenue use wrappers, so null means no value was given; they are exposed as
    /// decimal? through Get and Set.
    /// </summary>
    private NullableDecimal _costoorario = new NullableDecimal();
    private NullableDecimal _ricavoorario = new NullableDecimal();
    #endregion

    #region constructor

    public OperatorePraticheRigoContratto(entityEnum entity)
      : base()
    {
      _entity = entity;
    }
    #endregion

    #region property

    /// <summary>
    /// IdPratica
    /// </summary>
    public Int32 IdPratica
    {
      get { return this._idpratica; }
      set { this._idpratica = value; }
    }

    /// <summary>
    /// idRigoContratto
    /// </summary>
    public Int32 idRigoContratto
    {
      get { return this._idrigocontratto; }
      set { this._idrigocontratto = value; }
    }

    /// <summary>
    /// idContratto
    /// </summary>
    public Int32 idContratto
    {
      get { return this._idcontratto; }
      set { this._idcontratto = value; }
    }
	  
    /// <summary>
		/// username
		/// </summary>
		public string Username
    {
      get { return this._username; }
      set { this._username = value; }
    }

    /// <summary>
    /// Denominazione
    /// </summary>
    public string Denominazione
    {
      get { return this._denominazione; }
      set { this._denominazione = value; }
    }

    /// <summary>
    /// Tipo
    /// </summary>
    public string Tipo
    {
      get { return this._tipo; }
      set { this._tipo = value; }
    }

    /// <summary>
    /// TipoAccesso
    /// </summary>
	  public string TipoAccesso
    {
      get { return this._tipoaccesso; }
      set { this._tipoaccesso = value; }
    }

    /// <summary>
    /// Costo orario
    /// </summary>
    public decimal? CostoOrario
    {
      get { return this._costoorario.Get(); }
      set { this._costoorario.Set(value); }
    }

    /// <summary>
    /// Ricavo orario
    /// </summary>
    public decimal? RicavoOrario
    {
      get { return this._ricavoorario.Get(); }
      set { this._ricavoorario.Set(value); }
    }

    /// <summary>
    /// IsChecked
    /// </summary>
	  public bool IsChecked
    {
      get { return this._ischecked; }
      set { this._ischecked = value; }
    }

    /// <summary>
    /// Is responsabile pratica?
    /// </summary>
	  public bool IsResponsabile
    {
      get { return this._isresponsabile; }
      set { this._isresponsabile = value; }
    }

    /// <summary>
    /// Is titolare costi ricavi?
    /// </summary>
	  public bool IsTcr
    {
      get { return this._istcr; }
      set { this._istcr = value; }
    }

    #endregion
  }

  #endregion
  
  #region PracticePermission
  /// <summary>
  /// Represents the operator who have authorization to modify the practice<br></br>
  /// When the TipoAccesso is defined to OperatorePraticheRigoContratto.TIPOACCESSO_WRITE.<br></br>
  /// The operator can be of three different types:<br></br>
  /// 1) TIPOOPERATORE_INTERNO<br></br>
  /// 2) TIPOOPERATORE_RESPONSABILEPRATICA<br></br>
  /// 3) TIPOOPERATORE_TITOLARECOSTIRICAVI
  /// </summary>
  /// <seealso cref="StudioOperatoreWCF.FindOperatorePraticheRigoContratto"/>
	[Serializable]
  public class PracticePermission : OperatorePraticheRigoContratto
	{

    #region constant

    /// <summary>
    /// Operatore is the TIPOOPERATORE_RESPONSABILEPRATICA
    /// </summary>
    public const string TIPOOPERATORE_RESPONSABILEPRATICA = "R";
    #endregion

    #region variable

    private CheckPermissionResultEnum _checkPermissionResult;
    #endregion

    #region constructor

    /// <summary>
    /// A practice permission is always created with the practice entity.
    /// </summary>
    public PracticePermission()
      : base(entityEnum.practice)
    {
    }
    #endregion

    #region public property

    /// <summary>
    /// Risultato del controllo dei permessi
    /// </summary>
    /// <seealso cref="VALLAREX.Cosmo.Interop.CheckPermissionResult"/>
    public CheckPermissionResultEnum CheckPermissionResult
    {
      get { return this._checkPermissionResult; }
      set { this._checkPermissionResult = value; }
    }
    #endregion
	}
  #endregion
}
