/*
 * Writable lock fields of a document: user, machine and date. Next to the three-value Init
 * inherited from the read view, it adds an Init overload that copies from another read view. It
 * redeclares LockIsEmpty, so one implementation serves both interfaces.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Interfaccia per le proprietà del lock
    /// </summary>
    public interface IDocumentPropertyLockFields : IDocumentPropertyLockFieldsRead
    {
        string LockUsername { get; set; }
        string LockMachine { get; set; }
        DateTime? LockDate { get; set; }

        /// <summary>
        /// Ritorna true se i campi relativi al lock non sono stati valorizzati
        /// </summary>
        /// <returns></returns>
        bool LockIsEmpty();

        /// <summary>
        /// Inizializza i campi di lock
        /// </summary>
        /// <param name="docLock"></param>
        void Init(IDocumentPropertyLockFieldsRead docLock);
    }

}
