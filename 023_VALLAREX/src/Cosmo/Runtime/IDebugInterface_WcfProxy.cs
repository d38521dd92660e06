/*
 * Forwards each IDebugInterface call to a WCF channel that ChannelCache.SmartCreateChannel
 * supplies from the stored connection values. A call first runs on the channel asked for with the
 * discard flag false. On CommunicationException the error is traced as a warning and the call is
 * repeated once with the flag true. Other exceptions, or a failed retry, reach the caller.
 */
namespace VALLAREX.Cosmo.Runtime
{
	using System;
	using System.ServiceModel;
	using Trace = VALLAREX.Utils.Trace;

	using VALLAREX.Cosmo.Interop;

	public class IDebugInterface_wcfproxy : IDebugInterface
	{
		#region Private DATA MEMBERS
		private string mServer;
		private string mport;
		private string mwcfbaseaddress;

		private SecurityParameters mwcfSecurityParameters;
		private object mCallBack;

		#endregion

		public IDebugInterface_wcfproxy(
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
		/// All five stored values are passed unchanged; pDiscardCurrentInstance is false on a first
		/// attempt and true only on the retry.
		/// </summary>
		private IDebugInterface pfGetProxy(bool pDiscardCurrentInstance)
		{
			return ChannelCache.SmartCreateChannel<IDebugInterface>(mServer, mport, mwcfbaseaddress, mwcfSecurityParameters, mCallBack, pDiscardCurrentInstance);
		}


		public void PingInfo(out bool ping, out int pingInterval)
		{
			try
			{
				pfGetProxy(false).PingInfo(out ping, out pingInterval);
			}
			catch(CommunicationException pException)
			{
				// The retry runs inside the trace context, which is disposed whether it returns or
				// throws; ping and pingInterval then hold the retry's values.
				using (Trace.TraceContext lTrace = new Trace.TraceContext())
				{
					lTrace.TraceError(pException, System.Diagnostics.TraceEventType.Warning);

					// retry after discarding channel
					pfGetProxy(true).PingInfo(out ping, out pingInterval);
				}
			}
		}

		public byte[] SpeedTest(byte[] pIn, Int32 pReplaySize, Int32 pDelayInSeconds)
		{
			try
			{
				return pfGetProxy(false).SpeedTest(pIn, pReplaySize, pDelayInSeconds);
			}
			catch(CommunicationException pException)
			{
				using (Trace.TraceContext lTrace = new Trace.TraceContext())
				{
					lTrace.TraceError(pException, System.Diagnostics.TraceEventType.Warning);

					// retry after discarding channel
					return pfGetProxy(true).SpeedTest(pIn, pReplaySize, pDelayInSeconds);
				}
			}

		}
	}
}
