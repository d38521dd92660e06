/*
 * Customer identity and naming fields, plus an equality check whose depth is chosen with
 * CustomerCompareEnum.
 */
namespace VALLAREX.Cosmo.Interop
{
  public interface ICustomer
  {
    /// <summary>
    /// Only the reference is read-only; entries are added to the returned Hashtable.
    /// </summary>
    System.Collections.Hashtable ExtendedInfo { get;  }
    bool Selected { get; set; }
    string CustomerCulture { get; set; }
    string Codice { get; set; }
    /// <summary>
    /// Read-only, so the combined subject type and code comes from the implementation and is never
    /// assigned by callers.
    /// </summary>
    string SubjectTypeAndCode { get; }
    string Denominazione { get; set; }
    string Cognome { get; set; }
    string Nome { get; set; }
    string CodFisc { get; set; }
    string PIva { get; set; }
    string TipoSoggetto { get; set; }
    string SubjectTypeDetail { get; set; }
    string RagioneSociale { get; set; }
    int SerialId { get; set; }
    /// <summary>
    /// Metodo per confrontare un soggetto all'atltro.
    /// Template Method.compare == null è passato  => complete
    /// </summary>
    /// <param name="customer"></param>
    /// <param name="compare"></param>
    /// <returns></returns>
    bool IsEqual(ICustomer customer, CustomerCompareEnum compare);
    
  }   
}
