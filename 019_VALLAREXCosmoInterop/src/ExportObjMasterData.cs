using System;
using System.Collections;

using VALLAREX.Cosmo.Interop;

namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Json dello scambio Cosmo - TU
    /// </summary>
    [Serializable]
    public class ExportObjMasterData
    {
        /// <summary>
        /// Specifica se l'oggetto MasterData è un cliente ("C-OBJMASTERDATA-CUSTOMER") 
        /// o un intermediario ("C-OBJMASTERDATA-INVOICEISSUER")
        /// </summary>
        public EntityTypeEnum EntityType;

        /// <summary>
        /// Identificativo dello studio di appartenenza cliente/I.V..
        /// </summary>
        public string Studio;

        /// <summary>
        /// Operatore che ha aperto la pratica.
        /// </summary>
        public string Operatore;

        /// <summary>
        /// Dati del cliente/I.V. comune ad ogni TU.
        /// </summary>
        public IMasterDataEx MasterData;

        /// <summary>
        /// Dati del cliente/I.V. comune ad ogni TU.
        /// </summary>
        public IMasterDataEx MasterDataPrevious;

        /// <summary>
        /// Tipo di aggiornamento su MasterData
        /// </summary>
        public DataUpdateParam.UpdateTypeEnum MasterDataUpdateType;
        /// <summary>
        /// Dati dei soggetti collegati a MasterData
        /// </summary>
        public IMasterDataEx LinkedMasterData;
        /// <summary>
        /// Dati dei soggetti collegati a MasterData (per comparazione di modifica)
        /// </summary>
        public IMasterDataEx LinkedMasterDataPrevious;
        /// <summary>
        /// Tipo di aggiornamento su LinkedMasterData
        /// </summary>
        public DataUpdateParam.UpdateTypeEnum LinkedMasterDataUpdateType;
        /// <summary>
        /// Hashtable che associa il MasterDataAddressId all'oggetto FileInfoOutgoingUpdateType identificando il tipo di aggiornamento del record
        /// che richiede un aggiornamento anche del file fisico sul FileStorage.
        /// </summary>
        public Hashtable AddressDataUpdateType = new Hashtable();

        /// <summary>
        /// Costruttore
        /// </summary>
        public ExportObjMasterData()
        { }

        /// <summary>
        /// Convenience constructor that leaves EntityType set to undefined.
        /// </summary>
        public ExportObjMasterData(string pIdstudio, string pOperatore, IMasterDataEx pMasterData)
            : this(pIdstudio, pOperatore, pMasterData, EntityTypeEnum.undefined)
        { }

        /// <summary>
        /// Costruttore
        /// </summary>
        /// <param name="pIdstudio">Identificativo dello studio di appartenenza del cliente/I.V.</param>
        /// <param name="pOperatore">Operatore che ha estratto I cento dallo studio.</param>
        /// <param name="pMasterData">Dati del cliente o coop comune.</param>
        /// <param name="pEntityType">Tipo dell'entità masterdata.</param>
        public ExportObjMasterData(string pIdstudio, string pOperatore, IMasterDataEx pMasterData, EntityTypeEnum pEntityType)
        {
            // The previous and linked data and both update types keep their defaults.
            // AddressDataUpdateType starts as an empty table, not null.
            Studio = pIdstudio;
            Operatore = pOperatore;
            this.MasterData = pMasterData;
            EntityType = pEntityType;
        }
        /// <summary>
        /// Enumerazione del tipo di entità esportata con l'oggetto.
        /// </summary>
        public enum EntityTypeEnum
        { 
            /// <summary>
            /// undefined is 0, so a field that was never assigned reads as undefined.
            /// </summary>
            undefined = 0,
            invoiceissuer = 1,
            customer =2
        }
    }
}
