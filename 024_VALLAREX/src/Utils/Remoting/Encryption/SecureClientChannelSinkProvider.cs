using System;
using System.IO;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Messaging;
using System.Security.Cryptography;

namespace VALLAREX.Utils.Remoting.Encryption
{
    /// <summary>
    /// Provider put after the formatter when Client/Remoting/rsecured is TRUE (DynaCaller). Its sink first
    /// sends the server an RSA public key (SendingPublicKey), gets back the shared key and IV encrypted with
    /// it (SendingSharedKey), then sends each request encrypted with that key (SendingEncryptedMessage) and
    /// decrypts the answer (SendingEncryptedResult); a server that no longer knows the transaction
    /// (UnknownIdentifier) gets a new key exchange and the request once more.
    /// </summary>
    public class SecureClientChannelSinkProvider : IClientChannelSinkProvider
    {
        public IClientChannelSinkProvider Next { get; set; }

        public IClientChannelSink CreateSink(IChannelSender channel, string url, object remoteChannelData)
        {
            return new SecureClientChannelSink(Next.CreateSink(channel, url, remoteChannelData));
        }
    }

    internal class SecureClientChannelSink : PassThroughSink
    {
        readonly object m_Lock = new object();
        Guid m_TransactionID;
        SymmetricAlgorithm m_SharedKey;

        public SecureClientChannelSink(IClientChannelSink next) : base(next)
        {
        }

        public override void ProcessMessage(IMessage msg, ITransportHeaders requestHeaders, Stream requestStream, out ITransportHeaders responseHeaders, out Stream responseStream)
        {
            byte[] request = ReadAll(requestStream);
            for (int attempt = 0; ; attempt++)
            {
                SymmetricAlgorithm key;
                string id;
                lock (m_Lock)
                {
                    if (m_SharedKey == null)
                        ExchangeKeys(msg);
                    key = m_SharedKey;
                    id = m_TransactionID.ToString();
                }
                requestHeaders[CommonHeaders.Transaction] = SecureTransaction.SendingEncryptedMessage.ToString();
                requestHeaders[CommonHeaders.ID] = id;
                NextChannelSink.ProcessMessage(msg, requestHeaders, new MemoryStream(Transform(key.CreateEncryptor(), request)), out responseHeaders, out responseStream);

                string transaction = (string)responseHeaders[CommonHeaders.Transaction];
                if (transaction == SecureTransaction.SendingEncryptedResult.ToString())
                {
                    responseStream = new MemoryStream(Transform(key.CreateDecryptor(), ReadAll(responseStream)));
                    return;
                }
                if (transaction != SecureTransaction.UnknownIdentifier.ToString() || attempt > 0)
                    throw new SecureRemotingException("Unexpected secure transaction answer: " + transaction);
                lock (m_Lock)
                {
                    m_SharedKey = null;
                }
            }
        }

        void ExchangeKeys(IMessage msg)
        {
            using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider())
            {
                Guid id = Guid.NewGuid();
                TransportHeaders headers = new TransportHeaders();
                headers[CommonHeaders.Transaction] = SecureTransaction.SendingPublicKey.ToString();
                headers[CommonHeaders.ID] = id.ToString();
                headers[CommonHeaders.PublicKey] = rsa.ToXmlString(false);
                ITransportHeaders responseHeaders;
                Stream responseStream;
                NextChannelSink.ProcessMessage(msg, headers, new MemoryStream(), out responseHeaders, out responseStream);
                if ((string)responseHeaders[CommonHeaders.Transaction] != SecureTransaction.SendingSharedKey.ToString())
                    throw new SecureRemotingException("The server did not send the shared key");

                SymmetricAlgorithm shared = new RijndaelManaged();
                shared.Key = rsa.Decrypt(Convert.FromBase64String((string)responseHeaders[CommonHeaders.SharedKey]), false);
                shared.IV = rsa.Decrypt(Convert.FromBase64String((string)responseHeaders[CommonHeaders.SharedIV]), false);
                m_SharedKey = shared;
                m_TransactionID = id;
            }
        }

        static byte[] ReadAll(Stream stream)
        {
            MemoryStream copy = new MemoryStream();
            stream.CopyTo(copy);
            return copy.ToArray();
        }

        static byte[] Transform(ICryptoTransform transform, byte[] data)
        {
            using (transform)
                return transform.TransformFinalBlock(data, 0, data.Length);
        }

        public override void AsyncProcessRequest(IClientChannelSinkStack sinkStack, IMessage msg, ITransportHeaders headers, Stream stream)
        {
            ITransportHeaders responseHeaders;
            Stream responseStream;
            ProcessMessage(msg, headers, stream, out responseHeaders, out responseStream);
            sinkStack.AsyncProcessResponse(responseHeaders, responseStream);
        }
    }
}
