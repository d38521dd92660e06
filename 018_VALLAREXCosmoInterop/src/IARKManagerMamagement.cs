/*
 * Declares the WCF management contract for ARK. Its operations read and save ARKManagerSettings;
 * create studios, sites and operators; list studios, a studio's sites and operators as DataSet
 * results; look up a single operator by string; check whether a studio exists; and obtain an
 * authentication ticket string from a user, password and language. The creation and persist calls
 * return nothing, so a client learns of a failure only through an exception. Results such as
 * DataSet and ARKOperatore cross the service boundary, so client and service must share these
 * types.
 */
using System;
using System.Data;
using System.ServiceModel;
using VALLAREX.Utils.WCF;

namespace VALLAREX.Cosmo.Interop 
{
    /// <summary>
    /// Because it is placed on the interface, the serializer attribute from VALLAREX.Utils.WCF
    /// applies to the contract as a whole rather than to single operations.
    /// </summary>
    [VALLAREX.Utils.WCF.UseNetDataContractSerializerAttribute()]
    [ServiceContract()]
    public interface IARKManagerMamagement
    {
        /// <summary>
        /// Recupera le impostazioni del dominio
        /// </summary>
        /// <returns>Un oggetto di tipo ARKManagerSettings</returns>
        [OperationContract ()]
        ARKManagerSettings RetrieveArkManagerSettings();

        /// <summary>
        /// Persisti le impostazioni del rispettivo dominio
        /// </summary>
        /// <param name="aRKManagerSettings">Serializzato in XML secondo lo schema "ScehmaArkManagerSettings.xsd</param>
        [OperationContract()]
        void PersistArkManagerSettings(ARKManagerSettings aRKManagerSettings);

        /// <summary>
        /// Crea un nuovo studio completo di sede principale.
        /// Viene creata una ditta di default con accesso ad ARK
        /// Viene abilitato per l'accesso a tutte le ditte del database
        /// il responsabile dello studio 
        /// </summary>
        [OperationContract()]
        void CreateStudio(ARKStudioWS arkStudio);
        
        /// <summary>
        /// Crea una sede per lo studio indicato
        /// </summary>
        [OperationContract()]
        void CreateSede(ARKSedeWS pARKSedeWS);
        

        /// <summary>
        /// Crea un nuovo operatore per lo studio indicato nelle sue proprietà.
        /// </summary>
        [OperationContract()]
        void CreateOperator(ARKOperatore aRKOperatore);

        /// <summary>
        /// Ritorna la lista degli Studi presenti sul DB
        /// </summary>
        /// <returns>DataSet</returns>
        [OperationContract()]
        DataSet ElencoStudi();

        /// <summary>
        /// Ritorna la lista delle Sedi per uno Studio
        /// </summary>
        /// <returns>DataSet</returns>
        [OperationContract()]
        DataSet ElencoSediStudio(string pIdStudio);

        /// <summary>
        /// Elenca le proprietà dell'operatore
        /// </summary>
        /// <returns>ARKOperatore</returns>
        [OperationContract()]
        ARKOperatore FindOperator(string pOperatore);

        /// <summary>
        /// Controlla se lo studio esiste o meno
        /// </summary>
        /// <returns>true o false</returns>
        [OperationContract()]
        bool StudioExists (string pStudio);

        /// <summary>
        /// Ritorna la lista degli Operatori presenti sul DB per un determinato studio
        /// </summary>
        /// <returns>DataSet</returns>
        [OperationContract()]
        DataSet ElencoOperatori(ARKOperatore pOperatore);


        /// <summary>
        /// Forza un pre-login per ottenere il ticket di
        /// autenticazione prima di fare richieste più dettagliate
        /// e da lettura della query-string per farlo in autonomia
        /// </summary>
        [OperationContract()]
        String pfGetAuthenticationTicket(string puser, string pPassword, string pLang);

    }
}
