namespace VALLAREX.Cosmo.Interop {

using System;
using VALLAREX.Utils;

/// <summary>
/// Criteri di ricerca per masterdata indirizzi
/// </summary>
[Serializable]
public class MasterDataLinkedQry : ValidityQryAt
{
    private bool _loadLinkedMasterData;

    /// <summary>
    /// Se true, carica i dai collegati se presenti
    /// </summary>
    public bool LoadLinkedMasterData { get { return _loadLinkedMasterData; } set { _loadLinkedMasterData = value; } }

    /// <summary>
    /// Meant to be used with LoadLinkedMasterData false.
    /// </summary>
    private bool _loadLastDefinedLinkedMasterData;
    /// <summary>
    /// Se true, carica il dato collegato più recente del dato collegato indicato. Presuppone LoadLinkedMasterData = false
    /// </summary>
    public bool LoadLastDefinedLinkedMasterData { get { return _loadLastDefinedLinkedMasterData; } set { _loadLastDefinedLinkedMasterData = value; } }

    /// <summary>
    /// Resets only the two load flags; the inherited validity criteria are kept.
    /// </summary>
    public void Clear()
    {
        _loadLinkedMasterData = false;
        _loadLastDefinedLinkedMasterData = false;
    }


}
}
