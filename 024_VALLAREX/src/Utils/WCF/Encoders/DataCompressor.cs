using System.IO;
using System.IO.Compression;

namespace VALLAREX.Utils.WCF.Encoders
{
	/// <summary>
	/// The "CLR" compression provider of DynamicEncoder: the framework's GZip and Deflate streams.
	/// </summary>
	public class DataCompressor : IDataCompressor
	{
		public Stream GetStream(Stream stream, CompressionMode mode, CompressionAlgorithm algorithm, CompressionLevel level, bool leaveOpen)
		{
			if (mode == CompressionMode.Decompress)
			{
				return algorithm == CompressionAlgorithm.Deflate ? (Stream)new DeflateStream(stream, mode, leaveOpen) : new GZipStream(stream, mode, leaveOpen);
			}
			System.IO.Compression.CompressionLevel clrLevel = level.HasFlag(CompressionLevel.Maximum) || level.HasFlag(CompressionLevel.Normal)
				? System.IO.Compression.CompressionLevel.Optimal : System.IO.Compression.CompressionLevel.Fastest;
			return algorithm == CompressionAlgorithm.Deflate ? (Stream)new DeflateStream(stream, clrLevel, leaveOpen) : new GZipStream(stream, clrLevel, leaveOpen);
		}
	}

	/// <summary>
	/// Bytes of the stream header that DynamicEncoder writes before each message: the three GZip magic
	/// bytes (which stand for the compressed data's own first three), then ';'-separated fields and a line feed.
	/// </summary>
	public static class SampleEncoderConstants
	{
		public static readonly byte[] MAGICTRIPLE = { 0x1F, 0x8B, 0x08 };
		public static readonly byte[] EMPTYARR = new byte[0];
		public static readonly byte[] SEMICOLONARR = { (byte)';' };
		public static readonly byte[] LFARR = { (byte)'\n' };
	}

	/// <summary>
	/// Reads back the names that DynamicEncoderHeader writes; a missing value means all algorithms.
	/// </summary>
	public static class CompressionAlgorithmHelper
	{
		public static CompressionAlgorithm ConvertToAlgorithm(string value)
		{
			return string.IsNullOrEmpty(value) ? CompressionAlgorithm.All : (CompressionAlgorithm)System.Enum.Parse(typeof(CompressionAlgorithm), value, true);
		}
	}

	/// <summary>
	/// Reads back the names that DynamicEncoderHeader writes; a missing value means all levels.
	/// </summary>
	public static class CompressionLevelHelper
	{
		public static CompressionLevel ConvertToLevel(string value)
		{
			return string.IsNullOrEmpty(value) ? CompressionLevel.All : (CompressionLevel)System.Enum.Parse(typeof(CompressionLevel), value, true);
		}
	}
}
