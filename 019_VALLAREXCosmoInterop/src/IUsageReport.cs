namespace VALLAREX.Cosmo.Interop {
    /// <summary>
    /// interfaccia per registrare l'uso o meno di una componente
    /// </summary>
    public interface IUsageReport {

        /// <summary>
        /// determina se l'oggetto è stato usato o meno
        /// </summary>
        bool IsUsed { get; }

        /// <summary>
        /// restituisce lo stato di una componente specificata
        /// </summary>
        /// <param name="pKey">descrizione della chiave da verificare</param>
        /// <returns>true se usata. false altrimenti</returns>
        bool GetItemReport(string pKey);

        /// <summary>
        /// imposta lo stato di una componente nella collection
        /// </summary>
        /// <param name="pKey">chiave della risorsa</param>
        /// <param name="pValue">nuovo valore da assegnare</param>
        void SetItemReport(string pKey, bool pValue);
    }
}
