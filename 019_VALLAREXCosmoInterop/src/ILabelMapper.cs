/*
 * Text and visibility of a label, the same two members as IGroupBoxMapper, so code can set a
 * caption without knowing the control type.
 */
namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Questa Interfaccia serve a consentire la visualizzazione e gestione della cosa di testo
    /// sia all'interno di un controllo Winform sia all'interno di un Control Web
    /// </summary>
    public interface ILabelMapper
    {
        string Text { get; set; }

        bool Visible { get; set; }
    }
}
