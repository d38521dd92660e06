/*
 * A template's operator definition: a master with ids, studio and status, and an ArrayList of
 * Detail rows. Each row ties an operator username to an optional invoice issuer key and an
 * optional customer subject key. DefinitionCompareMethod on the master asks each detail how it
 * matches a pair of keys and returns a clone of the closest match. Clone is a BinaryFormatter deep
 * copy, and TemplateOperator extends Detail to flatten one row together with its master.
 */
using System;
using System.Collections;
using System.Text;

namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Operatori di definizione del modello
    /// </summary>
    [Serializable]
    public class TemplateOperatorForStruct : TemplateStructBase, ICloneable, ITemplateStructItem
    {
	/// <summary>
	/// A lower number means a more specific match, so the master keeps the smallest value.
	/// different and invaliddata are never chosen.
	/// </summary>
	public enum CompareDefinitionEnum
	{
	    invaliddata = -1,
	    different = 5,
	    operatorUsername = 4,   
	    customer = 3,
	    invoiceissuer = 2,
	    customerinvoiceissuer = 1
	}
	/// <summary>
	/// Codice identificativo sul db CosmoFD
	/// </summary>
	public const string PROP_Id = "Id";
	#region class Detail

	/// <summary>
	/// Operatori del modello
	/// </summary>
	[Serializable]
	public class Detail : ICloneable
	{
	    public CompareDefinitionEnum CompareDefinition
	    {
		get
		{
		    return _compareDefinition;
		}
		set
		{
		    _compareDefinition = value;
		}
	    }
	    /// <summary>
	    /// Each detail starts as different. The master writes the real match type only on the clone
	    /// it returns.
	    /// </summary>
	    private CompareDefinitionEnum _compareDefinition = CompareDefinitionEnum.different;

	    /// <summary>
	    /// The branch depends on which of the detail's own keys are set, with null and "" both
	    /// treated as unset. With neither key, the result is operatorUsername whatever is passed
	    /// in. With both keys, both arguments must be set and equal. With only the issuer key, that
	    /// argument must be set and equal. With only the customer key, plain == is used. For
	    /// example, a detail with issuer "X" and no customer, called with ("X","Y"), gives
	    /// invoiceissuer.
	    /// </summary>
	    public CompareDefinitionEnum DefinitionCompareMethod(string pIISubjectTypeAndCode, string pCustomerSubjectTypeAndCode)
	    {
		CompareDefinitionEnum ris = CompareDefinitionEnum.different;
		if (string.IsNullOrEmpty(IISubjectTypeAndCode) && string.IsNullOrEmpty(CustomerSubjectTypeAndCode))
		{
		    ris = CompareDefinitionEnum.operatorUsername;
		}
		else if (!string.IsNullOrEmpty(IISubjectTypeAndCode) && !string.IsNullOrEmpty(CustomerSubjectTypeAndCode))
		{
		    if (!string.IsNullOrEmpty(pIISubjectTypeAndCode) && !string.IsNullOrEmpty(pCustomerSubjectTypeAndCode))
		    {
			if (IISubjectTypeAndCode == pIISubjectTypeAndCode && CustomerSubjectTypeAndCode == pCustomerSubjectTypeAndCode)
			{
			    ris = CompareDefinitionEnum.customerinvoiceissuer;
			}
			else
			{
			    ris = CompareDefinitionEnum.different;
			}
		    }
		    else
		    {
			ris = CompareDefinitionEnum.different;
		    }
		}
		else if (!string.IsNullOrEmpty(IISubjectTypeAndCode) && string.IsNullOrEmpty(CustomerSubjectTypeAndCode))
		{
		    if (!string.IsNullOrEmpty(pIISubjectTypeAndCode))
		    {
			if (IISubjectTypeAndCode == pIISubjectTypeAndCode)
			{
			    ris = CompareDefinitionEnum.invoiceissuer;
			}
			else
			{
			    ris = CompareDefinitionEnum.different;
			}
		    }
		    else
		    {
			ris = CompareDefinitionEnum.different;
		    }
		}
		else if (string.IsNullOrEmpty(IISubjectTypeAndCode) && !string.IsNullOrEmpty(CustomerSubjectTypeAndCode))
		{
		    // Here == is used with no empty check on the argument, so a null argument compared
		    // with a set customer key gives different.
		    if (CustomerSubjectTypeAndCode == pCustomerSubjectTypeAndCode)
		    {
			ris = CompareDefinitionEnum.customer;
		    }
		    else
		    {
			ris = CompareDefinitionEnum.different;
		    }
		}
		else
		{
		    ris = CompareDefinitionEnum.invaliddata;
		}
		return ris;
	    }


	    /// <summary>
	    /// Codice identificativo sul db CosmoFD
	    /// </summary>
	    public const string PROP_Id = "Id";
	    /// <summary>
	    /// Chiave esterna su tabella dbo.operator_template
	    /// </summary>
	    public int Id
	    {
		get
		{
		    return _id;
		}
		set
		{
		    _id = value;
		}
	    }
	    /// <summary>
	    /// Detail's identifier. A TemplateOperator's Id does not read or write it.
	    /// </summary>
	    private int _id;

	    public int IdMaster
	    {
		get
		{
		    return _idmaster;
		}
		set
		{
		    _idmaster = value;
		}
	    }
	    private int _idmaster;
	    /// <summary>
	    /// The PROP_ constants hold property names as strings; their values match the property
	    /// names exactly.
	    /// </summary>
	    public const string PROP_Operator = "Operator";
	    /// <summary>
	    /// Username dell'operatore
	    /// </summary>
	    public string Operator
	    {
		get
		{
		    return _operator;
		}
		set
		{
		    _operator = value;
		}
	    }
	    private string _operator;
	    /// <summary>
	    /// Tipo di soggetto: P=persona fisica D=Ditta individuale S=Società I=Società individuale A=Associazione E=Ente
	    /// Codice fiscale del soggetto
	    /// </summary>
	    public string CustomerSubjectTypeAndCode
	    {
		get
		{
		    return _customerSubjectTypeAndCode;
		}
		set
		{
		    _customerSubjectTypeAndCode = value;
		}
	    }
	    /// <summary>
	    /// Tipo di soggetto: P=persona fisica D=Ditta individuale S=Società I=Società individuale A=Associazione E=Ente
	    /// Codice fiscale del soggetto
	    /// </summary>
	    private string _customerSubjectTypeAndCode;
	    /// <summary>
	    /// Tipo di soggetto: P=persona fisica D=Ditta individuale S=Società I=Società individuale A=Associazione E=Ente
	    /// Codice fiscale del soggetto
	    /// </summary>
	    public const string PROP_CustomerSubjectTypeAndCode = "CustomerSubjectTypeAndCode";

	    public string IISubjectTypeAndCode
	    {
		get
		{
		    return _invoiceIssuerSubjectTypeAndCode;
		}
		set
		{
		    _invoiceIssuerSubjectTypeAndCode = value;
		}
	    }
	    private string _invoiceIssuerSubjectTypeAndCode;
	    public const string PROP_OperatorDescription = "OperatorDescription";
	    /// <summary>
	    /// nome e cognome dell'operatore (fac-simile)
	    /// </summary>
	    public string OperatorDescription
	    {
		get
		{
		    return _description;
		}
		set
		{
		    _description = value;
		}
	    }
	    private string _description;
	    /// <summary>
	    /// The constant's name is spelled differently, but its value is the exact property name
	    /// IISubjectTypeAndCode.
	    /// </summary>
	    public const string PROP_IISbjectTypeAndCode = "IISubjectTypeAndCode";
		  
	    public const string PROP_Status = "Status";
	    public StatusEnum Status
	    {
		get
		{
		    return _status;
		}
		set
		{
		    _status = value;
		}
	    }
	    private StatusEnum _status;

	    public override string ToString()
	    {
		StringBuilder sb = new StringBuilder();
		sb.Append(IISubjectTypeAndCode + "-" + CustomerSubjectTypeAndCode + "-" + Operator + "-");
		return sb.ToString();
	    }

	    /// <summary>
	    /// Virtual so that TemplateOperator can override it. The copy is deep, and its static type
	    /// is the runtime type of this object.
	    /// </summary>
	    public virtual object Clone()
	    {
		System.Runtime.Serialization.Formatters.Binary.BinaryFormatter BinFormat = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
		System.IO.MemoryStream MemStream = new System.IO.MemoryStream();
		BinFormat.Serialize(MemStream, this);
		MemStream.Flush();
		MemStream.Position = 0;
		return BinFormat.Deserialize(MemStream);
	    }
	}
	#endregion

	#region Proprietà
	/// <summary>
	/// Codice identificativo sul db CosmoFD
	/// </summary>
	public int Id
	{
	    get
	    {
		return _id;
	    }
	    set
	    {
		_id = value;
	    }
	}
	private int _id;

	public string IdStudio
	{
	    get
	    {
		return _idstudio;
	    }
	    set
	    {
		_idstudio = value;
	    }
	}
	private string _idstudio;

	public StatusEnum Status
	{
	    get
	    {
		return _status;
	    }
	    set
	    {
		_status = value;
	    }
	}
	private StatusEnum _status;

	#endregion

	/// <summary>
	/// Created with the object and exposed without a setter. Both methods that loop over it cast
	/// each entry to Detail, so any other type throws InvalidCastException.
	/// </summary>
	private ArrayList _details = new ArrayList();
	public ArrayList Details
	{
	    get
	    {
		return _details;
	    }
	}
	/// <summary>
	/// A detail is replaced only by one with a strictly lower value, so on a tie the first detail
	/// wins. For example, detail A with no keys gives operatorUsername (4). A later detail B that
	/// matches the customer gives customer (3) and replaces A. The method returns a clone tagged
	/// with its match type, leaving the stored details unchanged, or null if nothing matches.
	/// </summary>
	public Detail DefinitionCompareMethod(string iiSubjectTypeAndCode, string customerSubjectTypeAndCode)
	{
	    Detail ris = null;
	    CompareDefinitionEnum cde;
	    foreach (Detail d in _details)
	    {
		cde = d.DefinitionCompareMethod(iiSubjectTypeAndCode, customerSubjectTypeAndCode);
		if (cde != CompareDefinitionEnum.different && cde != CompareDefinitionEnum.invaliddata)
		{
		    if (ris != null)
		    {
			if ((int)cde < (int)ris.CompareDefinition)
			{
			    ris = (Detail)d.Clone();
			    ris.CompareDefinition = cde;
			}
		    }
		    else
		    {
			ris = (Detail)d.Clone();
			ris.CompareDefinition = cde;
		    }
		}
	    }
	    return ris;
	}

	/// <summary>
	/// Costruttore
	/// </summary>
	public TemplateOperatorForStruct()
	{ }


	public override string ToString()
	{
	    StringBuilder sb = new StringBuilder();
	    // _idmodello, _idattivita and _idlavoro are not declared in this class, so they come from
	    // the base class.
	    sb.Append("[" + _idmodello + "," + _idattivita.ToString() + "," + _idlavoro.ToString() + "]");
	    int i = 1;
	    foreach (TemplateOperatorForStruct.Detail de in _details)
	    {
		// Details are numbered from 1 in list order.
		sb.Append("(" + i.ToString() + ") " + de.ToString());
		i++;
	    }
	    return sb.ToString();
	}

	public override object Clone()
	{
	    System.Runtime.Serialization.Formatters.Binary.BinaryFormatter BinFormat = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
	    System.IO.MemoryStream MemStream = new System.IO.MemoryStream();
	    BinFormat.Serialize(MemStream, this);
	    MemStream.Flush();
	    MemStream.Position = 0;
	    // The deep copy includes every Detail in the list, and each of those is copied too.
	    return BinFormat.Deserialize(MemStream);
	}

	/// <summary>
	/// Makes a full deep copy, details included, and then empties the copy's list. The copy keeps
	/// every field of the master, including those from the base class.
	/// </summary>
	public TemplateOperatorForStruct CloneNoDetails()
	{
	    TemplateOperatorForStruct res = (TemplateOperatorForStruct)Clone();
	    res.Details.Clear();
	    return res;
	}

    }
}
