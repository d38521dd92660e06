namespace VALLAREX.Cosmo.Interop {
    /// <summary>
    /// indica se il timer può essere attivo per una sola funzione alla volta
    /// </summary>
    public enum MovementTimerRunningOneAtATimeEnum {
        /// <summary>
        /// non definito
        /// </summary>
        undefined, 

        /// <summary>
        /// il timer deve essere unico, all'attivazione di un timer un eventuale timer attivo deve essere fermato
        /// </summary>
        yes, 

        /// <summary>
        /// il timer può essere attivato per più funzioni contemporaneamente
        /// </summary>
        no
    }
}
