/*
 * Base contract for UI control mappers; it carries only an Enabled flag and is extended by the
 * decimal number mappers.
 */
namespace VALLAREX.Cosmo.Interop
{
  public interface IControlMapper
  {
    bool Enabled { get; set; }
  }
}
