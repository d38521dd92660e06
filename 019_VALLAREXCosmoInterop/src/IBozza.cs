/*
 * Draft contracts. IBozzaBase holds the year, number, creation date, description and studio of a
 * draft. IBozza adds the linked practice and contract ids, the fee types, SoggettoFatturante, Tcr,
 * client id and state. Separate shapes cover a placeholder with a nullable Id and a list of sort
 * fields.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
  public interface IBozza : IBozzaBase
  {

    int? PraticaId { get; set; }

    string PraticaDesc { get; set; }

    int? ContrattoId { get; set; }
    
    string PraticaTipoOnorario { get; set; }

     string ContrattoTipoOnorario { get; set; }

     string SoggettoFatturante { get; set; }

     string SoggettoFatturanteDesc { get; set; }

     string TcrDesc { get; set; }

     string Tcr { get; set; }

     string ClienteId { get; set; }

     string Stato { get; set; }

     /// <summary>
     /// Read-only here, so the reference kind cannot be set through this interface.
     /// </summary>
     BozzaElab.EntityReferenceEnum EntityReference { get; }
  }

  public interface IBozzaBase
  {
    int Anno { get; set; }
    int Nr { get; set; }
    DateTime? DataCreazione { get; set; }
    string Descrizione { get; set; }
    string IdStudio { get; set; }
  }

  public interface IBozzaElabPlaceholder
  {

    bool PlaceHolder { get; set; }
    int? Id { get; set; }
  }
  public interface IBozzaQuerySort
  {
    System.Collections.ArrayList SortFieldList { get; }
    
  }
}
