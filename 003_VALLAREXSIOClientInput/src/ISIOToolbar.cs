namespace VALLAREX.SIO.Client.Input
{
    /// <summary>
    /// Marker shared by the tool bars of the SIO client (the main key table and the list-help bars).
    /// </summary>
    public interface ISIOToolbar
    {
    }
}
