using System.Collections;
using System.IO;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Messaging;
using VALLAREX.Utils.Trace;

namespace VALLAREX.Utils.Remoting
{
    /// <summary>
    /// Server channel sink provider that traces each remoting call (method, object URI) before
    /// handing it on; placed after the formatter sink, so it sees the deserialised message.
    /// </summary>
    public class LoggingServerSinkProvider : IServerChannelSinkProvider
    {
        private IServerChannelSinkProvider m_Next;

        public IServerChannelSinkProvider Next
        {
            get { return m_Next; }
            set { m_Next = value; }
        }

        public IServerChannelSink CreateSink(IChannelReceiver channel)
        {
            IServerChannelSink lNextSink = m_Next != null ? m_Next.CreateSink(channel) : null;
            return new LoggingServerSink(lNextSink);
        }

        public void GetChannelData(IChannelDataStore channelData)
        {
        }
    }

    /// <summary>
    /// The sink of LoggingServerSinkProvider.
    /// </summary>
    public class LoggingServerSink : IServerChannelSink
    {
        private IServerChannelSink m_NextChannelSink;

        public LoggingServerSink(IServerChannelSink pNextChannelSink)
        {
            m_NextChannelSink = pNextChannelSink;
        }

        public IServerChannelSink NextChannelSink
        {
            get { return m_NextChannelSink; }
        }

        public IDictionary Properties
        {
            get { return null; }
        }

        public ServerProcessing ProcessMessage(IServerChannelSinkStack sinkStack, IMessage requestMsg, ITransportHeaders requestHeaders, Stream requestStream,
            out IMessage responseMsg, out ITransportHeaders responseHeaders, out Stream responseStream)
        {
            using (TraceContext lTc = new TraceContext(System.Diagnostics.TraceEventType.Information))
            {
                IMethodMessage lMethodMessage = requestMsg as IMethodMessage;
                if (lMethodMessage != null)
                {
                    lTc.TraceMessage("Remoting call " + lMethodMessage.TypeName + "." + lMethodMessage.MethodName + " uri=" + lMethodMessage.Uri, System.Diagnostics.TraceEventType.Information);
                }
                ServerProcessing lProcessing = m_NextChannelSink.ProcessMessage(sinkStack, requestMsg, requestHeaders, requestStream, out responseMsg, out responseHeaders, out responseStream);
                IMethodReturnMessage lReturn = responseMsg as IMethodReturnMessage;
                if (lReturn != null && lReturn.Exception != null)
                {
                    lTc.TraceError(lReturn.Exception, System.Diagnostics.TraceEventType.Warning);
                }
                return lProcessing;
            }
        }

        public void AsyncProcessResponse(IServerResponseChannelSinkStack sinkStack, object state, IMessage msg, ITransportHeaders headers, Stream stream)
        {
            sinkStack.AsyncProcessResponse(msg, headers, stream);
        }

        public Stream GetResponseStream(IServerResponseChannelSinkStack sinkStack, object state, IMessage msg, ITransportHeaders headers)
        {
            return null;
        }
    }
}
