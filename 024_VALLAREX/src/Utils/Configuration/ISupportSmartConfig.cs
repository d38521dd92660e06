namespace VALLAREX.Utils.Configuration
{
    /// <summary>interfaccia da implementare al componente che vuol sapere quando c'è stato un cambio di configurazione</summary>
    public interface ISupportSmartConfig
    {
        /// <summary>
        /// Receives no details, so the implementer must read the new settings itself.
        /// </summary>
        void OnConfigurationChange();
    }
}
