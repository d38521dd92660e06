using System;
using System.Collections;
using System.Runtime.Remoting;


namespace VALLAREX.Cosmo.Interop
{
	public partial class TemplateReferenceTree
	{
		#region attribute
		#endregion

		#region methods
		#endregion

        /// <summary>
        /// Container of activity (activity may contain, differences, not present activity and not present docs.
        /// </summary>
		[Serializable]
		public class TemplateReferenceTreeCompareActivityList : ArrayList
		{
			#region constructors
			public TemplateReferenceTreeCompareActivityList()
			{
			}
			#endregion

			#region properties get/set
			/// <summary>
			/// Indexer
			/// </summary>
			public TemplateReferenceTreeCompareActivity this[int index]
			{
				get { return (TemplateReferenceTreeCompareActivity)base[index]; }
				set { base[index] = value; }
			}
			#endregion

		}
	}
}
