namespace VALLAREX.Cosmo.Interop {
using System;
using System.Xml.Serialization;
using System.Collections;
using System.Text;
using VALLAREX.Utils;

/// <summary>
/// Descrive il dettaglio di un periodo di validità
/// </summary>
[Serializable]
public class DataUpdateFactElement : ValidityRange
{
    /// <summary>
    /// Keys into ExtraInfo; the grouping helpers in DataUpdateFactList read the address type and
    /// level under these exact strings, so renaming one silently empties the groups.
    /// </summary>
    public const String KEYEXTRAINFO_ADDRESSTYPE = "addresstype";
    public const String KEYEXTRAINFO_ADDRESSTYPECUSTOM = "addresstypecustom";
    public const String KEYEXTRAINFO_MASTERDATALEVEL = "mdlevel";
    public const String KEYEXTRAINFO_MASTERDATALINKEDCODE = "linkedcode";

    public enum DataTypeEnum
    {
        undefined = 0,
        masterdata = 1,
        address = 2
    };

    public enum DataTypeDetailMasterDataEnum
    {
        main = 0,
        linked = 1
    };

    /// <summary>
    /// Defaults to undefined, which SelectByType and the split helpers never match against address
    /// or masterdata.
    /// </summary>
    private DataTypeEnum _dataType;
    public DataTypeEnum DataType { get { return _dataType; } set { _dataType = value; } }

    private int _serialId;
    public int SerialId { get { return _serialId; } set { _serialId = value; } }

    /// <summary>
    /// Campo che identifica anagrafica
    /// Es. PE_000200 => Per le persone fisiche è il campo id partecipante studio
    /// </summary>
    private String _subjectTypeAndCode; 
    public String SubjectTypeAndCode { get { return _subjectTypeAndCode; } set { _subjectTypeAndCode = value; } }

    /// <summary>
    /// Created per instance and exposed without a setter, so callers always get a non-null table to
    /// add to.
    /// </summary>
    Hashtable _extraInfo = new Hashtable();
    /// <summary>
    /// Informazioni aggiuntive non strutturate
    /// </summary>
    public Hashtable ExtraInfo { get { return _extraInfo; } }
    
    /// <summary>
    /// Attributi del dato
    /// </summary>
    [Serializable]
    public class AttributeClass
    {
        /// <summary>
        /// E' il valore a periodo (non è un valore storico)
        /// </summary>
        public bool Root;
        /// <summary>
        /// E' l'ultimo 
        /// </summary>
        public bool Last;
        /// <summary>
        /// E' chiuso
        /// </summary>
        public bool Closed;
        /// <summary>
        /// E' un valore interno lo storico
        /// </summary>
        public bool Inner {get {return (!Root && !Last);}}
        /// <summary>
        /// Imposta a inner
        /// </summary>
        public void InnerSet() {Root=false; Last=false;}
    }
    /// <summary>
    /// Flags are only meaningful after DataUpdateFactList.SetAttribute has run over the list
    /// holding this element.
    /// </summary>
    AttributeClass _attribute = new AttributeClass();
    public AttributeClass Attribute { get {return _attribute;} }
    
    public DataUpdateFactElement() : base(){}

    public override String ToString()
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("DataType = " + _dataType);
        sb.Append(",");
        // Only the date part is printed; an open-ended bound prints as empty.
        sb.Append("StartDate = " + (StartDate!=null?StartDate.Value.Date.ToString():String.Empty));
        sb.Append(",");
        sb.Append("EndDate = " + (EndDate != null ? EndDate.Value.Date.ToString() : String.Empty));
        return sb.ToString();
    }
} 


}
