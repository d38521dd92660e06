using System;
using System.Collections;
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
        /// Task list may contain both differences, and not found or not present documents.
        /// </summary>
		[Serializable]
		public class TemplateReferenceTreeCompareTaskList : ArrayList
		{
			#region constructors
			public TemplateReferenceTreeCompareTaskList()
			{
			}
			#endregion

			#region properties get/set
			/// <summary>
			/// Indexer
			/// </summary>
			public TemplateReferenceTreeCompareTask this[int index]
			{
				get { return (TemplateReferenceTreeCompareTask)base[index]; }
				set { base[index] = value; }
			}
			#endregion
		}
	}
}
