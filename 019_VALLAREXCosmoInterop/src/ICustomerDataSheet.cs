/*
 * Customer data sheet import contract for billing plugins. A content list becomes a command file
 * through CustomerDataSheetPrepareCmdFile, or is imported through CustomerDataSheetExecImport or
 * AdempimentiImport. Each of these returns a phase result with per-section tables and a result
 * code. An import can leave the processing lock held, and CustomerDataSheetRemoveElabLock clears
 * it explicitly. CustomerDataSheetSectionMap names the tables a section writes, and
 * CustomerDataSheetImportProcessTypeIsGlobal tells whether an import rebuilds the sections or adds
 * to the existing data.
 */
using System.Collections.Generic;
using System.Collections;

namespace VALLAREX.Cosmo.Interop
{
  /// <summary>
  /// This is one of the contracts combined into IBPointDataManager, so every billing plugin
  /// implements it.
  /// </summary>
  public interface ICustomerDataSheet
  {
    /// <summary>
    /// Export della scheda cliente in forma di comandi da eseguire successivamente
    /// </summary>
    /// <param name="pIdStudio"></param>
    /// <param name="pOperatorUsername"></param>
    /// <param name="fileContent"></param>
    /// <returns></returns>
    ICustomerDataSheetExtractPhaseResult CustomerDataSheetPrepareCmdFile(
      string pIdStudio
      , string pOperatorUsername
      , ArrayList fileContent);

    /// <summary>
    /// Takes the same content list as the prepare step, plus a SubjectTypeHelper and import
    /// parameters. It returns the same result type, so callers can handle both phases the same way.
    /// </summary>
    ICustomerDataSheetExtractPhaseResult CustomerDataSheetExecImport(
       string pIdStudio, string pOperatorUsername
      , ArrayList fileContent, SubjectTypeHelper sthelper, CustomerDataSheetImportParam par);

    /// <summary>
    /// La componente di import nel corso dell'operazione può lasciare bloccata la risorsa di Elaborazione per mancato processamento fino in fondo da parte dell'interfaccia utente
    /// In questo caso si risolve effettuando un'operazione esplicita per consentire la rimozione del lock.
    /// </summary>
    /// <param name="pIdStudio"></param>
    /// <param name="pOperatorUsername"></param>
    /// <param name="pParam"></param>
    void CustomerDataSheetRemoveElabLock(
       string pIdStudio
      , string pOperatorUsername
      , CustomerDataSheetRemoveElabLockParams pParam);

    /// <summary>
    /// 0 se non implementata
    /// 1 se implementata in chiaro
    /// 2 se dipendente dal superamento delle date limite     
    /// </summary>
    /// <returns></returns>
    int CustomerDataSheetAvailability(string section, out string message);

    /// <summary>
    /// Same signature and result type as CustomerDataSheetExecImport, applied to adempimenti
    /// content.
    /// </summary>
    ICustomerDataSheetExtractPhaseResult AdempimentiImport(
       string pIdStudio, string pOperatorUsername
      , ArrayList fileContent, SubjectTypeHelper sthelper, CustomerDataSheetImportParam par);

    /// <summary>
    /// Identifica il tipo di processo di import. Locale o Globale. Globale indica la capacità dell'applicativo di rigenerare 
    /// tutti i dati a partire dal set di informazioni fornito dall'interfaccia. In passato tutte le integrazioni LOCALI operavano
    /// come differenziali. Cioè in incremento rispetto ai dati già presenti in COBOL. Attualmente per il cobol (il primo adottante)
    /// l'egine import schede cliente effettua un clear delle sezioni dai dati COBOL a favore di una nuova completa imposrtazione.
    /// Lo stesso avviene per sanari (eccezione per telefoni mail e pec)
    /// Per le nuove implementazioni da qui in poi verificare che cosa è meglio utilizzare
    /// </summary>
    /// <returns></returns>
    bool CustomerDataSheetImportProcessTypeIsGlobal();
    
    /// <summary>
    /// Ritorna la lista delle tabelle dove sono importabili i dati della sezione indicata
    /// E' il metodo di riferimento per la configurazione delle sezioni importate nelle sezioni ber PREVIEW e per la
    /// configurazione delle informazioni di sintesi da ritornare per la cancellazione delle sezioni nell'ambito dell'ereditato (CLEANNMINATE)
    /// 
    /// attenersi al nome completo di tabella sql come NomeSchema.NomeTabella es. schema.tabella
    /// comprese quote
    /// </summary>
    /// <param name="section"></param>
    /// <returns></returns>
    List<string> CustomerDataSheetSectionMap(string section);
  }
}
