/*
 * Billing plugin operations for cash desks and for the parcellazione data exchange. Each export or
 * import action is paired with a check that returns a ResultItem. Update rows are written to a
 * temporary exchange file by ParcellazioneWriteUpdateFile and turned back into a row list by
 * ParcellazioneReadUpdateFile. Follow-up actions after a conversion run through
 * ParcellazionePostElab, which returns a ResultItemList. A final group of utilities queries,
 * removes and diagnoses the exchange files.
 */
using System.Collections;
using VALLAREX.Cosmo.Interop;

namespace VALLAREX.Cosmo.Interop {
  public interface IBillingApplicationIO {

    /// <summary>
    /// Cash desks are listed per studio and operator; GetDatiCassa narrows the result to one
    /// invoice issuer and one cash desk code.
    /// </summary>
    ArrayList GetCasse(string pIdStudio, string pOperatorCode);
    ArrayList GetDatiCassa(string pIdStudio, string pInvoiceIssuer, string pOperatorCode, string pcodeCassa);
    
    #region Parcellazione

    /// <summary>
    /// Esegue l'export delle parcelle.
    /// </summary>
    /// <param name="pIdStudio"></param>
    /// <param name="pTravasoParcellazione"></param>
    /// <param name="pOptions">Opzioni</param>
    /// <returns>Nome del file salvato.</returns>
    string ExportParcellazione(string pIdStudio, ITravasoParcellazioneExp pTravasoParcellazione
                               , IExportToParcParams pOptions);

    /// <summary>
    /// Verifica se i dati passati sono compatibili con il plugin per l'export.
    /// </summary>
    /// <param name="pIdStudio"></param>
    /// <param name="pTravasoParcellazione"></param>
    /// <returns></returns>
    ResultItem CheckExportParcellazione(string pIdStudio, ITravasoParcellazioneExp pTravasoParcellazione);

    /// <summary>
    /// Verifica se i dati passati sono compatibili con il plugin per l'import.
    /// </summary>
    /// <param name="pIdStudio"></param>
    /// <param name="pTravasoParcellazione"></param>
    /// <returns></returns>
    ResultItem CheckParcellazione(string pIdStudio, ITravasoParcellazioneChk pTravasoParcellazione);

    /// <summary>
    /// Esegue le azioni after-converion richieste dopo la conversione in COSMO con passato in full modalità
    /// </summary>
    /// <param name="pIdStudio"></param>
    /// <param name="pActions"></param>
    /// <returns></returns>
    ResultItemList ParcellazionePostElab(string pIdStudio, PostElabActionList pActions);

    /// <summary>
    /// Decodifica utilizzata per l'export in modalità edit de valori che non
    /// sono stati classificati in modo da poterli recuperare in modo univoco
    /// da COSMO
    /// </summary>
    /// <param name="pCode">Valore del tipo eventualmente normalizzato da COSMO</param>
    /// <param name="pSuppliedDesc">Decodifica associata originale presente in tabella COSMO o inserita dall'utente</param>
    /// <returns></returns>
    string ExportParcellazioneCheckDecode(string pCode, string pSuppliedDesc);


    /// <summary>
    /// Verifica se i dati passati sono convertibili. Esegue già la conversione del file verificandone il contenuto
    /// senza scrivere gli include file ma svuotando le tabella di destinazione cosmo prima di scriverla
    /// </summary>
    /// <param name="pIdStudio"></param>
    /// <param name="pTravasoParcellazione"></param>
    /// <returns></returns>
    ResultItem CheckParcellazioneConvert(string pIdStudio, ITravasoParcellazioneExp pTravasoParcellazione, bool pForceCheck);

    /// <summary>
    /// Salva file temporaneo di import Scambio dati tra cosmo e cobol
    /// </summary>
    /// <param name="pIdStudio"></param>
    /// <param name="pRows"></param>
    /// <returns></returns>
    string ParcellazioneWriteUpdateFile(string pIdStudio, ArrayList pRows);


    /// <summary>
    /// Ritorna una lista delle righe da aggiornare.
    /// OLD  DA FILE SCELTO dall'utente
    /// </summary>
    /// <param name="pIdStudio"></param>
    /// <param name="pText"></param>
    /// <returns></returns>
    ArrayList ParcellazioneReadUpdateFile(string pIdStudio, string pText);

    #region utility per servizi di scambio file dati
    /// <summary>
    /// Untyped query over the exchange files: both the condition and the result are plain objects,
    /// so caller and plugin must agree on their shapes.
    /// </summary>
    object ParcellazioneQueryExchangeFiles(string pIdStudio, object pCondition);
    /// <summary>
    /// Removes the named exchange files on behalf of a user and reports the outcome as a
    /// ResultItemList.
    /// </summary>
    ResultItemList BillingRemoveExchangeFiles(string pIdStudio, string pUsername, ListString files);
    /// <summary>
    /// Runs a named diagnostic command, with its parameters passed in a Hashtable, and returns a
    /// single ResultItem.
    /// </summary>
    ResultItem ParcellazioneDiagnostic(string pIdStudio, string pUsername, string command, System.Collections.Hashtable prms);
    #endregion
    #endregion
  }
}
