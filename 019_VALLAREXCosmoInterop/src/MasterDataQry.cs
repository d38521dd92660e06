namespace VALLAREX.Cosmo.Interop {

using System;
using System.Collections;

/// <summary>
/// Criteri di ricerca per masterdata indirizzi
/// </summary>
[Serializable]
public class MasterDataQry : ValidityQry
{
    /// <summary>
    /// Specifica il tipo di anagrafica
    /// 0 : non specificato
    /// 1 : intestario, fornitore, collaboratore
    /// 2 : cliente
    /// </summary>
    public enum EntityTypeEnum
    {
        notspecified=0,
        invoiceissuer=1,
        customer=2
    };
    private NullableInt _serialId = new NullableInt();
    /// <summary>
    /// Identificativo univoco applicativo
    /// </summary>
    public Int32? SerialId 
    {
        get {return _serialId.Get();}
        set { _serialId.Set(value); }
    }
    /// <summary>
    /// Filtra l'anagrafica per tipologia soggetto e codice
    /// </summary>
    private String _subjectytpeandcode;
    public String SubjectTypeAndCode { get { return _subjectytpeandcode; } set { _subjectytpeandcode = value; } }
    /// <summary>
    /// Created per instance with no setter; callers fill it directly.
    /// </summary>
    private ArrayList _subjectytpeandcodelist = new ArrayList();
    public ArrayList SubjectTypeAndCodeList { get { return _subjectytpeandcodelist; } }

    /// <summary>
    /// Codice mnemonico specificato dall'utente
    /// </summary>
    private String _mnemoniccode;
    public String MnemonicCode 
    {
        get { return _mnemoniccode; }
        set { _mnemoniccode = value; }
    }
    /// <summary>
    /// Tipo di soggetto, l'enum rappresenta la corrispondenza con il campo 
    /// Questo campo è un riferimento di sola lettura da interrogazione XML
    /// Per la query dei dati, effettuare riferimento   
    /// </summary>
    public enum MasterDataTypeEnum
    {
        all = 0,
        physical = 1,
        legal = 2
    }
    /// <summary>
    /// Tipo di entity
    /// </summary>
    private EntityTypeEnum _entityType;
    public EntityTypeEnum EntityType
    { 
        get {return _entityType;}
        set {_entityType=value;}
    }

    private bool _ignoreCase = false;
    /// <summary>
    /// Se true, ignora differenza fra maiuscole e minuscole nelle query su stringhe
    /// </summary>
    public bool IgnoreCase { set { _ignoreCase = value; }  get { return _ignoreCase; } }
    /// <summary>
    /// Se true, include l'utilizzo
    /// </summary>
    private bool _addUsage = false;
    public bool AddUsage { set { _addUsage = value; } get { return _addUsage; } }

    private String _subjectType;
    /// <summary>
    /// Imposta il tipo di soggetto da caricare
    /// P : Soggetto fisico
    /// L : Soggetto giuridico
    /// Null : tutti
    /// </summary>
    public String SubjectType
    {
        get { return _subjectType; }
        set { _subjectType = value; }
    }
    private String _subjectTypeDetail;
    /// <summary>
    /// Seleziona le sole anagrafiche studio (null o A) oppure quelle titolari
    /// </summary>
    public String SubjectTypeDetail
    {
        get { return _subjectTypeDetail; }
        set { _subjectTypeDetail = value; }
    }

    public enum FilterMasterDataUsageEnum
    {
        all = 0,
        notInvoiceIssuer=1,
        notCustomer=2,
        notUsed=3
    };

    private FilterMasterDataUsageEnum _filterDataUsage;
    /// <summary>
    /// Consente di filtrare in base all'utilizzo delle anagrafiche, se non indicato 
    /// (o impostato a zero) non viene effettuato alcun filtro sui dati
    /// </summary>
    public FilterMasterDataUsageEnum FilterMasterDataUsage { get { return _filterDataUsage; } set { _filterDataUsage = value; } }

    /// <summary>
    /// Valore puntuale dei tipi di masterdata
    /// </summary>
    public static String MasterDataTypeEnumToString(MasterDataTypeEnum pValue)
    {
        // Only physical and legal have codes; all maps to an empty string.
        String ret = String.Empty;
        switch (pValue)
        {
            case MasterDataTypeEnum.physical:
                // The stored codes are reversed from the enum numbers: physical (1) is "2" and
                // legal (2) is "1". Keep both converters in step.
                ret = "2";
                break;
            case MasterDataTypeEnum.legal:
                ret = "1";
                break;
        }
        return ret;
    }
    public static MasterDataTypeEnum MasterDataTypeStringToEnum(String pValue)
    {
        MasterDataTypeEnum ret = MasterDataTypeEnum.all;
        // Null or any unknown code falls back to all.
        switch(pValue)
        {
            case "2": 
                ret = MasterDataTypeEnum.physical;
                break;
            case "1": 
                ret = MasterDataTypeEnum.legal;
                break;
        }
        return ret;
    }
    public static String MasterDataTypeXmlEnum2String(MasterDataTypeEnum pEnum)
    {
        // The XML form is the enum name, separate from the numeric codes above.
        return pEnum.ToString();
    }
    public static MasterDataTypeEnum MasterDataTypeXmlString2Enum(String pValue)
    {
        // Ordinal, case-sensitive comparison; anything else, null included, gives all.
        if (pValue == MasterDataTypeEnum.legal.ToString())
           return MasterDataTypeEnum.legal;
        else
        if (pValue == MasterDataTypeEnum.physical.ToString())
           return MasterDataTypeEnum.physical;
        else
        return MasterDataTypeEnum.all;
    }


    /// <summary>
    /// True by default: distinct codes only unless turned off.
    /// </summary>
    private bool _showDistinctCode = true;
    /// <summary>
    /// Se true, mostra soltanto record con codice univoco
    /// </summary>
    public bool ShowDistinctCode { get { return _showDistinctCode; } set { _showDistinctCode = value; } }

    private SingleFieldQry _description = new SingleFieldQry();
    /// <summary>
    /// Descrizione dell'anagrafica
    /// </summary>
    public SingleFieldQry Description { get { return _description; } }
}


}
