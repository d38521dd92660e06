/*
 * Nullable decimal mapper that also accepts a value as a nullable numerator with a non-null
 * denominator.
 */
namespace VALLAREX.Cosmo.Interop
{
  /// <summary>
  /// summary description for IDecimalQuantityMapper.
  /// </summary>
  public interface IDecimalQuantityMapper : IDecimalNullableNumberMapper
  {   
    void SetValue(decimal? pNum, decimal pDen);
    void SetValueSilent(decimal? pNum, decimal pDen);
  }  
}
