/*
 * Pairs a comparison outcome with an untyped value; CreateTaskDifferent adds two of these to a
 * task result's deadline list.
 */
using System;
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
        /// Result item.
        /// </summary>
        [Serializable]
        public class CompareResultDeadLine
        {
            #region attributes
            public CompareBase.CompareResultValueEnum Check;
            /// <summary>
            /// Typed as object, so readers must cast it back to whatever was stored.
            /// </summary>
            public Object Value;
            #endregion

            /// <summary>
            /// For now value is a DeadLine
            /// </summary>
            public CompareResultDeadLine(TemplateReferenceTree.CompareBase.CompareResultValueEnum check, Object value)
            {
                Check = check;
                Value = value;
            }
        }
	}
}
