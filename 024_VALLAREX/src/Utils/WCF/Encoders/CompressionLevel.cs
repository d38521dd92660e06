using System;

namespace VALLAREX.Utils.WCF.Encoders
{
	// CompressionLevel Enumeration
	// Summary:
	//     Specifies compression level.
	[Flags]
	public enum CompressionLevel
	{
		//     No compression
		NoCompression = 0,
		//     Fast compression
		Fast = 1,
		//     Normal compression
		Normal = 2,
		//     Maximum compression
		Maximum = 4,
		/// <summary>
		/// All is 1 | 2 | 4 = 7, the union of every nonzero level.
		/// </summary>
		All = 7,
		//     Best compression (the name of System.IO.Compression)
		Optimal = Maximum,
	}
}
