/*
 * Kinds of contact address. undefined is 0, and All, Custom and Other sit beside the three
 * concrete address kinds.
 */
namespace VALLAREX.Cosmo.Interop
{
  public enum ContactType
  {
    undefined = 0,
    LegalRegisteredHeadquartersOrMainAddress = 1,
    FiscalAddress = 2,
    OperationalHeadquartersOrAdditionalAddress = 3,
    All = 4,
    Custom = 5,
    Other = 6
  }
}
