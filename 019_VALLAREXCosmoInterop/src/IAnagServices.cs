/*
 * WCF service contract for client master-data operations. It checks whether a client is used by
 * practices or contracts, undoes a contract renewal, renumbers a client, reads a client as a
 * DataTable, and maps internal ids and usernames to external codes and back. Most operations take
 * the studio id first to scope the work, while ClearContrattoRinnovato and UpdateIdCliente take
 * only numeric ids. Every method is an OperationContract, so changing a signature changes the wire
 * contract that clients depend on.
 */
using System.ServiceModel;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections;
using System.Xml.Serialization;
using System.Data;

using VALLAREX.Cosmo.Interop;
using VALLAREX.Utils;
using VALLAREX.Utils.WCF;

namespace VALLAREX.Cosmo.Interop
{
  /// <summary>
  /// Interfaccia con I metodi disponibili per cosmonet
  /// </summary>
  [ServiceContractAttribute()]
  [VALLAREX.Utils.WCF.UseNetDataContractSerializerAttribute()]
  public interface IAnagServices
  {
    #region ClienteInPratica
    /// <summary>
    /// Metodo per verificare se un cliente è utilizzato all'interno di pratiche,contratti
    /// </summary>
    /// <param name="pIdStudio">Codice dello studio</param>
    /// <param name="pIdCliente">Codice del cliente</param>
    /// <param name="pResp">Codice dell'utente di cui verificare il permesso per vedere le pratiche dove il cliente è referenziato</param>
    /// <returns> true se il cliente è già utilizzato da qualche parte su studioweb
    /// false se non ancora utilizzato </returns>
    [OperationContract]
    bool GetClienteInPratica(string pIdStudio, string pIdCliente, string pResp);
    #endregion

    #region ClearContrattoRinnovato
    /// <summary>
    /// Metodo per "annullare" un rinnovo di contratto. Imposta nel contratto precedente il codice del rappresentante legale come se il contratto non fosse mai stato rinnovato.
    /// </summary>
    /// <param name="pIdContratto">Id del contratto</param>
    /// <returns></returns>
    [OperationContract]
    bool ClearContrattoRinnovato(int pIdContratto);
    #endregion

    #region UpdateIdCliente
    /// <summary>
    /// Metodo per aggiornare il codice di un cliente
    /// </summary>
    /// <param name="pOldId">codice del cliente da cambiare</param>
    /// <param name="pNewId">nuovo codice da assegnare al cliente</param>
    /// <returns></returns>
    [OperationContract]
    bool UpdateIdCliente(int pOldId, int pNewId);  
    #endregion

    #region  GetClienteBL
    
    /// <summary>
    /// Metodo per leggere le informazioni di un cliente da BL Firm
    /// </summary>
    /// <param name="pCodiceAnagrafica">Codice del cliente da leggere</param>
    /// <param name="pIdStudio">Codice dello studio</param>
    /// <returns></returns>
    [OperationContract]
    DataTable GetClienteBL(int pCodiceAnagrafica, string pIdStudio);
    
    
    #endregion




    #region SetResponsabileRigoContratto
    /// <summary>
    /// Assigns a responsible user, given by username, to the contract row identified by the
    /// contract id and the adempimento id.
    /// </summary>
    [OperationContract]
    void SetResponsabileRigoContratto(string pIdStudio, int pIdContratto, int pIdAdempimento, string pUsernameResp);
    #endregion

    #region External Code
    #region Anagrafica
    /// <summary>
    /// Together with GetIdAnagExternal, this forms a pair of inverse lookups scoped to the studio:
    /// numeric id to external code, and external code back to id.
    /// </summary>
    [OperationContract]
    string GetCodiceAnagExternal(string pStudioId, int pId);

    [OperationContract]
    int GetIdAnagExternal(string pStudioId, string pCodice);
    #endregion

    #region Operatore
    /// <summary>
    /// Operator external codes are keyed by username. The update reports success as a bool, and
    /// GetUsernameFromCodExternal resolves the mapping in the other direction.
    /// </summary>
    [OperationContract]
    bool UpdateOperatoreExternal(string pStudioId, string pUsername, string pCodiceExternal);

    [OperationContract]
    string GetCodiceOperatoreExternal(string pStudioId, string pUsername);

    [OperationContract]
    string GetUsernameFromCodExternal(string pStudioId, string pCodiceExternal);
    #endregion

    #region Cliente

    /// <summary>
    /// Clients are keyed here by numeric id, unlike operators, which are keyed by username; this
    /// update returns nothing.
    /// </summary>
    [OperationContract]
    void UpdateClienteExternal(string pStudioId, int pId, string pCodiceExternal);
    #endregion
    #endregion

    #region CosmoNet Autenticazione

    #region CausaliAltIndex
    /// <summary>
    /// Alternate index entries are keyed by studio, tematica code and causale code. Get returns the
    /// matches as a DataTable, while Update and Insert are separate calls, so the caller must
    /// decide which one applies.
    /// </summary>
    [OperationContract]
    DataTable GetCosmoNetCausaliAltIndex(string pIdStudio, string pCodiceTematica, string pCodiceCausale, string pAltIndex);

    [OperationContract]
    void UpdateCausaliAltIndex(string pIdStudio, string pCodiceTematica, string pCodiceCausale, string pAltIndex);

    [OperationContract]
    void InsertCausaliAltIndex(string pIdStudio, string pCodiceTematica, string pCodiceCausale, string pAltIndex);

    #endregion
    #endregion

    #region Abbinamenti Codici esterni per studioweb
    /// <summary>
    /// Takes a list of external codes for a user and returns a Hashtable; the signature does not
    /// fix the element or key types.
    /// </summary>
    [OperationContract]
    System.Collections.Hashtable SetAbbinamentiCodExt(string pIdStudio, string pUserName, System.Collections.ArrayList pCodExt);
    #endregion
    #region Check Movimenti

    /// <summary>
    /// Takes movements as an untyped ArrayList and returns another ArrayList, so caller and service
    /// must agree on the element types.
    /// </summary>
    [OperationContract]
    System.Collections.ArrayList CheckSetMovimenti(string pStudioId, System.Collections.ArrayList pAl);

    #endregion
  }
}
