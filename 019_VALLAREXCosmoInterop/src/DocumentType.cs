/*
 * Enums that classify documents by base kind, detail kind, kind used in queries, and usage. The
 * undefined members have different values (3, 0 and 4), so a default-initialized field reads as
 * undefined only for DocumentTypeDetailEnum.
 */
namespace VALLAREX.Cosmo.Interop
{
  public enum DocumentTypeEnum
  {
    document = 0,
    template = 1,
    templateVallarex = 2,
    undefined = 3
  }

  /// <summary>
  /// Tipo documento di dettaglio
  /// </summary>
  public enum DocumentTypeDetailEnum
  {
    undefined = 0,
    practice = 1,
    contractletter = 2,
    contractrenewal = 3,
    contract = 4
  }

  public enum DocumentTypeForQueryEnum
  {
    instance = 0,
    templatestudio = 1,
    templatewki = 2,
    template = 3,
    undefined = 4
  }

  public enum DocumentUsageEnum
  {
    intern = 0,
    extenal = 1,
    notspecified = 2
  }
}
