/*
 * Bundles the operation, operation-description and operation-parameter tables that an export
 * produces. GetTableList gathers whichever of them are set.
 */
using System;
using static VALLAREX.Cosmo.Interop.Import;
using System.Collections;

namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// ExportOperationsResult
	/// </summary>
	[Serializable]
	public class ExportOperationsResult
	{
		/// <summary>
		/// Tab table
		/// </summary>
		public TableOperazioni Operations;
		public TableOperazioniDesc OperationDescs;
		public TableOperationParams OperationParams;

		/// <summary>
		/// The order is always Operations, OperationDescs, OperationParams, and null tables are
		/// skipped. With none set, the result is an empty list.
		/// </summary>
		public ArrayList GetTableList()
		{
			ArrayList a = new ArrayList();
			if( Operations != null )
				a.Add( Operations );
			if( OperationDescs != null )
				a.Add( OperationDescs );
			if( OperationParams != null )
				a.Add( OperationParams );

			return a;
		}
	}
}
