namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Gestisce i percorsi per l'export parcellazione
    /// </summary>
    public interface IExportToParcPathProvider
    {
        /// <summary>
        /// Path completo per il file da esportare
        /// </summary>
        string ExportToPFFullPath { get; set; }

        /// <summary>
        /// Path completo per il backup, file con importazione/esportazione terminata senza errori
        /// </summary>
        string BackupToPFSuccessFullPath { get; set; }

        /// <summary>
        /// Path completo per il backup, file che hanno dato problemi durante importazione/esportazione
        /// </summary>
        string BackupToPFErrorFullPath { get; set; }
    }
}
