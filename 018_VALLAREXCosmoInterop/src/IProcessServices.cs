/*
 * Defines WCF operations for process templates and their instances: creating, instancing, updating
 * and deleting processes with their phases, listing user activities, reading lookup tables,
 * checking names and setting phase state. There are two parallel APIs. The current one uses
 * PhaseCollection, PhaseInstanceCollection and PhaseInstance, with Ex wire names. The Obsolete one
 * uses FaseCollection, FaseIstanzaCollection and FaseUtente and keeps the default names. Template
 * operations take a studio id, while instance operations take a UserSessionServer.
 */
namespace VALLAREX.Cosmo.Interop
{
    using System;
    using System.Data;
    using System.ServiceModel;

    [ServiceContract]
    [VALLAREX.Utils.WCF.UseNetDataContractSerializerAttribute]
    public interface IProcessServices
    {
        [OperationContract]
        string Ping(string pIn);

        /// <summary>
        /// Named CreateProcessEx because the Obsolete CreateProcess overload below keeps the plain
        /// name; renaming either one breaks clients bound to that wire name.
        /// </summary>
        [OperationContract(Name = "CreateProcessEx")]
        Int64 CreateProcess(String pProcess, PhaseCollection pPhases, String pStudioID);

        [OperationContract(Name = "IstanzaProcessEx")]
        Int64 IstanzaProcess(String pProcess, Int64 pProcessID, PhaseInstanceCollection pPhases, UserSessionServer pSession);

        [OperationContract(Name = "UpdateProcessEx")]
        Int64 UpdateProcess(String pProcess, Int64 pProcessID, PhaseCollection pPhases, String pStudioID);

        [OperationContract(Name = "UpdateIstanzaProcessEx")]
        Int64 UpdateIstanzaProcess(String pProcess, Int64 pProcessID, PhaseInstanceCollection pPhases, UserSessionServer pSession);

        [OperationContract]
        PhaseCollection GetPhases(long pProcessID);

        [OperationContract]
        PhaseInstanceCollection GetUserActivities(String pStudioID, String pUsername);

        /// <summary>
        /// Date-range overload of GetUserActivities, exposed as GetUserActivitiesEx.
        /// </summary>
        [OperationContract(Name = "GetUserActivitiesEx")]
        PhaseInstanceCollection GetUserActivities(String pStudioID, String pUsername, DateTime pFromDate, DateTime pToDate);

        /// <summary>
        /// Obsolete warns .NET callers, but the operation stays exposed over WCF under its default
        /// name.
        /// </summary>
        [OperationContract, Obsolete]
        Int64 CreateProcess(String pProcess, FaseCollection Fasi, String pStudioID);

        [Obsolete, OperationContract]
        Int64 IstanzaProcess(String pProcess, Int64 idProc, FaseIstanzaCollection Fasi, UserSessionServer session);

        [OperationContract, Obsolete]
        Int64 UpdateProcess(String pProcess, Int64 idProc, FaseCollection Fasi, String pStudioID);

        [OperationContract, Obsolete]
        Int64 UpdateIstanzaProcess(String pProcess, Int64 idProc, FaseIstanzaCollection Fasi, UserSessionServer session);

        [OperationContract]
        bool DeleteProcess(Int64 idProc, String pStudioID);

        [OperationContract]
        bool DeleteProcessIstanziati(Int64 idProc, String pStudioID);

        [OperationContract]
        DataTable GetProcessIstanziati(PhaseInstance pPhase);

        [OperationContract]
        DataTable GetProcess(String pStudioID);

        /// <summary>
        /// The FaseIstanza overload of GetProcessIstanziati is exposed as GetProcessiIstanziatiEx2;
        /// note that the wire name spells Processi while the method spells Process.
        /// </summary>
        [OperationContract(Name = "GetProcessiIstanziatiEx2")]
        DataTable GetProcessIstanziati(FaseIstanza Fase);

        /// <summary>
        /// A separate method that looks up instances by studio id, exposed as
        /// GetProcessiIstanziatiEx.
        /// </summary>
        [OperationContract(Name = "GetProcessiIstanziatiEx")]
        DataTable GetProcessiIstanziati(String pStudioID);

        [OperationContract, Obsolete]
        FaseCollection GetFasi(Int64 idProcess);

        [OperationContract]
        DataTable GetFasiTable(Int64 idProcess);

        [OperationContract]
        DataTable GetFasiIstanziate(Int64 idProcess);

        [OperationContract]
        DataTable GetOperatori(String pStudioID);

        [OperationContract]
        String GetStatoOpen();

        [OperationContract]
        DataTable GetStati();

        /// <summary>
        /// VerificaNameProcess and VerificaNameProcessIst share the same signature; one targets
        /// templates and the other instances.
        /// </summary>
        [OperationContract]
        bool VerificaNameProcess(String Name, String pStudioID, Int64 idProc);

        [OperationContract]
        bool VerificaNameProcessIst(String Name, String pStudioID, Int64 idProc);

        [OperationContract]
        bool VerificaProcessIst(Int64 IdProc, String pStudioID);

        [OperationContract, Obsolete]
        String SetStato(FaseUtente Fase);
            
        /// <summary>
        /// The PhaseInstance form, exposed as SetStatoEx; the FaseUtente overload above is
        /// Obsolete.
        /// </summary>
        [OperationContract(Name = "SetStatoEx")]
        String SetStato(PhaseInstance pPhase);

        [OperationContract]
        Boolean CreateStudioProcessTemplates(String pStudioID);
    }//fine dell'interfaccia IProcessServices
}
