/*
 * Read view of a document lock: who holds it, from which machine and since when, with LockIsEmpty
 * to test whether any of these is set. Init is declared here too, so even a holder of the read
 * view can fill the three fields.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Interfaccia in lettura delle proprietà del lock
    /// </summary>
    public interface IDocumentPropertyLockFieldsRead
    {
        string LockUsername { get; }
        string LockMachine { get; }
        /// <summary>
        /// LockDate is nullable, so a lock with no date set is representable.
        /// </summary>
        DateTime? LockDate { get; }

        /// <summary>
        /// Ritorna true se i campi relativi al lock non sono stati valorizzati
        /// </summary>
        /// <returns></returns>
        bool LockIsEmpty();

        /// <summary>
        /// Inizializza i campi di lock
        /// </summary>
        /// <param name="username"></param>
        /// <param name="machine"></param>
        /// <param name="date"></param>
        void Init(string username, string machine, DateTime? date);
    }

}
