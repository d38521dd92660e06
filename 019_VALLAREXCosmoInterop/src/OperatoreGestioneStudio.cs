/*
 * Describes studio operators in three layers: a base with names, preferences and flags, a subclass
 * adding a validity period, status and selection, and an invoice-issuer operator adding a second,
 * separate validity and status used by its Tcr properties and the TitolareCostiRicavi flag.
 * Validity dates are not stored on the operator itself but delegated to a Validity object that
 * each instance owns. Two ArrayList subclasses find operators by username with a linear scan that
 * returns the first exact, case-sensitive match or null. Clone goes through in-memory binary
 * serialization, so clones are deep copies.
 */
using System;
using System.Collections;
using System.Text;

namespace VALLAREX.Cosmo.Interop
{
	#region OperatoreGestioneStudioBase

	/// <summary>
  /// Represents the base object of the operator of studio.<br></br>
  /// In the aff/sps module are used:
  /// OperatoreGestioneStudioBase, OperatoreGestioneStudio, InvoiceIssuerOperator
  /// </summary>
  [Serializable]
	public class OperatoreGestioneStudioBase: ExtendedProp
	{
		/// <summary>
		/// Username del referente pratiche
		/// </summary>
		protected string _username;
						
		/// <summary>
		/// Username operator
		/// </summary>
		public string Username
		{
			get{return this._username;}
			set{this._username=value;}
		}

		/// <summary>
		/// Cognome
		/// </summary>
		protected string _cognome;

		/// <summary>
		/// Cognome dell'operatore
		/// </summary>
		public string Cognome
		{
			get{return this._cognome;}
			set{this._cognome=value;}
		}

    /// <summary>
    /// _nome
    /// </summary>
    protected string _nome;

    /// <summary>
    /// Nome dell'operatore
    /// </summary>
    public string Nome
    {
      get{return this._nome;}
      set{this._nome=value;}
    }

    /// <summary>
    /// Visibilità dei dati economici
    /// </summary>
    protected bool _visibilitaDatiEconomici=true;

    /// <summary>
    /// Visibilità dei dati economici
    /// </summary>
    public bool VisibilitaDatiEconomici
    {
      // Defaults to true, as does ExpenseManagement, so a new operator has both enabled until they
      // are cleared.
      get{return this._visibilitaDatiEconomici;}
      set{this._visibilitaDatiEconomici=value;}
    }

    /// <summary>
    /// _expenseManagement
    /// </summary>
    protected bool _expenseManagement=true;

    /// <summary>
    /// Expense management
    /// </summary>
    public bool ExpenseManagement
    {
      get{return this._expenseManagement;}
      set{this._expenseManagement=value;}
    }

    /// <summary>
    /// _denominazione
    /// </summary>
    protected string _denominazione;

    /// <summary>
    /// Denominazione (ricavata da nome + cognome o direttamente letta)
    /// </summary>
    public string Denominazione
    {
      get
      {
        // A non-empty stored value wins; otherwise surname and name are joined by one space when
        // both are non-null; otherwise whichever is non-null, or null. Example: cognome "A", nome
        // "B" and nothing stored give "A B"; with nome null the result is "A". Setting the
        // property to "" brings back the derived form.
        if (this._denominazione != null && this._denominazione != string.Empty)
        {
          return this._denominazione;
        }
        else
        {
          // An empty string still counts as set here, so cognome "" and nome "B" give " B".
          if (this._cognome != null && this._nome != null)
          {
            return this._cognome + " " + this._nome;
          }
          else
          {
            if (this._cognome != null)
            {
              return this._cognome;
            }
            else
            {
              return this._nome;
            }
          }
        }
      }
      set{this._denominazione=value;}
    }

    /// <summary>
    /// _favouritelanguage
    /// </summary>
    protected string _favouritelanguage;

    /// <summary>
    /// Linguaggio
    /// </summary>
    public string FavouriteLanguage
    {
      get { return this._favouritelanguage; }
      set { this._favouritelanguage = value; }
    }

    private MovementCalcUseOperatorValuesEnum _ricavoUnitario;

