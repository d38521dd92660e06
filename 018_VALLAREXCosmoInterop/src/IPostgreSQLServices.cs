/*
 * Defines WCF operations for PostgreSQL administration: path migration, vacuum, queries from
 * command text, backup and restore, reading connection settings, creating a pgpass entry, and
 * reading and saving scheduled backup settings. MakeBackup takes no arguments, while
 * MakeBackupFullParam and MakeRestore take the server, port, user, password, database and file
 * name explicitly; the Get operations return each of those settings on its own.
 */
namespace VALLAREX.Cosmo.Interop
{
    using System;
    using System.Data;
    using System.ServiceModel;

    [ServiceContract]
    [VALLAREX.Utils.WCF.UseNetDataContractSerializerAttribute]
    public interface IPostgreSQLServices
    {

        [OperationContract]
        string Ping(string pIn);

        [OperationContract]
        DoMigrateResponse ChangePath(DoMigrateRequest pDoMigrateRequest);

        [OperationContract]
        void Vacuum(VacuumRequest pVacuumRequest);
        
        /// <summary>
        /// Returns the result as an untyped DataTable, so callers read its columns by name or
        /// index.
        /// </summary>
        [OperationContract]
        DataTable QueryDB(String pCommand);

        [OperationContract]
        String MakeBackup();

        [OperationContract]
        String MakeBackupFullParam(String pServer, String pPort, String pUser, String pPassword, String pDatabase, String pFileName);

        [OperationContract]
        String MakeRestore(String pServer, String pPort, String pUser, String pPassword, String pDatabase, String pFileName);

        [OperationContract]
        String GetPGServer();

        [OperationContract]
        String GetPGUser();

        [OperationContract]
        String GetPGPort();

        [OperationContract]
        String GetPGPassword();

        [OperationContract]
        String GetPGDatabase();

        [OperationContract]
        String GetSysAdminUser();

        /// <summary>
        /// Takes the same connection fields as MakeBackupFullParam, without the file name.
        /// </summary>
        [OperationContract]
        void CreatePgPass(string pServer, string pPort, string pUser, string pPassword, string pDatabase);

        [OperationContract]
        String GetSysAdminPwd();

        [OperationContract]
        String GetDefaultBackupPath();

        [OperationContract]
        String GetDefaultBackupFile();

        /// <summary>
        /// Forms a save/read pair with ReadScheduledBackupSettings over the same ScheduleSettings
        /// type.
        /// </summary>
        [OperationContract]
        void SaveScheduledBackupSettings(ScheduleSettings SaveScheduledBackupSettingsRequest);

        [OperationContract]
        ScheduleSettings ReadScheduledBackupSettings();

    }//fine dell'interfaccia IPostgreSQLServices
}
