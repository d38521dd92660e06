/*
 * Delegate signatures for the per-field and per-page progress events.
 */
namespace Generapdf
{
    public delegate void CampoElaboratoEventHandler(object sender, CampoElaboratoEventArgs e);
    public delegate void PaginaElaborataEventHandler(object sender, PaginaElaborataEventArgs e);
}
