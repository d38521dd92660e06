namespace VALLAREX.Cosmo.Interop {
using System;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;


/// <summary>
/// Criteri di ricerca per masterdata indirizzi
/// </summary>
[Serializable]
public class MasterDataCompQry : MasterDataQry, ISubjectQuery, ICloneable
{
    public MasterDataCompQry () {}
    /// <summary>
    /// Stato del soggetto per query di restrizione
    /// </summary>
    public enum StateEnum
    {
        /// <summary>
        /// Non applica alcuna restrizione
        /// </summary>
        all=0,
        /// <summary>
        /// Seleziona soltanto quelle attive
        /// </summary>
        active=1,
        /// <summary>
        /// Seleziona soltanto le chiuse
        /// </summary>
        closed=2
    };

    /// <summary>
    /// Both read flags default to true, so addresses and linked masterdata are loaded unless
    /// disabled.
    /// </summary>
    private bool _readAddresses = true;

    /// <summary>
    /// Se true, carica gli indirizzi associati ai fiscali
    /// </summary>
    public bool ReadAddress { get { return _readAddresses; } set { _readAddresses = value; } }

    private bool _readLinkedMasterData = true;
    /// <summary>
    /// Se true, recupera anche i dai collegati ai masterdata
    /// </summary>
    public bool ReadLinkedMasterData { get { return _readLinkedMasterData; } set { _readLinkedMasterData = value; } }

    public void InitFromSubjectQuery(ISubjectQuery pQuery)
    {
        if (pQuery != null)
        {
            // A null query leaves every field as it was.
            SubjectQuery.InitFromSubjectQuery(pQuery, this);
        }
    }

    /// <summary>
    /// Separate from the inherited string SubjectType; the two are independent fields.
    /// </summary>
    private MasterDataQry.MasterDataTypeEnum _subjectType;
    /// <summary>
    /// Indica il tipo di soggetto da selezionare.
    /// </summary>
    public MasterDataQry.MasterDataTypeEnum SubjectTypeQry
    { 
        get {return _subjectType;}
        set {_subjectType=value;}
    }

    private SingleFieldQry _code = new SingleFieldQry();
    private SingleFieldQry _fiscalCode = new SingleFieldQry();
    private SingleFieldQry _vatNumber = new SingleFieldQry();
    private SingleFieldQry _name = new SingleFieldQry();
    private SingleFieldQry _surname = new SingleFieldQry();
    private SingleFieldQry _companyName = new SingleFieldQry();
    private SingleFieldQry _denomination = new SingleFieldQry();

    public SingleFieldQry Code { get { return _code; } }
    /// <summary>
    /// Condizione sul codice fiscale
    /// </summary>
    public SingleFieldQry FiscalCode { get { return _fiscalCode;;}  }
    /// <summary>
    /// Condizione sulla partita iva
    /// </summary>
    public SingleFieldQry VatNumber { get { return _vatNumber;}  }

    /// <summary>
    /// Condizione sul campo nome
    /// </summary>
    public SingleFieldQry Name { get { return _name;}  }
    /// <summary>
    /// Condizione sul cognome
    /// </summary>
    public SingleFieldQry Surname { get { return _surname;}  }
    /// <summary>
    /// Condizione sulla derivata da cognome nome
    /// </summary>
    public SingleFieldQry CompanyName { get { return _companyName;}  }
    /// <summary>
    /// Condizione sulla denominazione del condominio
    /// </summary>
    public SingleFieldQry Denomination { get { return _denomination;}  }

    /// <summary>
    /// Se impostato a true, cerca su denominazione e sede
    /// </summary>
    protected bool _fieldConditionSum;
    public bool FieldConditionSum { get { return _fieldConditionSum; } set { _fieldConditionSum = value; } }

    NullableInt _idNaturaGiuridica = new NullableInt();
    /// <summary>
    /// Se valorizzato, filtra le anagrafiche per natura giuridica
    /// </summary>
    public Int32? IdNaturaGiuridica { get { return _idNaturaGiuridica.Get(); } set { _idNaturaGiuridica.Set(value); } }

    /// <summary>
    /// Copia profonda della classe
    /// </summary>
    /// <returns></returns>
    public Object Clone()
    {
        // Deep copy by binary serialization; every object reachable from this query must be
        // serializable, or Serialize throws.
        BinaryFormatter bFormatter = new BinaryFormatter();
        MemoryStream memStream = new MemoryStream();
        bFormatter.Serialize(memStream, this);
        memStream.Flush();
        // The stream is rewound before reading, or Deserialize would start at the end.
        memStream.Position=0;
        return (MasterDataCompQry)bFormatter.Deserialize(memStream);
    }

    /// <summary>
    /// In caso di utilizzo del tipo query personalizzato, quando questo proprietà è valorizzata contiene le informazioni di query
    /// </summary>
    HelpQueryClass _helpQuery;
    public HelpQueryClass HelpQuery { get { return _helpQuery; } set { _helpQuery=value; } }

}
}
