using System;

namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Tipologia cliente
    /// </summary>
    public enum Tipologia
    {
        /// <summary>
        /// Cliente Studio
        /// </summary>
        Studio,
        /// <summary>
        /// Cliente Azienda
        /// </summary>
        Azienda,
        /// <summary>
        /// Cliente Associazione
        /// </summary>
        Associazione
    }

    /// <summary>
    /// Stato cliente
    /// </summary>
    public enum Stato
    {
        /// <summary>
        /// Cliente attivo
        /// </summary>
        Attivo,
        /// <summary>
        /// cliente sospesa
        /// </summary>
        Sospeso,
        /// <summary>
        /// Cliente disattivo
        /// </summary>
        Disattivo
    }

    /// <summary>
    /// Esito operazione di aggiornamento del prodotto
    /// </summary>
    public enum TipoEsito
    {
        /// <summary>
        /// Operazione avvenuta correttamente
        /// </summary>
        OK,
        /// <summary>
        /// Operazione non avvenuta correttamente
        /// </summary>
        KO
    }

    /// <summary>
    /// Tipologia di aggiornamento
    /// </summary>
    public enum UpdateType
    {
        /// <summary>
        /// DataSet
        /// </summary>
        DS,
        /// <summary>
        /// Cobol
        /// </summary>
        Cobol
    }

    /// <summary>
    /// Modalità di aggiornamento disponibili del sistema
    /// </summary>
    [Flags]
    public enum VacuumMode
    {
        /// <summary>
        /// nessuna operazione da eseguire
        /// </summary>
        None=0,
        /// <summary>
        /// aggiornamento normale
        /// </summary>
        Normal=1,
        /// <summary>
        /// aggiornamento full
        /// </summary>
        Full=2
    }

    /// <summary>
    /// Esito aggiornamento dello stato di un processo
    /// </summary>
    public enum StatusUpdateType
    {
        /// <summary>
        /// aggiornamento di informazione
        /// </summary>
        Information,
        /// <summary>
        /// aggiornamento di avvertimento
        /// </summary>
        Warning,
        /// <summary>
        /// aggiornamento di errore
        /// </summary>
        Error
    }
}
