using System;

namespace VALLAREX.DataAccess.Core
{
	#region FkViolationException
	/// <summary>
	/// Represents exceptions happened on the data layer
	/// </summary>
	[Serializable]
	public class FkViolationException : SmartException
	{
		/// <summary>
		/// The table involved in case of error
		/// </summary>
		public string TableName;

		/// <summary>
		/// Default constructor for class FkViolationException, signals a violation 
		/// of foreign key in given table
		/// </summary>
		/// <param name="p_Message">Custom message</param>
		/// <param name="p_Table">Offending table</param>
		public FkViolationException(string p_Message, string p_Table) : base(p_Message, SmartExceptionCodes.GENERIC_DATA_ERROR)
		{
			// Always uses GENERIC_DATA_ERROR as the category; use the overloads that take a code
			// to choose another.
			TableName = p_Table;
		}
		
		/// <summary>
		/// Given message and given <c>SmartExceptionCodes></c> error code constructor
		/// </summary>
		/// <param name="p_Message">Contextual exception message</param>
		/// <param name="p_ErrorCode"><c>SmartExceptionCodes></c> error category</param>
		public FkViolationException(string p_Message, SmartExceptionCodes p_ErrorCode, string p_Table) : base(p_Message, p_ErrorCode) 
		{
			// Same as the constructor above, but the caller chooses the error category.
			TableName = p_Table;
		}

		/// <summary>
		/// Message and inner exception constructor
		/// </summary>
		/// <param name="p_Message">Contextual exception message</param>
		/// <param name="p_InnerException">Original <see cref="Exception"/> that triggered the exception</param>
		public FkViolationException(string p_Message, Exception p_InnerException, string p_Table) : base(p_Message, SmartExceptionCodes.GENERIC_DATA_ERROR, p_InnerException)
		{
			// Keeps the original exception as the inner exception and uses GENERIC_DATA_ERROR as
			// the category.
			TableName = p_Table;
		}
		
		/// <summary>
		/// Given message and inner exception and <c>SmartExceptionCodes></c> error code constructor
		/// </summary>
		/// <param name="p_Message">Contextual exception message</param>
		/// <param name="p_InnerException">Original <see cref="Exception"/> that triggered the exception</param>
		/// <param name="p_ErrorCode"><c>SmartExceptionCodes></c> error category</param>
		public FkViolationException(string p_Message, Exception p_InnerException, SmartExceptionCodes p_ErrorCode, string p_Table) : base (p_Message, p_ErrorCode, p_InnerException)
		{
			// Full form: message, inner exception, error category and table name.
			TableName = p_Table;
		}
	}
	#endregion
}
