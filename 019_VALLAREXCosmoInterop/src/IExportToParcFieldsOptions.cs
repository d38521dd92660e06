namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Interfaccia per fornire strumenti al metodo Export per la formattazione dei vari campi
    /// </summary>
    public interface IExportToParcFieldsOptions
    {
        /// <summary>
        /// Tipo di conversione da effettuare sui campi al di fuori del set definito qui per l'export
        /// </summary>
        DescConverter DescConverter { get; set; }
    }
}
