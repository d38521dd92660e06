namespace VALLAREX.Cosmo.Interop {

using System;

/// <summary>
/// Classe di definizione dei dettagli di una tipologia di anagrafica
/// </summary>
[Serializable]
public class MasterDataSubjectType
{
    /// <summary>
    /// Compared as a string against the subject type value.
    /// </summary>
    private String _physicalPerson;
    /// <summary>
    /// Indica il valore di tipo_prod corrispondente a persona fisica
    /// </summary>
    public String PhysicalPerson { get { return _physicalPerson; } set { _physicalPerson = value; } }
}
}
