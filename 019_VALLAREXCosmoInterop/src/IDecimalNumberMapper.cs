/*
 * Common decimal control contract: read-only and error flags, plain and silent value setters, a
 * modified flag, and a switch to display the value as empty.
 */
namespace VALLAREX.Cosmo.Interop
{
  public interface IDecimalNumberMapper:IControlMapper
  {
    bool ReadOnly { get; set; }

    void SetValue(decimal value);
    void SetValueSilent(decimal value);

    bool IsValueModified { get; }

    void DisplayAsEmpty(bool value);

    bool ErrorStatus { get; set; }
  }
}
