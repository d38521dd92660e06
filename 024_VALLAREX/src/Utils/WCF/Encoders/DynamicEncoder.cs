/*
 * Implements a WCF message encoder that wraps a set of named inner encoders and adds optional
 * compression, with a short header row in front of each buffered message. Once per process, the
 * static constructor loads a prototype encoder selector from app settings and a table of
 * compression providers. Each instance clones that selector and takes its inner encoders, defaults
 * and size limit from a DynamicEncoderFactory. On write, the selector picks the encoder and
 * compression settings, and the message is serialized, compressed when that makes it smaller, and
 * prefixed with the header row. On read, the row is parsed, the payload is restored, and it is
 * handed to the named inner encoder. Buffered messages without the magic prefix pass untouched to
 * the default encoder, while streamed messages always go through CLR GZip at Normal level and the
 * default encoder.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Text;
using System.Xml;

using VALLAREX.Utils.Trace;

namespace VALLAREX.Utils.WCF.Encoders
{
	/// <summary>
	/// Encoder dinamico.
	/// </summary>
	public class DynamicEncoder : MessageEncoder
	{
		#region Costants

		/// <summary>
		/// Nome della classe, in uso quale valore dello header .
		/// </summary>
		public const string CLASSNAME = "DynamicEncoder";

		/// <summary>
		/// Chiave del valore di configurazione che indica l'istanza del tipo _dynamicEncoderSelector da utilizzare all'interno del componente.
		/// </summary>
		private const string CONFIGVALUE_ENCODERSELECTOR = "EncoderSelector";

		/// <summary>
		/// Valore di default per la selezione del tipo di codifica.
		/// </summary>
		private static readonly Type DEFAULTVALUE_ENCODERSELECTOR = typeof(EncoderSelector);

		#endregion Costants

		#region Static Fields

		/// <summary>
		/// Assembly corrente.
		/// </summary>
		private static Assembly m_ThisAssembly = Assembly.GetExecutingAssembly();

		/// <summary>
		/// Tipo corrente.
		/// </summary>
		private static Type m_ThisType = typeof(DynamicEncoder);

		/// <summary>
		/// Istanza del selettore delle codifiche da utilizzare all'interno dell'ambiente statico.
		/// </summary>
		private static IDynamicEncoderSelector _dynamicEncoderSelectorStaticInstance;

		#endregion Static Fields

		/// <summary>
		/// Istanza del selettore delle codifiche.
		/// </summary>
		private IDynamicEncoderSelector _dynamicEncoderSelector;

		#region Static Properties

		/// <summary>
		/// Elenco dei provider di compressione.
		/// </summary>
		private static IDictionary<string, NamedTypeElement> _compressionProviders = new Dictionary<string, NamedTypeElement>();

		/// <summary>
		/// Elenco dei provider di compressione.
		/// </summary>
		private static Reference<bool> _loadCompressionProvidersLock = new Reference<bool>();

		#endregion Static Properties

		#region Dynamic Proeprties

		/// <summary>
		/// Ottiene l'_dynamicEncoderSelector.
		/// </summary>
		public IDynamicEncoderSelector EncoderSelector
		{
			// Returns this instance's clone of the static prototype, already initialized with this
			// encoder by OnInitialize in the constructor.
			get
			{
				return _dynamicEncoderSelector;
			}
		}

		/// <summary>
		/// Elenco dei provider di compressione.
		/// </summary>
		public IDictionary<string, NamedTypeElement> CompressionProviders
		{
			// Exposes the static provider table, so every DynamicEncoder returns the same
			// dictionary object and all instances see any change made through it.
			get
			{
				return _compressionProviders;
			}
		}

		/// <summary>
		/// Encoder di default.
		/// </summary>
		public MessageEncoder DefaultEncoder { get; private set; }

		/// <summary>
		/// Codifica.
		/// </summary>
		public string DefaultMessageEncoding { get; private set; }

		/// <summary>
		/// Elenco delle codifiche supportate.
		/// </summary>
		public IDictionary<string, MessageEncoder> InnerEncoders { get; private set; }

		/// <summary>
		/// Compression providers supportati.
		/// </summary>
		public string Providers { get; private set; }

		/// <summary>
		/// Algoritmi di compressioni supportati.
		/// </summary>
		public CompressionAlgorithm Algorithms { get; private set; }

		/// <summary>
		/// Livelli di compressioni supportati.
		/// </summary>
		public CompressionLevel Levels { get; private set; }

		/// <summary>
		/// Dimensione massima di un messaggio ricevuto, una volta decompresso (MaxReceivedMessageSize del trasporto).
		/// </summary>
		public long MaxReceivedMessageSize { get; private set; }

		/// <summary>
		/// Gets the supported type used with SOAP
		/// </summary>
		public override string ContentType
		{
			// ContentType, MediaType and MessageVersion all read from DefaultEncoder, which the
			// constructor sets only when the factory's DefaultMessageEncoding names one of the
			// inner encoders.
			get { return DefaultEncoder.ContentType; }
		}

		/// <summary>
		/// Gets the mime type of the SOAP encoded messages
		/// </summary>
		public override string MediaType
		{
			get { return DefaultEncoder.MediaType; }
		}

		/// <summary>
		/// Gets the current SOAP message version
		/// </summary>
		public override MessageVersion MessageVersion
		{
			get { return DefaultEncoder.MessageVersion; }
		}

		#endregion Dynamic Proeprties

		#region Static Constructors

		/// <summary>
		/// Runs once before the first use of the type. The selector must be loaded here because
		/// every instance constructor clones _dynamicEncoderSelectorStaticInstance. The providers
		/// must be loaded here because every read and write path looks compressors up in
		/// _compressionProviders.
		/// </summary>
		static DynamicEncoder()
		{
			LoadEncoderSelector();
			LoadCompressionProviders();
		}

		/// <summary>
		/// Builds a non-session encoder, taking each inner factory's shared Encoder instead of
		/// creating a session encoder.
		/// </summary>
		internal DynamicEncoder(DynamicEncoderFactory dynamicEncoderFactory)
			: this(dynamicEncoderFactory, false)
		{
		}

		/// <summary>
		/// Inizializza una nuova instanza della classe.
		/// </summary>
		/// <param name="dynamicEncoderFactory">The dynamic encoder factory.</param>
		/// <param name="isSessionEncoder">if set to <c>true</c> [is session encoder].</param>
		/// <exception cref="System.ArgumentNullException">dynamicEncoderFactory;A valid message _encoder must be passed to the GZipEncoder</exception>
		internal DynamicEncoder(DynamicEncoderFactory dynamicEncoderFactory, bool isSessionEncoder)
		{
			if (dynamicEncoderFactory == null)
			{
				throw new ArgumentNullException("dynamicEncoderFactory", "A valid message _encoder must be passed to the GZipEncoder");
			}

			// When the factory has no inner factories, InnerEncoders, DefaultMessageEncoding and
			// DefaultEncoder all stay null, while the compression settings below are still copied.
			if (dynamicEncoderFactory.InnerFactories != null)
			{
				#region Constructor

				// Pairs each inner factory's key with either a fresh session encoder or the
				// factory's Encoder, depending on isSessionEncoder. Entries whose factory value is
				// null are left out of InnerEncoders entirely.
				IEnumerable<KeyValuePair<string, MessageEncoder>> innerEncoders =
					from be in dynamicEncoderFactory.InnerFactories
					where be.Value != null

					select new
							   {
								   be,
								   innerEncoder = isSessionEncoder ? be.Value.CreateSessionEncoder() : be.Value.Encoder
							   } into a
					select new KeyValuePair<string, MessageEncoder>
							   (
							   a.be.Key,
							   a.innerEncoder
							   );

				// Imposta gli encoder supportati
				InnerEncoders = innerEncoders.ToDictionary(kvp => kvp.Key, kvp => kvp.Value);

				// Imposta encoder di default
				DefaultMessageEncoding = dynamicEncoderFactory.DefaultMessageEncoding;
				// TryGetValue leaves DefaultEncoder null when DefaultMessageEncoding names no
				// inner encoder, for example a default of TextMessageEncoding with only
				// BinaryMessageEncoding configured.
				MessageEncoder defaultEncoder = null;
				InnerEncoders.TryGetValue(DefaultMessageEncoding, out defaultEncoder);
				DefaultEncoder = defaultEncoder;

				#endregion Constructor
			}

			// Imposta le tecniche di compressione supportate.
			Providers = dynamicEncoderFactory.Providers;
			Algorithms = dynamicEncoderFactory.Algorithms;
			Levels = dynamicEncoderFactory.Levels;
			// MaxReceivedMessageSize later caps the number of decompressed bytes that ReadMessage
			// accepts, not the size of the received buffer.
			MaxReceivedMessageSize = dynamicEncoderFactory.MaxReceivedMessageSize;

			// The selector is cloned from the process-wide prototype and initialized last, so
			// OnInitialize sees every property already set on this encoder.
			_dynamicEncoderSelector = _dynamicEncoderSelectorStaticInstance.Clone();
			_dynamicEncoderSelector.OnInitialize(this);
		}

		#endregion Static Constructors

		#region Public methods

		/// <summary>
		/// Reads the message.
		/// </summary>
		/// <param name="buffer">The buffer.</param>
		/// <param name="bufferManager">The _bufferManager.</param>
		/// <param name="contentType">Type of the content.</param>
		/// <returns></returns>
		public override Message ReadMessage(ArraySegment<byte> buffer, BufferManager bufferManager, string contentType)
		{
			#region ReadMessage logging

			// Decodes a buffered message. If it starts with the magic triple, its header row is
			// parsed, and the rest is decompressed, or just stripped of the row, into a new pooled
			// buffer. The inner encoder named in the header then reads it. On that path the
			// incoming array is returned to bufferManager, so the caller's segment must not be
			// used afterwards; contentType is not used.
			const string METHODNAME = "ReadMessage";
			using (TraceContext tc = new TraceContext(m_ThisAssembly, m_ThisType, METHODNAME, false))
			{
            #endregion ReadMessage logging

                SmartContext smartContext = SmartContext.GetSmartContext();

                #region Retro-compatibility

                // Math.Min keeps the comparison inside the segment, so a buffer of fewer than
                // three bytes simply compares unequal.
                bool retroCompatibility = buffer.Array.Skip(buffer.Offset).Take(Math.Min(3, buffer.Count)).SequenceEqual(SampleEncoderConstants.MAGICTRIPLE);
                if (!retroCompatibility)
                {
                    // Without the prefix, the whole segment goes unchanged to the default encoder;
                    // this is also how the plain buffer WriteMessage returns without a header row
                    // is read back.
                    return DefaultEncoder.ReadMessage(buffer, bufferManager);
                }

                #endregion Retro-compatibility

                // These defaults match the values GetStreamHeaderBytes leaves out of the row, so
                // an empty or missing field restores exactly the value the writer omitted.
                string messageEncoding = DefaultMessageEncoding;
                string compressionProvider = "CLR";
                CompressionAlgorithm compressionAlgorithm = CompressionAlgorithm.GZip;
                CompressionLevel compressionLevel = CompressionLevel.Normal;
                string encoders = "BinaryMessageEncoding;MtomMessageEncoding;TextMessageEncoding";
                string providers = "CLR";
                CompressionAlgorithm algorithms = CompressionAlgorithm.All;
                CompressionLevel levels = CompressionLevel.All;

                ArraySegment<byte> cleanedBuffer = buffer;

                #region Attributes

                // The header row is every byte of the segment up to, but not including, the first
                // LF, so the payload starts at buffer.Offset + firstRowNumBytes + 1. Example: the
                // magic triple plus three more bytes, then LF, gives a 6-byte row and the payload
                // at Offset + 7.
                System.Collections.Generic.IEnumerable<byte> firstRow = buffer.Array.Skip(buffer.Offset).Take(buffer.Count).TakeWhile(b => b != '\n');
                int firstRowNumBytes = firstRow.Count();

                // Skip(3) drops the magic bytes; the rest is split on ';' into positional fields,
                // and missing trailing fields count as empty.
                IList<byte[]> headers = Split(firstRow.Skip(3), (byte)';');

                // Fields are read in the fixed order the writer emits them: level, algorithm,
                // allowed levels, allowed algorithms, provider, allowed providers, encoder,
                // allowed encoders. An empty field falls back to the default given here.
                int num = 0;
                compressionLevel = GetEnumField(headers, num, CompressionLevel.Normal); num++;
                compressionAlgorithm = GetEnumField(headers, num, CompressionAlgorithm.GZip); num++;

                levels = GetEnumField(headers, num, CompressionLevel.All); num++;
                algorithms = GetEnumField(headers, num, CompressionAlgorithm.All); num++;

                compressionProvider = GetStringField(headers, num, "CLR"); num++;
                providers = GetStringField(headers, num, "CLR"); num++;

                messageEncoding = GetStringField(headers, num, DefaultMessageEncoding); num++;
                encoders = GetStringField(headers, num, "BinaryMessageEncoding;MtomMessageEncoding;TextMessageEncoding"); num++;

                #endregion Attributes

                // An unknown provider name, or an instance that does not implement
                // IDataCompressor, leaves compressor null.
                NamedTypeElement compressionProviderElement = null;
                if (compressionProvider != null)
                {
                    _compressionProviders.TryGetValue(compressionProvider, out compressionProviderElement);
                }
                IDataCompressor compressor = (compressionProviderElement != null) ? compressionProviderElement.Instance as IDataCompressor : null;

                // Size of the whole incoming segment, header row included, kept for the
                // compression ratio and the BytesReceived value.
                int receivedMessageSize = cleanedBuffer.Count;

                #region Data decompression

                // Any level other than NoCompression means the payload after the row is treated as
                // compressed with the algorithm from the header.
                if (compressionLevel != CompressionLevel.NoCompression)
                {
                    MemoryStream compressedStream = new MemoryStream();
                    using (MemoryStream outStream = new MemoryStream())
                    {
                        // WriteMessage cuts the first three bytes off GZip output
                        // (encoderBufferShift), so here the magic triple is written back in front
                        // of the payload before decompressing. Other algorithms are copied as they
                        // are.
                        if (compressionAlgorithm == CompressionAlgorithm.GZip)
                        {
                            outStream.Write(SampleEncoderConstants.MAGICTRIPLE, 0, 3);
                            outStream.Write(buffer.Array, buffer.Offset + firstRowNumBytes + 1, buffer.Count - (firstRowNumBytes + 1));
                        }
                        else
                        {
                            outStream.Write(buffer.Array, buffer.Offset + firstRowNumBytes + 1, buffer.Count - (firstRowNumBytes + 1));
                        }
                        // Rewinds so the decompressor reads the rebuilt data from its start.
                        outStream.Position = 0;

                        // Decompresses in 1024-byte chunks through a pooled buffer, stopping when
                        // Read returns 0; compressedStream collects the decompressed output.
                        int totCopiedSize = 0;
                        int copySize = 1024;
                        byte[] copyBuffer = bufferManager.TakeBuffer(copySize);

                        #region Data decompression

                        using (Stream cs = compressor.GetStream(outStream, CompressionMode.Decompress, compressionAlgorithm, compressionLevel, false))
                        {
                            while (true)
                            {
                                int count = cs.Read(copyBuffer, 0, copySize);
                                if (count == 0)
                                {
                                    break;
                                }

                                compressedStream.Write(copyBuffer, 0, count);
                                totCopiedSize += count;
                                // The check counts decompressed bytes, so a small payload that
                                // expands past the limit is rejected. Example: with a limit of
                                // 65536, the 65th full chunk brings the total to 66560 and throws.
                                if (totCopiedSize > MaxReceivedMessageSize)
                                {
                                    throw new QuotaExceededException("The maximum message size quota for incoming messages (" + MaxReceivedMessageSize + ") has been exceeded.");
                                }
                            }
                        }

                        #endregion Data decompression

                        bufferManager.ReturnBuffer(copyBuffer);
                    }

                    #region Compressed data to clean buffer

                    // The new pooled buffer repeats the original's first Offset bytes and places
                    // the decompressed data at that same Offset, so the caller's layout is kept.
                    // Example: Offset 8 and 500 decompressed bytes need a buffer of at least 508
                    // bytes.
                    byte[] compressedBytes = compressedStream.ToArray();
                    byte[] newBuffer = bufferManager.TakeBuffer(compressedBytes.Length + buffer.Offset);
                    Array.Copy(buffer.Array, 0, newBuffer, 0, buffer.Offset);

                    Array.Copy(compressedBytes, 0, newBuffer, buffer.Offset, compressedBytes.Length);
                    ArraySegment<byte> decompressedSegment = new ArraySegment<byte>(newBuffer, buffer.Offset, compressedBytes.Length);

                    // The incoming array goes back to the pool only after every copy from it has
                    // been made.
                    bufferManager.ReturnBuffer(buffer.Array);

                    #endregion Compressed data to clean buffer

                    cleanedBuffer = decompressedSegment;
                }
                else
                {
                    #region Uncompression

                    // For an uncompressed payload, only the header row and its LF are removed, by
                    // copying the rest to a new pooled buffer at the original Offset. Example:
                    // Count 100 with a 5-byte row leaves 94 payload bytes taken from Offset + 6.
                    int cleanedBufferStart = buffer.Offset + (firstRowNumBytes + 1);
                    int cleanedBufferSize = buffer.Count - (firstRowNumBytes + 1);

                    byte[] newBuffer = bufferManager.TakeBuffer(cleanedBufferSize + buffer.Offset);

                    Array.Copy(buffer.Array, 0, newBuffer, 0, buffer.Offset);
                    Array.Copy(buffer.Array, cleanedBufferStart, newBuffer, buffer.Offset, cleanedBufferSize);

                    ArraySegment<byte> decompressedSegment = new ArraySegment<byte>(newBuffer, buffer.Offset, cleanedBufferSize);

                    bufferManager.ReturnBuffer(buffer.Array);

                    #endregion Uncompression

                    cleanedBuffer = decompressedSegment;
                }

                #endregion Data decompression

                // The inner encoder is chosen by the encoder name from the header, or by
                // DefaultMessageEncoding when that field was empty; a name not in InnerEncoders
                // leaves messageEncoder null.
                MessageEncoder messageEncoder = null;
                InnerEncoders.TryGetValue(messageEncoding, out messageEncoder);
                Message message = messageEncoder.ReadMessage(cleanedBuffer, bufferManager);

                string messageAction = message.Headers.Action;

                int uncompressedMessageSize = cleanedBuffer.Count;
                // Ratio of received to decoded size, below 1 when compression helped. Example: 400
                // bytes received and 1000 bytes decoded give 0.400.
                float compressionRatio = ((float)receivedMessageSize / (float)uncompressedMessageSize);

                #region ReadMessage logging

                tc.TraceMessage(
                    string.Format(
                        "Decocoding message " +
                        "for action '{0}' (message size '{1:#,##0}') (compressed message size '{2:#,##0}') ; " +
                        "encoder '{3}', provider '{4}', algorithm '{5}', level '{6}', comp ratio '{7:#,##0.000}'",
                          messageAction, uncompressedMessageSize, receivedMessageSize,
                          messageEncoding, compressionProvider, compressionAlgorithm, compressionLevel, compressionRatio
                    ),
                    TraceEventType.Information
                );

                // BytesReceived is stored in the CallContext only when a SmartContext is present
                // for this call.
                if (smartContext != null)
                {
                    CallContext.SetData("BytesReceived", Convert.ToInt64(receivedMessageSize));
                }

                #endregion ReadMessage logging

                // Salva l'header.
                message.Headers.Add(new DynamicEncoderHeader(messageEncoding, compressionProvider, compressionAlgorithm, compressionLevel, encoders, providers, algorithms, levels));

				return message;
			}
		}

		/// <summary>
		/// Writes the message.
		/// </summary>
		/// <param name="message">The message.</param>
		/// <param name="maxMessageSize">Maximum size of the message.</param>
		/// <param name="bufferManager">The _bufferManager.</param>
		/// <param name="messageOffset">The message offset.</param>
		/// <returns></returns>
		public override ArraySegment<byte> WriteMessage(Message message, int maxMessageSize, BufferManager bufferManager, int messageOffset)
		{
			#region WriteMessage logging

			// Encodes a buffered message in stages driven by the selector. OnSelectEncoder picks
			// the inner encoder, OnSelectAlgorithm picks provider, algorithm and level, and
			// OnEncodeComplete is given the final sizes. Unless the message goes out plain through
			// the default encoder, the result is a new pooled buffer holding a header row and then
			// the payload, starting at messageOffset. Any exception is traced and rethrown
			// unchanged.
			const string METHODNAME = "WriteMessage";
			using (TraceContext tc = new TraceContext(m_ThisAssembly, m_ThisType, METHODNAME, false))
			{
				try
				{
					#endregion WriteMessage logging

					// The context starts with this encoder's defaults so the selector can make its
					// choices relative to them.
					DynamicEncoderContext context = new DynamicEncoderContext(message)
													{
														DefaultMessageEncoding = DefaultMessageEncoding,
														DefaultEncoder = DefaultEncoder
													};

					#region Selezione encoder di default

					_dynamicEncoderSelector.OnSelectEncoder(context);
					MessageEncoder messageEncoder = context.MessageEncoder;
					ArraySegment<byte> encoderBuffer = new ArraySegment<byte>();

					// Se non serializzo con l'encoder di default provo a recuperarlo
					if (messageEncoder == null)
					{
						// When the selector set no encoder instance, the encoder name it left in
						// context.Encoder is looked up in InnerEncoders.
						InnerEncoders.TryGetValue(context.Encoder, out messageEncoder);
					}

					// Serializza il messaggio
					encoderBuffer = messageEncoder.WriteMessage(message, maxMessageSize, bufferManager, messageOffset);

					#region Impostazione dimensione buffer

					// The DynamicEncoding header of the current operation's incoming message, or
					// null outside an operation, is given to the context together with the
					// serialized buffer. This happens before OnSelectAlgorithm runs, so both are
					// available to it. context.Size, read after that, is the size the compressed
					// result must beat.
					DynamicEncoderHeader messageHeader = GetMessageHeader();
					context.Buffer = encoderBuffer;
					context.MessageHeader = messageHeader;
					int messageSize = context.Size;

					#endregion Impostazione dimensione buffer

					#endregion Selezione encoder di default

					#region Selezione algoritmo e livello di compressione

					_dynamicEncoderSelector.OnSelectAlgorithm(context);

					// Returns the serializer's buffer as is, with no header row, only when the
					// level is NoCompression and the default encoder is in use. ReadMessage
					// recognizes such a buffer by the missing magic triple. With a non-default
					// encoder, a row is written even without compression so the reader learns
					// which encoder to use.
					if (!(context.Level != CompressionLevel.NoCompression || !context.UseDefaultEncoder))
					{
						return encoderBuffer;
					}

					#endregion Selezione algoritmo e livello di compressione

					#region Compressione

					ArraySegment<byte> compressedSegment = encoderBuffer;

					if (context.Level != CompressionLevel.NoCompression)
					{
						byte[] compressedBytes = null;

						NamedTypeElement compressionProviderElement = null;
						// Provider lookup mirrors ReadMessage; a null or unknown provider leaves
						// compressor null.
						if (context.Provider != null)
						{
							_compressionProviders.TryGetValue(context.Provider, out compressionProviderElement);
						}

						IDataCompressor compressor = (compressionProviderElement != null) ? compressionProviderElement.Instance as IDataCompressor : null;

						using (MemoryStream compressedStream = new MemoryStream())
						{
							// The compression stream is closed before ToArray, so anything it
							// writes on disposal is included in compressedBytes.
							using (Stream cs = compressor.GetStream(compressedStream, CompressionMode.Compress, context.Algorithm, context.Level, true))
							{
								cs.Write(encoderBuffer.Array, encoderBuffer.Offset, encoderBuffer.Count);
							}
							compressedBytes = compressedStream.ToArray();
						}

						context.CompressedSize = compressedBytes.Length;

						compressedSegment = new ArraySegment<byte>(compressedBytes, 0, compressedBytes.Length);
					}

					// Se il messaggio compresso è più grande del buffer originale trasmetto in chiaro
					if (compressedSegment.Count >= messageSize)
					{
						// When compression does not shrink the message, it is sent uncompressed
						// and the context is reset so the header row records no provider,
						// algorithm None and NoCompression. Example: a 200-byte message that
						// compresses to 230 bytes goes out as the original 200 bytes; an equal
						// size falls back too.
						context.Provider = null;
						context.Algorithm = CompressionAlgorithm.None;
						context.Level = CompressionLevel.NoCompression;

						compressedSegment = encoderBuffer;
					}

					#endregion Compressione

					#region Intestazione messaggio

					// Built from the final context values, so a fallback above is reflected in the
					// row.
					IEnumerable<byte> streamHeaderBytes = GetStreamHeaderBytes(context);

					int streamHeaderBytesCount = streamHeaderBytes.Count();

					#endregion Intestazione messaggio

					// For GZip, the first three bytes of the compressed data are left out, since
					// ReadMessage writes the magic triple back in their place. Example: a 4-byte
					// row and 120 bytes of GZip output give 4 + 120 - 3 = 121 bytes.
					int encoderBufferShift = context.Algorithm == CompressionAlgorithm.GZip ? 3 : 0;

					int messageTotSize = compressedSegment.Count + streamHeaderBytesCount - encoderBufferShift;

					// The output buffer keeps messageOffset leading bytes free as the caller
					// asked, with the row at messageOffset and the payload right after it.
					int outputStreamCount = messageOffset + messageTotSize;
					byte[] outputStream = bufferManager.TakeBuffer(outputStreamCount);
					Array.Copy(streamHeaderBytes.ToArray(), 0, outputStream, messageOffset, streamHeaderBytesCount);
					// This copy must happen before the serializer's buffer is returned to the pool
					// below, because after a fallback compressedSegment still points into that
					// buffer.
					Array.Copy(compressedSegment.Array, compressedSegment.Offset + encoderBufferShift, outputStream, messageOffset + streamHeaderBytesCount, compressedSegment.Count - encoderBufferShift);

					// Libera il buffer di appoggio
					bufferManager.ReturnBuffer(encoderBuffer.Array);

					encoderBuffer = new ArraySegment<byte>(outputStream, messageOffset, messageTotSize);

					// ActualSize is the full size sent, header row included, and is what
					// OnEncodeComplete and the trace ratio use.
					context.ActualSize = encoderBuffer.Count;

					_dynamicEncoderSelector.OnEncodeComplete(context);

					#region WriteMessage logging

					tc.TraceMessage(string.Format(
						"Encoding message " +
						"for action '{0}' (message size '{1:#,##0}') (compressed size '{2:#,##0}'); " +
						"encoder '{3}', provider '{4}', algorithm '{5}', level '{6}', comp ratio '{7:#,##0.000}'",
						context.CompressionRatioKey, context.Size, context.ActualSize,
						context.Encoder, context.Provider, context.Algorithm, context.Level,
						((float)context.ActualSize) / ((float)context.Size)),
						TraceEventType.Information
					);

					// BytesSent is recorded only when a SmartContext exists for the call.
					SmartContext smartContext = SmartContext.GetSmartContext();
					if (smartContext != null)
					{
						CallContext.SetData("BytesSent", Convert.ToInt64(context.ActualSize));
					}
					#endregion WriteMessage logging

					return encoderBuffer;
				}
				catch (Exception ex)
				{
					tc.TraceError(ex, TraceEventType.Error);
					throw;
				}
			}
		}

		/// <summary>
		/// Reads the message.
		/// </summary>
		/// <param name="stream">The stream.</param>
		/// <param name="maxSizeOfHeaders">The max size of headers.</param>
		/// <param name="contentType">Type of the content.</param>
		/// <returns></returns>
		public override Message ReadMessage(Stream stream, int maxSizeOfHeaders, string contentType)
		{
			#region ReadMessage logging

			// No header row is expected on a stream. It is always decompressed with the CLR
			// provider using GZip at Normal level, and DefaultEncoder reads through the wrapping
			// stream. contentType is not used.
			const string METHODNAME = "ReadMessage";
			using (new TraceContext(m_ThisAssembly, m_ThisType, METHODNAME, false))
			{
			#endregion ReadMessage logging

                #region Unpack stream

                // always compressed
                string compressionProvider = "CLR";
                CompressionAlgorithm compressionAlgorithm = CompressionAlgorithm.GZip;
                CompressionLevel compressionLevel = CompressionLevel.Normal;

                NamedTypeElement compressionProviderElement = null;
                if (compressionProvider != null)
                {
                    _compressionProviders.TryGetValue(compressionProvider, out compressionProviderElement);
                }
                IDataCompressor compressor = (compressionProviderElement != null) ? compressionProviderElement.Instance as IDataCompressor : null;

                // Decomprime lo stream
                Stream decompressedStream = compressor.GetStream(stream, CompressionMode.Decompress, compressionAlgorithm, compressionLevel, false);

                #endregion Unpack stream

                Message result = DefaultEncoder.ReadMessage(decompressedStream, maxSizeOfHeaders);
                return result;
			}
		}

		/// <summary>
		/// Writes the message.
		/// </summary>
		/// <param name="message">The message.</param>
		/// <param name="stream">The stream.</param>
		public override void WriteMessage(Message message, Stream stream)
		{
			#region Compresso stream

			// Mirrors the streamed ReadMessage: the message is always written by DefaultEncoder
			// through a CLR GZip stream at Normal level, with no header row, and without
			// consulting the selector.
			string compressionProvider = "CLR";
			CompressionAlgorithm compressionAlgorithm = CompressionAlgorithm.GZip;
			CompressionLevel compressionLevel = CompressionLevel.Normal;

			NamedTypeElement compressionProviderElement = null;
			if (compressionProvider != null)
			{
				_compressionProviders.TryGetValue(compressionProvider, out compressionProviderElement);
			}
			IDataCompressor compressor = (compressionProviderElement != null) ? compressionProviderElement.Instance as IDataCompressor : null;
		
			using (Stream compressedStream = compressor.GetStream(stream, CompressionMode.Compress, compressionAlgorithm, compressionLevel, true))
			{
				DefaultEncoder.WriteMessage(message, compressedStream);
			}
			
			// Flushed after the compression stream has been disposed, so whatever that stream
			// wrote on closing is flushed as well.
			stream.Flush();

			#endregion Compresso stream
		}

		#endregion Public methods

		#region Private methods

		#region Static methods

		/// <summary>
		/// Carica l'_dynamicEncoderSelector.
		/// </summary>
		private static void LoadEncoderSelector()
		{
			// The optional EncoderSelector app setting holds a type name resolved by Type.GetType;
			// without it the built-in EncoderSelector is used. A name that cannot be resolved
			// makes Activator.CreateInstance throw, and because this runs in the static
			// constructor, that surfaces as a TypeInitializationException on first use.
			string encoderConfigFileValue = ConfigurationManager.AppSettings.Get(CONFIGVALUE_ENCODERSELECTOR);

			Type encoderSelectorType = (encoderConfigFileValue != null) ? Type.GetType(encoderConfigFileValue) : DEFAULTVALUE_ENCODERSELECTOR;
			// The 'as' cast yields null for a type that does not implement
			// IDynamicEncoderSelector.
			_dynamicEncoderSelectorStaticInstance = Activator.CreateInstance(encoderSelectorType) as IDynamicEncoderSelector;
		}

		/// <summary>
		/// Carica il tipo dei provider di compressione configurati.
		/// </summary>
		private static void LoadCompressionProvidersTypes()
		{
			// Carica configurazione
			if (_compressionProviders == null)
			{
				#region CompressionProvidersFile.Load

				// Each NamedTypeElement from the CompressionProviders section is added under its
				// Name, so a duplicate name makes Dictionary.Add throw.
				_compressionProviders = new Dictionary<string, NamedTypeElement>();

				CompressionProvidersSection compressionProvidersSection = (CompressionProvidersSection)ConfigurationManager.GetSection("CompressionProviders");

				// Carica la lista dei provider disponibili
				if (compressionProvidersSection != null && compressionProvidersSection.Items != null)
				{
					// Cerca i provider
					foreach (object item in compressionProvidersSection.Items)
					{
						NamedTypeElement compressionProviderConfig = item as NamedTypeElement;

						if (compressionProviderConfig != null)
						{
							// Inizializza il provider di compresisone
							_compressionProviders.Add(compressionProviderConfig.Name, compressionProviderConfig);
						}
					}
				}

				#endregion CompressionProvidersFile.Load
			}

			// Crea un istanza dei provider
			foreach (KeyValuePair<string, NamedTypeElement> kvp in _compressionProviders)
			{
				// Resolves the Type string of every entry not yet resolved. A Type.GetType
				// exception is wrapped, and a null result raises the same message; both name the
				// provider's type and name.
				NamedTypeElement provider = kvp.Value;
				if (provider.TypeInstance == null)
				{
					try
					{
						// Carica il tipo del provider
						provider.TypeInstance = Type.GetType(provider.Type);

					}
					catch (Exception ex)
					{
						string message =
							("Impossibile istanziare il tipo '{Type}' del motore di compressione '{Name}'." +
							"\r\nVerifica sezione '_compressionProviders' del file di configurazione della applicazione.")
								.Replace("{Type}", provider.Type)
								.Replace("{Name}", provider.Name);

						InvalidOperationException invalidOpEx = new InvalidOperationException(message, ex);
						throw invalidOpEx;
					}

					if (provider.TypeInstance == null)
					{
						string message =
								("Impossibile istanziare il tipo '{Type}' del motore di compressione '{Name}'." +
								"\r\nVerifica sezione '_compressionProviders' del file di configurazione della applicazione.")
									.Replace("{Type}", provider.Type)
									.Replace("{Name}", provider.Name);

						InvalidOperationException invalidOpEx = new InvalidOperationException(message);
						throw invalidOpEx;
					}
				}
			}

			// Ensures a provider named CLR, bound to the built-in DataCompressor, so the
			// hard-coded CLR defaults in the read and write paths resolve even with no configured
			// providers. The check matches on element Name, while the new entry goes in under the
			// key CLR.
			var definedCompressionManagerBasedType = _compressionProviders.Values.FirstOrDefault(nte => nte.Name == "CLR");
			if (definedCompressionManagerBasedType == null)
			{
				_compressionProviders.Add("CLR", new NamedTypeElement() { Name = "CLR", Type = typeof(DataCompressor).Name, TypeInstance = typeof(DataCompressor) });
			}
		}

		/// <summary>
		/// Carica i compression provider definiti sul file di configurazione.
		/// </summary>
		private static void LoadCompressionProviders()
		{
			// Se i providers sono già caricati esco
			if (_loadCompressionProvidersLock.Value)
			{
				return;
			}

			// Types are resolved first. Then each entry without an instance gets one from its
			// parameterless constructor, with failures wrapped in InvalidOperationException. The
			// instances are then shared by all DynamicEncoder objects through the static table.
			using (new ResetOnDispose(_loadCompressionProvidersLock))
			{
				LoadCompressionProvidersTypes();

				#region CompressionProviders instantiation

				if (_compressionProviders != null)
				{
					foreach (KeyValuePair<string, NamedTypeElement> kvp in _compressionProviders)
					{
						NamedTypeElement provider = kvp.Value;

						if (provider.Instance == null)
						{
							try
							{
								// Carica il tipo del provider
								provider.Instance = Activator.CreateInstance(provider.TypeInstance);
							}
							catch (Exception ex)
							{
								string message =
									("Impossibile caricare il tipo '{Type}' del motore di compressione '{Name}'." +
									"\r\nVerifica sezione '_compressionProviders' del file di configurazione della applicazione.")
										.Replace("{Type}", provider.Type)
										.Replace("{Name}", provider.Name);

								InvalidOperationException invalidOpEx = new InvalidOperationException(message, ex);
								throw invalidOpEx;
							}

							if (provider.Instance == null)
							{
								string message =
									("Impossibile caricare il tipo '{Type}' del motore di compressione '{Name}'." +
									"\r\nVerifica sezione '_compressionProviders' del file di configurazione della applicazione.")
										.Replace("{Type}", provider.Type)
										.Replace("{Name}", provider.Name);

								InvalidOperationException invalidOpEx = new InvalidOperationException(message);
								throw invalidOpEx;
							}
						}
					}
				}

				#endregion CompressionProviders instantiation
			}
		}

		/// <summary>
		/// Carica le informazioni sulla codifica e compressione dall'intestazione del messaggio ricevuto.
		/// </summary>
		/// <returns></returns>
		private static DynamicEncoderHeader GetMessageHeader()
		{
			// Looks in the current WCF operation's incoming headers for a header named
			// DynamicEncoding in its fixed namespace and parses it with
			// DynamicEncoderHeader.ReadFrom. Returns null outside an operation or when the header
			// is absent.
			DynamicEncoderHeader dynamicEncoderHeader = null;
			MessageHeaders messageHeaders = OperationContext.Current != null ? OperationContext.Current.IncomingMessageHeaders : null;
			if (messageHeaders == null)
			{
				return null;
			}

			int iReturn = messageHeaders.FindHeader("DynamicEncoding", "urn:wcfextensions:soap:dynamic:2011:09");
			if (iReturn != -1)
			{
				using (XmlReader mhr = messageHeaders.GetReaderAtHeader(iReturn))
				{
					dynamicEncoderHeader = DynamicEncoderHeader.ReadFrom(mhr);
				}
			}

			return dynamicEncoderHeader;
		}

		/// <summary>
		/// Recupera il contenuto dell'intestazione dello stream di dati.
		/// </summary>
		/// <param name="context">The context.</param>
		/// <returns></returns>
		private static IEnumerable<byte> GetStreamHeaderBytes(DynamicEncoderContext context)
		{
			// Builds the header row: the magic triple, then eight ';'-separated fields in the
			// order ReadMessage parses them, each left empty when its value equals the reader's
			// default.
			string providers = context.Providers;
			CompressionAlgorithm algorithms = context.Algorithms;
			CompressionLevel levels = context.Levels;

			string provider = context.Provider;
			CompressionAlgorithm algorithm = context.Algorithm;
			CompressionLevel level = context.Level;

			string encoder = context.Encoder;
			string encoders = context.Encoders;

			// The defaults written as empty fields are GZip, Normal, All, All, CLR or null
			// providers, the default encoding name and the standard three-encoder list. The reader
			// substitutes the same values, so both sides must keep them identical, including the
			// DefaultMessageEncoding each side uses.
			IEnumerable<byte> intHeaderAlgorithm = (algorithm != CompressionAlgorithm.GZip) ? GetIntBytes((int)algorithm) : SampleEncoderConstants.EMPTYARR;
			IEnumerable<byte> intHeaderLevel = (level != CompressionLevel.Normal) ? GetIntBytes((int)level) : SampleEncoderConstants.EMPTYARR;

			IEnumerable<byte> intHeaderAlgorithms = (algorithms != CompressionAlgorithm.All) ? GetIntBytes((int)algorithms) : SampleEncoderConstants.EMPTYARR;
			IEnumerable<byte> intHeaderLevels = (levels != CompressionLevel.All) ? GetIntBytes((int)levels) : SampleEncoderConstants.EMPTYARR;
			IEnumerable<byte> bytesHeaderProvider = ((provider != "CLR") && (provider != null)) ? Encoding.ASCII.GetBytes(provider) : SampleEncoderConstants.EMPTYARR;
			IEnumerable<byte> bytesHeaderProviders = ((providers != "CLR") && (providers != null)) ? Encoding.ASCII.GetBytes(providers) : SampleEncoderConstants.EMPTYARR;
			IEnumerable<byte> bytesHeaderEncoder = (encoder != context.DefaultMessageEncoding) && (encoder != null) ? Encoding.ASCII.GetBytes(encoder) : SampleEncoderConstants.EMPTYARR;
			IEnumerable<byte> bytesHeaderEncoders = (encoders != "BinaryMessageEncoding;MtomMessageEncoding;TextMessageEncoding") && (encoders != null) ? Encoding.ASCII.GetBytes(encoders) : SampleEncoderConstants.EMPTYARR;

			// Costruisce la prima riga del singolo messaggio nel formato '{MAGIC:GZip}{CompressionLevel}'
			IEnumerable<byte> firstRow = SampleEncoderConstants.MAGICTRIPLE
				.Concat(intHeaderLevel).Concat(SampleEncoderConstants.SEMICOLONARR)
				.Concat(intHeaderAlgorithm).Concat(SampleEncoderConstants.SEMICOLONARR)
				.Concat(intHeaderLevels).Concat(SampleEncoderConstants.SEMICOLONARR)
				.Concat(intHeaderAlgorithms).Concat(SampleEncoderConstants.SEMICOLONARR)
				.Concat(bytesHeaderProvider).Concat(SampleEncoderConstants.SEMICOLONARR)
				.Concat(bytesHeaderProviders).Concat(SampleEncoderConstants.SEMICOLONARR)
				.Concat(bytesHeaderEncoder).Concat(SampleEncoderConstants.SEMICOLONARR)
				.Concat(bytesHeaderEncoders);

			// Trailing ';' separators are dropped and an LF is appended, so with every field at
			// its default the row is just the magic triple plus LF, 4 bytes. Example: only the
			// level set to a value of 2 gives magic, byte 2, LF.
			firstRow = firstRow.Reverse().SkipWhile(b => b == ';').Reverse().Concat(SampleEncoderConstants.LFARR);

			return firstRow;
		}

		/// <summary>
		/// Converte il valore dell'algoritmo utilizzato in un vettore di byte.
		/// </summary>
		/// <param name="algorithm">The algorithm.</param>
		/// <returns></returns>
		private static IEnumerable<byte> GetIntBytes(int algorithm)
		{
			// Takes the bytes from BitConverter up to the first zero byte, and uses the single
			// last byte when none remain. Example on a little-endian machine: 5 gives
			// {05,00,00,00} and then {05}; 0 falls back to {00}.
			IEnumerable<byte> intHeaderAlgorithmBytes = BitConverter.GetBytes(algorithm);
			IEnumerable<byte> intHeaderAlgorithmTrimmerBytes = intHeaderAlgorithmBytes.TakeWhile(b => b != 0);
			if ((intHeaderAlgorithmTrimmerBytes == null) || (intHeaderAlgorithmTrimmerBytes.Count() == 0))
			{
				intHeaderAlgorithmTrimmerBytes = new byte[] { intHeaderAlgorithmBytes.Last() };
			}
			return intHeaderAlgorithmTrimmerBytes;
		}

		/// <summary>
		/// Recupera il valore di un campo convertendolo in un valore dell'enum indicato.
		/// </summary>
		/// <typeparam name="E">enum da applicare.</typeparam>
		/// <param name="fields">Elenco dei campi di testata.</param>
		/// <param name="i">Indice.</param>
		/// <param name="defValue">Valore di default.</param>
		/// <returns></returns>
		private static E GetEnumField<E>(IList<byte[]> fields, int i, E defValue)
		{
			// A present field is padded with zero bytes to four and read as an Int32, inverting
			// GetIntBytes. Array.Resize makes a new array, so the list entry is unchanged.
			// Example: {02} becomes {02,00,00,00}, value 2. An index past the end counts as an
			// empty field.
			E result = default(E);
			byte[] field = (fields.Count > i) ? fields[i] : SampleEncoderConstants.EMPTYARR;

			// I dati non vengono inviati se sono uguali al valore di default quindi se non ci sono informazioni si usa il valore di default.
			if (field.Length > 0)
			{
				Array.Resize(ref field, 4);
				result = (E)Enum.ToObject(typeof(E), BitConverter.ToInt32(field, 0));
			}
			else
			{
				result = defValue;
			}
			return result;
		}

		/// <summary>
		/// Recupera il valore di un campo convertendolo in caratteri.
		/// </summary>
		/// <param name="fields">Elenco dei campi di testata.</param>
		/// <param name="i">Indice.</param>
		/// <param name="defValue">Valore di default.</param>
		/// <returns></returns>
		private static string GetStringField(IList<byte[]> fields, int i, string defValue)
		{
			byte[] field = (fields.Count > i) ? fields[i] : SampleEncoderConstants.EMPTYARR;
			// Fields are ASCII text; an empty or missing field yields defValue.
			string result = field.Length > 0 ? Encoding.ASCII.GetString(field) : defValue;

			return result;
		}

		/// <summary>
		/// Decomposne la testata del messaggio nei valori inviati dai diversi encoder utilizzati per la trasmissione.
		/// </summary>
		/// <param name="header">Testata del messaggio binario.</param>
		/// <param name="separator">Separatore tra i campi.</param>
		/// <returns></returns>
		private static IList<byte[]> Split(IEnumerable<byte> header, byte separator)
		{
			// Cuts the input at every separator, keeping empty fields between adjacent separators
			// but not one after a trailing separator. Examples: 'a;;b' gives a, empty, b; 'a;'
			// gives only a; an empty input gives an empty list.
			IList<byte[]> result = new List<byte[]>();
			IEnumerable<byte> currentHeader = header;

			while (currentHeader.Count() > 0)
			{
				byte[] field = currentHeader.TakeWhile(b => b != separator).ToArray();
				result.Add(field);

				// Stops when nothing follows the current field and its separator.
				if (currentHeader.Count() <= (field.Length + 1))
				{
					break;
				}

				currentHeader = currentHeader.Skip(field.Length + 1);
			}

			return result;
		}

		#endregion Static methods

		#endregion Private methods
	}
}
