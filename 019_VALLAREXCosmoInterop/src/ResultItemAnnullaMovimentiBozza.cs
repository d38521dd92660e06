/*
 * Adds to ResultItem only two public constants naming data keys.
 */
using System;

namespace VALLAREX.Cosmo.Interop
	{
	[Serializable]
	public class ResultItemAnnullaMovimentiBozza : ResultItem
		{

		public const string DATA_KEY_REFERENCED_MOVS = "refmovs";
		public const string DATA_KEY_REFERENCED_CONTRACTMOVS = "refcontractmovs";

		}
	}
