/*
 * Pairs one Prestazione with its price levels and offers a deep copy made by binary serialization
 * of the whole object graph.
 */
using System;
using VALLAREX.Utils;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace VALLAREX.Cosmo.Interop
{
    [Serializable()]
    public class PrestazioneEx
    {
        #region Fields
        private Prestazione _prestazione;
        private ServCodePriceLevels _servCodePriceLevels = new ServCodePriceLevels();
        #endregion Fields

        #region Constructor
        public PrestazioneEx()
        {
        }

        /// <summary>
        /// pPriceLevels itself is never stored; its entries are added to the collection this
        /// instance created at field declaration.
        /// </summary>
        public PrestazioneEx(Prestazione pServCode, ServCodePriceLevels pPriceLevels)
        {
            this._prestazione = pServCode;
            this._servCodePriceLevels.AddRange(pPriceLevels);
        }
        #endregion Constructor

        #region Public Methods
        public ServCodePriceLevels PriceLevels
        {
            get { return _servCodePriceLevels; }
        }
        public Prestazione ServCode
        {
            get { return _prestazione; }
            set { _prestazione = value; }
        }
        /// <summary>
        /// Serializes this instance into memory, rewinds to position 0 so deserialization reads
        /// from the start, and returns the rebuilt copy; it throws if any reachable object is not
        /// serializable.
        /// </summary>
        public object Clone()
        {
            // Copio via serializzazione
            BinaryFormatter formatter = new BinaryFormatter();
            MemoryStream mem = new MemoryStream();
            formatter.Serialize(mem, this);
            mem.Flush();
            mem.Position = 0;
            return formatter.Deserialize(mem);
        }
        #endregion Public Methods
    }
}
