namespace VALLAREX.Cosmo.Interop {
using System;

/// <summary>
/// Criteri di ricerca per dati
/// </summary>
[Serializable]
public class DataUpdateFactGroupQry
{
    private DataUpdateFactElement.DataTypeEnum _dataType;
    
    /// <summary>
    /// Imposta il dataype richiesto, undefined li prende tutti
    /// </summary>
    public DataUpdateFactElement.DataTypeEnum DataType { get { return _dataType; } set { _dataType = value; } }

    /// <summary>
    /// Off by default: linked masterdata is not loaded unless requested.
    /// </summary>
    private bool _loadLinkedMd = false;

    /// <summary>
    /// Se true, carica i masterdata anche dai valori collegati
    /// </summary>
    public bool LoadLinkedMasterData { get { return _loadLinkedMd; } set { _loadLinkedMd = value; } }

    private NullableDatetime _dateAt = new NullableDatetime();

    /// <summary>
    /// Data puntuale per cui cercare i dati, se valorizzata, verrà effettuata la ricerca sul 
    /// periodo di validità (fromdate-todate) e verrà fornito, all'interno del gruppo, il dato puntuale per la data
    /// </summary>
    public DateTime? DateAt
    {
        get { return _dateAt.Get(); }
        set { _dateAt.Set(value); }
    }

    /// <summary>
    /// Default value is fromOldToNew, the enum's zero.
    /// </summary>
    private DataUpdateFactList.SortDirectionEnum _sortDirection;
    /// <summary>
    /// E' la direzione di ordinamento dei dati dell'elenco, decrescente (dal più recente al più vecchio)
    /// o crescente (dal più vecchio al più recente)
    /// </summary>
    public DataUpdateFactList.SortDirectionEnum SortDirection { get { return _sortDirection; } set { _sortDirection = value; } }

    /// <summary>
    /// Ctor
    /// </summary>
	public DataUpdateFactGroupQry() 
	{
	    // A new query defaults to the current moment, so lookups are point-in-time unless DateAt
	    // is set to null explicitly.
	    _dateAt.Set(DateTime.Now);
	}

    private AddressTypeQry _addressType;
    /// <summary>
    /// Indica quali tipi di indirizzo considerare per il recupero
    /// </summary>
    public AddressTypeQry AddressType { get { return _addressType; } set { _addressType = value; } }

    private String _subjectTypeAndCode;
    /// <summary>
    /// Campo che identifica anagrafica
    /// Es. PE_000200 => Per le persone fisiche è il campo id partecipante studio
    /// </summary>
    public String SubjectTypeAndCode
    {
        get { return _subjectTypeAndCode; }
        set { _subjectTypeAndCode = value; }
    }
}
}
