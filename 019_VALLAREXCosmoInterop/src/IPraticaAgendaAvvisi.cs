/*
 * Practice data for generating the agenda: studio, year and number, the responsible user, flags
 * for generating commitments, notices and email with a day count for each, and the customer and
 * practice descriptions.
 */
namespace VALLAREX.Cosmo.Interop
{
    public interface IPraticaAgendaAvvisi
    {
        // Proprietà Pratica
        string usernameresp { get; set; }
        int NrPratica { get; set; }
        int Anno { get; set; }
        string IdStudio { get; set; }
        bool GenarazioneImpegni { get; set; }
        bool GenerazioneAvviso { get; set; }
        bool GenerazioneEmail { get; set; }
        int GiorniAvviso { get; set; }
        int GiorniImpegni { get; set; }
        int GiorniEmail { get; set; }

        // Proprietà della Pratica parlante
        string DescCliente { get; set; }
        string Descr { get; set; }
    }
}
