namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Interfaccia per un movimento PlaceHolder
    /// </summary>
    public interface IMovimentoPlaceHolder
    {
        /// <summary>
        /// Vera se è un placeHolder
        /// </summary>
        bool PlaceHolder { get; }

        /// <summary>
        /// Identificativo
        /// </summary>
        int Id { get; }
    }
}
