/*
 * Kind of entity that holds a document. undefined is the last member, so the default value 0 is
 * modelloVallarex, not undefined.
 */
namespace VALLAREX.Cosmo.Interop
{
  public enum DocumentContainerTypeEnum {modelloVallarex,
    modello,
    pratica, 
    modelloContratto,
    contratto,
    pendingitem,
    undefined}
}
