namespace VALLAREX.Cosmo.Interop {

using System;

/// <summary>
/// Criteri di ricerca per i dati di un'anagrafica
/// </summary>
[Serializable]
public class DataUpdateFactQry : ValidityQry
{
    /// <summary>
    /// Attributo dei dati da selezionare
    /// </summary>
    public enum DataAttributeEnum
    {
        all = 0,
        current = 1,
        closed = 2,
        root = 3
    };

    private String _subjectTypeAndCode;
    /// <summary>
    /// Campo che identifica anagrafica
    /// </summary>
    public String SubjectTypeAndCode { get { return _subjectTypeAndCode; } set { _subjectTypeAndCode = value; } }

    /// <summary>
    /// Default is all, the enum's zero, so no attribute filter applies unless one is set.
    /// </summary>
    private DataAttributeEnum _dataAttribute;
    /// <summary>
    /// Attributo dei dati richiesti
    /// </summary>
    public DataAttributeEnum DataAttribute { get { return _dataAttribute; } set { _dataAttribute = value; } }

    /// <summary>
    /// All validity criteria come from the base query with its defaults.
    /// </summary>
    public DataUpdateFactQry() : base() {}
}
}
