using System;

namespace VALLAREX.Cosmo.Interop
	{
	/// <summary>
	/// Serve per scambiare informazioni via het.tcp://
	/// l'intuizione nasce dal fatto che server e riceve utilizzano lo stresso stack Proxy/Channell
	/// </summary>
	[Serializable()]
	public class ChannelMessage
		{

		/// <summary>
		/// Topic and payload travel together in one serializable envelope for the shared
		/// proxy/channel stack.
		/// </summary>
		public ChannelTopic ChannelTopic;		// alaizazta per busta di trasporto

		/// <summary>
		/// Defaults to empty rather than null, but the two-argument constructor can still set it to
		/// null.
		/// </summary>
		public string Data = "";

		public ChannelMessage()
			{
			}

		public ChannelMessage(ChannelTopic pTopic, string pData)
			: this()
			{
			ChannelTopic = pTopic;
			Data = pData;
			}
		}
	}
