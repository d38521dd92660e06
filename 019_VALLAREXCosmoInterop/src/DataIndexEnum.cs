/*
 * Keys for stored data items, grouped by prefix: invoice issuer, master data, address, locality,
 * province and country. IDataAttributes.GetDataAttribute takes one of these keys and returns its
 * metadata. Members take implicit values from 0 upward, so inserting a member shifts the numbers
 * of every member after it.
 */
namespace VALLAREX.Cosmo.Interop
{
  /// <summary>
  /// Questa enum identifica i tipi di informazioni archiviate all'interno cosmo studio e da associare e recuperare nell'ambito di specifici dati
  /// </summary>
  public enum DataIndexEnum
  {
    invoiceIssuerCode,
    invoiceIssuerRegImp,
    invoiceIssuerRea,
    invoiceissuerCapSoc,
    invoiceissuerMinimoFatturabile,
    masterdatadenom,
    masterdatadenom2,
    masterdataName,
    masterdataSurname,
    masterdataSign,
    addressPlaceType,
    addressEmail,
    addressNumber,
    addressAddress,
    addressPhoneNumber,
    addressPhoneIntPref,
    addressPhoneNatPref,
    locName,
    locZipCode,
    provName,
    provSigla,
    countryName
  }
}
