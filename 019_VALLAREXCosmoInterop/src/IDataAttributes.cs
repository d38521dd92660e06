namespace VALLAREX.Cosmo.Interop
{
  /// <summary>
  /// Attributi associabili all'oggetto
  /// </summary>
  public interface IDataAttributes
  {

    /// <summary>
    /// restituisce un metadato
    /// </summary>
    /// <param name="pDataIndex"></param>
    /// <returns></returns>
    ItemDataAttribute GetDataAttribute(DataIndexEnum pDataIndex);

  }
}
