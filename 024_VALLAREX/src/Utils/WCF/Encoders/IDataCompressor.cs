using System.IO;
using System.IO.Compression;
using System.ServiceModel.Channels;

namespace VALLAREX.Utils.WCF.Encoders
{
	//
	// Summary:
	//     Returns streams supporting specified compresison parameters to wrap other streams
	//     to support compression and decompression.
	public interface IDataCompressor
	{
		//
		// Summary:
		//     Returns stream wrapping another one, for compression or decompression.
		//
		// Parameters:
		//   stream:
		//     Existing stream to wrap into a stream supporting data compression.
		//
		//   mode:
		//     Compression or Decompression mode.
		//
		//   algorithm:
		//     Algorithm to use.
		//
		//   level:
		//     Desired compression level to use.
		//
		//   leaveOpen:
		//     True to leave the underlying stream open after closing this one, false if the
		//     underlying stream should be closed also.
		//
		// Returns:
		//     Stream that performs compression or decompression of wrapped data.
		Stream GetStream(Stream stream, CompressionMode mode, CompressionAlgorithm algorithm, CompressionLevel level, bool leaveOpen);
	}
}
