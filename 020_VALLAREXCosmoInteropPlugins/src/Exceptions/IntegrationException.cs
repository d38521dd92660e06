using System;
using System.Runtime.Serialization;

namespace VALLAREX.Cosmo.Interop.Plugins.Exceptions
{
	/// <summary>
	/// An exception that is thrown when something that is not in
	/// the following list happends:
	/// </summary>
	/// <remarks>
	/// <para>Error #-1, "Unspecified IntegrationException"</para>
	/// <para>Error #001, "AuthenticationError"</para>
	/// <para>Error #002, "OperationAborted"</para>
	/// <para>Error #003, "CannotConnectToDB"</para>
	/// <para>Error #004, "OperatorAlreadyExists"</para>
	/// <para>Error #005, "CLientToUpdate"</para>
	/// <para>Error #006, "DBToUpdate"</para>
	/// <para>Error #007, "FileNotFound"</para>
	/// </remarks>
	[Serializable]
	public class IntegrationException : Exception
	{
		/// <summary>
		/// Text that goes with UnspecifiedError. No constructor shown here sets it as the message.
		/// </summary>
		public const string UnspecifiedErrorDescription = "Unspecified IntegrationException";

		/// <summary>
		/// <para>Error #-1, "Unspecified IntegrationException"</para>
		/// </summary>
		public const int UnspecifiedError = -1;

		/// <summary>
		/// <para>Error #001, "AuthenticationError"</para>
		/// </summary>
		public const int AuthenticationError = 1;

		/// <summary>
		/// <para>Error #002, "OperationAborted"</para>
		/// </summary>
		public const int OperationAborted = 2;

		/// <summary>
		/// <para>Error #003, "CannotConnectToDB"</para>
		/// </summary>
		public const int CannotConnectToDB = 3;

		/// <summary>
		/// <para>Error #004, "OperatorAlreadyExists"</para>
		/// </summary>
		public const int OperatorAlreadyExists = 4;

		/// <summary>
		/// <para>Error #005, "ClientToUpdate"</para>
		/// </summary>
		public const int ClientToUpdate = 5;

		/// <summary>
		/// <para>Error #006, "DBToUpdate"</para>
		/// </summary>
		public const int DBToUpdate = 6;

		/// <summary>
		/// <para>Error #007, "FileNotFound"</para>
		/// </summary>
		public const int FileNotFound = 7;

		/// <summary>
		/// Read only. It is set only by the constructors that take a code and by deserialization.
		/// </summary>
		public int Code
		{
            get { return _code; }
        }

        #region ============= Private members =============
        /// <summary>
        /// Starts at -1 (UnspecifiedError), so constructors without a code report that value.
        /// </summary>
        protected int _code = -1;
        #endregion

		#region ============ Constructors ============
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <remarks> Always constructs an exception with an Unspecified Error Message.</remarks>
		public IntegrationException() {}
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="message"> The error message</param>
		/// <remarks> constructs an exception with an Unspecified Code and a Specific Message.</remarks>
		public IntegrationException(string message) : base(message) {}

		/// <summary>
		/// Constructor.
		/// </summary>
        public IntegrationException(int pCode, string message)
			: base(message) 
		{
            _code =  pCode;
        }
		
		/// <summary>
		/// Constructor.
		/// </summary>
        public IntegrationException(string message, Exception innerException) : base(message, innerException) {}

		/// <summary>
		/// Constructor.
		/// </summary>
        public IntegrationException(int pCode, string message, Exception innerException)
			: base(message, innerException) 
		{
            this._code = pCode;
        }

		/// <summary>
		/// Needed to rebuild the exception after serialization. It expects an "ErrCode" entry, and
		/// GetInt32 throws if the entry is missing.
		/// </summary>
		public IntegrationException(SerializationInfo pInfo, StreamingContext pContext) : base(pInfo, pContext) 
		{
			_code = pInfo.GetInt32("ErrCode");
		}
		#endregion
		#region ============ Public methods ============
		/// <summary>
		/// satisfy serialization issues ???
		/// </summary>
		public override void GetObjectData(SerializationInfo pInfo, StreamingContext pContext) 
		{
			// The base call stores the message and inner exception first. The code is added after
			// that under the same key the deserializing constructor reads.
			base.GetObjectData(pInfo, pContext);
			pInfo.AddValue("ErrCode", this._code);

		}
		#endregion
	}
}