    /// <summary>
    /// Uso del ricavo orario dell'operatore per il calcolo del ricavo globale della pratica
    /// </summary>
    public MovementCalcUseOperatorValuesEnum MovementCalcUseOperatorValues
    {
      get { return this._ricavoUnitario; }
      set { this._ricavoUnitario = value; }
    }

    /// <summary>
    /// Indirizzo e-mail
    /// </summary>
    protected string _email = "";
    /// <summary>
    /// Email and ExchangeName start as empty strings rather than null.
    /// </summary>
    public string Email 
    {
      get { return this._email; }
      set { this._email = value; }
    }

    /// <summary>
    /// _useexchange
    /// </summary>
    protected bool _useexchange;

    /// <summary>
    /// UseExchange
    /// </summary>
    public bool UseExchange
    {
      get { return this._useexchange; }
      set { this._useexchange = value; }
    }

    /// <summary>
    /// _exchangename
    /// </summary>
    protected string _exchangename = "";

    /// <summary>
    /// ExchangeName
    /// </summary>
    public string ExchangeName
    {
      get { return this._exchangename; }
      set { this._exchangename = value; }
    }

    /// <summary>
    /// _idPersona
    /// </summary>
    private int _idPersona;

    /// <summary>
    /// _idPersona
    /// </summary>
    public int PersonaId
    {
      get { return this._idPersona; }
      set { this._idPersona = value; }
    }
	}

#endregion
	
  #region OperatoreGestioneStudioList

  /// <summary>
  /// Represents an entity collection of OperatoreGestioneStudio structures.
  /// </summary>
  /// <seealso cref="StudioOperatoreWCF.FindByIdStudio"/>
  [Serializable]
	public class OperatoreGestioneStudioList: ArrayList
	{		
    #region methods
		/// <summary>
		/// GetByUsername
		/// </summary>
		/// <param name="pUsername"></param>
		/// <returns>OperatoreGestioneStudio</returns>
		public OperatoreGestioneStudio GetByUsername(string pUsername)
		{
			// Delegates to the static overload, passing this list.
			OperatoreGestioneStudio o = GetByUsername(this, pUsername);
			return o;
		}
		/// <summary>
		/// GetByUsername
		/// </summary>
		/// <param name="pList"></param>
		/// <param name="pUsername"></param>
		/// <returns></returns>
		public static OperatoreGestioneStudio GetByUsername(ArrayList pList, string pUsername)
		{
			OperatoreGestioneStudio o = null;

			
			// Each element is cast to OperatoreGestioneStudio, so an element of another type
			// throws InvalidCastException and a null element throws on Username; subclasses such
			// as InvoiceIssuerOperator pass the cast.
			foreach(OperatoreGestioneStudio operatore in pList)
			{
				// Ordinal, case-sensitive comparison; a null pUsername matches the first operator
				// whose Username is null, and the break keeps the first of any duplicates.
				if (operatore.Username == pUsername)
				{
					//match
					o = operatore;
					break;									
				}
			}
						
			return o;
		}
    #endregion
	}

#endregion
  
	#region OperatoreGestioneStudio

	/// <summary>
  /// Represents the operator of studio.<br></br>
  /// In the aff/sps module are used:
  /// OperatoreGestioneStudioBase, OperatoreGestioneStudio, InvoiceIssuerOperator
  /// </summary>
  [Serializable]
	public class OperatoreGestioneStudio: OperatoreGestioneStudioBase
	{
    #region variables

    /// <summary>
    /// IdSoggettoFatturante
    /// </summary>
    string _idSoggettofatturante;

		/// <summary>
		/// _validity
		/// </summary>
		protected Validity _validity=new Validity();

		/// <summary>
		/// Selected
		/// </summary>
		bool _selected;

    /// <summary>
    /// The current status of the operator
    /// </summary>
    StatusEnum _status;
    #endregion

    #region property

		/// <summary>
		/// IdSoggettoFatturante
		/// </summary>
		public string IdSoggettofatturante
		{
			get{return this._idSoggettofatturante;}
			set{this._idSoggettofatturante=value;}
		}

