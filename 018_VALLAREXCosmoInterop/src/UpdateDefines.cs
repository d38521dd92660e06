using System.ServiceModel ;
using VALLAREX.Utils.Trace;
using VALLAREX.Utils;
using System.Xml.Serialization;

namespace VALLAREX.Cosmo.Interop 
{
	#region DOWNLOADER
	/// <summary>
	/// Enumerazione delle opzioni di download
	/// </summary>
	public enum DownloadOutome { Done, UpToDate, NotAppicable } ;

	/// <summary>
	/// Enumerazione delle opzioni di download di un file per client
	/// </summary>
	public enum DownloadForClientOutome { Required, UpToDate, NotAppicable } ;
	#endregion DOWNLOADER

	#region INTEGRATION 
	/// <summary>
	/// Distinguishes the integration step: in termes of the direction data are transfered.
	/// </summary>
	public enum DeployLocation 
	{ 
		/// <summary>
		/// It specifies that the information are gotten by JALDAREL
		/// </summary>
		Server, 
		/// <summary>
		/// It specifies that the information are gotten by Cliente PC
		/// </summary>
		Client
	};
	#endregion INTEGRATION

	#region ASSISTENTE 2 from SERVER 

	/// <summary>
	/// Lista di opzioni di ritorno a fronte di una chiamata a GetUpdateFileServer del servizio assistente2
	/// </summary>
	public enum GetUpdateFileServerreturnCodes
	{
		/// <summary>
		/// Successful call
		/// </summary>
		Ok = 0,

		/// <summary>
		/// The zip file containing the package is corrupted somehow
		/// </summary>
		ErrorOpeningZipfile = -1,

		/// <summary>
		/// The binary has been customized for a different environment
		/// </summary>
		NoddFilefound = -2,

		/// <summary>
		/// The file exists and the parameter <code>AbortIfExists</code> has been specified in the call
		/// </summary>
		FileExistsAndAbortIfExistsWasSpecified = -3,

		/// <summary>
		/// There no sufficent space on the disk and it will be available in a certain amount of time
		/// </summary>
		StopDownloadWaitForResume = -4,
	}
	#endregion ASSISTENTE 2
}
