using System;

namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Interfaccia relativa alle informazioni sull aggiornamento parametri all'interno di un Action
    /// </summary>
    public interface IDocumentActionUpdateOptionLink
    {
        /// <summary>
        /// Indicatore di aggiornamento parametri
        /// </summary>
        bool UpdateElabOperation { get; set; }
        
        /// <summary>
        /// Finded UpdateElabOperationCheck
        /// </summary>
        UpdateElabOperationCheck UpdateElabOperationCheck { get; }

        /// <summary>
        /// Indica se all'interno dell'azione è stato trovato il check Link
        /// </summary>
        bool LinkCheckExistence { get; }
    }
}
