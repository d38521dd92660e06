using System;

namespace VALLAREX.Cosmo.Interop
{
/// <summary>
/// Contiene i dati relativi ad una chiusura di un periodo
/// </summary>
[Serializable]
public class DataUpdateFactAction
{
    public enum ActionEnum
    {
        /// <summary>
        /// Zero value, so a new action carries no operation until Action is set.
        /// </summary>
        undefined=0, 
        /// <summary>
        /// Elimina un periodo (dataefine impostata alla data di inizio)
        /// </summary>
        delete=1,
        /// <summary>
        /// Ripristina un periodo (dataefine azzerata)
        /// </summary>
        restore=2
    };
    
    /// <summary>
    /// The element is held by reference, not copied.
    /// </summary>
    private DataUpdateFactElement _dataUpdateFact;

    /// <summary>
    /// Elemento da aggiornare
    /// </summary>
    public DataUpdateFactElement DataUpdateFact { get { return _dataUpdateFact; } set { _dataUpdateFact = value; } }

    private ActionEnum _action;

    /// <summary>
    /// Azione da eseguire
    /// </summary>
    public ActionEnum Action { get { return _action; } set { _action = value; } }

}
}
