/*
 * A selection entry with an Index and its assigned customers. AllCustomers is read-only, so
 * AllCustomersSet is the only way this interface offers to select all customers.
 */
using System;
using System.Collections;

namespace VALLAREX.Cosmo.Interop
{
    public interface ISelectionItem
    {
        /// <summary>
        /// True se non ci sono clienti assegnati, server in fase di WPF
        /// </summary>
        bool AllCustomers { get; }

        /// <summary>
        /// Clienti assegnati
        /// </summary>
        ArrayList Customers { get; }

        int Index { get; }

        /// <summary>
        /// Imposta tutti i clienti
        /// </summary>
        void AllCustomersSet();
    }
}
