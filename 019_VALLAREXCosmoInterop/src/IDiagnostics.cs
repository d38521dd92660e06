/*
 * Diagnostic check contracts. Each IDiagnosticsObject has a code, a description, a category and a
 * studio id, and it runs through a supplied delegate. IDiagnosticsProvider lists the available
 * objects and runs or fixes all of them, reporting results through an out Hashtable and an overall
 * bool.
 */
using System.Collections;

namespace VALLAREX.Cosmo.Interop
{
  /// <summary>
  /// Singolo oggetto diagnostico
  /// </summary>
  public interface IDiagnosticsObject
  {
    
    /// <summary>
    /// This is the key under which GetDiagnosticsList stores the object.
    /// </summary>
    string Code { get; }
    string Description { get; }
    /// <summary>
    /// Esegue il test o il fix se il metodo fix è stato implementato
    /// </summary>
    /// <returns></returns>
    DiagnosticsResult Run(DiagnosticsDelegateWithStudioId DDelegateWithStudioId);
    
    /// <summary>
    /// Studio al quale è ririferito il fault. Viene compilato dal provider questo
    /// già disponibile a questo livello. Funzionale a DiagnosticsFix
    /// </summary>
    string StudioId { get; set; }
    DiagnosticsCategoryEnum Category { get; }
  }



  /// <summary>
  /// Fornisce tutti e soli i diagnostici disponibili e valutabili nel contesto di studio corrente (nella configurazione
  /// corrente) Nell'ambito di questo insieme è ammissibile l'implementazione del metodo FIX
  /// </summary>
  public interface IDiagnosticsProvider
  {
    /// <summary>
    /// Restituisce la lista dei diagnostici in forma di hashtable (chiave codice diagnostico)
    /// </summary>
    /// <returns></returns>
    Hashtable GetDiagnosticsList();
    
    /// <summary>
    /// Esegue tutti i test restituendo una tabella di risultati segnalando gli errori
    /// </summary>
    /// <returns></returns>
    bool RunAll(out Hashtable resultList);

    /// <summary>
    /// Esegue il fixing di tutti i fault ove possibíle
    /// </summary>
    /// <returns></returns>
    bool FixAll(out Hashtable resultList);

  }
}
