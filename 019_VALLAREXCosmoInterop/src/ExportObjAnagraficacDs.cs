/*
 * Groups studio, operator, operation status, master-data object and file name as public fields,
 * with no behavior.
 */
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

namespace VALLAREX.Cosmo.Interop 
{
	public class ExportObjAnagraficacDs 
	{
		public string Studio;
		public string Operatore;
		public StatusEnum TipoOperazione;
		public IMasterDataEx MdAnagrafica;
		public string File;
	}
}
