/*
 * Insertion modes with explicit values 0 to 3, so stored numbers stay stable if the members are
 * reordered.
 */
namespace VALLAREX.Cosmo.Interop
{
  public enum EnumInsPratica
  {
    Modello = 0,
    Pratica=1,
    Nuova = 2,
    RContratto = 3
  }
}
