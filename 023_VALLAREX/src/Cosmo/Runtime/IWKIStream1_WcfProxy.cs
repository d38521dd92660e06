/*
 * Proxies stream transfers to a remote WCF service through a channel that
 * ChannelCache.SmartCreateChannel supplies from the stored connection values. GetStream,
 * GetNextchunk and GetDataInfo return the service's response objects, and SendStream sends content
 * and returns nothing. Each call runs once with the discard flag false. On CommunicationException
 * it is traced as a warning and repeated once with the flag true, and a second failure propagates.
 */
namespace VALLAREX.Cosmo.Runtime
{
	using System.ServiceModel;
	using System.Data;
	using Trace = VALLAREX.Utils.Trace;

	using VALLAREX.Cosmo.Interop;

	/// <summary>
	/// The three interfaces are met by the public methods below, and all of them call the one
	/// IWKIStream1 channel.
	/// </summary>
	public class IWKIStream1_wcfproxy : IWKIStream1, IWKIStreamDownload1, IWKIStreamUpload1
	{
		#region Private DATA MEMBERS
		private string mServer;
		private string mport;
		private string mwcfbaseaddress;

		private SecurityParameters mwcfSecurityParameters;
		private object mCallBack;
		#endregion


		public IWKIStream1_wcfproxy(
			string pServer,
			string pport,
			string pwcfbaseaddress,

			SecurityParameters pSecurityParameters,
			object pCallBack)
		{
			mServer = pServer;
			mport = pport;
			mwcfbaseaddress = pwcfbaseaddress;

			mwcfSecurityParameters = pSecurityParameters;
			mCallBack = pCallBack;
		}



		/// <summary>
		/// Even calls made through IWKIStreamDownload1 or IWKIStreamUpload1 request an IWKIStream1
		/// channel.
		/// </summary>
		private IWKIStream1 pfGetProxy(bool pDiscardCurrentInstance)
		{
			return ChannelCache.SmartCreateChannel<IWKIStream1>(mServer, mport, mwcfbaseaddress, mwcfSecurityParameters, mCallBack, pDiscardCurrentInstance);
		}


		public string Ping(string pIn)
		{
			try
			{
				return pfGetProxy(false).Ping(pIn);
			}
			catch(CommunicationException pException)
			{
				using (Trace.TraceContext lTrace = new Trace.TraceContext())
				{
					lTrace.TraceError(pException, System.Diagnostics.TraceEventType.Warning);

					// retry after discarding channel
					return pfGetProxy(true).Ping(pIn);
				}
			}
		}
		

		public StreamResponse1 GetStream(StreamRequest1 StreamRequest)
		{
			try
			{
				return pfGetProxy(false).GetStream(StreamRequest);
			}
			catch(CommunicationException pException)
			{
				using (Trace.TraceContext lTrace = new Trace.TraceContext())
				{
					lTrace.TraceError(pException, System.Diagnostics.TraceEventType.Warning);

					// retry after discarding channel
					return pfGetProxy(true).GetStream(StreamRequest);
				}
			}
		}
		
		
		/// <summary>
		/// A failure while fetching a chunk repeats only that chunk request; the caller's own
		/// sequence of requests is not restarted.
		/// </summary>
		public NextChunkResponse1 GetNextchunk(NextChunkRequest1 NextChunkRequest1)
		{
			try
			{
				return pfGetProxy(false).GetNextchunk(NextChunkRequest1);
			}
			catch(CommunicationException pException)
			{
				using (Trace.TraceContext lTrace = new Trace.TraceContext())
				{
					lTrace.TraceError(pException, System.Diagnostics.TraceEventType.Warning);

					// retry after discarding channel
					return pfGetProxy(true).GetNextchunk(NextChunkRequest1);
				}
			}
		}
		
		
		public DataCheckResponse1 GetDataInfo(StreamUpToDateRequest1 StreamUpToDateReqeust1)
		{
			try
			{
				return pfGetProxy(false).GetDataInfo(StreamUpToDateReqeust1);
			}
			catch(CommunicationException pException)
			{
				using (Trace.TraceContext lTrace = new Trace.TraceContext())
				{
					lTrace.TraceError(pException, System.Diagnostics.TraceEventType.Warning);

					// retry after discarding channel
					return pfGetProxy(true).GetDataInfo(StreamUpToDateReqeust1);
				}
			}
		}
		
		
		/// <summary>
		/// The same content object is sent on the retry, so an upload that reached the service
		/// before the first failure is sent twice.
		/// </summary>
		public void SendStream(StreamToServerContent1 StreamToServerContent1)
		{
			try
			{
				pfGetProxy(false).SendStream(StreamToServerContent1);
			}
			catch(CommunicationException pException)
			{
				using (Trace.TraceContext lTrace = new Trace.TraceContext())
				{
					lTrace.TraceError(pException, System.Diagnostics.TraceEventType.Warning);

					// retry after discarding channel
					pfGetProxy(true).SendStream(StreamToServerContent1);
				}
			}
		}
		
	}
}
