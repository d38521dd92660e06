/*
 * Lookup contract for prestazioni and their indexes. GetPrestPar and GetPrestParEx take a studio,
 * an operator and a query object; the second uses its own query type and returns the complete
 * list. GetTipoPrestazione takes a list of type codes, and GetTipoPrestazioniRaggruppamento takes
 * a grouping enum. Index data comes in three shapes: GetPrestIndexes returns the criteria,
 * GetPrestIndexCombo returns key-value items for a combo box, and GetPrestIndexDesc maps the index
 * values passed in to descriptions. A caller typically picks an index key from the first two and
 * then asks GetPrestIndexDesc for its values.
 */
using System.Collections;
using System.Collections.Generic;

namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Most results are untyped ArrayList or Hashtable, so callers cast the entries themselves;
    /// only GetTipoPrestazione uses generic lists. GetTipoPrestazioniRaggruppamento,
    /// GetPrestIndexes and GetPrestIndexCombo take no studio or operator, unlike the query methods,
    /// so a caller needs no session data to call them.
    /// </summary>
    public interface IServiceCodes
    {
        /// <summary>
        /// Legge il file delle prestazioni o il database per caricare le prestazioni. Note : GetPrest ora torna
        /// 2 risultati (PrestazioneList e PrestazioneExtraList)
        /// </summary>
        /// <param name="pIdStudio">Id Studio</param>
        /// <param name="pOperatorCode">Codice connesso</param>
        /// <param name="pQry">Campi su cui effettuare la query</param>
        /// <returns>Lista di Prestazioni + eventuali extra</returns>
        PrestazioneList GetPrestPar(string pIdStudio, string pOperatorCode,
            PrestazioneQry pQry);

        /// <summary>
        /// Legge il file delle prestazioni o il database per caricare le prestazioni
        /// </summary>
        /// <param name="pIdStudio">Studio di riferimento</param>
        /// <param name="pOperatorCode">Operatore connesso</param>
        /// <param name="pQry">Condizioni di ricerca</param>
        /// <returns>Lista prestazioni complete</returns>
        PrestazioneCompleteList GetPrestParEx(string pIdStudio, string pOperatorCode,
            PrestazioneCompleteQry pQry);

        /// <summary>
        /// Legge il file delle prestazioni o il database per caricare le prestazioni
        /// </summary>
        /// <param name="pRaggruppamento">Tipo</param>
        /// <returns>Lista Prestazioni</returns>
        TipoPrestazioneList GetTipoPrestazioniRaggruppamento(
            TipoPrestazioniRaggruppamentoEnum pRaggruppamento);

        /// <summary>
        /// Ritorna la lista dei Criteri
        /// </summary>
        /// <returns>ArrayList di criteri</returns>
        ArrayList GetPrestIndexes();

        /// <summary>
        /// Ritorna la lista degli indici nella forma chiave valore. Restituisce una
        /// ArrayList di ComboBoxItem.
        /// </summary>
        /// <returns>La lista prestazioni index nella forma DropDown.Items</returns>
        ArrayList GetPrestIndexCombo();

        /// <summary>
        /// Ritorna le descrizioni dei criteri passandogli i valori del'indice come
        /// chiave
        /// </summary>
        /// <param name="pIdStudio">Id dello studio</param>
        /// <param name="pOperatore">Operatore</param>
        /// <param name="pPrestIndexKey">Chiave del PrestIndex</param>
        /// <param name="pPrestIndexValueList">chiavi</param>
        /// <returns>La lista prestazioni index descrizioni</returns>
        Hashtable GetPrestIndexDesc(string pIdStudio, string pOperatore,
            string pPrestIndexKey, ArrayList pPrestIndexValueList);

        /// <summary>
        /// Legge tutti i tipi di prestazioni dalla PTM, popola un oggetto di tipo 
        /// TipoPrestazione e lo restituisce alla funzione di chiamata
        /// </summary>
        /// <param name="pTypeList">Il tipo delle prestazioni</param>
        /// <returns>Un oggetto di tipo TipoPrestazione contenete una lista di tutti 
        /// i tipi delle prestazioni</returns>
        List<TipoPrestazione> GetTipoPrestazione(List<string> pTypeList);
    }
}
