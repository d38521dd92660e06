using System;
using System.Xml.Serialization;

namespace VALLAREX.Cosmo.Interop
{
    [Serializable()]

    public class MasterDataCheckResultItem : ResultItem
    {
        /// <summary>
        /// Chiave da usare per richiedere la lista delle masterdata, la lista è di tipo MasterDataExList
        /// </summary>
        public const String DATAKEY_MASTERDATALIST = "masterdatalist";
    
        /// <summary>
        /// Chiave da usare per richiedere il nuovo codice che è stato impostato, il tipo è stringa
        /// </summary>
        public const String DATAKEY_NEWCODE = "newcode";
     
    }
}
