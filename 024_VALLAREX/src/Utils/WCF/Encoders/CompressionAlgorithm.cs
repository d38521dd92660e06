using System;
using System.IO.Compression;
using System.ServiceModel.Channels;

namespace VALLAREX.Utils.WCF.Encoders
{
	// CompressionAlgorithm Enumeration
	// Summary:
	//     The compression algorithm to use.
	[Flags]
	public enum CompressionAlgorithm
	{
		// None
		None = 0,
		//     Specifies use of Microsoft's implementation of Deflate algorithm.
		Deflate = 1,
		//     Specifies use of Microsoft's implementation of GZip algorithm.
		GZip = 2,
		//     Specifies use of all available implementations of supported algorithms.
		All = 3
	}
}
