/*
 * Criteria for a paged client query: sort fields and sort directions as ArrayLists, filter codes,
 * and read flags. It is ICloneable and also extends ISubjectQuery.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
  public interface IAnagraficaClientePagedQry : ICloneable, ISubjectQuery
  {
    System.Collections.ArrayList CampiOrderBy { get; set; }
    System.Collections.ArrayList DirOrderBy { get; set; }
    string CodSoggettoFatturante { get; set; }
    string CodTitolareCR { get; set; }
    int Id { get; set; }
    bool isDeleted { get; set; }
    bool isEnded { get; set; }
    bool ReadOnlyId { get; set; }
    bool ReadLinkedMasterData { get; set; }
    string SubjectTypeDetail { get; set; }

    /// <summary>
    /// The list has no setter, so callers fill the returned list rather than replacing it.
    /// </summary>
    System.Collections.ArrayList SubjectTypeAndCodeList { get;  }
  }

  
}
