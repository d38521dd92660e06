namespace VALLAREX.Cosmo.Interop {
    /// <summary>
    /// indica operatori ammissibili
    /// </summary>
    public enum MovementCalcUseOperatorValuesEnum {
        /// <summary>
        /// ultimo utilizzato
        /// </summary>
        lastUsed, 
        /// <summary>
        /// attivo
        /// </summary>
        active, 

        /// <summary>
        /// non attivo
        /// </summary>
        notActive
    }
}
