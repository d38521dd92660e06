namespace VALLAREX.Cosmo.Interop
{
    using System.Collections.Generic;

    /// <summary>
    /// interfaccia comune alla esportazione e al controllo parcellazioni in travaso.
    /// </summary>
    public interface ITravasoParcellazioneData
    {
		/// <summary>
		/// righi parcellazione
        /// </summary>
        List<RigoParcellazioneFields> RighiParcellazione { get; }

        /// <summary>
        /// lista di tutti i codici di servizi presenti
        /// </summary>
        TravasoParcellazioneServiceCodesList ServiceCodes { get; }


        /// <summary>
        /// lista di tutti i record dei clienti
        /// </summary>
        ITravasoParcellazioneMasterDataList MasterDataList { get; }
    }
}