		/// <summary>
		/// DataInizioValidita
		/// </summary>
		public System.DateTime? DataInizioValidita
		{
			// The start, end and disabled dates and Disabilitato all read and write _validity;
			// nothing for them is stored on the operator itself.
			get{return this._validity.StartDate;}	
			set{this._validity.StartDate=value;}
		}

		/// <summary>
		/// DataFineValidita
		/// </summary>
		public System.DateTime? DataFineValidita
		{
			get
			{                
				return this._validity.EndDate;
			}	
			set{this._validity.EndDate=value;}
		}
	  		    
		/// <summary>
		/// DataDisabilitazione
		/// </summary>
		public System.DateTime? DataDisabilitazione
		{
			get{return this._validity.DisabledDate;}	
			set{this._validity.DisabledDate=value;}
		}

		/// <summary>
		/// Disabilitato
		/// </summary>
		public bool Disabilitato
		{
			get{return this._validity.Disabled;}	
			set{this._validity.Disabled = value;}
		}

		/// <summary>
		/// Selected
		/// </summary>
		public bool Selected
		{
			get{return this._selected;}	
			set{this._selected = value;}
		}

    /// <summary>
    /// Status
    /// </summary>
    public StatusEnum Status
    {
      get { return this._status; }
      set { this._status = value; }
    }

    /// <summary>
    /// A read-only reference: callers cannot replace the Validity object, but changes made through
    /// it show up in the date properties above.
    /// </summary>
    public Validity Validity
    {
      get { return this._validity; }
    }
    #endregion

    #region method
		/// <summary>
		/// Clonable
		/// </summary>
		/// <returns></returns>
		public object Clone()
    {
	    // The serialization round trip copies _validity as well, so the clone gets its own
	    // Validity and changing its dates leaves the original unchanged.
	    OperatoreGestioneStudio o = new OperatoreGestioneStudio(); 
	    System.Runtime.Serialization.Formatters.Binary.BinaryFormatter s 
		  = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
	    System.IO.MemoryStream m=new System.IO.MemoryStream();
	    s.Serialize(m, this);

	    m.Flush();
	    m.Position = 0;
	    o = (OperatoreGestioneStudio)s.Deserialize(m);

	    return o;
    }

    /// <summary>
    /// ToString
    /// </summary>
    /// <returns></returns>
    public override string ToString()
    {
      StringBuilder s = new StringBuilder();
      // Appending a null Denominazione adds nothing, so an operator with no name parts gives an
      // empty string.
      s.Append(this.Denominazione);
      return s.ToString();
    }
    #endregion

	}
  #endregion

  #region InvoiceIssuerOperatorList

  /// <summary>
  /// InvoiceIssuerOperatorList
  /// </summary>
  [Serializable]
  public class InvoiceIssuerOperatorList : ArrayList
  {

    /// <summary>
    /// Public field set by callers; SearchByOperator does not use it.
    /// </summary>
    public string InvoiceIssuer;

    /// <summary>
    /// SearchByOperator
    /// </summary>
    /// <param name="pOperator"></param>
    /// <returns></returns>
    public InvoiceIssuerOperator SearchByOperator(string pOperator)
    {
      InvoiceIssuerOperator o = null;
      // Returns the first element whose Username equals pOperator exactly, or null; each element
      // must be an InvoiceIssuerOperator or the cast throws.
      foreach (InvoiceIssuerOperator p in this)
      {
        if (p.Username == pOperator)
        {
          o = p;
          break;
        }
      }
      return o;
    }
  }


  #endregion

  #region InvoiceIssuerOperator

  /// <summary>
  /// Oggetto Responsabile Pratiche
  /// </summary>
  [Serializable]
  public class InvoiceIssuerOperator : OperatoreGestioneStudio, ITcrOperator, IStatus 
  {
    #region constructor

    public InvoiceIssuerOperator()
    {
    }

