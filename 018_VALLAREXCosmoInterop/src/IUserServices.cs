/*
 * Declares the user administration WCF contract. It covers studios, people, operators and their
 * profiles with PACKey lists, applicativi, roles, relations, subjects, the Organigramma, BMessage
 * items, padlocks and favourite operations. Most reads come back as DataTable, and most writes
 * return a bool outcome. Each overload beyond the first carries its own Name, so WCF sees unique
 * operation names.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.ServiceModel;
using VALLAREX.Utils.WCF;

namespace VALLAREX.Cosmo.Interop
{

    #region - UserServices interface -

    /// <summary>
    /// WCF Service Interface Services contract for the Admin Client
    /// </summary>
    [ServiceContract]
    [UseNetDataContractSerializer]
    public interface IUserServices
    {
        [OperationContract]
        string Ping(string pIn);

        [OperationContract]
        DataTable GetStudiosList();

        [OperationContract]
        DataTable GetoperatorsThatCanHaveThisProfileAssigned(string pIdStudio, string pProfileId, string pProfileType);

        /// <summary>
        /// pOPperatorsName is an untyped ArrayList, so the contract does not fix its element type.
        /// </summary>
        [OperationContract]
        void AssignProfilesBatch(ArrayList pOPperatorsName, String pStudioID, String pProfile, Profile.ProfileMode pProfileMode);

        /// <summary>
        /// Acquisisce il padlock per un Object Selector
        /// </summary>
        /// <param name="pKeys"></param>
        /// <returns></returns>
        [OperationContract]
        Padlock GetPadlock(KeyCollection pKeys);

        /// <summary>
        /// Rilascia un Padlock
        /// </summary>
        /// <param name="pKeys"></param>
        [OperationContract]
        void Unlock(KeyCollection pKeys);

        /// <summary>
        /// IsSysAdmin, CheckLastAdminPresence, IsAdmin and IsOnlyAdmin each take the full Operator
        /// object and answer with a single bool.
        /// </summary>
        [OperationContract]
        bool IsSysAdmin(Operator pOperator);

        [OperationContract]
        bool CheckLastAdminPresence(Operator pOperator);

        [OperationContract]
        bool IsAdmin(Operator pOperator);

        [OperationContract]
        bool IsOnlyAdmin(Operator pOperator);

        /// <summary>
        /// pOperator and pPerson are ref, so WCF returns the server's copies in the reply and
        /// replaces the caller's objects after CreateStudio.
        /// </summary>
        [OperationContract]
        bool CreateStudio(Studio pStudio, ref Operator pOperator, ref Person pPerson);

        /// <summary>
        /// The result is a new UserSessionClient deserialized from the reply; the argument is not
        /// ref, so the caller's own object is not updated in place.
        /// </summary>
        [OperationContract]
        UserSessionClient CreateUserSession(UserSessionClient pSession);

        [OperationContract]
        Password GetUserPassword(Operator pUser);

        [OperationContract]
        string GetUserFavouriteLanguage(string username, string studioID);

        [OperationContract]
        DataTable GetPeopleList(string pStudioID);
        
        [OperationContract]
        DataTable GetProfileList(string pStudioID);
       
        [OperationContract]
        DataTable GetUserProfileList(string pStudioID, string pUsername);

        // Profile and all its pacs
        [OperationContract]
        bool InsertProfile(Profile pProfile);
        
        /// <summary>
        /// The three InsertProfile overloads are published as InsertProfile,
        /// InsertProfileandItsPacsIgnoreErros and InsertProfileandItsPacs; clients bind to these
        /// wire names, so the strings must stay as they are even if the C# signatures change.
        /// </summary>
        [OperationContract(Name = "InsertProfileandItsPacsIgnoreErros")]
        bool InsertProfile(Profile pProfile, PACKey[] pPacList, bool pIgnoreFKErrors);

        [OperationContract(Name = "InsertProfileandItsPacs")]
        bool InsertProfile(Profile pProfile, PACKey[] pPacList);

        [OperationContract]
        bool DeleteProfile(Profile pProfile);

        [OperationContract]
        bool UpdateProfile(Profile pProfile);

        /// <summary>
        /// UpdateProfile follows the same scheme, with UpdateProfileandItsPacsIgnoreErrors and
        /// UpdateProfileandItsPacs as the wire names of the overloads that also take the PACKey
        /// array.
        /// </summary>
        [OperationContract(Name = "UpdateProfileandItsPacsIgnoreErrors")]
        bool UpdateProfile(Profile pProfile, PACKey[] pPacList, bool pIgnoreFKErrors);

        [OperationContract(Name = "UpdateProfileandItsPacs")]
        bool UpdateProfile(Profile pProfile, PACKey[] pPacList);

        /// <summary>
        /// UpdateProfilePacs takes the profile as a string id, unlike the overloads above that take
        /// the Profile object.
        /// </summary>
        [OperationContract]
        bool UpdateProfilePacs(PACKey[] pPacList, string pProfile, bool pIgnoreFKErrors);

        // Common person atomic operation
        [OperationContract]
        int InsertPerson(Person pPerson);

        // Common operator atomic operation
        [OperationContract]
        bool InsertUser(Operator pOperator);

        // Person and Operator
        [OperationContract]
        int InsertOperator(Person pPerson, Operator pOperator);

        // Person, operator, profile and all his pacs
        [OperationContract]
        int InsertOperatorAndProfiles(Person pPerson, Operator pOperator);

        [OperationContract]
        void DeleteOperator(Operator pOperator);

        [OperationContract]
        DataTable GetOperatorProfiles(Operator pOperator);

        [OperationContract]
        bool InsertOperatorProfiles(Operator pOperator);

        [OperationContract]
        DataTable GetStudioAccountDefaults(String pStudioID);

        [OperationContract]
        DataTable GetStudioData(String pStudioID);

        /// <summary>
        /// Published as GetStudioDataByTrademarkAndPathConf so it can coexist with
        /// GetStudioData(String); it selects by a Char and a path string instead of the studio id.
        /// </summary>
        [OperationContract(Name = "GetStudioDataByTrademarkAndPathConf")]
        DataTable GetStudioData(Char pStudioTrademark, String pPathArcSis);

        [OperationContract]
        DataTable GetStudioTypes();
        
        [OperationContract]
        bool SetStudioData(Studio pStudio);
        
        [OperationContract]
        bool UpdateOperatorAndProfiles(Person pPerson, Operator pOperator);
        
        [OperationContract]
        bool DeletePersonAndOperator(Person pPerson, Operator pOperator);
        
        [OperationContract]
        bool UpdatePerson(Person pPerson);
        
        [OperationContract]
        Operator GetOperator(String IdStudio, String username);
        
        [OperationContract]
        Profile GetProfile(String studioId, String profileId);
        
        [OperationContract]
        bool UpdateUser(Operator pOperator);

        [OperationContract]
        bool DeletePacProfili(String idProfilo);
        
        [OperationContract]
        DataTable GetProfilePacList(String pProfileID);

        [OperationContract]
        DataTable GetPacProfileList(String pIdStudio, String pIdApplicativo, String pIdServizio, String pIdPac);

        [OperationContract]
        DataTable GetServiceTree();

        [OperationContract]
        DataTable GetApplicativiList(String pIDServizio);

        [OperationContract]
        DataTable GetApplicativiNonAssociati(String pUserName, String pIdStudio);

        [OperationContract]
        DataTable GetApplicativiAssociati(String pUserName, String pIdStudio);

        /// <summary>
        /// ICollection parameters and results, here and in the role, relation, subject and message
        /// operations, leave the element type open in the contract.
        /// </summary>
        [OperationContract]
        bool UpdateApplicativi(ICollection pApplicativi, Operator pOperator);

        [OperationContract]
        ICollection GetRuoli(string IdStudio);

        [OperationContract]
        bool UpdateRuoli(ICollection pRoles, string pStudioID);

        [OperationContract]
        DataTable GetRelazioni(string pStudioID);

        [OperationContract]
        bool UpdateRelations(ICollection pRelations, string pStudioID);

        [OperationContract]
        DataTable GetSoggetti(string pStudioID);

        [OperationContract]
        DataTable GetSoggettiRuolo(string pStudioID);

        [OperationContract]
        bool UpdateSoggettiRuolo(string pIdStudio, ICollection pSoggetti);

        /// <summary>
        /// UpdateOrganigramma takes roles, relations and subjects together, the same three
        /// collections that UpdateRuoli, UpdateRelations and UpdateSoggettiRuolo take one at a
        /// time.
        /// </summary>
        [OperationContract]
        bool UpdateOrganigramma(ICollection pRoles, ICollection pRelations, ICollection pSubjects, string pIdStudio);

        [OperationContract]
        Organigramma GetOrganigramma(string pIdStudio);

        [OperationContract]
        BMessageList GetBMessage(string pIdStudio, string pUsername, BMessageFind pFind);

        [OperationContract]
        bool UpdateBMessages(ICollection pBMessages, string pIdStudio);

        [OperationContract]
        bool InsertBMessage(BMessage pBMessage, string pIdStudio);

        [OperationContract]
        ICollection GetCosmoOperations();

        /// <summary>
        /// pId is a nullable int, so a client may send null.
        /// </summary>
        [OperationContract]
        ICollection GetGestStuOperationsById(int? pId);

        [OperationContract]
        DataTable GetOperatoriDuplicati(string pStudioID, string pUsername);

        /// <summary>
        /// UpdateOperatoriDuplicati sends a whole DataTable to the server, the same type
        /// GetOperatoriDuplicati returns for a studio id and username.
        /// </summary>
        [OperationContract]
        void UpdateOperatoriDuplicati(string pStudioID, string pUsername, DataTable pTable);

        [OperationContract]
        string GetUserPwd(string pIDStudio, string pUsername);

        [OperationContract]
        ArrayList GetTPathNameTable(UserSessionServer pUserSession);

        [OperationContract]
        string GetCobolFavoritesFile();

        [OperationContract]
        ArrayList GetUserFavoriteOperations(Operator pOperator);

        [OperationContract]
        void InsertUserFavoriteOperations(Operator pOperator, ArrayList favoriteOperations);
    }

    #endregion
}
