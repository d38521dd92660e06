namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Parametri Container
    /// </summary>
    public interface IDocumentContainer
    {
        /// <summary>
        /// Tipo container
        /// </summary>
        DocumentContainerTypeEnum ContainerType { get; }

        /// <summary>
        /// Anno del container (anno pratica o anno contratto)
        /// </summary>
        int Anno { get; }

        /// <summary>
        /// Contatore del container (nr pratica o id contratto)
        /// </summary>
        int Nr { get; }

        /// <summary>
        /// Inizializza anno e numero
        /// </summary>
        /// <param name="pAnno">Anno</param>
        /// <param name="pNr">Numero</param>
        /// <remarks>
        /// Un container di questo tipo non può essere inizializzato se ancora non è stata identificata la migrazione
        /// </remarks>
        void FillAnno(int pAnno, int pNr);
        
        /// <summary>
        /// Studio se Container di tipo Studio
        /// </summary>
        string IdStudio { get; }

        /// <summary>
        /// Contratto se container di tipo Contracts
        /// </summary>
        int? ContractId { get; }

        /// <summary>
        /// Bozza se container di tipo Sospesi
        /// </summary>
        int? IdSospeso { get; }

        /// <summary>
        /// Modello pratica
        /// </summary>
        int? PraticaModelloId { get; }

        /// <summary>
        /// Attività
        /// </summary>
        int? AttivitaId { get; }

        /// <summary>
        /// Lavoro
        /// </summary>
        int? LavoroId { get; }

        /// <summary>
        /// Ritorna true se il container è uguale a quello passato come parametro
        /// </summary>
        /// <param name="pDocumentContainer">IDocumentContainer da confrontare</param>
        /// <param name="pEqualIfBothNull">
        /// <para>indica se considerare il container corretto in caso siano tutte e due null:</para>
        /// <para>true = considera container uguali se tutti e due abbiamo ContainerType = null, false altrimenti</para>
        /// </param>
        /// <returns>true se i container sono uguali, false altrimenti</returns>
        bool CompareContainer(IDocumentContainer pDocumentContainer, bool pEqualIfBothNull);

        /// <summary>
        /// Inizializza il container con i parametri del container passato come parametro
        /// </summary>
        /// <param name="pSource">container sorgente</param>
        void InitFromContainer(IDocumentContainer pSource);
   }
}
