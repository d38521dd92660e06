namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Gestisce i percorsi per check import export parcellazione (gestione corretta dei backup)
    /// </summary>
    public interface IParcCheckPathProvider
    {
        /// <summary>
        /// Percorso completo per il file sorgente
        /// </summary>
        string SourceFullPath { get; set; }

        /// <summary>
        /// Percorso completo per il backup di errore
        /// </summary>
        string BackupErrorFullPath { get; set; }

        /// <summary>
        /// Percorso completo per il backup dei file effettuato con successo
        /// </summary>
        string BackupSuccessFullPath { get; set; }

        /// <summary>
        /// Percorso completo per il reimport
        /// </summary>
        string ReprocessFullPath { get; set; }
    }
}
