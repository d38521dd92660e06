/*
 * Outcome of one data sheet phase: the section results, an overall result code, and the generated
 * command text when the phase produces commands. Extended properties come from IExtendedProps.
 */
using System.Collections.Generic;

namespace VALLAREX.Cosmo.Interop
{
  public interface ICustomerDataSheetExtractPhaseResult : VALLAREX.Cosmo.Interop.IExtendedProps
  {

    /// <summary>
    /// Lista di tabelle di risultati ciascuna con indicazione del titolo 
    /// </summary>
    List<ICustomerDataSheetExtractResult> Results { get; }

    /// <summary>
    /// Codice di risultato: negativo in caso di errore. 
    /// </summary>
    int ResultCode { get; }

    /// <summary>
    /// Comandi generati in caso di azione fase di import - notifica
    /// </summary>
    string CommandFile { get; }

    

  }
}
