/*
 * Carries the per-message state of the dynamic encoder: the message and its action, the encoded
 * buffer with its size band, the encoder, provider, algorithm and level chosen or offered, and
 * timing figures. Setting Buffer derives Size, SizeRange and CompressionRatioKey together, and
 * MessageCompressionRatio pairs a ratio with the moment it was taken.
 */
using System;
using System.ServiceModel.Channels;

namespace VALLAREX.Utils.WCF.Encoders
{
	public class DynamicEncoderContext
	{
		/// <summary>
		/// The message must not be null, since its action header is read here, and Action is kept
		/// even after ResetBuffers clears the message.
		/// </summary>
		public DynamicEncoderContext(Message message)
		{
			this.Message = message;
			this.Action = message.Headers.Action;
		}

		public void ResetBuffers()
		{
			Message = null;
			_buffer = new ArraySegment<byte>();
			MessageHeader = null;
		}

		public Message Message { get; internal set; }

		ArraySegment<byte> _buffer;
		
		public ArraySegment<byte> Buffer
		{
			get
			{
				return _buffer;
			}
			internal set
			{
				var buffer = value;

				this.Size = buffer.Count;

				var size = buffer.Count;

				// Counts how many times the length can be divided by 1024: 5000 bytes gives 4 then
				// 0, so SizeRange becomes 1, and 2,000,000 gives 1953, then 1, then 0, so it
				// becomes 2.
				while ((size = size >> 10) > 0)
				{
					this.SizeRange++;
				}

				// The key joins the action, a fault flag and the size band, so a 5000-byte normal
				// message with action "urn:op" on a fresh context gives "urn:op#O#1".
				CompressionRatioKey = Action + "#" + ((Message != null && Message.IsFault) ? "F" : "O") + "#" + SizeRange;

				_buffer = buffer;
			}
		}

		public DynamicEncoderHeader MessageHeader { get; internal set; }
		public MessageEncoder MessageEncoder { get; internal set; }
		public MessageEncoder DefaultEncoder { get; internal set; }
		public string DefaultMessageEncoding { get; internal set; }

		public bool UseDefaultEncoder { get; set; }
		public string Encoders { get; set; }
		public string Encoder { get; set; }
		public string Providers { get; set; }
		public string Provider { get; set; }
		public CompressionAlgorithm Algorithms { get; set; }
		public CompressionAlgorithm Algorithm { get; set; }
		public CompressionLevel Levels { get; set; }
		public CompressionLevel Level { get; set; }

		public string CompressionRatioKey { get; private set; }
		public string Action { get; private set; }
		public int Size { get; private set; }
		public int SizeRange { get; private set; }
		public int CompressedSize { get; internal set; }
		public int ActualSize { get; internal set; }

		public MessageCompressionRatio MessageCompressionRatio { get; set; }
		public MessageCompressionRatioMemory OperationMemory { get; set; }

		public TimeSpan InnerEncodingTime { get; internal set; }
		public TimeSpan AlgorithmSelectionTime { get; internal set; }
		public TimeSpan CompressionTime { get; internal set; }

		public string RemoteEndpoint { get; internal set; }
		public string Exclusion { get; internal set; }
	}

	public class MessageCompressionRatio
	{
		public MessageCompressionRatio(float ratio, DateTime timestamp)
		{
			this.Ratio = ratio;
			this.Timestamp = timestamp;
		}

		public float Ratio { get; private set; }
		public DateTime Timestamp { get; private set; }
	}
}
