/*
 * Defines WCF operations for privacy data. They cover reading privacy tables; generic insert,
 * update, delete and select, driven by hashtables of column values and types; role assignments for
 * subjects; loading and saving the Organigramma structure; and the Titolare and Responsabile
 * records, each as a Persona or an Ente. Overloads of GetPrivacyTable and
 * InsertUpdateDeleteDataPrivacy are told apart on the wire by Name values ending in Ex, Ex and
 * Ex2.
 */
namespace VALLAREX.Cosmo.Interop
{
    using System;
    using System.Collections;
    using System.Data;
    using System.ServiceModel;

    [VALLAREX.Utils.WCF.UseNetDataContractSerializerAttribute]
    [ServiceContract]
    public interface IPrivacyServices
    {
        [OperationContract]
        string Ping(string pIn);

        /// <summary>
        /// ParamHT is a Hashtable, so its keys and values are untyped and must be types the
        /// serializer can carry; the overload without ParamHT keeps the default wire name.
        /// </summary>
        [OperationContract(Name = "GetPrivacyTableEx")]
        DataTable GetPrivacyTable(string pCodTab, string Type, string pDataTableName, Hashtable ParamHT);

        /// <summary>
        /// Takes arrays where InsertOrUpdatePrivacySubjectRoleAssignement takes a single id and
        /// flag, and has no pIsSinglePersonAssignement argument.
        /// </summary>
        [OperationContract]
        void InsertOrUpdatePrivacySubjectRoleAssignements(string ptxtDescRuoText, string pRuolo,
        Int32[] p_id_ruolo_soggetto, bool[] pIsAssigned, string pIdStudio);

        [OperationContract]
        void InsertOrUpdatePrivacySubjectRoleAssignement(
        string ptxtDescRuoText, string pRuolo,
        int p_id_ruolo_soggetto, bool pIsAssigned,
        bool pIsSinglePersonAssignement, string pIdStudio);

        [OperationContract]
        DataTable GetPrivacyTable(string pCodTab, string Type, string pDataTableName);

        // DB UPDATE
        [OperationContract]
        Boolean InsertUpdateDeleteDataPrivacy(String pSql);

        /// <summary>
        /// Takes a code instead of SQL text, plus two hashtables. The Ex2 overload takes a sequence
        /// name and returns a value through ref pNextVal.
        /// </summary>
        [OperationContract(Name = "InsertUpdateDeleteDataPrivacyEx")]
        Boolean InsertUpdateDeleteDataPrivacy(String pCodeSql, Hashtable ParamHT, Hashtable TypeHT);

        // ritorna la sequence utilizzata
        [OperationContract(Name="InsertUpdateDeleteDataPrivacyEx2")]
        Boolean InsertUpdateDeleteDataPrivacy(String pSql, String pSequence, ref int pNextVal);

        /// <summary>
        /// InsertDataPrivacy, UpdateDeleteDataPrivacy and SelectDataPrivacy share pTypeOp,
        /// pTableName and ParamHT.
        /// </summary>
        [OperationContract]
        Boolean InsertDataPrivacy(String pTypeOp, String pTableName, Hashtable ParamHT, Hashtable TypeHT);

        /// <summary>
        /// UpdateDeleteDataPrivacy adds KeyHT and TypeKeyHT to the arguments that InsertDataPrivacy
        /// takes.
        /// </summary>
        [OperationContract]
        Boolean UpdateDeleteDataPrivacy(String pTypeOp, String pTableName, Hashtable ParamHT, Hashtable TypeHT, Hashtable KeyHT, Hashtable TypeKeyHT);

        /// <summary>
        /// Takes KeyHT but no type tables, and returns the rows as a DataTable.
        /// </summary>
        [OperationContract]
        DataTable SelectDataPrivacy(String pTypeOp, String pTableName, Hashtable ParamHT, Hashtable KeyHT);

        /// <summary>
        /// Load and Persist use separate request types, so data loaded here is not sent back as-is.
        /// </summary>
        [OperationContract]
        LoadOrganigrammaPrivacyResponse LoadOrganigrammaPrivacy(LoadOrganigrammaPrivacyRequest pLoadOrganigrammaPrivacyRequest);

        /// <summary>
        /// Persist Organigrammma Privacy
        /// </summary>
        /// <returns>Nulla.</returns>
        [OperationContract]
        void PersistOrganigrammaPrivacy(PersistOrganigrammaPrivacyRequest pPersistOrganigrammaPrivacyRequest);
        
        /// <summary>
        /// Each Me_ argument carries the value of the form control it is named after; the DateTime
        /// is the only argument that is not a string. InsertOrUpdatePersonaResponsabile below has
        /// the same shape.
        /// </summary>
        [OperationContract]
        void InsertOrUpdatePersonaTitolare(string pIDStudio, string Me_EdBoxCogn_Text, string Me_EdBoxNome_Text, DateTime Me_CalCmbNasc_Value, 
        string Me_EdBoxLocNasc_Text,  string Me_cmbSes_Text, string Me_EdBoxInd_Text, string Me_EdBoxLoc_Text, string Me_EdBoxCodFiscTit_Text, 
        string Me_EdBoxTelTit_Text, string Me_EdBoxCell_Text, string Me_EdBoxFaxTit_Text, string Me_EdBoxEmailTit_Text);

        [OperationContract]
        void InsertOrUpdatePersonaResponsabile(string pIDStudio, string Me_EdBoxCognResp_Text, string Me_EdBoxNomeResp_Text, DateTime Me_CalDatNascResp_Value, 
        string Me_EdBoxLuoNascResp_Text, string Me_cmbSesResp_Text, string Me_EdBoxIndResp_Text, string Me_EdBoxLocResp_Text, string Me_EdBoxCodFisResp_Text, 
        string Me_EdBoxTelResp_Text, string Me_EdBoxCelResp_Text, string Me_EdBoxFaxResp_Text, string Me_EdBoxEmailResp_Text);

        /// <summary>
        /// The Ente variants take an entity type id after pIDStudio; the Responsabile one names it
        /// pIDTipoEnte and the Titolare one names it pTipoEnte.
        /// </summary>
        [OperationContract]
        void InsertOrUpdateEnteResponsabile(string pIDStudio, string pIDTipoEnte, string Me_EdBoxDenEnteResp_Text,
        string Me_EdBoxPivaEnteResp_Text, string Me_EdBoxSedLegEnteResp_Text, string Me_EdBoxSedOpeEnteResp_Text, string Me_EdBoxCodFiscEnteResp_Text,
        string Me_EdBoxTelEnteResp_Text, string Me_EdBoxFaxEnteResp_Text, string Me_EbBoxEmailEnteResp_Text, string Me_EdBoxWebEnteResp_Text);

        [OperationContract]
        void InsertOrUpdateEnteTitolare(string pIDStudio, string pTipoEnte,string Me_EdBoxDen_Text, string Me_EdBoxPiva_Text,
        string Me_EdBoxLeg_Text, string Me_EdBoxOpe_Text, string Me_EdBoxCodFis_Text,
        string Me_EdBoxTel_Text, string Me_EdBoxFax_Text, string Me_EdBoxEmail_Text, string Me_EdBoxWeb_Text);
     }
}
