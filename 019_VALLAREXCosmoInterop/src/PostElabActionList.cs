/*
 * Keeps post-elaboration actions in a dictionary keyed by string and records result text on them
 * by key.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO.Compression;

namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// Lista delle azioni post-elaborazione 
	/// </summary>
    public class PostElabActionList
	{
        public Dictionary<string, IPostElabAction> ItemElabList = new Dictionary<string, IPostElabAction>();

		public void SetResultText(string pkey, string pText)
		{
			// A key that is not in the dictionary is ignored rather than throwing.
			if (ItemElabList.ContainsKey(pkey))
			{
				ItemElabList[pkey].ResultText = pText;
			}
		}

		public enum ResultEnum { success, error }
	}
}
