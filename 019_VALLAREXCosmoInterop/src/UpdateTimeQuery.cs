/*
 * Adds a customer subject type-and-code string to the validity range inherited from ValidityRange,
 * as serializable query input.
 */
using System;
using VALLAREX.DataAccess.Interop;

namespace VALLAREX.Cosmo.Interop
{
	[Serializable]
	public class UpdateTimeQuery : ValidityRange
	{
		#region Public Methods

		#region Public Properties
		private string _customerSubjectTypeAndCode;
		public string CustomerSubjectTypeAndCode {get {return _customerSubjectTypeAndCode;} set {_customerSubjectTypeAndCode = value;}}



		#endregion Public Properties

		#endregion Public Methods
	}
}
