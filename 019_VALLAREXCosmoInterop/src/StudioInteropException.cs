/*
 * An InteropException subtype that adds no state. Every constructor forwards its arguments
 * unchanged to the matching base constructor.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace VALLAREX.Cosmo.Interop
{
	[Serializable]
	public class StudioInteropException : InteropException
	{
		#region Public Methods
		public StudioInteropException() : base() {
		}
		public StudioInteropException(string pMsg) : base(pMsg) {
		}
		/// <summary>
		/// Casts null to string so the compiler picks the base constructor taking an int and a
		/// string.
		/// </summary>
		public StudioInteropException(int pCode) : base(pCode, (string)null) {
		}
		public StudioInteropException(int pCode, string pMsg) : base(pCode, pMsg) {
		}
		public StudioInteropException(string pMsg, Exception pExc) : base(pMsg, pExc) {
		}
		public StudioInteropException(int pCode, string pMsg, Exception pExc) : base(pCode, pMsg, pExc) {
		}
		/// <summary>
		/// The constructor that runtime deserialization calls for this Serializable exception.
		/// </summary>
		public StudioInteropException(SerializationInfo pInfo, StreamingContext pContext)
			: base(pInfo, pContext) {
		}
		/// <summary>
		/// Only forwards to the base, because this class has no fields of its own to write.
		/// </summary>
		public override void GetObjectData(SerializationInfo pInfo, StreamingContext pContext) {
			base.GetObjectData(pInfo, pContext);
		}
		#endregion
	}
}
