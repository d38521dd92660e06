/*
 * Plain request and response field containers. Result starts at 0, and every string field starts
 * null.
 */
namespace VALLAREX.Cosmo.Interop.Plugins.Specific.GALLEVEX
{
	public partial class DSResponse
	{
		public int	Result			= 0;

		public string DataFilePath;
		public string LogFilePath;

		public string Codice;
	}

	public class DSRequest
	{
		public string StudioId;
		public string Denominazione;
		public string CodiceFiscale;
		public string PartitaIva;
		public string Codice;
	}
}
