using System;
using System.Data;

namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// ExportTemplateResult
	/// classe di ritorno per l'esportazione dei dati utili per il template
	/// </summary>
	[Serializable]
	public class ExportTemplateResult
	{
		/// <summary>
		/// Tab 
		/// </summary>
		public Import.TableModello dtModelli;
		public DataTable dtPivot;
		public Import.TableClassifTemaArgomentoModelloOnTheFly dtClassif;
		public Import.TableModelloDesc dtDesc;
		public Import.TableModelloVerDesc dtVerDesc;
		
		public DataTable[] ToArray()
		{
			return new DataTable[]{ dtModelli.Table, dtPivot, dtClassif.Table, dtDesc.Table, dtVerDesc.Table };
		}
	}
}
