using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Remoting;



using VALLAREX.DataAccess.Globalization;

namespace VALLAREX.Cosmo.Interop
{
	public partial class TemplateReferenceTree
	{
		#region attribute
		#endregion

		#region methods
		#endregion

		/// <summary>
		/// Document List containg Docs only not present (doc.Id not found)
        /// or not found (files not exising on hard disk even if in database)
        /// (idCodice, dataOra, nomeFile, dimensione)
		/// </summary>
		[Serializable]
		public class TemplateReferenceTreeCompareDocList : ArrayList
		{
			#region constructors
			public TemplateReferenceTreeCompareDocList()
			{
			}
			#endregion

			#region properties get/set
			/// <summary>
			/// Indexer
			/// </summary>
			public TemplateReferenceTreeCompareDoc this[int index]
			{
				get { return (TemplateReferenceTreeCompareDoc)base[index]; }
				set { base[index] = value; }
			}
			#endregion
		}
	}
}
