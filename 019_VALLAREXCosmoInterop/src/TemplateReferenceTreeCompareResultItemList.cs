/*
 * Holds field-level comparison output. It defines a list type with a typed indexer and an item
 * that pairs one outcome with the field it concerns; GetResultEx produces one such item per kept
 * slot.
 */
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

		[Serializable]
		public class CompareResultItemList : ArrayList
		{
			#region constructors
			public CompareResultItemList()
			{
			}
			#endregion

			#region properties get/set
			/// <summary>
			/// Indexer
			/// </summary>
			public CompareResultItem this[int index]
			{
				// The typed indexer casts, so adding anything other than a CompareResultItem
				// through the base Add makes reads throw InvalidCastException.
				get { return (CompareResultItem)base[index]; }
				set { base[index] = value; }
			}
			#endregion
		}


        /// <summary>
        /// Result item.
        /// </summary>
		[Serializable]
		public class CompareResultItem
		{
			#region attributes
			public CompareBase.CompareResultValueEnum Check;
			public TemplateReferenceTree.FieldFilterEnum Field;
			#endregion

			public CompareResultItem(TemplateReferenceTree.CompareBase.CompareResultValueEnum check, TemplateReferenceTree.FieldFilterEnum field)
			{
				Field = field;
				Check = check;
			}
		}
	}
}
