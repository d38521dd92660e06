/*
 * Adds an address list to MasterDataExUsage, exposes the linked master data as a list, and
 * deep-copies itself through serialization.
 */
using System;
using System.Collections;
using System.Text;

namespace VALLAREX.Cosmo.Interop
{
    [Serializable]
    public class MasterDataComp : MasterDataExUsage
    {
        /// <summary>
        /// Created empty with the object; the SoggettoFatturante constructor that takes a
        /// MasterDataComp clones each entry from here.
        /// </summary>
        public ListOfAddress _addresses = new ListOfAddress();

        public System.Collections.ArrayList LinkedMasterDataAsList
        {
            get
            {
                // A new list on every call, with zero or one element; adding to it does not change
                // LinkedMasterData.
                ArrayList ar = new ArrayList();
                if (LinkedMasterData != null)
                {
                    ar.Add(LinkedMasterData);
                }
                return ar;
            }
        }

        #region ICloneable Members

        public object Clone()
        {
            // Serializes the whole graph, addresses and linked master data included, so the copy
            // shares no references with the original.
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter ichkListingBifForm = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            System.IO.MemoryStream ibichkListingMemStream = new System.IO.MemoryStream();
            ichkListingBifForm.Serialize(ibichkListingMemStream, this);
            ibichkListingMemStream.Flush();
            ibichkListingMemStream.Position = 0;
            return (MasterDataComp)ichkListingBifForm.Deserialize(ibichkListingMemStream);
        }

        #endregion

        /// <summary>
        /// Returns the base text unchanged, so addresses do not appear in the output.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder(base.ToString());
            return sb.ToString();
        }
    }
}
