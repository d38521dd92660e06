/*
 * Lifecycle of a partially deleted entity, in the order active, locked, removed. active has the
 * value 0, so a default-initialized status reads as active.
 */
namespace VALLAREX.Cosmo.Interop
{
  /// <summary>
  /// Stato di cancellazione parziale di una entita: 
  /// active: stato attivo 
  /// locked: parzialmente cancellato: le entità cancellate non devono più apparire nelle normali query ma per un periodo 
  /// remove: possono ancora essere referenziante nello studio. Dopo che sono state rimosse le referenze nello studio
  /// diventano cancellabili
  /// </summary>
  public enum EntityLockStatusEnum
  {
    active,
    locked,
    removed
  }
}
