/*
 * Declares the WCF contract through which a client reaches the server's Storm operations. It reads
 * year lists, registries, catalogue, declaration and table data, all as DataTable results. It
 * writes or deletes records passed as CStorm or CAsParam objects. Every member carries
 * OperationContract, so all of them are callable remotely over one endpoint.
 */
using System.Data;
using System.ServiceModel;
using VALLAREX.Utils.WCF;

namespace VALLAREX.Cosmo.Interop
{  
    /// <summary>
    /// WCF Service Interface Services contract for the Admin Client
    /// </summary>
    [ServiceContract]
    [UseNetDataContractSerializer]
    public interface IStormServices
    {
        [OperationContract]
        string Ping(string pIn);

        [OperationContract]
        void ModuleEnabled(bool StormStudio, bool StormPaghe);

        [OperationContract]
        DataTable GetAnni(string studio, bool Altrodoc);

        [OperationContract]
        DataTable GetAnagraficheStorm(string studio, string anno, string ope);

        [OperationContract]
        DataTable GetCatalogo();

        [OperationContract]
        DataTable GetInfoDic(string tipoaz, string codice, int anno, string idgruppo, string idmodello,string idsottomodello,string studio);

        [OperationContract]
        int NumSubDocumenti(string pIdDic);

        [OperationContract]
        DataTable GetSubDocumenti(string pIdDic);

        /// <summary>
        /// UpdateDBStorm, DelDichiarazioni and UpdateDichiarazione take the whole CStorm object and
        /// return only a bool, so the contract carries no further detail about the outcome.
        /// </summary>
        [OperationContract]
        bool UpdateDBStorm(CStorm InfoStorm);

        [OperationContract]
        bool CheckOpen();

        [OperationContract]
        bool DelDichiarazioni(CStorm InfoStorm);

        [OperationContract]
        string GetVisualizzatore(string pIdTipoImg);

        [OperationContract]
        DataTable GetTabella(string nometabella);

        [OperationContract]
        DataTable GetAnagFromAltroDoc(string anno, string studio, string ope);

        [OperationContract]
        DataTable GetDicFromAltroDoc(string anno, string ptipo, string pcodice);

        [OperationContract]
        string GetArchRootPathForStreamInterface(string pArcSis);

        [OperationContract]
        bool EliminaDichiarazione(int idDic);

        [OperationContract]
        bool UpdateDichiarazione(CStorm _infoStorm);

        [OperationContract]
        bool InsertCatalogo(string cgrp, string desgrp, string cmod, string dmod, string csmod, string dsmod);
        
        [OperationContract]
        DataTable GetCatalogoUtente();
        
        /// <summary>
        /// DeleteCatalogo takes cgrp as an int while InsertCatalogo takes it as a string, so
        /// callers convert between the two forms.
        /// </summary>
        [OperationContract]
        int DeleteCatalogo(int cgrp, string desgrp, string cmod, string dmod, string csmod, string dsmod);

        [OperationContract]
        DataTable GetSupporti();

        /// <summary>
        /// RecParam is ref: WCF sends it to the server and returns the server's copy in the reply
        /// alongside the bool, replacing the caller's variable.
        /// </summary>
        [OperationContract]
        bool GetTab_AsParametri(ref CAsParam RecParam);

        [OperationContract]
        bool GesTab_AsParametri(CAsParam RecParam);
        
        [OperationContract]
        bool GesTab_AsTipiConfig(CAsParam RecParam, int tipoope);
        
        [OperationContract]
        string AssignModello(string idsottomod);

    }
}
