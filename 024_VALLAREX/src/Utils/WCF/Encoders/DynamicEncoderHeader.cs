/*
 * Defines the DynamicEncoding SOAP header, which carries the encoder, provider, algorithm and
 * level used for a message together with the encoder, provider, algorithm and level lists.
 * OnWriteHeaderContents writes all eight values as attributes. ReadFrom rebuilds a header from an
 * element positioned on a reader, converting the algorithm and level text through the helper
 * classes.
 */
using System;
using System.ServiceModel.Channels;
using System.Xml;

namespace VALLAREX.Utils.WCF.Encoders
{
	public class DynamicEncoderHeader : MessageHeader
	{
		/// <summary>
		/// Each value pairs a singular field with a plural one; all are set once in the
		/// constructor, and both halves are written to the header.
		/// </summary>
		readonly CompressionAlgorithm _algorithm;
		readonly CompressionAlgorithm _algorithms;
		readonly CompressionLevel _level;
		readonly CompressionLevel _levels;
		readonly string _provider;
		readonly string _providers;
		readonly string _encoder;
		readonly string _encoders;
		
		public DynamicEncoderHeader(string encoder, string provider,
		                            CompressionAlgorithm algorithm, CompressionLevel level,
		                            string encoders, string providers, CompressionAlgorithm algorithms, CompressionLevel levels)
		{
			this._encoder = encoder;
			this._provider = provider;
			this._algorithm = algorithm;
			this._level = level;
			this._encoders = encoders;
			this._providers = providers;
			this._algorithms = algorithms;
			this._levels = levels;
		}

		public override string Name
		{
			get { return "DynamicEncoding"; }
		}

		public override string Namespace
		{
			get { return "urn:wcfextensions:soap:dynamic:2011:09"; }
		}

		/// <summary>
		/// False lets a SOAP receiver that does not process this header accept the message instead
		/// of returning a mustUnderstand fault.
		/// </summary>
		public override bool MustUnderstand
		{
			get { return false; }
		}

		public CompressionAlgorithm Algorithm
		{
			get { return _algorithm; }
		}

		public CompressionAlgorithm Algorithms
		{
			get { return _algorithms; }
		}

		public CompressionLevel Level
		{
			get { return this._level; }
		}

		public CompressionLevel Levels
		{
			get { return this._levels; }
		}

		public string Provider
		{
			get { return this._provider; }
		}

		public string Providers
		{
			get { return this._providers; }
		}

		public string Encoder
		{
			get { return this._encoder; }
		}

		public string Encoders
		{
			get { return this._encoders; }
		}
		
		/// <summary>
		/// The attribute names here must match those read back in ReadFrom, and enum values are
		/// written with ToString.
		/// </summary>
		protected override void OnWriteHeaderContents(XmlDictionaryWriter writer, MessageVersion messageVersion)
		{
			writer.WriteAttributeString("Encoder", this.Encoder);
			writer.WriteAttributeString("Provider", this.Provider);
			writer.WriteAttributeString("Algorithm", this.Algorithm.ToString());
			writer.WriteAttributeString("Level", this.Level.ToString());
			writer.WriteAttributeString("Encoders", this.Encoders);
			writer.WriteAttributeString("Providers", this.Providers);
			writer.WriteAttributeString("Algorithms", this.Algorithms.ToString());
			writer.WriteAttributeString("Levels", this.Levels.ToString());
		}

		/// <summary>
		/// The reader must already sit on the header element, and its local name and namespace must
		/// equal Name and Namespace or a NotSupportedException is thrown.
		/// </summary>
		public static DynamicEncoderHeader ReadFrom(XmlReader reader)
		{	
			if (reader.LocalName != "DynamicEncoding" || reader.NamespaceURI != "urn:wcfextensions:soap:dynamic:2011:09")
			{
				throw new NotSupportedException("Unable to find Compression header element.");
			}

			var encoder = reader.GetAttribute("Encoder");
			var provider = reader.GetAttribute("Provider");
			var algorithm = reader.GetAttribute("Algorithm");
			var level = reader.GetAttribute("Level");

			// The four singular attributes are required, and each missing or empty one raises an
			// InvalidOperationException before any conversion.
			if (string.IsNullOrEmpty(encoder))
			{
				throw new InvalidOperationException("Unable to resolve provider from header.");
			}

			if (string.IsNullOrEmpty(provider))
			{
				throw new InvalidOperationException("Unable to resolve provider from header.");
			}

			if (string.IsNullOrEmpty(algorithm))
			{
				throw new InvalidOperationException("Unable to resolve algoritm type from header.");
			}

			if (string.IsNullOrEmpty(level))
			{
				throw new InvalidOperationException("Unable to resolve levels from header.");
			}
			
			// The plural attributes are not checked here and are passed on as read, even when
			// absent.
			var encoders = reader.GetAttribute("Encoders");
			var providers = reader.GetAttribute("Providers");
			var algorithms = reader.GetAttribute("Algorithms");
			var levels = reader.GetAttribute("Levels");

			return new DynamicEncoderHeader(encoder, provider,
			                                CompressionAlgorithmHelper.ConvertToAlgorithm(algorithm),
			                                CompressionLevelHelper.ConvertToLevel(level),
			                                encoders, providers, CompressionAlgorithmHelper.ConvertToAlgorithm(algorithms),
			                                CompressionLevelHelper.ConvertToLevel(levels));
		}
	}
}
