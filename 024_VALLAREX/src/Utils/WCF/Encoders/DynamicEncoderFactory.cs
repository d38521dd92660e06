/*
 * Builds the message encoder factory of the dynamic binding by turning each non-null inner binding
 * element into a named inner factory. It copies the default encoding, providers, algorithms,
 * levels and size limit from the binding element, and wraps itself in a DynamicEncoder. Encoder
 * and MessageVersion both go through the current DynamicEncoder, which CreateSessionEncoder
 * replaces on each call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel.Channels;
using Microsoft.Services;
using Microsoft.Services.MidaContexts;

namespace VALLAREX.Utils.WCF.Encoders
{	
	class DynamicEncoderFactory : MessageEncoderFactory
	{
		public const string CLASSNAME = "DynamicEncoderFactory";
		/// <summary>
		/// Cached per thread and resolved on first use from the assembly that calls the getter.
		/// </summary>
		[ThreadStatic] private static IAssemblyContext _assemblyContext;
		private static IAssemblyContext AssemblyContext { get { return _assemblyContext ?? (_assemblyContext = Microsoft.Services.MidaContexts.AssemblyContext.GetCtxAssembly(System.Reflection.Assembly.GetCallingAssembly())); } }

		private MessageEncoder _encoder;
		
		IDictionary<string, MessageEncoderFactory> _innerFactories = new Dictionary<string, MessageEncoderFactory>();

		public DynamicEncoderFactory(DynamicEncoderMessageBindingElement dynamicEncoderMessageBindingElement)
		{
			if (dynamicEncoderMessageBindingElement.InnerBindingElements != null)
			{
				// Entries whose binding element is null are skipped and the rest are keyed by
				// their name, and ToDictionary throws if a name repeats; without inner elements,
				// the empty dictionary from the field initializer stays.
				var inner = from be in dynamicEncoderMessageBindingElement.InnerBindingElements
				            where be.Value != null
				            select new {be, innerFactory = be.Value.CreateMessageEncoderFactory()}
				            	into a
				            	select new KeyValuePair<string, MessageEncoderFactory>(a.be.Key, a.innerFactory);

				_innerFactories = inner.ToDictionary(kvp => kvp.Key, kvp => kvp.Value);
			}

			DefaultMessageEncoding = dynamicEncoderMessageBindingElement.DefaultMessageEncoding;
			Providers = dynamicEncoderMessageBindingElement.Providers;
			Algorithms = dynamicEncoderMessageBindingElement.Algorithms;
			Levels = dynamicEncoderMessageBindingElement.Levels;
			MaxReceivedMessageSize = dynamicEncoderMessageBindingElement.MaxReceivedMessageSize;
			_encoder = new DynamicEncoder(this);
		}

		public IDictionary<string, MessageEncoderFactory> InnerFactories { get { return _innerFactories; } internal set { _innerFactories = value; } }

		public string DefaultMessageEncoding { get; private set; }
		public string Providers { get; private set; }
		public CompressionAlgorithm Algorithms { get; private set; }
		public CompressionLevel Levels { get; private set; }
		public long MaxReceivedMessageSize { get; private set; }

		public override MessageEncoder Encoder { get { return _encoder; } }

		public override MessageVersion MessageVersion { get { return _encoder.MessageVersion; } }

		public override MessageEncoder CreateSessionEncoder()
		{
			// Mono's net.tcp transport frames only its own text, MTOM and binary encoders (the receiver
			// refuses any other): there a session gets the inner default encoder, uncompressed.
			if (Env.IsMono && _innerFactories.ContainsKey(DefaultMessageEncoding))
				return _innerFactories[DefaultMessageEncoding].CreateSessionEncoder();
			// Replaces the shared encoder, so Encoder and MessageVersion afterwards report this
			// session encoder; on Mono, when no factory exists for the default encoding, this path
			// is taken as well.
			_encoder = new DynamicEncoder(this, true);
			return _encoder;
		}
	}	
}
