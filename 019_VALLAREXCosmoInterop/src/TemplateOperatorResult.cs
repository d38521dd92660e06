/*
 * Result of a template operator call: the operator struct, null until set, and an ErrorClassList.
 * The ErrorClassList is created with the object and exposed without a setter, so callers add
 * errors to that instance.
 */
using System;

using VALLAREX.Cosmo.Interop.Plugins;

namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// Delegato
	/// </summary>
    [Serializable]
    public class TemplateOperatorResult : ResultItemBase
    {

		#region Proprieta

		public ErrorClassList Errors
		{
			get
			{
				return _errors;
			}
		}
		/// <summary>
		/// Item
		/// </summary>
		public TemplateOperatorForStruct Operator
		{
			get
			{
				return _operator;
			}
			set
			{
				_operator = value;
			}
		}
		private TemplateOperatorForStruct _operator;
		private ErrorClassList _errors = new ErrorClassList();

		#endregion

    }
}
