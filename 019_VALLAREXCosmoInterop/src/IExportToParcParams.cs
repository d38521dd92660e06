
/*
 * Export parameters: field formatting options, a flag for the additional descriptions, and the
 * extended properties.
 */
namespace VALLAREX.Cosmo.Interop
{
    public interface IExportToParcParams: IExtendedProps
    {
        IExportToParcFieldsOptions ExportFieldsOptions { get; set; }

        bool ExportDescrizioniAggiuntive { get; set; }
    }
}
