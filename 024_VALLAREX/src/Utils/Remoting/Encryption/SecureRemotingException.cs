using System;
using System.Runtime.Remoting;
using System.Runtime.Serialization;

namespace VALLAREX.Utils.Remoting.Encryption
{
    /// <summary>
    /// Generic SecureRemote error
    /// </summary>
    [Serializable]
    public class SecureRemotingException : RemotingException
    {
        /// <summary>
        /// Build a new instance of the SecureRemote exception
        /// </summary>
        public SecureRemotingException()
            : base()
        {
        }

        /// <summary>
        /// Build a new instance of the SecureRemote exception
        /// </summary>
        /// <param name="message">An informative message</param>
        public SecureRemotingException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Build a new instance of the SecureRemote exception
        /// </summary>
        /// <param name="message">An informative message</param>
        /// <param name="innerException">The exception to wrap</param>
        public SecureRemotingException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Build a new instance of the SecureRemote exception
        /// </summary>
        /// <param name="info">Serialized object data</param>
        /// <param name="context">The source for the serialized representation</param>
        protected SecureRemotingException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>Performs the actual serialization</summary>
        /// <param name="info">Serialized object data</param>
        /// <param name="context">The source for the serialized representation</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Only delegates to the base, so this exception carries no data of its own when
            // serialized across a remoting boundary. A field added to this class must be written
            // here and read back in the protected serialization constructor, or it is lost in
            // transit.
            base.GetObjectData(info, context);
        }
    }
}
