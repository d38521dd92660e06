/*
 * Decimal mapper whose read may return null to represent an empty value.
 */
namespace VALLAREX.Cosmo.Interop
{
  /// <summary>
  /// summary description for IDecimalNullableNumberMapper.
  /// </summary>
  public interface IDecimalNullableNumberMapper : IDecimalNumberMapper
  {
    decimal? GetDecimalValue();
  }
}
