/*
 * Declares the abstract base shared by every comparison result node: a list of field-level
 * differences and a list of deadline results. Both lists start empty and are filled by the
 * subclass factories. IsDifferent is left to each subclass, which decides which of its own lists
 * count.
 */
using System;
using System.Collections;
using System.Runtime.Remoting;
using System.Runtime.Serialization.Formatters.Binary;


namespace VALLAREX.Cosmo.Interop
{
	public partial class TemplateReferenceTree
	{
		#region attribute
		#endregion

		#region methods
		#endregion

		[Serializable]
		public abstract class TemplateReferenceTreeCompare
		{
			#region attributes
			protected CompareResultItemList _differences = new CompareResultItemList();
			
			protected ArrayList _compareResultDeadLines = new ArrayList();
			#endregion

			#region properties
			/// <summary>
			/// Get Differences
			/// </summary>
			public CompareResultItemList Differences
			{
				get
				{
					return _differences;
				}
			}

            /// <summary>
            /// Get Deadlines
            /// </summary>
            public ArrayList CompareResultDeadLines
            {
                get
                {
                    return _compareResultDeadLines;
                }
            }
			#endregion

			#region methods
			public abstract bool IsDifferent();
			#endregion
		}
	}
}
