/*
 * Decimal mapper whose read always yields a value and never null.
 */
namespace VALLAREX.Cosmo.Interop
{
  /// <summary>
  /// summary description for IDecimalNOTNullableNumberMapper.
  /// </summary>
  public interface IDecimalNOTNullableNumberMapper : IDecimalNumberMapper
  {
    decimal GetDecimalValue();
  }
}
