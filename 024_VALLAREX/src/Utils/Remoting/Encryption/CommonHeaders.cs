using System;
using System.ServiceModel.Channels;
using System.Security.Cryptography;

namespace VALLAREX.Utils.Remoting.Encryption
{
    /// <summary>
    /// Header names shared by both ends of a call. Renaming one breaks matching between sender and
    /// receiver.
    /// </summary>
    internal class CommonHeaders
    {
        public const String ID = "sc_TransactionID";
        public const String Transaction = "sc_TransactionType";
        public const String PublicKey = "sc_PublicKey";
        public const String SharedKey = "sc_SharedKey";
        public const String SharedIV = "sc_SharedIV";
    }
}
