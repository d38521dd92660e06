using System;

namespace VALLAREX.Cosmo.Interop
{
  /// <summary>
  /// Import payload; XmlData and LogData carry content, while the FileName fields name the files
  /// holding the same details.
  /// </summary>
  [Serializable]
	public class DataIntegrationBackgroundImport
	{			
		/// <summary>
		/// Xml data
		/// </summary>
		public string XmlData;
			/// <summary>
			/// The name of the file that contains the details of the Data of the import
			/// </summary>
		public string XmlFileName;
		/// <summary>
		/// Log data (as text)
		/// </summary>
		public string LogData;
		/// <summary>
		/// The name of the file that contains the details of the Log of the import
		/// </summary>
		public string LogFileName;
	}
}