    public InvoiceIssuerOperator(OperatoreGestioneStudio pOperatoreGestioneStudio)
    {
      // Copies member by member. Denominazione is read through its getter, so a derived name is
      // stored as explicit text, and later Nome or Cognome changes on the copy no longer affect
      // it. Selected, Email, UseExchange, ExchangeName and the Tcr members are not copied and keep
      // their defaults.
      this.Cognome = pOperatoreGestioneStudio.Cognome;
      this.Denominazione = pOperatoreGestioneStudio.Denominazione;
      this.ExpenseManagement = pOperatoreGestioneStudio.ExpenseManagement;
      this.MovementCalcUseOperatorValues = pOperatoreGestioneStudio.MovementCalcUseOperatorValues;
      this.FavouriteLanguage = pOperatoreGestioneStudio.FavouriteLanguage;
      this.IdSoggettofatturante = pOperatoreGestioneStudio.IdSoggettofatturante;
      this.Nome = pOperatoreGestioneStudio.Nome;
      this.PersonaId = pOperatoreGestioneStudio.PersonaId;
      this.Status = pOperatoreGestioneStudio.Status;
      this.Username = pOperatoreGestioneStudio.Username;
      this.PersonaId = pOperatoreGestioneStudio.PersonaId;
      // The validity goes through Initialize on this instance's own Validity object; the source's
      // reference is not assigned.
      this.Validity.Initialize(pOperatoreGestioneStudio.Validity);
      this.VisibilitaDatiEconomici = pOperatoreGestioneStudio.VisibilitaDatiEconomici;
    }

    #endregion

    #region property

    private bool _titolareCostiRicavi;
    private StatusEnum _titolareCostiRicaviStatus;
    /// <summary>
    /// A second Validity, separate from the operator's own; the Tcr date and disabled properties
    /// read and write only this object.
    /// </summary>
    private Validity _tcrValidity = new Validity();
    public Validity TcrValidity
    {
      get { return this._tcrValidity; }
    }
    public System.DateTime? TcrDataInizioValidita
    {
      get { return this._tcrValidity.StartDate; }
      set { this._tcrValidity.StartDate = value; }
    }
    public System.DateTime? TcrDataFineValidita
    {
      get { return this._tcrValidity.EndDate; }
      set { this._tcrValidity.EndDate = value; }
    }
    public System.DateTime? TcrDataDisabilitazione
    {
      get { return this._tcrValidity.DisabledDate; }
      set { this._tcrValidity.DisabledDate = value; }
    }
    public bool TcrDisabilitato
    {
      get { return this._tcrValidity.Disabled; }
      set { this._tcrValidity.Disabled = value; }
    }
    public bool TitolareCostiRicavi
    {
      get { return this._titolareCostiRicavi; }
      set { this._titolareCostiRicavi = value; }
    }

    public StatusEnum TcrStatus
    {
      get { return this._titolareCostiRicaviStatus; }
      set { this._titolareCostiRicaviStatus = value; }
    }

    #endregion

    #region override method

    /// <summary>
    /// ToString
    /// </summary>
    /// <returns></returns>
    public override string ToString()
    {
      StringBuilder sb = new StringBuilder();

      // Prints a subset: issuer id, username, status and start date for both validities, plus the
      // TitolareCostiRicavi flag; end and disabled dates are left out.
      sb.Append(ToStringFormatter.ClassBegin("InvoiceIssuerOperator"));

      sb.Append(ToStringFormatter.Item("IdSoggettofatturante", this.IdSoggettofatturante));
      sb.Append(ToStringFormatter.Item("Username", this.Username));
      sb.Append(ToStringFormatter.Item("Status", this.Status));
      sb.Append(ToStringFormatter.Item("DataInizioValidita", this.DataInizioValidita));
      
      sb.Append(ToStringFormatter.Item("TitolareCostiRicavi", this.TitolareCostiRicavi.ToString()));
      sb.Append(ToStringFormatter.Item("TcrDataInizioValidita", this.TcrDataInizioValidita));
      sb.Append(ToStringFormatter.Item("TcrStatus", this.TcrStatus));

      sb.Append(ToStringFormatter.ClassEnd());
      return sb.ToString();
    }

    #endregion
  }

  #endregion
}
