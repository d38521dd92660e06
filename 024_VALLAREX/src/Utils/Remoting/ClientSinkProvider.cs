using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Messaging;
using VALLAREX.Utils.Trace;

namespace VALLAREX.Utils.Remoting
{
    /// <summary>
    /// First provider of the client's Remoting channel (DynaCaller): its sink takes each call as a message
    /// and hands it to the formatter sink after it. The SmartContext travels in the call context by itself
    /// (it is ILogicalThreadAffinative).
    /// </summary>
    public class ClientSinkProvider : IClientChannelSinkProvider
    {
        public IClientChannelSinkProvider Next { get; set; }

        public IClientChannelSink CreateSink(IChannelSender channel, string url, object remoteChannelData)
        {
            return new ClientSink(Next.CreateSink(channel, url, remoteChannelData));
        }

        class ClientSink : PassThroughSink, IMessageSink
        {
            public ClientSink(IClientChannelSink next) : base(next)
            {
            }

            public IMessageSink NextSink
            {
                get { return (IMessageSink)NextChannelSink; }
            }

            public IMessage SyncProcessMessage(IMessage msg)
            {
                return NextSink.SyncProcessMessage(msg);
            }

            public IMessageCtrl AsyncProcessMessage(IMessage msg, IMessageSink replySink)
            {
                return NextSink.AsyncProcessMessage(msg, replySink);
            }
        }
    }

    /// <summary>
    /// Provider put after the formatter when Client/Settings/netperfrem is TRUE: its sink traces the bytes
    /// and the time of each request and response as they go on the wire.
    /// </summary>
    public class ClientSinkProviderRaw : IClientChannelSinkProvider
    {
        public IClientChannelSinkProvider Next { get; set; }

        public IClientChannelSink CreateSink(IChannelSender channel, string url, object remoteChannelData)
        {
            return new RawSink(Next.CreateSink(channel, url, remoteChannelData), url);
        }

        class RawSink : PassThroughSink
        {
            readonly string m_Url;

            public RawSink(IClientChannelSink next, string url) : base(next)
            {
                m_Url = url;
            }

            public override void ProcessMessage(IMessage msg, ITransportHeaders requestHeaders, Stream requestStream, out ITransportHeaders responseHeaders, out Stream responseStream)
            {
                Stopwatch watch = Stopwatch.StartNew();
                long sent = requestStream.CanSeek ? requestStream.Length : -1;
                base.ProcessMessage(msg, requestHeaders, requestStream, out responseHeaders, out responseStream);
                long received = responseStream != null && responseStream.CanSeek ? responseStream.Length : -1;
                using (TraceContext tc = new TraceContext())
                {
                    tc.TraceMessage(string.Format("netperfrem {0} {1}: sent {2} bytes, received {3} bytes in {4} ms",
                        m_Url, msg.Properties["__MethodName"], sent, received, watch.ElapsedMilliseconds));
                }
            }
        }
    }

    /// <summary>
    /// Client channel sink that hands each request to the next sink as it is; the sinks above derive from it.
    /// </summary>
    public class PassThroughSink : BaseChannelSinkWithProperties, IClientChannelSink
    {
        readonly IClientChannelSink m_Next;

        public PassThroughSink(IClientChannelSink next)
        {
            m_Next = next;
        }

        public IClientChannelSink NextChannelSink
        {
            get { return m_Next; }
        }

        public virtual void ProcessMessage(IMessage msg, ITransportHeaders requestHeaders, Stream requestStream, out ITransportHeaders responseHeaders, out Stream responseStream)
        {
            m_Next.ProcessMessage(msg, requestHeaders, requestStream, out responseHeaders, out responseStream);
        }

        public virtual void AsyncProcessRequest(IClientChannelSinkStack sinkStack, IMessage msg, ITransportHeaders headers, Stream stream)
        {
            m_Next.AsyncProcessRequest(sinkStack, msg, headers, stream);
        }

        public void AsyncProcessResponse(IClientResponseChannelSinkStack sinkStack, object state, ITransportHeaders headers, Stream stream)
        {
            sinkStack.AsyncProcessResponse(headers, stream);
        }

        public Stream GetRequestStream(IMessage msg, ITransportHeaders headers)
        {
            return null;
        }
    }
}
