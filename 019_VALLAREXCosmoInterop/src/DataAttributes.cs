/*
 * Builds, once per instance, a Hashtable from data index to ItemDataAttribute for invoice-issuer,
 * master-data, address and location fields, then serves lookups from it. Unlike the factory in
 * DataAttribute, repeated lookups of the same index on one instance return the same object.
 */
using System;
using System.Collections;

namespace VALLAREX.Cosmo.Interop
{
  /// <summary>
  /// DataAttributes
  /// </summary>
  [Serializable]
  public class DataAttributes : IDataAttributes
  {
    #region constant

		/// <summary>
		/// Maximum lengths passed to ItemDataAttributeAlpha for fields that have no dedicated
		/// attribute class.
		/// </summary>
		public const int DataAttributeMasterDataDenom2_maxL = 50;

    public const int DataAttributeInvoiceIssuerRegimp_maxL = 19;

    #endregion
    
    #region variable

    /// <summary>
    /// Keyed by the data index enum value and filled only by the constructor.
    /// </summary>
    Hashtable _itemdata;
    #endregion

    #region constructor

    public DataAttributes(GlobalPreferencesAncCapabilitiesSettings pGlobalPref)
    {
      this._itemdata = new Hashtable();

      // The customer code length comes from the global preferences when MaxLength is set, falling
      // back to 39 when it is null; e.g. MaxLength 20 gives an alpha attribute of 20.
      int byteCount = pGlobalPref.DataItemCustomerCode.MaxLength != null ? (int)pGlobalPref.DataItemCustomerCode.MaxLength : 39;
      // Hashtable.Add throws on a duplicate key, so each index may be registered only once here or
      // construction fails.
      this._itemdata.Add(DataIndexEnum.invoiceIssuerCode, new ItemDataAttributeAlpha(byteCount));
      this._itemdata.Add(DataIndexEnum.invoiceIssuerRegImp, new ItemDataAttributeAlpha(DataAttributeInvoiceIssuerRegimp_maxL));
      this._itemdata.Add(DataIndexEnum.invoiceIssuerRea, new DataAttributeInvoiceIssuerRea());
      this._itemdata.Add(DataIndexEnum.invoiceissuerCapSoc, new DataAttributeInvoiceissuerCapSoc());
      this._itemdata.Add(DataIndexEnum.invoiceissuerMinimoFatturabile, new DataAttributeInvoiceissuerMinimoFatturabile());

      this._itemdata.Add(DataIndexEnum.masterdatadenom, new DataAttributeMasterDataDenom());
      this._itemdata.Add(DataIndexEnum.masterdatadenom2, new ItemDataAttributeAlpha(DataAttributeMasterDataDenom2_maxL));
      this._itemdata.Add(DataIndexEnum.masterdataName, new DataAttributeMasterDataName());
      this._itemdata.Add(DataIndexEnum.masterdataSurname, new DataAttributeMasterDataSurname());
      this._itemdata.Add(DataIndexEnum.masterdataSign, new DataAttributeMasterDataSign());
      this._itemdata.Add(DataIndexEnum.addressPlaceType, new DataAttributeAddressPlaceType());
      this._itemdata.Add(DataIndexEnum.addressEmail, new DataAttributeAddressEmail());
      this._itemdata.Add(DataIndexEnum.addressNumber, new DataAttributeAddressNumber());
      this._itemdata.Add(DataIndexEnum.addressAddress, new DataAttributeAddressAddress());

      this._itemdata.Add(DataIndexEnum.addressPhoneNumber, new DataAttributeAddressPhoneNumber());
      this._itemdata.Add(DataIndexEnum.addressPhoneIntPref, new DataAttributeAddressPhoneIntPref());
      this._itemdata.Add(DataIndexEnum.addressPhoneNatPref, new DataAttributeAddressPhoneNatPref());
      this._itemdata.Add(DataIndexEnum.locZipCode, new DataAttributeLocZipCode());
      this._itemdata.Add(DataIndexEnum.locName, new DataAttributeLocName());
      this._itemdata.Add(DataIndexEnum.provName, new DataAttributeProvName());
      this._itemdata.Add(DataIndexEnum.provSigla, new DataAttributeProvSigla());
      this._itemdata.Add(DataIndexEnum.countryName, new DataAttributeCountryName());
    }

    #endregion

    #region IDataAttribute member

    public ItemDataAttribute GetDataAttribute(DataIndexEnum pDataIndex)
    {
      ItemDataAttribute att = null;
      // An index that was never registered yields null rather than an exception, so callers must
      // check the result.
      if (this._itemdata.ContainsKey(pDataIndex))
      {
        att = (ItemDataAttribute)this._itemdata[pDataIndex];
      }
      else
      {
        att = null;
        if (att != null) this._itemdata.Add(pDataIndex, att);
      }

      return att;
    }

    #endregion

  }
}
