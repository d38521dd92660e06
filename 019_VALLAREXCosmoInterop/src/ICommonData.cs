/*
 * Shared read access: master data looked up by code and type, and contacts filtered by an
 * AddressQry.
 */
using System.Collections.Generic;

namespace VALLAREX.Cosmo.Interop
{
  public interface ICommonData
  {
    MasterDataList ReadAnag(string pAnagCode, string pAnagType, string pIStudio, string pOperator);

    IList<Contact> GetContacts(string pIdStudio, AddressQry pQry);
  }
}
