using System;
using System.Collections;

namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Classe estesa dei dati di una directory
    /// </summary>
    [Serializable]
    public class MasterDataExList : ArrayList
    {
        /// <summary>
        /// Hides the untyped indexer with a cast; a non-MasterDataEx item throws
        /// InvalidCastException on read. Access through an ArrayList reference bypasses the cast.
        /// </summary>
        public new MasterDataEx this[int index]
        {
            get { return (MasterDataEx)(base[index]); }
            set { base[index] = value; }
        }

    }

}
