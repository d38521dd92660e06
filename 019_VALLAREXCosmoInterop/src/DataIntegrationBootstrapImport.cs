using System;

namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// DataIntegrationBootstrapImport
	/// </summary>
  [Serializable]
	public class DataIntegrationBootstrapImport: DataIntegrationBackgroundImport
	{					
		/// <summary>
		/// The name of the file that contains the details of the Text use of the import
		/// </summary>
		public string TextUseFileName;
		/// <summary>
		/// txt data
		/// </summary>
		public string TextUseData;
		/// <summary>
		/// Specify the LoadFileXml method: 
		/// false -> not use method
		/// true  -> use method
		/// </summary>
		public bool MethodLoadFileXmlSafe;
	}
}
