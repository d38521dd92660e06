/*
 * Customer lookups built on ICommonData: a query returning Customers, a paged DataTable search,
 * and the registered-office contact data for one subject. The paged search takes its CFindAnag by
 * ref, so the implementation can replace the caller's search object.
 */
using System.Data;


namespace VALLAREX.Cosmo.Interop
{
  public interface ICustomerInfo : ICommonData
  {
    Customers GetCustomers(CustomerQuery customerQuery);

    /// <summary>
    /// Metodo per ottenere lista di anagrafiche paginata. Usato da ClientGridPagesService di cosmo2
    /// </summary>
    /// <param name="ParamSearch"></param>
    /// <returns></returns>
    DataTable GetAnagByPage(ref CFindAnag ParamSearch);

    /// <summary>
    /// restituisce tutti i campi delle informazioni di sede e email della sede legale
    /// </summary>
    /// <param name="pIdStudio"></param>
    /// <param name="pAnagTypeAndCode"></param>
    /// <returns></returns>
    ContactDataTable ReadDatiSedeLegale(string pIdStudio, string pAnagTypeAndCode);
  }
}
