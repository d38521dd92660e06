using System;
using System.Collections.Generic;
using System.ServiceModel.Channels;
using System.Xml;

namespace VALLAREX.Utils.WCF.Encoders
{
	/// <summary>
	/// Message encoding element of the dynamic (compressing) encoder: it keeps the inner encodings by name,
	/// the default one, the providers, algorithms and levels offered and the transport's largest message, and
	/// hands them to DynamicEncoderFactory.
	/// </summary>
	public class DynamicEncoderMessageBindingElement : MessageEncodingBindingElement
	{
		public DynamicEncoderMessageBindingElement()
		{
			InnerBindingElements = new Dictionary<string, MessageEncodingBindingElement>();
			DefaultMessageEncoding = "BinaryMessageEncoding";
			Providers = "CLR";
			Algorithms = CompressionAlgorithm.All;
			Levels = CompressionLevel.All;
			MaxReceivedMessageSize = long.MaxValue;
		}

		private DynamicEncoderMessageBindingElement(DynamicEncoderMessageBindingElement other)
		{
			InnerBindingElements = new Dictionary<string, MessageEncodingBindingElement>();
			foreach (KeyValuePair<string, MessageEncodingBindingElement> kvp in other.InnerBindingElements)
			{
				InnerBindingElements.Add(kvp.Key, kvp.Value != null ? (MessageEncodingBindingElement)kvp.Value.Clone() : null);
			}
			DefaultMessageEncoding = other.DefaultMessageEncoding;
			Providers = other.Providers;
			Algorithms = other.Algorithms;
			Levels = other.Levels;
			MaxReceivedMessageSize = other.MaxReceivedMessageSize;
		}

		public IDictionary<string, MessageEncodingBindingElement> InnerBindingElements { get; private set; }
		public string DefaultMessageEncoding { get; set; }
		public string Providers { get; set; }
		public CompressionAlgorithm Algorithms { get; set; }
		public CompressionLevel Levels { get; set; }
		/// <summary>
		/// The largest message, once decompressed, that the encoder reads: the transport's MaxReceivedMessageSize,
		/// taken when the binding builds its channels.
		/// </summary>
		public long MaxReceivedMessageSize { get; set; }

		private MessageEncodingBindingElement DefaultBindingElement
		{
			get
			{
				MessageEncodingBindingElement element = null;
				if (DefaultMessageEncoding != null)
				{
					InnerBindingElements.TryGetValue(DefaultMessageEncoding, out element);
				}
				return element;
			}
		}

		public override MessageVersion MessageVersion
		{
			get { return DefaultBindingElement != null ? DefaultBindingElement.MessageVersion : MessageVersion.Default; }
			set
			{
				foreach (MessageEncodingBindingElement element in InnerBindingElements.Values)
				{
					if (element != null) element.MessageVersion = value;
				}
			}
		}

		public override MessageEncoderFactory CreateMessageEncoderFactory()
		{
			return new DynamicEncoderFactory(this);
		}

		public override BindingElement Clone()
		{
			return new DynamicEncoderMessageBindingElement(this);
		}

		public override T GetProperty<T>(BindingContext context)
		{
			if (typeof(T) == typeof(XmlDictionaryReaderQuotas) && DefaultBindingElement != null)
			{
				return DefaultBindingElement.GetProperty<T>(context);
			}
			return base.GetProperty<T>(context);
		}

		public override IChannelFactory<TChannel> BuildChannelFactory<TChannel>(BindingContext context)
		{
			if (context == null) throw new ArgumentNullException("context");
			TransportBindingElement transport = context.Binding.Elements.Find<TransportBindingElement>();
			if (transport != null) MaxReceivedMessageSize = transport.MaxReceivedMessageSize;
			context.BindingParameters.Add(this);
			return context.BuildInnerChannelFactory<TChannel>();
		}

		public override IChannelListener<TChannel> BuildChannelListener<TChannel>(BindingContext context)
		{
			if (context == null) throw new ArgumentNullException("context");
			TransportBindingElement transport = context.Binding.Elements.Find<TransportBindingElement>();
			if (transport != null) MaxReceivedMessageSize = transport.MaxReceivedMessageSize;
			context.BindingParameters.Add(this);
			return context.BuildInnerChannelListener<TChannel>();
		}

		public override bool CanBuildChannelListener<TChannel>(BindingContext context)
		{
			if (context == null) throw new ArgumentNullException("context");
			context.BindingParameters.Add(this);
			return context.CanBuildInnerChannelListener<TChannel>();
		}
	}
}
